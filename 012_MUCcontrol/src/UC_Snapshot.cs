/*
 * Drives a snapshot workflow for one device: it asks the device to create a snapshot, fetches the
 * snapshot profile, and writes it as a .tgz file. Runs start from button1 (interactive) or from
 * OnARCCtrlToUCtrlPage (remote, with a target directory). Requests go out through
 * onUCtrlPageToWizard, and answers come back in onWizardToUCtrlPage, which branches on the shared
 * State field. In Auto mode a successful create starts a one-second timer that counts down on the
 * status label and then starts the fetch. setState keeps the progress bar and the localized status
 * text in step with each state change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CommonData;
using MUCcontrol_DeviceHandler;
using System.Xml;
using System.Timers;
using System.IO;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{ 
    public partial class UC_Snapshot : UCtrlPage
    {
        //Changeable settings:
        private const int MaxExpectedMsgCount = 200;
        private const int GetSnapshotDelayTimerCount = 5000;
 
        //Private Variables:
        private MUC_Device MUC_ref;
        /// <summary>
        /// Parser shared by the create step (search-list matching) and the fetch step (profile
        /// accumulation); setWriteSearchList must load its search list before a create response
        /// arrives.
        /// </summary>
        private ResponseParser ParserObj;
        /// <summary>
        /// Transaction IDs of the last request sent; the create branch of onWizardToUCtrlPage
        /// matches responses against them.
        /// </summary>
        private TID_List RequestTID_ref;
        private eResponseState State;
        /// <summary>
        /// State held before the latest change; setState updates it only when the state actually
        /// changes, so re-applying the same state keeps it intact.
        /// </summary>
        private eResponseState State_Prev;
        /// <summary>
        /// Chosen when a run starts and read after a successful create to decide whether to start
        /// the fetch countdown.
        /// </summary>
        private eOption Option;
        /// <summary>
        /// True for runs started by the ARC controller: the file goes straight into path without a
        /// dialog, and the result is reported back as "OK" or "ERROR".
        /// </summary>
        private bool isAutoremote;
        /// <summary>
        /// Target directory from the second ARC command argument; it is overwritten by every
        /// command with at least two arguments, even an unrecognized one.
        /// </summary>
        private string path;
        /// <summary>
        /// Fires on a thread-pool thread, so its handler marshals to the UI thread with Invoke.
        /// </summary>
        private System.Timers.Timer GetSnapshotDelayTimer;
        /// <summary>
        /// Maps one-to-one to radioButton1, radioButton2 and radioButton3.
        /// </summary>
        enum eOption         
        {
            OnlyCreateSnapshot  = 0,
            OnlyGetSnapshot     = 1,
            Auto                = 2,
        }
        /// <summary>
        /// Each operation has an in-progress value plus _OK and _ERROR outcomes; Timeout can be
        /// left again by a late response.
        /// </summary>
        private enum eResponseState
        {
            IDLE, READING, WRITING,
            CreateSnapshot, CreateSnapshot_OK, CreateSnapshot_ERROR,
            GetSnapshot, GetSnapshot_OK, GetSnapshot_ERROR, 
            SaveFileDialog, SaveFileDialog_OK, SaveFileDialog_ERROR,
            Timeout,
        }

        //Variables:
        private Value_List ValuesToWrite;
        /// <summary>
        /// Running count of response entries received during a fetch, shown five digits wide in
        /// labelCounter.
        /// </summary>
        private UInt32 msgCounter;
        /// <summary>
        /// Collects profile rows across all response messages of one fetch; it is cleared at the
        /// start of a fetch, on timeout and on error.
        /// </summary>
        private ProfileListResponses CompleteProfile;
        /// <summary>
        /// Countdown ticks already shown by GetSnapshotDelayTimer_Elapsed; it is reset to zero when
        /// the fetch starts.
        /// </summary>
        private int count;
        //Constructor:
        public UC_Snapshot(string pageID, MUC_Device muc)
            : base(pageID)
        {
            // Created before anything else so that later handlers can always clear it without a
            // null check.
            CompleteProfile = new ProfileListResponses();
            MUC_ref = muc;
            RefreshAllowed = false; 

            InitializeComponent();   //Load Init-data from the xml-file
            ParserObj = new ResponseParser(); //The compute object for responses
            
            //Default Init:
            OnUCtrlLoaded();
            // Centers the title and the other blocks horizontally; the group boxes keep their
            // designer Y positions.
            setPosHorizontalCenter(this, label1);
            setPosHorizontalCenter(this, groupBoxAction, groupBoxAction.Location.Y);

            // Cleared before centering so the label is placed for empty text.
            labelStatus.Text = "";
            setPosHorizontalCenter(this, labelStatus, labelStatus.Location.Y);
            
            setPosHorizontalCenter(this, progressBar1, progressBar1.Location.Y);

            setPosHorizontalCenter(this, panelCountDesc, panelCountDesc.Location.Y);

            // Hands button1 to the base page, which appears to manage it through
            // WriteButtonEnableVisible.
            registerApplyContol(button1);

            // No interval is set here; the create branch sets 1000 ms each time it starts the
            // timer.
            GetSnapshotDelayTimer = new System.Timers.Timer();
            GetSnapshotDelayTimer.Elapsed += new ElapsedEventHandler(GetSnapshotDelayTimer_Elapsed);
        }
        public override void OnARCCtrlToUCtrlPage(object[] cmds)

        {
            // Ignores null or one-element command arrays; cmds[1] is always read as the target
            // directory.
            if (cmds != null && cmds.Length >= 2)
            {
                // The uppercase comparison makes command names case-insensitive; unknown commands
                // fall through and do nothing.
                string cmd = cmds[0].ToString().ToUpper();
                path = cmds[1].ToString();
                switch (cmd)
                {
                    // Each case mirrors doAction but sets isAutoremote and the matching radio
                    // button so the page shows the chosen mode.
                    case "SNAPSHOT_CREATE":
                        isAutoremote = true;
                        radioButton1.Checked = true;
                        InputEnable(false);
                        resetGuiObjects();
                        Option = eOption.OnlyCreateSnapshot;
                        CreateSnapshot_Write();
                        break;

                    case "SNAPSHOT_READ":
                        isAutoremote = true;
                        radioButton2.Checked = true;
                        InputEnable(false);
                        resetGuiObjects();
                        Option = eOption.OnlyGetSnapshot;
                        getSnapshotProfileRequest();
                        break;

                    case "SNAPSHOT_CREATE_AND_READ":
                        isAutoremote = true;
                        radioButton3.Checked = true;
                        InputEnable(false);
                        resetGuiObjects();
                        Option = eOption.Auto;
                        CreateSnapshot_Write();
                        break;
                }
            }
        }

        //Wizard message evaluation (answers from the MUC: Responses etc.)
        public override void onWizardToUCtrlPage(Msg msg)
        {
            try
            {
                CommonData.eCommandID command = msg.CommandID; 
        
                // Only message-set answers are evaluated; all other command IDs are ignored.
                if (command == CommonData.eCommandID.CMD_MSGS_IN_SET_SML_REQ)
                { 
                    DeviceJob deviceJob = (DeviceJob)msg.deviceJob;
                    // Resets the iterator so that every handled MsgJob of this device job is
                    // visited from the start.
                    deviceJob.resetSeeking_NextHandledIMsgJob();
                    MsgJob msgJob;
                    //Alle abgearbeiteten MsgJobs des DeviceJobs auswerten:
                    while ((msgJob = deviceJob.getNextHandledMsgJob()) != null)
                    {
                        //Wenn eine gültige XSML-Rsp da ist, dann auswerten...
                        if (msgJob.lastXSMLRspMsgCount > 0)
                        {
                            // Timeout - State must be actualised
                            if (State == eResponseState.Timeout)
                            {
                                // A late answer after a timeout resumes the interrupted work.
                                // Example: the state goes GetSnapshot → Timeout, and State_Prev is
                                // GetSnapshot. setState(State_Prev) then sets State_Prev to
                                // Timeout and State back to GetSnapshot, so the switch below
                                // handles the answer.
                                setState(State_Prev);
                            }

                            switch (State)
                            {
                                case eResponseState.CreateSnapshot:
                                    bool ret = false;
                                    // If parsing fails, nothing changes: the state stays
                                    // CreateSnapshot and input stays disabled until another answer
                                    // or a timeout arrives.
                                    ret = ParserObj.ParseWithSearchList(msgJob.XSmlResDoc, RequestTID_ref, true);
                                    if (ret)
                                    {
                                        Status = UCtrlPage.eState.IDLE;
                                        // Parsing only matched the TIDs; this checks that the
                                        // device actually reports success for the snapshot-create
                                        // action.
                                        bool ret2 = CheckActionResponse(ParserObj, ActionIds.SnapshotCreate);
                                        if (ret2)
                                        {
                                            setState(eResponseState.CreateSnapshot_OK);
                                            switch (Option)
                                            {
                                                case eOption.Auto:
                                                    //Delay
                                                    GetSnapshotDelayTimer.Enabled = false;
                                                    // Disabling before setting the interval restarts the
                                                    // timer cleanly; each tick then runs the countdown
                                                    // in GetSnapshotDelayTimer_Elapsed.
                                                    GetSnapshotDelayTimer.Interval = 1000;
                                                    GetSnapshotDelayTimer.Enabled = true;
                                                    break;
                                                default:
                                                    // Only in Auto mode does input stay disabled,
                                                    // because the fetch still follows.
                                                    InputEnable(true);
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            setState(eResponseState.CreateSnapshot_ERROR);
                                            InputEnable(true);
                                        }
                                    }
                                    break;

                                case eResponseState.GetSnapshot:
                                    bool ret3 = false;
                                    // Counts entries per response message. Example: 37 child nodes
                                    // after an earlier total of 5 give 42, shown as "00042".
                                    msgCounter += (UInt32)msgJob.XSmlResDoc.DocumentElement.ChildNodes.Count;
                                    labelCounter.Text = msgCounter.ToString("D5");
                                    // Appends this message's rows to CompleteProfile; a false
                                    // result means the profile is not complete yet, so the handler
                                    // waits for more messages.
                                    ret3 = ParserObj.ParseProfile(msgJob.XSmlResDoc, CompleteProfile);
                                    if (ret3)
                                    {
                                        // A non-empty Attention from the device means no usable
                                        // snapshot, so the collected rows are discarded.
                                        if (CompleteProfile.Attention != "")
                                        {
                                            CompleteProfile.Clear();
                                            panelCountDesc.Visible = false;
                                            setState(eResponseState.GetSnapshot_ERROR);
                                            
                                        }
                                        else if (CompleteProfile.Count > 0)
                                        {
                                            //set actual state
                                            setState(eResponseState.SaveFileDialog);
                                            //get time
                                            string filename = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "_Snapshot_" + MUC_ref.DeviceType + "_" + MUC_ref.ServerID;

                                            // The name is built from the local time
                                            // (year-month-day_hour-minute-second), the device type
                                            // and the server ID; both save paths add the .tgz
                                            // extension.
                                            if (isAutoremote == false)
                                            {
                                                //Form Modal saveFileDialog
                                                saveFileDialog(filename, CompleteProfile);
                                            }
                                            else
                                            {
                                                // Remote runs write directly into the commanded
                                                // directory and overwrite any file with the same
                                                // name.
                                                string fullFilePath = Path.Combine(path, filename + ".tgz");
                                                if (buildFile(fullFilePath, CompleteProfile))
                                                {
                                                    setState(eResponseState.SaveFileDialog_OK);
                                                    SendARCCmdsToARCCtrl(new object[] { this, "OK" }); 
                                                }
                                                else
                                                {
                                                    setState(eResponseState.SaveFileDialog_ERROR);
                                                    SendARCCmdsToARCCtrl(new object[] { this, "ERROR" });
                                                }
                                            }
                                        }
                                        // Also reached when the profile is complete but has no
                                        // rows; then no file is written and the state stays
                                        // GetSnapshot.
                                        InputEnable(true);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception while evaluating is turned into the error outcome of the step in
                // progress; in any other state it is swallowed and nothing is reset.
                bool running = true;
                switch (State)
                {
                    case eResponseState.CreateSnapshot:
                        setState(eResponseState.CreateSnapshot_ERROR);
                        break;
                    case eResponseState.GetSnapshot:
                        CompleteProfile.Clear();
                        panelCountDesc.Visible = false;
                        setState(eResponseState.GetSnapshot_ERROR);
                        break;
                    case eResponseState.SaveFileDialog:
                        setState(eResponseState.SaveFileDialog_ERROR);
                        break;
                    default:
                        running = false;
                        break;
                }
                if (running)
                {
                    // Frees the page and re-enables input only if a step was actually running.
                    Status = UCtrlPage.eState.IDLE;
                    InputEnable(true);
                    if (isAutoremote)
                    {
                        SendARCCmdsToARCCtrl(new object[] { this, "ERROR" });
                    }
                }
            }
        }
        /// <summary>
        /// Runs about once a second after a successful create in Auto mode.
        /// </summary>
        private void GetSnapshotDelayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Body runs on the UI thread via Invoke because it touches controls and starts a
            // request.
            MethodInvoker del;
            del = new MethodInvoker(delegate
            {
                // Ticks show "-5-" down to "-1-" (count 0 to 4). On the sixth tick count is 5, so
                // the counter resets, the timer stops and the fetch starts, roughly six seconds
                // after the create.
                if (count >= 5)
                {
                    count = 0;
                    GetSnapshotDelayTimer.Enabled = false;
                    getSnapshotProfileRequest();
                    return;
                }
                // Overwrites the "Snapshot created." text with the countdown, then re-centers the
                // label for its new width.
                labelStatus.Text = "-" + (5 - count++).ToString() + "-";
                setPosHorizontalCenter(this, labelStatus, labelStatus.Location.Y);
            });
            try
            {
                // Invoke failures, for example when the control's window is already gone, are
                // swallowed so the timer thread does not crash.
                Invoke(del);
            }
            catch
            {
            }
        }
        //Status:
        private void setState(eResponseState state)
        {
            // Calling with the current state, as switchToLanguage does, keeps State_Prev intact so
            // Timeout recovery still works.
            if (State != state)
            {
                State_Prev = State;
            }
            State = state;

            Color Black = Color.Black;
            Color Green = Color.DarkGreen;
            Color Red = Color.DarkRed;
            // The progress bar is shown for in-progress states and hidden for outcomes and
            // Timeout; IDLE, READING and WRITING leave it unchanged.
            switch (state)
            {
                case eResponseState.CreateSnapshot:
                    progressBar1.Visible = true;
                    break;
                case eResponseState.CreateSnapshot_OK:
                    progressBar1.Visible = false;
                    break;
                case eResponseState.CreateSnapshot_ERROR:
                    progressBar1.Visible = false;
                    break;
                case eResponseState.GetSnapshot:
                    progressBar1.Visible = true;
                    break;
                case eResponseState.GetSnapshot_OK:
                    progressBar1.Visible = false;
                    break;
                case eResponseState.GetSnapshot_ERROR:
                    progressBar1.Visible = false;
                    break;
                case eResponseState.SaveFileDialog:
                    progressBar1.Visible = true;
                    break;
                case eResponseState.SaveFileDialog_OK:
                    progressBar1.Visible = false;
                    break;
                case eResponseState.SaveFileDialog_ERROR:
                    progressBar1.Visible = false;
                    break;
                case eResponseState.Timeout:
                    progressBar1.Visible = false;
                    break;
            }

            // Language IDs other than DE and EN leave the status text and color unchanged.
            switch (CurrentLanguageID)
            {
                case "DE":
                    switch (state)
                    {
                        case eResponseState.CreateSnapshot:
                            labelStatus.Text = "Erzeuge Snapshot...";
                            labelStatus.ForeColor = Black;
                            break;
                        case eResponseState.CreateSnapshot_OK:
                            labelStatus.Text = "Snapshot erzeugt.";
                            labelStatus.ForeColor = Green;
                            break;
                        case eResponseState.CreateSnapshot_ERROR:
                            labelStatus.Text = "Snapshot nicht erzeugt!";
                            labelStatus.ForeColor = Red;
                            break;
                        case eResponseState.GetSnapshot:
                            labelStatus.Text = "Snapshot-Datei herunterladen...";
                            labelStatus.ForeColor = Black;
                            break;
                        case eResponseState.GetSnapshot_OK:
                            labelStatus.Text = "Snapshot-Datei heruntergeladen.";
                            labelStatus.ForeColor = Green;
                            break;
                        case eResponseState.GetSnapshot_ERROR:
                            labelStatus.Text = "Keine Snapshot-Datei vorhanden!";
                            labelStatus.ForeColor = Red;
                            break;
                        case eResponseState.SaveFileDialog:
                            labelStatus.Text = "Snapshot-Datei speichern...";
                            labelStatus.ForeColor = Black;
                            break;
                        case eResponseState.SaveFileDialog_OK:
                            labelStatus.Text = "Snapshot-Datei gespeichert.";
                            labelStatus.ForeColor = Green;
                            break;
                        case eResponseState.SaveFileDialog_ERROR:
                            labelStatus.Text = "Snapshot-Datei nicht gespeichert.";
                            labelStatus.ForeColor = Red;
                            break;
                        case eResponseState.Timeout:
                            labelStatus.Text = "Timeout ausgelöst! Sie können warten oder abbrechen...";
                            labelStatus.ForeColor = Red;
                            break;
                        default:
                            labelStatus.Text = "";
                            break;
                    }
                    break;
                case "EN":
                    switch (state)
                    {
                        case eResponseState.CreateSnapshot:
                            labelStatus.Text = "Create snapshot...";
                            labelStatus.ForeColor = Black;
                            break;
                        case eResponseState.CreateSnapshot_OK:
                            labelStatus.Text = "Snapshot created.";
                            labelStatus.ForeColor = Green;
                            break;
                        case eResponseState.CreateSnapshot_ERROR:
                            labelStatus.Text = "Snapshot not created!";
                            labelStatus.ForeColor = Red;
                            break;
                        case eResponseState.GetSnapshot:
                            labelStatus.Text = "Download snapshot file...";
                            labelStatus.ForeColor = Black;
                            break;
                        case eResponseState.GetSnapshot_OK:
                            labelStatus.Text = "Snapshot file downloaded.";
                            labelStatus.ForeColor = Green;
                            break;
                        case eResponseState.GetSnapshot_ERROR:
                            labelStatus.Text = "Snapshot file does not exist!";
                            labelStatus.ForeColor = Red;
                            break;
                        case eResponseState.SaveFileDialog:
                            labelStatus.Text = "Save snapshot file...";
                            labelStatus.ForeColor = Black;
                            break;
                        case eResponseState.SaveFileDialog_OK:
                            labelStatus.Text = "Snapshot file saved.";
                            labelStatus.ForeColor = Green;
                            break;
                        case eResponseState.SaveFileDialog_ERROR:
                            labelStatus.Text = "Snapshot file not saved.";
                            labelStatus.ForeColor = Red;
                            break;
                        case eResponseState.Timeout:
                            labelStatus.Text = "Timeout triggered! You can cancel or wait...";
                            labelStatus.ForeColor = Red;
                            break;
                        default:
                            labelStatus.Text = "";
                            break;
                    }
                    break;
            }
            // Re-centers after every change because the text length varies by state and language.
            setPosHorizontalCenter(this, labelStatus, labelStatus.Location.Y);
        }

       //Functions:
        private void saveFileDialog(string filename, ProfileListResponses Profile_ref)
        {
            // Starts on the desktop with the prepared name; the .tgz extension is appended
            // automatically if the user leaves it out.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = Languages.FileDialogTitle_Save();
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = filename;
            saveFileDialog.DefaultExt = "tgz";
            saveFileDialog.AddExtension = true;
            saveFileDialog.Filter = Languages.FileDialogFilterTGZ();

            // A new TopMost form as owner keeps the modal dialog in front; cancelling counts as
            // SaveFileDialog_ERROR.
            if (saveFileDialog.ShowDialog(new Form { TopMost = true }) == DialogResult.OK)
            {
                if (buildFile(saveFileDialog.FileName, Profile_ref))
                {
                    setState(eResponseState.SaveFileDialog_OK);
                }
                else
                {
                    setState(eResponseState.SaveFileDialog_ERROR);
                }
            }
            else
            {
                setState(eResponseState.SaveFileDialog_ERROR);
            }
        }
        /// <summary>
        /// Returns true only when at least one matching entry was found and written; otherwise it
        /// creates no file.
        /// </summary>
        private bool buildFile(string fullFilePath, ProfileListResponses Profile_ref)
        {
            bool ret = false;
            // Builds one hex string from every entry named 0x8181000000FF, visiting rows, periods
            // and entries in enumeration order.
            StringBuilder decodebuilder = new StringBuilder();
            // Local counter of matched entries; it hides the countdown field of the same name.
            int count = 0;

            foreach (ProfileRow profileRow in Profile_ref)
            {
                var vc = profileRow.period_List.Values;
                foreach (List<PeriodEntry> periodEntryList in vc) 
                {
                    foreach (PeriodEntry periodEntry in periodEntryList)
                    {
                        if(periodEntry.ObjName == "0x8181000000FF")
                        {
                            // Only the first chunk keeps its "0x" prefix, so the joined string has
                            // a single prefix. Example: "0x0A0B" then "0x0C" gives "0x0A0B0C".
                            if (count++  == 0)
                            {
                                decodebuilder.Append(periodEntry.Value);
                            }
                            else
                            {
                                decodebuilder.Append(periodEntry.Value.Replace("0x", ""));
                            }
                        }
                    }
                }
            }  
            if (count > 0)
            {
                byte[] dst = Converter.StringToByteArray(decodebuilder.ToString());
                // FileMode.Create truncates an existing file at this path.
                FileStream fs = new FileStream(fullFilePath, FileMode.Create);
                BinaryWriter w = new BinaryWriter(fs);
                w.Write(dst);
                w.Close();
                ret = true;
            }
            return ret;
        }
        public override void switchToLanguage(string lanId)
        {
            // Reloads the resource texts, then re-renders the status line for the unchanged state
            // in the new language.
            CommonResources.refreshComponentLanguages(this, null);
            setState(State);
        }
        public override void refresh() 
        {
            StatusTag.StatusTagChange(this);
        }
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            // Stores the requested values so they can be applied later if permission changes.
            lastWriteVisible = visible;     // Zwischenspeicherung für den Fall, dass die Buttons nicht freigegeben sind!
            lastWriteEnabled = enabled;
            // The button is visible or enabled only when both the caller asks for it and the base
            // page allows it.
            if ((IsWriteVisibleAllowed() == true) && visible != false)
            {
                button1.Visible = visible;
            }
            else
            {
                button1.Visible = false;
            }
            if ((IsWriteEnabledAllowed() == true) && enabled == true)
            {
                button1.Enabled = enabled;
            }
            else
            {
                button1.Enabled = false;
            }
        }

        //Message Research (CreateSnapshot)
        public void CreateSnapshot_Write()
        {
            // Sends one write job that tells the device to create a snapshot; the answer is
            // handled in the CreateSnapshot branch of onWizardToUCtrlPage.
            Msg msg = new Msg(eCommandID.ARM_ID_MUC_DEVICE_MESSAGE);
            msg.userCtrlPage = this;

            // Must come before getWriteReqMj, which only builds the request while State is
            // CreateSnapshot and returns null otherwise.
            setState(eResponseState.CreateSnapshot);

            DeviceJob deviceJob = new DeviceJob(pageID + "W", "W", this);
            deviceJob.RootMsgReference = msg;
            // Close the connection if it drops during this write.
            deviceJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.CloseConnection;
            MsgJob msgJob = getWriteReqMj();
            deviceJob.addMsgJob(msgJob);
            msg.deviceJob = deviceJob;
            // Must follow getWriteReqMj because the search list is built from the ValuesToWrite
            // created there.
            setWriteSearchList();
            InputEnable(false);

            // Marks the page busy before handing the message to the wizard.
            Status = eState.BUSY;
            onUCtrlPageToWizard(msg);
        }
        public void setWriteSearchList()
        {
            SearchList searchList = ParserObj.BuildCreateSnapshotSearchList(null, ValuesToWrite);
            ParserObj.SetSearchList(searchList);
        }
        public MsgJob getWriteReqMj()
        {
            // Writes a single value, ServiceSnapshot = "0", and keeps the request TIDs for
            // matching the answer.
            bool found = false;
            RequestGenerator rg = new RequestGenerator();
            ValuesToWrite = new Value_List();

            if (State == eResponseState.CreateSnapshot)
            {
                NameValue nv = new NameValue();
                nv.FriendlyName = "ServiceSnapshot";
                nv.Value = "0";
                ValuesToWrite.Values.Add(nv.FriendlyName, nv);
                found = true;
            }
            if (found)
            {
                TID_List requestTIDs;
                XmlDocument doc = rg.Build_CreateSnapshotWrite_Request(ValuesToWrite, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out requestTIDs);
                RequestTID_ref = requestTIDs;
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            return null;
        }
        private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            // Wraps the request document in a MsgJob with an ID from CommonResources.GenerateId(6)
            // and the TIDs used to match its answer.
            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            mj.XSmlReqDoc = doc;
            return mj;
        }
        
        //SnapshotProfile
        private void resetGuiObjects()
        {
            ((UsCtrlInfo)uCtrlInfo).switchToLanguage(true);
            // Hides the message counter and resets it to "00000" before a new run.
            panelCountDesc.Visible = false;
            labelCounter.Text = "00000";
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // Button runs are interactive, so the file is saved through the dialog and nothing is
            // reported to the ARC controller.
            isAutoremote = false;
            doAction();
        }
        private void doAction()
        {
            InputEnable(false);
            resetGuiObjects();

            // radioButton3 (Auto) is checked by default in the designer; with no button checked,
            // nothing is sent and input stays disabled.
            if (radioButton1.Checked)
            {
                Option = eOption.OnlyCreateSnapshot;
                CreateSnapshot_Write();
            }
            else if (radioButton2.Checked)
            {
                Option = eOption.OnlyGetSnapshot;
                getSnapshotProfileRequest();
            }
            else if (radioButton3.Checked)
            {
                Option = eOption.Auto;
                CreateSnapshot_Write();
            }
        }
        private void getSnapshotProfileRequest()
        {
            // Resets the counter and clears the collected profile and Attention so that
            // accumulation starts empty for this fetch.
            msgCounter = 0;
            panelCountDesc.Visible = true;
            
            CompleteProfile.Clear();
            CompleteProfile.Attention = "";

            RequestGenerator rg = new RequestGenerator();

            TID_List requestTIDs;
            GetProfileListReqSequence sequence = new GetProfileListReqSequence();
            
            sequence.serverId = MUC_ref.ServerID;
            sequence.username = MUC_ref.Username;
            sequence.password = MUC_ref.Password;
            // Both time bounds use choice 1 with UInt32.MaxValue, and only the object
            // 0x8181C78121FF is requested.
            sequence.beginTimeChoice = 1;
            sequence.endTimeChoice = 1;
            sequence.beginTime = UInt32.MaxValue;
            sequence.endTime = UInt32.MaxValue;
            sequence.object_List.Add("0x8181C78121FF");


            XmlDocument request = rg.Build_GetSnapshot_Request(sequence, out requestTIDs);
            RequestTID_ref = requestTIDs;

            Msg msg = new Msg(eCommandID.ARM_ID_MUC_DEVICE_MESSAGE);
            msg.userCtrlPage = this;

            // Read job keyed pageID + "R", separate from the create job's "W".
            DeviceJob deviceJob = new DeviceJob(pageID + "R", "R", this);
            deviceJob.RootMsgReference = msg;
            MsgJob msgJob = new MsgJob(CommonResources.GenerateId(6), this, requestTIDs);
            msgJob.ReadSource = eReadSource.DEVICE;
            msgJob.expectedRspVariant = CommonResources.eExpectedRspVariant.SINGLE_PROFILE_LIST_RESPONSE;
            // The device may split the profile over up to MaxExpectedMsgCount response messages,
            // each evaluated as it arrives.
            msgJob.expectedRspCount = MaxExpectedMsgCount;
            deviceJob.addMsgJob(msgJob);
            msgJob.XSmlReqDoc = request;
            msg.deviceJob = deviceJob;

            // Set before sending so that the first answer is routed to the GetSnapshot branch.
            setState(eResponseState.GetSnapshot);

            Status = eState.BUSY;
            onUCtrlPageToWizard(msg);
        }

        //InputEnable
        public void InputEnable(bool enable)
        {
            // Disables the whole action group (radio buttons and button1) while a run is in
            // progress.
            groupBoxAction.Enabled = enable;
        }

        public override void onTimeoutOccored(object barker)
        {
            // Drops partial data and shows Timeout while leaving State_Prev at the interrupted
            // step, so a later answer can still resume it.
            CompleteProfile.Clear();
            panelCountDesc.Visible = false;
            setState(eResponseState.Timeout);
            InputEnable(true);
        }

        private void label1_TextChanged(object sender, EventArgs e)
        {
            // Keeps the title centered whenever its text changes, for example after a language
            // switch.
            setPosHorizontalCenter(this, label1);
        }
    }
}
