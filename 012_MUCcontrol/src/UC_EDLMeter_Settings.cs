/*
 * A settings page for one meter, picked by its server ID: it reads four yes/no settings into four
 * drop-down lists and writes back only the lists the user changed. A read goes from
 * EDLMeterSettings_read to SendRequest. SendRequest uses getReqMj to build one request job per
 * setting, merges their TIDs into RequestTID_ref, prepares the parser's search list and passes one
 * message to the wizard. Replies come back through onWizardToUCtrlPage, and State decides whether
 * they are handled as read or write results. button1 writes the changed settings, and button2
 * sends one fixed write request. Both must set RequestTID_ref, the search list and State before
 * sending, because the reply is parsed against them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using CommonData;
using System.Xml;
using MUCcontrol_DeviceHandler;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    public partial class UC_EDLMeter_Settings : UCtrlPage
    {
        //**************************************************************
        //                          Declaration
        //**************************************************************

        private MUC_Device MUC_ref; // from init
        /// <summary>
        /// A single parser is used for the page's whole life. Its search list is replaced before
        /// every read or write, so each reply is matched against the request set that was last
        /// sent.
        /// </summary>
        private ResponseParser ParserObj;
        /// <summary>
        /// TIDs of the most recently built request set. getReqMj, getWriteReqMj and button2_Click
        /// each replace it, and setSearchList and ParseWithSearchList read it.
        /// </summary>
        private TID_List RequestTID_ref;
        /// <summary>
        /// Sibling pages stored by setUCReference. They can be null or disposed when a button is
        /// clicked; the click handlers then ask the wizard to create the page first.
        /// </summary>
        private UC_EDLMeter_Status uc_EDLMeter_Status;
        private UC_EDLMeter_Security uc_EDLMeter_Security;

        /// <summary>
        /// Picks which branch onWizardToUCtrlPage uses for every reply. The write handlers set
        /// WRITING just before sending, and SendRequest and setSearchList set READING again.
        /// </summary>
        private eResponseState State = eResponseState.READING;
        /// <summary>
        /// Null means no meter has been chosen yet; EDLMeterSettings_read then sends nothing.
        /// </summary>
        private string _serverIdOfMeter = null;       // property serverIdOfMeter
        /// <summary>
        /// Set when a read is started, not when it succeeds.
        /// </summary>
        public bool alreadyReadout = false;
        /// <summary>
        /// Name/value pairs of the last write. getWriteReqMj and button2_Click rebuild it, and
        /// setWriteSearchList builds the write search list from it.
        /// </summary>
        private Value_List ValuesToWrite = null;      // server write
        private enum eResponseState
        {
            READING = 0,
            WRITING,
        }
        /// <summary>
        /// Raised with step 1 each time a read reply job is parsed and shown, so one read of four
        /// jobs can raise it up to four times.
        /// </summary>
        public delegate void OnReadComplete_Delegate(int step);
        public event OnReadComplete_Delegate OnReadComplete;
        /// <summary>
        /// Raised each time a write reply job is parsed, whatever CheckWriteResponse found.
        /// </summary>
        public delegate void OnWriteComplete_Delegate();
        public event OnWriteComplete_Delegate OnWriteComplete;

        //**************************************************************
        //                          Constructor
        //**************************************************************

        #region ctor
        public string serverIdOfMeter
        {
            // A null value clears the field but leaves the text box showing the previous ID.
            set
            {
                this._serverIdOfMeter = value;
                if (this._serverIdOfMeter != null)
                    this.textBoxServerId.Text = this._serverIdOfMeter;
            }
            get
            {
                return this._serverIdOfMeter;
            }
        }
        /// <summary>
        /// The controls must exist before ParserObj is created and before label1 is centred.
        /// button1, which sits inside groupBox1, is handed to the base page as its apply control.
        /// </summary>
        public UC_EDLMeter_Settings(string pageID, MUC_Device muc)
            : base(pageID)
        {
            this.MUC_ref = muc;
            InitializeComponent();

            this.ParserObj = new ResponseParser();
            this.OnUCtrlLoaded();
            // label1_TextChanged repeats this centring whenever the text changes, for example
            // after a language switch.
            this.setPosHorizontalCenter(this, this.label1);
            this.registerApplyContol(this.button1);
        }
        /// <summary>
        /// Stores the page only if it is a status or security page; a page of any other type is
        /// ignored.
        /// </summary>
        public void setUCReference(UCtrlPage uCtrl)
        {
            if (uCtrl is UC_EDLMeter_Status)
            {
                this.uc_EDLMeter_Status = (UC_EDLMeter_Status)uCtrl;
                return;
            }
            else if (uCtrl is UC_EDLMeter_Security)
            {
                this.uc_EDLMeter_Security = (UC_EDLMeter_Security)uCtrl;
                return;
            }
        }
        #endregion ctor

        //**************************************************************
        //            user actions
        //**************************************************************

        #region read
        public void EDLMeterSettings_read(string serverIdOfMeter)
        {
            // property serverIdOfMeter
            if (serverIdOfMeter != null)
                this.serverIdOfMeter = serverIdOfMeter;

            // A null argument keeps the ID already stored, so refresh can pass the current ID
            // straight back in. Nothing is sent until some ID is known.
            if (this.serverIdOfMeter != null)
            {
                this.alreadyReadout = true;
                this.SendRequest();
            }
        }

        /// <summary>
        /// Builds a single wizard message holding one DeviceJob that carries the four read jobs.
        /// getReqMj must run before setSearchList, because it fills the RequestTID_ref that the
        /// search list is built from.
        /// </summary>
        public void SendRequest()
        {
            // Input stays disabled until a parsed reply, a timeout or a user edit enables it
            // again.
            this.InputEnable(false);

            // create WorkerJobs
            Msg rootMsg = new Msg(eCommandID.CMD_WRKR_DEVICE_MESSAGE);
            // Lets the wizard send the reply back to this page's onWizardToUCtrlPage.
            rootMsg.userCtrlPage = this;

            // create MsgToDevice
            DeviceJob deviceJob = new DeviceJob(pageID + "R", "EDL", this);
            // The job ID is pageID with "R" appended; write jobs use "W".
            deviceJob.RootMsgReference = rootMsg;

            // create SearchList for parsing
            List<MsgJob> mjs = getReqMj();
            // Each job's request XML is pretty-printed for the log as it is added.
            foreach (MsgJob mj in mjs)
            {
                deviceJob.addMsgJob(mj);
                Wizard.PrettyPrintXML(mj.XSmlReqDoc, Encoding.Unicode);
            }

            // insert MsgToDevice into Msg
            rootMsg.deviceJob = deviceJob;

            // create SearchList for parsing
            this.setSearchList();
            // status update
            State = eResponseState.READING;
            // DEVICE_BUSY is one of the states in which refresh is still allowed to start a new
            // read.
            this.Status = eState.DEVICE_BUSY;
            // and go
            this.onUCtrlPageToWizard(rootMsg);
        }


        /// <summary>
        /// Wraps a request document and its TIDs in a job whose ID comes from
        /// CommonResources.GenerateId(6). BuildWriteReqMj does exactly the same.
        /// </summary>
        MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MsgJob job = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            job.XSmlReqDoc = doc;
            return job;
        }

        /// <summary>
        /// Builds a separate request for each of the four setting names and merges all their TIDs,
        /// so the parser can match whichever of the four replies it is given. Returns null when no
        /// server ID is set.
        /// </summary>
        public List<MsgJob> getReqMj()
        {

            if (this.serverIdOfMeter != null)
            {
                // return requests builded by DLMS builder
                RequestGenerator reqGen = new RequestGenerator();
                TID_List mergedRequestTIDs = new TID_List();
                List<MsgJob> msgjList = new List<MsgJob>();
                MsgJob msgj;
                XmlDocument xdoc;
                TID_List reqTIDs;

                // The setting name passed last selects the value to read. The same name is later
                // the key looked up in the parsed search list.
                xdoc = reqGen.Build_EDLMeterSettingsRead_Request(this.serverIdOfMeter, null, null, "EDLMeter_InfoInterface", out reqTIDs);
                msgj = this.BuildReqMj(xdoc, reqTIDs);
                msgjList.Add(msgj);
                mergedRequestTIDs.Append(reqTIDs);

                xdoc = reqGen.Build_EDLMeterSettingsRead_Request(this.serverIdOfMeter, null, null, "EDLMeter_AusgabeHerstDatenMSB", out reqTIDs);
                msgj = this.BuildReqMj(xdoc, reqTIDs);
                msgjList.Add(msgj);
                mergedRequestTIDs.Append(reqTIDs);

                xdoc = reqGen.Build_EDLMeterSettingsRead_Request(this.serverIdOfMeter, null, null, "EDLMeter_AusgabeHistWerte", out reqTIDs);
                msgj = this.BuildReqMj(xdoc, reqTIDs);
                msgjList.Add(msgj);
                mergedRequestTIDs.Append(reqTIDs);

                xdoc = reqGen.Build_EDLMeterSettingsRead_Request(this.serverIdOfMeter, null, null, "EDLMeter_AusführungLoeschenPerTaste", out reqTIDs);
                msgj = this.BuildReqMj(xdoc, reqTIDs);
                msgjList.Add(msgj);
                mergedRequestTIDs.Append(reqTIDs);

                // Replaces the previous TID list rather than adding to it.
                this.RequestTID_ref = mergedRequestTIDs;
                return msgjList;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Copies the request keys of RequestTID_ref into a list and installs a read search list
        /// built from them.
        /// </summary>
        public void setSearchList()
        {
            SearchList searchList;
            List<string> requests = new List<string>();
            foreach (string request in this.RequestTID_ref.Requests.Keys)
            {
                requests.Add(request);
            }

            {
                searchList = ParserObj.BuildReadEDLMeterSettingsSearchList(requests);
                ParserObj.SetSearchList(searchList);

                // Resets State to READING here as well, so any caller of this method prepares for
                // a read reply.
                this.State = eResponseState.READING;
            }

        }

        #endregion read

        #region interfaces

        /// <summary>
        /// A CANCEL message marks the page INVALID. A RESPONSE message walks every handled job. The
        /// outer catch swallows any exception silently, which also stops work on the jobs still
        /// left.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            #region

            try
            {
                switch (msg.CommandID)
                {
                    // A plain device message needs no action here.
                    case eCommandID.CMD_WRKR_DEVICE_MESSAGE:
                        break;
                    case eCommandID.CMD_WRKR_DEVICE_MESSAGE_CANCEL:
                        this.Status = eState.INVALID;
                        break;
                    case eCommandID.CMD_WRKR_DEVICE_MESSAGE_RESPONSE:
                        {
                            #region
                            DeviceJob job_toDevice = (DeviceJob)msg.deviceJob;
                            // Rewinds the job's cursor so the loop below starts from the first
                            // handled job.
                            job_toDevice.resetSeeking_NextHandledIMsgJob();

                            MsgJob msgR = null;
                            // Each handled job is parsed and applied on its own. With four read
                            // jobs, the controls, the tags and the status are updated up to four
                            // times.
                            while ((msgR = job_toDevice.getNextHandledMsgJob()) != null)
                            {
                                Wizard.PrettyPrintXML(msgR.XSmlResDoc, Encoding.Unicode);

                                switch (State)
                                {
                                    case eResponseState.READING:
                                        {
                                            #region
                                            bool parsedOK = false;
                                            parsedOK = ParserObj.ParseWithSearchList(msgR.XSmlResDoc, this.RequestTID_ref, true);

                                            // If parsing fails, this job changes nothing: input
                                            // stays disabled and no event is raised.
                                            if (parsedOK)
                                            {
                                                this.Status = eState.READY;
                                                this.CheckReadResponse(ParserObj);

                                                ObisObj opjR;
                                                try
                                                {
                                                    // The text "True" selects index 0 and "False"
                                                    // selects index 1; any other text leaves the
                                                    // selection as it is. Each setting has its own try,
                                                    // so one failed lookup does not skip the others. A
                                                    // change of index fires the matching
                                                    // SelectedIndexChanged handler, which sets the
                                                    // changed flag if a tag is already attached.
                                                    if (ParserObj.result.searchList.Entry.TryGetValue("EDLMeter_InfoInterface", out opjR) && opjR.ValueIsValid && opjR.value != null)
                                                    {
                                                        if (opjR.value.ToString() == "True")
                                                            this.comboBox1.SelectedIndex = 0;
                                                        else if (opjR.value.ToString() == "False")
                                                            this.comboBox1.SelectedIndex = 1;
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    if (ParserObj.result.searchList.Entry.TryGetValue("EDLMeter_AusgabeHerstDatenMSB", out opjR) && opjR.ValueIsValid && opjR.value != null)
                                                    {
                                                        if (opjR.value.ToString() == "True")
                                                            this.comboBox2.SelectedIndex = 0;
                                                        else if (opjR.value.ToString() == "False")
                                                            this.comboBox2.SelectedIndex = 1;
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    if (ParserObj.result.searchList.Entry.TryGetValue("EDLMeter_AusgabeHistWerte", out opjR) && opjR.ValueIsValid && opjR.value != null)
                                                    {
                                                        if (opjR.value.ToString() == "True")
                                                            this.comboBox3.SelectedIndex = 0;
                                                        else if (opjR.value.ToString() == "False")
                                                            this.comboBox3.SelectedIndex = 1;
                                                    }
                                                }
                                                catch { }
                                                try
                                                {
                                                    if (ParserObj.result.searchList.Entry.TryGetValue("EDLMeter_AusführungLoeschenPerTaste", out opjR) && opjR.ValueIsValid && opjR.value != null)
                                                    {
                                                        if (opjR.value.ToString() == "True")
                                                            this.comboBox4.SelectedIndex = 0;
                                                        else if (opjR.value.ToString() == "False")
                                                            this.comboBox4.SelectedIndex = 1;
                                                    }
                                                }
                                                catch { }
                                                
                                                // getWriteReqMj later checks these tags for the
                                                // changed flag and skips any box whose Tag is still
                                                // null.
                                                this.SetGuiObjTag(this.comboBox1, msgR.ReadSource, null);
                                                this.SetGuiObjTag(this.comboBox2, msgR.ReadSource, null);
                                                this.SetGuiObjTag(this.comboBox3, msgR.ReadSource, null);
                                                this.SetGuiObjTag(this.comboBox4, msgR.ReadSource, null);


                                                // InputEnable(true) also makes the write button
                                                // visible and enabled again, if the base page allows
                                                // it.
                                                this.InputEnable(true);

                                                this.Status = eState.READY;
                                                if (this.OnReadComplete != null) this.OnReadComplete(1);
                                            }
                                        }
                                        #endregion
                                        break;
                                    // Write replies from both button1 and button2 arrive here,
                                    // parsed against the write search list installed before
                                    // sending.
                                    case eResponseState.WRITING:
                                        {
                                            #region
                                            bool parsedOK = false;
                                            parsedOK = ParserObj.ParseWithSearchList(msgR.XSmlResDoc, this.RequestTID_ref, true);

                                            if (parsedOK)
                                            {
                                                Status = eState.READY;

                                                // The changed flags are cleared and input is enabled
                                                // again whatever this returns.
                                                bool goOn = CheckWriteResponse(ParserObj);

                                                // flag clear even if error recognized
                                                this.resetChangedTags();

                                                this.InputEnable(true);
                                                this.Status = eState.READY;
                                                if (this.OnWriteComplete != null) this.OnWriteComplete();
                                            }
                                        }
                                        #endregion
                                        break;
                                }
                            }
                        }
                        #endregion
                        break;
                }
            }
            catch
            {
            }
            #endregion
        }

        /// <summary>
        /// Both language cases do nothing; refreshComponentLanguages does the work for every lanId.
        /// </summary>
        public override void switchToLanguage(string lanId)
        {
            #region
            switch (lanId)
            {
                case "DE":
                    break;
                case "EN":
                    break;
            }
            CommonResources.refreshComponentLanguages(this, null);
            #endregion
        }

        #endregion interfaces

        //**************************************************************
        //                        write
        //**************************************************************

        #region

        public void setWriteSearchList()
        {
            // Builds the search list from ValuesToWrite, so it must run after getWriteReqMj or
            // after button2_Click has filled that list.
            SearchList searchList = this.ParserObj.BuildWriteEDLMeterSettingsSearchList(null, ValuesToWrite);
            this.ParserObj.SetSearchList(searchList);
        }

        MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MsgJob job = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            job.XSmlReqDoc = doc;
            return job;
        }


        /// <summary>
        /// Collects the boxes whose tags are marked changed: index 0 becomes "True" and any other
        /// index becomes "False". Each value goes into its own request. For example, if boxes 2 and
        /// 4 changed, two jobs are returned and RequestTID_ref holds both TID sets. With no change
        /// it returns null and leaves RequestTID_ref untouched.
        /// </summary>
        public List<MsgJob> getWriteReqMj()
        {
            bool valueChanged = false;
            RequestGenerator reqGen = new RequestGenerator();
            TID_List mergedRequestTIDs = new TID_List();
            this.ValuesToWrite = new Value_List();
            NameValue value;
            List<MsgJob> msgjList = new List<MsgJob>();

            // A box with no tag has not been filled by a read yet, so it is never written.
            if (this.comboBox1.Tag != null && ((StatusTag)this.comboBox1.Tag).changed)
            {
                value = new NameValue();
                value.FriendlyName = "EDLMeter_InfoInterface";
                if (this.comboBox1.SelectedIndex == 0)
                    value.Value = "True";
                else
                    value.Value = "False";
                // The list is created fresh on each call, so each name is added at most once.
                this.ValuesToWrite.Values.Add(value.FriendlyName, value);
                valueChanged = true;
            }

            if (this.comboBox2.Tag != null && ((StatusTag)this.comboBox2.Tag).changed)
            {
                value = new NameValue();
                value.FriendlyName = "EDLMeter_AusgabeHerstDatenMSB";
                if (this.comboBox2.SelectedIndex == 0)
                    value.Value = "True";
                else
                    value.Value = "False";
                this.ValuesToWrite.Values.Add(value.FriendlyName, value);
                valueChanged = true;
            }

            if (this.comboBox3.Tag != null && ((StatusTag)this.comboBox3.Tag).changed)
            {
                value = new NameValue();
                value.FriendlyName = "EDLMeter_AusgabeHistWerte";
                if (this.comboBox3.SelectedIndex == 0)
                    value.Value = "True";
                else
                    value.Value = "False";
                this.ValuesToWrite.Values.Add(value.FriendlyName, value);
                valueChanged = true;
            }

            if (this.comboBox4.Tag != null && ((StatusTag)this.comboBox4.Tag).changed)
            {
                value = new NameValue();
                value.FriendlyName = "EDLMeter_AusführungLoeschenPerTaste";
                if (this.comboBox4.SelectedIndex == 0)
                    value.Value = "True";
                else
                    value.Value = "False";
                this.ValuesToWrite.Values.Add(value.FriendlyName, value);
                valueChanged = true;
            }

            if (valueChanged)
            {
                MsgJob msgj;
                XmlDocument xdoc;
                TID_List reqTIDs;
                // Wrapping each value in a one-entry list produces one request per setting rather
                // than one combined request.
                foreach (NameValue nv in this.ValuesToWrite.Values.Values)
                {
                    Value_List vl = new Value_List();
                    vl.Values.Add(nv.FriendlyName, nv);
                    xdoc = reqGen.Build_EDLMeterSettingsWrite_Request(vl, this.serverIdOfMeter, null, null, out reqTIDs);
                    msgj = this.BuildWriteReqMj(xdoc, reqTIDs);
                    msgjList.Add(msgj);
                    mergedRequestTIDs.Append(reqTIDs);
                }

                // Replaces the TIDs from the last read, so the write reply is parsed against the
                // write requests only.
                this.RequestTID_ref = mergedRequestTIDs;
                return msgjList;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Casts every Tag straight to StatusTag, so it relies on all four boxes already carrying a
        /// tag.
        /// </summary>
        public void resetChangedTags()
        {
            ((StatusTag)this.comboBox1.Tag).changed = false;
            ((StatusTag)this.comboBox2.Tag).changed = false;
            ((StatusTag)this.comboBox3.Tag).changed = false;
            ((StatusTag)this.comboBox4.Tag).changed = false;
        }
        #endregion

        #region base
        /// <summary>
        /// Stores the requested values in lastWriteVisible and lastWriteEnabled, then applies them
        /// only where the base page allows. The button ends up visible only if
        /// IsWriteVisibleAllowed and visible are both true, and enabled only if
        /// IsWriteEnabledAllowed and enabled are both true.
        /// </summary>
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            this.lastWriteVisible = visible;
            this.lastWriteEnabled = enabled;
            if (this.IsWriteVisibleAllowed() && visible == true)
                this.button1.Visible = visible;
            else
                this.button1.Visible = false;

            if (this.IsWriteEnabledAllowed())
                if (enabled == true)
                    this.button1.Enabled = enabled;
                else
                    this.button1.Enabled = false;
            else
                this.button1.Enabled = false;
        }

        /// <summary>
        /// Starts a new read only in the READY, READ_ERROR, DEVICE_BUSY or INVALID state; in any
        /// other state it does nothing. Without a server ID the read call sends nothing.
        /// </summary>
        public override void refresh()
        {
            if (Status == eState.READY || Status == eState.READ_ERROR || Status == eState.DEVICE_BUSY || Status == eState.INVALID)
            {
                StatusTag.StatusTagChange(this);
                this.EDLMeterSettings_read(this.serverIdOfMeter);
            }
        }

        /// <summary>
        /// Always asks for a visible write button. Disabling groupBox1 also disables button1 and
        /// button2, because they sit inside it.
        /// </summary>
        public void InputEnable(bool enable)
        {
            WriteButtonEnableVisible(true, enable);
            groupBox1.Enabled = enable;
        }

        /// <summary>
        /// Input is enabled again and the page is marked READ_ERROR, but State is left as it was.
        /// </summary>
        public override void onTimeoutOccored(object barker)
        {
            InputEnable(true);
            this.Status = eState.READ_ERROR;
        }

        /// <summary>
        /// On reconnect, only a pending write enables input again; after an interrupted read input
        /// stays disabled.
        /// </summary>
        public override void OnConnectionStatusChanged(bool connected)
        {
            if (connected)
            {
                switch(this.State)
                {
                    case eResponseState.READING:
                        break;
                    case eResponseState.WRITING:
                        this.InputEnable(true);
                        break;
                }
            }
        }


        /// <summary>
        /// invValue is always false, so this always asks for a visible, enabled write button.
        /// </summary>
        private void inputValidation()
        {
            bool invValue = false;
            if (!invValue)
                WriteButtonEnableVisible(true, true);
            else
                WriteButtonEnableVisible(true, false);
        }
        #endregion base

        public void SaveXml(System.IO.TextWriter tw)
        {
        }

        public void ExportXml(System.IO.TextWriter tw)
        {
        }
        /// <summary>
        /// SaveXml writes nothing, so this writes only an empty PANEL element of type WAN_IF.
        /// </summary>
        public override void SaveData(System.IO.TextWriter tw)
        {
            tw.WriteLine("<PANEL Type=\"WAN_IF\">");
            this.SaveXml(tw);
            tw.WriteLine("</PANEL>");
        }

        /// <summary>
        /// The xml argument is ignored; only the imported flag is set.
        /// </summary>
        public override void LoadData(string xml)
        {
            this.IsImported = true;
        }

        //**************************************************************
        //                          Events
        //**************************************************************

        #region read
        private void button1_Click(object sender, EventArgs e)
        {
            // When no box has changed, the list is null and the click does nothing.
            List<MsgJob> msgjList = getWriteReqMj();
            if (msgjList != null)
            {
                // set the write searchlist to parse the write response
                this.setWriteSearchList();

                // create WorkerJobs
                Msg rootMsg = new Msg(eCommandID.CMD_WRKR_DEVICE_MESSAGE);
                rootMsg.userCtrlPage = this;

                // On a lost connection this job uses SET_VALUE_ERROR.
                DeviceJob deviceJob = new DeviceJob(pageID + "W", "W", this);
                deviceJob.RootMsgReference = rootMsg;
                deviceJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.SET_VALUE_ERROR;

                foreach (MsgJob mj in msgjList)
                {
                    deviceJob.addMsgJob(mj);
                    Wizard.PrettyPrintXML(mj.XSmlReqDoc, Encoding.Unicode);
                }

                // insert MsgToDevice into Msg
                rootMsg.deviceJob = deviceJob;

                // and go
                this.Status = eState.DEVICE_BUSY;
                this.InputEnable(false);
                // Set before the message leaves, so the reply goes to the WRITING branch.
                State = eResponseState.WRITING;
                this.onUCtrlPageToWizard(rootMsg);
            }
        }

        /// <summary>
        /// Always sends one fixed write, EDLMeter_LoeschenHistWerte set to "True", whatever the
        /// boxes show. It replaces ValuesToWrite and RequestTID_ref, so the write search list and
        /// the reply parsing cover only this request.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // return requests builded by DLMS builder
            RequestGenerator reqGen = new RequestGenerator();
            this.ValuesToWrite = new Value_List();
            NameValue value;

            value = new NameValue();
            value.FriendlyName = "EDLMeter_LoeschenHistWerte";
            value.Value = "True";
            this.ValuesToWrite.Values.Add(value.FriendlyName, value);

            TID_List reqTIDs;
            XmlDocument doc = reqGen.Build_EDLMeterSettingsWrite_Request(this.ValuesToWrite, this.serverIdOfMeter, null, null, out reqTIDs);
            this.RequestTID_ref = reqTIDs;
            

            // create WorkerJobs
            Msg rootMsg = new Msg(eCommandID.CMD_WRKR_DEVICE_MESSAGE);
            rootMsg.userCtrlPage = this;

            DeviceJob deviceJob = new DeviceJob(pageID + "W", "W", this);
            deviceJob.RootMsgReference = rootMsg;
            deviceJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.SET_VALUE_ERROR;

            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, reqTIDs);
            // The job is marked with read source Write.
            mj.ReadSource = eReadSource.Write;
            deviceJob.addMsgJob(mj);

            // create SearchList for parsing
            this.setWriteSearchList();
            mj.XSmlReqDoc = doc;

            // insert MsgToDevice into Msg
            rootMsg.deviceJob = deviceJob;

            // Log
            Wizard.PrettyPrintXML(mj.XSmlReqDoc, Encoding.Unicode);

            // and go
            this.Status = eState.DEVICE_BUSY;
            this.InputEnable(false);
            State = eResponseState.WRITING;
            this.onUCtrlPageToWizard(rootMsg);
        }



        /// <summary>
        /// The four SelectedIndexChanged handlers are identical. Each marks the sender's tag as
        /// changed, if a tag is attached, and enables input again. Index changes made while a read
        /// reply is applied run these handlers as well.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender is ComboBox) && ((ComboBox)sender).Tag != null)
                ((StatusTag)((ComboBox)sender).Tag).changed = true;
            InputEnable(true);
        }
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender is ComboBox) && ((ComboBox)sender).Tag != null)
                ((StatusTag)((ComboBox)sender).Tag).changed = true;
            InputEnable(true);
        }
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender is ComboBox) && ((ComboBox)sender).Tag != null)
                ((StatusTag)((ComboBox)sender).Tag).changed = true;
            InputEnable(true);
        }
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender is ComboBox) && ((ComboBox)sender).Tag != null)
                ((StatusTag)((ComboBox)sender).Tag).changed = true;
            InputEnable(true);
        }
        #endregion read

        #region history

        /// <summary>
        /// Keeps label1 centred after its text changes.
        /// </summary>
        private void label1_TextChanged(object sender, EventArgs e)
        {
            this.setPosHorizontalCenter(this, this.label1);
        }
        #endregion history

        /// <summary>
        /// Creates the status page through the wizard if there is none or it has been disposed. It
        /// then makes that page current and sends CC_WR_ADD_REFERENCES_OF_NEXT_PAGES with the
        /// wizard attached.
        /// </summary>
        private void buttonStatus_Click(object sender, EventArgs e)
        {
            #region
            // download data if not refresh

            if (this.uc_EDLMeter_Status == null || this.uc_EDLMeter_Status.IsDisposed)
            {
                this.wizard.InitPage(typeof(UC_EDLMeter_Status));
            }
            this.wizard.CurrentFocusedPage = this.uc_EDLMeter_Status;
            this.wizard.CurrentPage = this.uc_EDLMeter_Status;
            Msg wizMsg = new Msg(eCommandID.CC_WR_ADD_REFERENCES_OF_NEXT_PAGES);
            wizMsg.obj = wizard;
            this.onUCtrlPageToWizard(wizMsg);
            // && binds before ||, so the status page reads again when it has not read yet and this
            // page has an ID, or whenever the two IDs differ. For example, if the status page was
            // read for ID A and this page now holds B, it reads again with B.
            if (!this.uc_EDLMeter_Status.alreadyReadout && this.serverIdOfMeter != null || this.uc_EDLMeter_Status.serverIdOfMeter != this.serverIdOfMeter)
                this.uc_EDLMeter_Status.EDLMeterStatus_read(this.serverIdOfMeter);
            #endregion
        }

        /// <summary>
        /// Does the same as buttonStatus_Click for the security page, including the rule for when
        /// to read it again.
        /// </summary>
        private void buttonPIN_Click(object sender, EventArgs e)
        {
            #region
            // download data if not refresh

            if (this.uc_EDLMeter_Security == null || this.uc_EDLMeter_Security.IsDisposed)
            {
                this.wizard.InitPage(typeof(UC_EDLMeter_Security));
            }
            this.wizard.CurrentFocusedPage = this.uc_EDLMeter_Security;
            this.wizard.CurrentPage = this.uc_EDLMeter_Security;
            Msg wizMsg = new Msg(eCommandID.CC_WR_ADD_REFERENCES_OF_NEXT_PAGES);
            wizMsg.obj = wizard;
            this.onUCtrlPageToWizard(wizMsg);
            if (!this.uc_EDLMeter_Security.alreadyReadout && this.serverIdOfMeter != null || this.uc_EDLMeter_Security.serverIdOfMeter != this.serverIdOfMeter)
                this.uc_EDLMeter_Security.EDLMeterSecurity_read(this.serverIdOfMeter);
            #endregion
        }
    }
}
