/*
 * Gives FunctionTreeView three top nodes, each a German caption, an English caption and the names
 * it groups. Communication holds LAN_DSL, IPT and Interfaces_DSL, and several other names carry
 * the _DSL suffix.
 */
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Function tree for a LAN/DSL device.
    /// </summary>
    public class UserControlTreeView_DSL : FunctionTreeView
    {
        public delegate void OnUserCtrlToInvokerDelegate(Msg msg);
        /// <summary>
        /// Shared by all instances of this class only.
        /// </summary>
        public static event OnUserCtrlToInvokerDelegate delOnUserCtrlToInvoker;

        public UserControlTreeView_DSL(ItemList listOfFunctions, MUC_Device muc)
            : base(listOfFunctions, muc,
                new TopNodeDef("Kommunikation", "Communication", "LAN_DSL", "IPT", "Interfaces_DSL"),
                new TopNodeDef("Gerät", "Device", "General", "Firmware_DSL", "NTP", "Rights", "Misc_DSL", "Push_DSL"),
                new TopNodeDef("Zähler", "Meters", "Devices_DSL", "EDL_DSL", "MeterData", "Installation"))
        {
        }

        protected override void sendToInvoker(Msg msg)
        {
            // Dropped silently when nothing subscribes.
            if (delOnUserCtrlToInvoker != null) delOnUserCtrlToInvoker(msg);
        }
    }
}
