using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// GPRS settings: the access of the first provider entry (APN, PPP user and password), with the
    /// modem's current connection, which is shown only. The remote control (READ_GPRS) has the
    /// values of each device it visits added to one CSV file per run.
    /// </summary>
    public partial class UC_GPRS : UC_ParamPage
    {
        /// <summary>
        /// Set once the file of the current remote control run has its header; the remote control
        /// clears it when a run starts.
        /// </summary>
        public static bool FileCreated = false;
        private string arcDirectory;
        private DateTime arcStart;

        /// <summary>
        /// The provider entry the page shows and writes: the first one read, else entry 01.
        /// </summary>
        private string providerEntry = PathList.OBIS_GPRS_ProviderParam_Root_Head + "01";

        public UC_GPRS(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddRequired("GPRS_APN", lb_GPRS_APN, tb_GPRS_APN, "APN").InValueList = false;
            AddField("GPRS_PPP_Username", lb_GPRS_PPP_Username, tb_GPRS_PPP_Username, true, "PPP-Benutzer").InValueList = false;
            AddField("GPRS_PPP_Password", lb_GPRS_PPP_Password, tb_GPRS_PPP_Password, true, "PPP-Passwort").InValueList = false;
            AddField("GSM_QoS", lb_GSM_QoS, tb_GSM_QoS, false, "QoS");
            AddField("GPRS_Dyn_CSQ", lb_GPRS_Dyn_CSQ, tb_GPRS_Dyn_CSQ, false, "Signalqualität (CSQ)");
            AddField("GPRS_Dyn_LAC", lb_GPRS_Dyn_LAC, tb_GPRS_Dyn_LAC, false, "Location Area (LAC)");
            AddField("GPRS_Dyn_CID", lb_GPRS_Dyn_CID, tb_GPRS_Dyn_CID, false, "Funkzelle (CID)");
            AddField("GPRS_Dyn_ProviderID_Net", lb_GPRS_Dyn_ProviderID_Net, tb_GPRS_Dyn_ProviderID_Net, false, "Provider");
            AddField("GPRS_Dyn_IMSI", lb_GPRS_Dyn_IMSI, tb_GPRS_Dyn_IMSI, false, "IMSI");
            AddField("GPRS_Dyn_IMEI", lb_GPRS_Dyn_IMEI, tb_GPRS_Dyn_IMEI, false, "IMEI");
            AddField("GPRS_Dyn_ICC", lb_GPRS_Dyn_ICC, tb_GPRS_Dyn_ICC, false, "ICC");
            AddField("GPRS_Dyn_OwnNumber", lb_GPRS_Dyn_OwnNumber, tb_GPRS_Dyn_OwnNumber, false, "Eigene Rufnummer");
            AddField("GPRS_Dyn_OwnIP", lb_GPRS_Dyn_OwnIP, tb_GPRS_Dyn_OwnIP, false, "Eigene IP-Adresse");
            AddField("GPRS_Dyn_DNS1", lb_GPRS_Dyn_DNS1, tb_GPRS_Dyn_DNS1, false, "DNS 1");
            AddField("GPRS_Dyn_DNS2", lb_GPRS_Dyn_DNS2, tb_GPRS_Dyn_DNS2, false, "DNS 2");
            AddField("GPRS_Dyn_DNS3", lb_GPRS_Dyn_DNS3, tb_GPRS_Dyn_DNS3, false, "DNS 3");
            InitPage(label1, "GPRS", button1, tableLayoutPanel1, "GPRS");
        }

        public void GPRS_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_GPRS_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            return rg.Build_GprsWrite_Request(values, list, new List<int>(), MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override void ShowLists()
        {
            foreach (ObisObj entry in ListEntries(ParserObj.result.TryGetObisObj("GPRS_ProviderParam_Root")))
            {
                providerEntry = entry.FriendlyName;
                tb_GPRS_APN.Text = NodeText(ListChild(entry, PathList.OBIS_GPRS_ProviderParam_APN));
                tb_GPRS_PPP_Username.Text = NodeText(ListChild(entry, PathList.OBIS_GPRS_ProviderParam_PPP_Username));
                tb_GPRS_PPP_Password.Text = NodeText(ListChild(entry, PathList.OBIS_GPRS_ProviderParam_PPP_Password));
                break;
            }
        }

        /// <summary>
        /// The changed values of the provider entry: provider list, entry, values.
        /// </summary>
        protected override ObisObj GetWriteList()
        {
            ObisList values = new ObisList();
            AddChanged(values, tb_GPRS_APN, PathList.OBIS_GPRS_ProviderParam_APN);
            AddChanged(values, tb_GPRS_PPP_Username, PathList.OBIS_GPRS_ProviderParam_PPP_Username);
            AddChanged(values, tb_GPRS_PPP_Password, PathList.OBIS_GPRS_ProviderParam_PPP_Password);
            if (values.ElementList.Count == 0) return null;
            ObisList entries = new ObisList();
            entries.ElementList.Add(providerEntry, NewNode(providerEntry, new SearchPath(providerEntry), values));
            return NewNode("GPRS_ProviderParam_Root", RootPath("GPRS_ProviderParam_Root", PathList.OBIS_GPRS_ProviderParam_Root), entries);
        }

        void AddChanged(ObisList values, System.Windows.Forms.TextBox tb, string obis)
        {
            if (IsChanged(tb)) values.ElementList.Add(obis, NewNode(obis, new SearchPath(obis), tb.Text.Trim()));
        }
    
        /// <summary>
        /// READ_GPRS from the remote control: cmds[1] the directory, cmds[2] the run's start time.
        /// </summary>
        public override void OnARCCtrlToUCtrlPage(object[] cmds)
        {
            if (cmds != null && cmds.Length >= 3 && cmds[0].ToString().ToUpper() == "READ_GPRS")
            {
                arcDirectory = cmds[1].ToString();
                arcStart = (DateTime)cmds[2];
                GPRS_read();
            }
        }

        protected override void OnRead(bool ok)
        {
            base.OnRead(ok);
            if (arcDirectory != null)
            {
                string dir = arcDirectory;
                arcDirectory = null;
                SendARCCmdsToARCCtrl(new object[] { this, ok && AppendCsv(dir) ? "OK" : "Error" });
            }
        }

        protected override void OnFailed()
        {
            if (arcDirectory != null)
            {
                arcDirectory = null;
                SendARCCmdsToARCCtrl(new object[] { this, "Error" });
            }
        }

        /// <summary>
        /// One line of the device's values (the password left out) in the run's file; the first
        /// device of a run writes the header.
        /// </summary>
        private bool AppendCsv(string dir)
        {
            try
            {
                string file = Path.Combine(dir, arcStart.ToString("yyyy-MM-dd_HH-mm-ss") + "_GPRS.csv");
                StringBuilder header = new StringBuilder("ServerID"), line = new StringBuilder(MUC_ref.ServerID);
                foreach (Field f in fields)
                {
                    if (f.Control == tb_GPRS_PPP_Password) continue;
                    header.Append(";" + f.Name);
                    line.Append(";" + GetControlValue(f.Control));
                }
                if (!FileCreated) File.WriteAllText(file, header + Environment.NewLine, Encoding.UTF8);
                FileCreated = true;
                File.AppendAllText(file, line + Environment.NewLine, Encoding.UTF8);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
