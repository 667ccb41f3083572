using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    /// <summary>
    /// Settings page for the device's operating-seconds counter, UTC time and time offset. Only the
    /// offset can be written; the other two fields are display only. Read and write replies arrive
    /// through onWizardToUCtrlPage and are told apart by State.
    /// </summary>
    public class UC_NTP_PLC : UCtrlPage
	{
        private MUC_Device MUC_ref;
        private ResponseParser ParserObj;
        private TID_List RequestTID_ref;
        /// <summary>
        /// Decides which branch parses the next reply. It must be set before the request goes out,
        /// because the reply can come back at any time after that.
        /// </summary>
        private eResponseState State = eResponseState.READING;
        private enum eResponseState : int { READING = 0, WRITING };
        public delegate void OnReadComplete_Delegate(int step);
        public delegate void OnWriteComplete_Delegate();
        public event OnReadComplete_Delegate OnReadComplete;
        public event OnWriteComplete_Delegate OnWriteComplete;

        private Value_List ValuesToWrite;
        private ObisObj PrvListObj;
#region WinFormsDesigner
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
#endregion
        /// <summary>
        /// Konstruktor. Benutzt den pageID-String, um die Seite zu erkennen.
        /// </summary>
        /// <param name="pageID"></param>
        public UC_NTP_PLC(string pageID, MUC_Device muc) : base(pageID)
        {
            // The read search list is set here, so a read reply can be parsed even before
            // SendRequest runs.
            MUC_ref = muc;
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            // Parserobjekt erzeugen
            ParserObj = new ResponseParser();
            // Suchlisten erzeugen
            SearchList sl = ParserObj.BuildReadNTPPLCSearchList();
            // Suchliste festlegen
            ParserObj.SetSearchList(sl);
            base.OnUCtrlLoaded();
            base.setPosHorizontalCenter(this, label1);
            base.registerApplyContol(button1);
        }

        public void NTP_read()
        {
            RequestGenerator requestGeneratorObj = new RequestGenerator();
            TID_List RequestTIDs;
            XmlDocument doc = requestGeneratorObj.Build_ReadNTPPLC_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
            SendRequest(doc, RequestTIDs);
        }

        /// <summary>
        /// Sendet eine Leseanforderung an den MUC.
        /// </summary>
        /// <param name="doc"></param>
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
        {
            // Die IDs sichern, sonst können die gesendeten Kommandos nicht gefiltert werden
            RequestTID_ref = RequestTIDs;
            // Die richtige Suchliste sichern
            setSearchList();
            // Es wird gesendet, also eingaben sperren
            InputEnable(false);
            // Hier wird ein MSg-Objekt aufgebaut, um eine Anforderung
            // an den MUC zu senden.
            Msg msg = new Msg(CommonData.eCommandID.SEND_XML_REQ_WITHOUT_SCHEDULE_AND_WAIT_FOR_RESPONSE);
            msg.userCtrlPage = this; // Für den MUC: Rücksprungadresse
            // Dann wird ein DeviceJob angelegt
            MUCcontrol_DeviceHandler.DeviceJob dj = new MUCcontrol_DeviceHandler.DeviceJob(base.pageID + "R", "R", this);
            dj.RootMsgReference = msg;
            // dann wird ein MsgJob für DLMS-Aufträge angelegt
            MUCcontrol_DeviceHandler.MsgJob mj = getReqMj();
            dj.addMsgJob(mj);
            msg.deviceJob = dj;
            State = eResponseState.READING;
            base.Status = eState.PENDING;
            // Die Anforderung wird nun zum MUC gesendet.
            base.onUCtrlPageToWizard(msg);
        }

        private MUCcontrol_DeviceHandler.MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MUCcontrol_DeviceHandler.MsgJob mj = new MUCcontrol_DeviceHandler.MsgJob(CommonData.CommonResources.GenerateId(6), this, RequestTIDs);
            // Das Anforderungsdokument an den Job anheften.
            mj.XSmlReqDoc = doc;
            return mj;
        }

        public MUCcontrol_DeviceHandler.MsgJob getReqMj()
        {
            RequestGenerator requestGeneratorObj = new RequestGenerator();
            TID_List RequestTIDs;
            // Das Anforderungsdokument in das Objekt laden
            XmlDocument doc = requestGeneratorObj.Build_ReadNTPPLC_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
            // request-IDs für die Frage nach der Antwort speichern
            RequestTID_ref = RequestTIDs;
            return BuildReqMj(doc, RequestTIDs);
        }

        /// <summary>
        /// Method setsearchList()
        /// Setzt bei der Response-Suche die gültige Suchliste für das Lesen.
        /// </summary>
        public void setSearchList()
        {
            SearchList sl = ParserObj.BuildReadNTPPLCSearchList();
            ParserObj.SetSearchList(sl);
            State = eResponseState.READING;
        }

