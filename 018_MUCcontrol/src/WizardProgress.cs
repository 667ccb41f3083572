using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    /// <summary>
    /// Definition of progress information
    /// </summary>
    public class ProgressItem
    {
        /// <summary>
        /// Progress text for each language, keyed by language ID.
        /// </summary>
        public Dictionary<string, string> Text = new Dictionary<string, string>();
    }
    /// <summary>
    /// Definition of struckture of (predefined) progress information  
    /// (Number of step, name of steps and text to be shown during this steps)
    /// </summary>
    public class WizardProgress
    {
        /// <summary>
        /// Step reached so far among Positions; nothing here keeps it inside the list's range.
        /// </summary>
        public int CurrentPosition;
        public LinkedList<ProgressItem> Positions = new LinkedList<ProgressItem>();
    }

    /// <summary>
    /// Base for a wizard state machine; Process does nothing until a derived class overrides it.
    /// </summary>
    public abstract class Wizard_FSM
    {
        public virtual void Process()
        {
            
        }
    }
}
