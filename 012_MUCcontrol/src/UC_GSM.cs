/*
 * Registers the GSM settings and modem status values with their label and text box pairs, then
 * hands them to the base page through InitPage. Reads and writes use the base page flow, with the
 * two overrides building the XML request from the device's server ID and credentials. The
 * allowed-provider entry is taken off the value list, and ShowLists fills its box from the parsed
 * result.
 */
using System.Collections.Generic;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// GSM settings (PIN, operating mode, connect and idle times, rings) with the modem's current
    /// state and the providers the device may use, which are shown only.
    /// </summary>
    public partial class UC_GSM : UC_ParamPage
    {
        public UC_GSM(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            // The PIN is the only field registered with true; every other AddField call in this
            // constructor passes false.
            AddField("GSM_Pin", lb_GSM_Pin, tb_GSM_Pin, true, "PIN");
            // The minimum and maximum given to AddNumber match the ranges shown in each label
            // text: 0..255 here, and 0..65535 for the two times in seconds.
            AddNumber("GSM_Betriebsart", lb_GSM_Betriebsart, tb_GSM_Betriebsart, 0, 255, "Betriebsart (0..255)");
            AddNumber("GSM_QoS", lb_GSM_QoS, tb_GSM_QoS, 0, 255, "QoS (0..255)");
            AddNumber("GSM_BearerService", lb_GSM_BearerService, tb_GSM_BearerService, 0, 255, "Bearer Service (0..255)");
            AddNumber("GSM_MaxConnectTime", lb_GSM_MaxConnectTime, tb_GSM_MaxConnectTime, 0, 65535, "Max. Verbindungszeit (0..65535 s)");
            AddNumber("GSM_MaxIdleTime", lb_GSM_MaxIdleTime, tb_GSM_MaxIdleTime, 0, 65535, "Max. Ruhezeit (0..65535 s)");
            AddNumber("GSM_MaxRing", lb_GSM_MaxRing, tb_GSM_MaxRing, 0, 255, "Klingelzeichen bis Annahme (0..255)");
            AddField("GPRS_Dyn_CSQ", lb_GPRS_Dyn_CSQ, tb_GPRS_Dyn_CSQ, false, "Signalqualität (CSQ)");
            AddField("GPRS_Dyn_LAC", lb_GPRS_Dyn_LAC, tb_GPRS_Dyn_LAC, false, "Location Area (LAC)");
            AddField("GPRS_Dyn_CID", lb_GPRS_Dyn_CID, tb_GPRS_Dyn_CID, false, "Funkzelle (CID)");
            AddField("GPRS_Dyn_ProviderID_Net", lb_GPRS_Dyn_ProviderID_Net, tb_GPRS_Dyn_ProviderID_Net, false, "Provider");
            AddField("GPRS_Dyn_IMSI", lb_GPRS_Dyn_IMSI, tb_GPRS_Dyn_IMSI, false, "IMSI");
            AddField("GPRS_Dyn_IMEI", lb_GPRS_Dyn_IMEI, tb_GPRS_Dyn_IMEI, false, "IMEI");
            AddField("GPRS_Dyn_ICC", lb_GPRS_Dyn_ICC, tb_GPRS_Dyn_ICC, false, "ICC");
            AddField("GPRS_Dyn_OwnNumber", lb_GPRS_Dyn_OwnNumber, tb_GPRS_Dyn_OwnNumber, false, "Eigene Rufnummer");
            // InValueList is cleared on the object AddField returns, and the provider box is
            // filled by ShowLists instead.
            AddField("GPRS_allowedProviders_Root", lb_GPRS_allowedProviders_Root, tb_GPRS_allowedProviders_Root, false, "Zugelassene Provider").InValueList = false;
            InitPage(label1, "GSM", button1, tableLayoutPanel1, "GSM");
        }

        public void GSM_read(eReadSource source)
        {
            // A public entry point that passes the read source straight to the base Read.
            Read(source);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_GSM_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            // A new empty List<int> is passed on every write, so this page never supplies entries
            // for that argument.
            return rg.Build_GsmWrite_Request(values, list, new List<int>(), MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        /// <summary>
        /// One line per allowed provider entry: its value, or the values of its children.
        /// </summary>
        protected override void ShowLists()
        {
            List<string> lines = new List<string>();
            // Each entry under the provider root becomes exactly one output line.
            foreach (ObisObj entry in ListEntries(ParserObj.result.TryGetObisObj("GPRS_allowedProviders_Root")))
            {
                List<string> values = new List<string>();
                // An entry with children is shown as its children's values joined by commas, and a
                // leaf entry as its own value. Invalid or null values are skipped, so children
                // "A", invalid and "B" give "A, B", and an entry with no usable value gives an
                // empty line.
                if (entry.HasChildNodes)
                {
                    foreach (ObisObj child in ListEntries(entry))
                        if (child.ValueIsValid && child.value != null) values.Add(ValueText(child));
                }
                else if (entry.ValueIsValid && entry.value != null)
                {
                    values.Add(ValueText(entry));
                }
                lines.Add(string.Join(", ", values.ToArray()));
            }
            // CRLF puts each provider entry on its own row of the text box.
            tb_GPRS_allowedProviders_Root.Text = string.Join("\r\n", lines.ToArray());
        }
    }
}