#region Message Handles
        /// <summary>
        /// Only the first handled MsgJob is parsed, because each DeviceJob from this page carries
        /// exactly one. If parsing fails, neither branch re-enables input or leaves PENDING.
        /// onTimeoutOccored is what restores input then.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            try
            {
            switch (msg.CommandID)
            {
                case CommonData.eCommandID.UCTRLPAGE_RsltFromDeviceHandler:
                    {
                        MUCcontrol_DeviceHandler.DeviceJob dj = (MUCcontrol_DeviceHandler.DeviceJob)msg.deviceJob;
                        // Das Seeking auf den Beginn der MsgJob-Collection setzen
                        dj.resetSeeking_NextHandledIMsgJob();
                        // Aktuellen mj holen
                        MUCcontrol_DeviceHandler.MsgJob mj = dj.getNextHandledMsgJob();
                        if (mj != null)
                        {
                            // Dokument optisch verbessern
                            Wizard.PrettyPrintXML(mj.XSmlResDoc, Encoding.Unicode);
                            // Das empfangene Response-Dokument parsen, mit der aktuell gewählten Suchliste
                            switch (State)
                            {
                                case eResponseState.READING:
                                    bool RslParsed = false;
                                    RslParsed = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);
                                    if (RslParsed)
                                    {
                                        // Die Daten an die GUI-Objekte verteilen
                                        base.Status = eState.DONE;
                                        CheckReadResponse(ParserObj);
                                        // Betriebssekundenzähler
                                        ValueToGuiObject("MUC_Betriebssekundenzaehler", textBox5, ParserObj, "TIME");
                                        // UTC - Zeit
                                        ValueToGuiObject("MUC_UTC_Time", textBox6, ParserObj, "TIME");
                                        // Zeitversatz
                                        ValueToGuiObject("MUC_Time_Offset", numericUpDown1, ParserObj, "TEXT");
                                        // Tags für das Mitloggen und Tagswitching setzen
                                        SetGuiObjTag(textBox5, mj.ReadSource, null);
                                        SetGuiObjTag(textBox6, mj.ReadSource, null);
                                        SetGuiObjTag(numericUpDown1, mj.ReadSource, null);
                                        // Eingaben wieder zulässig
                                        InputEnable(true);
                                        base.Status = eState.DONE;
                                        // This page always reports step 1.
                                        if (OnReadComplete != null) OnReadComplete(1);
                                    }
                                    break;
                                case eResponseState.WRITING:
                                    bool WslParsed = false;
                                    // Das komplette Dokument nochmals anzeigen.
                                    Wizard.PrettyPrintXML(mj.XSmlResDoc, Encoding.Unicode);
                                    // Das empfangene Response-Dokument parsen, mit der aktuell gewählten Suchliste
                                    WslParsed = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref);
                                    if (WslParsed)
                                    {
                                        base.Status = eState.DONE;
                                        bool retval = CheckWriteResponse(ParserObj);
                                        // Schreibtags löschen
                                        resetChangedTags();
                                        // Eingaben wieder zulässig
                                        InputEnable(true);
                                        if (OnWriteComplete != null) OnWriteComplete();
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                // Abbruch. Status zurücksetzen
                case CommonData.eCommandID.UCTRLPAGE_AbortWizard:
                    base.Status = eState.CLEAN;
                    break;
            }
            } catch (Exception ex)
            {}
        }
#endregion

        /// <summary>
        /// Sprachwechsel für dieses UCTRL-Element
        /// </summary>
        /// <param name="lanId">Sprach-ID</param>
        public override void switchToLanguage(string lanId)
        {
            switch (lanId)
            {
            case "DE":
                break;
            case "EN":
                break;
            }
            // Normales Sprachenmanagement
            CommonResources.refreshComponentLanguages(this, null);
        }

#region Change tagging
        /// <summary>
        /// getWriteReqMj must run before setWriteSearchList, because it rebuilds ValuesToWrite,
        /// which the write search list is built from. When nothing is marked changed it returns
        /// null and nothing is sent.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Write request generieren
            MUCcontrol_DeviceHandler.MsgJob mj = getWriteReqMj();
            // Wenn es Daten zu schreiben gibt, senden
            if (mj != null)
            {
                // Die richtige Suchliste sichern
                setWriteSearchList();
                // Hier wird ein MSg-Objekt aufgebaut, um eine Anforderung
                // an den MUC zu senden.
                Msg msg = new Msg(CommonData.eCommandID.SEND_XML_REQ_WITHOUT_SCHEDULE_AND_WAIT_FOR_RESPONSE);
                msg.userCtrlPage = this; // Für den MUC: Rückspringadresse
                // Dann wird ein DeviceJob angelegt
                MUCcontrol_DeviceHandler.DeviceJob dj = new MUCcontrol_DeviceHandler.DeviceJob(base.pageID + "W", "W", this);
                dj.RootMsgReference = msg;
                // Only the write job asks to resume after a lost connection. The read job in
                // SendRequest keeps the DeviceJob default.
                dj.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.RESUME_ON_RECONNECT;
                // dann wird ein MsgJob für DLMS-Aufträge angelegt
                dj.addMsgJob(mj);
                msg.deviceJob = dj;
                base.Status = eState.PENDING;
                InputEnable(false);
                // Set before sending so the reply is parsed with the write search list and the
                // WRITING branch runs.
                State = eResponseState.WRITING;
                // Die Anforderung wird nun zum MUC gesendet.
                base.onUCtrlPageToWizard(msg);
            }
        }

        public void setWriteSearchList()
        {
            SearchList sl = ParserObj.BuildWriteNTPPLCSearchList(ValuesToWrite, PrvListObj);
            ParserObj.SetSearchList(sl);
        }

        private MUCcontrol_DeviceHandler.MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MUCcontrol_DeviceHandler.MsgJob mj = new MUCcontrol_DeviceHandler.MsgJob(CommonData.CommonResources.GenerateId(6), this, RequestTIDs);
            // Das Anforderungsdokument an den Job anheften.
            mj.XSmlReqDoc = doc;
            return mj;
        }

        /// <summary>
        /// numericUpDown1.Tag must already hold a StatusTag, or the cast below throws. Each call
        /// replaces ValuesToWrite and, when a request is built, RequestTID_ref.
        /// </summary>
        public MUCcontrol_DeviceHandler.MsgJob getWriteReqMj()
        {
            bool is_changed = false;
            TID_List RequestTIDs;
            // New write job
            RequestGenerator requestGeneratorObj = new RequestGenerator();
            // Collect all values that need change
            ValuesToWrite = new Value_List();
            // Time offset
            if (((StatusTag)numericUpDown1.Tag).changed)
            {
                CommonData.NameValue nv = new NameValue();
                nv.FriendlyName = "MUC_Time_Offset";
                nv.Value = numericUpDown1.Value.ToString();
                ValuesToWrite.Values.Add(nv.FriendlyName, nv);
                is_changed = true;
            }
            if (is_changed)
            {
                // Build a write request
                XmlDocument doc = requestGeneratorObj.Build_NTPPLCWrite_Request(ValuesToWrite, PrvListObj, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
                // Save the ids for response
                RequestTID_ref = RequestTIDs;
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            else
                return null;
        }
#endregion

        /// <summary>
        /// FriendlyName is the fixed prefix plus the position as at least two uppercase hex digits:
        /// position 10 gives "...0A" and 255 gives "...FF". Position 256 gives three digits
        /// ("...100"), so only 0..255 keep the name at a fixed length.
        /// </summary>
        ObisObj BuildServerObject(int position, string ServerName)
        {
            // ObisObj aufbauen
            ObisObj o = new ObisObj();
            o.FriendlyName = "0x8181C78802" + position.ToString("X2");
            SearchPath sp = new SearchPath();
            sp.obisNr = o.FriendlyName;
            o.path = sp;
            o.value = ServerName;
            o.HasChildNodes = false;
            o.ValueIsValid = true;
            return o;
        }

        public void resetChangedTags()
        {
            ((StatusTag)numericUpDown1.Tag).changed = false;
        }

#region Common Methods
        /// <summary>
        /// Um Die Seite neu indizieren, zum Beispiel nach Änderung des Systemtyps
        /// </summary>
        public override void refresh()
        {
            // Re-reads only from a settled state. While PENDING, refresh does nothing, so no
            // second read is sent over one that is running.
            if (this.Status == eState.DONE || this.Status == eState.CLEAN || this.Status == eState.TIMEOUT)
            {
                // Die Seite ist bereits indiziert gewesen
                StatusTag.StatusTagChange(this);
                NTP_read();
            }
        }

        /// <summary>
        /// ValueChanged fires for programmatic assignments too, so nothing is marked before the
        /// control has been tagged. ReadOnly blocks typing only; the spin buttons still change the
        /// value and raise this event.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (numericUpDown1.Tag != null)
                ((StatusTag)numericUpDown1.Tag).changed = true;
        }

		/// <summary>
		/// Schreibanforderungsknopf ein oder ausschalten.
		/// </summary>
		/// <param name="visible"></param>
		/// <param name="enabled"></param>
		public override void WriteButtonEnableVisible(bool visible, bool enabled)
		{
			// The requested state is stored even when the permission checks below override it.
			lastWriteVisible = visible;
			lastWriteEnabled = enabled;
			if (IsWriteVisibleAllowed() == true)
				button1.Visible = visible;
			else
				button1.Visible = false;

			// The button is enabled only when it is both requested and allowed.
			if (IsWriteEnabledAllowed() == true)
			{
				if (enabled == true)
				{
					button1.Enabled = enabled;
				}
				else
				{
					button1.Enabled = false;
				}
			}
			else
			{
				button1.Enabled = false;
			}
		}

        public void InputEnable(bool enable)
        {
            // Always requests the button visible; IsWriteVisibleAllowed can still hide it.
            WriteButtonEnableVisible(true, enable);
            // Parameter-Anzeige
            groupBox1.Enabled = enable;
        }

        public void SaveXml(System.IO.TextWriter tw)
        {
    	}
		
		/// <summary>
		/// Datensatz des virtuellen MUC-Server in Datei im XML-Format speichern
		/// Änderungen, die über die GUI eingegeben wurden, aktualisieren
		/// </summary>
		/// <param name="tw"></param>
        public void ExportXml(System.IO.TextWriter tw)
        {
            string temp = numericUpDown1.Value.ToString();
            // Die Paneel-Tags werden per Hand geschrieben, da die verwendeten Bezeichner
            // nicht dem Gui-Tags folgen sondern den XML-Bezeichnern.
            tw.WriteLine("\t<Common>");
                tw.WriteLine("\t\t<TimeOffset>" + temp + "</TimeOffset>");
            tw.WriteLine("\t</Common>");
        }
		
		/// <summary>
		/// Datensatz der Statusanzeige des virtuellen MUC-Server in Datei im XML-Format speichern
		/// Änderungen, die über die GUI eingegeben wurden, aktualisieren
		/// </summary>
		/// <param name="tw"></param>		
		public void ExportXmlStatus(System.IO.TextWriter tw)
        {
            string bsk = textBox5.Text;
            string utctime = textBox6.Text;
            string timeoffset = numericUpDown1.Value.ToString();
            tw.WriteLine("  <NTP_Status>");
                tw.WriteLine("      <BSK>" + bsk + "</BSK>");
                tw.WriteLine("      <UTC>" + utctime + "</UTC>");
            tw.WriteLine("  </NTP_Status>");
        }

        /// <summary>
        /// Timeout-Event aufgerufen, normalerweise wird der Statusparameter durch den Aufrufer gesetzt
        /// </summary>
        /// <param name="barker">echoparameter</param>
        public override void onTimeoutOccored(object barker)
        {
            // Eingaben wieder zulässig
            InputEnable(true);
            // TIMEOUT is one of the states from which refresh may read again.
            this.Status = eState.TIMEOUT;
        }
		
		/// <summary>
		/// Methode SaveData, speichert den Seitendatensatz. Wird
		/// benötigt, um die Antwortdaten vergleichen zu können.
		/// </summary>
		/// <param name="tw">Textwriter, kommt von der Wizard-Form</param>
		public override void SaveData(System.IO.TextWriter tw)
		{
			// The wrapper element carries Type="NTP". LoadData searches by element name only, so
			// it takes the whole PANEL string.
			tw.WriteLine("<PANEL Type=\"NTP\">");
				SaveXml(tw);
                ExportXmlStatus(tw);
			tw.WriteLine("</PANEL>");
		}
		
		/// <summary>
		/// Methode LoadData. Benötigt, um im Rahmen einer Szenarioanzeige
		/// den Datensatz für diese Seite zu laden.
		/// </summary>
		/// <param name="xml">Kompletter Datensatz dieser Seite</param>
		public override void LoadData(string xml)
		{
			// Tags are set to SCENARIO before any value is assigned. A loaded offset that differs
			// from the current one then goes through numericUpDown1_ValueChanged with a tag
			// already present.
			IsImported = true;
			SetGuiObjTag(textBox5,      eReadSource.SCENARIO, null);
			SetGuiObjTag(textBox6,      eReadSource.SCENARIO, null);
			SetGuiObjTag(numericUpDown1,      eReadSource.SCENARIO, null);
				
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.LoadXml(xml);
			XmlNodeList nl = xmldoc.GetElementsByTagName("Common");

            // Einige Werte sind optional
            string offset = "";

            // With several Common elements, the last Offset found wins. If none is found, or the
            // number is outside -1440..1440, Int32.Parse or the Value setter throws and the
            // control keeps its previous value.
            if (nl.Count > 0) //  <Common>
            {
                try
                {
                    foreach (XmlNode node in nl)
                    {
                        foreach (XmlNode paraNode in node.ChildNodes)
                        {
                            switch (paraNode.Name)
                            {
                                case "Offset":
                                case "TimeOffset": offset = paraNode.InnerText; break;
                            }
                        }
                    }
                    numericUpDown1.Value = Int32.Parse(offset);
                }
                catch
                {
                }
            }
            string bsk = "";
            string utctime = "";
			nl = xmldoc.GetElementsByTagName("NTP_Status");
			
			if (nl.Count > 0) //  <NTP_Status>
			{
				try
				{
					// Only the first NTP_Status element is read.
					foreach (XmlNode paraNode in nl[0].ChildNodes)
					{
                        switch (paraNode.Name)
                        {
                            case "BSK":    bsk = paraNode.InnerText; break;
                            case "UTC":    utctime = paraNode.InnerText; break;
                            case "Offset": offset = paraNode.InnerText; break;
                        }
					}
					// BSK and UTC are shown before the offset is parsed, so a bad offset does not
					// undo them.
					textBox5.Text = bsk;
					textBox6.Text = utctime;
					// offset still holds the Common value when NTP_Status has no Offset child, so
					// that value is applied a second time.
					numericUpDown1.Value = Int32.Parse(offset);
				}
				catch
				{
				}
			}
        }
        private void label1_TextChanged(object sender, EventArgs e)
        {
            base.setPosHorizontalCenter(this, label1);
        }
#endregion

#region WinFormsDesigner Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
            if (disposing) {
                    if (components != null) {
                        components.Dispose();
                    }
            }
            base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MUCcontrol.UC_NTP_PLC));
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBox6);
			this.groupBox1.Controls.Add(this.numericUpDown1);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.textBox5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// textBox6
			// 
			this.textBox6.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.textBox6, "textBox6");
			this.textBox6.Name = "textBox6";
			this.textBox6.ReadOnly = true;
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
			this.numericUpDown1.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
			this.numericUpDown1.Minimum = new decimal(new int[] {
            1440,
            0,
            0,
            -2147483648});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.ReadOnly = true;
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// textBox5
			// 
			this.textBox5.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.textBox5, "textBox5");
			this.textBox5.Name = "textBox5";
			this.textBox5.ReadOnly = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// UC_NTP_PLC
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label1);
			this.Name = "UC_NTP_PLC";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
#endregion
    }
}
