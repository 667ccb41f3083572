/*
 * Hands FunctionTreeView three top nodes, each a German and an English caption followed by the
 * names it groups. Outgoing messages are routed through this class's own static event.
 */
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Function tree for no device connected yet (or one of unknown type).
    /// </summary>
    public class UserControlTreeView_Basic : FunctionTreeView
    {
        public delegate void OnUserCtrlToInvokerDelegate(Msg msg);
        /// <summary>
        /// Static, so all instances share one subscriber list, separate from every other tree
        /// class's event.
        /// </summary>
        public static event OnUserCtrlToInvokerDelegate delOnUserCtrlToInvoker;

        public UserControlTreeView_Basic(ItemList listOfFunctions, MUC_Device muc)
            : base(listOfFunctions, muc,
                new TopNodeDef("Kommunikation", "Communication", "IPT"),
                new TopNodeDef("Gerät", "Device", "General", "Firmware", "NTP", "Rights", "Misc", "Push"),
                new TopNodeDef("Zähler", "Meters", "Devices", "MeterData", "Installation"))
        {
        }

        protected override void sendToInvoker(Msg msg)
        {
            // With no subscriber the message is dropped.
            if (delOnUserCtrlToInvoker != null) delOnUserCtrlToInvoker(msg);
        }
    }
}
