/*
 * Drives a firmware upload page for a device through a status machine. It reads the device's
 * firmware list, lets the user or a remote-control command pick an .sml file, has the wizard check
 * that file, then transmits it and reports the outcome. Each step builds a DeviceJob holding one
 * MsgJob and hands a Msg to the wizard through onUCtrlPageToWizard; replies come back in
 * onWizardToUCtrlPage, which parses results, shows progress and advances the status field.
 * doAction, onWizardToUCtrlPage and onTimeoutOccored share the lockUnit lock, and the grid keeps
 * one extra update-candidate row that follows the upload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    /// <summary>
    /// One page class serves both upload kinds. The uploadType given to the constructor selects the
    /// request builder, the parser search list, how a read result is put into the grid, and every
    /// title text, so it must not change after construction.
    /// </summary>
    public class UC_FW_Upload : UCtrlPage
    {
        // ####################################################################################################

        #region Variables

        private MUC_Device MUC_ref;
        /// <summary>
        /// Parser for read responses. Its search list is replaced before every read, so the
        /// DEVJOB1R_STOP handler parses against the list that matches uploadType; results are then
        /// taken from result.searchList.Entry by entry name.
        /// </summary>
        private ResponseParser ParserObj;
        /// <summary>
        /// Transaction IDs of the last read request. They are kept so that the parse in
        /// onWizardToUCtrlPage matches the reply against the request that produced it.
        /// </summary>
        private TID_List RequestTID_ref;
        private ToolTip toolTip = new ToolTip();

        /// <summary>
        /// Current step of the upload as stored by setStatus. The status passed to
        /// onSelfAppearanceChange only redraws the page; this field decides what doAction does on
        /// the next click and which sub-cases the handlers take.
        /// </summary>
        private eStatus status;
        /// <summary>
        /// The extra grid row for the chosen file. Grid clears remove it, but the same row object
        /// is added back after each rebuild; setUpdateCandidate creates a new one once this row is
        /// null or no longer in the grid.
        /// </summary>
        private DataGridViewRow row_update;
        /// <summary>
        /// Variant forced through the debug mode combo. While it is NONE, each write job gets
        /// autoUpdateVariant instead.
        /// </summary>
        private CommonResources.eUploadVariant updateVariant;
        /// <summary>
        /// Variant derived from the running firmware version. Below 1.300 for a MUC upload, or
        /// below 1.313 for a PLC distribution upload, it becomes BOOTCODE, otherwise STANDARD;
        /// without a parsable version it keeps this STANDARD default.
        /// </summary>
        private CommonResources.eUploadVariant autoUpdateVariant = CommonResources.eUploadVariant.STANDARD;
        private CommonResources.eUploadType uploadType;
        /// <summary>
        /// While false, onWizardToUCtrlPage drops every incoming message. The timeout branch of
        /// doAction clears it, and selectFw sets it again.
        /// </summary>
        private bool ready = true;
        /// <summary>
        /// Serialises onWizardToUCtrlPage, onTimeoutOccored and doAction. C# locks are reentrant
        /// for the owning thread, so doAction can call itself while holding it.
        /// </summary>
        private object lockUnit = new object();
        /// <summary>
        /// True only while the page is driven by an UPLOAD_FIRMWARE command. OnARCAutoAction does
        /// nothing otherwise, and a click on the action button by hand clears it.
        /// </summary>
        private bool isAutoremote = false;
        /// <summary>
        /// Job most recently handed to the wizard. Every step replaces it with a new job, and the
        /// reset paths zero its message counters before that.
        /// </summary>
        private DeviceJob dj;
        /// <summary>
        /// File name only, used in the FileSelected status text and the visualisation; filepath
        /// holds the full path that each write job receives.
        /// </summary>
        private string filename;
        private string filepath;

        /// <summary>
        /// Device kind text inserted into the CheckFile_Reading_Error message. It is set at the end
        /// of the constructor from DeviceType and the firmware version.
        /// </summary>
        private string MUC_Type_Text = "";

        private Color ColorDefault = Color.FromArgb(0xEE, 0xEE, 0xEE);
        /// <summary>
        /// Candidate row colours: the first marks a failed transfer, the second a completed one,
        /// and the default yellow marks a file that is selected, checked or uploading.
        /// </summary>
        private Color ColorUpdateCandidate_Failed = Color.FromArgb(0xFF, 0x66, 0x33);
        private Color ColorUpdateCandidate_OK = Color.FromArgb(0xCC, 0xFF, 0xCC);
        private Color ColorUpdateCandidate_Default = Color.FromArgb(0xFF, 0xFF, 0x99);
        /// <summary>
        /// True while the mouse is over the window size combo. onWizardToUCtrlPage does not
        /// overwrite the combo text then, so a choice being made is not replaced.
        /// </summary>
        private  bool cbOpened = false;

        // debug
        private int debugCounter = 0;

        // ------------------------------------------------------------------------------------------

        private enum ARCActionCmds
        {
            /// <summary>
            /// Actions of the remote-control path. Select_Fw and Transmit run doAction; Done,
            /// Error, CheckFile_Error and Timeout only send a reply string to the controller in
            /// OnARCAutoAction.
            /// </summary>
            Select_Fw = 0,
            Transmit = 1,
            Done = 2,
            Error = 3,
            CheckFile_Error = 4,
            Timeout = 5
        }
        // - ENUM --------------------------------------------------------------------------------
        private enum eStatus
        {
            /// <summary>
            /// The numbers carry no order and are only compared for equality.
            /// onSelfAppearanceChange casts the value to int for FocusedNextSPointID, so Ready goes
            /// out as 40 and Transmit as 3, and every value must stay distinct.
            /// </summary>
            ReadingFirmewareList = 0,
            Idle = 1,
            FileSelected = 10,
            CheckFile = 2,
            CheckFile_OK = 20,
            CheckFile_Error = 30,
            Ready = 40,
            Transmit = 3,
            Transmitting = 50,
            Finished = 4,
            Finishing = 60,
            Error = 5,
            CheckFile_Reading_Error = 70,
            /// <summary>
            /// Only ever passed as an appearance to onSelfAppearanceChange from onTimeoutOccored;
            /// setStatus is not called with it in this class.
            /// </summary>
            TimeoutOccored = 1000
        }
        #endregion

        /// <summary>
        /// Last shared firmware list shown by UC_FW_Upload_VisibleChanged. It is compared by
        /// reference, so the grid is rebuilt only when a read has stored a new list object.
        /// </summary>
        List<string> commonUCtrlFWList;

        // ####################################################################################################

        #region ENTRY

        public UC_FW_Upload(string pageID, MUC_Device muc, CommonResources.eUploadType uploadType) :
            base(pageID)
        {
            // uploadType is set first because the switch below, Firmeware_read, SendRequest and
            // every title choice read it.
            this.uploadType = uploadType;
            MUC_ref = muc;
            

            InitializeComponent();

            // The parser gets its search list here. SendRequest builds and sets a fresh list again
            // before each read.
            ParserObj = new ResponseParser();
            switch (uploadType)
            {
                case CommonResources.eUploadType.MUC:
                    SearchList searchList_muc_main = ParserObj.BuildReadFwListSearchList();
                    ParserObj.SetSearchList(searchList_muc_main);

                    // Takes version-like pieces, one digit, a dot, then any digits, from the
                    // firmware string. 'V 1.212' yields '1.212', below 1.300, so BOOTCODE. Version
                    // compares minor parts as numbers, so '1.31' (minor 31) is below 1.300 too.
                    // Each match overwrites the previous result, so the last parsable one wins; a
                    // match such as '1.' makes Version throw and is skipped.
                    string sMUC_main_FirmwareVersion = "[0-9]\\.[0-9]{0,}";
                    Regex regexMUC_main_FirmwareVersion = new Regex(sMUC_main_FirmwareVersion);
                    MatchCollection matchesMUC_main_FirmwareVersion = regexMUC_main_FirmwareVersion.Matches(MUC_ref.CurrentFirmware);
                    for (int i = 0; i < matchesMUC_main_FirmwareVersion.Count; i++)
                    {
                        try
                        {
                            Version v1 = new Version(matchesMUC_main_FirmwareVersion[i].Value);
                            Version v2 = new Version("1.300");
                            if (v1 < v2)
                                autoUpdateVariant = CommonResources.eUploadVariant.BOOTCODE;
                            else
                                autoUpdateVariant = CommonResources.eUploadVariant.STANDARD;
                        }
                        catch { }
                    }
                    break;
                case CommonResources.eUploadType.PLCDIST:
                    SearchList searchList_muc_plc = ParserObj.BuildReadFwPLCDistListSearchList();
                    ParserObj.SetSearchList(searchList_muc_plc);

                    // Same derivation as for the main firmware but with 1.313 as the limit:
                    // '1.313' gives STANDARD, '1.312' gives BOOTCODE.
                    string sMUC_plc_FirmwareVersion = "[0-9]\\.[0-9]{0,}";
                    Regex regexMUC_plc_FirmwareVersion = new Regex(sMUC_plc_FirmwareVersion);
                    MatchCollection matchesMUC_plc_FirmwareVersion = regexMUC_plc_FirmwareVersion.Matches(MUC_ref.CurrentFirmware);
                    for (int i = 0; i < matchesMUC_plc_FirmwareVersion.Count; i++)
                    {
                        try
                        {
                            Version v1 = new Version(matchesMUC_plc_FirmwareVersion[i].Value);
                            Version v2 = new Version("1.313");
                            if (v1 < v2)
                                autoUpdateVariant = CommonResources.eUploadVariant.BOOTCODE;
                            else
                                autoUpdateVariant = CommonResources.eUploadVariant.STANDARD;
                        }
                        catch { }
                    }
                    break;
            }



            // events
            CommonInterface.OnDebug += OnDebug;

            // DEBUG Mode
            if (VersionInfo.DEBUG_MODE)
            {
                // Debug mode shows the variant combo at index 0, which
                // comboBoxMode_SelectedIndexChanged maps to NONE, so the automatic variant stays
                // in use until another index is chosen.
                labelMode.Visible = true;
                comboBoxMode.Visible = true;
                comboBoxMode.SelectedIndex = 0;
            }

            // var
            filename = null;
            filepath = null;

            // Status
            setStatus( eStatus.ReadingFirmewareList);
            // The page starts in ReadingFirmewareList. The first parsed DEVJOB1R_STOP reply moves
            // it to Idle; later reads leave the status as it is.
            onSelfAppearanceChange(eStatus.ReadingFirmewareList);
            uC_File_Transfer_Visualisation.Enabled = true;

            #region UCS
            // - UCS -
            uC_File_Transfer_Visualisation.setMUC_ref(MUC_ref);
            // The visualisation gets the device and its type so its images and counts can match
            // the device.
            uC_File_Transfer_Visualisation.DeviceType = MUC_ref.DeviceType;
            
            // - CONFIG -
            this.comboBoxTransferPacketWindowSize.Text = CommonData.CommonResources.fileUpload_windowSize.ToString();
            #endregion


            // -
            dj = null;

            // - TEXTBOX -
            Color c = this.textBoxStatus.BackColor;
            // Reading BackColor and assigning it back after ReadOnly keeps the box's normal colour
            // instead of the grey a read-only TextBox shows by default.
            textBoxStatus.ReadOnly = true;
            textBoxStatus.BackColor = c;

            // -
            OnUCtrlLoaded();
            // The title is centred now; labelTitle_TextChanged re-centres it whenever a status
            // change sets new text.
            setPosHorizontalCenter(this, labelTitle);

            // - HELP -
            if ( MUC_ref != null)
            {
                // Builds the device text for the file check error. GPRS kinds add '/DSL' when
                // CompareVersion against 2.200 is not negative, so a firmware at 2.200 gives
                // 'GPRS/DSL'. Device types not listed leave the text empty.
                switch (MUC_ref.DeviceType)
                {
                    case eDeviceType.GPRS:
                        if (CommonData.CommonResources.CompareVersion(MUC_ref.CurrentFirmware, "2.200") < 0)
                            MUC_Type_Text = "GPRS";
                        else
                            MUC_Type_Text = "GPRS/DSL";
                        break;
                    case eDeviceType.DC_GPRS:
                        if (CommonData.CommonResources.CompareVersion(MUC_ref.CurrentFirmware, "2.200") < 0)
                            MUC_Type_Text = "DC GPRS";
                        else
                            MUC_Type_Text = "DC GPRS/DSL";
                        break;
                    case eDeviceType.PLC:
                        MUC_Type_Text = "PLC";
                        break;
                    case eDeviceType.BUSCHJAEGER_PLC:
                        MUC_Type_Text = "PLC Buschjäger";
                        break;
                    case eDeviceType.BUSCHJAEGER_GPRS:
                        MUC_Type_Text = "GPRS Buschjäger";
                        break;
                }
            }
        }

        /// <summary>
        /// Handler for the global debug switch, registered in the constructor. Turning it off hides
        /// the combo and resets the forced variant to NONE, so later jobs use autoUpdateVariant
        /// again.
        /// </summary>
        public void OnDebug( bool onOff)
        {
            if (onOff)
            {
                this.labelMode.Visible = true;
                this.comboBoxMode.Visible = true;
                this.comboBoxMode.SelectedIndex = 0;
            }
            else
            {
                this.labelMode.Visible = false;
                this.comboBoxMode.Visible = false;
                updateVariant = CommonResources.eUploadVariant.NONE;
            }
        }

        /// <summary>
        /// Entry for remote-control commands: cmds[0] is the command id, compared in upper case,
        /// and cmds[1] the firmware path. Only UPLOAD_FIRMWARE is handled; it marks the page
        /// remote-driven and starts Select_Fw. Arrays with fewer than two entries are ignored.
        /// </summary>
        public override void OnARCCtrlToUCtrlPage(object[] cmds)
        {            
            if (cmds != null && cmds.Length >= 2)
            {
                string cmdID = cmds[0].ToString().ToUpper();
                switch (cmdID)
                {
                    case "UPLOAD_FIRMWARE":
                        isAutoremote = true;
                        string filepath = cmds[1].ToString();
                        this.OnARCAutoAction( ARCActionCmds.Select_Fw, filepath);
                        break;
                }
            }
        }

        /// <summary>
        /// Dispatcher of the remote-control path, called from the entry above and from
        /// onSelfAppearanceChange as the status advances. Select_Fw runs selectFw and, when a path
        /// was accepted, doAction, which in FileSelected starts the check. Transmit runs doAction
        /// again, which in Ready or CheckFile_OK starts the upload. The other actions only report
        /// back.
        /// </summary>
        private void OnARCAutoAction( params object[] cmds)
        {
            // isAutoremote
            if (!isAutoremote)
                return;

            // CmdID
            if (cmds == null || cmds.Length <= 0)
                return;
            if (!(cmds[0] is ARCActionCmds))
                return;

            // -
            ARCActionCmds cmdID = (ARCActionCmds)cmds[0];
            switch (cmdID)
            {               
                case ARCActionCmds.Select_Fw:
                    // cmds[1] is read without a length check; the only Select_Fw call comes from
                    // OnARCCtrlToUCtrlPage, which has already required two entries.
                    string filepath = cmds[1].ToString();
                    if (this.selectFw(filepath))
                        doAction();
                    break;
                case ARCActionCmds.Transmit:
                    doAction();
                    break;
                case ARCActionCmds.Done:
                    //val:"Available, Error, Issue, OK, Timeout"
                    SendARCCmdsToARCCtrl( this, "OK");
                    break;
                case ARCActionCmds.Timeout:
                    SendARCCmdsToARCCtrl( this, "Timeout");
                    break;
                case ARCActionCmds.Error:
                    SendARCCmdsToARCCtrl( this, "Error");
                    break;
                case ARCActionCmds.CheckFile_Error:
                    SendARCCmdsToARCCtrl( this, "Error_CheckFile");
                    break;
            }
        }        
        #endregion

        // ####################################################################################################

        #region Function

        public void Firmeware_read(CommonData.eReadSource source)
        {
            // Builds the list request that matches the upload kind and sends it. source travels
            // with the MsgJob, so a read started by refresh is marked REFRESH.
            RequestGenerator ReqGen = new RequestGenerator();
            TID_List TIDs = null;
            XmlDocument doc = null;
            switch (uploadType)
            {
                case CommonResources.eUploadType.MUC:
                    doc = ReqGen.Build_FwList_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TIDs);
                    break;
                case CommonResources.eUploadType.PLCDIST:
                    doc = ReqGen.Build_FwPLCDistList_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TIDs);
                    break;
            }
            SendRequest(doc, TIDs, source);
        }

        /// <summary>
        /// Wraps one read request in a read job. The job id is pageID plus 'R', its root message is
        /// DEVJOB1R_START, and its single MsgJob carries the request document. Status becomes BUSY
        /// before the wizard gets the message; only the parse in the DEVJOB1R_STOP handler sets
        /// COMPLETED or ERROR, which refresh waits for before it reads again.
        /// </summary>
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs, eReadSource source)
        {
            // The TIDs are stored for the response parse; a second read before the reply replaces
            // them.
            RequestTID_ref = RequestTIDs;
            SearchList subSearchList = null;

            switch (uploadType)
            {
                case CommonResources.eUploadType.MUC:
                    subSearchList = ParserObj.BuildReadFwListSearchList();
                    ParserObj.SetSearchList(subSearchList);

                    break;
                case CommonResources.eUploadType.PLCDIST:
                    subSearchList = ParserObj.BuildReadFwPLCDistListSearchList();
                    ParserObj.SetSearchList(subSearchList);
                    break;
            }


            // -
            Msg WizardMsg = new Msg(eCommandID.DEVJOB1R_START);
            WizardMsg.userCtrlPage = this;
            dj = new DeviceJob((this.pageID + "R"), "R", this);
            // Read jobs use the same response time limit as the upload jobs built in doAction.
            dj.ResponseTimeoutValue_Max = CommonResources.fileUpload_timeout;
            dj.RootMsgReference = WizardMsg;

            // SUB COMMAND
            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            mj.ReadSource = source;
            dj.addMsgJob(mj);
            mj.XSmlReqDoc = doc;

            // MSG
            WizardMsg.deviceJob = dj;

            //
            Status = eState.BUSY;
            onUCtrlPageToWizard(WizardMsg);
        }

        #endregion

        // ####################################################################################################

        #region Entry/Exit: Wizard -> UCtrlPage

        private void setUpdateCandidate( string name, string version, string status, Color color)
        {
            // Creates or updates the single candidate row. A new row is added when none exists or
            // the stored row has been cleared out of the grid; otherwise only non-null arguments
            // overwrite cells, so (null, null, 'failed', colour) keeps name and version and
            // changes only the status. The colour is then applied and the selection cleared; any
            // exception is swallowed.
            try
            {
                DataGridViewRowCollection rows = dataGridViewFirmwarList.Rows;
                if (row_update == null || !rows.Contains(row_update))
                {
                    // Life of the row: selectFw adds ('Update candidate', '-------', 'analyzing');
                    // the file check sets the version and 'checked'; DEVJOB4W_STOP sets 'ready to
                    // upload'; doAction sets 'uploading'; the end sets 'ok' or 'failed'.
                    int index = rows.Add(name, version, status);
                    row_update = rows[index];
                }
                else
                {
                    if (name != null)
                        row_update.Cells[0].Value = name;
                    if (version != null)
                        row_update.Cells[1].Value = version;
                    if (status != null)
                        row_update.Cells[2].Value = status;
                }
                row_update.DefaultCellStyle.BackColor = color;
                dataGridViewFirmwarList.ClearSelection();
            }
            catch { }
        }

        /// <summary>
        /// Single handler for all wizard replies. The window size combo is first synced to the
        /// shared setting; then, under lockUnit and only while ready is true, the message is
        /// dispatched on its CommandID. The cases parse read results, show progress, move the
        /// status on and often answer the wizard with DEVJOB4W_STOP_RSP. An exception ends handling
        /// of the message, keeping whatever was already changed.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
          try
          {
            #region dgl_title
            try
            { 
                System.Console.WriteLine(cbOpened);
                // The combo mirrors the shared window size, which another page may have changed,
                // unless the mouse is on it.
                if (!cbOpened)
                {
                    if (comboBoxTransferPacketWindowSize.Text != CommonData.CommonResources.fileUpload_windowSize.ToString())
                        comboBoxTransferPacketWindowSize.Text = CommonData.CommonResources.fileUpload_windowSize.ToString();
                }
         }
            catch
            {
            }
            #endregion

            lock (lockUnit)
            {
                if (ready)
                {
                    

                    if (TimeoutOccored) // remove timeout info and switch back to other language
                    {
                        TimeoutOccored = false;
                        // The first message after a timeout restores the normal info panel and
                        // redraws the current status, replacing the abort button text.
                        uCtrlInfo.switchToLanguage(true);
                        onSelfAppearanceChange(this.status);
                    }
                    
                    #region MSG
                    System.Console.WriteLine(msg.CommandID);
                    switch (msg.CommandID)
                    {
                        case eCommandID.DEVJOB1R_STOP:
                            {
                                
                                // The job's handled sub-jobs are read from the start and only the
                                // first is used. Without a handled sub-job the reply is ignored
                                // and the status stays BUSY, so refresh will not start a new read.
                                DeviceJob job = (DeviceJob)msg.deviceJob;
                                job.resetSeeking_NextHandledIMsgJob();
                                IMsgJob subJobAbst = job.getNextHandledMsgJob();
                                

                                
                                if(subJobAbst != null)
                                {
                                    MsgJob subJob = (MsgJob)subJobAbst;

                                    Wizard.PrettyPrintXML(subJob.XSmlResDoc, Encoding.Unicode);

                                    bool success = false;
                                    // The response is matched against the stored request TIDs
                                    // using the search list set in SendRequest.
                                    success = ParserObj.ParseWithSearchList(subJob.XSmlResDoc, this.RequestTID_ref, true);
                                    // The grid is rebuilt only when parsing succeeds. On failure,
                                    // the grid and the status are left as they were, and the busy
                                    // state ends as ERROR so that a refresh can read again.
                                    if (!success)
                                        Status = eState.ERROR;
                                    if (success)
                                    {
                                        {
                                            Status = eState.COMPLETED;

                                            // CHECK RESPONSE
                                            CheckReadResponse(ParserObj);

                                            // clear data list
                                            dataGridViewFirmwarList.Rows.Clear();

                                            // common controller data
                                            List<string> fwList = new List<string>();
                                            string cmnUCtrlData = "";

                                            switch (uploadType)
                                            {
                                                case CommonResources.eUploadType.MUC:
                                                    // Each entry of the read list is one firmware slot
                                                    // holding three values: its name and its version,
                                                    // both hex text passed through HexStr2OctetStr, and
                                                    // an active flag.
                                                    foreach (ObisObj l1 in ((ObisList)ParserObj.result.searchList.Entry["GeraeteIdentifikation_FwListe"].value).ElementList.Values)
                                                    {
                                                        ObisList l = (ObisList)l1.value;

                                                        // - HEX_BIN0/val -
                                                        string HEX_BIN0 = "";
                                                        HEX_BIN0 = l.ElementList["0x8181C78208FF"].value.ToString();
                                                        HEX_BIN0 = CommonData.Converter.HexStr2OctetStr(HEX_BIN0);

                                                        // - HEX_BIN1/val -
                                                        string HEX_BIN1 = "";
                                                        HEX_BIN1 = l.ElementList["0x818100020000"].value.ToString();
                                                        string FW_Version = CommonData.Converter.HexStr2OctetStr(HEX_BIN1);

                                                        // - BOOLEAN0/val -
                                                        string BOOLEAN0 = "";
                                                        BOOLEAN0 = l.ElementList["0x8181C7820EFF"].value.ToString();
                                                        string activeName = "";
                                                        // The flag is compared as text; a boolean value
                                                        // prints as 'True', which is shown as 'active',
                                                        // anything else as an empty cell.
                                                        if (BOOLEAN0 == "True")
                                                            activeName = "active";

                                                        try
                                                        {
                                                            // The slot whose name contains CURRENT, in any
                                                            // letter case, is taken as the running firmware. Its
                                                            // version re-derives autoUpdateVariant with the
                                                            // 1.300 limit, as in the constructor, and replaces
                                                            // MUC_ref.CurrentFirmware, so each read refreshes
                                                            // the variant.
                                                            if( HEX_BIN0 != null && HEX_BIN0.ToUpper().Contains("CURRENT"))
                                                            {
                                                                if (FW_Version != null)
                                                                {
                                                                    // determine autoUpdateVariant from CurrentFirmware
                                                                    string str = "[0-9]\\.[0-9]{0,}";
                                                                    Regex r = new Regex(str);
                                                                    MatchCollection m = r.Matches(FW_Version);
                                                                    for (int i = 0; i < m.Count; i++)
                                                                    {
                                                                        try
                                                                        {
                                                                            Version v1 = new Version(m[i].Value);
                                                                            Version v2 = new Version("1.300");
                                                                            if (v1 < v2)
                                                                                autoUpdateVariant = CommonResources.eUploadVariant.BOOTCODE;
                                                                            else
                                                                                autoUpdateVariant = CommonResources.eUploadVariant.STANDARD;
                                                                        }
                                                                        catch { }
                                                                    }
                                                                    MUC_ref.CurrentFirmware = FW_Version;
                                                                }
                                                            }
                                                            // -/-
                                                        }
                                                        catch { }

                                                        // - DGL ADD -
                                                        dataGridViewFirmwarList.Rows.Add(HEX_BIN0, FW_Version, activeName);
                                                        // Rows are also stored as 'name;version;active'
                                                        // text, e.g. 'CURRENT;1.300;active', under the
                                                        // shared key FWList; UC_FW_Upload_VisibleChanged
                                                        // splits them on ';' to rebuild its grid.
                                                        cmnUCtrlData = HEX_BIN0 + ";" + FW_Version + ";" + activeName;
                                                        fwList.Add(cmnUCtrlData);
                                                    }

                                                    // set common controller data
                                                    UCtrlPage.setCommonUCtrlData("FWList", fwList);

                                                    // Update candidate
                                                    if (row_update != null)
                                                        dataGridViewFirmwarList.Rows.Add(row_update);
                                                    // Re-adding the same candidate row object just
                                                    // before this keeps row_update inside the grid after
                                                    // the clear, so setUpdateCandidate goes on updating
                                                    // that row instead of adding another.
                                                    dataGridViewFirmwarList.ClearSelection();

                                                    // ready?
                                                    if (status != eStatus.ReadingFirmewareList)
                                                        break;

                                                    // Only the first read, made while the status is
                                                    // still ReadingFirmewareList, moves to Idle and
                                                    // answers the wizard; a later refresh leaves status
                                                    // and wizard untouched.
                                                    setStatus(eStatus.Idle);
                                                    onSelfAppearanceChange(status);

                                                    // response
                                                    Msg WizardMsg = new Msg(eCommandID.DEVJOB4W_STOP_RSP);
                                                    onUCtrlPageToWizard(WizardMsg);
                                                    break;
                                                case CommonResources.eUploadType.PLCDIST:

                                                    // determ PLC-Dist connection parameter
                                                    string plcFwVersion = "";
                                                    string plcFwVersionUpperBound = "";
                                                    string plcFwVersionLowerBound = "";
                                                    // - OBIS-Kennzahlen1 lesen -
                                                    foreach (ObisObj ol1 in ((ObisList)ParserObj.result.searchList.Entry["Transport_Fw_PLC_Dist_Info"].value).ElementList.Values)
                                                    {
                                                        string val = "";
                                                        // The PLC distribution read is one flat list, and
                                                        // values are picked by OBIS number: the version text
                                                        // is hex converted, while the upper and lower bounds
                                                        // keep their digits after '0x' is removed.
                                                        switch (ol1.path.obisNr)
                                                        {
                                                            case "0x818100030002": // HEX_BIN0/val
                                                                val = (String)ol1.value;
                                                                val = val.Replace("0x", "");
                                                                plcFwVersion = CommonData.Converter.HexStr2OctetStr(val);
                                                                break;
                                                            case "0x818100030003": // HEX_BIN0/val
                                                                val = (String)ol1.value;
                                                                val = val.Replace("0x", "");
                                                                plcFwVersionUpperBound = val;
                                                                break;
                                                            case "0x818100030004": // HEX_BIN0/val
                                                                val = (String)ol1.value;
                                                                val = val.Replace("0x", "");
                                                                plcFwVersionLowerBound = val;
                                                                break;
                                                        }
                                                    }

                                                    if( plcFwVersion.Length > 0)
                                                    {
                                                        string sFwVer = "";
                                                        string statusName = "";

                                                        try
                                                        {
                                                            // Bounds are parsed as decimal integers: '05' and
                                                            // '05' give 'ok', '03' and '05' give '03/05'. An
                                                            // empty or non-decimal bound throws, leaving both
                                                            // the status and the version column empty while the
                                                            // row is still added.
                                                            if (Convert.ToInt32(plcFwVersionLowerBound) == Convert.ToInt32(plcFwVersionUpperBound))
                                                                statusName = "ok";
                                                            else
                                                                statusName = plcFwVersionLowerBound + "/" + plcFwVersionUpperBound;

                                                            string str = "[0-9]\\.[0-9]{0,}";
                                                            Regex r = new Regex(str);
                                                            MatchCollection ms = r.Matches(plcFwVersion);
                                                            if (ms != null && ms.Count > 0)
                                                            {
                                                                for (int i = 0; i < ms.Count; i++)
                                                                {
                                                                    // The last version-like match in the text wins; with
                                                                    // no match the version column stays empty.
                                                                    sFwVer = ms[i].Value;
                                                                }
                                                            }
                                                        }
                                                        catch { }


                                                        dataGridViewFirmwarList.Rows.Add(plcFwVersion, sFwVer, statusName);
                                                    }
                                                    else
                                                    {
                                                        dataGridViewFirmwarList.Rows.Clear();
                                                    }

                                                    // Update candidate
                                                    if (row_update != null)
                                                        dataGridViewFirmwarList.Rows.Add(row_update);
                                                    dataGridViewFirmwarList.ClearSelection();

                                                    // ready?
                                                    if (status != eStatus.ReadingFirmewareList)
                                                        break;
                                                    setStatus(eStatus.Idle);
                                                    onSelfAppearanceChange(status);

                                                    // response
                                                    Msg WizardMsgFin = new Msg(eCommandID.DEVJOB4W_STOP_RSP);
                                                    onUCtrlPageToWizard(WizardMsgFin);
                                                    break;

                                            }
                                        }
                                    }
                                }
                                
                            }
                            break;

                        // Sub-job errors change nothing on this page.
                        case eCommandID.SUBJOB3W_ERROR:
                            break;

                        // The transfer broke off: progress shows the final packet counts, the
                        // animation stops, status becomes Error, the wizard gets STOP_RSP and the
                        // candidate row turns 'failed'. The _RSP variant below is handled
                        // identically.
                        case eCommandID.SUBJOB3W_CONNECTIONPROBLEM:
                            // DISPLAY: PACKET STATUS
                            if (msg.deviceJob != null && msg.deviceJob is DeviceJob)
                            {
                                DeviceJob tmpJob = (DeviceJob)msg.deviceJob;
                                uC_File_Transfer_Visualisation.setValue(
                                    (long)tmpJob.firmwareUpdate_fileSize_handled,
                                    (long)tmpJob.firmwareUpdate_fileSize,
                                    tmpJob.firmwareUpdate_requestCount_handled,
                                    tmpJob.firmwareUpdate_requestCount_max,
                                    UC_File_Transfer_Visualisation.eFillTower.FillTowerAll,
                                    UC_File_Transfer_Visualisation.eModus.Packets);

                                uC_File_Transfer_Visualisation.animateFileStop();
                                setStatus(eStatus.Error);
                                onSelfAppearanceChange(status);

                                Msg WizardMsg = new Msg(eCommandID.DEVJOB4W_STOP_RSP);
                                onUCtrlPageToWizard(WizardMsg);

                                setUpdateCandidate(null, null, "failed", ColorUpdateCandidate_Failed);
                            }

                            break;

                        // Connection loss during the file check: progress is shown by size in the
                        // first tower and the status becomes CheckFile_Reading_Error, whose button
                        // click in doAction returns to Idle. Unlike the transfer cases, the wizard
                        // gets no STOP_RSP here.
                        case eCommandID.SUBJOB2W_CONNECTIONPROBLEM:
                            if (msg.deviceJob != null && msg.deviceJob is DeviceJob)
                            {
                                DeviceJob tmpJob = (DeviceJob)msg.deviceJob;
                                uC_File_Transfer_Visualisation.setValue(
                                    (long)tmpJob.firmwareUpdate_fileSize_handled,
                                    (long)tmpJob.firmwareUpdate_fileSize,
                                    tmpJob.firmwareUpdate_requestCount_handled,
                                    tmpJob.firmwareUpdate_requestCount_max,
                                    UC_File_Transfer_Visualisation.eFillTower.FillTowerFirst,
                                    UC_File_Transfer_Visualisation.eModus.Size);
                            }
                            
                            setStatus(eStatus.CheckFile_Reading_Error);
                            onSelfAppearanceChange(status);
                            uC_File_Transfer_Visualisation.animateFileStop();
                            break;

                        case eCommandID.SUBJOB3W_CONNECTIONPROBLEM_RSP:
                            // DISPLAY: PACKET STATUS
                            if (msg.deviceJob != null && msg.deviceJob is DeviceJob)
                            {
                                DeviceJob tmpJob = (DeviceJob)msg.deviceJob;
                                uC_File_Transfer_Visualisation.setValue(
                                    (long)tmpJob.firmwareUpdate_fileSize_handled,
                                    (long)tmpJob.firmwareUpdate_fileSize,
                                    tmpJob.firmwareUpdate_requestCount_handled,
                                    tmpJob.firmwareUpdate_requestCount_max,
                                    UC_File_Transfer_Visualisation.eFillTower.FillTowerAll,
                                    UC_File_Transfer_Visualisation.eModus.Packets);

                                uC_File_Transfer_Visualisation.animateFileStop();
                                setStatus(eStatus.Error);
                                onSelfAppearanceChange(status);

                                Msg WizardMsg1 = new Msg(eCommandID.DEVJOB4W_STOP_RSP);
                                onUCtrlPageToWizard(WizardMsg1);

                                setUpdateCandidate(null, null, "failed", ColorUpdateCandidate_Failed);
                            }
                            break;

                        // This is the only place in the class that sets Finished: a timeout of the
                        // transmit sub-job shows the final packet counts, answers STOP_RSP and
                        // marks the candidate 'ok'.
                        case eCommandID.SUBJOB3W_TIMEOUT:

                            // DISPLAY: PACKET STATUS
                            if (msg.deviceJob != null && msg.deviceJob is DeviceJob)
                            {
                                DeviceJob tmpJob = (DeviceJob)msg.deviceJob;
                                uC_File_Transfer_Visualisation.setValue(
                                    (long)tmpJob.firmwareUpdate_fileSize_handled,
                                    (long)tmpJob.firmwareUpdate_fileSize,
                                    tmpJob.firmwareUpdate_requestCount_handled,
                                    tmpJob.firmwareUpdate_requestCount_max,
                                    UC_File_Transfer_Visualisation.eFillTower.FillTowerAll,
                                    UC_File_Transfer_Visualisation.eModus.Packets);

                                uC_File_Transfer_Visualisation.animateFileStop();
                                setStatus(eStatus.Finished);
                                onSelfAppearanceChange(status);

                                Msg WizardMsg2 = new Msg(eCommandID.DEVJOB4W_STOP_RSP);
                                onUCtrlPageToWizard(WizardMsg2);

                                setUpdateCandidate(null, null, "ok", ColorUpdateCandidate_OK);
                            }
                            break;

                        // Progress of the running upload. Once the handled request count reaches
                        // the maximum, e.g. 120 of 120, the status turns Finishing; the max > 0
                        // test keeps a job whose counts are still 0 of 0 from counting as done.
                        case eCommandID.DEVJOB3W_START_RSP:
                            if(!(msg.deviceJob is DeviceJob))
                                break;

                            DeviceJob job_p2 = (DeviceJob)msg.deviceJob;

                            // DISPLAY: PACKET STATUS
                            uC_File_Transfer_Visualisation.setValue(
                                (long)job_p2.firmwareUpdate_fileSize_handled,
                                (long)job_p2.firmwareUpdate_fileSize, 
                                job_p2.firmwareUpdate_requestCount_handled,
                                job_p2.firmwareUpdate_requestCount_max,
                                UC_File_Transfer_Visualisation.eFillTower.FillTowerAll,
                                UC_File_Transfer_Visualisation.eModus.Packets);

                            // PACKET: FINISHED?
                            System.Console.WriteLine("debugCounter: " + debugCounter);
                            if (job_p2.firmwareUpdate_requestCount_handled >= job_p2.firmwareUpdate_requestCount_max && job_p2.firmwareUpdate_requestCount_max > 0)
                            {
                                setStatus(eStatus.Finishing);
                                this.onSelfAppearanceChange(status);
                            }
                            break;

                        // End of a wizard round after the check. After CheckFile_Error nothing
                        // happens; otherwise progress is shown, the status becomes Ready and the
                        // candidate 'ready to upload'.
                        case eCommandID.DEVJOB4W_STOP:
                            // CHECK
                            if (status == eStatus.CheckFile_Error)
                                break;

                            // DISPLAY: PACKET STATUS
                            if (msg.deviceJob != null && msg.deviceJob is DeviceJob)
                            {
                                DeviceJob tmpJob = (DeviceJob)msg.deviceJob;
                                uC_File_Transfer_Visualisation.setValue(
                                    (long)tmpJob.firmwareUpdate_fileSize_handled,
                                    (long)tmpJob.firmwareUpdate_fileSize,
                                    tmpJob.firmwareUpdate_requestCount_handled,
                                    tmpJob.firmwareUpdate_requestCount_max, 
                                    UC_File_Transfer_Visualisation.eFillTower.FillTowerAll,
                                    UC_File_Transfer_Visualisation.eModus.Packets);
                            }

                            // Because the appearance passed below is Transmit while the stored
                            // status is Ready, a remote-driven page reaches
                            // OnARCAutoAction(Transmit) from onSelfAppearanceChange, and doAction
                            // then starts the upload straight away.
                            setStatus(eStatus.Ready);
                            // nur in die obere Reichweite springen, 
                            // da "onUCtrlPageToWizard" an dieser Stellt nicht von zwei Threads (sprich nicht vom Wizard und von dieser UC) aufgerufen werden kann
                            // wird nur ein Thread benutzt zum wechsel in die Buttonhöhe
                            this.onSelfAppearanceChange(eStatus.Transmit);
                            Msg WizardMsg3 = new Msg(eCommandID.DEVJOB4W_STOP_RSP);
                            onUCtrlPageToWizard(WizardMsg3);
                            setUpdateCandidate(null, null, "ready to upload", ColorUpdateCandidate_Default);
                            break;
                        // No connection during the check: only the progress is updated, while
                        // status and candidate row stay as they are.
                        case eCommandID.SUBJOB2W_NO_CONNECTION:
                            // DISPLAY: PACKET STATUS
                            if (msg.deviceJob != null && msg.deviceJob is DeviceJob)
                            {
                                DeviceJob tmpJob = (DeviceJob)msg.deviceJob;
                                uC_File_Transfer_Visualisation.setValue(
                                    (long)tmpJob.firmwareUpdate_fileSize_handled,
                                    (long)tmpJob.firmwareUpdate_fileSize,
                                    tmpJob.firmwareUpdate_requestCount_handled,
                                    tmpJob.firmwareUpdate_requestCount_max,
                                    UC_File_Transfer_Visualisation.eFillTower.FillTowerFirst,
                                    UC_File_Transfer_Visualisation.eModus.Size);
                            }

                            break;
                            
                        // File check done. A positive maximum request count is taken as a passed
                        // check: the candidate row gets a version from the job, the wizard gets
                        // STOP_RSP and the status becomes CheckFile_OK. A count of 0 gives
                        // CheckFile_Error, and the DEVJOB4W_STOP that may follow is then ignored.
                        case eCommandID.SUBJOB2W_STOP:
                            // CHECK FILE
                            // DISPLAY: FILE CHECK
                            if (msg.deviceJob != null && msg.deviceJob is DeviceJob)
                            {
                                DeviceJob tmpJob = (DeviceJob)msg.deviceJob;
                                if( tmpJob.firmwareUpdate_requestCount_max > 0)
                                {
                                    uC_File_Transfer_Visualisation.setValue(
                                        (long)tmpJob.firmwareUpdate_fileSize_handled,
                                        (long)tmpJob.firmwareUpdate_fileSize,
                                        tmpJob.firmwareUpdate_requestCount_handled,
                                        tmpJob.firmwareUpdate_requestCount_max,
                                        UC_File_Transfer_Visualisation.eFillTower.FillTowerFirst,
                                        UC_File_Transfer_Visualisation.eModus.Size);

                                    DataGridViewRowCollection rows = dataGridViewFirmwarList.Rows;
                                    try
                                    {
                                        string reg = @"\.[^.]*$";
                                        // The last extension is stripped and the text from the
                                        // first 'MUC' on is kept, so 'fw_MUC_2.3.sml' shows
                                        // 'MUC_2.3'. Without 'MUC', IndexOf gives -1, Substring
                                        // throws, and the stripped text is kept.
                                        string smlFileVersion = System.Text.RegularExpressions.Regex.Replace(tmpJob.firmwareUpdate_smlFileVersion, reg, string.Empty);
                                        try
                                        {
                                            smlFileVersion = smlFileVersion.Substring(smlFileVersion.IndexOf("MUC"), smlFileVersion.Length - smlFileVersion.IndexOf("MUC"));
                                        }
                                        catch { }

                                        setUpdateCandidate("Update candidate", smlFileVersion, "checked", ColorUpdateCandidate_Default);
                                    }
                                    catch { }
                                    Msg WizardMsgUpdateCandidate = new Msg(eCommandID.DEVJOB4W_STOP_RSP);
                                    onUCtrlPageToWizard(WizardMsgUpdateCandidate);

                                    setStatus(eStatus.CheckFile_OK);
                                    this.onSelfAppearanceChange(status);
                                }
                                else
                                {
                                    // CHECK NOT OK, MAYBE THE FILE IS CORRUPT
                                    setStatus(eStatus.CheckFile_Error);
                                    this.onSelfAppearanceChange(status);
                                }

                                uC_File_Transfer_Visualisation.animateFileStop();
                            }
                            break;
                    }
                    #endregion
                    
                }
                // - LOCK -
            }
          }
          catch
          {
          }
        }

        #endregion

        // ####################################################################################################

        public override void switchToLanguage(string lanId)
        {
            // The language switch needs no per-language work here. Resources are reapplied,
            // setStatus rewrites the status text in the new language, and the current station
            // point is redrawn.
            switch (lanId)
            {
                case Languages.DE:
                    break;
                case Languages.EN:
                    break;
            }
            CommonData.CommonResources.refreshComponentLanguages(this, null);
            this.setStatus(this.status);
            onSelfAppearanceChange( CurrentSPointID);
        }

        // ####################################################################################################

        #region Status

        // ------------------------------------------------------------------------------------------
        private void setStatus(eStatus status)
        {
            // The status is stored first, so later decisions see it even when no text is set. The
            // text is chosen by CurrentLanguageID, and a language other than DE or EN leaves the
            // box unchanged. FileSelected quotes filename, so the name must be set before this
            // call, as selectFw does.
            this.status = status;
            switch (CurrentLanguageID)
            {
                case Languages.DE:
                    switch (status)
                    {
                        case eStatus.ReadingFirmewareList:
                            textBoxStatus.Text = "Die Firmewareliste wird ausgelesen.";
                            break;
                        case eStatus.Idle:
                            textBoxStatus.Text = "Bitte eine Firmeware Datei auswählen.";
                            break;
                        case eStatus.FileSelected:
                            textBoxStatus.Text = "Die Firmwaredatei \"" + filename + "\" wurde ausgewählt. Bitte nächste Aktion wählen.";
                            break;
                        case eStatus.CheckFile:
                            textBoxStatus.Text = "Analysiere Firmwaredatei.\r\nBitte warten...";
                            break;
                        case eStatus.CheckFile_OK:
                            textBoxStatus.Text = "Die Firmwaredatei wurde analysiert.\r\nEine Anfrage bzgl. dem Status dieser Firmwaredatei ist an den MUC geschickt worden. Warte auf Antworten...";
                            break;
                        case eStatus.CheckFile_Error:
                            textBoxStatus.Text = "Die Firmwaredatei konnte nicht analysiert werden oder\r\nsie enthält Fehler.";
                            break;
                        case eStatus.Ready:
                            textBoxStatus.Text = "Die Firmwaredatei wurde analysiert und\r\nkann nun eingespielt werden.";
                            break;
                        case eStatus.CheckFile_Reading_Error:
                            textBoxStatus.Text = "Die Firmwaredatei konnte nicht analysiert werden.\r\nBitte überprüfen Sie, ob es sich um eine gültige "
                                + MUC_Type_Text + " MUC Firmware handelt?";
                            break;
                        case eStatus.Transmit:
                        case eStatus.Transmitting:
                            textBoxStatus.Text = "Die Firmwaredatei wird gerade hochgeladen.\r\nBitte warten Sie, bis dieser Prozess beendet ist...";
                            break;
                        case eStatus.Finishing:
                            textBoxStatus.Text = "Die Firmwaredatei wurde komplett hochgeladen und wird im Endgerät überprüft.\r\nBitte warten Sie, bis dieser Prozess beendet ist...";
                            break;
                        case eStatus.Finished:
                            textBoxStatus.Text = "Das Hochladen war erfolgreich.\r\nBitte aktuallisieren oder schließen Sie diese Ansicht.";
                            break;
                        case eStatus.Error:
                            textBoxStatus.Text = "Das Hochladen war nicht erfolgreich.\r\nBitte versuchen Sie es erneut.";
                            break;
                    }
                    break;

                case Languages.EN:
                    switch (status)
                    {
                        case eStatus.ReadingFirmewareList:
                            textBoxStatus.Text = "Reading the firmeware list.";
                            break;
                        case eStatus.Idle:
                            textBoxStatus.Text = "Please select a firmware file.";
                            break;
                        case eStatus.FileSelected:
                            textBoxStatus.Text = "The firmware file \"" + filename + "\" is selected. Please pick out next action.";
                            break;
                        case eStatus.CheckFile:
                            textBoxStatus.Text = "Analyzing firmware file.\r\nPlease wait...";
                            break;
                        case eStatus.CheckFile_OK:
                            textBoxStatus.Text = "The firmware file is analysed.\r\nA request has been sent to the MUC to take cognizance of the status of this firmware file. Waiting for responses...";
                            break;
                        case eStatus.CheckFile_Error:
                            textBoxStatus.Text = "Could not analyse the firmware file.\r\nMaybe it contains error?";
                            break;
                        case eStatus.Ready:
                            textBoxStatus.Text = "The firmware file is analysed.\r\nYou can start the upload process now.";
                            break;
                        case eStatus.CheckFile_Reading_Error:
                            textBoxStatus.Text = "Could not analyse the firmware file.\r\nPlease check whether this is a valid "
                                + MUC_Type_Text + " MUC firmware file?";
                            break;
                        case eStatus.Transmitting:
                            textBoxStatus.Text = "The upload process has been started.\r\nPlease wait...";
                            break;
                        case eStatus.Finishing:
                            textBoxStatus.Text = "The firmware file has been uploaded completely and will be reviewed in the device.\r\nPlease wait...";
                            break;
                        case eStatus.Finished:
                            textBoxStatus.Text = "The upload process was successful.\r\nPlease refresh or close this page.";
                            break;
                        case eStatus.Error:
                            textBoxStatus.Text = "The upload process was not successful.\r\nPlease try it again.";
                            break;
                    }
                    break;
            }
        }

        // - REFRESH -------------------------------------------------------------------------------
        public override void refresh()
        {
            // Reads again only when no read is running: SendRequest sets BUSY, and only a parsed
            // DEVJOB1R_STOP reply sets COMPLETED or ERROR.
            if (Status == eState.COMPLETED || Status == eState.ERROR || Status == eState.NONE)
            {
                StatusTag.StatusTagChange(this);
                Firmeware_read(CommonData.eReadSource.REFRESH);
            }
        }

        // - WRITE -------------------------------------------------------------------------------
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            // The requested values are remembered even when the base page forbids them. Later
            // calls passing lastWriteVisible or lastWriteEnabled reapply the request; in
            // onSelfAppearanceChange(Idle), for example, the first call sets lastWriteEnabled to
            // true and the second keeps the button enabled.
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;

            // visible
            if (IsWriteVisibleAllowed() && visible == true)
                buttonAction.Visible = visible;
            else
                buttonAction.Visible = false;

            // enabled
            if (IsWriteEnabledAllowed() && enabled == true)
                buttonAction.Enabled = enabled;
            else
                buttonAction.Enabled = false;
        }
        #endregion

        // ####################################################################################################

        #region CONNECTION

        // ------------------------------------------------------------------------------------------
        public override void onTimeoutOccored(object barker)
        {
            // Timeout of a job. Under lockUnit it sets TimeoutOccored, shows a notice in both
            // languages and turns the action button into an abort button. The next wizard message
            // clears the notice again, while a click runs the timeout branch of doAction. A null
            // barker or anything that is not a DeviceJob is ignored.
            lock (lockUnit)
            {
                if (barker != null)
                {
                    if (barker is DeviceJob)
                    {
                        TimeoutOccored = true;
                        DeviceJob job = (DeviceJob)barker;

                        uCtrlInfo.addInfo("DE", "Timeout ausgelöst\n\n", "Der MUC hat innerhalb der gesetzten Zeit nicht geantwortet.\nSie können warten oder abbrechen.", Color.DarkRed);
                        uCtrlInfo.addInfo("EN", "Timeout occored\n\n", "The MUC has not replied within the prescribed time. You can wait or abort.", Color.DarkRed);
                        uCtrlInfo.switchToLanguage();

                        onSelfAppearanceChange(eStatus.TimeoutOccored);
                        WriteButtonEnableVisible(true, true);
                    }
                }
            }
        }

        // ------------------------------------------------------------------------------------------
        public override void OnConnectionStatusChanged(Boolean connected)
        {
            // Losing the connection during transmission sends a fresh write job with
            // DEVJOB3W_START, built like the ones in doAction, then marks the upload as Error,
            // answers STOP_RSP and turns the candidate row 'failed'. Other statuses and a regained
            // connection change nothing.
            if (!connected)
            {
                if(status == eStatus.Transmit || status == eStatus.Transmitting)
                {
                    Msg WizardMsg = new Msg(eCommandID.DEVJOB3W_START);
                    WizardMsg.userCtrlPage = this;
                    dj = new DeviceJob((this.pageID + "W"), "W", this);
                    dj.ResponseTimeoutValue_Max = CommonResources.fileUpload_timeout;
                    dj.RootMsgReference = WizardMsg;
                    dj.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.IMMEDIATELY;

                    // firmreware
                    dj.firmwareUpdate_filePath = this.filepath;
                    dj.uploadType = uploadType;
                    // The debug override wins when set: with the combo at index 2, BOOTCODE is
                    // sent even if the firmware version gave STANDARD, and at index 0
                    // autoUpdateVariant is used.
                    dj.uploadVariant = (updateVariant == CommonResources.eUploadVariant.NONE) ? this.autoUpdateVariant : updateVariant;
                    MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, null);
                    dj.addMsgJob(mj);


                    // MSG
                    WizardMsg.deviceJob = dj;
                    onUCtrlPageToWizard(WizardMsg);
                    uC_File_Transfer_Visualisation.animateFileStop();
                    setStatus(eStatus.Error);
                    onSelfAppearanceChange(status);

                    Msg WizardMsgEnd = new Msg(eCommandID.DEVJOB4W_STOP_RSP);
                    onUCtrlPageToWizard(WizardMsgEnd);

                    setUpdateCandidate(null, null, "failed", ColorUpdateCandidate_Failed);
                }
            }
        }
        #endregion

        // ####################################################################################################

        #region Check part3

        // ------------------------------------------------------------------------------------------
        private void setButtonText(string text)
        {
            // While a timeout is pending, the abort text must stay, so status-driven labels are
            // dropped. onSelfAppearanceChange writes the abort text to buttonAction directly to
            // get past this check.
            if (!TimeoutOccored)
                this.buttonAction.Text = text;
        }

        // ------------------------------------------------------------------------------------------
        public override void onSelfAppearanceChange(object focusedNextSPointID)
        {
            // Redraws the page for a status that may differ from the stored one; the stored status
            // still decides sub-cases. Values that are not eStatus are ignored. The first switch
            // sets title and button text per language and upload kind and notifies OnARCAutoAction
            // for remote driving; the second sets images, the window size panel and the action
            // button.
            if (!(focusedNextSPointID is eStatus))
                return;

            eStatus iD = (eStatus)focusedNextSPointID;
            // The base page records the target as a number, the eStatus value cast to int.
            base.FocusedNextSPointID = (int)iD;

            // set status
            switch (CurrentLanguageID)
            {
                case Languages.DE:
                    switch (iD)
                    {
                        case eStatus.ReadingFirmewareList:
                            this.labelTitle.Text = "Firmware Liste auslesen";
                            break;
                        case eStatus.Idle:
                            switch(uploadType)
                            {
                                case CommonResources.eUploadType.MUC:
                                    this.labelTitle.Text = "Firmware-Datei auswählen";
                                    break;
                                case CommonResources.eUploadType.PLCDIST:
                                    this.labelTitle.Text = "PLC-Verteil-Firmware-Datei auswählen";
                                    break;
                            }
                            setButtonText("Firmware-Datei auswählen");
                            break;
                        case eStatus.CheckFile:
                            switch(uploadType)
                            {
                                case CommonResources.eUploadType.MUC:
                                    this.labelTitle.Text = "Firmware-Datei überprüfen";
                                    break;
                                case CommonResources.eUploadType.PLCDIST:
                                    this.labelTitle.Text = "PLC-Verteil-Firmware-Datei überprüfen";
                                    break;
                            }
                            setButtonText("Firmware-Datei überprüfen");
                            break;
                        case eStatus.Transmit:
                        case eStatus.Transmitting:
                        case eStatus.Finishing:
                            switch (uploadType)
                            {
                                case CommonResources.eUploadType.MUC:
                                    this.labelTitle.Text = "Firmware-Datei hochladen";
                                    break;
                                case CommonResources.eUploadType.PLCDIST:
                                    this.labelTitle.Text = "PLC-Verteil-Firmware-Datei hochladen";
                                    break;
                            }
                            setButtonText("Firmware-Datei hochladen");
                            // Only the Transmit appearance hands over to the remote-control path,
                            // which then starts the upload from Ready.
                            if (iD == eStatus.Transmit)
                                OnARCAutoAction(ARCActionCmds.Transmit);
                            break;
                        case eStatus.Finished:
                            switch (status)
                            {
                                case eStatus.Finished:
                                    switch (uploadType)
                                    {
                                        case CommonResources.eUploadType.MUC:
                                            this.labelTitle.Text = "Firmware-Datei komplett hochgeladen";
                                            break;
                                        case CommonResources.eUploadType.PLCDIST:
                                            this.labelTitle.Text = "PLC-Verteil-Firmware-Datei komplett hochgeladen";
                                            break;
                                    }
                                    setButtonText("Fertig");
                                    OnARCAutoAction(ARCActionCmds.Done);
                                    break;
                                case eStatus.Error:
                                    switch (uploadType)
                                    {
                                        case CommonResources.eUploadType.MUC:
                                            this.labelTitle.Text = "Firmware-Datei Sendevorgang abgebrochen";
                                            break;
                                        case CommonResources.eUploadType.PLCDIST:
                                            this.labelTitle.Text = "PLC-Verteil-Firmware-Datei Sendevorgang abgebrochen";
                                            break;
                                    }
                                    setButtonText("Neu laden");
                                    OnARCAutoAction(ARCActionCmds.Error);
                                    break;
                            }
                            break;

                        case eStatus.Error:
                            switch (uploadType)
                            {
                                case CommonResources.eUploadType.MUC:
                                    this.labelTitle.Text = "Firmware-Datei Sendevorgang abgebrochen";
                                    break;
                                case CommonResources.eUploadType.PLCDIST:
                                    this.labelTitle.Text = "PLC-Verteil-Firmware-Datei Sendevorgang abgebrochen";
                                    break;
                            }
                            setButtonText("Neu laden");
                            OnARCAutoAction(ARCActionCmds.Error);
                            break;
                        case eStatus.CheckFile_Error:
                        case eStatus.CheckFile_Reading_Error:
                            setButtonText("Neu beginnen");
                            OnARCAutoAction(ARCActionCmds.CheckFile_Error);
                            break;
                        case eStatus.TimeoutOccored:
                            buttonAction.Text = "Abbrechen";
                            OnARCAutoAction(ARCActionCmds.Timeout);
                            break;
                    }
                    break;
                case Languages.EN:
                    switch (iD)
                    {
                        case eStatus.ReadingFirmewareList:
                            this.labelTitle.Text = "Reading the firmeware list";
                            break;
                        case eStatus.Idle:
                            switch (uploadType)
                            {
                                case CommonResources.eUploadType.MUC:
                                    this.labelTitle.Text = "Select firmware file";
                                    break;
                                case CommonResources.eUploadType.PLCDIST:
                                    this.labelTitle.Text = "Select PLC-distribution-firmware file";
                                    break;
                            }
                            setButtonText("Select firmware-file");
                            break;
                        case eStatus.CheckFile:
                            switch (uploadType)
                            {
                                case CommonResources.eUploadType.MUC:
                                    this.labelTitle.Text = "Check firmware-file";
                                    break;
                                case CommonResources.eUploadType.PLCDIST:
                                    this.labelTitle.Text = "Check PLC-distribution-firmware file";
                                    break;
                            }
                            setButtonText("Check firmware-file");
                            break;
                        case eStatus.Transmit:
                        case eStatus.Transmitting:
                        case eStatus.Finishing:
                            switch (uploadType)
                            {
                                case CommonResources.eUploadType.MUC:
                                    this.labelTitle.Text = "Upload firmware-file";
                                    break;
                                case CommonResources.eUploadType.PLCDIST:
                                    this.labelTitle.Text = "Upload PLC-distribution-firmware file";
                                    break;
                            }
                            setButtonText("Upload firmware-file");
                            OnARCAutoAction(ARCActionCmds.Transmit);
                            break;
                        case eStatus.Finished:
                            switch (status)
                            {
                                case eStatus.Finished:
                                    switch (uploadType)
                                    {
                                        case CommonResources.eUploadType.MUC:
                                            this.labelTitle.Text = "Upload firmware-file complete";
                                            break;
                                        case CommonResources.eUploadType.PLCDIST:
                                            this.labelTitle.Text = "Upload PLC-distribution-firmware file complete";
                                            break;
                                    }
                                    setButtonText("Exit");
                                    OnARCAutoAction(ARCActionCmds.Done);
                                    break;
                                case eStatus.Error:
                                    switch (uploadType)
                                    {
                                        case CommonResources.eUploadType.MUC:
                                            this.labelTitle.Text = "Upload firmware-file aborted";
                                            break;
                                        case CommonResources.eUploadType.PLCDIST:
                                            this.labelTitle.Text = "Upload PLC-distribution-firmware file aborted";
                                            break;
                                    }
                                    setButtonText("Upload again");
                                    OnARCAutoAction(ARCActionCmds.Error);
                                    break;
                            }
                            break;

                        case eStatus.Error:
                            switch (uploadType)
                            {
                                case CommonResources.eUploadType.MUC:
                                    this.labelTitle.Text = "Upload firmware-file aborted";
                                    break;
                                case CommonResources.eUploadType.PLCDIST:
                                    this.labelTitle.Text = "Upload PLC-distribution-firmware file aborted";
                                    break;
                            }
                            setButtonText("Upload again");
                            OnARCAutoAction(ARCActionCmds.Error);
                            break;
                        case eStatus.CheckFile_Error:
                        case eStatus.CheckFile_Reading_Error:
                            setButtonText("Retry");
                            OnARCAutoAction(ARCActionCmds.CheckFile_Error);
                            break;
                        case eStatus.TimeoutOccored:
                            buttonAction.Text = "Abort";
                            OnARCAutoAction(ARCActionCmds.Timeout);
                            break;
                    }
                    break;
                default:
                    break;
            }

            #region chagne sth
            // - CHANGE STH -
            switch (iD)
            {
                // Error states show and enable the button, so the next click in doAction can
                // return to Idle.
                case eStatus.Error:
                case eStatus.CheckFile_Error:
                case eStatus.CheckFile_Reading_Error:
                    WriteButtonEnableVisible(true, true);
                    break;
                case eStatus.ReadingFirmewareList:
                    this.uC_File_Transfer_Visualisation.visibleToImageFile(false);
                    this.uC_File_Transfer_Visualisation.visibleToImageArrow(false);
                    this.uC_File_Transfer_Visualisation.visibleToImageMUC(false);
                    this.panelTransferPacketWindowSize.Visible = false;

                    WriteButtonEnableVisible(false, lastWriteEnabled);
                    break;
                case eStatus.Idle:
                    // Only a real return to Idle, not just an Idle appearance, drops the selected
                    // file: the file name display is cleared and the candidate row is removed from
                    // the grid and forgotten.
                    if (this.status == eStatus.Idle)
                    {
                        WriteButtonEnableVisible(lastWriteVisible, true);
                        this.uC_File_Transfer_Visualisation.setFilename("");

                        // delete update candidate
                        try
                        {
                            if (this.row_update != null)
                                dataGridViewFirmwarList.Rows.Remove(this.row_update);
                            this.row_update = null;
                        }
                        catch { }
                    }
                    this.uC_File_Transfer_Visualisation.visibleToImageFile(false);
                    this.uC_File_Transfer_Visualisation.visibleToImageArrow(false);
                    this.uC_File_Transfer_Visualisation.visibleToImageMUC(false);
                    this.panelTransferPacketWindowSize.Visible = false;

                    WriteButtonEnableVisible(true, lastWriteEnabled);
                    break;
                case eStatus.CheckFile:
                    // The button stays usable while a file is selected or being checked; in
                    // CheckFile a click does no further work in doAction.
                    if (this.status == eStatus.CheckFile || this.status == eStatus.FileSelected)
                        WriteButtonEnableVisible(lastWriteVisible, true);
                    this.uC_File_Transfer_Visualisation.visibleToImageFile(true);
                    this.uC_File_Transfer_Visualisation.visibleToImageArrow(false);
                    this.uC_File_Transfer_Visualisation.visibleToImageMUC(false);
                    this.panelTransferPacketWindowSize.Visible = false;

                    WriteButtonEnableVisible(true, lastWriteEnabled);
                    break;
                case eStatus.Transmit:
                    if (this.status != eStatus.CheckFile_OK && this.status == eStatus.Ready)
                        WriteButtonEnableVisible(lastWriteVisible, true);
                    this.uC_File_Transfer_Visualisation.visibleToImageFile(true);
                    this.uC_File_Transfer_Visualisation.visibleToImageArrow(true);
                    this.uC_File_Transfer_Visualisation.visibleToImageMUC(true);
                    this.panelTransferPacketWindowSize.Visible = true;

                    WriteButtonEnableVisible(true, lastWriteEnabled);
                    break;
                // While data is sent, the button is shown but disabled so no second job can be
                // started; Finishing keeps it disabled and also stops the file and arrow
                // animation.
                case eStatus.Transmitting:
                    this.uC_File_Transfer_Visualisation.visibleToImageFile(true);
                    this.uC_File_Transfer_Visualisation.visibleToImageArrow(true);
                    this.uC_File_Transfer_Visualisation.visibleToImageMUC(true);
                    this.panelTransferPacketWindowSize.Visible = true;

                    WriteButtonEnableVisible(true, false);
                    break;
                case eStatus.Finishing:
                    this.uC_File_Transfer_Visualisation.visibleToImageFile(true);
                    this.uC_File_Transfer_Visualisation.visibleToImageArrow(true);
                    this.uC_File_Transfer_Visualisation.visibleToImageMUC(true);
                    uC_File_Transfer_Visualisation.animateFileStop();
                    uC_File_Transfer_Visualisation.animateArrowStop();
                    this.panelTransferPacketWindowSize.Visible = true;

                    WriteButtonEnableVisible(true, false);
                    break;
                // Finished leaves only the device image, with its animation stopped, and enables
                // the button, whose click in doAction resets to Idle.
                case eStatus.Finished:
                    this.uC_File_Transfer_Visualisation.visibleToImageFile(false);
                    this.uC_File_Transfer_Visualisation.visibleToImageArrow(false);
                    this.uC_File_Transfer_Visualisation.visibleToImageMUC(true);
                    uC_File_Transfer_Visualisation.animateMucStop();
                    this.panelTransferPacketWindowSize.Visible = true;

                    WriteButtonEnableVisible(true, true);
                    break;
            }
            #endregion
        }
        #endregion
        // ####################################################################################################

        #region ACTIONS

        // ------------------------------------------------------------------------------------------
        private string chooseFile()
        {
            // Returns the chosen .sml path, or null when the dialog is cancelled; selectFw treats
            // null as nothing selected.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = Languages.noticeSelectFirmware();
            openFileDialog1.Filter = "Firmware (*.sml)|*.sml";
            openFileDialog1.Multiselect = false;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                return openFileDialog1.FileName;
            return null;
        }

        // ------------------------------------------------------------------------------------------
        private void UC_FW_Management_BackColorChanged(object sender, EventArgs e)
        {
            // The transfer visualisation follows the page's background colour.
            uC_File_Transfer_Visualisation.changeBackgroundColor(this.BackColor);
        }

        /// <summary>
        /// Marking the wheel event handled keeps scrolling over the combo from changing its value;
        /// the key handler below blocks typing the same way.
        /// </summary>
        private void comboBoxOptions_MouseWheel(object sender, MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;
        }

        private void comboBoxOptions_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        #endregion

        // ####################################################################################################

        #region Buttons

        // ------------------------------------------------------------------------------------------
        private void buttonStart_Click(object sender, EventArgs e)
        {
            this.uC_File_Transfer_Visualisation.animateFile();
            this.uC_File_Transfer_Visualisation.animateArrow();
            this.uC_File_Transfer_Visualisation.animateMuc();
        }

        // ------------------------------------------------------------------------------------------
        private void buttonStop_Click(object sender, EventArgs e)
        {
            this.uC_File_Transfer_Visualisation.animateFileStop();
            this.uC_File_Transfer_Visualisation.animateArrowStop();
            this.uC_File_Transfer_Visualisation.animateMucStop();
        }

        /// <summary>
        /// Takes a path from the dialog or a remote command. Animations stop and ready is set
        /// again, so wizard messages are accepted after a timeout reset. With a non-empty path the
        /// file becomes selected, the button is disabled, the candidate row shows 'analyzing' and
        /// the wizard gets STOP_RSP. It returns true only then, which callers require before they
        /// run doAction.
        /// </summary>
        private bool selectFw(string filepath)
        {
            bool handled = false;
            this.uC_File_Transfer_Visualisation.animateFileStop();
            this.uC_File_Transfer_Visualisation.animateArrowStop();
            this.uC_File_Transfer_Visualisation.animateMucStop();
            ready = true;
           
            if (filepath != null && filepath.Length > 0)
            {
                WriteButtonEnableVisible(lastWriteVisible, false);
                // set filename
                this.filename = System.IO.Path.GetFileName(filepath);
                this.filepath = filepath;
                setStatus(eStatus.FileSelected);
                this.uC_File_Transfer_Visualisation.setFilename(filename);

                // update candidate
                setUpdateCandidate("Update candidate", "-------", "analyzing", ColorUpdateCandidate_Default);
                Msg WizardMsg = new Msg(eCommandID.DEVJOB4W_STOP_RSP);
                this.onUCtrlPageToWizard(WizardMsg);

                handled = true;
            }
            return handled;
        }

        // -
        private void buttonAction_Click(object sender, EventArgs e)
        {
            // A click by hand ends remote-driven mode, so later status changes no longer start
            // remote actions or send replies.
            isAutoremote = false;
            doAction();
        }


        /// <summary>
        /// Does what the action button means for the stored status. From Idle it opens the file
        /// dialog and calls itself again, which in FileSelected starts the check. From Ready or
        /// CheckFile_OK it starts transmission. From a finished or failed state it resets to Idle.
        /// A pending timeout takes precedence over all of these.
        /// </summary>
        private void doAction()
        {
            // The recursive call from the Idle case runs on the same thread, so the reentrant lock
            // is taken again without blocking.
            lock (lockUnit)
            {
                // -
                if (TimeoutOccored)
                {
                    uCtrlInfo.switchToLanguage(true);
                    TimeoutOccored = false;
                    // With ready false, onWizardToUCtrlPage ignores every message until selectFw
                    // sets it true again.
                    ready = false;
                    this.uC_File_Transfer_Visualisation.setValue(0, 0, 0, 0, UC_File_Transfer_Visualisation.eFillTower.FillTowerFirst, UC_File_Transfer_Visualisation.eModus.Size);
                    this.uC_File_Transfer_Visualisation.setValue(0, 0, 0, 0, UC_File_Transfer_Visualisation.eFillTower.FillTowerLast, UC_File_Transfer_Visualisation.eModus.Size);

                    if (dj != null)
                    {
                        dj.MsgReqCount = 0;
                        dj.MsgRspCount = 0;
                    }

                    // START UPDATE-PROCESS
                    Msg WizardMsgStart = new Msg(eCommandID.DEVJOB3W_START);
                    WizardMsgStart.userCtrlPage = this;
                    dj = new DeviceJob((this.pageID + "W"), "W", this);
                    dj.ResponseTimeoutValue_Max = CommonResources.fileUpload_timeout;
                    dj.RootMsgReference = WizardMsgStart;
                    dj.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.IMMEDIATELY;

                    // firmreware
                    dj.firmwareUpdate_filePath = this.filepath;
                    dj.uploadType = uploadType;
                    dj.uploadVariant = (updateVariant == CommonResources.eUploadVariant.NONE) ? this.autoUpdateVariant : updateVariant;
                    MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, null);
                    dj.addMsgJob(mj);

                    // MSG
                    WizardMsgStart.deviceJob = dj;
                    this.onUCtrlPageToWizard(WizardMsgStart);

                    // After the abort the page shows file selection again; Idle also clears the
                    // file name and the candidate row in onSelfAppearanceChange.
                    setStatus(eStatus.Idle);
                    onSelfAppearanceChange(status);

                    return;
                }

                switch (status)
                {
                    case eStatus.Idle:
                        {
                            // A cancelled dialog leaves the status Idle; a chosen file makes
                            // selectFw set FileSelected, so the recursive call reaches the check
                            // case below.
                            string filepath = chooseFile();
                            if (this.selectFw(filepath))
                                doAction();
                            break;
                        }
                    case eStatus.FileSelected:
                    case eStatus.CheckFile:
                        {
                            // autoUpdateVariant for MUC and its values
                            bool ready = true;
                            // Only for a MUC upload, and only while autoUpdateVariant is NONE, the
                            // user picks the variant: Yes gives BOOTCODE, No STANDARD, Cancel
                            // stops here. This local ready hides the field of the same name.
                            if (uploadType != CommonResources.eUploadType.PLCDIST && autoUpdateVariant == CommonResources.eUploadVariant.NONE)
                            {  

                                DialogResult dialogResult = MessageBox.Show(Languages.noticeFirmwareVariant(), "Version", MessageBoxButtons.YesNoCancel);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    autoUpdateVariant = CommonResources.eUploadVariant.BOOTCODE;
                                }
                                else if (dialogResult == DialogResult.No)
                                {
                                    autoUpdateVariant = CommonResources.eUploadVariant.STANDARD;
                                }
                                else
                                {
                                    ready = false;
                                }
                            }
                            
                            // In CheckFile a click ends here; only FileSelected goes on to start
                            // the check.
                            if (!ready || status != eStatus.FileSelected)
                                break;

                            // check file...
                            WriteButtonEnableVisible(lastWriteVisible, false);
                            
                            // The file image animates while the check runs, and both towers are
                            // zeroed so counts from an earlier job do not show.
                            this.uC_File_Transfer_Visualisation.animateFile();

                            // reset packet counter display
                            this.uC_File_Transfer_Visualisation.setValue(0, 0, 0, 0, UC_File_Transfer_Visualisation.eFillTower.FillTowerFirst, UC_File_Transfer_Visualisation.eModus.Size);
                            this.uC_File_Transfer_Visualisation.setValue(0, 0, 0, 0, UC_File_Transfer_Visualisation.eFillTower.FillTowerLast, UC_File_Transfer_Visualisation.eModus.Size);

                            // CHECK UPDATE-FILE
                            Msg WizardMsgCheckPacket = new Msg(eCommandID.SUBJOB2W_START);
                            WizardMsgCheckPacket.userCtrlPage = this;
                            dj = new DeviceJob((this.pageID + "W"), "W", this);
                            dj.ResponseTimeoutValue_Max = CommonResources.fileUpload_timeout;
                            dj.RootMsgReference = WizardMsgCheckPacket;
                            dj.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.IMMEDIATELY;

                            // firmreware
                            dj.firmwareUpdate_filePath = this.filepath;
                            dj.uploadType = uploadType;
                            dj.uploadVariant = (updateVariant == CommonResources.eUploadVariant.NONE) ? this.autoUpdateVariant : updateVariant;
                            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, null);
                            dj.addMsgJob(mj);

                            // MSG
                            WizardMsgCheckPacket.deviceJob = dj;
                            // Status becomes CheckFile before the wizard gets the message, so a
                            // reply handled afterwards sees the check step instead of
                            // FileSelected.
                            setStatus(eStatus.CheckFile);
                            onSelfAppearanceChange(status);
                            this.onUCtrlPageToWizard(WizardMsgCheckPacket);
                            break;
                        }
                    case eStatus.Transmit:
                    case eStatus.CheckFile_OK:
                    case eStatus.Ready:
                        // The upload starts from Ready, reached after the wizard's DEVJOB4W_STOP,
                        // or from CheckFile_OK right after the check. The wizard gets
                        // DEVJOB3W_RESUME with a new write job, the status becomes Transmitting
                        // and the candidate row 'uploading'.
                        if (this.status == eStatus.Ready || this.status == eStatus.CheckFile_OK)
                        {
                            // SEND UPDATE --------------------------------------------------
                            WriteButtonEnableVisible(lastWriteVisible, false);
                            this.uC_File_Transfer_Visualisation.animateFile();
                            this.uC_File_Transfer_Visualisation.animateArrow();
                            this.uC_File_Transfer_Visualisation.animateMuc();

                            // Wizard packages are SENT (SUBJOB3W)
                            Msg WizardMsgContinueResume = new Msg(eCommandID.DEVJOB3W_RESUME);
                            WizardMsgContinueResume.userCtrlPage = this;
                            dj = new DeviceJob((this.pageID + "W"), "W", this);
                            dj.ResponseTimeoutValue_Max = CommonResources.fileUpload_timeout;
                            dj.RootMsgReference = WizardMsgContinueResume;
                            dj.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.IMMEDIATELY;

                            // firmreware
                            dj.firmwareUpdate_filePath = this.filepath;
                            dj.uploadType = uploadType;
                            dj.uploadVariant = (updateVariant == CommonResources.eUploadVariant.NONE) ? this.autoUpdateVariant : updateVariant;
                            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, null);
                            dj.addMsgJob(mj);

                            // MSG
                            WizardMsgContinueResume.deviceJob = dj;
                            setStatus(eStatus.Transmitting);
                            onSelfAppearanceChange(status);
                            this.onUCtrlPageToWizard(WizardMsgContinueResume);

                            // update candidate
                            setUpdateCandidate(null, null, "uploading", ColorUpdateCandidate_Default);

                            break;
                        }

                        // reset packet counter display
                        this.uC_File_Transfer_Visualisation.setValue(0, 0, 0, 0, UC_File_Transfer_Visualisation.eFillTower.FillTowerFirst, UC_File_Transfer_Visualisation.eModus.Size);
                        this.uC_File_Transfer_Visualisation.setValue(0, 0, 0, 0, UC_File_Transfer_Visualisation.eFillTower.FillTowerLast, UC_File_Transfer_Visualisation.eModus.Size);
                        if (dj != null)
                        {
                            dj.MsgReqCount = 0;
                            dj.MsgRspCount = 0;
                        }

                        // back to command select
                        this.focusStationPoint(1, true);
                        setStatus(eStatus.Idle);
                        onSelfAppearanceChange(status);
                        break;
                    case eStatus.Finished:
                        // reset packet counter display
                        this.uC_File_Transfer_Visualisation.setValue(0, 0, 0, 0, UC_File_Transfer_Visualisation.eFillTower.FillTowerFirst, UC_File_Transfer_Visualisation.eModus.Size);
                        this.uC_File_Transfer_Visualisation.setValue(0, 0, 0, 0, UC_File_Transfer_Visualisation.eFillTower.FillTowerLast, UC_File_Transfer_Visualisation.eModus.Size);
                        if (dj != null)
                        {
                            dj.MsgReqCount = 0;
                            dj.MsgRspCount = 0;
                        }

                        // back to command select
                        focusStationPoint(1, true);
                        setStatus(eStatus.Idle);
                        onSelfAppearanceChange(status);
                        break;

                    // After an error the same reset applies; Idle then removes the candidate row
                    // and file name in onSelfAppearanceChange, so the user starts from choosing a
                    // file.
                    case eStatus.Error:
                    case eStatus.CheckFile_Error:
                    case eStatus.CheckFile_Reading_Error:
                        // reset packet counter display
                        this.uC_File_Transfer_Visualisation.setValue(0, 0, 0, 0, UC_File_Transfer_Visualisation.eFillTower.FillTowerFirst, UC_File_Transfer_Visualisation.eModus.Size);
                        this.uC_File_Transfer_Visualisation.setValue(0, 0, 0, 0, UC_File_Transfer_Visualisation.eFillTower.FillTowerLast, UC_File_Transfer_Visualisation.eModus.Size);
                        if (dj != null)
                        {
                            dj.MsgReqCount = 0;
                            dj.MsgRspCount = 0;
                        }

                        // back to command select
                        focusStationPoint(1, true);
                        setStatus(eStatus.Idle);
                        onSelfAppearanceChange(status);
                        break;
                }
            }
        }

        #endregion

        // ####################################################################################################

        #region Events

        private void UC_FW_Management_EnabledChanged(object sender, EventArgs e)
        {
            // The visualisation is enabled and disabled together with the page.
            uC_File_Transfer_Visualisation.Enabled = this.Enabled;
        }

        #endregion

        private void comboBoxTransferPacketWindowSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToInt16 parses the selected text as a decimal number. The value is shared
            // through CommonResources and saved at once, and onWizardToUCtrlPage copies it back
            // into this combo when it has changed elsewhere.
            CommonData.CommonResources.fileUpload_windowSize = Convert.ToInt16(this.comboBoxTransferPacketWindowSize.Text);
            CommonData.Configuration.saveConfig();
        }

        private void pictureBoxInfo_MouseHover(object sender, EventArgs e)
        {
            string header, info;
            CommonData.Languages.noticeFirmwarePacketWindow(out header, out info);
            showToolTip(toolTip, this.pictureBoxInfo, header, info, 10000);
        }

        private void pictureBoxInfo_MouseLeave(object sender, EventArgs e)
        {
            hideToolTip(toolTip, this.pictureBoxInfo);
        }

        private void comboBoxTransferPacketWindowSize_MouseEnter(object sender, EventArgs e)
        {
            // Set while the mouse is over the combo, so the sync in onWizardToUCtrlPage leaves its
            // text alone.
            cbOpened = true;

        }

        private void comboBoxTransferPacketWindowSize_MouseLeave(object sender, EventArgs e)
        {
            cbOpened = false;
        }

        private void UC_FW_Upload_VisibleChanged(object sender, EventArgs e)
        {
            #region common Controller
            try
            {
                // When the page is shown and no read is running, a MUC page rebuilds its grid from
                // the shared FWList whenever that list object differs from the one shown. Entries
                // with fewer than three ';' parts are skipped, and the candidate row is added
                // back. A PLC distribution page keeps its grid.
                if (this.Visible && Status != eState.BUSY)
                {
                    switch(this.uploadType)
                    {
                        case CommonResources.eUploadType.MUC:
                            object commonUCtrlFWList_temp = UCtrlPage.getCommonUCtrlData("FWList");
                            if (commonUCtrlFWList_temp is List<string> && commonUCtrlFWList != commonUCtrlFWList_temp)
                            {
                                commonUCtrlFWList = (List<string>)commonUCtrlFWList_temp;
                                dataGridViewFirmwarList.Rows.Clear();
                                foreach (string cmnData in commonUCtrlFWList)
                                {
                                    string[] cmnDataParts = cmnData.Split(';');
                                    if (cmnDataParts.Length >= 3)
                                    {
                                        string HEX_BIN0 = cmnDataParts[0];
                                        string FW_Version = cmnDataParts[1];
                                        string activeName = cmnDataParts[2];
                                        dataGridViewFirmwarList.Rows.Add(HEX_BIN0, FW_Version, activeName);
                                    }
                                }

                                // Update candidate
                                if (row_update != null)
                                    dataGridViewFirmwarList.Rows.Add(this.row_update);
                                
                                dataGridViewFirmwarList.ClearSelection();
                            }
                            break;
                        case CommonResources.eUploadType.PLCDIST:
                            break;
                    }
                }
            }
            catch
            {
            }
            #endregion
        }

        private void labelTitle_TextChanged(object sender, EventArgs e)
        {
            setPosHorizontalCenter(this, labelTitle);
        }

        private void textBoxStatus_TextChanged(object sender, EventArgs e)
        {
            // Each new status text is scrolled to its end, so the latest lines stay in view.
            textBoxStatus.DeselectAll();
            textBoxStatus.SelectionStart = textBoxStatus.Text.Length;
            textBoxStatus.ScrollToCaret();
        }

        private void dataGridViewFirmwarList_KeyDown(object sender, KeyEventArgs e)
        {
            onForwardingKeyEvents(sender, e);
        }

        private void dataGridViewFirmwarList_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Cells are compared as strings through CommonResources.CompareObjects;
            // Convert.ToString turns a null cell value into an empty string.
            e.SortResult = CommonResources.CompareObjects( Convert.ToString(e.CellValue1), Convert.ToString(e.CellValue2));
            e.Handled = true;
        }

        private void dataGridViewFirmwarList_VisibleChanged(object sender, EventArgs e)
        {
            // The grid's scroll bar is forced on whenever the grid's visibility changes.
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }

        private void comboBoxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 of the debug combo restores the automatic variant; 1 and 2 force STANDARD or
            // BOOTCODE for every later write job.
            switch(comboBoxMode.SelectedIndex)
            {
                case 0:
                    updateVariant = CommonResources.eUploadVariant.NONE;
                    break;
                case 1:
                    updateVariant = CommonResources.eUploadVariant.STANDARD;
                    break;
                case 2:
                    updateVariant = CommonResources.eUploadVariant.BOOTCODE;
                    break;
            }
        }

        // ####################################################################################################

        #region Windows Form Designer generated code

        private IContainer components = null;
        /// <summary>
        /// Picture of file, arrow and device with progress display, driven through setValue, the
        /// image visibility calls and the animate methods.
        /// </summary>
        private UC_File_Transfer_Visualisation uC_File_Transfer_Visualisation;
        private Label labelTitle;
        /// <summary>
        /// Three columns, firmware name, version and status text; the candidate row uses the same
        /// layout.
        /// </summary>
        private DataGridView dataGridViewFirmwarList;
        private Button buttonAction;
        private Label labelStatus;
        private TextBox textBoxStatus;
        private Button buttonStop;
        private Button buttonStart;
        /// <summary>
        /// Lists window sizes from resources; its text is the shared fileUpload_windowSize.
        /// </summary>
        private ComboBox comboBoxTransferPacketWindowSize;
        private Label labelTransferPacketWindowSize;
        private DataGridViewTextBoxColumn FWName;
        private DataGridViewTextBoxColumn FwVersion;
        private DataGridViewTextBoxColumn FwActive;
        private PictureBox pictureBoxInfo;
        private Panel panelTransferPacketWindowSize;
        /// <summary>
        /// Variant override for debug mode, shown only while debug mode is on.
        /// </summary>
        private ComboBox comboBoxMode;
        private Label labelMode;

        /// <summary>
        /// Disposes the designer container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of the page. It also wires the handlers above: title text change, grid
        /// sorting, visibility and keys, action button, status box text, window size combo and the
        /// page's colour, enabled and visibility changes.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UC_FW_Upload));
            DataGridViewCellStyle alternatingRowsCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle fwNameCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle fwVersionCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle fwActiveCellStyle = new DataGridViewCellStyle();
            this.labelTitle = new Label();
            this.dataGridViewFirmwarList = new DataGridView();
            this.FWName = new DataGridViewTextBoxColumn();
            this.FwVersion = new DataGridViewTextBoxColumn();
            this.FwActive = new DataGridViewTextBoxColumn();
            this.buttonAction = new Button();
            this.labelStatus = new Label();
            this.textBoxStatus = new TextBox();
            this.buttonStop = new Button();
            this.buttonStart = new Button();
            this.comboBoxTransferPacketWindowSize = new ComboBox();
            this.labelTransferPacketWindowSize = new Label();
            this.pictureBoxInfo = new PictureBox();
            this.panelTransferPacketWindowSize = new Panel();
            this.uC_File_Transfer_Visualisation = new UC_File_Transfer_Visualisation();
            this.comboBoxMode = new ComboBox();
            this.labelMode = new Label();
            ((ISupportInitialize)(this.dataGridViewFirmwarList)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            this.panelTransferPacketWindowSize.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.TextChanged += new EventHandler(this.labelTitle_TextChanged);
            // 
            // dataGridViewFirmwarList
            // 
            this.dataGridViewFirmwarList.AllowUserToResizeColumns = false;
            this.dataGridViewFirmwarList.AllowUserToResizeRows = false;
            alternatingRowsCellStyle.BackColor = SystemColors.ControlLight;
            alternatingRowsCellStyle.ForeColor = Color.Black;
            alternatingRowsCellStyle.SelectionBackColor = Color.RoyalBlue;
            alternatingRowsCellStyle.SelectionForeColor = SystemColors.HighlightText;
            this.dataGridViewFirmwarList.AlternatingRowsDefaultCellStyle = alternatingRowsCellStyle;
            this.dataGridViewFirmwarList.BackgroundColor = SystemColors.ControlLightLight;
            columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersCellStyle.BackColor = SystemColors.Control;
            columnHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeadersCellStyle.ForeColor = Color.Black;
            columnHeadersCellStyle.SelectionBackColor = Color.Lavender;
            columnHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewFirmwarList.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.dataGridViewFirmwarList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewFirmwarList.Columns.AddRange(new DataGridViewColumn[] {
            this.FWName,
            this.FwVersion,
            this.FwActive});
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.ControlLightLight;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = Color.Black;
            defaultCellStyle.SelectionBackColor = Color.RoyalBlue;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridViewFirmwarList.DefaultCellStyle = defaultCellStyle;
            this.dataGridViewFirmwarList.GridColor = SystemColors.Control;
            resources.ApplyResources(this.dataGridViewFirmwarList, "dataGridViewFirmwarList");
            this.dataGridViewFirmwarList.MultiSelect = false;
            this.dataGridViewFirmwarList.Name = "dataGridViewFirmwarList";
            this.dataGridViewFirmwarList.RowHeadersVisible = false;
            this.dataGridViewFirmwarList.RowTemplate.Height = 16;
            this.dataGridViewFirmwarList.RowTemplate.ReadOnly = true;
            this.dataGridViewFirmwarList.RowTemplate.Resizable = DataGridViewTriState.False;
            this.dataGridViewFirmwarList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewFirmwarList.SortCompare += new DataGridViewSortCompareEventHandler(this.dataGridViewFirmwarList_SortCompare);
            this.dataGridViewFirmwarList.VisibleChanged += new EventHandler(this.dataGridViewFirmwarList_VisibleChanged);
            this.dataGridViewFirmwarList.KeyDown += new KeyEventHandler(this.dataGridViewFirmwarList_KeyDown);
            // 
            // FWName
            // 
            fwNameCellStyle.Font = new Font("Microsoft Sans Serif", 8F);
            this.FWName.DefaultCellStyle = fwNameCellStyle;
            resources.ApplyResources(this.FWName, "FWName");
            this.FWName.Name = "FWName";
            // 
            // FwVersion
            // 
            fwVersionCellStyle.Font = new Font("Microsoft Sans Serif", 8F);
            this.FwVersion.DefaultCellStyle = fwVersionCellStyle;
            resources.ApplyResources(this.FwVersion, "FwVersion");
            this.FwVersion.Name = "FwVersion";
            // 
            // FwActive
            // 
            fwActiveCellStyle.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FwActive.DefaultCellStyle = fwActiveCellStyle;
            resources.ApplyResources(this.FwActive, "FwActive");
            this.FwActive.Name = "FwActive";
            // 
            // buttonAction
            // 
            resources.ApplyResources(this.buttonAction, "buttonAction");
            this.buttonAction.Name = "buttonAction";
            this.buttonAction.UseVisualStyleBackColor = true;
            this.buttonAction.Click += new EventHandler(this.buttonAction_Click);
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // textBoxStatus
            // 
            resources.ApplyResources(this.textBoxStatus, "textBoxStatus");
            this.textBoxStatus.ForeColor = Color.DarkBlue;
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.TextChanged += new EventHandler(this.textBoxStatus_TextChanged);
            // 
            // buttonStop
            // 
            resources.ApplyResources(this.buttonStop, "buttonStop");
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new EventHandler(this.buttonStop_Click);
            // 
            // buttonStart
            // 
            resources.ApplyResources(this.buttonStart, "buttonStart");
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new EventHandler(this.buttonStart_Click);
            // 
            // comboBoxTransferPacketWindowSize
            // 
            this.comboBoxTransferPacketWindowSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTransferPacketWindowSize.FormattingEnabled = true;
            this.comboBoxTransferPacketWindowSize.Items.AddRange(new object[] {
            resources.GetString("comboBoxTransferPacketWindowSize.Items"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items1"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items2"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items3"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items4"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items5"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items6"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items7"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items8"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items9"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items10"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items11"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items12"),
            resources.GetString("comboBoxTransferPacketWindowSize.Items13")});
            resources.ApplyResources(this.comboBoxTransferPacketWindowSize, "comboBoxTransferPacketWindowSize");
            this.comboBoxTransferPacketWindowSize.Name = "comboBoxTransferPacketWindowSize";
            this.comboBoxTransferPacketWindowSize.SelectedIndexChanged += new EventHandler(this.comboBoxTransferPacketWindowSize_SelectedIndexChanged);
            this.comboBoxTransferPacketWindowSize.MouseEnter += new EventHandler(this.comboBoxTransferPacketWindowSize_MouseEnter);
            this.comboBoxTransferPacketWindowSize.MouseLeave += new EventHandler(this.comboBoxTransferPacketWindowSize_MouseLeave);
            // 
            // labelTransferPacketWindowSize
            // 
            resources.ApplyResources(this.labelTransferPacketWindowSize, "labelTransferPacketWindowSize");
            this.labelTransferPacketWindowSize.Name = "labelTransferPacketWindowSize";
            // 
            // pictureBoxInfo
            // 
            resources.ApplyResources(this.pictureBoxInfo, "pictureBoxInfo");
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.TabStop = false;
            this.pictureBoxInfo.MouseLeave += new EventHandler(this.pictureBoxInfo_MouseLeave);
            this.pictureBoxInfo.MouseHover += new EventHandler(this.pictureBoxInfo_MouseHover);
            // 
            // panelTransferPacketWindowSize
            // 
            this.panelTransferPacketWindowSize.BorderStyle = BorderStyle.Fixed3D;
            this.panelTransferPacketWindowSize.Controls.Add(this.labelTransferPacketWindowSize);
            this.panelTransferPacketWindowSize.Controls.Add(this.pictureBoxInfo);
            this.panelTransferPacketWindowSize.Controls.Add(this.comboBoxTransferPacketWindowSize);
            resources.ApplyResources(this.panelTransferPacketWindowSize, "panelTransferPacketWindowSize");
            this.panelTransferPacketWindowSize.Name = "panelTransferPacketWindowSize";
            // 
            // uC_File_Transfer_Visualisation
            // 
            this.uC_File_Transfer_Visualisation.ApplyButton_ForceDisabled = false;
            this.uC_File_Transfer_Visualisation.ApplyButton_ForceInvisible = false;
            this.uC_File_Transfer_Visualisation.CurrentSPointID = -1;
            resources.ApplyResources(this.uC_File_Transfer_Visualisation, "uC_File_Transfer_Visualisation");
            this.uC_File_Transfer_Visualisation.FocusedNextSPointID = -1;
            this.uC_File_Transfer_Visualisation.Name = "uC_File_Transfer_Visualisation";
            this.uC_File_Transfer_Visualisation.PanelSize = default(UCtrlPage.ePanelSize);
            this.uC_File_Transfer_Visualisation.Status = UCtrlPage.eState.NONE;
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.FormattingEnabled = true;
            this.comboBoxMode.Items.AddRange(new object[] {
            resources.GetString("comboBoxMode.Items"),
            resources.GetString("comboBoxMode.Items1"),
            resources.GetString("comboBoxMode.Items2")});
            resources.ApplyResources(this.comboBoxMode, "comboBoxMode");
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.SelectedIndexChanged += new EventHandler(this.comboBoxMode_SelectedIndexChanged);
            // 
            // labelMode
            // 
            resources.ApplyResources(this.labelMode, "labelMode");
            this.labelMode.Name = "labelMode";
            // 
            // UC_FW_Upload
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.labelMode);
            this.Controls.Add(this.comboBoxMode);
            this.Controls.Add(this.panelTransferPacketWindowSize);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.textBoxStatus);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonAction);
            this.Controls.Add(this.uC_File_Transfer_Visualisation);
            this.Controls.Add(this.dataGridViewFirmwarList);
            this.Controls.Add(this.labelTitle);
            this.Name = "UC_FW_Upload";
            this.BackColorChanged += new EventHandler(this.UC_FW_Management_BackColorChanged);
            this.EnabledChanged += new EventHandler(this.UC_FW_Management_EnabledChanged);
            this.VisibleChanged += new EventHandler(this.UC_FW_Upload_VisibleChanged);
            ((ISupportInitialize)(this.dataGridViewFirmwarList)).EndInit();
            ((ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            this.panelTransferPacketWindowSize.ResumeLayout(false);
            this.panelTransferPacketWindowSize.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
