/*
 * Reads firmware broadcast progress and the firmware duty cycle from a device, and writes firmware
 * distribution activation commands and a new duty cycle back to it. Start checks the device
 * firmware version, queues the read requests into one device job and passes it to the wizard
 * through onUCtrlPageToWizard. Replies come back through onWizardToUCtrlPage, which routes each
 * handled message job by its TID list ID and by the State field. State is READING after reads and
 * WRITING after either write button, and each write sets ParserObj's search list before sending so
 * the reply can be parsed. lastDutyCycle and nextDutyCycle carry the duty cycle between the read,
 * the combo box and the write reply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;


using MUCcontrol;
using CommonData;
using MUCcontrol_DeviceHandler;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    /// <summary>
    /// Page with three independent groups (broadcast status, duty cycle, activation); each request
    /// sets State, and each reply is handled according to the State in force when it arrives.
    /// </summary>
    public class UC_FW_Dist_Activatation : UCtrlPage
    {
        /// <summary>
        /// Device whose ServerID, Username and Password are passed to every request generator call
        /// in this class.
        /// </summary>
        MUC_Device MUC_ref;
        /// <summary>
        /// Parser for write replies; its search list is replaced by buttonAccept_Click or
        /// setWriteSearchList before each write, so it matches whichever write was sent last.
        /// </summary>
        ResponseParser ParserObj;
        /// <summary>
        /// The two reads get their own parsers so both search lists can be in effect at once while
        /// one device job carries both requests.
        /// </summary>
        ResponseParser ParserObj_Broadcast;
        ResponseParser ParserObj_Dutycycle;

        /// <summary>
        /// TID lists of the last reads; onWizardToUCtrlPage compares their ID fields ("Broadcast",
        /// "Dutycycle") with a reply's TID list ID to pick the matching parser.
        /// </summary>
        private TID_List RequestTID_Broadcast_ref;
        private TID_List RequestTID_Dutycycle_ref;

        /// <summary>
        /// TID list of the last write request; the write reply itself is parsed with the TID list
        /// carried by its message job.
        /// </summary>
        private TID_List RequestTID_ref;
        /// <summary>
        /// Chooses read or write handling of replies; each sender sets it just before passing its
        /// job to the wizard.
        /// </summary>
        private eResponseState State;
        private enum eResponseState { READING, WRITING };

        /// <summary>
        /// Duty cycle last read from or accepted by the device; while it is null,
        /// comboBoxDutyCycle_SelectedIndexChanged keeps the duty cycle button off.
        /// </summary>
        private string lastDutyCycle;
        /// <summary>
        /// Value carried by an outstanding duty cycle write; it is set in getWriteReqMj and cleared
        /// when the write reply parses.
        /// </summary>
        private string nextDutyCycle;

        /// <summary>
        /// Controls must exist before the parsers and load hook use the page. Both write buttons
        /// start with the third argument false, the argument the handlers later set true once a
        /// write is possible.
        /// </summary>
        public UC_FW_Dist_Activatation(string pageID, MUC_Device muc)
            : base(pageID)
        {
            this.MUC_ref = muc;
            InitializeComponent();
            ParserObj = new ResponseParser();
            ParserObj_Broadcast = new ResponseParser();
            ParserObj_Dutycycle = new ResponseParser();
            OnUCtrlLoaded();
            //Label header
            setPosHorizontalCenter(this, label1);
            //Buttons
            setGuiObjEnableVisible(buttonAccept, true, false);
            setGuiObjEnableVisible(buttonDutyCycle, true, false);
        }

        /// <summary>
        /// Queues the broadcast status read into the caller's device job without sending it,
        /// because Start sends the job once all reads are added.
        /// </summary>
        public void BroadcastStatus_read(DeviceJob dj)
        {
            // Clears all eight bars first, so a layer missing from the reply shows empty rather
            // than a stale value.
            progressBarBroadcastStatusSum.Value = 0;
            progressBarBroadcastStatusLayer1.Value = 0;
            progressBarBroadcastStatusLayer2.Value = 0;
            progressBarBroadcastStatusLayer3.Value = 0;
            progressBarBroadcastStatusLayer4.Value = 0;
            progressBarBroadcastStatusLayer5.Value = 0;
            progressBarBroadcastStatusLayer6.Value = 0;
            progressBarBroadcastStatusLayer7.Value = 0;
            RequestGenerator Generator = new RequestGenerator();
            TID_List tIDs;
            System.Xml.XmlDocument ReadFWDistributionDoc = Generator.Build_FwBroadcastStatus_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tIDs);
            this.RequestTID_Broadcast_ref = tIDs;
            // This ID is the routing key onWizardToUCtrlPage compares against; the same TID list
            // object is passed to the message job below.
            this.RequestTID_Broadcast_ref.ID = "Broadcast";

            // The search list must be in place before the reply arrives, since parsing uses
            // whatever list the parser holds at that moment.
            SearchList searchList = ParserObj_Broadcast.BuildReadFwBroadcastSearchList();
            ParserObj_Broadcast.SetSearchList(searchList);

            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, tIDs);
            mj.XSmlReqDoc = ReadFWDistributionDoc;
            dj.addMsgJob(mj);

            Wizard.PrettyPrintXML(mj.XSmlReqDoc, System.Text.Encoding.Unicode);
        }

        /// <summary>
        /// Sends a caller-built broadcast status document as its own device job with the "R2"
        /// suffix, registering the caller's TIDs under the "Broadcast" ID so the reply is routed
        /// like one from BroadcastStatus_read.
        /// </summary>
        public void SendRequestBroadcastStatus(XmlDocument doc, TID_List RequestTIDs)
        {
            this.RequestTID_Broadcast_ref = RequestTIDs;
            this.RequestTID_Broadcast_ref.ID = "Broadcast";

            SearchList searchList = ParserObj_Broadcast.BuildReadFwBroadcastSearchList();
            ParserObj_Broadcast.SetSearchList(searchList);
            Msg msgCtrlWzd = new Msg(eCommandID.CMD_DEVICE_JOB);
            msgCtrlWzd.userCtrlPage = this;
            DeviceJob dj = new DeviceJob(pageID + "R2", "R2", this);
            dj.RootMsgReference = msgCtrlWzd;

            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            dj.addMsgJob(mj);
            mj.XSmlReqDoc = doc;
            msgCtrlWzd.deviceJob = dj;

            Wizard.PrettyPrintXML(mj.XSmlReqDoc, System.Text.Encoding.Unicode);

            // READING must be set before the hand-off so the reply goes to the read branch.
            State = eResponseState.READING;
            Status = eState.Idle;
            onUCtrlPageToWizard(msgCtrlWzd);
        }

        /// <summary>
        /// Queues the duty cycle read into the caller's device job without sending it, and tags its
        /// TID list "Dutycycle" for routing.
        /// </summary>
        public void DutyCycle_read(DeviceJob dj)
        {
            RequestGenerator Generator = new RequestGenerator();
            TID_List tIDs;
            System.Xml.XmlDocument ReadFWDistributionDoc = Generator.Build_FwDutyCycle_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tIDs);
            this.RequestTID_Dutycycle_ref = tIDs;
            this.RequestTID_Dutycycle_ref.ID = "Dutycycle";

            SearchList searchList = ParserObj_Dutycycle.BuildReadFwDutyCycleSearchList();
            ParserObj_Dutycycle.SetSearchList(searchList);

            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, tIDs);
            mj.XSmlReqDoc = ReadFWDistributionDoc;
            dj.addMsgJob(mj);
        }


        /// <summary>
        /// Chooses which reads the device supports from its firmware version, adds them to one "R"
        /// device job and sends it. For example, with version "1.250" the comparison with "1.302"
        /// is negative, so the duty cycle group is disabled, while the comparison with "1.200" is
        /// not negative, so broadcast status is read.
        /// </summary>
        public void Start()
        {
            bool broadcastStatusAvailable = false;
            bool dutyCycleAvailable = false;
            // With no known firmware version, both flags stay false and no read is queued.
            if (CommonData.CommonResources.CurrentDeviceFirmwareVersion != null)
            {
                int compareV13 = CommonData.CommonResources.CompareVersion(CommonData.CommonResources.CurrentDeviceFirmwareVersion, "1.302");
                if (compareV13 < 0)
                {
                    // DutyCycle not available
                    dutyCycleAvailable = false;
                }
                else
                {
                    dutyCycleAvailable = true;
                }
                int compareV12 = CommonData.CommonResources.CompareVersion(CommonData.CommonResources.CurrentDeviceFirmwareVersion, "1.200");
                if (compareV12 < 0)
                {
                    // BroadcastStatus not available
                    broadcastStatusAvailable = false;
                }
                else
                {
                    broadcastStatusAvailable = true;
                }
            }

            // Shared job that receives every queued read, so the reads travel to the device
            // together.
            DeviceJob readDJ = new DeviceJob(this.pageID + "R", "R", this);
            bool sendReqByRead = false;

            if (dutyCycleAvailable)
            {
                this.labelDutyCycleAttention.Visible = false;
                this.groupBoxDutyCycle.Enabled = true;
                DutyCycle_read(readDJ);
                sendReqByRead = false;
            }
            else
            {
                this.labelDutyCycleAttention.Visible = true;
                this.groupBoxDutyCycle.Enabled = false;
                sendReqByRead = true;
            }

            if (broadcastStatusAvailable)
            {
                this.groupBoxBroadcastStatus.Enabled = true;
                BroadcastStatus_read(readDJ);
                sendReqByRead = false;
            }
            else
            {
                this.groupBoxBroadcastStatus.Enabled = false;
                sendReqByRead = true;
            }

            // When sendReqByRead is false, the job carrying the queued reads is sent with State
            // set to READING.
            if (sendReqByRead == false)
            {
                // send request created previously
                Msg msgCtrlWzd = new Msg(eCommandID.CMD_DEVICE_JOB);
                msgCtrlWzd.userCtrlPage = this;
                readDJ.RootMsgReference = msgCtrlWzd;
                msgCtrlWzd.deviceJob = readDJ;

                State = eResponseState.READING;
                Status = eState.Idle;
                onUCtrlPageToWizard(msgCtrlWzd);
            }
            else
            {
                // send special long time-out after file upload
                Msg msgCtrlWzd = new Msg(eCommandID.CMD_DEVICE_JOB);
                msgCtrlWzd.userCtrlPage = this;
                readDJ.ResponseTimeoutValue_Max = CommonData.CommonResources.fileUpload_timeout;
                readDJ.RootMsgReference = msgCtrlWzd;
                msgCtrlWzd.deviceJob = readDJ;
                onUCtrlPageToWizard(msgCtrlWzd);
            }
        }

        /// <summary>
        /// Handles device job replies. Each handled message job is matched by its TID list ID to
        /// the broadcast or duty cycle parser while reading, or parsed with ParserObj while
        /// writing. Other command IDs are ignored.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            try
            {
                switch (msg.CommandID)
                {
                    case eCommandID.CMD_DEVICE_JOB_RESPONSE:
                        DeviceJob deviceJob = (DeviceJob)msg.deviceJob;
                        // Rewinds the job's iterator, so the loop below starts from the first
                        // handled message job.
                        deviceJob.resetSeeking_NextHandledIMsgJob();
                        MsgJob messageJob;
                        while ((messageJob = deviceJob.getNextHandledMsgJob()) != null)
                        {
                            TID_List tIDs = messageJob.tID_List;
                            Wizard.PrettyPrintXML(messageJob.XSmlResDoc, System.Text.Encoding.Unicode);
                            switch (State)
                            {
                                case eResponseState.READING:
                                    bool valid = false;

                                    #region Check WirelessStatus
                                    // Matching on the ID lets one job carry both reads; a reply
                                    // whose ID is neither one is passed over without being marked
                                    // as responded.
                                    if (tIDs != null && RequestTID_Broadcast_ref != null && tIDs.ID == RequestTID_Broadcast_ref.ID)
                                    {
                                        // Parses with the stored TID list, the one whose search
                                        // list was set on this parser.
                                        tIDs = RequestTID_Broadcast_ref;
                                        ResponseParser parser = ParserObj_Broadcast;
                                        valid = false;
                                        valid = parser.ParseWithSearchList(messageJob.XSmlResDoc, tIDs, true);
                                        if (valid)
                                        {
                                            Status = eState.Connected;
                                            CheckReadResponse(parser);

                                            #region Parse Direct Values
                                            // The broadcast object holds one child per layer; each
                                            // layer's obis number picks a bar, and only one of the
                                            // layer's own children supplies the bar value.
                                            ObisObj obisObj = parser.result.TryGetObisObj("PLC_Broadcast_Status");
                                            if (obisObj != null && obisObj.value != null)
                                            {
                                                foreach (ObisObj obisObjLayer in ((ObisList)obisObj.value).ElementList.Values)
                                                {
                                                    if (obisObjLayer.value != null)
                                                    {
                                                        ProgressBar actualProgressBar = null;
                                                        switch (obisObjLayer.path.obisNr)
                                                        {
                                                            case "0x81040E070000":
                                                                actualProgressBar = this.progressBarBroadcastStatusSum;
                                                                break;
                                                            case "0x81040E070001":
                                                                actualProgressBar = this.progressBarBroadcastStatusLayer1;
                                                                break;
                                                            case "0x81040E070002":
                                                                actualProgressBar = this.progressBarBroadcastStatusLayer2;
                                                                break;
                                                            case "0x81040E070003":
                                                                actualProgressBar = this.progressBarBroadcastStatusLayer3;
                                                                break;
                                                            case "0x81040E070004":
                                                                actualProgressBar = this.progressBarBroadcastStatusLayer4;
                                                                break;
                                                            case "0x81040E070005":
                                                                actualProgressBar = this.progressBarBroadcastStatusLayer5;
                                                                break;
                                                            case "0x81040E070006":
                                                                actualProgressBar = this.progressBarBroadcastStatusLayer6;
                                                                break;
                                                            case "0x81040E070007":
                                                                actualProgressBar = this.progressBarBroadcastStatusLayer7;
                                                                break;
                                                        }

                                                        if (actualProgressBar != null)
                                                        {
                                                            // The layer's children are scanned; the recognised
                                                            // no-op numbers and any unknown number leave the bar
                                                            // unchanged.
                                                            foreach (ObisObj obisObjChild in ((ObisList)obisObjLayer.value).ElementList.Values)
                                                            {
                                                                try 
                                                                {
                                                                    switch (obisObjChild.path.obisNr)
                                                                    {
                                                                        case "0x81040E0701FF":
                                                                        case "0x81040E0702FF":
                                                                        case "0x81040E0703FF":
                                                                            break;
                                                                        case "0x81040E0704FF":
                                                                            // The bars have Maximum 1000 and Minimum 0, so a
                                                                            // value outside that range, or one that does not
                                                                            // convert to an integer, throws here. The catch
                                                                            // below then skips just that child, and the bar
                                                                            // keeps its earlier value. For example, "250" shows
                                                                            // a quarter-full bar.
                                                                            actualProgressBar.Value = Convert.ToInt32(obisObjChild.value);
                                                                            break;
                                                                        case "0x81040E0705FF":
                                                                        case "0x81040E0706FF":
                                                                        default:
                                                                            break;
                                                                    }
                                                                }
                                                                catch { }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            #endregion
                                            // Marks the job as answered only when the broadcast
                                            // reply parsed.
                                            messageJob.setStatus(DeviceStatusId.DeviceResponsed);
                                        }
                                    }
                                    #endregion
                                    #region Check Dutycycle
                                    if (tIDs != null && RequestTID_Dutycycle_ref != null && tIDs.ID == RequestTID_Dutycycle_ref.ID)
                                    {
                                        tIDs = RequestTID_Dutycycle_ref;
                                        ResponseParser parser = ParserObj_Dutycycle;
                                        valid = false;
                                        valid = parser.ParseWithSearchList(messageJob.XSmlResDoc, tIDs, true);
                                        if (valid)
                                        {
                                            Status = eState.Connected;
                                            // lastDutyCycle is set before the combo text changes,
                                            // so the SelectedIndexChanged it may raise sees equal
                                            // values and keeps the duty cycle button off.
                                            lastDutyCycle = parser.result.searchList.Entry["DutyCycle_Fw"].value.ToString();
                                            nextDutyCycle = null;
                                            comboBoxDutyCycle.Text = lastDutyCycle;
                                            messageJob.setStatus(DeviceStatusId.DeviceResponsed);
                                        }
                                    }
                                    #endregion

                                    break;
                                case eResponseState.WRITING:
                                    bool parseOK = false;
                                    // Uses the TID list carried by the message job, not a stored
                                    // one, together with the search list set by the write that was
                                    // sent.
                                    parseOK = ParserObj.ParseWithSearchList(messageJob.XSmlResDoc, tIDs);
                                    if (parseOK)
                                    {
                                        Status = eState.Connected;
                                        bool writeOK = false;
                                        writeOK = CheckWriteResponse(ParserObj);
                                        if (writeOK)
                                        {
                                            #region Additional attention handling
                                            // An entry with any non-empty Attention other than the
                                            // one code accepted here turns writeOK false. For
                                            // example, entries with Attention "" and
                                            // "0x8181C7C7FD00" keep it true, and a third entry
                                            // with any other code makes it false.
                                            int Attention_count = 0;
                                            int Attention_count_FirmwareActivationOK = 0;
                                            foreach (ObisObj obj in ParserObj.result.searchList.Entry.Values)
                                            {
                                                if (obj.Attention != "")
                                                {
                                                    Attention_count++;
                                                    if (obj.Attention == "0x8181C7C7FD00")
                                                    {
                                                        Attention_count_FirmwareActivationOK++;
                                                    }
                                                    else
                                                    {
                                                        writeOK = false;
                                                    }
                                                }
                                            }
                                            #endregion
                                        }
                                        this.InputEnable(true);

                                        // Runs whenever the write response parses; the value is
                                        // taken only when the write was accepted. nextDutyCycle is
                                        // non-null only after a duty-cycle write built through
                                        // getWriteReqMj.
                                        if (nextDutyCycle != null)
                                        {
                                            if (writeOK)
                                            {
                                                lastDutyCycle = nextDutyCycle;
                                                setGuiObjEnableVisible(buttonDutyCycle, true, false);
                                            }
                                            nextDutyCycle = null;
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch { }
        }

        #region INTERFACE
        /// <summary>
        /// Both language cases do nothing; the shared resource refresh at the end runs for every
        /// language ID.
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
            CommonResources.refreshComponentLanguages(this, null);
        }
        /// <summary>
        /// Re-reads only in Connected, Error or Init, so a refresh while a request is outstanding
        /// (Status Idle) does not start a second read.
        /// </summary>
        public override void refresh()
        {
            if (this.Status == eState.Connected || this.Status == eState.Error || this.Status == eState.Init)
            {
                StatusTag.StatusTagChange(this);
                Start();
            }
        }
        #endregion INTERFACE

        #region WrittingOptions
        /// <summary>
        /// The requested values are stored before the permission checks, so they are kept even when
        /// permission forces both buttons hidden or disabled. Both write buttons always end in the
        /// same state.
        /// </summary>
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;
            if (IsWriteVisibleAllowed() && visible != false)
            {
                this.buttonAccept.Visible = visible;
                this.buttonDutyCycle.Visible = visible;
            }
            else
            {
                this.buttonAccept.Visible = false;
                this.buttonDutyCycle.Visible = false;
            }
            if (IsWriteEnabledAllowed() && enabled != false)
            {
                this.buttonAccept.Enabled = enabled;
                this.buttonDutyCycle.Enabled = enabled;
            }
            else
            {
                this.buttonAccept.Enabled = false;
                this.buttonDutyCycle.Enabled = false;
            }
        }
        
        //build ObisObject for 'uint' Type
        ObisObj BuildObisObject_uint(String Obis, int value)
        {
            //Build ObisObject
            ObisObj obisObj = new ObisObj();
            obisObj.FriendlyName = Obis;

            //build searchPath
            SearchPath obisPath = new SearchPath();
            obisPath.obisNr = obisObj.FriendlyName;
            obisObj.path = obisPath;

            //set Value
            obisObj.value = value.ToString();
            obisObj.HasChildNodes = false;
            obisObj.ValueIsValid = true;
            return obisObj;
        }


        //build ObisObject for 'UTC' Type
        ObisObj BuildObisObject_UTC(String Obis, DateTime timevalue)
        {
            //Build ObisObject
            ObisObj obisObj = new ObisObj();
            obisObj.FriendlyName = Obis;

            //build searchPath
            SearchPath obisPath = new SearchPath();
            obisPath.obisNr = obisObj.FriendlyName;
            obisObj.path = obisPath;

            //set Value
            uint result = 0;
            result = CommonData.Converter.DateTimeUintUTC(timevalue);
            obisObj.value = result.ToString();
            obisObj.type = "record";
            obisObj.subtype = "2";
            obisObj.HasChildNodes = false;
            obisObj.ValueIsValid = true;
            return obisObj;
        }

        #region Write

        public void InputEnable(bool enable)
        {
        }

        /// <summary>
        /// Must run before a duty cycle write is sent; it also switches State to WRITING so the
        /// reply is parsed against this search list.
        /// </summary>
        public void setWriteSearchList()
        { 
            SearchList searchList = ParserObj.Build_FwDutyCycleWrite_SearchList();
            ParserObj.SetSearchList(searchList);

            this.State = eResponseState.WRITING;
        }

        //Build write request MsgJob
        private MsgJob BuildWriteReqMj(System.Xml.XmlDocument doc, TID_List RequestTIDs)
        {
            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            mj.XSmlReqDoc = doc;
            return mj;
        }

        //Build write request MsgJob
        public MsgJob getWriteReqMj()
        {
            RequestGenerator Generator = new RequestGenerator();
            TID_List tIDs;

            Value_List valuelist = new Value_List();

            NameValue nameValue = new NameValue();
            nameValue.FriendlyName = "DutyCycle_Fw";
            this.nextDutyCycle = this.comboBoxDutyCycle.Text;
            nameValue.Value = this.nextDutyCycle;
            valuelist.Values.Add(nameValue.FriendlyName, nameValue);

            System.Xml.XmlDocument doc = Generator.Build_FwDutyCycleWrite_Request(valuelist, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tIDs);
            this.RequestTID_ref = tIDs;

            return BuildWriteReqMj(doc, this.RequestTID_ref);
        }

        #endregion Write
        #endregion WrittingOptions

        #region UI_EVENTS

        /// <summary>
        /// Clears the highlight after each selection change; the check state is what the other
        /// handlers read.
        /// </summary>
        private void checkedListBoxFW_SelectedValueChanged(object sender, EventArgs e)
        {
            checkedListBoxFW_action.ClearSelected();
        }

        /// <summary>
        /// Makes the list single-choice. ItemCheck fires before the new check takes effect, so
        /// CheckedIndices still lists the older checks, and every one other than the selected item
        /// is unchecked. Checking an item allows Accept; unchecking it blocks Accept.
        /// </summary>
        private void checkedListBoxFW_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Checked)
            {
                CheckedListBox.CheckedIndexCollection cheackedIndices = checkedListBoxFW_action.CheckedIndices;
                foreach (int index in new List<int>(System.Linq.Enumerable.Cast<int>(cheackedIndices))) // a copy: unchecking changes the collection
                {
                    if (index != checkedListBoxFW_action.SelectedIndex)
                    {
                        checkedListBoxFW_action.SetItemChecked(index, false);
                    }
                }
                setGuiObjEnableVisible(buttonAccept, true, true);
            }
            else
            {
                setGuiObjEnableVisible(buttonAccept, true, false);
            }
        }

        /// <summary>
        /// Builds and sends the activation write for the one checked action. With zero or several
        /// checked items firmware_result stays -1, and nothing is sent.
        /// </summary>
        private void buttonAccept_Click(object sender, EventArgs e)
        {
            TID_List TIDs = null;
            bool sendCommand = false;
            RequestGenerator Generator = new RequestGenerator();
            Value_List valuelist = new Value_List();
            ObisObj obisFirmware_Verteilung_Aktivierung = null;

            int firmware_result = -1;

            #region Firmware_Verteilung_Aktivierung
            // 0 := immediately
            // 1 := FirmwareCRCCheck
            // 2 := Unzip
            // 3 := ActivateOnce
            // 4 := ActivateAll
            // 5 := ActivateOnceAndFallbackOnError
            // 6 := ActivateOnceAndFallbackOnErrorOrTimeout
            // 7 := FirmwareDistributionStop
            if (checkedListBoxFW_action.CheckedItems.Count == 1)
            {
                // Maps list positions to action codes: position 0 sends 3, position 1 sends 7, and
                // position 2 sends 4. For example, checking the third item sends 4.
                switch (checkedListBoxFW_action.CheckedIndices[0])
                {
                    case 0: // ActivateOnce
                        firmware_result = 3;
                        break;
                    case 1: // FirmwareDistributionStop
                        firmware_result = 7;
                        break;
                    case 2: // ActivateAll
                        firmware_result = 4;
                        break;
                }
            }
            if (firmware_result >= 0)
            {
                sendCommand = true;
                obisFirmware_Verteilung_Aktivierung = new ObisObj();

                ObisList record = new ObisList();
                ObisObj obj = null;

                // The record's first field is always 0 and its second is the action code.
                obj = BuildObisObject_uint("0x8181C7838301", 0); // 0 := immediatly
                obj.type = "uint";
                record.ElementList.Add(obj.path.obisNr, obj);

                obj = BuildObisObject_uint("0x8181C7838303", firmware_result);
                obj.type = "uint";
                record.ElementList.Add(obj.path.obisNr, obj);

                // A UTC start time is added as a third field only when the action is not 7 and
                // Immediately is unchecked, so a stop command or an immediate action sends just
                // two fields.
                if ((firmware_result != 7) && (checkBoxFWActionImmediately.Checked == false))
                {
                    obj = BuildObisObject_UTC("0x8181C7838304", this.dateTimePickerFWActionTime.Value);
                    record.ElementList.Add(obj.path.obisNr, obj);
                }

                obisFirmware_Verteilung_Aktivierung.FriendlyName = "Firmware_Verteilung_Aktivierung";
                SearchPath objobisPath = new SearchPath();
                // Takes the path from the shared PathList under this friendly name, so that entry
                // must exist there.
                objobisPath.obisNr = PathList.Path["Firmware_Verteilung_Aktivierung"].obisNr;
                obisFirmware_Verteilung_Aktivierung.path = objobisPath;
                obisFirmware_Verteilung_Aktivierung.value = record;
                obisFirmware_Verteilung_Aktivierung.HasChildNodes = true;
                obisFirmware_Verteilung_Aktivierung.ValueIsValid = true;
            }
            #endregion

            if (sendCommand)
            {
                System.Xml.XmlDocument doc;
                // valuelist stays empty here; the whole command goes in the activation object.
                doc = Generator.Build_FWDistActivationWrite_Request(valuelist, obisFirmware_Verteilung_Aktivierung, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TIDs);
                this.RequestTID_ref = TIDs;
                Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);

                SearchList searchList = ParserObj.Build_FWDistActivationWriteSearchList();
                ParserObj.SetSearchList(searchList);
                Msg msgCtrlWzd = new Msg(eCommandID.CMD_DEVICE_JOB);
                msgCtrlWzd.userCtrlPage = this;
                DeviceJob dj = new DeviceJob(pageID + "W", "W", this);
                dj.RootMsgReference = msgCtrlWzd;
                // waitOnDevice is the behavior this write job is given for a lost connection.
                dj.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.waitOnDevice;

                MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, TIDs);
                dj.addMsgJob(mj);
                mj.XSmlReqDoc = doc;
                msgCtrlWzd.deviceJob = dj;

                Status = eState.Idle;
                InputEnable(false);
                // WRITING is set before the hand-off so the reply is checked with
                // CheckWriteResponse. nextDutyCycle is not set here, so the reply does not touch
                // the duty cycle.
                State = eResponseState.WRITING;
                onUCtrlPageToWizard(msgCtrlWzd);
            }
        }
        
        /// <summary>
        /// Sends the duty cycle write as its own "W2" job. setWriteSearchList runs first so
        /// ParserObj is ready, and getWriteReqMj records the requested value.
        /// </summary>
        private void buttonDutyCycle_Click(object sender, EventArgs e)
        {
            // Build searchList & send Request to Device
            this.setWriteSearchList();
            Msg msgCtrlWzd = new Msg(eCommandID.CMD_DEVICE_JOB);
            msgCtrlWzd.userCtrlPage = this;
            DeviceJob dj = new DeviceJob(this.pageID + "W2", "W2", this);
            dj.RootMsgReference = msgCtrlWzd;
            dj.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.waitOnDevice;

            MsgJob mj = this.getWriteReqMj();
            dj.addMsgJob(mj);
            msgCtrlWzd.deviceJob = dj;
            InputEnable(false);

            Wizard.PrettyPrintXML(mj.XSmlReqDoc, System.Text.Encoding.Unicode);

            State = eResponseState.WRITING;
            Status = eState.Idle;
            onUCtrlPageToWizard(msgCtrlWzd);
        }

        /// <summary>
        /// Allows a duty cycle write only after a value has been read and the selection differs
        /// from it. For example, with last "50", picking "60" enables the button and picking "50"
        /// again disables it.
        /// </summary>
        private void comboBoxDutyCycle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lastDutyCycle != null && lastDutyCycle != comboBoxDutyCycle.Text)
            {
                setGuiObjEnableVisible(buttonDutyCycle, true, true);
            }
            else
            {
                setGuiObjEnableVisible(buttonDutyCycle, true, false);
            }
        }

        /// <summary>
        /// Re-centres the header whenever its text changes, for example after a language refresh.
        /// </summary>
        private void label1_TextChanged(object sender, EventArgs e)
        {
            setPosHorizontalCenter(this, label1);
        }

        /// <summary>
        /// Sets up the time controls for the checked action. Position 1 sends no time, so the
        /// picker and Immediately are disabled for it, and the stop notice is shown when the device
        /// version compares below "2.700".
        /// </summary>
        private void checkedListBoxFW_action_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckedListBox clb = (CheckedListBox)sender;
            
            if (checkedListBoxFW_action.CheckedItems.Count == 1)
            {
                switch (clb.CheckedIndices[0])
                {
                    case 0:
                        this.dateTimePickerFWActionTime.Enabled = true;
                        this.checkBoxFWActionImmediately.Enabled = true;
                        labelFwDistributionStop.Visible = false;
                        break;
                    case 1: // Firmware-Verteilung beenden 
                        this.dateTimePickerFWActionTime.Enabled = false;
                        this.checkBoxFWActionImmediately.Enabled = false;
                        if (CommonResources.CurrentDeviceFirmwareVersion != null)
                        {
                            int compareV26 = CommonResources.CompareVersion(CommonResources.CurrentDeviceFirmwareVersion, "2.700");
                            if (compareV26 < 0)
                            {
                                // not available before 2.7.0
                                labelFwDistributionStop.Visible = true;
                            }
                        }
                        break;
                    case 2:
                        this.dateTimePickerFWActionTime.Enabled = true;
                        this.checkBoxFWActionImmediately.Enabled = true;
                        labelFwDistributionStop.Visible = false;
                        break; 
                }
            }
        }
        #endregion UI_EVENTS

        #region Designer

        /// <summary>
        /// Container for designer components; Dispose releases it along with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fills the duty cycle combo with 101 resource strings keyed "comboBoxDutyCycle.Items" and
        /// "comboBoxDutyCycle.Items1" to "comboBoxDutyCycle.Items100", fills the action list with
        /// three items whose order matches the switch cases in buttonAccept_Click, and gives every
        /// bar Maximum 1000.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_FW_Dist_Activatation));
            this.groupBoxBroadcastStatus = new System.Windows.Forms.GroupBox();
            this.labelBroadcastStatusLayer7 = new System.Windows.Forms.Label();
            this.labelBroadcastStatusLayer6 = new System.Windows.Forms.Label();
            this.labelBroadcastStatusLayer5 = new System.Windows.Forms.Label();
            this.labelBroadcastStatusLayer4 = new System.Windows.Forms.Label();
            this.labelBroadcastStatusLayer3 = new System.Windows.Forms.Label();
            this.labelBroadcastStatusLayer1 = new System.Windows.Forms.Label();
            this.labelBroadcastStatusLayer2 = new System.Windows.Forms.Label();
            this.labelBroadcastStatusSum = new System.Windows.Forms.Label();
            this.groupBoxDutyCycle = new System.Windows.Forms.GroupBox();
            this.labelDutyCycleAttention = new System.Windows.Forms.Label();
            this.buttonDutyCycle = new System.Windows.Forms.Button();
            this.comboBoxDutyCycle = new System.Windows.Forms.ComboBox();
            this.labelDutyCycle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxFWActivation = new System.Windows.Forms.GroupBox();
            this.labelFwDistributionStop = new System.Windows.Forms.Label();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.dateTimePickerFWActionTime = new System.Windows.Forms.DateTimePicker();
            this.checkBoxFWActionImmediately = new System.Windows.Forms.CheckBox();
            this.checkedListBoxFW_action = new System.Windows.Forms.CheckedListBox();
            this.labelFW_action = new System.Windows.Forms.Label();
            this.labelFWActionTime = new System.Windows.Forms.Label();
            this.progressBarBroadcastStatusLayer7 = new ProcessBarExtended2();
            this.progressBarBroadcastStatusLayer6 = new ProcessBarExtended2();
            this.progressBarBroadcastStatusLayer5 = new ProcessBarExtended2();
            this.progressBarBroadcastStatusLayer4 = new ProcessBarExtended2();
            this.progressBarBroadcastStatusLayer3 = new ProcessBarExtended2();
            this.progressBarBroadcastStatusLayer1 = new ProcessBarExtended2();
            this.progressBarBroadcastStatusLayer2 = new ProcessBarExtended2();
            this.progressBarBroadcastStatusSum = new ProcessBarExtended2();
            this.groupBoxBroadcastStatus.SuspendLayout();
            this.groupBoxDutyCycle.SuspendLayout();
            this.groupBoxFWActivation.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxBroadcastStatus
            // 
            resources.ApplyResources(this.groupBoxBroadcastStatus, "groupBoxBroadcastStatus");
            this.groupBoxBroadcastStatus.Controls.Add(this.progressBarBroadcastStatusLayer7);
            this.groupBoxBroadcastStatus.Controls.Add(this.labelBroadcastStatusLayer7);
            this.groupBoxBroadcastStatus.Controls.Add(this.progressBarBroadcastStatusLayer6);
            this.groupBoxBroadcastStatus.Controls.Add(this.labelBroadcastStatusLayer6);
            this.groupBoxBroadcastStatus.Controls.Add(this.progressBarBroadcastStatusLayer5);
            this.groupBoxBroadcastStatus.Controls.Add(this.labelBroadcastStatusLayer5);
            this.groupBoxBroadcastStatus.Controls.Add(this.progressBarBroadcastStatusLayer4);
            this.groupBoxBroadcastStatus.Controls.Add(this.labelBroadcastStatusLayer4);
            this.groupBoxBroadcastStatus.Controls.Add(this.progressBarBroadcastStatusLayer3);
            this.groupBoxBroadcastStatus.Controls.Add(this.labelBroadcastStatusLayer3);
            this.groupBoxBroadcastStatus.Controls.Add(this.progressBarBroadcastStatusLayer1);
            this.groupBoxBroadcastStatus.Controls.Add(this.labelBroadcastStatusLayer1);
            this.groupBoxBroadcastStatus.Controls.Add(this.progressBarBroadcastStatusLayer2);
            this.groupBoxBroadcastStatus.Controls.Add(this.labelBroadcastStatusLayer2);
            this.groupBoxBroadcastStatus.Controls.Add(this.progressBarBroadcastStatusSum);
            this.groupBoxBroadcastStatus.Controls.Add(this.labelBroadcastStatusSum);
            this.groupBoxBroadcastStatus.Name = "groupBoxBroadcastStatus";
            this.groupBoxBroadcastStatus.TabStop = false;
            // 
            // labelBroadcastStatusLayer7
            // 
            resources.ApplyResources(this.labelBroadcastStatusLayer7, "labelBroadcastStatusLayer7");
            this.labelBroadcastStatusLayer7.Name = "labelBroadcastStatusLayer7";
            // 
            // labelBroadcastStatusLayer6
            // 
            resources.ApplyResources(this.labelBroadcastStatusLayer6, "labelBroadcastStatusLayer6");
            this.labelBroadcastStatusLayer6.Name = "labelBroadcastStatusLayer6";
            // 
            // labelBroadcastStatusLayer5
            // 
            resources.ApplyResources(this.labelBroadcastStatusLayer5, "labelBroadcastStatusLayer5");
            this.labelBroadcastStatusLayer5.Name = "labelBroadcastStatusLayer5";
            // 
            // labelBroadcastStatusLayer4
            // 
            resources.ApplyResources(this.labelBroadcastStatusLayer4, "labelBroadcastStatusLayer4");
            this.labelBroadcastStatusLayer4.Name = "labelBroadcastStatusLayer4";
            // 
            // labelBroadcastStatusLayer3
            // 
            resources.ApplyResources(this.labelBroadcastStatusLayer3, "labelBroadcastStatusLayer3");
            this.labelBroadcastStatusLayer3.Name = "labelBroadcastStatusLayer3";
            // 
            // labelBroadcastStatusLayer1
            // 
            resources.ApplyResources(this.labelBroadcastStatusLayer1, "labelBroadcastStatusLayer1");
            this.labelBroadcastStatusLayer1.Name = "labelBroadcastStatusLayer1";
            // 
            // labelBroadcastStatusLayer2
            // 
            resources.ApplyResources(this.labelBroadcastStatusLayer2, "labelBroadcastStatusLayer2");
            this.labelBroadcastStatusLayer2.Name = "labelBroadcastStatusLayer2";
            // 
            // labelBroadcastStatusSum
            // 
            resources.ApplyResources(this.labelBroadcastStatusSum, "labelBroadcastStatusSum");
            this.labelBroadcastStatusSum.Name = "labelBroadcastStatusSum";
            // 
            // groupBoxDutyCycle
            // 
            resources.ApplyResources(this.groupBoxDutyCycle, "groupBoxDutyCycle");
            this.groupBoxDutyCycle.Controls.Add(this.labelDutyCycleAttention);
            this.groupBoxDutyCycle.Controls.Add(this.buttonDutyCycle);
            this.groupBoxDutyCycle.Controls.Add(this.comboBoxDutyCycle);
            this.groupBoxDutyCycle.Controls.Add(this.labelDutyCycle);
            this.groupBoxDutyCycle.Name = "groupBoxDutyCycle";
            this.groupBoxDutyCycle.TabStop = false;
            // 
            // labelDutyCycleAttention
            // 
            this.labelDutyCycleAttention.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelDutyCycleAttention, "labelDutyCycleAttention");
            this.labelDutyCycleAttention.Name = "labelDutyCycleAttention";
            // 
            // buttonDutyCycle
            // 
            resources.ApplyResources(this.buttonDutyCycle, "buttonDutyCycle");
            this.buttonDutyCycle.Name = "buttonDutyCycle";
            this.buttonDutyCycle.UseVisualStyleBackColor = true;
            this.buttonDutyCycle.Click += new System.EventHandler(this.buttonDutyCycle_Click);
            // 
            // comboBoxDutyCycle
            // 
            this.comboBoxDutyCycle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDutyCycle.FormattingEnabled = true;
            for (int itemIndex = 0; itemIndex <= 100; itemIndex++)
            {
                string itemKey = (itemIndex == 0) ? "comboBoxDutyCycle.Items" : "comboBoxDutyCycle.Items" + itemIndex;
                this.comboBoxDutyCycle.Items.Add(resources.GetString(itemKey));
            }
            resources.ApplyResources(this.comboBoxDutyCycle, "comboBoxDutyCycle");
            this.comboBoxDutyCycle.Name = "comboBoxDutyCycle";
            this.comboBoxDutyCycle.SelectedIndexChanged += new System.EventHandler(this.comboBoxDutyCycle_SelectedIndexChanged);
            // 
            // labelDutyCycle
            // 
            resources.ApplyResources(this.labelDutyCycle, "labelDutyCycle");
            this.labelDutyCycle.Name = "labelDutyCycle";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
            // 
            // groupBoxFWActivation
            // 
            resources.ApplyResources(this.groupBoxFWActivation, "groupBoxFWActivation");
            this.groupBoxFWActivation.Controls.Add(this.labelFwDistributionStop);
            this.groupBoxFWActivation.Controls.Add(this.buttonAccept);
            this.groupBoxFWActivation.Controls.Add(this.dateTimePickerFWActionTime);
            this.groupBoxFWActivation.Controls.Add(this.checkBoxFWActionImmediately);
            this.groupBoxFWActivation.Controls.Add(this.checkedListBoxFW_action);
            this.groupBoxFWActivation.Controls.Add(this.labelFW_action);
            this.groupBoxFWActivation.Controls.Add(this.labelFWActionTime);
            this.groupBoxFWActivation.Name = "groupBoxFWActivation";
            this.groupBoxFWActivation.TabStop = false;
            // 
            // labelFwDistributionStop
            // 
            this.labelFwDistributionStop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelFwDistributionStop, "labelFwDistributionStop");
            this.labelFwDistributionStop.Name = "labelFwDistributionStop";
            // 
            // buttonAccept
            // 
            resources.ApplyResources(this.buttonAccept, "buttonAccept");
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // dateTimePickerFWActionTime
            // 
            resources.ApplyResources(this.dateTimePickerFWActionTime, "dateTimePickerFWActionTime");
            this.dateTimePickerFWActionTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFWActionTime.Name = "dateTimePickerFWActionTime";
            // 
            // checkBoxFWActionImmediately
            // 
            resources.ApplyResources(this.checkBoxFWActionImmediately, "checkBoxFWActionImmediately");
            this.checkBoxFWActionImmediately.Name = "checkBoxFWActionImmediately";
            this.checkBoxFWActionImmediately.UseVisualStyleBackColor = true;
            // 
            // checkedListBoxFW_action
            // 
            this.checkedListBoxFW_action.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.checkedListBoxFW_action.CheckOnClick = true;
            this.checkedListBoxFW_action.FormattingEnabled = true;
            this.checkedListBoxFW_action.Items.AddRange(new object[] {
            resources.GetString("checkedListBoxFW_action.Items"),
            resources.GetString("checkedListBoxFW_action.Items1"),
            resources.GetString("checkedListBoxFW_action.Items2")});
            resources.ApplyResources(this.checkedListBoxFW_action, "checkedListBoxFW_action");
            this.checkedListBoxFW_action.Name = "checkedListBoxFW_action";
            this.checkedListBoxFW_action.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxFW_ItemCheck);
            this.checkedListBoxFW_action.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxFW_action_SelectedIndexChanged);
            this.checkedListBoxFW_action.SelectedValueChanged += new System.EventHandler(this.checkedListBoxFW_SelectedValueChanged);
            // 
            // labelFW_action
            // 
            resources.ApplyResources(this.labelFW_action, "labelFW_action");
            this.labelFW_action.Name = "labelFW_action";
            // 
            // labelFWActionTime
            // 
            resources.ApplyResources(this.labelFWActionTime, "labelFWActionTime");
            this.labelFWActionTime.Name = "labelFWActionTime";
            // 
            // progressBarBroadcastStatusLayer7
            // 
            resources.ApplyResources(this.progressBarBroadcastStatusLayer7, "progressBarBroadcastStatusLayer7");
            this.progressBarBroadcastStatusLayer7.Maximum = 1000;
            this.progressBarBroadcastStatusLayer7.Name = "progressBarBroadcastStatusLayer7";
            // 
            // progressBarBroadcastStatusLayer6
            // 
            resources.ApplyResources(this.progressBarBroadcastStatusLayer6, "progressBarBroadcastStatusLayer6");
            this.progressBarBroadcastStatusLayer6.Maximum = 1000;
            this.progressBarBroadcastStatusLayer6.Name = "progressBarBroadcastStatusLayer6";
            // 
            // progressBarBroadcastStatusLayer5
            // 
            resources.ApplyResources(this.progressBarBroadcastStatusLayer5, "progressBarBroadcastStatusLayer5");
            this.progressBarBroadcastStatusLayer5.Maximum = 1000;
            this.progressBarBroadcastStatusLayer5.Name = "progressBarBroadcastStatusLayer5";
            // 
            // progressBarBroadcastStatusLayer4
            // 
            resources.ApplyResources(this.progressBarBroadcastStatusLayer4, "progressBarBroadcastStatusLayer4");
            this.progressBarBroadcastStatusLayer4.Maximum = 1000;
            this.progressBarBroadcastStatusLayer4.Name = "progressBarBroadcastStatusLayer4";
            // 
            // progressBarBroadcastStatusLayer3
            // 
            resources.ApplyResources(this.progressBarBroadcastStatusLayer3, "progressBarBroadcastStatusLayer3");
            this.progressBarBroadcastStatusLayer3.Maximum = 1000;
            this.progressBarBroadcastStatusLayer3.Name = "progressBarBroadcastStatusLayer3";
            // 
            // progressBarBroadcastStatusLayer1
            // 
            resources.ApplyResources(this.progressBarBroadcastStatusLayer1, "progressBarBroadcastStatusLayer1");
            this.progressBarBroadcastStatusLayer1.Maximum = 1000;
            this.progressBarBroadcastStatusLayer1.Name = "progressBarBroadcastStatusLayer1";
            // 
            // progressBarBroadcastStatusLayer2
            // 
            resources.ApplyResources(this.progressBarBroadcastStatusLayer2, "progressBarBroadcastStatusLayer2");
            this.progressBarBroadcastStatusLayer2.Maximum = 1000;
            this.progressBarBroadcastStatusLayer2.Name = "progressBarBroadcastStatusLayer2";
            // 
            // progressBarBroadcastStatusSum
            // 
            resources.ApplyResources(this.progressBarBroadcastStatusSum, "progressBarBroadcastStatusSum");
            this.progressBarBroadcastStatusSum.Maximum = 1000;
            this.progressBarBroadcastStatusSum.Name = "progressBarBroadcastStatusSum";
            // 
            // UC_FW_Dist_Activatation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBoxBroadcastStatus);
            this.Controls.Add(this.groupBoxDutyCycle);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBoxFWActivation);
            this.Name = "UC_FW_Dist_Activatation";
            this.groupBoxBroadcastStatus.ResumeLayout(false);
            this.groupBoxBroadcastStatus.PerformLayout();
            this.groupBoxDutyCycle.ResumeLayout(false);
            this.groupBoxDutyCycle.PerformLayout();
            this.groupBoxFWActivation.ResumeLayout(false);
            this.groupBoxFWActivation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBoxFWActivation;
        private System.Windows.Forms.CheckedListBox checkedListBoxFW_action;
        private System.Windows.Forms.Label labelFW_action;
        private System.Windows.Forms.Label labelFWActionTime;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.CheckBox checkBoxFWActionImmediately;
        private System.Windows.Forms.DateTimePicker dateTimePickerFWActionTime;
        private System.Windows.Forms.GroupBox groupBoxDutyCycle;
        private System.Windows.Forms.Button buttonDutyCycle;
        private System.Windows.Forms.ComboBox comboBoxDutyCycle;
        private System.Windows.Forms.Label labelDutyCycle;
        private System.Windows.Forms.Label labelDutyCycleAttention;
        private System.Windows.Forms.GroupBox groupBoxBroadcastStatus;
        private System.Windows.Forms.Label labelBroadcastStatusSum;
        private System.Windows.Forms.Label labelBroadcastStatusLayer7;
        private System.Windows.Forms.Label labelBroadcastStatusLayer6;
        private System.Windows.Forms.Label labelBroadcastStatusLayer5;
        private System.Windows.Forms.Label labelBroadcastStatusLayer4;
        private System.Windows.Forms.Label labelBroadcastStatusLayer3;
        private System.Windows.Forms.Label labelBroadcastStatusLayer1;
        private System.Windows.Forms.Label labelBroadcastStatusLayer2;
        private System.Windows.Forms.Label labelFwDistributionStop;
        /// <summary>
        /// Bars fed by the broadcast status reply; the sum bar and the layer bars are matched to
        /// the reply by obis number in onWizardToUCtrlPage.
        /// </summary>
        private ProcessBarExtended2 progressBarBroadcastStatusSum;
        private ProcessBarExtended2 progressBarBroadcastStatusLayer1;
        private ProcessBarExtended2 progressBarBroadcastStatusLayer7;
        private ProcessBarExtended2 progressBarBroadcastStatusLayer6;
        private ProcessBarExtended2 progressBarBroadcastStatusLayer5;
        private ProcessBarExtended2 progressBarBroadcastStatusLayer4;
        private ProcessBarExtended2 progressBarBroadcastStatusLayer3;
        private ProcessBarExtended2 progressBarBroadcastStatusLayer2;

        #endregion Designer
    }
}
