/*
 * Shows four read-only status values of one EDL meter, identified by its server ID, and lets the
 * user jump to that meter's settings and PIN pages. EDLMeterStatus_read builds one request per
 * status name, merges their TIDs for setReadState and sends all jobs in one call. refresh and the
 * read button pass null, so the meter read last is reused. The server ID lives in
 * _serverIdOfMeter, is mirrored into tb_ServerId, and is saved and loaded as a ServerId element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;

namespace MUCcontrol
{
    /// <summary>
    /// The status of one EDL21/40 meter behind the device (its server ID): manufacturer, switching
    /// program, EDL40 mode and the count of manipulation attempts, all shown only; one status
    /// request (RequestGenerator.Build_EDLMeterStatusRead_Request) per value, sent as one device
    /// job. Its buttons switch to the meter's settings and PIN pages.
    /// </summary>
    public partial class UC_EDLMeter_Status : UC_ParamPage
    {
        /// <summary>
        /// The indexes 0..3 match the AddField calls in the constructor, and the read loop sends
        /// one request per entry in this order.
        /// </summary>
        static readonly string[] StatusNames = { "GeraeteIdentifikation_EDLMeterHersteller", "EDLMeter_SchaltprgNummer", "EDLMeter_BetriebsartIsEDL40", "EDLMeter_EreigniszaehlerManipuVersuche" };

        private UC_EDLMeter_Settings uc_EDLMeter_Settings;
        private UC_EDLMeter_Security uc_EDLMeter_Security;
        private string _serverIdOfMeter;
        /// <summary>
        /// Set to true once a status read is sent for a known meter and never reset here; the
        /// settings and PIN pages expose the same flag, which the buttons below test.
        /// </summary>
        public bool alreadyReadout = false;

        public string serverIdOfMeter
        {
            get { return _serverIdOfMeter; }
            set
            {
                _serverIdOfMeter = value;
                // A null value keeps the text box as it is, so the ID shown last stays visible.
                if (value != null) tb_ServerId.Text = value;
            }
        }

        public UC_EDLMeter_Status(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddField(StatusNames[0], lb_GeraeteIdentifikation_EDLMeterHersteller, tb_GeraeteIdentifikation_EDLMeterHersteller, false, "Hersteller");
            AddField(StatusNames[1], lb_EDLMeter_SchaltprgNummer, tb_EDLMeter_SchaltprgNummer, false, "Schaltprogramm-Nr.");
            AddField(StatusNames[2], lb_EDLMeter_BetriebsartIsEDL40, cb_EDLMeter_BetriebsartIsEDL40, false, "Betriebsart EDL40");
            AddField(StatusNames[3], lb_EDLMeter_EreigniszaehlerManipuVersuche, tb_EDLMeter_EreigniszaehlerManipuVersuche, false, "Manipulationsversuche");
            button1.Click += new EventHandler(button1_Click);
            buttonSettings.Click += new EventHandler(buttonSettings_Click);
            buttonPIN.Click += new EventHandler(buttonPIN_Click);
            InitPage(label1, "EDL-Zähler Status", button1, tableLayoutPanel1, "EDLMeterStatus");
            // Every field is display-only: text boxes become read-only and check boxes ignore
            // clicks; the else branch assumes that every field that is not a TextBox is a
            // CheckBox.
            foreach (Field f in fields)
            {
                if (f.Control is TextBox) ((TextBox)f.Control).ReadOnly = true;
                else ((CheckBox)f.Control).AutoCheck = false;
            }
            // The ID changes only through the serverIdOfMeter setter, for example from LoadList or
            // a read.
            tb_ServerId.ReadOnly = true;
        }

        /// <summary>
        /// The settings or PIN page of the same meter.
        /// </summary>
        public void setUCReference(UCtrlPage uCtrl)
        {
            // Page types other than these two are ignored.
            if (uCtrl is UC_EDLMeter_Settings) uc_EDLMeter_Settings = (UC_EDLMeter_Settings)uCtrl;
            else if (uCtrl is UC_EDLMeter_Security) uc_EDLMeter_Security = (UC_EDLMeter_Security)uCtrl;
        }

        /// <summary>
        /// Reads the status of the meter serverIdOfMeter (null: the meter read last); nothing is
        /// sent while no meter is known.
        /// </summary>
        public void EDLMeterStatus_read(string serverIdOfMeter)
        {
            // Example: a first call with null returns without sending; after a call with "X", a
            // call with null reads "X" again.
            if (serverIdOfMeter != null) this.serverIdOfMeter = serverIdOfMeter;
            if (this.serverIdOfMeter == null) return;
            alreadyReadout = true;
            RequestGenerator rg = new RequestGenerator();
            // The TIDs of all four requests are collected so that setReadState covers the whole
            // set.
            TID_List merged = new TID_List();
            List<MsgJob> jobs = new List<MsgJob>();
            foreach (string name in StatusNames)
            {
                TID_List tids;
                // The requests carry only the meter's server ID and one status name; the two
                // credential arguments are null.
                XmlDocument doc = rg.Build_EDLMeterStatusRead_Request(this.serverIdOfMeter, null, null, name, out tids);
                merged.Append(tids);
                jobs.Add(BuildReqMj(doc, tids));
            }
            setReadState(merged, null);
            SendMsgJobs(jobs, false, eReadSource.MUC);
        }

        public override void refresh()
        {
            // While a job of the page is still waiting, nothing is sent, so reads don't overlap.
            if (Status != eState.WAITING)
            {
                StatusTag.StatusTagChange(this);
                EDLMeterStatus_read(null);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            EDLMeterStatus_read(null);
        }

        public override void switchToLanguage(string lanId)
        {
            base.switchToLanguage(lanId);
            // Any language ID other than "DE" gives the English texts.
            bool de = lanId == "DE";
            button1.Text = de ? "Lesen" : "Read";
            buttonSettings.Text = de ? "Aktivierungen" : "Activations";
            lb_ServerId.Text = de ? "Server-ID des Zählers" : "Server ID of meter";
        }

        protected override void SaveList(TextWriter tw)
        {
            // Escaping keeps characters such as & or < in the ID from breaking the XML.
            tw.WriteLine("\t<ServerId>" + SecurityElement.Escape(tb_ServerId.Text) + "</ServerId>");
        }

        protected override void LoadList(XmlDocument doc)
        {
            XmlNodeList nl = doc.GetElementsByTagName("ServerId");
            // A missing or empty element leaves the current ID; a non-empty one goes through the
            // setter, which also updates the text box.
            if (nl.Count > 0 && nl[0].InnerText != "") serverIdOfMeter = nl[0].InnerText;
        }

        /// <summary>
        /// Shows the meter's settings page, read for this meter unless it shows it already.
        /// </summary>
        private void buttonSettings_Click(object sender, EventArgs e)
        {
            // Example: the settings page shows meter "A" and this page "B", so the IDs differ and
            // "B" is read; if neither has been read and this ID is null, nothing is read.
            if (uc_EDLMeter_Settings == null || uc_EDLMeter_Settings.IsDisposed) wizard.InitPage(typeof(UC_EDLMeter_Settings));
            SwitchTo(uc_EDLMeter_Settings);
            if ((!uc_EDLMeter_Settings.alreadyReadout && serverIdOfMeter != null) || uc_EDLMeter_Settings.serverIdOfMeter != serverIdOfMeter)
                uc_EDLMeter_Settings.EDLMeterSettings_read(serverIdOfMeter);
        }

        private void buttonPIN_Click(object sender, EventArgs e)
        {
            // Same rules as the settings button, applied to the PIN page.
            if (uc_EDLMeter_Security == null || uc_EDLMeter_Security.IsDisposed) wizard.InitPage(typeof(UC_EDLMeter_Security));
            SwitchTo(uc_EDLMeter_Security);
            if ((!uc_EDLMeter_Security.alreadyReadout && serverIdOfMeter != null) || uc_EDLMeter_Security.serverIdOfMeter != serverIdOfMeter)
                uc_EDLMeter_Security.EDLMeterSecurity_read(serverIdOfMeter);
        }

        private void SwitchTo(UCtrlPage page)
        {
            // Focus and current page are set before the wizard gets
            // CC_WR_ADD_REFERENCES_OF_NEXT_PAGES, with the wizard itself as the message object.
            wizard.CurrentFocusedPage = page;
            wizard.CurrentPage = page;
            Msg wizMsg = new Msg(eCommandID.CC_WR_ADD_REFERENCES_OF_NEXT_PAGES);
            wizMsg.obj = wizard;
            onUCtrlPageToWizard(wizMsg);
        }
    }
}
