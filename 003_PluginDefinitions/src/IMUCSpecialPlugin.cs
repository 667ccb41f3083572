/*
 * Contract for a special plugin: two text descriptions, plus Windows Forms panels it adds to a
 * given owner control or returns as a user control.
 */
using System;

namespace PluginDefinitions
{
    public interface IMUCSpecialPlugin
    {
        String GetShortDescription();
        String GetLongDescription();
        void AddPanel(System.Windows.Forms.Control owner);
        void AddAllPanels(System.Windows.Forms.Control owner);
        System.Windows.Forms.UserControl GetUserControl();
    }  
}
