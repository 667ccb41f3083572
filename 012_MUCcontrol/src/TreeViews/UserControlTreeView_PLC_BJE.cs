/*
 * Builds a function tree from three top nodes, each given a German title, an English title and the
 * function IDs it groups. Messages from the base tree leave through one static event, which every
 * instance of this tree shares.
 */
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Function tree for a PLC device of the MetPhaseAdjustment tool, with the IP-I3 and KNX-RF functions.
    /// </summary>
    public class UserControlTreeView_PLC_BJE : FunctionTreeView
    {
        public delegate void OnUserCtrlToInvokerDelegate(Msg msg);
        public static event OnUserCtrlToInvokerDelegate delOnUserCtrlToInvoker;

        public UserControlTreeView_PLC_BJE(ItemList listOfFunctions, MUC_Device muc)
            : base(listOfFunctions, muc,
                new TopNodeDef("Kommunikation", "Communication", "PLC", "IPT", "Interfaces_PLC", "BJ_SQI", "BJ_XQI", "BJ_BSQI"),
                new TopNodeDef("Gerät", "Device", "General", "Firmware_PLC", "NTP_PLC", "Rights", "Misc", "Push"),
                new TopNodeDef("Zähler", "Meters", "Devices_PLC", "EDL_PLC", "MeterData", "Installation"))
        {
        }

        protected override void sendToInvoker(Msg msg)
        {
            // The null check means that a message sent while nothing is subscribed is dropped.
            if (delOnUserCtrlToInvoker != null) delOnUserCtrlToInvoker(msg);
        }
    }
}
