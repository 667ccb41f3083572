/*
 * A settings page that reads a device's PLC parameters and status through request/response XML
 * jobs and writes the editable parameters back. PLC_read or getReqMj builds a read request, and
 * button1_Click builds a write request from the control values. Each request is wrapped in a
 * MsgJob inside a DeviceJob and handed to the wizard, and the answer comes back through
 * onWizardToUCtrlPage. There, State decides whether the answer is parsed as a read, which fills
 * the controls, or as a write, which is only checked. ParserObj's search list, RequestTID_ref and
 * State must all describe the request in flight when its answer arrives, so every send path sets
 * them before handing off. SaveData and LoadData write and read the shown values as a PANEL XML
 * fragment.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using MUCcontrol;
using CommonData;
using System.IO;
using MUCcontrol_DeviceHandler;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    ///////////////////////////////////////////////////////////////////
    // Funktion        : UC_PLC
    // Beschreibung    : PLC User-Interface Element.
    //                   Siehe CommonDataTypes.cs (eCommandID)
    ///////////////////////////////////////////////////////////////////
    public partial class UC_PLC : UCtrlPage
    {
        /// <summary>
        /// Source of DeviceType, which selects the DT360 or the other request and search-list
        /// variants, and of the ServerID, Username and Password sent with every request.
        /// </summary>
        private MUC_Device MUC_ref;
        /// <summary>
        /// Its search list is replaced before each read or write, because a read and a write answer
        /// are parsed against different lists.
        /// </summary>
        private ResponseParser ParserObj;
        /// <summary>
        /// TIDs of the most recently built request; SendRequest, getReqMj and getWriteReqMj
        /// overwrite it, and onWizardToUCtrlPage parses the answer against it.
        /// </summary>
        private CommonData.TID_List RequestTID_ref;

        /// <summary>
        /// Chooses how onWizardToUCtrlPage treats the next answer; SendRequest and setSearchList
        /// set READING, setWritingState sets WRITING.
        /// </summary>
        private eResponseState State;
        private enum eResponseState
        {
            READING,
            WRITING
        }

        #region ================ public events =====================================

        /// <summary>
        /// Raised with step 1 once a read answer is fully parsed and copied into the controls.
        /// </summary>
        public event OnReadComplete_Delegate OnReadComplete;
        public delegate void OnReadComplete_Delegate(int step);

        /// <summary>
        /// Raised once a write answer is fully parsed, whatever CheckWriteResponse returned.
        /// </summary>
        public event OnWriteComplete_Delegate OnWriteComplete;
        public delegate void OnWriteComplete_Delegate();

        #endregion

        /// <summary>
        /// InitializeComponent has to run before any control is touched below, and the read search
        /// list is set here so the parser is ready even for an answer requested through getReqMj.
        /// </summary>
        public UC_PLC(string pageID, MUC_Device muc)  : base(pageID)
        {
            this.MUC_ref = muc;

            InitializeComponent();

            this.ParserObj = new ResponseParser();
            if (this.MUC_ref.DeviceType == CommonData.eDeviceType.DT360)
            {
                SearchList slist = this.ParserObj.BuildReadDcPlcSearchList();
                this.ParserObj.SetSearchList(slist);
            }
            else
            {
                SearchList slist = this.ParserObj.BuildReadPlcSearchList();
                this.ParserObj.SetSearchList(slist);
            }
            OnUCtrlLoaded();
            setPosHorizontalCenter(this, label1);

            registerApplyContol(button1);

            // The hour-sync interval and the two extra status fields are shown only for DT360,
            // which matches getWriteReqMj sending PLC_HourSyncInterval only for that type.
            if (this.MUC_ref.DeviceType == CommonData.eDeviceType.DT360)
            {
                this.numericUpDownPLC_HourSyncInterval.Visible = true;
                this.labelPLC_HourSyncInterval.Visible = true;
                this.labelPLCStatus_ConnectsRemaining.Visible = true;
                this.textBoxPLCStatus_ConnectsRemaining.Visible = true;
                this.labelPLCStatus_EndTimeOfSynchronisation.Visible = true;
                this.textBoxPLCStatus_EndTimeOfSynchronisation.Visible = true;
            }
            else
            {
                this.numericUpDownPLC_HourSyncInterval.Visible = false;
                this.labelPLC_HourSyncInterval.Visible = false;
                this.labelPLCStatus_ConnectsRemaining.Visible = false;
                this.textBoxPLCStatus_ConnectsRemaining.Visible = false;
                this.labelPLCStatus_EndTimeOfSynchronisation.Visible = false;
                this.textBoxPLCStatus_EndTimeOfSynchronisation.Visible = false;
            }
            // Applies the page-wide current language to the freshly built controls.
            switchToLanguage(UCtrlPage.CurrentLanguageID);
        }

        /// <summary>
        /// Builds the read request for the device type, receives its TIDs through the out parameter
        /// and leaves the sending to SendRequest; refresh calls this.
        /// </summary>
        public void PLC_read()
        {
            RequestGenerator reqGen = new RequestGenerator();
            TID_List requestTIDs;
            XmlDocument doc = null;

            if (this.MUC_ref.DeviceType == CommonData.eDeviceType.DT360)
            {
                doc = reqGen.Build_DCPlcRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out requestTIDs);
            }
            else
            {
                doc = reqGen.Build_PlcRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out requestTIDs);
            }
            SendRequest(doc, requestTIDs);
        }

        /// <summary>
        /// Sends a read request: it stores the TIDs, resets the parser to the read list, disables
        /// input, wraps the request in a DeviceJob under a cONNECTIONHANDLING message and passes it
        /// to the wizard.
        /// </summary>
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
        {
            //Referenz auf die aktuell versendeten Request-TIDs zwischenspeichern
            this.RequestTID_ref = RequestTIDs;

            // den XmlParser auf die Antwort-TIDs einstellen:
            // entsprechenden Liste der zu parsenden Tags holen und im
            // XmlParser setzen
            if (this.MUC_ref.DeviceType == CommonData.eDeviceType.DT360)
            {
                // The list is set again because a preceding write will have left the write search
                // list in the parser.
                SearchList slist = this.ParserObj.BuildReadDcPlcSearchList();
                this.ParserObj.SetSearchList(slist);
            }
            else
            {
                SearchList slist = this.ParserObj.BuildReadPlcSearchList();
                this.ParserObj.SetSearchList(slist);
            }

            //während der Antwort und der Auswertung darf nichts verändert werden!
            InputEnable(false);

            //Request-Chain auf den Weg schicken
            CommonData.Msg msg = new CommonData.Msg(CommonData.eCommandID.cONNECTIONHANDLING);
            msg.userCtrlPage = this;
            // The job id is the page id plus "R"; write jobs use "W", so read and write jobs of
            // one page have different ids.
            DeviceJob devicejob = new DeviceJob(this.pageID + "R", "R", this);
            devicejob.RootMsgReference = msg;

            // Each DeviceJob built here carries exactly one MsgJob, which is why
            // onWizardToUCtrlPage looks only at the first handled job.
            MsgJob msgjob = BuildReqMj(doc, RequestTIDs);
            devicejob.addMsgJob(msgjob);

            msg.deviceJob = devicejob;

            //UI im Waiting-State setzen
            this.State = UC_PLC.eResponseState.READING;
            // While WAITING, refresh does not start another read, so overlapping reads are avoided
            // until an answer, a page leave or a timeout changes Status.
            this.Status = UCtrlPage.eState.WAITING;

            // The answer arrives later through onWizardToUCtrlPage; nothing here waits for it.
            onUCtrlPageToWizard(msg);
        }

        /// <summary>
        /// Wraps the XML request and its TIDs in a MsgJob with a fresh id from GenerateId(6).
        /// </summary>
        private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs) { XSmlReqDoc = doc };
        }

        /// <summary>
        /// Builds the same read request as PLC_read but returns it unsent, without touching the
        /// parser, State or the controls; setSearchList prepares the parser and sets State to
        /// READING for when the answer arrives.
        /// </summary>
        public MsgJob getReqMj()
        {
            RequestGenerator reqGen = new RequestGenerator();
            TID_List requestTIDs;
            XmlDocument doc = null;

            if (this.MUC_ref.DeviceType == CommonData.eDeviceType.DT360)
            {
                doc = reqGen.Build_DCPlcRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out requestTIDs);
                this.RequestTID_ref = requestTIDs;
            }
            else
            {
                doc = reqGen.Build_PlcRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out requestTIDs);
                this.RequestTID_ref = requestTIDs;
            }
            return BuildReqMj(doc, requestTIDs);
        }

        /// <summary>
        /// Counterpart to getReqMj: selects the read list for the device type and marks the page as
        /// expecting a read answer.
        /// </summary>
        public void setSearchList()
        {
            if (this.MUC_ref.DeviceType == CommonData.eDeviceType.DT360)
            {
                SearchList slist = this.ParserObj.BuildReadDcPlcSearchList();
                this.ParserObj.SetSearchList(slist);
            }
            else
            {
                SearchList slist = this.ParserObj.BuildReadPlcSearchList();
                this.ParserObj.SetSearchList(slist);
            }
            this.State = UC_PLC.eResponseState.READING;
        }

        /// <summary>
        /// Every exception in here is swallowed, so a failing parse leaves Status and the disabled
        /// controls as they were until onTimeoutOccored re-enables them.
        /// </summary>
        public override void onWizardToUCtrlPage(CommonData.Msg msg)
        {
            try
            {
                switch (msg.CommandID)
                {
                    case eCommandID.cRESPONSE_DEVICEJOB:
                        DeviceJob devicejob = (DeviceJob)msg.deviceJob;
                        // The seek position is reset first so that getNextHandledMsgJob returns
                        // the first handled job again rather than one after an earlier look.
                        devicejob.resetSeeking_NextHandledIMsgJob();
                        MsgJob reqMj = devicejob.getNextHandledMsgJob();
                        // With no handled job the message is ignored and the page keeps its
                        // current state.
                        if (reqMj != null)
                        {
                            switch (this.State)
                            {
                                case UC_PLC.eResponseState.READING:
                                    {
                                        Boolean allTIDsParsed = false;
                                        // Read answers are parsed with the extra true argument,
                                        // write answers without it; when not every TID is parsed
                                        // nothing below runs and the inputs stay disabled.
                                        allTIDsParsed = this.ParserObj.ParseWithSearchList(reqMj.XSmlResDoc, this.RequestTID_ref, true);
                                        if (allTIDsParsed)
                                        {
                                            this.Status = UCtrlPage.eState.DATA_READY;
                                            this.CheckReadResponse(this.ParserObj);

                                            // Values are looked up by friendly name; the
                                            // DT360-only fields are filled for every device type,
                                            // even when hidden.
                                            this.ValueToGuiObject("PLC_UtilityID", this.textBoxPLC_UtilityID, this.ParserObj);
                                            this.ValueToGuiObject("PLC_HourSyncInterval", this.numericUpDownPLC_HourSyncInterval, this.ParserObj);
                                            this.ValueToGuiObject("PLC_Sendeleistung", this.comboBoxPLC_Sendeleistung, this.ParserObj);
                                            this.ValueToGuiObject("PLC_Dyn_DSN", this.textBoxPLCStatus_Dyn_DSN, this.ParserObj);
                                            this.ValueToGuiObject("PLC_Dyn_NW_ID", this.textBoxPLCStatus_Dyn_NW_ID, this.ParserObj);
                                            this.ValueToGuiObject("PLC_Dyn_SigQ", this.textBoxPLCStatus_Dyn_SigQ, this.ParserObj);
                                            this.ValueToGuiObject("PLC_Status_ConnectsRemaining", this.textBoxPLCStatus_ConnectsRemaining, this.ParserObj);
                                            this.ValueToGuiObject("PLC_Status_EndTimeOfSynchronisation", this.textBoxPLCStatus_EndTimeOfSynchronisation, this.ParserObj);

                                            this.InputEnable(true);
                                            //für Prozessüberwachung
                                            if (this.OnReadComplete != null) this.OnReadComplete(1);//einmal step
                                        }
                                        break;
                                    }
                                case UC_PLC.eResponseState.WRITING:
                                    {
                                        Boolean allTIDsParsed = false;
                                        allTIDsParsed = this.ParserObj.ParseWithSearchList(reqMj.XSmlResDoc, this.RequestTID_ref);
                                        if (allTIDsParsed)
                                        {
                                            this.Status = UCtrlPage.eState.DATA_READY;
                                            // Checks the parsed write answer; the controls keep
                                            // the values the user entered, since no read follows
                                            // here.
                                            Boolean writeOk = CheckWriteResponse(this.ParserObj);

                                            this.InputEnable(true);
                                            //für Prozessüberwachung
                                            if (this.OnWriteComplete != null) this.OnWriteComplete();//einmal step
                                        }
                                        break;
                                    }
                            } //end Switch State
                        }
                        break;
                    // Leaving the page sets IDLE, which lets a later refresh read again.
                    case eCommandID.cLEAVE_USER_CONTROLL_PAGE:
                        this.Status = UCtrlPage.eState.IDLE;
                        break;
                    default: break;
                }
            }
            catch { }//avoid crash
        }
        
        /// <summary>
        /// Every case falls through to the same refresh, which takes the texts for the current
        /// language from the shared resources.
        /// </summary>
        public override void switchToLanguage(string lanId)
        {
            switch (lanId)
            {
                case "DE":
                    break;
                case "EN":
                    break;
                default:
                    break;
            }
            CommonData.CommonResources.refreshComponentLanguages(this, null);
        }

        /// <summary>
        /// Builds a write request from the current control values and sends it like SendRequest
        /// does, but with the write search list, WRITING state and a "W" job id.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            CommonData.Msg msg;
            DeviceJob devicejob;
            MsgJob msgJob;

            MsgJob reqWriteMj = getWriteReqMj();
            if (reqWriteMj != null)
            {
                // The parser must hold the write list before the answer can arrive.
                setWriteSearchList();
                //Request-Chain auf den Weg schicken
                msg = new CommonData.Msg(CommonData.eCommandID.cONNECTIONHANDLING);
                msg.userCtrlPage = this;
                devicejob = new DeviceJob(this.pageID + 'W', "W", this);
                devicejob.RootMsgReference = msg;
                // Unlike the read job, a write job is put back into the pipe if the connection is
                // lost, instead of using the default behaviour.
                devicejob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.insertJob2Pipe;

                msgJob = reqWriteMj;
                devicejob.addMsgJob(msgJob);


                msg.deviceJob = devicejob;

                // Disables input and sets WRITING before the hand-off, so the answer is parsed as
                // a write.
                setWritingState();

                onUCtrlPageToWizard(msg);
            }
        }

        /// <summary>
        /// Public so that code sending a write built with getWriteReqMj can put the page in the
        /// same waiting state as button1_Click.
        /// </summary>
        public void setWritingState()
        {
            InputEnable(false);
            this.State = UC_PLC.eResponseState.WRITING;

            this.Status = UCtrlPage.eState.WAITING;
        }

        /// <summary>
        /// A single builder serves both device types, with the device type passed in.
        /// </summary>
        public void setWriteSearchList()
        {
            SearchList slist = this.ParserObj.BuildWriteDcPlcSearchList(this.MUC_ref.DeviceType);
            this.ParserObj.SetSearchList(slist);
        }

        private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs) { XSmlReqDoc = doc };
        }

        /// <summary>
        /// Example: on a DT360 with UtilityID "A", combo text "X" and interval 12, the list holds
        /// PLC_UtilityID="A", PLC_Sendeleistung="X" and PLC_HourSyncInterval="12"; other devices
        /// get only the first two entries.
        /// </summary>
        public MsgJob getWriteReqMj()
        {
            RequestGenerator reqGen = new RequestGenerator();
            TID_List requestTIDs;
            CommonData.Value_List writelist = new CommonData.Value_List();
            CommonData.NameValue nameval;

            #region ============================ Build Write-Request ===========================================
            nameval = new CommonData.NameValue();
            nameval.FriendlyName = "PLC_UtilityID";
            nameval.Value = this.textBoxPLC_UtilityID.Text;
            writelist.Values.Add(nameval.FriendlyName, nameval);

            nameval = new CommonData.NameValue();
            nameval.FriendlyName = "PLC_Sendeleistung";
            nameval.Value = this.comboBoxPLC_Sendeleistung.Text;
            writelist.Values.Add(nameval.FriendlyName, nameval);

            if (this.MUC_ref.DeviceType == CommonData.eDeviceType.DT360)
            {
                nameval = new CommonData.NameValue();
                nameval.FriendlyName = "PLC_HourSyncInterval";
                nameval.Value = this.numericUpDownPLC_HourSyncInterval.Value.ToString();
                writelist.Values.Add(nameval.FriendlyName, nameval);
            }

            // Both device types use the same write request builder; only the contents of writelist
            // differ.
            XmlDocument doc = reqGen.Build_DcPlcWrite_Request(
                            writelist,
                            this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password,
                            out requestTIDs);
            // Stored so that the write answer is parsed against these TIDs.
            this.RequestTID_ref = requestTIDs;
            #endregion


            return BuildWriteReqMj(doc, this.RequestTID_ref);
        }

        public void resetChangedTags()
        {

        }

        /// <summary>
        /// Remembers the requested state in lastWriteVisible and lastWriteEnabled, then shows or
        /// enables button1 only when both the request and the base-class permission allow it; for
        /// example, visible true with IsWriteVisibleAllowed false hides the button.
        /// </summary>
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;
            if (this.IsWriteVisibleAllowed() && visible == true)
            {
                button1.Visible = visible;
            }
            else
            {
                button1.Visible = false;
            }
            if (this.IsWriteEnabledAllowed() && (enabled == true))
            {
                button1.Enabled = enabled;
            }
            else
            {
                button1.Enabled = false;

            }
        }

        /// <summary>
        /// Reads only from DATA_READY, ERROR or IDLE; in any other status, including WAITING, it
        /// does nothing.
        /// </summary>
        public override void refresh()
        {
            if (this.Status == eState.DATA_READY
                || this.Status == eState.ERROR
                || this.Status == eState.IDLE
                )
            {
                StatusTag.StatusTagChange(this);
                PLC_read();
            }
        }

        /// <summary>
        /// Same output as ExportXml.
        /// </summary>
        public void SaveXml(TextWriter tw)
        {
            ExportXml(tw);
        }
        /// <summary>
        /// Writes the editable values as a PLC element; the hour-sync interval is not included.
        /// </summary>
        public void ExportXml(TextWriter tw)
        {
            //Plc
            string plc_UtilityID = this.textBoxPLC_UtilityID.Text;
            string plc_sendeleistung = this.comboBoxPLC_Sendeleistung.Text;
            // An empty combo text is written as "0" instead of an empty Power element.
            if (comboBoxPLC_Sendeleistung.Text == "")
            {
                plc_sendeleistung = "0";
            }

            tw.WriteLine("\t<PLC>");
            tw.WriteLine("\t\t<UtilityID>" + plc_UtilityID + "</UtilityID>");
            tw.WriteLine("\t\t<Power>" + plc_sendeleistung + "</Power>");
            tw.WriteLine("\t</PLC>");
        }

        /// <summary>
        /// Writes the shown status texts as a PLC_Status element, including the DT360-only fields
        /// even when they are hidden.
        /// </summary>
        public void ExportXmlStatus(TextWriter tw)
        {
            //PLC_Status
            string plc_dyn_SerialNum = this.textBoxPLCStatus_Dyn_DSN.Text;
            string plc_dyn_NetworkId = this.textBoxPLCStatus_Dyn_NW_ID.Text;
            string plc_dyn_Quality = this.textBoxPLCStatus_Dyn_SigQ.Text;
            string plc_dyn_ConnectsRemaining = this.textBoxPLCStatus_ConnectsRemaining.Text;
            string plc_dyn_EndTimeOfSynchronisation = this.textBoxPLCStatus_EndTimeOfSynchronisation.Text;

            tw.WriteLine("\t<PLC_Status>");
            tw.WriteLine("\t\t<SerialNum>" + plc_dyn_SerialNum + "</SerialNum>");
            tw.WriteLine("\t\t<NetworkId>" + plc_dyn_NetworkId + "</NetworkId>");
            tw.WriteLine("\t\t<Quality>" + plc_dyn_Quality + "</Quality>");
            tw.WriteLine("\t\t<ConnectsRemaining>" + plc_dyn_ConnectsRemaining + "</ConnectsRemaining>");
            tw.WriteLine("\t\t<EndTimeOfSynchronisation>" + plc_dyn_EndTimeOfSynchronisation + "</EndTimeOfSynchronisation>");
            tw.WriteLine("\t</PLC_Status>");
        }

        //anschalten des "Read-Holen" Buttons an die geladenen Services und GPRS-Verbindung gekoppelt
        //wenn fertig mit Warten, dann von auüen einschalten
        public void InputEnable(Boolean enable)
        {
            // Keeps button1 requested visible and lets its enabled state follow enable; the status
            // text boxes are left untouched.
            WriteButtonEnableVisible(true, enable);

            this.textBoxPLC_UtilityID.Enabled = enable;
            this.numericUpDownPLC_HourSyncInterval.Enabled = enable;
            this.comboBoxPLC_Sendeleistung.Enabled = enable;
        }

        /// <summary>
        /// Re-enables input so the page is usable again, and sets ERROR so a later refresh may
        /// retry the read.
        /// </summary>
        public override void onTimeoutOccored(object barker)
        {
            InputEnable(true);//falls etwas schief gegangen ist!
            this.Status = eState.ERROR;
        }

        #region IMUCWizardPage Members

        /// <summary>
        /// Output is the PANEL element that LoadData reads back: PLC first, then PLC_Status.
        /// </summary>
        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<PANEL Type=\"PLC\">");
            this.SaveXml(tw);
            this.ExportXmlStatus(tw);
            tw.WriteLine("</PANEL>");
        }

        /// <summary>
        /// IsImported is set before parsing, so it is already true if LoadXml throws on malformed
        /// XML.
        /// </summary>
        public override void LoadData(string xml)
        {
            IsImported = true;
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs in the imported text are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            string strUtilityID = "";
            string strSendeleistung = "";
            string strSerialNum = "";
            string strNetworkId = "";
            string strQuality = "";
            string strConnectsRemaining = "";
            string strEndTimeOfSynchronisation = "";

            //Nur ein Messsystem-Info-Element erwartet
            XmlNodeList nodes = doc.GetElementsByTagName("PLC");
            // Only the first PLC element is read, and the PLC_Status lookup sits inside this
            // branch, so a document without PLC loads no status either.
            if (nodes.Count > 0)
            {
                foreach (XmlNode node in nodes[0].ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "UtilityID":
                            strUtilityID = node.InnerText;
                            break;
                        case "Power":
                            strSendeleistung = node.InnerText;
                            break;
                    }
                }

                this.textBoxPLC_UtilityID.Text = strUtilityID;
                // The Power text is applied as the selected item of the drop-down list, not as
                // free text.
                this.comboBoxPLC_Sendeleistung.SelectedItem = strSendeleistung;

                //PLC_Status
                {
                    // GetElementsByTagName searches the whole document, so PLC_Status is found as
                    // a sibling of PLC, as SaveData writes it.
                    XmlNodeList nodes2 = doc.GetElementsByTagName("PLC_Status");
                    if (nodes2.Count > 0)
                    {
                        foreach (XmlNode node in nodes2[0].ChildNodes)
                        {
                            switch (node.Name)
                            {
                                case "SerialNum":
                                    strSerialNum = node.InnerText;
                                    break;
                                case "NetworkId":
                                    strNetworkId = node.InnerText;
                                    break;
                                case "Quality":
                                    strQuality = node.InnerText;
                                    break;
                                case "ConnectsRemaining":
                                    strConnectsRemaining = node.InnerText;
                                    break;
                                case "EndTimeOfSynchronisation":
                                    strEndTimeOfSynchronisation = node.InnerText;
                                    break;
                            }
                        }

                        // Child elements missing from the import leave their strings empty, which
                        // clears the corresponding boxes.
                        this.textBoxPLCStatus_Dyn_DSN.Text = strSerialNum;
                        this.textBoxPLCStatus_Dyn_NW_ID.Text = strNetworkId;
                        this.textBoxPLCStatus_Dyn_SigQ.Text = strQuality;
                        this.textBoxPLCStatus_ConnectsRemaining.Text = strConnectsRemaining;
                        this.textBoxPLCStatus_EndTimeOfSynchronisation.Text = strEndTimeOfSynchronisation;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Re-centres the title whenever its text changes, for example after a language switch.
        /// </summary>
        private void label1_TextChanged(object sender, EventArgs e)
        {
            this.setPosHorizontalCenter(this, label1);
        }
    }
}
