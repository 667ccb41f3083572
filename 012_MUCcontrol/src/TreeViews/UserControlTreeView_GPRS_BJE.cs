/*
 * Uses the same top nodes as the GPRS tree, except that BJ_SQI, BJ_XQI and BJ_BSQI follow
 * Interfaces_GPRS under communication.
 */
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Function tree for a GPRS device of the MetPhaseAdjustment tool, with the IP-I3 and KNX-RF functions.
    /// </summary>
    public class UserControlTreeView_GPRS_BJE : FunctionTreeView
    {
        public delegate void OnUserCtrlToInvokerDelegate(Msg msg);
        /// <summary>
        /// One static subscriber list serves all instances of this class and is apart from the
        /// other tree classes' events. Whoever handles this tree's messages must therefore
        /// subscribe to this one.
        /// </summary>
        public static event OnUserCtrlToInvokerDelegate delOnUserCtrlToInvoker;

        public UserControlTreeView_GPRS_BJE(ItemList listOfFunctions, MUC_Device muc)
            : base(listOfFunctions, muc,
                new TopNodeDef("Kommunikation", "Communication", "GSM", "GPRS", "IPT", "Interfaces_GPRS", "BJ_SQI", "BJ_XQI", "BJ_BSQI"),
                new TopNodeDef("Gerät", "Device", "General", "Firmware_GPRS", "NTP", "Rights", "Misc_GPRS", "Push_GPRS"),
                new TopNodeDef("Zähler", "Meters", "Devices_GPRS", "EDL_GPRS", "MeterData", "Installation"))
        {
        }

        protected override void sendToInvoker(Msg msg)
        {
            // A message sent with no subscriber is dropped.
            if (delOnUserCtrlToInvoker != null) delOnUserCtrlToInvoker(msg);
        }
    }
}
