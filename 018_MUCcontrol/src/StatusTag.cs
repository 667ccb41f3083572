/*
 * Tracks per-control edit state (changed and imported flags, previous value, previous background
 * color, owning page) and lets any caller broadcast a page change through one static event. Each
 * instance hooks that event from its constructor through a weak reference. When StatusTagChange is
 * raised for a page, every live tag bound to that same page sets its control's background color
 * back to prevBackColor.
 */
using System.Windows.Forms;
using System.Drawing;


namespace MUCcontrol
{
    public class StatusTag
    {
        // event delegate handling //--------------------------------------------
        public delegate void OnStatusTagChangeDelegate(MUCcontrol.UCtrlPage ucp);
        public static event OnStatusTagChangeDelegate onStatusTagChangeDelegate; // event to be triggered at the appropriate time

        public StatusTag()
        {
            // Each instance subscribes through a weak reference, so the static event does not
            // keep the StatusTag alive.
            System.WeakReference weak = new System.WeakReference(this);
            weakHandler = delegate(UCtrlPage p)
            {
                // Target becomes null once the tag is collected, so the handler then does nothing;
                // it stays in the invocation list until the finalizer removes it.
                StatusTag t = weak.Target as StatusTag;
                if (t != null) t.onStatusTagChange(p);
            };
            onStatusTagChangeDelegate += weakHandler;
        }

        ~StatusTag()
        {
            // Removal matches because weakHandler is the same delegate instance that the
            // constructor added.
            onStatusTagChangeDelegate -= weakHandler;
        }

        // Handlers: //-----------------------------------------------------------
        private void onStatusTagChange(UCtrlPage uCtrlPage)
        {
            // This is a reference comparison, so only tags whose ucp is the very page passed in
            // react; a null page or an unbound tag is ignored.
            if((ucp != null) && (uCtrlPage != null) && (ucp == uCtrlPage))
            {
                // apply the background color:
                if((GUIObj != null) && (GUIObj.BackColor != prevBackColor))
                {
                    GUIObj.BackColor = prevBackColor;
                }
            }
        }
        
        /// <summary>
        /// Raising with no subscribers does nothing; handlers run synchronously on the caller's
        /// thread, so they touch controls directly.
        /// </summary>
        public static void StatusTagChange(UCtrlPage uCtrlPage)
        {
            if (onStatusTagChangeDelegate != null)
            {
                onStatusTagChangeDelegate(uCtrlPage);
            }
        }

        // members //-------------------------------------------------------------
        public bool changed=false;
        public bool imported=false;
        public bool cache=false;
        public string prevValue="";
        /// <summary>
        /// The color to restore on a page change; it stays Color.Empty if never assigned.
        /// </summary>
        public Color prevBackColor;
        public UCtrlPage ucp = null;
        public System.Windows.Forms.Control GUIObj;
        private OnStatusTagChangeDelegate weakHandler;
    }
}
