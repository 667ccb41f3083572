/*
 * Parameter page for the IP ASCII-I3 interface. The constructor binds three device values to their
 * controls. The page's read and write paths then call the two overrides, and these build the
 * requests from the device's server ID, user name and password.
 */
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The IP ASCII-I3 (SQI) interface: on/off, its port and the time allowed to set up a
    /// connection (RequestGenerator.Build_BJSQIRead_Request / Build_BJSQIWrite_Request).
    /// </summary>
    public partial class UC_BJ_SQI : UC_ParamPage
    {
        public UC_BJ_SQI(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddField("BJSQI_Schnittstelle_aktiv", lb_BJSQI_Schnittstelle_aktiv, cb_BJSQI_Schnittstelle_aktiv, true, "Schnittstelle aktiv");
            AddNumber("BJSQI_Port", lb_BJSQI_Port, tb_BJSQI_Port, 1, 65535, "Port (1..65535)");
            // Unlike the port, zero is accepted here; both share the upper bound 65535.
            AddNumber("BJSQI_Dauer_Verbindungsaufbau", lb_BJSQI_Dauer_Verbindungsaufbau, tb_BJSQI_Dauer_Verbindungsaufbau, 0, 65535, "Dauer Verbindungsaufbau (0..65535 s)");
            InitPage(label1, "IP ASCII-I3", button1, tableLayoutPanel1, "SQI");
        }

        /// <summary>
        /// Reads straight from the device (eReadSource.MUC).
        /// </summary>
        public void SQI_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_BJSQIRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            // Unlike the NTP page, the list argument is not passed on; every SQI value travels in
            // values.
            return rg.Build_BJSQIWrite_Request(values, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }
    }
}
