/*
 * Uses the same top nodes as the DSL tree, except that communication also lists BJ_SQI, BJ_XQI and
 * BJ_BSQI after Interfaces_DSL. Captions come German first, then English.
 */
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Function tree for a LAN/DSL device of the MetPhaseAdjustment tool, with the IP-I3 and KNX-RF functions.
    /// </summary>
    public class UserControlTreeView_DSL_BJE : FunctionTreeView
    {
        public delegate void OnUserCtrlToInvokerDelegate(Msg msg);
        /// <summary>
        /// Each tree class has its own static event, so a handler for this tree must subscribe
        /// here; it then serves every instance.
        /// </summary>
        public static event OnUserCtrlToInvokerDelegate delOnUserCtrlToInvoker;

        public UserControlTreeView_DSL_BJE(ItemList listOfFunctions, MUC_Device muc)
            : base(listOfFunctions, muc,
                new TopNodeDef("Kommunikation", "Communication", "LAN_DSL", "IPT", "Interfaces_DSL", "BJ_SQI", "BJ_XQI", "BJ_BSQI"),
                new TopNodeDef("Gerät", "Device", "General", "Firmware_DSL", "NTP", "Rights", "Misc_DSL", "Push_DSL"),
                new TopNodeDef("Zähler", "Meters", "Devices_DSL", "EDL_DSL", "MeterData", "Installation"))
        {
        }

        protected override void sendToInvoker(Msg msg)
        {
            // Without a subscriber the message goes nowhere.
            if (delOnUserCtrlToInvoker != null) delOnUserCtrlToInvoker(msg);
        }
    }
}
