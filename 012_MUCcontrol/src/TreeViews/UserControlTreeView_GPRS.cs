/*
 * Hands FunctionTreeView three top nodes (German caption, English caption, grouped names).
 * Communication has GSM, GPRS, IPT and Interfaces_GPRS, and firmware, misc, push, devices and EDL
 * use GPRS variants.
 */
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Function tree for a GPRS device.
    /// </summary>
    public class UserControlTreeView_GPRS : FunctionTreeView
    {
        public delegate void OnUserCtrlToInvokerDelegate(Msg msg);
        /// <summary>
        /// Static per class, shared by every instance of this tree.
        /// </summary>
        public static event OnUserCtrlToInvokerDelegate delOnUserCtrlToInvoker;

        public UserControlTreeView_GPRS(ItemList listOfFunctions, MUC_Device muc)
            : base(listOfFunctions, muc,
                new TopNodeDef("Kommunikation", "Communication", "GSM", "GPRS", "IPT", "Interfaces_GPRS"),
                new TopNodeDef("Gerät", "Device", "General", "Firmware_GPRS", "NTP", "Rights", "Misc_GPRS", "Push_GPRS"),
                new TopNodeDef("Zähler", "Meters", "Devices_GPRS", "EDL_GPRS", "MeterData", "Installation"))
        {
        }

        protected override void sendToInvoker(Msg msg)
        {
            // Skipped when no handler is attached.
            if (delOnUserCtrlToInvoker != null) delOnUserCtrlToInvoker(msg);
        }
    }
}
