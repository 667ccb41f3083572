using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Wireless M-Bus settings (protocol, mode durations, reboot period, transmit power) and, from
    /// firmware 1.200 on, the radio adapter's data (Build_WMBUSRead_Request).
    /// </summary>
    public partial class UC_WMBUS : UC_ParamPage
    {
        public UC_WMBUS(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddNumber("WMBUS_Param_Protocol", lb_WMBUS_Param_Protocol, tb_WMBUS_Param_Protocol, 0, 255, "Protokoll (0..255)");
            AddNumber("WMBUS_Param_S_Mode_Duration", lb_WMBUS_Param_S_Mode_Duration, tb_WMBUS_Param_S_Mode_Duration, 0, 65535, "Dauer S-Mode (0..65535 s)");
            AddNumber("WMBUS_Param_T_Mode_Duration", lb_WMBUS_Param_T_Mode_Duration, tb_WMBUS_Param_T_Mode_Duration, 0, 65535, "Dauer T-Mode (0..65535 s)");
            AddNumber("WMBUS_Param_RebootPeriod", lb_WMBUS_Param_RebootPeriod, tb_WMBUS_Param_RebootPeriod, 0, 4294967295, "Reboot-Periode (0..4294967295 s)");
            AddNumber("WMBUS_Param_Sendeleistung", lb_WMBUS_Param_Sendeleistung, tb_WMBUS_Param_Sendeleistung, 0, 255, "Sendeleistung (0..255)");
            AddField("WMBUS_Status_Manufacturer", lb_WMBUS_Status_Manufacturer, tb_WMBUS_Status_Manufacturer, false, "Hersteller Adapter");
            AddField("WMBUS_Status_AdapterID", lb_WMBUS_Status_AdapterID, tb_WMBUS_Status_AdapterID, false, "Adapter-ID");
            AddField("WMBUS_Status_FW_Version", lb_WMBUS_Status_FW_Version, tb_WMBUS_Status_FW_Version, false, "Firmware Adapter");
            AddField("WMBUS_Status_HW_Version", lb_WMBUS_Status_HW_Version, tb_WMBUS_Status_HW_Version, false, "Hardware Adapter");
            InitPage(label1, "Wireless M-Bus", button1, tableLayoutPanel1, "WMBUS");
        }

        public void WMBUS_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_WMBUSRead_Request(MUC_ref.CurrentFirmware, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        /// <summary>
        /// RequestGenerator has no wireless M-Bus writer of its own; the PLC page's writer sends
        /// each value at its PathList path, which is what this page needs.
        /// </summary>
        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            return rg.Build_DcPlcWrite_Request(values, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }
    }
}
