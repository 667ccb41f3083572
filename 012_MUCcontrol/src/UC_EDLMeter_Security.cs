/*
 * Reads and writes a meter's PIN display protection setting and PIN by exchanging XML request jobs
 * with the wizard. Reading starts in EDLMeterSecurity_read, which stores the server id;
 * SendRequest then builds jobs with getReqMj, sets the parser's search list, marks the READING
 * state and hands the message to the wizard. Writing starts in button1_Click, which gathers
 * changed fields in getWriteReqMj, builds the write search list and marks WRITING. The wizard
 * answers through onWizardToUCtrlPage, where State picks the parse branch. RequestTID_ref and
 * ParserObj's search list must belong to the latest request before its response is parsed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using CommonData;
using MUCcontrol_DeviceHandler;
using System.IO;
using System.Xml.Serialization;
using System.Xml.XPath;
using ProcessMonitor;
using MUC_Cfg_ResponseParser;


namespace MUCcontrol
{
    public partial class UC_EDLMeter_Security : UCtrlPage
    {
        MUC_Device MUC_ref;
        ResponseParser ParserObj;
        /// <summary>
        /// Transaction ids of the most recent read or write request; getReqMj and getWriteReqMj
        /// replace it, and both setSearchList and response parsing read it.
        /// </summary>
        TID_List RequestTID_ref;
        // Reference
        private UC_EDLMeter_Status uc_EDLMeter_Status;
        private UC_EDLMeter_Settings uc_EDLMeter_Settings;
        
        /// <summary>
        /// Tells onWizardToUCtrlPage whether an incoming response belongs to a read or to a write,
        /// and OnConnectionStatusChanged uses it to decide on re-enabling input.
        /// </summary>
        private enum eResponseState
        {
            READING,
            WRITING
        };
        private eResponseState State;

        /// <summary>
        /// Raised after a successful read response with the argument 1, and OnWriteComplete after a
        /// successful write response.
        /// </summary>
        public delegate void OnReadComplete_Delegate(int step);
        public event OnReadComplete_Delegate OnReadComplete;
        public delegate void OnWriteComplete_Delegate();
        public event OnWriteComplete_Delegate OnWriteComplete;

        string _serverIdOfMeter;
        /// <summary>
        /// Setting null keeps the text box showing its previous id, while the field itself still
        /// becomes null.
        /// </summary>
        public string serverIdOfMeter 
        {
            get {
                return _serverIdOfMeter;
                }
            set { 
                _serverIdOfMeter = value;
                if (_serverIdOfMeter != null) {
                    this.textBoxServerId.Text = _serverIdOfMeter;
                }
             }
        }

        /// <summary>
        /// Set once a read has been sent for a known server id.
        /// </summary>
        public bool alreadyReadout = false;

        /// <summary>
        /// Rebuilt on every getWriteReqMj call and read afterwards by setWriteSearchList, so the
        /// two must run in that order.
        /// </summary>
        private Value_List ValuesToWrite;

        public UC_EDLMeter_Security(string pageID, MUC_Device muc)
            : base(pageID)
        {
            MUC_ref = muc;
            InitializeComponent();
            ParserObj = new ResponseParser();

            // InitializeComponent has to run first so maskedTextBox1 exists; inputValidation
            // restores this colour when the PIN is acceptable.
            this.ColorInputDefault = maskedTextBox1.BackColor;
            this.OnUCtrlLoaded();
            this.setPosHorizontalCenter(this, label1);
            this.registerApplyContol(this.button1);
        }

        /// <summary>
        /// Keeps a link to the status or settings page for the navigation buttons; references of
        /// any other page type are ignored.
        /// </summary>
        public void setUCReference(UCtrlPage uCtrl)
        {
            if (uCtrl is UC_EDLMeter_Status)
            {
                this.uc_EDLMeter_Status = (UC_EDLMeter_Status)uCtrl;
            }
            else if (uCtrl is UC_EDLMeter_Settings)
            {
                this.uc_EDLMeter_Settings = (UC_EDLMeter_Settings)uCtrl;
            }
        }

        /// <summary>
        /// A null argument keeps the previously stored id, and a request is sent only if some id is
        /// known at that point.
        /// </summary>
        public void EDLMeterSecurity_read(string serverIdOfMeter){
            if (serverIdOfMeter != null)
            {
                this.serverIdOfMeter = serverIdOfMeter;
            }
            if (this.serverIdOfMeter != null)
            {
                alreadyReadout = true;
                SendRequest();
            }
        }

        /// <summary>
        /// Input stays disabled until a response is parsed or onTimeoutOccored re-enables it.
        /// </summary>
        public void SendRequest()
        {
            this.InputEnable(false);
            Msg deviceMsg = new Msg(eCommandID.MUCCOMMAND_SEND_MUC_REQUEST);
            deviceMsg.userCtrlPage = this;

            // The "R" suffix on the page id marks this device job as a read; button1_Click uses
            // "W" for writes.
            DeviceJob deviceJob = new DeviceJob(this.pageID + "R", "EDL", this);
            deviceJob.RootMsgReference = deviceMsg;

            List<MsgJob> reqMjs = this.getReqMj();
            foreach (MsgJob mj in reqMjs)
            {
                deviceJob.addMsgJob(mj);
                MUCcontrol.Wizard.PrettyPrintXML(mj.XSmlReqDoc, System.Text.Encoding.Unicode);
            }

            deviceMsg.deviceJob = deviceJob;
            // Must follow getReqMj, because the search list is built from the RequestTID_ref that
            // getReqMj has just stored.
            this.setSearchList();
            this.State = eResponseState.READING;
            this.Status = eState.CmdSended;
            this.onUCtrlPageToWizard(deviceMsg);
        }

        /// <summary>
        /// Each job gets a fresh id from GenerateId(6) and carries the request document together
        /// with its transaction ids.
        /// </summary>
        private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs) { XSmlReqDoc = doc };
        }

        /// <summary>
        /// Returns null without a server id; otherwise it builds a single read request for the
        /// friendly name "EDLMeter_PinDisplaySchutz", passing null for both key arguments.
        /// </summary>
        public List<MsgJob> getReqMj()
        {
            if (serverIdOfMeter != null)
            {
                string publicKeyOfWM = null;
                string randomKeyToEncrypt = null;

                //Variables
                RequestGenerator ReqGen = new RequestGenerator(); ;
                TID_List TIDs = new TID_List();
                List<MsgJob> reqMj = new List<MsgJob>();
                XmlDocument doc;
                TID_List u_TIDs;

                //EDLMeterSecurity Read
                doc = ReqGen.Build_EDLMeterSecurityRead_Request(serverIdOfMeter, publicKeyOfWM, randomKeyToEncrypt, "EDLMeter_PinDisplaySchutz", out u_TIDs);
                MsgJob u_mj = this.BuildReqMj(doc, u_TIDs);
                reqMj.Add(u_mj);
                TIDs.Append(u_TIDs);

                // Stored so setSearchList and the response parser match answers against exactly
                // these transaction ids.
                RequestTID_ref = TIDs;
                return reqMj;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Copies every request key of RequestTID_ref into the list the parser searches, so
        /// RequestTID_ref must not be null here.
        /// </summary>
        public void setSearchList()
        {
            //Create RequestTID-List
            List<string> list = new List<string>();
            foreach (string s in RequestTID_ref.Requests.Keys)
            {
                list.Add(s);
            }

            SearchList sl = ParserObj.BuildReadEDLMeterSecuritySearchList(list);
            ParserObj.SetSearchList(sl);
            this.State = eResponseState.READING;
        }


        /// <summary>
        /// Every exception raised while handling a message is swallowed by the outer catch, so a
        /// failed parse leaves the page unchanged.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {

            //################ Parse Get Responses ########################

            try{
            switch (msg.CommandID)
            {
                case (eCommandID.MUCCOMMAND_RECEIVED_MUC_RESPONSE):
                    {
                        DeviceJob deviceJob = (DeviceJob)msg.deviceJob;
                        // Rewinds the job's cursor so every handled message job is visited from
                        // the first one on each call.
                        deviceJob.resetSeeking_NextHandledIMsgJob();
                        MsgJob mj;
                        while ((mj = deviceJob.getNextHandledMsgJob()) != null)
                        {
                            MUCcontrol.Wizard.PrettyPrintXML(mj.XSmlResDoc, System.Text.Encoding.Unicode);
                            switch (this.State)
                            {
                                case eResponseState.READING:
                                    {
                                        Boolean success = false;
                                        // Parsed against RequestTID_ref; when parsing fails
                                        // nothing in this branch runs, so the GUI and events stay
                                        // untouched.
                                        success = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);

                                        if (success)
                                        {
                                            // SetFinish
                                            this.Status = eState.Finish;
                                           
                                            // Check Response
                                            this.CheckReadResponse(ParserObj);

                                            try
                                            {
                                                //get values
                                                ObisObj ofPinVal = null;
                                                if (ParserObj.result.searchList.Entry.TryGetValue("EDLMeter_PinDisplaySchutz", out ofPinVal))
                                                {
                                                    // Only a valid, non-null value moves the combo box:
                                                    // the text "True" selects index 0 and "False"
                                                    // selects index 1, and any other text leaves the
                                                    // selection as it was.
                                                    if (ofPinVal.ValueIsValid == true && ofPinVal.value != null)
                                                    {
                                                        if (ofPinVal.value.ToString() == "True")
                                                        {
                                                            comboBox1.SelectedIndex = 0;
                                                        }
                                                        else if (ofPinVal.value.ToString() == "False")
                                                        {
                                                            comboBox1.SelectedIndex = 1;
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }

                                            // Provide default data for all elements
                                            this.SetGuiObjTag(this.comboBox1, mj.ReadSource);
                                            // Gives both inputs their StatusTag objects;
                                            // getWriteReqMj casts these tags, so a write depends
                                            // on a finished read.
                                            this.SetGuiObjTag(this.maskedTextBox1, mj.ReadSource);

                                            // Enable GUI
                                            this.InputEnable( true);
                                            // Provide success Feedback to User
                                            this.Status = eState.Finish;
                                            // Status is Finish and input is enabled before
                                            // subscribers are notified, so a handler sees the page
                                            // ready.
                                            if (OnReadComplete != null)
                                            {
                                                OnReadComplete(1);
                                            }
                                        }
                                        break;
                                    }
                                case (eResponseState.WRITING):
                                    {
                                        Boolean success = false;
                                        // The parser holds the write search list set by
                                        // setWriteSearchList, while RequestTID_ref holds the ids
                                        // of the write jobs.
                                        success = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);

                                        if (success)
                                        {
                                            // SetFinish
                                            this.Status = eState.Finish;

                                            // Check Response
                                            Boolean valuesAreSet = CheckWriteResponse(ParserObj);

                                            // Clears the combo box change flag after a write, so a
                                            // later write re-sends the protection value only if
                                            // the user changes it again.
                                            this.resetChangedTags();
                                           
                                            // Enable GUI
                                            this.InputEnable(true);
                                            // Provide success Feedback to User
                                            this.Status = eState.Finish;
                                            if (OnWriteComplete != null)
                                            {
                                                OnWriteComplete();
                                            }
                                        }

                                        break;
                                    }
                            }

                        }
                        break;
                    }
                // Returning to Initial lets refresh start a new read the next time the page is
                // shown.
                case (eCommandID.MUCCOMMAND_CLOSE_DEVICE_PAGE):
                    {
                        this.Status = eState.Initial;
                        break;
                    }
            }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Neither language case does anything; the text change comes only from
        /// refreshComponentLanguages.
        /// </summary>
        public override void switchToLanguage(string lanId)
        {
            switch (lanId)
            {
                case "DE":
                    break;
                case "EN":
                    break;
            }
            CommonData.CommonResources.refreshComponentLanguages(this, null);
        }


        /// <summary>
        /// Must follow getWriteReqMj, which fills ValuesToWrite; the settings search-list builder
        /// gets null as its first argument.
        /// </summary>
        public void setWriteSearchList()
        {
            SearchList sl = null;
            sl = ParserObj.BuildWriteEDLMeterSettingsSearchList(null, this.ValuesToWrite);
                ParserObj.SetSearchList(sl);
        }

        private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs) { XSmlReqDoc = doc };
        }

        /// <summary>
        /// Returns null when no field has changed, so button1_Click sends nothing. Both key
        /// arguments stay null for every write request.
        /// </summary>
        public List<MsgJob> getWriteReqMj()
        {
            string publicKeyOfWM = null;
            string publicKeyIndex = null;//public
            Boolean found = false;

            //Variables
            RequestGenerator ReqGen = new RequestGenerator(); ;
            TID_List TIDs = new TID_List();
            List<MsgJob> reqMj = new List<MsgJob>();
            XmlDocument doc;
            TID_List u_TIDs;

            // The StatusTag casts below expect both Tag properties to have been assigned by a
            // completed read.
            this.ValuesToWrite = new Value_List();
            #region Security Settings
            //EDLMeterSecurity Write
            if (((StatusTag)comboBox1.Tag).changed)
            {
                NameValue nameValTimeServicesConnection = new NameValue();
                nameValTimeServicesConnection.FriendlyName = "EDLMeter_PinDisplaySchutz";
                nameValTimeServicesConnection.Value = comboBox1.SelectedIndex == 0 ? "True" : "False";
        
                ValuesToWrite.Values.Add(nameValTimeServicesConnection.FriendlyName, nameValTimeServicesConnection);
                found = true;
            }
            // An empty PIN is never written, even when its field is marked changed.
            if (((StatusTag)maskedTextBox1.Tag).changed && maskedTextBox1.Text.Length > 0)
            {
                NameValue nameValUrlTimeServer = new NameValue();
                nameValUrlTimeServer.FriendlyName = "EDLMeter_PinSetzen";
                nameValUrlTimeServer.Value = this.maskedTextBox1.Text;
                ValuesToWrite.Values.Add(nameValUrlTimeServer.FriendlyName, nameValUrlTimeServer);
                found = true;
            }
            #endregion

            if (found)
            {

                //EDLMeterSecuritySettings Write
                Value_List singleValue;
                // One message job per value: with both the protection flag and a PIN changed, two
                // jobs are built and their ids are appended into one TID_List.
                foreach (NameValue nameVal in this.ValuesToWrite.Values.Values)
                {
                    singleValue = new Value_List();
                    singleValue.Values.Add(nameVal.FriendlyName, nameVal);
                    doc = ReqGen.Build_EDLMeterSettingsWrite_Request(singleValue, serverIdOfMeter, publicKeyOfWM, publicKeyIndex, out u_TIDs);
                    MsgJob u_mj = this.BuildWriteReqMj(doc, u_TIDs);
                    reqMj.Add(u_mj);
                    TIDs.Append(u_TIDs);
                }

                // Replaces the read ids, so a read response parsed after this point would be
                // matched against the write ids.
                this.RequestTID_ref = TIDs;
                return reqMj;
            }
            else
            {
                return null;
            }
        }

        public void resetChangedTags()
        {
            ((StatusTag)comboBox1.Tag).changed = false;
        }

        


        /// <summary>
        /// The requested values are stored before the permission checks, and the button is shown or
        /// enabled only when the caller asks for it and IsWriteVisibleAllowed or
        /// IsWriteEnabledAllowed agree; for example visible=true with no permission hides it.
        /// </summary>
        public override void WriteButtonEnableVisible(Boolean visible, Boolean enabled)
        {
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;

            if (IsWriteVisibleAllowed() && visible != false)
            {
                button1.Visible = visible;
            }
            else
            {
                this.button1.Visible = false;
            }
            if (IsWriteEnabledAllowed() && enabled != false)
            {
                button1.Enabled = enabled;
            }
            else
            {
                this.button1.Enabled = false;
            }
        }

        /// <summary>
        /// Only in these four states does a refresh re-read the meter, and EDLMeterSecurity_read
        /// still sends nothing while no server id is stored.
        /// </summary>
        public override void refresh()
        {
            if (this.Status == eState.Finish ||
                this.Status == eState.NotAvail ||
                this.Status == eState.CmdSended ||
                this.Status == eState.Initial)
            {
                StatusTag.StatusTagChange(this);
                this.EDLMeterSecurity_read(serverIdOfMeter);
            }
        }

        /// <summary>
        /// Enabling input asks for a visible, enabled write button, which the permission checks in
        /// WriteButtonEnableVisible may still override.
        /// </summary>
        public void InputEnable(Boolean enable)
        {
            this.WriteButtonEnableVisible(true, enable);
            this.groupBox1.Enabled = enable;
        }

        /// <summary>
        /// NotAvail is one of the states in which refresh reads again, so the next refresh retries
        /// after a timeout.
        /// </summary>
        public override void onTimeoutOccored(object barker)
        {
            this.InputEnable(true);
            this.Status = eState.NotAvail;
        }

        /// <summary>
        /// Only a pending write re-enables input on reconnect; write jobs use the QUEUED
        /// connection-lost behaviour set in button1_Click.
        /// </summary>
        public override void OnConnectionStatusChanged(Boolean connected)
        {
            if (connected)
            {
                switch (this.State)
                {
                    case eResponseState.WRITING:
                        this.InputEnable(true);
                        break;
                }

            }
        }

        private void inputValidation()
        {            
            // In this method allOk becomes true when the PIN fails the check, and a true value
            // disables the write button. A non-empty PIN is checked with CommonResources.isANumber
            // using the mask length and the bounds 1 and 9999; an empty PIN skips the check and
            // gets the default colour back.
            Boolean allOk = false;

            // Check PIN
            if (!allOk && this.maskedTextBox1.Text.Length > 0 && !CommonResources.isANumber(this.maskedTextBox1.Text, this.maskedTextBox1.Mask.Length, 1, 9999))
            {
                this.maskedTextBox1.BackColor = this.ColorInputError;
                allOk = true;
            }
            else
            {
                this.maskedTextBox1.BackColor = this.ColorInputDefault;
            }

            if (allOk)
            {
                this.WriteButtonEnableVisible(true, false);
            }
            else
            {
                this.WriteButtonEnableVisible(true, true);
            }


        }

        public void SaveXml(TextWriter tw)
        {
           

        }

        public void ExportXml(TextWriter tw)
        {
           
        }

        // For Save Project settings
        public override void SaveData(TextWriter tw)
        {
            // Wraps whatever SaveXml writes in a PANEL element of type WAN_IF.
            tw.WriteLine("<PANEL Type=\"WAN_IF\">");
            SaveXml(tw);
            tw.WriteLine("</PANEL>");
        }

        public override void LoadData(String xml)
        {
           
            this.IsImported = true;
        }

        /// <summary>
        /// Sends nothing when getWriteReqMj finds no change.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            List<MsgJob> reqMj = this.getWriteReqMj();
            if (reqMj != null)
            {
                this.setWriteSearchList();

                Msg deviceMsg = new Msg(eCommandID.MUCCOMMAND_SEND_MUC_REQUEST);
                deviceMsg.userCtrlPage = this;

                // The "W" suffix marks this job as a write, distinct from the "R" read job.
                DeviceJob deviceJob = new DeviceJob(this.pageID + "W", "W", this);
                deviceJob.RootMsgReference = deviceMsg;
                // With QUEUED behaviour the write job stays pending across a connection loss,
                // which is why OnConnectionStatusChanged re-enables input in the WRITING state.
                deviceJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.QUEUED;
                foreach (MsgJob mj in reqMj)
                {
                    deviceJob.addMsgJob(mj);
                    MUCcontrol.Wizard.PrettyPrintXML(mj.XSmlReqDoc, System.Text.Encoding.Unicode);
                }

                deviceMsg.deviceJob = deviceJob;
                this.Status = eState.CmdSended;
                this.InputEnable(false);
                // State must be WRITING before the wizard can answer, so the response goes to the
                // write parse branch.
                this.State = eResponseState.WRITING;
                this.onUCtrlPageToWizard(deviceMsg);
            }
        }

        /// <summary>
        /// The null check is needed because the tag is only assigned once a read response is
        /// handled; a selection made earlier is not marked as changed.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender is ComboBox && ((ComboBox)sender).Tag != null)
            {
                ((StatusTag)((ComboBox)sender).Tag).changed = true;
            }

            this.InputEnable(true);
            this.inputValidation();
        }

        /// <summary>
        /// Marks the PIN as changed, then re-validates so an invalid PIN disables the write button
        /// again straight after InputEnable enabled it.
        /// </summary>
        private void maskedTextBox1_TextChanged(object sender, EventArgs e)
        {
            if (sender is MaskedTextBox && ((MaskedTextBox)sender).Tag != null)
            {
                ((StatusTag)((MaskedTextBox)sender).Tag).changed = true;
            }
            this.InputEnable(true);

            this.inputValidation();
        }

        /// <summary>
        /// Re-centres the heading whenever its text changes, for example after switchToLanguage
        /// loads other resources.
        /// </summary>
        private void label1_TextChanged(object sender, EventArgs e)
        {
            this.setPosHorizontalCenter(this, this.label1);
        }

        /// <summary>
        /// If the linked status page is missing or disposed, the wizard is asked to create one
        /// before switching to it.
        /// </summary>
        private void buttonStatus_Click(object sender, EventArgs e)
        {
            if ((this.uc_EDLMeter_Status == null) || (this.uc_EDLMeter_Status.IsDisposed))
            {
                this.wizard.InitPage(typeof(UC_EDLMeter_Status));
            }
            this.wizard.CurrentFocusedPage = this.uc_EDLMeter_Status;
            this.wizard.CurrentPage = this.uc_EDLMeter_Status;
            Msg switchMsg = new Msg(eCommandID.MUCCOMMAND_SWITCH_TO_CONTROLLER_PAGE);
            switchMsg.obj = this.wizard;
            this.onUCtrlPageToWizard(switchMsg);
            // The status page reads again when it has not read yet and this page knows a server
            // id, or when its server id differs from this one; for example, after reading meter A
            // it reads again once this page holds meter B.
            if ((!this.uc_EDLMeter_Status.alreadyReadout && this.serverIdOfMeter != null) || this.uc_EDLMeter_Status.serverIdOfMeter != this.serverIdOfMeter)
            {
                this.uc_EDLMeter_Status.EDLMeterStatus_read(this.serverIdOfMeter);
            }
        }

        /// <summary>
        /// Same navigation as buttonStatus_Click, but it targets the settings page and starts its
        /// read with EDLMeterSettings_read.
        /// </summary>
        private void buttonActivations_Click(object sender, EventArgs e)
        {
            if ((this.uc_EDLMeter_Settings == null) || (this.uc_EDLMeter_Settings.IsDisposed))
            {
                this.wizard.InitPage(typeof(UC_EDLMeter_Settings));
            }
            this.wizard.CurrentFocusedPage = this.uc_EDLMeter_Settings;
            this.wizard.CurrentPage = this.uc_EDLMeter_Settings;
            Msg switchMsg = new Msg(eCommandID.MUCCOMMAND_SWITCH_TO_CONTROLLER_PAGE);
            switchMsg.obj = this.wizard;
            this.onUCtrlPageToWizard(switchMsg);
            if ((!this.uc_EDLMeter_Settings.alreadyReadout && this.serverIdOfMeter != null) || this.uc_EDLMeter_Settings.serverIdOfMeter != this.serverIdOfMeter)
            {
                this.uc_EDLMeter_Settings.EDLMeterSettings_read(this.serverIdOfMeter);
            }
        }
    }
}
