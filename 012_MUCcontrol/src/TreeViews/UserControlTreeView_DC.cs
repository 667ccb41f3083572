/*
 * Passes FunctionTreeView three top nodes (German caption, English caption, then grouped names).
 * Communication has GSM, GPRS, PLC_DC and WmBus, and the general, misc and push groups use DC
 * variants. The meters node gets an extra MeterDataDC entry.
 */
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Function tree for a data concentrator (DC).
    /// </summary>
    public class UserControlTreeView_DC : FunctionTreeView
    {
        public delegate void OnUserCtrlToInvokerDelegate(Msg msg);
        /// <summary>
        /// Subscribers must attach to this class's own static event; handlers on another tree class
        /// receive nothing from it.
        /// </summary>
        public static event OnUserCtrlToInvokerDelegate delOnUserCtrlToInvoker;

        public UserControlTreeView_DC(ItemList listOfFunctions, MUC_Device muc)
            : base(listOfFunctions, muc,
                new TopNodeDef("Kommunikation", "Communication", "GSM", "GPRS", "IPT", "PLC_DC", "WmBus", "Interfaces_DC"),
                new TopNodeDef("Gerät", "Device", "GeneralDC", "Firmware", "NTP", "Rights", "Misc_DC", "Push_DC"),
                new TopNodeDef("Zähler", "Meters", "Devices", "MeterData", "MeterDataDC", "Installation"))
        {
        }

        protected override void sendToInvoker(Msg msg)
        {
            // Nothing is sent when no handler is attached.
            if (delOnUserCtrlToInvoker != null) delOnUserCtrlToInvoker(msg);
        }
    }
}
