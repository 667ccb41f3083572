/*
 * Passes FunctionTreeView the DC set plus LAN_DSL under communication, with Interfaces_DC_DSL in
 * place of Interfaces_DC. The device and meter nodes match the DC tree.
 */
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Function tree for a data concentrator with LAN/DSL (firmware 2.200 and later).
    /// </summary>
    public class UserControlTreeView_DC_DSL : FunctionTreeView
    {
        public delegate void OnUserCtrlToInvokerDelegate(Msg msg);
        /// <summary>
        /// Static and per class, so there is one subscriber list for every instance of this tree.
        /// </summary>
        public static event OnUserCtrlToInvokerDelegate delOnUserCtrlToInvoker;

        public UserControlTreeView_DC_DSL(ItemList listOfFunctions, MUC_Device muc)
            : base(listOfFunctions, muc,
                new TopNodeDef("Kommunikation", "Communication", "GSM", "GPRS", "LAN_DSL", "IPT", "PLC_DC", "WmBus", "Interfaces_DC_DSL"),
                new TopNodeDef("Gerät", "Device", "GeneralDC", "Firmware", "NTP", "Rights", "Misc_DC", "Push_DC"),
                new TopNodeDef("Zähler", "Meters", "Devices", "MeterData", "MeterDataDC", "Installation"))
        {
        }

        protected override void sendToInvoker(Msg msg)
        {
            // Raises the event only when a handler is attached; otherwise the message is dropped.
            if (delOnUserCtrlToInvoker != null) delOnUserCtrlToInvoker(msg);
        }
    }
}
