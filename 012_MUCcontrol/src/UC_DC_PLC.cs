/*
 * A Windows Forms page that reads a device's PLC-network settings into seven numeric fields and
 * three check boxes, writes edited values back, sends a rebuild command, and saves or loads the
 * same values as XML. Each request is built by RequestGenerator, wrapped in a MsgJob, DeviceJob
 * and Msg, and handed to the wizard through onUCtrlPageToWizard. The response comes back through
 * onWizardToUCtrlPage, where State picks read or write parsing. That parsing uses the search list
 * and request TIDs stored when the request was built, so all three must describe the same request
 * before its response arrives. A StatusTag kept in each control's Tag marks user edits, so a write
 * sends only changed values.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using CommonData;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol {
    //============================================================================
    public class UC_DC_PLC : UCtrlPage{
        #region private members and types
        /// <summary>
        /// Supplies ServerID, Username and Password for every request this page builds, and
        /// DeviceType for the command search list.
        /// </summary>
        private MUC_Device MUC_ref;
        /// <summary>
        /// One parser shared by all request kinds; its search list is replaced before each read,
        /// write or command, and every response is parsed against whichever list was set last.
        /// </summary>
        ResponseParser ParserObj;
        /// <summary>
        /// TIDs of the most recently built request; the response handler passes them to the parser,
        /// so building a second request before the first answer arrives replaces them.
        /// </summary>
        TID_List RequestTID_ref;
        /// <summary>
        /// Chooses the branch in onWizardToUCtrlPage; set to READING by SendRequest and
        /// setSearchList, and to WRITING by setWritingState.
        /// </summary>
        eResponseState State;
        /// <summary>
        /// Rebuilt by each write builder and then read by setWriteSearchList, so the builder must
        /// run before the search list is made.
        /// </summary>
        private Value_List ValuesToWrite;
        /// <summary>
        /// True while the pending write is the rebuild command, false for a parameter write; the
        /// write response clears the change marks only when it is false.
        /// </summary>
        private bool commandWritePending;
        /// <summary>
        /// Stored by getWriteReqMj and passed to the network write request together with
        /// ValuesToWrite.
        /// </summary>
        private ObisObj ListObj;
        /// <summary>
        /// READING sends responses to the read-parse branch and WRITING to the write-parse branch.
        /// </summary>
        private enum eResponseState { READING, WRITING };

        //delegate notification (a type declaration)
        public delegate void OnReadComplete_Delegate(int step);

        //define the notification events
        public event OnReadComplete_Delegate OnReadComplete;

        /// <summary>
        /// Raised after a write response parses, for parameter writes and the rebuild command
        /// alike, once input is enabled again.
        /// </summary>
        public delegate void OnWriteComplete_Delegate();
        public event OnWriteComplete_Delegate OnWriteComplete;

        /// <summary>
        /// Confirmation texts for the rebuild dialog; they stay empty unless switchToLanguage
        /// receives "EN" or "DE".
        /// </summary>
        private string messageBox_Title = "";
        private string messageBox_Info = "";
        #endregion
        //-------------------------------------------------------
        public UC_DC_PLC(string pageID, MUC_Device muc) : base(pageID){
            // The device must be stored before any request is built, because every builder reads
            // its server ID and credentials.
            MUC_ref = muc;
            // Controls have to exist before the centring, button registration and language refresh
            // that follow use them.
            this.InitializeComponent();
            ParserObj = new ResponseParser();
            // The parser starts out with the read search list, so a read response is understood
            // even if the first request does not come from SendRequest.
            SearchList Search = ParserObj.BuildReadDcPlcNetworkSearchList();
            ParserObj.SetSearchList(Search);
            this.OnUCtrlLoaded();
            // Centres label1 now; label1_TextChanged centres it again whenever its text changes.
            setPosHorizontalCenter(this, label1);
            this.registerApplyContol(button1);
            // Sets the rebuild dialog texts and refreshes the captions of the controls for the
            // current language.
            switchToLanguage(UC_DC_PLC.CurrentLanguageID);
        }
        //+++++++++++++++++++++++++++++++++++++++++++++
        //read out of dc whole plc-network
        public void PLC_read(){
            // Builds and sends a full read at once; refresh uses this, while getReqMj only builds
            // the job for a caller to send.
            RequestGenerator generator = new RequestGenerator();
            TID_List RequestTIDs;
            System.Xml.XmlDocument xsmlReqDoc = null;
            // The generator fills RequestTIDs through the out parameter; SendRequest keeps them
            // for parsing the answer.
            xsmlReqDoc = generator.Build_DCPlcNetworkRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
            this.SendRequest(xsmlReqDoc, RequestTIDs);
        }
        //-----------------------------------------
        public void SendRequest(System.Xml.XmlDocument doc, TID_List RequestTIDs) {
            // The TIDs and the read search list are reset on each send, because an earlier write
            // may have left the write list in the parser.
            RequestTID_ref = RequestTIDs;
            SearchList Search = ParserObj.BuildReadDcPlcNetworkSearchList();
            ParserObj.SetSearchList(Search);
            // Input stays disabled until a parsed response, a timeout or a failed-parse path
            // re-enables it elsewhere.
            this.InputEnable(false);
            // The Msg carries the page and its DeviceJob to the wizard; the DeviceJob points back
            // to the Msg and holds one MsgJob with the request document.
            Msg msg = new Msg(eCommandID.CMD_BACKGROUND_WORKER_THREAD);
            msg.userCtrlPage = this; 
            // The job ID is the page ID plus "R"; the write paths use "W" and "Wcmd", so the three
            // kinds of job from one page are told apart.
            MUCcontrol_DeviceHandler.DeviceJob deviceJob = new MUCcontrol_DeviceHandler.DeviceJob(this.pageID + "R", "R", this);
            deviceJob.RootMsgReference = msg;
            MUCcontrol_DeviceHandler.MsgJob msgJob = new MUCcontrol_DeviceHandler.MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            deviceJob.addMsgJob(msgJob);
            msgJob.XSmlReqDoc = doc;
            msg.deviceJob = deviceJob;
            // State and Status are set before the message is handed over, so a response cannot be
            // parsed in the wrong branch.
            this.State = eResponseState.READING;
            this.Status = eState.PROGRESS;
            this.onUCtrlPageToWizard(msg);
        }
        //.............................................
        private MUCcontrol_DeviceHandler.MsgJob BuildReqMj(System.Xml.XmlDocument doc, TID_List RequestTIDs) {
            // Wraps a request document and its TIDs in a new MsgJob with a generated ID; used by
            // getReqMj.
            MUCcontrol_DeviceHandler.MsgJob msgJob = new MUCcontrol_DeviceHandler.MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            msgJob.XSmlReqDoc = doc;
            return msgJob;
        }
        //.............................................
        public MUCcontrol_DeviceHandler.MsgJob getReqMj() {
            // Builds a read job without sending it or changing the parser; the caller must also
            // call setSearchList so the response is parsed as a read.
            System.Xml.XmlDocument xsmlReqDoc = null;
            TID_List RequestTIDs;
            RequestGenerator generator = new RequestGenerator();
            xsmlReqDoc = generator.Build_DCPlcNetworkRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
            // The TIDs are stored here because the response handler parses against RequestTID_ref,
            // not against the job.
            RequestTID_ref = RequestTIDs;
            return BuildReqMj(xsmlReqDoc, RequestTIDs);
        }
        //.............................................
        public void setSearchList() {
            // Companion to getReqMj: loads the read search list and sets READING without touching
            // input or Status.
            SearchList Search = ParserObj.BuildReadDcPlcNetworkSearchList();
            ParserObj.SetSearchList(Search);
            State = eResponseState.READING;
        }

        //+++++++++++++++++++++++++++++++++++++++++++++
        //Commandos
        //***********************************************
        public MUCcontrol_DeviceHandler.MsgJob getWriteReqMj_Commandos() {
            // Builds the rebuild command as a one-entry value list and never returns null.
            RequestGenerator generator = new RequestGenerator();
            ValuesToWrite = new Value_List();
            NameValue NV;
            TID_List RequestTIDs;

            NV = new NameValue();
            // The only entry, with an empty value, is the command name; the generator's command
            // request carries it.
            NV.FriendlyName = "Kommando_PLC_NET_REBUILD_Root";
            NV.Value = "";
            ValuesToWrite.Values.Add(NV.FriendlyName, NV);

            // Marks a command write so its response leaves the parameter change marks alone, and
            // edits made before the rebuild remain marked for the next write.
            commandWritePending = true;
            System.Xml.XmlDocument xsmlReqDoc = generator.Build_DcPlcCmdWrite_Request(ValuesToWrite, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
            RequestTID_ref = RequestTIDs;

            return BuildWriteReqMj(xsmlReqDoc, RequestTID_ref);
        }
        //.............................................
        public void setWriteSearchList_Commandos() {
            // The command search list depends only on the device type, not on ValuesToWrite.
            SearchList Search = ParserObj.BuildWriteDcPlcCmdSearchList(this.MUC_ref.DeviceType);
            ParserObj.SetSearchList(Search);
        }
        //-------------------------------------------
        
        //-------------------------------------------
        public override void onWizardToUCtrlPage(Msg msg) {
            // Receives results from the wizard: a data message is parsed according to State, and a
            // connection loss resets Status.
            try {
                switch (msg.CommandID) {
                    //DATA ARRIVED
                    case eCommandID.CMD_DATA_TO_USERCTRLPAGE:
                        MUCcontrol_DeviceHandler.DeviceJob deviceJob = (MUCcontrol_DeviceHandler.DeviceJob)msg.deviceJob;
                        // Seeking is reset so the first handled MsgJob is taken; each request from
                        // this page puts exactly one MsgJob in its DeviceJob.
                        deviceJob.resetSeeking_NextHandledIMsgJob();
                        MUCcontrol_DeviceHandler.MsgJob MsgJob = deviceJob.getNextHandledMsgJob();
                        //Parsen 
                        if (MsgJob != null) {
                            // When no handled job is found, nothing changes and the page keeps its
                            // present state.
                            switch (State) {
                                //READING
                                case eResponseState.READING:
                                    bool ret;
                                    ret = false;
                                    // The read parse passes an extra true argument that the write
                                    // parse does not.
                                    ret = ParserObj.ParseWithSearchList(MsgJob.XSmlResDoc, RequestTID_ref, true);
                                    //--------------------------------------------------
                                    if (ret) {  // falls ret == true
                                        // On a successful read the ten controls are filled by the
                                        // same friendly names the write builder uses, so a renamed
                                        // key must change in both places. Each control's Tag is
                                        // then set from the job's read source. If the parse fails,
                                        // nothing is updated, input stays disabled and Status
                                        // stays PROGRESS.
                                        this.Status = eState.REFRESHED;
                                        //-------------
                                        CheckReadResponse(ParserObj);
                                        //-------------

                                        //Fill tags
                                        base.ValueToGuiObject("PLC_connectionsPerDay", numericUpDownPLC_connectionsPerDay, ParserObj);
                                        base.ValueToGuiObject("PLC_networkRunMLevelMax", numericUpDownPLC_networkRunMLevelMax, ParserObj);
                                        base.ValueToGuiObject("PLC_networkSizeMax", numericUpDownPLC_networkSizeMax, ParserObj);
                                        base.ValueToGuiObject("PLC_synchronisationDutyCycle", numericUpDownPLC_synchronisationDutyCycle, ParserObj);
                                        base.ValueToGuiObject("PLC_synchronisationDutyCycleMinUsage", numericUpDownPLC_synchronisationDutyCycleMinUsage, ParserObj);
                                        base.ValueToGuiObject("PLC_synchronisationRetries", numericUpDownPLC_synchronisationRetries, ParserObj);
                                        base.ValueToGuiObject("PLC_synchronisationStarttime", numericUpDownPLC_synchronisationStarttime, ParserObj);
                                        base.ValueToGuiObject("PLC_compression", checkBoxPLC_compression, ParserObj);
                                        base.ValueToGuiObject("PLC_synchronisationHistValues", checkBoxPLC_synchronisationHistValues, ParserObj);
                                        base.ValueToGuiObject("PLC_trace", checkBoxPLC_trace, ParserObj);
                                        //End of Tags
                                        SetGuiObjTag(numericUpDownPLC_connectionsPerDay, MsgJob.ReadSource, null);
                                        SetGuiObjTag(numericUpDownPLC_networkRunMLevelMax, MsgJob.ReadSource, null);
                                        SetGuiObjTag(numericUpDownPLC_networkSizeMax, MsgJob.ReadSource, null);
                                        SetGuiObjTag(numericUpDownPLC_synchronisationDutyCycle, MsgJob.ReadSource, null);
                                        SetGuiObjTag(numericUpDownPLC_synchronisationDutyCycleMinUsage, MsgJob.ReadSource, null);
                                        SetGuiObjTag(numericUpDownPLC_synchronisationRetries, MsgJob.ReadSource, null);
                                        SetGuiObjTag(numericUpDownPLC_synchronisationStarttime, MsgJob.ReadSource, null);
                                        SetGuiObjTag(checkBoxPLC_compression, MsgJob.ReadSource, null);
                                        SetGuiObjTag(checkBoxPLC_synchronisationHistValues, MsgJob.ReadSource, null);
                                        SetGuiObjTag(checkBoxPLC_trace, MsgJob.ReadSource, null);

                                        // Input is enabled only after the values and tags are set,
                                        // so handlers of OnReadComplete see a fully loaded page.
                                        this.InputEnable(true);
                                        if (this.OnReadComplete != null)
                                            this.OnReadComplete(1);
                                    }
                                    //--------------------------------------------------
                                    break;
                                //WRITING
                                case eResponseState.WRITING:
                                    bool ret2;
                                    ret2 = false;
                                    // A write response is parsed against the write or command
                                    // search list set when that write was built.
                                    ret2 = ParserObj.ParseWithSearchList(MsgJob.XSmlResDoc, RequestTID_ref);
                                    if (ret2) { // ret==true
                                        // After a parameter write the change marks are cleared, so
                                        // the next write sends only edits made after this one;
                                        // after a rebuild command they are kept.
                                        this.Status = eState.REFRESHED;
                                        //---------------------
                                        bool checkSuccess = CheckWriteResponse(ParserObj);
                                        //---------------------
                                        if (!commandWritePending) resetChangedTags();
                                        InputEnable(true);
                                        // This is raised after any flags are cleared and input is
                                        // re-enabled, so handlers see the finished state.
                                        if (OnWriteComplete != null) OnWriteComplete();
                                    }
                                    //--------------------------------------------------
                                    break;
                            }
                            //---

                        }
                        break;
                    //CONNECTION LOST
                    case eCommandID.CMD_CONNECTION_LOST:
                        // NEVER lets refresh start a new read; this branch does not re-enable
                        // input.
                        this.Status = eState.NEVER;
                        break;
                }
            }
            catch { }
        }
        //------------------------------------------
        public override void switchToLanguage(string lanId) {
            // Only "EN" and "DE" set texts; any other ID keeps the previous texts, which are empty
            // if none was ever set.
            switch (lanId) {
                case "EN":
                    messageBox_Title = "Are you sure?";
                    messageBox_Info = "Do you want to let the DC rebuild the PLC network?\n";
                    break;
                case "DE":
                    messageBox_Title = "Sind Sie sich sicher?";
                    messageBox_Info = "Wollen Sie den DC wirklich veranlassen das PLC-Netz neu aufzubauen?\n";
                    break;
                default:  
                    break;
            }
            // The control captions are refreshed for every language ID, including ones that set no
            // dialog texts.
            CommonResources.refreshComponentLanguages(this, null);
        }
        //-------------------------------------------
        private void button1_Click(object sender, EventArgs e) {
            // The job must be built before setWriteSearchList, because building it refills
            // ValuesToWrite. A null job means nothing changed, so no request is sent and input
            // stays as it is.
            MUCcontrol_DeviceHandler.MsgJob MsgJob = this.getWriteReqMj();
            if (MsgJob != null) {
                setWriteSearchList();
                Msg msg = new Msg(eCommandID.CMD_BACKGROUND_WORKER_THREAD);
                msg.userCtrlPage = this;
                MUCcontrol_DeviceHandler.DeviceJob deviceJob = new MUCcontrol_DeviceHandler.DeviceJob(this.pageID + "W", "W", this);
                deviceJob.RootMsgReference = msg;
                // Write jobs ask for RESTART_HANDLING_IMMEDIATELY on connection loss; the read job
                // in SendRequest leaves this setting as it is.
                deviceJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.RESTART_HANDLING_IMMEDIATELY;
                deviceJob.addMsgJob(MsgJob);
                msg.deviceJob = deviceJob;
                // WRITING has to be set before the message leaves, so the response goes to the
                // write-parse branch.
                setWritingState();
                this.onUCtrlPageToWizard(msg);
            }
        }
        //----------
        private void buttonRebuildPLCNet_Click(object sender, EventArgs e) {
            // The rebuild is sent only when OK is chosen; Cancel or closing the dialog returns
            // early.
            DialogResult result = MessageBox.Show(this.messageBox_Info, this.messageBox_Title, MessageBoxButtons.OKCancel);
            if (result != DialogResult.OK)
                return;
            
            // The job is always non-null, so the check that follows always passes.
            MUCcontrol_DeviceHandler.MsgJob MsgJob = this.getWriteReqMj_Commandos();
            if (MsgJob != null) {
                setWriteSearchList_Commandos();
                Msg msg = new Msg(eCommandID.CMD_BACKGROUND_WORKER_THREAD);
                msg.userCtrlPage = this;
                // The "Wcmd" suffix keeps this job apart from the parameter write job built by
                // button1_Click.
                MUCcontrol_DeviceHandler.DeviceJob deviceJob = new MUCcontrol_DeviceHandler.DeviceJob(this.pageID + "Wcmd", "Wcmd", this);
                deviceJob.RootMsgReference = msg;
                deviceJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.RESTART_HANDLING_IMMEDIATELY;
                deviceJob.addMsgJob(MsgJob);
                msg.deviceJob = deviceJob;
                setWritingState();
                this.onUCtrlPageToWizard(msg);
            }
        }
        //.............................................
        public void setWritingState() {
            // Shared by both write paths: disables input and sets WRITING and PROGRESS.
            this.InputEnable(false);
            this.State = eResponseState.WRITING;
            this.Status = eState.PROGRESS;
            
        }
        //.............................................
        public void setWriteSearchList() {
            // Builds the write search list from the current ValuesToWrite, so it covers only the
            // keys the last getWriteReqMj added.
            SearchList Search = ParserObj.BuildWriteDcPlcNetworkSearchList(null, ValuesToWrite);
            ParserObj.SetSearchList(Search);
        }
        //.............................................
        private MUCcontrol_DeviceHandler.MsgJob BuildWriteReqMj(System.Xml.XmlDocument doc, TID_List RequestTIDs) {
            // Same wrapping as BuildReqMj, used for both parameter writes and the rebuild command.
            MUCcontrol_DeviceHandler.MsgJob msgJob = new MUCcontrol_DeviceHandler.MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            msgJob.XSmlReqDoc = doc;
            return msgJob;
        }
        
        
        //-------------------------------------
        public MUCcontrol_DeviceHandler.MsgJob getWriteReqMj() {
            // Collects the values to send and returns null when nothing is to be written. A
            // control whose Tag is null, for example before any successful read, counts as
            // changed. After a read, changing only the trace check box puts just PLC_trace into
            // the list.
            TID_List RequestTIDs = null;
            bool anychange = false;
            RequestGenerator generator = new RequestGenerator();
            // A fresh list on each call adds each friendly name once and drops values from any
            // earlier write.
            ValuesToWrite = new Value_List();
            NameValue NV;

            //Values test

            if (this.numericUpDownPLC_networkSizeMax.Tag == null || ((StatusTag)this.numericUpDownPLC_networkSizeMax.Tag).changed) {
                 NV = new NameValue();
                 NV.FriendlyName = "PLC_networkSizeMax";
                 // NumericUpDown.Value is a decimal, so the number is sent in its decimal text
                 // form.
                 NV.Value = numericUpDownPLC_networkSizeMax.Value.ToString();
                 ValuesToWrite.Values.Add(NV.FriendlyName, NV);
                 anychange = true;
            }

            if (this.numericUpDownPLC_networkRunMLevelMax.Tag == null || ((StatusTag)this.numericUpDownPLC_networkRunMLevelMax.Tag).changed) {
                 NV = new NameValue();
                 NV.FriendlyName = "PLC_networkRunMLevelMax";
                 NV.Value = numericUpDownPLC_networkRunMLevelMax.Value.ToString();
                 ValuesToWrite.Values.Add(NV.FriendlyName, NV);
                 anychange = true;
            }

            if (this.numericUpDownPLC_connectionsPerDay.Tag == null || ((StatusTag)this.numericUpDownPLC_connectionsPerDay.Tag).changed) {
                 NV = new NameValue();
                 NV.FriendlyName = "PLC_connectionsPerDay";
                 NV.Value = numericUpDownPLC_connectionsPerDay.Value.ToString();
                 ValuesToWrite.Values.Add(NV.FriendlyName, NV);
                 anychange = true;
            }


            if (this.numericUpDownPLC_synchronisationDutyCycle.Tag == null || ((StatusTag)this.numericUpDownPLC_synchronisationDutyCycle.Tag).changed) {
                 NV = new NameValue();
                 NV.FriendlyName = "PLC_synchronisationDutyCycle";
                 NV.Value = numericUpDownPLC_synchronisationDutyCycle.Value.ToString();
                 ValuesToWrite.Values.Add(NV.FriendlyName, NV);
                 anychange = true;
            }

            if (this.numericUpDownPLC_synchronisationDutyCycleMinUsage.Tag == null || ((StatusTag)this.numericUpDownPLC_synchronisationDutyCycleMinUsage.Tag).changed) {
                 NV = new NameValue();
                 NV.FriendlyName = "PLC_synchronisationDutyCycleMinUsage";
                 NV.Value = numericUpDownPLC_synchronisationDutyCycleMinUsage.Value.ToString();
                 ValuesToWrite.Values.Add(NV.FriendlyName, NV);
                 anychange = true;
            }

            if (this.numericUpDownPLC_synchronisationRetries.Tag == null || ((StatusTag)this.numericUpDownPLC_synchronisationRetries.Tag).changed) {
                 NV = new NameValue();
                 NV.FriendlyName = "PLC_synchronisationRetries";
                 NV.Value = numericUpDownPLC_synchronisationRetries.Value.ToString();
                 ValuesToWrite.Values.Add(NV.FriendlyName, NV);
                 anychange = true;
            }

            if (this.numericUpDownPLC_synchronisationStarttime.Tag == null || ((StatusTag)this.numericUpDownPLC_synchronisationStarttime.Tag).changed) {
                 NV = new NameValue();
                 NV.FriendlyName = "PLC_synchronisationStarttime";
                 NV.Value = numericUpDownPLC_synchronisationStarttime.Value.ToString();
                 ValuesToWrite.Values.Add(NV.FriendlyName, NV);
                 anychange = true;
            }

            if (this.checkBoxPLC_compression.Tag == null || ((StatusTag)this.checkBoxPLC_compression.Tag).changed) {
                 NV = new NameValue();
                 NV.FriendlyName = "PLC_compression";
                 // Boolean.ToString gives "True" or "False" here, while ExportXml lowercases the
                 // same values.
                 NV.Value = checkBoxPLC_compression.Checked.ToString();
                 ValuesToWrite.Values.Add(NV.FriendlyName, NV);
                 anychange = true;
            }


            if (this.checkBoxPLC_synchronisationHistValues.Tag == null || ((StatusTag)this.checkBoxPLC_synchronisationHistValues.Tag).changed) {
                 NV = new NameValue();
                 NV.FriendlyName = "PLC_synchronisationHistValues";
                 NV.Value = checkBoxPLC_synchronisationHistValues.Checked.ToString();
                 ValuesToWrite.Values.Add(NV.FriendlyName, NV);
                 anychange = true;
            }


            if (this.checkBoxPLC_trace.Tag == null || ((StatusTag)this.checkBoxPLC_trace.Tag).changed) {
                 NV = new NameValue();
                 NV.FriendlyName = "PLC_trace";
                 NV.Value = checkBoxPLC_trace.Checked.ToString();
                 ValuesToWrite.Values.Add(NV.FriendlyName, NV);
                 anychange = true;
            }
            // ListObj is stored even when no request follows.
            ListObj = BuildListObj(ref anychange);
            if (anychange) {
                System.Xml.XmlDocument xsmlReqDoc = generator.Build_DcPlcNetworkWrite_Request(this.ListObj, ValuesToWrite, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
                Wizard.PrettyPrintXML(xsmlReqDoc, Encoding.Unicode);
                // A parameter write clears the command flag, so its response clears the change
                // marks.
                commandWritePending = false;
                // RequestTIDs is filled by the generator's out parameter only on this path; the
                // null branch leaves RequestTID_ref unchanged.
                RequestTID_ref = RequestTIDs;
                return BuildWriteReqMj(xsmlReqDoc, RequestTID_ref);
            } else
                return null;
        }

        //--------------------------------------
        private ObisObj BuildListObj(ref bool anychange) {
            ObisObj listObj = new ObisObj();
            ObisList list = new ObisList();
            return listObj;
        }

        

        #region source code
        //.............................................
        public void resetChangedTags() {
            // Clears the change mark on every control that has a tag; controls without a tag still
            // count as changed in getWriteReqMj.
            if (this.numericUpDownPLC_connectionsPerDay.Tag != null) ((StatusTag)this.numericUpDownPLC_connectionsPerDay.Tag).changed = false;
            if (this.numericUpDownPLC_networkRunMLevelMax.Tag != null) ((StatusTag)this.numericUpDownPLC_networkRunMLevelMax.Tag).changed = false;
            if (this.numericUpDownPLC_networkSizeMax.Tag != null) ((StatusTag)this.numericUpDownPLC_networkSizeMax.Tag).changed = false;
            if (this.numericUpDownPLC_synchronisationDutyCycle.Tag != null) ((StatusTag)this.numericUpDownPLC_synchronisationDutyCycle.Tag).changed = false;
            if (this.numericUpDownPLC_synchronisationDutyCycleMinUsage.Tag != null) ((StatusTag)this.numericUpDownPLC_synchronisationDutyCycleMinUsage.Tag).changed = false;
            if (this.numericUpDownPLC_synchronisationRetries.Tag != null) ((StatusTag)this.numericUpDownPLC_synchronisationRetries.Tag).changed = false;
            if (this.numericUpDownPLC_synchronisationStarttime.Tag != null) ((StatusTag)this.numericUpDownPLC_synchronisationStarttime.Tag).changed = false;
            
            if (this.checkBoxPLC_compression.Tag != null) ((StatusTag)this.checkBoxPLC_compression.Tag).changed = false;
            if (this.checkBoxPLC_synchronisationHistValues.Tag != null) ((StatusTag)this.checkBoxPLC_synchronisationHistValues.Tag).changed = false;
            if (this.checkBoxPLC_trace.Tag != null) ((StatusTag)this.checkBoxPLC_trace.Tag).changed = false;
        }
        //............... .........................
        public override void WriteButtonEnableVisible(bool visible, bool enabled) {
            // The last requested state is stored before the base-class checks decide what actually
            // applies.
            this.lastWriteVisible = visible;
            this.lastWriteEnabled = enabled;
            // Both buttons are shown only when the base allows it and visible is true. For
            // example, visible true with the base refusing hides both.
            if (this.IsWriteVisibleAllowed() && visible != false) {
                button1.Visible = visible;
                this.buttonRebuildPLCNet.Visible = visible;
            } else {
                button1.Visible = false;
                this.buttonRebuildPLCNet.Visible = false;
            }

            // Both buttons are enabled only when the base allows it and enabled is true; every
            // other combination disables both.
            if (this.IsWriteEnabledAllowed()) {
                if (enabled != true) {
                    button1.Enabled = false;
                    this.buttonRebuildPLCNet.Enabled = false;
                } else {
                    button1.Enabled = enabled;
                    this.buttonRebuildPLCNet.Enabled = enabled;
                }
            } else {
                button1.Enabled = false;
                this.buttonRebuildPLCNet.Enabled = false;
            }
        }

        //-------------------------------------------
        public override void refresh() {
            // A re-read starts only from REFRESHED, TIMEOUT or NEVER, so a refresh while a request
            // is in PROGRESS does nothing.
            if(this.Status==eState.REFRESHED || this.Status == eState.TIMEOUT || this.Status == eState.NEVER ){ 
                 StatusTag.StatusTagChange(this);
                 PLC_read();
             }
        }
        //-------------------------------------------
        public void SaveXml(System.IO.TextWriter tw) {
            // SaveXml writes only the inner PLCNetwork block; SaveData adds the surrounding PANEL
            // element.
            this.ExportXml(tw);
        }
        //--------------------------------------------
        public void ExportXml(System.IO.TextWriter tw) {
            // Numeric values are written in decimal text form so LoadData can read them back with
            // Convert.ToInt32.
            string PLC_networkSizeMax = this.numericUpDownPLC_networkSizeMax.Value.ToString();
            string PLC_networkRunMLevelMax = this.numericUpDownPLC_networkRunMLevelMax.Value.ToString();
            string PLC_connectionsPerDay = this.numericUpDownPLC_connectionsPerDay.Value.ToString();
            string PLC_synchronisationDutyCycle = this.numericUpDownPLC_synchronisationDutyCycle.Value.ToString();
            string PLC_synchronisationDutyCycleMinUsage = this.numericUpDownPLC_synchronisationDutyCycleMinUsage.Value.ToString();
            string PLC_synchronisationRetries = this.numericUpDownPLC_synchronisationRetries.Value.ToString();
            string PLC_synchronisationStarttime = this.numericUpDownPLC_synchronisationStarttime.Value.ToString();
            
            // Booleans are written as "true" or "false", which Convert.ToBoolean in LoadData
            // accepts.
            string PLC_compression = checkBoxPLC_compression.Checked.ToString().ToLower();
            string PLC_synchronisationHistValues = this.checkBoxPLC_synchronisationHistValues.Checked.ToString().ToLower();
            string PLC_trace = this.checkBoxPLC_trace.Checked.ToString().ToLower();
    

            tw.WriteLine("\t<PLCNetwork>");
            tw.WriteLine("\t\t<NetworkSize>" + PLC_networkSizeMax + "</NetworkSize>");
            tw.WriteLine("\t\t<RunLevelMax>" + PLC_networkRunMLevelMax + "</RunLevelMax>");
            tw.WriteLine("\t\t<ConnectionsPerDay>" + PLC_connectionsPerDay + "</ConnectionsPerDay>");
            tw.WriteLine("\t\t<SynchDutyCycle>" + PLC_synchronisationDutyCycle + "</SynchDutyCycle>");
            tw.WriteLine("\t\t<SynchDutyCycleMinUsage>" + PLC_synchronisationDutyCycleMinUsage + "</SynchDutyCycleMinUsage>");
            tw.WriteLine("\t\t<SynchRetries>" + PLC_synchronisationRetries + "</SynchRetries>");
            tw.WriteLine("\t\t<SynchStartTime>" + PLC_synchronisationStarttime + "</SynchStartTime>");

            // The element names, including the spelling "Comprssion", must match the cases in
            // LoadData, or a saved value is not read back.
            tw.WriteLine("\t\t<Comprssion>" + PLC_compression + "</Comprssion>");
            tw.WriteLine("\t\t<SynchHistValues>" + PLC_synchronisationHistValues + "</SynchHistValues>");
            tw.WriteLine("\t\t<Trace>" + PLC_trace + "</Trace>");
            tw.WriteLine("\t</PLCNetwork>");
        }
        //--------------------------------------------------
        public void InputEnable(bool enable) {
            this.WriteButtonEnableVisible(true, enable);
            // Both group boxes are switched together with the write buttons, so no value can be
            // edited or sent while a request is pending.
            this.groupBoxPLCParameters.Enabled = enable;
            this.groupBoxCommands.Enabled = enable;
        }

        //-------------
        public override void onTimeoutOccored(object barker) {
            // After a timeout, input is enabled again and TIMEOUT lets the next refresh start a
            // new read.
            this.InputEnable(true);
            this.Status = eState.TIMEOUT;
        }

        #endregion
        //=============================
        #region base-functions
        //---------------------------
        public override void SaveData(System.IO.TextWriter tw) {
            // Wraps the PLCNetwork block in a PANEL element typed "PLCNetwork".
            tw.WriteLine("<PANEL Type=\"PLCNetwork\">");
            this.SaveXml(tw);
            tw.WriteLine("</PANEL>");
        }
        //---------------------------
        public override void LoadData(string xml) {
            // The imported flag is set before parsing, even when the document has no PLCNetwork
            // element.
            IsImported = true;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);

            System.Xml.XmlNodeList nodeList;
            // Only the first PLCNetwork element is read; any further ones are ignored.
            nodeList = doc.GetElementsByTagName("PLCNetwork");
            
            // Each value defaults to "0" and is replaced only when its element is present.
            string PLC_networkSizeMax = "0";
            string PLC_networkRunMLevelMax = "0";
            string PLC_connectionsPerDay = "0";
            string PLC_synchronisationDutyCycle = "0";
            string PLC_synchronisationDutyCycleMinUsage = "0";
            string PLC_synchronisationRetries = "0";
            string PLC_synchronisationStarttime = "0";
            string PLC_compression = "0";
            string PLC_synchronisationHistValues = "0";
            string PLC_trace = "0";
            

            // With no PLCNetwork element, the controls keep their current values.
            if (nodeList.Count > 0) {
                // Each child element's last child node supplies the value text; unknown element
                // names are skipped.
                foreach (System.Xml.XmlNode childnode in nodeList[0].ChildNodes) {
                    switch (childnode.Name) {
                        case "NetworkSize": PLC_networkSizeMax = childnode.LastChild.Value; break;
                        case "RunLevelMax": PLC_networkRunMLevelMax = childnode.LastChild.Value; break;
                        case "ConnectionsPerDay": PLC_connectionsPerDay = childnode.LastChild.Value; break;
                        case "SynchDutyCycle": PLC_synchronisationDutyCycle = childnode.LastChild.Value; break;
                        case "SynchDutyCycleMinUsage": PLC_synchronisationDutyCycleMinUsage = childnode.LastChild.Value; break;
                        case "SynchRetries": PLC_synchronisationRetries = childnode.LastChild.Value; break;
                        case "SynchStartTime": PLC_synchronisationStarttime = childnode.LastChild.Value; break;

                        case "Comprssion": PLC_compression = childnode.LastChild.Value; break;
                        case "SynchHistValues": PLC_synchronisationHistValues = childnode.LastChild.Value; break;
                        case "Trace": PLC_trace = childnode.LastChild.Value; break;

                    }
                }
                // The assignments run in order, and the first failing conversion or out-of-range
                // value stops the rest. For example, a SynchDutyCycle of 150 exceeds that
                // control's default maximum of 100 and throws, so retries, start time and the
                // three check boxes are left unchanged.
                try {
                    // Setting Value fires ValueChanged, which marks the control as changed when it
                    // already has a tag.
                    numericUpDownPLC_networkSizeMax.Value = Convert.ToInt32(PLC_networkSizeMax);
                    numericUpDownPLC_networkRunMLevelMax.Value = Convert.ToInt32(PLC_networkRunMLevelMax);
                    numericUpDownPLC_connectionsPerDay.Value = Convert.ToInt32(PLC_connectionsPerDay);
                    numericUpDownPLC_synchronisationDutyCycle.Value = Convert.ToInt32(PLC_synchronisationDutyCycle);
                    numericUpDownPLC_synchronisationDutyCycleMinUsage.Value = Convert.ToInt32(PLC_synchronisationDutyCycleMinUsage);
                    numericUpDownPLC_synchronisationRetries.Value = Convert.ToInt32(PLC_synchronisationRetries);
                    numericUpDownPLC_synchronisationStarttime.Value = Convert.ToInt32(PLC_synchronisationStarttime);

                    // Convert.ToBoolean accepts "true" and "false" in any letter case.
                    checkBoxPLC_compression.Checked = Convert.ToBoolean(PLC_compression);
                    checkBoxPLC_synchronisationHistValues.Checked = Convert.ToBoolean(PLC_synchronisationHistValues);
                    checkBoxPLC_trace.Checked = Convert.ToBoolean(PLC_trace);
                } catch { }
            }
        }

        //.............................................
        #endregion

        private void label1_TextChanged(object sender, EventArgs e) {
            // Centring again on text change keeps the title centred after a language switch
            // changes its length.
            this.setPosHorizontalCenter(this, this.label1);
        }

        /// <summary>
        /// Marks this control as edited so getWriteReqMj includes it; an untagged control is
        /// already treated as changed, so nothing is done for it.
        /// </summary>
        private void numericUpDownPLC_networkSizeMax_ValueChanged(object sender, EventArgs e) {
            if (sender is NumericUpDown && ((NumericUpDown)sender).Tag != null) {
                ((StatusTag)((NumericUpDown)sender).Tag).changed = true;
            }
        }

        /// <summary>
        /// Same change marking for the run-level field.
        /// </summary>
        private void numericUpDownPLC_networkRunMLevelMax_ValueChanged(object sender, EventArgs e) {
            if (sender is NumericUpDown && ((NumericUpDown)sender).Tag != null) {
                ((StatusTag)((NumericUpDown)sender).Tag).changed = true;
            }
        }

        /// <summary>
        /// Same change marking for the connections-per-day field.
        /// </summary>
        private void numericUpDownPLC_connectionsPerDay_ValueChanged(object sender, EventArgs e) {
            if (sender is NumericUpDown && ((NumericUpDown)sender).Tag != null) {
                ((StatusTag)((NumericUpDown)sender).Tag).changed = true;
            }
        }

        /// <summary>
        /// Same change marking for the duty-cycle field.
        /// </summary>
        private void numericUpDownPLC_synchronisationDutyCycle_ValueChanged(object sender, EventArgs e) {
            if (sender is NumericUpDown && ((NumericUpDown)sender).Tag != null) {
                ((StatusTag)((NumericUpDown)sender).Tag).changed = true;
            }
        }

        /// <summary>
        /// Same change marking for the minimum-usage field.
        /// </summary>
        private void numericUpDownPLC_synchronisationDutyCycleMinUsage_ValueChanged(object sender, EventArgs e) {
            if (sender is NumericUpDown && ((NumericUpDown)sender).Tag != null) {
                ((StatusTag)((NumericUpDown)sender).Tag).changed = true;
            }
        }

        /// <summary>
        /// Same change marking for the retries field.
        /// </summary>
        private void numericUpDownPLC_synchronisationRetries_ValueChanged(object sender, EventArgs e) {
            if (sender is NumericUpDown && ((NumericUpDown)sender).Tag != null) {
                ((StatusTag)((NumericUpDown)sender).Tag).changed = true;
            }
        }

        /// <summary>
        /// Same change marking for the start-time field.
        /// </summary>
        private void numericUpDownPLC_synchronisationStarttime_ValueChanged(object sender, EventArgs e) {
            if (sender is NumericUpDown && ((NumericUpDown)sender).Tag != null) {
                ((StatusTag)((NumericUpDown)sender).Tag).changed = true;
            }
        }

        /// <summary>
        /// Check boxes are marked on CheckedChanged in the same way, including when LoadData or a
        /// read sets them.
        /// </summary>
        private void checkBoxPLC_compression_CheckedChanged(object sender, EventArgs e) {
            if (sender is CheckBox && ((CheckBox)sender).Tag != null) {
                ((StatusTag)((CheckBox)sender).Tag).changed = true;
            }
        }

        /// <summary>
        /// Same change marking for the historical-values check box.
        /// </summary>
        private void checkBoxPLC_synchronisationHistValues_CheckedChanged(object sender, EventArgs e) {
            if (sender is CheckBox && ((CheckBox)sender).Tag != null) {
                ((StatusTag)((CheckBox)sender).Tag).changed = true;
            }
        }

        /// <summary>
        /// Same change marking for the trace check box.
        /// </summary>
        private void checkBoxPLC_trace_CheckedChanged(object sender, EventArgs e) {
            if (sender is CheckBox && ((CheckBox)sender).Tag != null) {
                ((StatusTag)((CheckBox)sender).Tag).changed = true;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Holds designer components that Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer container only on an explicit dispose, then hands over to the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies their resources and wires every value control to its
        /// change handler and each button to its click handler. The start-time field has a maximum
        /// of 86399 and the run-level field 7. The size, connections and retries fields allow up to
        /// int.MaxValue. The two duty-cycle fields keep the NumericUpDown default range of 0 to
        /// 100.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_DC_PLC));
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxPLCParameters = new System.Windows.Forms.GroupBox();
            this.checkBoxPLC_trace = new System.Windows.Forms.CheckBox();
            this.numericUpDownPLC_synchronisationStarttime = new System.Windows.Forms.NumericUpDown();
            this.checkBoxPLC_synchronisationHistValues = new System.Windows.Forms.CheckBox();
            this.checkBoxPLC_compression = new System.Windows.Forms.CheckBox();
            this.labelPLC_synchronisationStarttime = new System.Windows.Forms.Label();
            this.numericUpDownPLC_synchronisationRetries = new System.Windows.Forms.NumericUpDown();
            this.labelPLC_synchronisationRetries = new System.Windows.Forms.Label();
            this.numericUpDownPLC_synchronisationDutyCycleMinUsage = new System.Windows.Forms.NumericUpDown();
            this.labelPLC_synchronisationDutyCycleMinUsage = new System.Windows.Forms.Label();
            this.numericUpDownPLC_synchronisationDutyCycle = new System.Windows.Forms.NumericUpDown();
            this.labelPLC_synchronisationDutyCycle = new System.Windows.Forms.Label();
            this.numericUpDownPLC_connectionsPerDay = new System.Windows.Forms.NumericUpDown();
            this.labelPLC_connectionsPerDay = new System.Windows.Forms.Label();
            this.numericUpDownPLC_networkRunMLevelMax = new System.Windows.Forms.NumericUpDown();
            this.labelPLC_networkRunMLevelMax = new System.Windows.Forms.Label();
            this.numericUpDownPLC_networkSizeMax = new System.Windows.Forms.NumericUpDown();
            this.labelPLC_networkSizeMax = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBoxCommands = new System.Windows.Forms.GroupBox();
            this.buttonRebuildPLCNet = new System.Windows.Forms.Button();
            this.groupBoxPLCParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_synchronisationStarttime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_synchronisationRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_synchronisationDutyCycleMinUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_synchronisationDutyCycle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_connectionsPerDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_networkRunMLevelMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_networkSizeMax)).BeginInit();
            this.groupBoxCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
            // 
            // groupBoxPLCParameters
            // 
            this.groupBoxPLCParameters.Controls.Add(this.checkBoxPLC_trace);
            this.groupBoxPLCParameters.Controls.Add(this.numericUpDownPLC_synchronisationStarttime);
            this.groupBoxPLCParameters.Controls.Add(this.checkBoxPLC_synchronisationHistValues);
            this.groupBoxPLCParameters.Controls.Add(this.checkBoxPLC_compression);
            this.groupBoxPLCParameters.Controls.Add(this.labelPLC_synchronisationStarttime);
            this.groupBoxPLCParameters.Controls.Add(this.numericUpDownPLC_synchronisationRetries);
            this.groupBoxPLCParameters.Controls.Add(this.labelPLC_synchronisationRetries);
            this.groupBoxPLCParameters.Controls.Add(this.numericUpDownPLC_synchronisationDutyCycleMinUsage);
            this.groupBoxPLCParameters.Controls.Add(this.labelPLC_synchronisationDutyCycleMinUsage);
            this.groupBoxPLCParameters.Controls.Add(this.numericUpDownPLC_synchronisationDutyCycle);
            this.groupBoxPLCParameters.Controls.Add(this.labelPLC_synchronisationDutyCycle);
            this.groupBoxPLCParameters.Controls.Add(this.numericUpDownPLC_connectionsPerDay);
            this.groupBoxPLCParameters.Controls.Add(this.labelPLC_connectionsPerDay);
            this.groupBoxPLCParameters.Controls.Add(this.numericUpDownPLC_networkRunMLevelMax);
            this.groupBoxPLCParameters.Controls.Add(this.labelPLC_networkRunMLevelMax);
            this.groupBoxPLCParameters.Controls.Add(this.numericUpDownPLC_networkSizeMax);
            this.groupBoxPLCParameters.Controls.Add(this.labelPLC_networkSizeMax);
            resources.ApplyResources(this.groupBoxPLCParameters, "groupBoxPLCParameters");
            this.groupBoxPLCParameters.Name = "groupBoxPLCParameters";
            this.groupBoxPLCParameters.TabStop = false;
            // 
            // checkBoxPLC_trace
            // 
            resources.ApplyResources(this.checkBoxPLC_trace, "checkBoxPLC_trace");
            this.checkBoxPLC_trace.Name = "checkBoxPLC_trace";
            this.checkBoxPLC_trace.UseVisualStyleBackColor = true;
            this.checkBoxPLC_trace.CheckedChanged += new System.EventHandler(this.checkBoxPLC_trace_CheckedChanged);
            // 
            // numericUpDownPLC_synchronisationStarttime
            // 
            resources.ApplyResources(this.numericUpDownPLC_synchronisationStarttime, "numericUpDownPLC_synchronisationStarttime");
            this.numericUpDownPLC_synchronisationStarttime.Maximum = new decimal(new int[] {
            86399,
            0,
            0,
            0});
            this.numericUpDownPLC_synchronisationStarttime.Name = "numericUpDownPLC_synchronisationStarttime";
            this.numericUpDownPLC_synchronisationStarttime.ValueChanged += new System.EventHandler(this.numericUpDownPLC_synchronisationStarttime_ValueChanged);
            // 
            // checkBoxPLC_synchronisationHistValues
            // 
            resources.ApplyResources(this.checkBoxPLC_synchronisationHistValues, "checkBoxPLC_synchronisationHistValues");
            this.checkBoxPLC_synchronisationHistValues.Name = "checkBoxPLC_synchronisationHistValues";
            this.checkBoxPLC_synchronisationHistValues.UseVisualStyleBackColor = true;
            this.checkBoxPLC_synchronisationHistValues.CheckedChanged += new System.EventHandler(this.checkBoxPLC_synchronisationHistValues_CheckedChanged);
            // 
            // checkBoxPLC_compression
            // 
            resources.ApplyResources(this.checkBoxPLC_compression, "checkBoxPLC_compression");
            this.checkBoxPLC_compression.Name = "checkBoxPLC_compression";
            this.checkBoxPLC_compression.UseVisualStyleBackColor = true;
            this.checkBoxPLC_compression.CheckedChanged += new System.EventHandler(this.checkBoxPLC_compression_CheckedChanged);
            // 
            // labelPLC_synchronisationStarttime
            // 
            resources.ApplyResources(this.labelPLC_synchronisationStarttime, "labelPLC_synchronisationStarttime");
            this.labelPLC_synchronisationStarttime.Name = "labelPLC_synchronisationStarttime";
            // 
            // numericUpDownPLC_synchronisationRetries
            // 
            resources.ApplyResources(this.numericUpDownPLC_synchronisationRetries, "numericUpDownPLC_synchronisationRetries");
            this.numericUpDownPLC_synchronisationRetries.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDownPLC_synchronisationRetries.Name = "numericUpDownPLC_synchronisationRetries";
            this.numericUpDownPLC_synchronisationRetries.ValueChanged += new System.EventHandler(this.numericUpDownPLC_synchronisationRetries_ValueChanged);
            // 
            // labelPLC_synchronisationRetries
            // 
            resources.ApplyResources(this.labelPLC_synchronisationRetries, "labelPLC_synchronisationRetries");
            this.labelPLC_synchronisationRetries.Name = "labelPLC_synchronisationRetries";
            // 
            // numericUpDownPLC_synchronisationDutyCycleMinUsage
            // 
            resources.ApplyResources(this.numericUpDownPLC_synchronisationDutyCycleMinUsage, "numericUpDownPLC_synchronisationDutyCycleMinUsage");
            this.numericUpDownPLC_synchronisationDutyCycleMinUsage.Name = "numericUpDownPLC_synchronisationDutyCycleMinUsage";
            this.numericUpDownPLC_synchronisationDutyCycleMinUsage.ValueChanged += new System.EventHandler(this.numericUpDownPLC_synchronisationDutyCycleMinUsage_ValueChanged);
            // 
            // labelPLC_synchronisationDutyCycleMinUsage
            // 
            resources.ApplyResources(this.labelPLC_synchronisationDutyCycleMinUsage, "labelPLC_synchronisationDutyCycleMinUsage");
            this.labelPLC_synchronisationDutyCycleMinUsage.Name = "labelPLC_synchronisationDutyCycleMinUsage";
            // 
            // numericUpDownPLC_synchronisationDutyCycle
            // 
            resources.ApplyResources(this.numericUpDownPLC_synchronisationDutyCycle, "numericUpDownPLC_synchronisationDutyCycle");
            this.numericUpDownPLC_synchronisationDutyCycle.Name = "numericUpDownPLC_synchronisationDutyCycle";
            this.numericUpDownPLC_synchronisationDutyCycle.ValueChanged += new System.EventHandler(this.numericUpDownPLC_synchronisationDutyCycle_ValueChanged);
            // 
            // labelPLC_synchronisationDutyCycle
            // 
            resources.ApplyResources(this.labelPLC_synchronisationDutyCycle, "labelPLC_synchronisationDutyCycle");
            this.labelPLC_synchronisationDutyCycle.Name = "labelPLC_synchronisationDutyCycle";
            // 
            // numericUpDownPLC_connectionsPerDay
            // 
            resources.ApplyResources(this.numericUpDownPLC_connectionsPerDay, "numericUpDownPLC_connectionsPerDay");
            this.numericUpDownPLC_connectionsPerDay.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDownPLC_connectionsPerDay.Name = "numericUpDownPLC_connectionsPerDay";
            this.numericUpDownPLC_connectionsPerDay.ValueChanged += new System.EventHandler(this.numericUpDownPLC_connectionsPerDay_ValueChanged);
            // 
            // labelPLC_connectionsPerDay
            // 
            resources.ApplyResources(this.labelPLC_connectionsPerDay, "labelPLC_connectionsPerDay");
            this.labelPLC_connectionsPerDay.Name = "labelPLC_connectionsPerDay";
            // 
            // numericUpDownPLC_networkRunMLevelMax
            // 
            resources.ApplyResources(this.numericUpDownPLC_networkRunMLevelMax, "numericUpDownPLC_networkRunMLevelMax");
            this.numericUpDownPLC_networkRunMLevelMax.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericUpDownPLC_networkRunMLevelMax.Name = "numericUpDownPLC_networkRunMLevelMax";
            this.numericUpDownPLC_networkRunMLevelMax.ValueChanged += new System.EventHandler(this.numericUpDownPLC_networkRunMLevelMax_ValueChanged);
            // 
            // labelPLC_networkRunMLevelMax
            // 
            resources.ApplyResources(this.labelPLC_networkRunMLevelMax, "labelPLC_networkRunMLevelMax");
            this.labelPLC_networkRunMLevelMax.Name = "labelPLC_networkRunMLevelMax";
            // 
            // numericUpDownPLC_networkSizeMax
            // 
            resources.ApplyResources(this.numericUpDownPLC_networkSizeMax, "numericUpDownPLC_networkSizeMax");
            this.numericUpDownPLC_networkSizeMax.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDownPLC_networkSizeMax.Name = "numericUpDownPLC_networkSizeMax";
            this.numericUpDownPLC_networkSizeMax.ValueChanged += new System.EventHandler(this.numericUpDownPLC_networkSizeMax_ValueChanged);
            // 
            // labelPLC_networkSizeMax
            // 
            resources.ApplyResources(this.labelPLC_networkSizeMax, "labelPLC_networkSizeMax");
            this.labelPLC_networkSizeMax.Name = "labelPLC_networkSizeMax";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBoxCommands
            // 
            this.groupBoxCommands.Controls.Add(this.buttonRebuildPLCNet);
            resources.ApplyResources(this.groupBoxCommands, "groupBoxCommands");
            this.groupBoxCommands.Name = "groupBoxCommands";
            this.groupBoxCommands.TabStop = false;
            // 
            // buttonRebuildPLCNet
            // 
            resources.ApplyResources(this.buttonRebuildPLCNet, "buttonRebuildPLCNet");
            this.buttonRebuildPLCNet.Name = "buttonRebuildPLCNet";
            this.buttonRebuildPLCNet.UseVisualStyleBackColor = true;
            this.buttonRebuildPLCNet.Click += new System.EventHandler(this.buttonRebuildPLCNet_Click);
            // 
            // UC_DC_PLC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxCommands);
            this.Controls.Add(this.groupBoxPLCParameters);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Name = "UC_DC_PLC";
            this.groupBoxPLCParameters.ResumeLayout(false);
            this.groupBoxPLCParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_synchronisationStarttime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_synchronisationRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_synchronisationDutyCycleMinUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_synchronisationDutyCycle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_connectionsPerDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_networkRunMLevelMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_networkSizeMax)).EndInit();
            this.groupBoxCommands.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Designer fields; every parameter control here is filled on read, tracked for changes and
        /// written to XML under a fixed element name.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBoxPLCParameters;
        private System.Windows.Forms.Label labelPLC_networkSizeMax;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBoxCommands;
        private System.Windows.Forms.Button buttonRebuildPLCNet;
        private System.Windows.Forms.NumericUpDown numericUpDownPLC_networkSizeMax;
        private System.Windows.Forms.Label labelPLC_synchronisationStarttime;
        private System.Windows.Forms.NumericUpDown numericUpDownPLC_synchronisationRetries;
        private System.Windows.Forms.Label labelPLC_synchronisationRetries;
        private System.Windows.Forms.NumericUpDown numericUpDownPLC_synchronisationDutyCycleMinUsage;
        private System.Windows.Forms.Label labelPLC_synchronisationDutyCycleMinUsage;
        private System.Windows.Forms.NumericUpDown numericUpDownPLC_synchronisationDutyCycle;
        private System.Windows.Forms.Label labelPLC_synchronisationDutyCycle;
        private System.Windows.Forms.NumericUpDown numericUpDownPLC_connectionsPerDay;
        private System.Windows.Forms.Label labelPLC_connectionsPerDay;
        private System.Windows.Forms.NumericUpDown numericUpDownPLC_networkRunMLevelMax;
        private System.Windows.Forms.Label labelPLC_networkRunMLevelMax;
        private System.Windows.Forms.CheckBox checkBoxPLC_synchronisationHistValues;
        private System.Windows.Forms.CheckBox checkBoxPLC_compression;
        private System.Windows.Forms.NumericUpDown numericUpDownPLC_synchronisationStarttime;
        private System.Windows.Forms.CheckBox checkBoxPLC_trace;
        #endregion
    } //class
    //============================

}
