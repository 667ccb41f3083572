/*
 * Combines the GPRS tree with LAN_DSL, placed between GPRS and IPT under communication, and uses
 * Interfaces_GPRS_DSL. The device and meter nodes equal the GPRS tree's.
 */
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Function tree for a GPRS device with LAN/DSL (firmware 2.200 and later).
    /// </summary>
    public class UserControlTreeView_GPRS_DSL : FunctionTreeView
    {
        public delegate void OnUserCtrlToInvokerDelegate(Msg msg);
        /// <summary>
        /// Static, so every instance of this class reports to the same subscribers.
        /// </summary>
        public static event OnUserCtrlToInvokerDelegate delOnUserCtrlToInvoker;

        public UserControlTreeView_GPRS_DSL(ItemList listOfFunctions, MUC_Device muc)
            : base(listOfFunctions, muc,
                new TopNodeDef("Kommunikation", "Communication", "GSM", "GPRS", "LAN_DSL", "IPT", "Interfaces_GPRS_DSL"),
                new TopNodeDef("Gerät", "Device", "General", "Firmware_GPRS", "NTP", "Rights", "Misc_GPRS", "Push_GPRS"),
                new TopNodeDef("Zähler", "Meters", "Devices_GPRS", "EDL_GPRS", "MeterData", "Installation"))
        {
        }

        protected override void sendToInvoker(Msg msg)
        {
            // Raises the event only if some handler is attached; otherwise nothing happens.
            if (delOnUserCtrlToInvoker != null) delOnUserCtrlToInvoker(msg);
        }
    }
}
