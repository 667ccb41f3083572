/*
 * Reads a device list with firmware names from the connected device, shows it in a read-only grid,
 * and sends activation, delete and disconnect commands back. Reading runs DEVICE_read, then
 * SendRequest, then onWizardToUCtrlPage, which parses the reply with ParserObj, fills AllDevices
 * and rebuilds the grid. Writing starts from button1 through doAction and getWriteReqMj, or from
 * the context menu through getWriteReqMj_Commandos; both replies come back to the same handler
 * with State set to WRITING. Each request first replaces the parser's search list and stores its
 * TIDs in RequestTID_ref, so a reply is parsed against the request sent last. The grid can also be
 * searched, copied to the clipboard, exported as CSV, and saved to or loaded from XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;
using System.IO;
using System.Text;
using System.Linq;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    public partial class UC_DC_PLCFwList : UCtrlPage
    {
        //Class Members: 
        //****************************************************
        //References to other objects/classes. All URLs, pointerin this area.
        //No other public area is allowed.
        private MUC_Device MUC_ref;
        /// <summary>
        /// One parser is shared by every request on this page. Its search list is swapped before
        /// each send: the read list in the constructor and setSearchList, the write list in
        /// setWriteSearchList, and the command list in setWriteSearchList_Commandos. A reply is
        /// therefore parsed with whichever list was set last.
        /// </summary>
        private ResponseParser ParserObj;
        /// <summary>
        /// Holds the TIDs of the most recent request. SendRequest, getWriteReqMj and
        /// getWriteReqMj_Commandos each overwrite it, and onWizardToUCtrlPage passes it to
        /// ParseWithSearchList.
        /// </summary>
        private TID_List RequestTID_ref;

        //****************************************************
        private eResponseState State;

        //Delegates of the class
        public delegate void OnReadComplete_Delegate(int step);
        /// <summary>
        /// Raised with step 1 only after a read reply parsed successfully and the grid was rebuilt.
        /// LoadData fills the grid without raising it.
        /// </summary>
        public event OnReadComplete_Delegate OnReadComplete;
        public delegate void OnWriteComplete_Delegate();
        /// <summary>
        /// Raised at the end of a successfully parsed write reply, after input has been enabled
        /// again.
        /// </summary>
        public event OnWriteComplete_Delegate OnWriteComplete;
        private bool isAutoremote;
        private string path = String.Empty;
        /// <summary>
        /// One dialog is kept for the control's lifetime. Its FileOk handler writes the file, so
        /// the CSV menu handler only has to show it.
        /// </summary>
        private SaveFileDialog saveDialog = new SaveFileDialog();

        /// <summary>
        /// These three lists are fields because getWriteReqMj fills them and setWriteSearchList
        /// then reads the same instances to build the parser's write search list.
        /// </summary>
        List<ObisObj> ActRootObjList;
        List<ObisObj> DeactRootObjList;
        List<ObisObj> DelRootObjList;
        /// <summary>
        /// Filled by getWriteReqMj_Commandos and read by setWriteSearchList_Commandos, in that
        /// order, for the disconnect command.
        /// </summary>
        List<ObisObj> DisconnectPLCDevsRootObjList;

        /// <summary>
        /// Devices keyed by ServerId. DEVICE_read and LoadData clear it. SuggestForm_ItemSelected
        /// checks membership in it before jumping to a device's row.
        /// </summary>
        CommonData.DeviceList AllDevices;

        /// <summary>
        /// Created lazily in Show. Close disposes a modeless form, so the IsDisposed checks make
        /// the next Show build a new one.
        /// </summary>
        private SearchableControls.SuggestForm suggestForm;

        //Class Members: (all private, only exeption are for global temporary flags) 
        //****************************************************
        private int SelectedRow;
        /// <summary>
        /// SelectedRow and SelectedColumn hold the cell of the last right-click in
        /// dataGridView1_CellMouseClick. wertClipboardToolStripMenuItem_Click copies that cell.
        /// </summary>
        private int SelectedColumn;
        /// <summary>
        /// Rows in this list are removed from the grid when CheckWriteResponse reports that every
        /// command was confirmed.
        /// </summary>
        private List<DataGridViewRow> rowsToRemove = new List<DataGridViewRow>();
        /// <summary>
        /// getWriteReqMj_Commandos sets this to true and getWriteReqMj sets it to false. After a
        /// write reply, resetChangedTags runs only when it is false, so a disconnect command leaves
        /// the changed flags untouched.
        /// </summary>
        private bool commandWritePending;
        /// <summary>
        /// These messages are filled by switchToLanguage for DE or EN. Until one of those IDs is
        /// applied they stay empty.
        /// </summary>
        private string messageBox_Title = String.Empty;
        private string messageBox_Info = String.Empty;

        private string messageBoxDisconnectPLC_Title = String.Empty;
        private string messageBoxDisconnectPLC_Info = String.Empty;

        /// <summary>
        /// When true, button1 is hidden in the constructor, and WriteButtonEnableVisible never
        /// shows or enables it afterwards.
        /// </summary>
        private bool disableApply;

        /// <summary>
        /// Static, so it is shared by every instance. The last SetQueryStatus or LoadData on any
        /// page decides what ExportXml writes.
        /// </summary>
        public static eQueryStatus QueryStatus;

        /// <summary>
        /// The order of steps matters. InitializeComponent must run before the controls are used,
        /// the parser gets the read search list before any reply can arrive, and the language
        /// strings are applied last.
        /// </summary>
        public UC_DC_PLCFwList(string pageID, MUC_Device muc, bool disableApply)
            : base(pageID)
        {
            MUC_ref = muc;
            this.disableApply = disableApply;
            InitializeComponent();
            topLevelControls = new List<Control>();
            // The context menu is not in this.Controls. Listing it here lets
            // CommonResources.refreshComponentLanguages in switchToLanguage reach its items.
            topLevelControls.Add(contextMenuStrip1);
            AllDevices = new CommonData.DeviceList();

            ParserObj = new ResponseParser();
            SearchList SL = ParserObj.BuildReadDc_PLCFwListSearchList();
            ParserObj.SetSearchList(SL);

            // Saving happens in this handler, so a cancelled dialog writes nothing.
            saveDialog.FileOk += new System.ComponentModel.CancelEventHandler(saveDialog_FileOk);

            base.OnUCtrlLoaded();
            base.setPosHorizontalCenter(this, label1);
            base.registerApplyContol(button1);
            // The status label shows "- - - -" until a reply or LoadData reports a query status.
            SetQueryStatus(eQueryStatus.none);

            if (disableApply)
            {
                // Hiding the button here is not enough on its own. WriteButtonEnableVisible also
                // checks disableApply, so later calls to it keep the button hidden.
                button1.Visible = false;
            }

            OnChangeBehavior();

            switchToLanguage(CurrentLanguageID);
        }

        public override void OnChangeBehavior()
        {
            // REMOTE and INDIVIDUAL are matched, but neither changes anything on this page. Any
            // other value also falls through without effect.
            switch (behavior)
            {
                case eBehavior.REMOTE:
                    break;
                case eBehavior.INDIVIDUAL:
                    break;
            }
        }

        //Class Methods:
        //****************************************************
        public void DEVICE_read()
        {
            // Clearing first means the reply rebuilds the list from nothing. A device that is
            // missing from the new reply no longer appears in the grid.
            AllDevices.Clear();
            TID_List RequestTIDs;
            RequestGenerator Req = new RequestGenerator();
            // The generator returns both the request document and its TIDs. The TIDs travel with
            // the job and are later used to parse the reply.
            XmlDocument doc = Req.Build_ReadDc_PLCFwList_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
            SendRequest(doc, RequestTIDs);
        }

        public void setSearchList()
        {
            SearchList SL = ParserObj.BuildReadDc_PLCFwListSearchList();
            ParserObj.SetSearchList(SL);
            State = eResponseState.READING;
        }

        //****************************************************
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
        {
            this.RequestTID_ref = RequestTIDs;

            // Restores the read search list and sets State to READING, so a search list left by an
            // earlier write does not apply to this reply.
            setSearchList();

            Msg Msg = new Msg(eCommandID.SENDER);
            Msg.userCtrlPage = this;
            // The "R" suffix in the job ID separates this read job from the "W" and "Wcmd" write
            // jobs sent by this page.
            DeviceJob DJ = new DeviceJob(pageID + "R", "R", this);
            DJ.RootMsgReference = Msg;

            MsgJob MJ = BuildReqMj(doc, RequestTIDs);
            //**************
            MJ.expectedRspVariant = CommonResources.eExpectedRspVariant.EXACTLY_COUNT;
            MJ.expectedRspCount = 15;
            //**************
            DJ.addMsgJob(MJ);

            Msg.deviceJob = DJ;

            // Input stays disabled until the reply is handled or onTimeoutOccored runs. Status
            // PROCESSING also makes refresh refuse to start another read meanwhile.
            this.InputEnable(false);
            State = eResponseState.READING;
            Status = eState.PROCESSING;
            // Sending is asynchronous. The answer comes back later through onWizardToUCtrlPage
            // with the same Msg and its DeviceJob.
            this.onUCtrlPageToWizard(Msg);
        }

        private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs)
            {
                XSmlReqDoc = doc,
                expectedRspVariant = CommonResources.eExpectedRspVariant.EXACTLY_COUNT,
                expectedRspCount = 15
            };
        }

        //****************************************************
        public override void onWizardToUCtrlPage(Msg msg)
        {
            try
            {
                // Both reads and writes reply with DATA_RESPONSE. The State field, not the
                // message, decides which branch handles a job.
                switch (msg.CommandID)
                {
                    case eCommandID.DATA_RESPONSE:
                        DeviceJob DJ = (DeviceJob)msg.deviceJob;
                        // Resetting the cursor makes getNextHandledMsgJob start from the first
                        // handled job of this DeviceJob.
                        DJ.resetSeeking_NextHandledIMsgJob();
                        int RspCount = 0;
                        MsgJob MJ;
                        while ((MJ = DJ.getNextHandledMsgJob()) != null)
                        {
                            RspCount++;
                            switch (State)
                            {
                                case eResponseState.READING:
                                    Wizard.PrettyPrintXML(MJ.XSmlResDoc, System.Text.Encoding.Unicode);
                                    bool parseResult = false;
                                    // The third argument is passed only for reads. A false result
                                    // skips the whole branch, so the grid and AllDevices keep
                                    // their earlier contents.
                                    parseResult = ParserObj.ParseWithSearchList(MJ.XSmlResDoc, RequestTID_ref, true);
                                    if (parseResult)
                                    {
                                        Status = eState.IDLE;
                                        CheckReadResponse(ParserObj);
                                        // If this root is missing or not a list, no devices are
                                        // added. The grid is still cleared and rebuilt below from
                                        // AllDevices, which DEVICE_read emptied, so it ends up
                                        // empty.
                                        ObisObj root = ParserObj.result.TryGetObisObj("DeviceFirmwareList_Root");
                                        if (root != null && root.value != null && root.value is ObisList)
                                        {
                                            foreach (ObisObj i in ((ObisList)root.value).ElementList.Values)
                                            {
                                                //Status Query
                                                switch (i.path.obisNr)
                                                {
                                                    case ("0x818F81015401"): // Status Query
                                                        // bool.Parse accepts only "true" or "false",
                                                        // ignoring case and surrounding white space. Any
                                                        // other text throws instead of setting a status.
                                                        bool Value = bool.Parse(i.value.ToString());
                                                        SetQueryStatus(Value == true ? eQueryStatus.active : eQueryStatus.inactive);
                                                        break;

                                                    default:
                                                        // Every other child of the root is expected to be a
                                                        // list of device lists. Children that are not lists
                                                        // are ignored.
                                                        ObisList oblList = i.value as ObisList;
                                                        if (oblList != null)
                                                        {
                                                            foreach (ObisObj j in oblList.ElementList.Values)
                                                            {//PLC Geräte
                                                                ObisList oblList2 = j.value as ObisList;
                                                                if (oblList2 != null)
                                                                {
                                                                    // One DevicePLC is built from each inner list. Obis
                                                                    // numbers without a case here are ignored, so fields
                                                                    // that the reply lacks keep the DevicePLC defaults.
                                                                    DevicePLC currDev = new DevicePLC();
                                                                    foreach (ObisObj k in oblList2.ElementList.Values)
                                                                    {
                                                                        switch (k.path.obisNr)
                                                                        {
                                                                            case ("0x8181C78204FF")://Serveradresse
                                                                                currDev.ServerId = k.value.ToString();
                                                                                break;
                                                                            case ("0x818F81015402"):
                                                                                // Converter.HexStr2OctetStr converts the hex text of
                                                                                // each firmware and kernel name before it is stored.
                                                                                currDev.FWName_Current = Converter.HexStr2OctetStr(k.value.ToString());
                                                                                break;
                                                                            case ("0x818F81015404"):
                                                                                currDev.FWName_Last = Converter.HexStr2OctetStr(k.value.ToString());
                                                                                break;
                                                                            case ("0x818F81015405"):
                                                                                currDev.FWName_NextToLast = Converter.HexStr2OctetStr(k.value.ToString());
                                                                                break;
                                                                            case ("0x818F81015403"):
                                                                                currDev.FWName_Production = Converter.HexStr2OctetStr(k.value.ToString());
                                                                                break;
                                                                            case ("0x818F81015406"):
                                                                                currDev.KernelName = Converter.HexStr2OctetStr(k.value.ToString());
                                                                                break;
                                                                            case ("0x818F81015407"):
                                                                                // The value must parse as a UInt32. Negative or
                                                                                // non-numeric text throws before
                                                                                // Converter.UintUTCToDateTime is called.
                                                                                currDev.Timestamp = Converter.UintUTCToDateTime(UInt32.Parse(k.value.ToString()));
                                                                                break;
                                                                        }
                                                                    }
                                                                    currDev.visible = true;
                                                                    // When two entries share a ServerId, the first one
                                                                    // is kept and later ones are dropped. This keeps
                                                                    // AllDevices keys unique, which the ToDictionary
                                                                    // call below relies on.
                                                                    if (!AllDevices.ContainsKey(currDev.ServerId))
                                                                    {
                                                                        AllDevices.Add(currDev.ServerId, currDev);
                                                                    }
                                                                }
                                                            }//PLC

                                                        }
                                                        break;
                                                }
                                            }
                                        }  //if

                                        dataGridView1.Rows.Clear();
                                        //orderly insert to grid
                                        var Values = AllDevices.Values.OrderBy(entry => entry.ServerId);
                                        // Turn it in to a Dictionary before using
                                        var SortedValues = (Values.OrderByDescending(entry => entry.compareValue)).ToDictionary(pair => pair.ServerId, pair => pair);
                                        // Insert devices to grid
                                        int i1 = 1;
                                        // The devices are first ordered by ServerId, then by
                                        // compareValue in descending order. Because LINQ ordering
                                        // is stable, devices with equal compareValue keep
                                        // ascending ServerId order. For example, values 5 for "B"
                                        // and "A" and 9 for "C" give C, A, B.
                                        foreach (DevicePLC currDev in SortedValues.Values)
                                        {
                                            // Cell order must match Column1 to Column8 from the
                                            // designer. Column 0 is a running number starting at
                                            // 1, and column 1 holds the ServerId, which Show
                                            // searches.
                                            int rowindex = dataGridView1.Rows.Add(new object[] { i1.ToString(),
                                                                                                 currDev.ServerId,
                                                                                                 currDev.FWName_Current,
                                                                                                 currDev.FWName_Last,
                                                                                                 currDev.FWName_NextToLast,
                                                                                                 currDev.FWName_Production,
                                                                                                 currDev.KernelName,
                                                                                                 (currDev.Timestamp!=null) ? currDev.Timestamp.ToString():""});

                                            dataGridView1.Rows[rowindex].Visible = true;

                                            // Each RowInfo starts unchanged with both targets
                                            // false. MUC_activeState is copied from the device so
                                            // that getWriteReqMj can later compare it with
                                            // Target_activeState.
                                            RowInfo rowInfo = new RowInfo();
                                            rowInfo.device = currDev;
                                            rowInfo.changed = false;
                                            rowInfo.Target_activeState = false;
                                            rowInfo.Target_deleteState = false;
                                            rowInfo.MUC_activeState = currDev.active;
                                            rowInfo.OriginalServerId = currDev.ServerId;
                                            rowInfo.row1 = dataGridView1.Rows[rowindex];
                                            // The row and the device point at each other through
                                            // Tag and RowInfo. SuggestForm_ItemSelected follows
                                            // device.RowInfo to find the grid row.
                                            dataGridView1.Rows[rowindex].Tag = rowInfo;
                                            currDev.RowInfo = rowInfo;
                                            i1++;
                                        }

                                        InputEnable(true);
                                        if (OnReadComplete != null)
                                        {
                                            OnReadComplete(1);
                                        }
                                    }
                                    break;
                                case eResponseState.WRITING:
                                    Wizard.PrettyPrintXML(MJ.XSmlResDoc, System.Text.Encoding.Unicode);
                                    bool parsingResult = false;
                                    // Write replies are parsed with the search list that was set
                                    // when the write request was built, using the TIDs stored at
                                    // that time.
                                    parsingResult = ParserObj.ParseWithSearchList(MJ.XSmlResDoc, RequestTID_ref);
                                    if (parsingResult)
                                    {
                                        Status = eState.IDLE;
                                        bool allwritten = CheckWriteResponse(ParserObj);
                                        if (allwritten)
                                        {
                                            foreach (DataGridViewRow row in rowsToRemove)
                                            {
                                                dataGridView1.Rows.Remove(row);
                                            }
                                        }
                                        else
                                        {
                                            // The prompt appears only when the grid has rows. With
                                            // an empty grid, an unconfirmed write closes silently.
                                            if (dataGridView1.Rows.Count > 0)
                                            {
                                                // Calling this refreshes messageBox_Info and
                                                // messageBox_Title for the current language before
                                                // they are shown.
                                                switchToLanguage(CurrentLanguageID);
                                                DialogResult res = MessageBox.Show(this.messageBox_Info, this.messageBox_Title, MessageBoxButtons.YesNo);
                                                if (res == DialogResult.Yes)
                                                {
                                                    // Status was set to IDLE a few lines above, so
                                                    // refresh passes its check and starts DEVICE_read,
                                                    // which sets State back to READING.
                                                    this.refresh();
                                                }
                                            }
                                        }
                                        // After a write, pending edits are cleared whether or not
                                        // every command was confirmed. A failed command is only
                                        // shown again through the optional refresh.
                                        if (!commandWritePending) resetChangedTags();
                                        InputEnable(true);
                                        if (OnWriteComplete != null)
                                        {
                                            OnWriteComplete();
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    // Status INACTIVE lets refresh start a new read later. Input is not re-enabled
                    // in this case.
                    case eCommandID.RESPONSE_LOST:
                        Status = eState.INACTIVE;
                        break;
                }
            }
            catch
            {
            }
        }

        //****************************************************
        public override void switchToLanguage(string lanId)
        {
            // Only DE and EN set the messages. Any other ID keeps the strings from the previous
            // call, which are empty if no earlier call matched.
            switch (lanId)
            {
                case "DE":
                    this.messageBox_Title = "Hinweis";
                    this.messageBox_Info = "Nicht alle Setzbefehle wurden positiv quittiert.\r\nWollen Sie die Ansicht aktualisieren?";
                    this.messageBoxDisconnectPLC_Title = "Sind Sie sich sicher?";
                    this.messageBoxDisconnectPLC_Info = "Wollen Sie den DC wirklich veranlassen die ausgewählten Geräte vom PLC-Netz zu trennen?\n";
                    break;
                case "EN":
                    this.messageBox_Title = "Attention";
                    this.messageBox_Info = "Not all commands have been confirmed.\r\nDo You want to update the window?";
                    this.messageBoxDisconnectPLC_Title = "Are you sure?";
                    this.messageBoxDisconnectPLC_Info = "Do you want to let the DC diconnect the devices from the PLC network?\n";
                    break;
            }
            // Passes topLevelControls so that the context menu, which sits outside this.Controls,
            // is translated as well.
            CommonResources.refreshComponentLanguages(this, topLevelControls, null);
        }

        //****************************************************
        private void button1_Click(object sender, EventArgs e)
        {
            // A manual click clears isAutoremote before the write is built.
            isAutoremote = false;
            doAction();
        }

        /// <summary>
        /// Builds a "W" job from the edits in the grid. The order is fixed: the request and its
        /// search list are built first, then the writing state is set, then the job is sent.
        /// </summary>
        private void doAction()
        {
            Msg Msg = new Msg(eCommandID.SENDER);
            Msg.userCtrlPage = this;
            DeviceJob DJ = new DeviceJob(pageID + "W", "W", this);
            DJ.RootMsgReference = Msg;
            // BREAK is set for both write jobs on this page. The read job in SendRequest leaves
            // this at its default.
            DJ.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.BREAK;

            MUCcontrol_DeviceHandler.MsgJob MJ = getWriteReqMj();
            if (MJ != null)
            {
                DJ.addMsgJob(MJ);

                Msg.deviceJob = DJ;

                setWritingState();
                this.onUCtrlPageToWizard(Msg);
            }
        }

        /// <summary>
        /// Disables input, sets State to WRITING and Status to PROCESSING. It must run before the
        /// job is sent, or the reply would be handled by the read branch.
        /// </summary>
        public void setWritingState()
        {
            InputEnable(false);
            State = eResponseState.WRITING;
            Status = eState.PROCESSING;
        }

        /// <summary>
        /// Unlike BuildReqMj, this sets no expected reply variant or count, so the job keeps the
        /// MsgJob defaults.
        /// </summary>
        private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs)
            {
                XSmlReqDoc = doc
            };
        }

        //****************************************************
        public MUCcontrol_DeviceHandler.MsgJob getWriteReqMj()
        {
            // Rebuilds all three command lists from scratch on each call, so edits sent earlier
            // are not sent again unless their rows are still marked changed.
            RequestGenerator Req = new RequestGenerator();

            ActRootObjList = new List<ObisObj>();
            DeactRootObjList = new List<ObisObj>();
            DelRootObjList = new List<ObisObj>();

            TID_List RequestTIDs;

            int actCnt = 0;
            int deactCnt = 0;
            int delCnt = 0;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                // A row marked for deletion goes only into the delete list, even if its active
                // state also changed. Rows with changed false produce no command.
                RowInfo rowInfo = (RowInfo)row.Tag;
                //Wert Änderung
                if (rowInfo.changed == true && rowInfo.Target_deleteState == true)
                {
                    //Löschen
                    ObisObj serverIdObj = new ObisObj();
                    SearchPath rsp = new SearchPath();
                    rsp.obisNr = "0x8181C78204FF";
                    // Each list has its own counter, incremented before use and formatted as two
                    // uppercase hex digits. The first deleted row gets 0x81811106FD01 and the
                    // twelfth gets 0x81811106FD0C. Counts above 255 produce three digits.
                    rsp.path1 = "0x81811106FD" + (++delCnt).ToString("X2");
                    rsp.path2 = "0x81811106FDFF";
                    serverIdObj.path = rsp;
                    serverIdObj.FriendlyName = serverIdObj.path.path2 + ";" + serverIdObj.path.path1 + ";" + serverIdObj.path.obisNr;
                    serverIdObj.type = "data";
                    serverIdObj.value = rowInfo.OriginalServerId;
                    serverIdObj.HasChildNodes = false;
                    serverIdObj.ValueIsValid = true;
                    DelRootObjList.Add(serverIdObj);
                }
                else
                    if (rowInfo.changed == true && (rowInfo.MUC_activeState != rowInfo.Target_activeState))
                    {
                        // An activation or deactivation is sent only when the target differs from
                        // the state read from the device. The target picks the list, and each list
                        // has its own counter.
                        if (rowInfo.Target_activeState == true)
                        {
                            //aktivieren
                            ObisObj serverIdObj = new ObisObj();
                            SearchPath rsp = new SearchPath();
                            rsp.obisNr = "0x8181C78204FF";
                            rsp.path1 = "0x81811106FB" + (++actCnt).ToString("X2");
                            rsp.path2 = "0x81811106FBFF";
                            serverIdObj.path = rsp;
                            serverIdObj.FriendlyName = serverIdObj.path.path2 + ";" + serverIdObj.path.path1 + ";" + serverIdObj.path.obisNr;
                            serverIdObj.type = "data";
                            serverIdObj.value = rowInfo.OriginalServerId;
                            serverIdObj.HasChildNodes = false;
                            serverIdObj.ValueIsValid = true;
                            ActRootObjList.Add(serverIdObj);
                        }
                        else
                        {
                            //deaktivieren
                            ObisObj serverIdObj = new ObisObj();
                            SearchPath rsp = new SearchPath();
                            rsp.obisNr = "0x8181C78204FF";
                            rsp.path1 = "0x81811106FC" + (++deactCnt).ToString("X2");
                            rsp.path2 = "0x81811106FCFF";
                            serverIdObj.path = rsp;
                            serverIdObj.FriendlyName = serverIdObj.path.path2 + ";" + serverIdObj.path.path1 + ";" + serverIdObj.path.obisNr;
                            serverIdObj.type = "data";
                            serverIdObj.value = rowInfo.OriginalServerId;
                            serverIdObj.HasChildNodes = false;
                            serverIdObj.ValueIsValid = true;

                            DeactRootObjList.Add(serverIdObj);
                        }
                    }
            }

            // Must follow the loop, because the search list is built from the same three lists
            // that were just filled.
            setWriteSearchList();
            {
                XmlDocument doc = Req.Build_WriteDeviceActivation_Request(DelRootObjList, ActRootObjList, DeactRootObjList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
                Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);
                // Marks this as an activation or delete write, so the reply handler resets the
                // changed flags.
                commandWritePending = false;
                RequestTID_ref = RequestTIDs;
                return BuildWriteReqMj(doc, this.RequestTID_ref);
            }
        }

        public void setWriteSearchList()
        {
            // The parser learns which entries to expect in the reply from the exact objects that
            // go into the request.
            SearchList SL = ParserObj.BuildDevListWriteSearchList(DelRootObjList, ActRootObjList, DeactRootObjList);
            ParserObj.SetSearchList(SL);
        }

        /// <summary>
        /// Builds one disconnect entry for each selected row. Each entry is a three-level tree: a
        /// root whose list holds a numbered node, whose list holds the ServerId object.
        /// </summary>
        public MUCcontrol_DeviceHandler.MsgJob getWriteReqMj_Commandos()
        {
            RequestGenerator Req = new RequestGenerator();

            DisconnectPLCDevsRootObjList = new List<ObisObj>();

            TID_List RequestTIDs;
            int DisconnectCnt = 0;
            if (dataGridView1.SelectedRows != null)
            {
                foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                {
                    RowInfo rowInfo = (RowInfo)row.Tag;
                    ObisObj rootObj = new ObisObj();
                    SearchPath rootPath = new SearchPath();  //PLC Divice Disconnect

                    ObisObj serverIdObj = new ObisObj();
                    ObisList serverIdObjList = new ObisList();
                    ObisObj irootObj = new ObisObj();
                    SearchPath irootPath = new SearchPath();

                    rootPath.obisNr = "0x81811107FDFF";
                    rootObj.path = rootPath;
                    rootObj.type = "data";
                    rootObj.value = serverIdObjList;
                    rootObj.HasChildNodes = true;
                    rootObj.ValueIsValid = true;

                    ObisList f2List = new ObisList();

                    irootPath = new SearchPath();  //PLC Divice Disconnect
                    // The counter runs across all selected rows. The first row's node gets the
                    // suffix 01 and the second gets 02, formatted like the counters in
                    // getWriteReqMj.
                    irootPath.obisNr = "0x81811107FD" + (++DisconnectCnt).ToString("X2");
                    irootObj.path = irootPath;
                    irootObj.FriendlyName = irootObj.path.path2 + ";" + irootObj.path.path1 + ";" + irootObj.path.obisNr;
                    irootObj.type = "data";
                    irootObj.value = f2List;
                    irootObj.HasChildNodes = true;
                    irootObj.ValueIsValid = true;

                    serverIdObjList.ElementList.Add(irootObj.FriendlyName, irootObj);

                    serverIdObj.path = new SearchPath();
                    serverIdObj.path.obisNr = "0x8181C78204FF";
                    serverIdObj.FriendlyName = serverIdObj.path.path2 + ";" + serverIdObj.path.path1 + ";" + serverIdObj.path.obisNr;
                    serverIdObj.type = "data";
                    serverIdObj.value = rowInfo.OriginalServerId;
                    serverIdObj.HasChildNodes = false;
                    serverIdObj.ValueIsValid = true;

                    // The root's FriendlyName joins the obis numbers of all three levels with ";",
                    // so each root carries the path down to its ServerId.
                    rootObj.FriendlyName = rootObj.path.obisNr + ";" + irootObj.path.obisNr + ";" + serverIdObj.path.obisNr;

                    f2List.ElementList.Add(serverIdObj.FriendlyName, serverIdObj);

                    DisconnectPLCDevsRootObjList.Add(rootObj);
                }

                setWriteSearchList_Commandos();
                {
                    XmlDocument doc = Req.Build_WriteDeviceDisconnectPLCNetwork_Request(DisconnectPLCDevsRootObjList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
                    Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);
                    // Marks the pending write as a command, so the reply handler skips
                    // resetChangedTags.
                    commandWritePending = true;
                    RequestTID_ref = RequestTIDs;
                    return BuildWriteReqMj(doc, this.RequestTID_ref);
                }
            }

            // Reached only when SelectedRows is null. The menu handler then sends nothing.
            return null;

        }

        public void SetQueryStatus(eQueryStatus status)
        {
            // Writes the static field first, so ExportXml sees the new value even if the label
            // text is not updated.
            QueryStatus = status;
            switch (QueryStatus)
            {
                case(eQueryStatus.none):
                    label_Status.Text = "- - - -";
                    break;
                case (eQueryStatus.active):                    
                    // The label text is chosen from the language at the time of the call. Unknown
                    // language IDs fall back to the English text.
                    switch (UCtrlPage.CurrentLanguageID)
                    {
                        case ("EN") : label_Status.Text = "active"; break;
                        case ("DE") : label_Status.Text = "aktiv"; break;                                                
                        default: label_Status.Text = "active"; break;
                    }
                    break;
                case (eQueryStatus.inactive):
                    switch (UCtrlPage.CurrentLanguageID)
                    {
                        case ("EN"): label_Status.Text = "inactive"; break;
                        case ("DE"): label_Status.Text = "inaktiv"; break;
                        default: label_Status.Text = "inactive"; break;
                    }
                    break;
                default:
                    break;
            }
        }

        public void setWriteSearchList_Commandos()
        {
            // Builds the parser's search list from the same root objects that
            // getWriteReqMj_Commandos put into the disconnect request.
            SearchList SL = ParserObj.BuildDevDisconnectPLCNetworkWriteSearchList(DisconnectPLCDevsRootObjList);
            ParserObj.SetSearchList(SL);
        }

        public void resetChangedTags()
        {
            // Casts every Tag to RowInfo. Both grid-filling paths set a RowInfo on each row they
            // add.
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                RowInfo rowInfo = (RowInfo)row.Tag;
                rowInfo.changed = false;
            }
        }

        public override void refresh()
        {
            // A read starts only when no request is in progress. IDLE, TIMEOUT and INACTIVE are
            // the states set after a parsed reply, a timeout or a lost response.
            if (Status == eState.IDLE || Status == eState.TIMEOUT || Status == eState.INACTIVE)
            {
                this.isAutoremote = false;
                StatusTag.StatusTagChange(this);
                DEVICE_read();
            }
        }

        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            // Records the requested values in lastWriteVisible and lastWriteEnabled before
            // applying them.
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;
            // The button becomes visible only when the base class allows it, the caller asks for
            // it, and disableApply is false. Every other combination hides it. Enabled follows the
            // same rule below.
            if (IsWriteVisibleAllowed() && visible == true)
            {
                if (!disableApply)
                {
                    button1.Visible = visible;
                }
            }
            else
            {
                button1.Visible = false;
            }
            if (IsWriteEnabledAllowed() && enabled == true)
            {
                if (!disableApply)
                {
                    button1.Enabled = enabled;
                }
            }
            else
            {
                button1.Enabled = false;
            }
        }

        public string getSelectedServerId()
        {
            // Returns an empty string when the grid has no rows. Otherwise it reads the first
            // selected row's OriginalServerId.
            if (dataGridView1.Rows.Count > 0)
            {
                DataGridViewRow row = dataGridView1.Rows[dataGridView1.SelectedRows[0].Index];
                return ((RowInfo)row.Tag).OriginalServerId;
            }
            return "";
        }


        private void clipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The clipboard text is tab separated. Each header and each cell is followed by a
            // comma and a tab, each line ends in CRLF, and cell values are wrapped in single
            // quotes. Two headers A and B give "A,\tB,\t" followed by CRLF.
            StringBuilder sb = new StringBuilder();
            try
            {
                foreach (DataGridViewColumn dc in dataGridView1.Columns)
                {
                    sb.Append(dc.HeaderCell.Value.ToString());
                    sb.Append(',');
                    sb.Append("\t");
                }
                sb.Append('\r');
                sb.Append('\n');

                List<DataGridViewRow> rows = new List<DataGridViewRow>(dataGridView1.Rows.Count);
                // Selected rows are used only when more than one row is selected. With zero or one
                // selected row, every row is copied, which matches the "all rows" menu text.
                if (dataGridView1.SelectedRows != null && dataGridView1.SelectedRows.Count > 1)
                {
                    foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                    {
                        rows.Add(row);
                    }
                }
                else
                {
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        rows.Add(row);
                    }
                }
                foreach (DataGridViewRow dr in rows)
                {
                    foreach (DataGridViewCell dc in dr.Cells)
                    {
                        sb.Append("'");
                        // A null cell becomes an empty pair of quotes, so every line has the same
                        // number of fields.
                        if (dc.Value != null)
                        {
                            sb.Append(dc.Value.ToString());
                        }
                        sb.Append("'");
                        sb.Append(',');
                        sb.Append("\t");
                    }
                    sb.Append('\r');
                    sb.Append('\n');
                }
            }
            catch { }

            try
            {
                // If building the text threw, the part built so far is still copied. Failures of
                // SetText itself show a message in the current language.
                Clipboard.SetText(sb.ToString());
            }
            catch
            {
                switch (UCtrlPage.CurrentLanguageID)
                {
                    case ("EN"):
                        MessageBox.Show("Clipboard can not be deleted. This usually occurs when the Clipboard is being used by another process.", "Clipboard", MessageBoxButtons.OK);
                        break;
                    case ("DE"):
                        MessageBox.Show("Die Zwischenablage konnte nicht gelöscht werden. Dies tritt i. d. R. auf, wenn die Zwischenablage von einem anderen Prozess verwendet wird.", "Clipboard", MessageBoxButtons.OK);
                        break;
                    default:
                        MessageBox.Show("Clipboard can not be deleted. This usually occurs when the Clipboard is being used by another process.", "Clipboard", MessageBoxButtons.OK);
                        break;
                }
            }
        }

        private void SaveToFile(string fullFilename)
        {
            // Uses the same layout and row choice as the clipboard copy, but separates fields with
            // ';' and adds no tab.
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewColumn dc in dataGridView1.Columns)
            {
                sb.Append(dc.HeaderCell.Value.ToString());
                sb.Append(';');
            }
            sb.Append('\r');
            sb.Append('\n');

            List<DataGridViewRow> rows = new List<DataGridViewRow>(dataGridView1.Rows.Count);
            if (dataGridView1.SelectedRows != null && dataGridView1.SelectedRows.Count > 1)
            {
                foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                {
                    rows.Add(row);
                }
            }
            else
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    rows.Add(row);
                }
            }
            foreach (DataGridViewRow dr in rows)
            {
                {
                    foreach (DataGridViewCell dc in dr.Cells)
                    {
                        sb.Append("'");
                        if (dc.Value != null)
                        {
                            sb.Append(dc.Value.ToString());
                        }
                        sb.Append("'");
                        sb.Append(';');
                    }
                }
                sb.Append('\r');
                sb.Append('\n');
            }

            {
                // FileMode.Create replaces an existing file of the same name.
                FileStream fs = new FileStream(fullFilename, FileMode.Create);
                {
                    // The text is converted to bytes with Encoding.Default, the system's default
                    // code page, through CommonData.Converter.
                    byte[] array = CommonData.Converter.StringToByteArray(sb.ToString(), Encoding.Default);
                    fs.Write(array, 0, array.Length);
                    fs.Close();
                }
            }
        }

        private void cSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Gives two filter entries: "*.csv", which matches CSV files, and "*.*", which matches
            // all files.
            saveDialog.Filter = "*." + "csv" + "|*." + "csv" + "|" + "*." + "*" + "|" + "*." + "*";
            // The dialog result is not checked here. The file is written in saveDialog_FileOk.
            saveDialog.ShowDialog();
        }
        private void saveDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SaveToFile(saveDialog.FileName);
        }

        private void wertClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the cell recorded at the last right-click. An empty string copies nothing.
                // A null value throws and is caught by the outer catch, so nothing is copied
                // either.
                string copyString = dataGridView1.Rows[SelectedRow].Cells[SelectedColumn].Value.ToString();
                if (copyString != null && copyString != "")
                {
                    try
                    {
                        Clipboard.SetText(copyString);
                    }
                    catch
                    {
                        switch (UCtrlPage.CurrentLanguageID)
                        {
                            case ("EN"):
                                MessageBox.Show("Clipboard can not be deleted. This usually occurs when the Clipboard is being used by another process.", "Clipboard", MessageBoxButtons.OK);
                                break;
                            case ("DE"):
                                MessageBox.Show("Die Zwischenablage konnte nicht gelöscht werden. Dies tritt i. d. R. auf, wenn die Zwischenablage von einem anderen Prozess verwendet wird.", "Clipboard", MessageBoxButtons.OK);
                                break;
                            default:
                                MessageBox.Show("Clipboard can not be deleted. This usually occurs when the Clipboard is being used by another process.", "Clipboard", MessageBoxButtons.OK);
                                break;
                        }
                    }
                }
            }
            catch { }
        }

        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Right-clicks on headers have an index of -1 and are ignored, so no context menu
                // appears there.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    SelectedRow = e.RowIndex;
                    SelectedColumn = e.ColumnIndex;
                    // Right-clicking a row outside the current selection selects that row alone.
                    // Right-clicking a row inside a multi-row selection keeps the selection, so
                    // the menu then acts on all of those rows.
                    if (!dataGridView1.Rows[e.RowIndex].Selected)
                    {
                        dataGridView1.ClearSelection();
                    }
                    dataGridView1.Rows[e.RowIndex].Selected = true;
                    contextMenuStrip1.Show(Cursor.Position);
                } //if
            } //if
        }

        private void gerätVomPLCNetzTrennenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing is sent unless the user confirms with OK.
            DialogResult res = MessageBox.Show(messageBoxDisconnectPLC_Info, messageBoxDisconnectPLC_Title, MessageBoxButtons.OKCancel);
            if(res != System.Windows.Forms.DialogResult.OK) return;
            {
                MUCcontrol_DeviceHandler.MsgJob MJ = getWriteReqMj_Commandos();
                if (MJ != null)
                {
                    Msg Msg = new Msg(eCommandID.SENDER);
                    Msg.userCtrlPage = this;
                    // The "Wcmd" job follows the same steps as doAction: build the request, set
                    // the writing state, then send. Its reply is handled by the WRITING branch.
                    DeviceJob DJ = new DeviceJob(pageID + "Wcmd", "Wcmd", this);
                    DJ.RootMsgReference = Msg;
                    DJ.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.BREAK;
                    DJ.addMsgJob(MJ);

                    Msg.deviceJob = DJ;

                    setWritingState();
                    this.onUCtrlPageToWizard(Msg);
                }
            }
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Item texts and enabled states are set on each opening, based on how many rows are
            // selected.
            int countSelected = dataGridView1.SelectedRows.Count;
            if (countSelected == 1)
            {
                wertClipboardToolStripMenuItem.Enabled = true;
                clipboardToolStripMenuItem.Enabled = true;
                cSVToolStripMenuItem.Enabled = true;
                gerätVomPLCNetzTrennenToolStripMenuItem.Enabled = true;
                switch (UCtrlPage.CurrentLanguageID)
                {
                    case ("EN"):
                        wertClipboardToolStripMenuItem.Text = "cell --> clipboard";
                        clipboardToolStripMenuItem.Text = "all rows --> clipboard";
                        cSVToolStripMenuItem.Text = "all rows --> CSV";
                        gerätVomPLCNetzTrennenToolStripMenuItem.Text = "disconnect device from PLC network";
                        break;
                    case ("DE"):
                        wertClipboardToolStripMenuItem.Text = "Zelle --> Clipboard";
                        clipboardToolStripMenuItem.Text = "alle Zeilen --> Clipboard";
                        cSVToolStripMenuItem.Text = "alle Zeilen --> CSV";
                        gerätVomPLCNetzTrennenToolStripMenuItem.Text = "Gerät vom PLC-Netz trennen";
                        break;
                    default:
                        wertClipboardToolStripMenuItem.Text = "cell --> clipboard";
                        clipboardToolStripMenuItem.Text = "all rows --> clipboard";
                        cSVToolStripMenuItem.Text = "all rows --> CSV";
                        gerätVomPLCNetzTrennenToolStripMenuItem.Text = "disconnect device from PLC network";
                        break;
                }
            }
            else if (countSelected > 1)
            {
                // With several rows selected, only single-cell copy is disabled, and the counts
                // appear in the item texts. With no row selected neither branch runs, and the
                // items keep their last state.
                wertClipboardToolStripMenuItem.Enabled = false;
                clipboardToolStripMenuItem.Enabled = true;
                cSVToolStripMenuItem.Enabled = true;
                gerätVomPLCNetzTrennenToolStripMenuItem.Enabled = true;
                switch (UCtrlPage.CurrentLanguageID)
                {
                    case ("EN"):
                        wertClipboardToolStripMenuItem.Text = "cell --> clipboard";
                        clipboardToolStripMenuItem.Text = "rows --> clipboard (" + countSelected + " marked)";
                        cSVToolStripMenuItem.Text = "rows --> CSV (" + countSelected + " marked)";
                        gerätVomPLCNetzTrennenToolStripMenuItem.Text = "disconnect devices from PLC network";
                        break;
                    case ("DE"):
                        wertClipboardToolStripMenuItem.Text = "Zelle --> Clipboard";
                        clipboardToolStripMenuItem.Text = "Zeilen --> Clipboard (" + countSelected + " makiert)";
                        cSVToolStripMenuItem.Text = "Zeilen --> CSV (" + countSelected + " makiert)";
                        gerätVomPLCNetzTrennenToolStripMenuItem.Text = "Geräte vom PLC-Netz trennen";
                        break;
                    default:
                        wertClipboardToolStripMenuItem.Text = "cell --> clipboard";
                        clipboardToolStripMenuItem.Text = "rows --> clipboard (" + countSelected + " marked)";
                        cSVToolStripMenuItem.Text = "rows --> CSV (" + countSelected + " marked)";
                        gerätVomPLCNetzTrennenToolStripMenuItem.Text = "disconnect devices from PLC network";
                        break;
                }
            }
        }

        public void InputEnable(bool enable)
        {
            // Grid input and the write button are switched together. The visibility request is
            // always true, so WriteButtonEnableVisible decides whether the button is shown.
            WriteButtonEnableVisible(true, enable);
            this.dataGridView1.Enabled = enable;
        }

        public override void onTimeoutOccored(object barker)
        {
            // A timeout re-enables input. Status TIMEOUT is one of the states in which refresh may
            // start a new read.
            InputEnable(true);
            Status = eState.TIMEOUT;
        }

        private enum eResponseState
        {
            /// <summary>
            /// Selects which branch of onWizardToUCtrlPage parses a reply.
            /// </summary>
            READING, WRITING
        }
        public enum eQueryStatus
        {
            /// <summary>
            /// none is shown before any status arrives. active and inactive come from the status
            /// entry in a read reply or from LoadData.
            /// </summary>
            none, active, inactive
        }

        //data exchange region
        public void ExportXml(TextWriter tw)
        {
            // Writes the Devices element that LoadData reads back. The QueryStatus text uses the
            // same three words that LoadData accepts.
            tw.WriteLine("\t<Devices>");
            string status = "";
            switch (QueryStatus)
            {
                case (eQueryStatus.none): status = "none"; break;
                case (eQueryStatus.active): status = "active"; break;
                case (eQueryStatus.inactive): status = "inactive"; break;
            }
            tw.WriteLine("\t\t" + "<QueryStatus>" + status + "</QueryStatus>");
            // The cast reaches the dictionary keys of AllDevices. Each value is then cast to
            // DevicePLC, which both filling paths store.
            foreach (string key in ((Dictionary<string, Device>)AllDevices).Keys)
            {
                DevicePLC device = (DevicePLC)AllDevices[key];
                tw.WriteLine("\t\t<Device ServerId=\"" + key + "\"");
                tw.WriteLine("\t\t\tFWName_Current=\"" + device.FWName_Current + "\"");
                tw.WriteLine("\t\t\tFWName_Last=\"" + device.FWName_Last + "\"");                
                tw.WriteLine("\t\t\tFWName_NextToLast=\"" + device.FWName_NextToLast + "\"");                
                tw.WriteLine("\t\t\tFWName_Production=\"" + device.FWName_Production + "\"");
                tw.WriteLine("\t\t\tKernelName=\"" + device.KernelName + "\"");
                tw.WriteLine("\t\t\tTimestamp=\"" + device.Timestamp.ToString() + "\" />"); 
            }
            tw.WriteLine("\t</Devices>");
        }

        public override void SaveData(TextWriter tw)
        {
            // The PANEL wrapper with its Type attribute surrounds the Devices element written by
            // ExportXml.
            tw.WriteLine("<PANEL Type=\"DC_PLCFirmwareList\">");
            ExportXml(tw);
            tw.WriteLine("</PANEL>");
        }

        public override void LoadData(string xml)
        {
            // Marks the page as showing imported data, then replaces AllDevices and the grid with
            // the contents of the XML.
            this.IsImported = true;
            AllDevices.Clear();
            XmlDocument doc = new XmlDocument();
            // With no resolver, external references in the XML are not fetched while it is loaded.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            // Only the first Devices element is read, and only its direct children are handled.
            XmlNodeList nodes = doc.GetElementsByTagName("Devices");
            if (nodes.Count > 0)
            {
                if (nodes[0].HasChildNodes)
                {
                    foreach (XmlNode node in nodes[0].ChildNodes)
                    {
                        switch (node.Name)
                        {
                            case "QueryStatus":
                                string value = node.InnerXml;
                                // Text other than the three known words leaves the static
                                // QueryStatus as it was. SetQueryStatus then shows that earlier
                                // value again.
                                switch (value)
                                {
                                    case ("none"): QueryStatus = eQueryStatus.none; break;
                                    case ("active"): QueryStatus = eQueryStatus.active; break;
                                    case ("inactive"): QueryStatus = eQueryStatus.inactive; break;
                                }
                                SetQueryStatus(QueryStatus);
                                break;
                            case "Device":
                                DevicePLC device = new DevicePLC();                                
                                foreach (XmlAttribute atribute in node.Attributes)
                                {
                                    // Each attribute is parsed in its own try block. A Timestamp
                                    // that DateTime.Parse rejects is skipped, while the device's
                                    // other attributes are still set.
                                    try
                                    {
                                        switch (atribute.Name)
                                        {
                                            case "ServerId":
                                                device.ServerId = atribute.Value.ToString();
                                                break;
                                            case "FWName_Current":
                                                device.FWName_Current = atribute.Value.ToString();
                                                break;
                                            case "FWName_Last":
                                                device.FWName_Last = atribute.Value.ToString();
                                                break;
                                            case "FWName_NextToLast":
                                                device.FWName_NextToLast = atribute.Value.ToString();
                                                break;
                                            case "FWName_Production":
                                                device.FWName_Production = atribute.Value.ToString();
                                                break;
                                            case "KernelName":
                                                device.KernelName = atribute.Value.ToString();
                                                break;
                                            case "Timestamp":
                                                device.Timestamp = DateTime.Parse(atribute.Value.ToString());
                                                break;                                            
                                            default:
                                                break;
                                        }
                                    }
                                    catch { }
                                } //foreach  
                                // Each device is added under the value of its ServerId attribute.
                                AllDevices.Add(device.ServerId, device);
                                break;
                        }//switch
                    }//foreach
                    // Unlike the read path, rows are added in dictionary order without sorting,
                    // but each row gets the same RowInfo setup.
                    dataGridView1.Rows.Clear();

                    //insert to grid
                    int i1 = 1;
                    foreach (DevicePLC currDev in ((Dictionary<string, Device>)AllDevices).Values)
                    {
                        int rowindex = dataGridView1.Rows.Add(new object[] { i1.ToString(),                                                                        
                                                                                                                     currDev.ServerId,
                                                                                                                     currDev.FWName_Current,
                                                                                                                     currDev.FWName_Last,
                                                                                                                     currDev.FWName_NextToLast,
                                                                                                                     currDev.FWName_Production,
                                                                                                                     currDev.KernelName,
                                                                                                                     (currDev.Timestamp!=null) ? currDev.Timestamp.ToString():""});                                                                                                                                        
                        RowInfo rowInfo = new RowInfo();
                        rowInfo.device = currDev;
                        rowInfo.changed = false;
                        rowInfo.Target_activeState = false;
                        rowInfo.Target_deleteState = false;
                        rowInfo.MUC_activeState = currDev.active;
                        rowInfo.OriginalServerId = currDev.ServerId;
                        rowInfo.row1 = dataGridView1.Rows[rowindex];
                        dataGridView1.Rows[rowindex].Tag = rowInfo;
                        currDev.RowInfo = rowInfo;
                        i1++;
                    }
                }
            }
        }

        private void label1_TextChanged(object sender, EventArgs e)
        {
            // Centers the label again whenever its text changes, for example after a language
            // switch.
            base.setPosHorizontalCenter(this, (Control)sender);
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys pressed in the grid are forwarded through onForwardingKeyEvents.
            onForwardingKeyEvents(sender, e);
        }

        private void dataGridView1_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Both cells are compared as strings by CommonResources.CompareObjects. Setting
            // Handled makes the grid use this result instead of its own comparison.
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        #region Filter/Sort Utils

        public void Show(TextBox tb)
        {
            Point pnt = panel_filter.Location;
            // The popup is placed just below the filter panel, one pixel left of the text box, and
            // converted to screen coordinates because the form is top-level.
            Point pt1 = new Point(pnt.X + tb.Location.X - 1, panel_filter.Location.Y + panel_filter.Size.Height);
            Point pt = this.PointToScreen(pt1);
            Point p = pt;

            string text = tb.Text;

            if (suggestForm == null || suggestForm.IsDisposed)
            {
                suggestForm = new SearchableControls.SuggestForm();
                // Removing before adding ensures the handler is attached only once to each new
                // form.
                suggestForm.OnItemSelected -= SuggestForm_ItemSelected;
                suggestForm.OnItemSelected += SuggestForm_ItemSelected;
                // The width spans the search box plus the hits box, so the list lines up under
                // both.
                suggestForm.Size = new System.Drawing.Size(tb.Size.Width + 1 + textBox_FilterHits.Size.Width, suggestForm.Size.Height);
            }

            // The list is cleared and shown again on every call, so it always reflects the current
            // text.
            suggestForm.Clear();
            suggestForm.Reshow(p);

            int hitCount = 0;
            if (text.Length > 0)
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        try
                        {
                            // Only column 1, the ServerId, is searched. The comparison ignores
                            // case by upper-casing both sides, so "ab" matches "xAB1". An empty
                            // search text gives zero hits.
                            if (cell.ColumnIndex == 1 && cell.Value != null && cell.Value.ToString().ToUpper().Contains(text.ToUpper()))
                            {
                                RowInfo extRow = row.Tag as RowInfo;
                                if (extRow != null)
                                {
                                    suggestForm.Add(cell.Value.ToString(), cell.Value.ToString(), extRow.device);
                                    hitCount++;
                                }
                                // Stops scanning the rest of the row's cells once column 1 has
                                // been checked and matched.
                                break;
                            }
                        }
                        catch { }
                    }//foreach                
                }
            }

            textBox_FilterHits.Text = hitCount.ToString();
        }

        private void SuggestForm_ItemSelected(object item)
        {
            dataGridView1.ClearSelection();
            SearchableControls.SuggestForm.Row row = item as SearchableControls.SuggestForm.Row;
            Device device = row.Tag as Device;
            // The ContainsValue check rejects devices from an earlier list. AllDevices is cleared
            // on each read and load, so older DevicePLC objects are no longer in it.
            if (row != null && device != null && row.Tag != null && AllDevices.ContainsValue(device))
            {
                RowInfo rowInfo = device.RowInfo as RowInfo;
                if (rowInfo != null)
                {
                    DataGridViewRow dataGridView1_row = rowInfo.row1 as DataGridViewRow;
                    rowInfo.row1.Selected = true;
                    int index = dataGridView1_row.Index;
                    // Scrolls so that the selected row appears three rows below the top where
                    // possible. For example, row 10 puts row 7 first. Rows 0 to 2 are scrolled to
                    // themselves.
                    if (index >= 3)
                    {
                        index -= 3;
                    }
                    dataGridView1.FirstDisplayedScrollingRowIndex = index;
                }
            }
        }

        private void textBox_FilterSearch_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (sender as TextBox);
            // The list is updated on every keystroke. Focus then returns to the text box so typing
            // continues there.
            Show(tb);
            tb.Focus();
        }

        private void textBox_FilterSearch_MouseDown(object sender, MouseEventArgs e)
        {
            TextBox tb = (sender as TextBox);
            // A click toggles the list: it is hidden when visible and shown again when hidden or
            // not yet created.
            if (suggestForm != null && !suggestForm.IsDisposed)
            {
                if (!suggestForm.Visible)
                {
                    Show(tb);
                }
                else
                {
                    suggestForm.Hide();
                }
            }
            else
            {
                Show(tb);
            }
            tb.Focus();
        }

        private void dataGridView1_VisibleChanged(object sender, EventArgs e)
        {
            // Calls CommonResources.DataGridView_ScrollBarForceEnable whenever the grid's
            // visibility changes.
            CommonResources.DataGridView_ScrollBarForceEnable(sender as DataGridView);
        }

        private void panel_filter_VisibleChanged(object sender, EventArgs e)
        {
            // Closing the popup when the panel's visibility changes keeps the list from floating
            // over other pages. Show builds a new form the next time.
            if (suggestForm != null && !suggestForm.IsDisposed)
            {
                suggestForm.Close();
            }
        }
        #endregion

        private void UC_DeviceList_VisibleChanged(object sender, EventArgs e)
        {
            // Closes the popup when the whole page is shown or hidden, for the same reason as the
            // filter panel handler.
            if (suggestForm != null && !suggestForm.IsDisposed)
            {
                suggestForm.Close();
            }
        }

        /// <summary>
        /// Attached to each grid row's Tag and to its device's RowInfo. It holds the ServerId the
        /// row was loaded with and the change flags that getWriteReqMj reads.
        /// </summary>
        private class RowInfo
        {
            public DataGridViewRow row1;
            public Device device;
            public bool changed;       
            public string OriginalServerId = "";
            public Color? BackColor_Original = null;
            public Color? ForeColor_Original = null;

            public bool MUC_activeState;
            public bool Target_activeState;
            public bool Target_deleteState;
        }

    }
}
