/*
 * Reads, edits and writes the push jobs of a device and of the other devices it reports as active.
 * Reading runs in three request steps: the active-device list fills AllDevices, a push read per
 * device fills AllPushJobs and the server ID combo box, and a global read sets the signed-values
 * checkbox. Before each send the code sets State, the parser's search list and RequestTID_ref,
 * because onWizardToUCtrlPage parses every response by State alone. Grid edits mark DevPushJob
 * objects as changed or record removed positions, and the write button turns these into requests.
 * The same job tables can also be saved, loaded and exported as XML.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Text;
using System.IO;
using System.Collections.Generic;
using MUCcontrol_DeviceHandler;
using CommonData;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    /// <summary>
    /// Two paths drive the page: methods that build or send requests, answered through
    /// onWizardToUCtrlPage, and WinForms handlers that edit AllPushJobs. Both paths share
    /// AllPushJobs, AllDevices, State and RequestTID_ref, so a step-2 read replaces the job tables
    /// the grids are showing.
    /// </summary>
    public class UC_Push : UCtrlPage
    {
        /// <summary>
        /// Device this page talks to. Its ServerID, Username and Password go into every request,
        /// its DeviceType decides which push types, buttons and groups appear, and its firmware
        /// version gates the push property.
        /// </summary>
        private MUC_Device MUC_ref;
        /// <summary>
        /// One parser serves every step. Its search list is replaced before each send
        /// (setSearchList, setWriteSearchList), and the response branches read ParserObj.result, so
        /// the list in place must belong to the current State.
        /// </summary>
        private ResponseParser ParserObj;
        /// <summary>
        /// TID list the parser matches responses against. Step 1 and the global read replace it.
        /// The per-device read and the write collect the TIDs of several requests into it, so a
        /// list must exist before they start.
        /// </summary>
        private TID_List RequestTID_ref;

        /// <summary>
        /// Push_read2 checks this flag: when it is true, no per-device request is sent and step 2
        /// is reported complete at once. A successful step-1 parse sets it back to false.
        /// </summary>
        public bool Read_failed = false;

        /// <summary>
        /// Selects the branch in onWizardToUCtrlPage that parses a response. It is set before a
        /// request is handed on, by setSearchList, the SendRequest methods or setWritingState.
        /// </summary>
        private eResponseState State;

        /// <summary>
        /// READING is the active-device list, READING2 the push jobs of each device, READING3 the
        /// global push property, and WRITING the response to a write.
        /// </summary>
        private enum eResponseState
        {
            READING,
            READING2,
            READING3,
            WRITING,
        };

        /// <summary>
        /// Raised with the step number, 1, 2 or 3, when that read step finishes, so a subscriber
        /// can start the next step.
        /// </summary>
        public delegate void OnReadComplete_Delegate(int step);
        public event OnReadComplete_Delegate OnReadComplete;

        /// <summary>
        /// Raised after a write response has been parsed and the changed flags reset.
        /// </summary>
        public delegate void OnWriteComplete_Delegate();
        public event OnWriteComplete_Delegate OnWriteComplete;

        /// <summary>
        /// True when the firmware compares at 2.100 or above. It decides whether step 3 sends a
        /// request and whether the signed-values group and checkbox can be enabled.
        /// </summary>
        public bool PushPropertyEnabled = false;
        /// <summary>
        /// False for MUC_TX and MUC_TX_plus, true for other device types. It controls whether the
        /// signed-values group is shown.
        /// </summary>
        public bool PushPropertyVisisble = false;
        /// <summary>
        /// Controls whether the addressed-profile group is shown. The constructor sets it false for
        /// MUC_DC, and on MUC_DC setDropDownBox changes it again for each selected server ID.
        /// </summary>
        public bool AddressedProfileVisisble = true;

        /// <summary>
        /// Global values to write, rebuilt by getWriteReqMjobs. setWriteSearchList passes it to the
        /// parser, so it must be built first, and button1_Click calls them in that order.
        /// </summary>
        private Value_List ValuesToWrite;
        private List<string> AllDevices; // device list in network
        /// <summary>
        /// Maps a device ID to its ListOfPushJobs, keyed by job position. The step-2 read or
        /// LoadData fills it, the grid handlers edit it, and getWriteReqMjobs and the save and
        /// export methods read it.
        /// </summary>
        private PushPerServerID AllPushJobs; // profile list in device

        /// <summary>
        /// BuildPushObject passes these three jobs to getFreeChildNumber when a job has position
        /// -1. Nothing in this class changes them after construction.
        /// </summary>
        DevPushJob JobInstall = new DevPushJob(false);
        DevPushJob JobVisible = new DevPushJob(false);
        DevPushJob JobActive = new DevPushJob(false);

        /// <summary>
        /// The constructor attaches a FileOk handler that writes the template for the selected
        /// server ID to the chosen file.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
        /// <summary>
        /// Each PushType pairs a DevPushJob source index with its display text and its item index
        /// in the push-type column. Lookups elsewhere go from cell text back to these objects, so
        /// the texts must differ from each other.
        /// </summary>
        private PushType pushType_addressed_profile = new PushType(DevPushJob.INDEX_PROFILE);
        private PushType pushType_visible_sensors = new PushType(DevPushJob.INDEX_VISIBLE);
        private PushType pushType_active_sensors = new PushType(DevPushJob.INDEX_ACTIVE);
        private PushType pushType_installation_parameters = new PushType(DevPushJob.INDEX_INSTALL);
        private PushType pushType_device_informations = new PushType(DevPushJob.INDEX_DEVINFOS);
        /// <summary>
        /// init fills this list in a fixed order. It maps cell texts back to source indexes.
        /// </summary>
        private List<PushType> PushTypes; // 64-95

        /// <summary>
        /// idx is the DevPushJob source index, text is the label setDropDownBox sets for the
        /// current language, and idx_item is the item position in the push-type column template, or
        /// -1 while the type is not listed.
        /// </summary>
        private class PushType
        {
            public int idx;
            public string text = "";
            public int idx_item = -1;

            public PushType(int idx)
            {
                this.idx = idx;
            }

            /// <summary>
            /// Marks the type as not listed, so setDropDownBox records only the items that it adds
            /// itself.
            /// </summary>
            public void Reset()
            {
                this.idx_item = -1;
            }
        };

        /// <summary>
        /// The service counterparts of the PushType fields, used for the service column.
        /// </summary>
        private ServiceType serviceType_ip_telemetry = new ServiceType(DevPushJob.INDEX_D_SERVICE_IPT);
        private ServiceType serviceType_knx_rf = new ServiceType(DevPushJob.INDEX_D_SERVICE_KNX_RF);
        private List<ServiceType> ServiceTypes; // 64-71

        /// <summary>
        /// Same layout as PushType, but idx is a DevPushJob service index.
        /// </summary>
        private class ServiceType
        {
            public int idx;
            public string text = "";
            public int idx_item = -1;

            public ServiceType(int idx)
            {
                this.idx = idx;
            }

            /// <summary>
            /// Returns the display text, so the object shows its label when used as a list item.
            /// </summary>
            public override string ToString()
            {
                return this.text;
            }

            public void Reset()
            {
                this.idx_item = -1;
            }
        };

        /// <summary>
        /// Show creates it on first use and reuses it until it is disposed. It is closed when the
        /// filter panel or the page changes visibility.
        /// </summary>
        SearchableControls.SuggestForm suggestForm = null; // serverid search

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBoxProfile;
        private System.Windows.Forms.ComboBox comboBoxDatacol;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button buttonRemoveMeterVal;
        private System.Windows.Forms.Button buttonAddMeterVal;
        private System.Windows.Forms.DataGridView dataGridViewPush;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxServerId;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button buttonAddPushJob;
        private System.Windows.Forms.Button buttonRemovePushJob;
        private System.Windows.Forms.DataGridView dataGridViewMeterVal;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.Button buttonEHzExport;
        private System.Windows.Forms.GroupBox groupBoxPushProperty;
        private System.Windows.Forms.CheckBox checkBoxPushOfSignedValues;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column6;
        private System.Windows.Forms.Panel panel_filter;
        private System.Windows.Forms.TextBox textBox_FilterSearch;
        private System.Windows.Forms.TextBox textBox_FilterHits;

        /// <summary>
        /// Sets the device-dependent flags before the controls are filled: the push property by
        /// firmware version, the addressed profile and template export by device type. init builds
        /// the lists the grid handlers use for text lookups, so it runs before any row can be
        /// edited. Both groups start disabled until data is read.
        /// </summary>
        public UC_Push(string pageID, MUC_Device muc)
            : base(pageID)
        {
            MUC_ref = muc;

            InitializeComponent();

            // A CompareVersion result of zero or more turns the push property on. Any negative
            // result leaves it off.
            int CompareResult = CommonResources.CompareVersion(MUC_ref.CurrentFirmware, "2.100");

            if (CompareResult >= 0)
            {
                this.PushPropertyEnabled = true;
            }
            else
            {
                this.PushPropertyEnabled = false;
            }

            // The export button only opens the dialog. The file is written when the dialog
            // confirms a name through this handler.
            this.saveDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveDialog_FileOk);

            this.AllDevices = new List<string>();
            this.AllPushJobs = new PushPerServerID();

            /*** Create the response parser with the searchlist ***/
            this.ParserObj = new ResponseParser();

            // The parser starts with the step-1 search list, the same one that setSearchList(1)
            // builds.
            SearchList sl = this.ParserObj.BuildActiveReadDevicesSearchList();
            this.ParserObj.SetSearchList(sl);

            // MUC_DC hides both the addressed-profile group and the template export button. Other
            // device types show them.
            if (this.MUC_ref.DeviceType == eDeviceType.MUC_DC)
            {
                this.AddressedProfileVisisble = false;
                this.buttonEHzExport.Visible = false;
            }
            else
            {
                this.AddressedProfileVisisble = true;
                this.buttonEHzExport.Visible = true;
            }

            init();
            switchToLanguage(UCtrlPage.CurrentLanguageID);

            // The data-collector list holds every collector value from PathList, then 127
            // generated identifiers. switchToLanguage, called just above, fills it the same way,
            // and the Clear here keeps those items from being listed twice.
            this.comboBoxDatacol.Items.Clear();
            foreach (MeterValueText value in PathList.CollectorValueDict.Values)
            {
                CommonData.ValueAndText cv = new ValueAndText(value, UCtrlPage.CurrentLanguageID);
                this.comboBoxDatacol.Items.Add(cv);
            }

            for (int i = 1; i <= 127; i++)
            {
                ValueAndText cv = new ValueAndText();

                // For i = 1 the identifier is 0x8181C7861801, and for i = 127 it is
                // 0x8181C786187F, because X2 writes two upper-case hex digits.
                cv.ObisId = "0x8181C78618" + i.ToString("X2");
                cv.Text = "0x8181C78618" + i.ToString("X2");
                this.comboBoxDatacol.Items.Add(cv);
            }

            base.OnUCtrlLoaded();
            setPosHorizontalCenter(this, label1, label1.Location.Y);
            registerApplyContol(button1);

            // set PushOfSignedValueVisisble
            if (this.MUC_ref.DeviceType == eDeviceType.MUC_TX
                || this.MUC_ref.DeviceType == eDeviceType.MUC_TX_plus)
            {
                this.PushPropertyVisisble = false;
            }
            else
            {
                this.PushPropertyVisisble = true;
            }

            // Both groups are shown according to their flags but disabled. InputEnable and the row
            // selection enable them once data has been read.
            this.setGuiObjEnableVisible(this.groupBoxPushProperty, this.PushPropertyVisisble, false);

            this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, false);
        }

        /// <summary>
        /// Read Device Joblist from MUC for WIZARD
        /// </summary>
        public void Push_read()
        {
            // send request
            RequestGenerator RG = new RequestGenerator();
            TID_List RequestTIDs;

            // Builds the step-1 request for the MUC's own server ID. The generator returns the
            // TIDs through the out parameter, and SendRequest hands them to the parser.
            System.Xml.XmlDocument doc = RG.Build_ActiveDevicesRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);

            // READING as the read source marks this as a wizard read. refresh sends the same
            // request with CHANGING instead.
            this.SendRequest(doc, RequestTIDs, eReadSource.READING);
        }

        /// <summary>
        /// Read Device Joblist Profile from MUC for WIZARD
        /// </summary>
        public void Push_read2()
        {
            // When step 1 failed, no per-device request is sent and step 2 is reported complete at
            // once, so the caller's chain of steps continues.
            if (this.Read_failed == false)
            {
                this.SendRequest2(eReadSource.READING);
            }
            else
            {
                this.OnReadComplete(2);
            }
        }

        /// <summary>
        /// Read Device Joblist Profile Global Value from MUC for WIZARD
        /// </summary>
        public void Push_read3()
        {
            // Firmware below 2.100 has no push property to read, so step 3 is reported complete
            // without a request.
            if (PushPropertyEnabled == true)
            {
                this.SendRequest3(eReadSource.READING);
            }
            else
            {
                this.OnReadComplete(3);
            }
        }

        /// <summary>
        /// Builds the message jobs for a wizard step without sending them; any step other than 1 to
        /// 3 returns null. Step 1 replaces RequestTID_ref through the out parameter and step 3
        /// replaces it too. Step 2 appends its TIDs to the current list, so earlier TIDs stay there
        /// unless resetTIDList cleared them. Each step needs a matching setSearchList(step) call so
        /// the response is parsed in the right State.
        /// </summary>
        public List<MsgJob> getReqMjList(int step)
        {
            RequestGenerator RG = new RequestGenerator();
            XmlDocument doc;
            List<MsgJob> rtn_mj_list = null; // return
            MsgJob rsMj = null;

            switch (step)
            {
                case 1:
                    rtn_mj_list = new List<MsgJob>();

                    doc = RG.Build_ActiveDevicesRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTID_ref);
                    rsMj = BuildReqMj(doc, RequestTID_ref);
                    rtn_mj_list.Add(rsMj);
                    break;

                case 2:
                    rtn_mj_list = generateMsgJobs(false);
                    break;

                case 3:
                    rtn_mj_list = generateMsgJobs(true);
                    break;

                default:
                    break;
            }

            return rtn_mj_list;
        }

        /// <summary>
        /// With isGlobalPush, a single request to the MUC's own server ID reads the global push
        /// value, and its TIDs replace RequestTID_ref. Otherwise each entry in AllDevices gets its
        /// own read of that device's push jobs. Every job keeps its own TID list while
        /// RequestTID_ref collects all of them, so the parser can match any response. An empty
        /// AllDevices gives an empty list.
        /// </summary>
        private List<MsgJob> generateMsgJobs(bool isGlobalPush)
        {
            List<MsgJob> rtn_mj_list = new List<MsgJob>(); // return

            if (isGlobalPush == true)
            {
                TID_List RequestTIDs;

                RequestGenerator RG = new RequestGenerator();
                XmlDocument doc = RG.Build_PushGlobalValue_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
                // The parser matches responses against RequestTID_ref, so these TIDs must be
                // stored there before the response arrives.
                this.RequestTID_ref = RequestTIDs; // IMPORTANT
                Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);

                MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
                mj.XSmlReqDoc = doc;
                rtn_mj_list.Add(mj);
            }
            else
            {
                foreach (string deviceid in this.AllDevices)
                {
                    RequestGenerator RG = new RequestGenerator();

                    TID_List RequestTIDs = null;
                    XmlDocument doc = RG.Build_Push_Request(deviceid, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);

                    // IMPORTANT
                    foreach (string tid in RequestTIDs.Requests.Keys)
                    {
                        // Copies each TID of this device's request into the shared list.
                        // RequestTID_ref must already exist; SendRequest2 creates a fresh one
                        // before calling.
                        NameToTID my = RequestTIDs.Requests[tid];
                        RequestTID_ref.Requests.Add(tid, my);
                    }

                    Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);

                    MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
                    mj.XSmlReqDoc = doc;
                    rtn_mj_list.Add(mj);
                }
            }

            return rtn_mj_list;
        }

        /// <summary>
        /// Set Searchlist for Wizard
        /// </summary>
        /// <param name="step"></param>
        public void setSearchList(int step)
        {
            SearchList sl;

            // Any step without a case leaves the search list and State unchanged. Step 2 builds
            // its list from AllDevices, so it needs the device list that step 1 produced.
            switch (step)
            {
                case 1:
                    sl = this.ParserObj.BuildActiveReadDevicesSearchList();
                    this.ParserObj.SetSearchList(sl);
                    this.State = eResponseState.READING;
                    break;

                case 2:
                    sl = this.ParserObj.BuildReadPushSearchList(this.AllDevices);
                    this.ParserObj.SetSearchList(sl);
                    this.State = eResponseState.READING2;
                    break;

                case 3:
                    sl = this.ParserObj.BuildReadPushGlobalValue();
                    this.ParserObj.SetSearchList(sl);
                    this.State = eResponseState.READING3;
                    break;

                default:
                    sl = null;
                    break;
            }
        }

        /// <summary>
        /// Build a read request message job.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="RequestTIDs"></param>
        private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MsgJob m = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            m.XSmlReqDoc = doc;

            return m;
        }

        /// <summary>
        /// Sends a step-1 read for the given document. Input is locked, the parser gets the step-1
        /// search list and the given TIDs, and State becomes READING before the message goes to the
        /// wizard. The response comes back through onWizardToUCtrlPage.
        /// </summary>
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs, eReadSource source)
        {
            this.InputEnable(false);

            this.RequestTID_ref = RequestTIDs;
            this.setSearchList(1);

            Msg msg = new Msg(eCommandID.CMD_ID_DEVICE_RESPIN);
            msg.userCtrlPage = this;
            // The job ID is the page ID with an R suffix. The per-device read, the global read and
            // the write use R2, R3 and W.
            DeviceJob job = new DeviceJob(this.pageID + "R", "R", this);
            job.RootMsgReference = msg;

            MsgJob m = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            m.ReadSource = source;
            job.addMsgJob(m);

            m.XSmlReqDoc = doc;
            msg.deviceJob = job;

            this.State = eResponseState.READING;

            this.Status = eState.STATE_BUSY;
            base.onUCtrlPageToWizard(msg);
        }

        /// <summary>
        /// Starts step 2, with one message job per device in AllDevices inside a single DeviceJob.
        /// RequestTID_ref is replaced by an empty list first, because generateMsgJobs adds each
        /// device's TIDs to it.
        /// </summary>
        public void SendRequest2(eReadSource source)
        {
            this.RequestTID_ref = new TID_List();
            this.setSearchList(2);

            Msg msg = new Msg(eCommandID.CMD_ID_DEVICE_RESPIN);
            msg.userCtrlPage = this;
            DeviceJob job = new DeviceJob(this.pageID + "R2", "R2", this);
            job.RootMsgReference = msg;

            List<MsgJob> msgList = generateMsgJobs(false);
            foreach (MsgJob m in msgList)
            {
                m.ReadSource = source;
                job.addMsgJob(m);
            }

            int serverNo = msgList.Count;
            // With more than 15 message jobs, the job waits before sending each next request. For
            // example, 16 devices use the waiting variant and 15 do not.
            if (serverNo > 15)
            {
                job.msgComVariant = CommonResources.eMsgComVariant.WAIT_BEFORE_SEND_NEXTREQUEST;
            }

            msg.deviceJob = job;

            this.State = eResponseState.READING2;

            this.Status = eState.STATE_BUSY;
            base.onUCtrlPageToWizard(msg);
        }

        /// <summary>
        /// Starts step 3, a single global read of the MUC's own push property, parsed in State
        /// READING3.
        /// </summary>
        public void SendRequest3(eReadSource source)
        {
            this.RequestTID_ref = new TID_List();
            this.setSearchList(3);

            Msg msg = new Msg(eCommandID.CMD_ID_DEVICE_RESPIN);
            msg.userCtrlPage = this;
            DeviceJob job = new DeviceJob(this.pageID + "R3", "R3", this);
            job.RootMsgReference = msg;

            List<MsgJob> msgList = generateMsgJobs(true);
            foreach (MsgJob m in msgList)
            {
                m.ReadSource = source;
                job.addMsgJob(m);
            }

            int serverNo = msgList.Count;
            if (serverNo > 15)
            {
                job.msgComVariant = CommonResources.eMsgComVariant.WAIT_BEFORE_SEND_NEXTREQUEST;
            }

            msg.deviceJob = job;

            this.State = eResponseState.READING3;

            this.Status = eState.STATE_BUSY;
            base.onUCtrlPageToWizard(msg);
        }

        /// <summary>
        /// Returns the lowest position from 1 to 255 that no enabled job among a, b and c uses as
        /// position or positionToWrite, or -1 if every position is taken. Disabled jobs block
        /// nothing. For example, if a is enabled with position 1 and positionToWrite 2, and b and c
        /// are disabled, the result is 3.
        /// </summary>
        public int getFreeChildNumber(DevPushJob a, DevPushJob b, DevPushJob c)
        {
            int rtn_posi = -1;

            for (int i = 1; i <= 255; i++)
            {
                bool findPosition = true;

                if (a.enabled == true)
                {
                    if (a.position == i)
                    {
                        findPosition = false;
                    }

                    if (a.positionToWrite == i)
                    {
                        findPosition = false;
                    }
                }

                if (b.enabled == true)
                {
                    if (b.position == i)
                    {
                        findPosition = false;
                    }

                    if (b.positionToWrite == i)
                    {
                        findPosition = false;
                    }
                }

                if (c.enabled == true)
                {
                    if (c.position == i)
                    {
                        findPosition = false;
                    }

                    if (c.positionToWrite == i)
                    {
                        findPosition = false;
                    }
                }

                if (findPosition == true)
                {
                    rtn_posi = i;
                    break;
                }
            }

            return rtn_posi;
        }

        /// <summary>
        /// Receive a response. Called from deviceHandler->handleJob
        /// </summary>
        /// <param name="msg"></param>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            // The outer catch handles any exception while handling a response. The page is
            // unlocked and set to error, so refresh may read again.
            try
            {
                // Responses arrive as CMD_ID_DEVICE_RESPOUT. A timeout only sets the notice state,
                // and other command IDs are ignored.
                switch (msg.CommandID)
                {
                    case eCommandID.CMD_ID_DEVICE_RESPOUT:
                        DeviceJob job = (DeviceJob)msg.deviceJob;
                        // Resets the cursor over the handled message jobs, so the loop below
                        // visits each of them from the start.
                        job.resetSeeking_NextHandledIMsgJob();
                        MsgJob handledMj = null;

                        int handledCount = 0;

                        while ((handledMj = job.getNextHandledMsgJob()) != null)
                        {
                            handledCount++;
                            Wizard.PrettyPrintXML(handledMj.XSmlResDoc, System.Text.Encoding.Unicode);

                            // State belongs to the whole page, so every message job of one
                            // response is parsed by the same branch.
                            switch (State)
                            {
                                case eResponseState.READING:
                                    // search the value that we need based on searchlist
                                    bool CheckResponse0 = false;
                                    CheckResponse0 = ParserObj.ParseWithSearchList(handledMj.XSmlResDoc, RequestTID_ref, true);

                                    if (CheckResponse0 == true)
                                    {

                                        // The device list is cleared only after a successful
                                        // parse, so a failed parse keeps the list from the
                                        // previous read.
                                        this.AllDevices.Clear();

                                        // Error handling:
                                        // 1. General Errors in the Response (e.G.: To long waiting time, request denied by device worker, ...)
                                        // 2. Errors regarding single fields of a record 
                                        CheckReadResponse(ParserObj);

                                        Read_failed = false;

                                        // go though all active sensors
                                        ObisObj AktiveVerb = ParserObj.result.TryGetObisObj("AktiveSensoren_Root");
                                        // The result is a tree. The root holds one entry per
                                        // device, each device holds a list of entries, and in each
                                        // of those the element with OBIS number 0x8181C78204FF
                                        // gives the ID. Devices whose ValueIsValid is false are
                                        // skipped. If the root is missing or EMPTY, no device is
                                        // added and OnReadComplete(1) is not raised.
                                        if (AktiveVerb != null)
                                        {
                                            if (AktiveVerb.type != "EMPTY")
                                            {
                                                foreach (ObisObj device in ((ObisList)AktiveVerb.value).ElementList.Values)
                                                {
                                                    if (device.ValueIsValid == true)
                                                    {
                                                        foreach (ObisObj tpoid in ((ObisList)device.value).ElementList.Values)
                                                        {
                                                            string deviceid = null;

                                                            foreach (ObisObj oid in ((ObisList)tpoid.value).ElementList.Values)
                                                            {
                                                                if (oid.path.obisNr == "0x8181C78204FF")
                                                                {
                                                                    string deviceidRaw = oid.value.ToString();

                                                                    // On MUC_DC, only IDs starting with 0x7F0001 are
                                                                    // taken. Other device types take every ID they find.
                                                                    if (this.MUC_ref.DeviceType == eDeviceType.MUC_DC)
                                                                    {
                                                                        if (deviceidRaw.StartsWith("0x7F0001") == true)
                                                                        {
                                                                            deviceid = deviceidRaw;
                                                                        }
                                                                        else
                                                                        {
                                                                            // Do nothing
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        deviceid = deviceidRaw;
                                                                    }

                                                                    // Only the first matching element of each list is
                                                                    // used.
                                                                    break;
                                                                }
                                                            }

                                                            if (deviceid != null)
                                                            {
                                                                this.AllDevices.Add(deviceid);
                                                            }
                                                            else
                                                            {
                                                                // Do nothing
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Do nothing
                                                    }
                                                }

                                                // add itself
                                                if (this.AllDevices.Count >= 0)
                                                {
                                                    // The MUC's own ID, written as 0x followed by
                                                    // ServerID, is added unless the response already
                                                    // listed it. The list is then sorted as strings, and
                                                    // generateMsgJobs and the step-2 branch walk it in
                                                    // that order.
                                                    string myDeviceId = "0x" + this.MUC_ref.ServerID;

                                                    if (this.AllDevices.Contains(myDeviceId) == false)
                                                    {
                                                        this.AllDevices.Add(myDeviceId);
                                                    }
                                                    else
                                                    {
                                                        // Do nothing
                                                    }

                                                    this.AllDevices.Sort();
                                                }

                                                if (this.AllDevices.Count == 0)
                                                { // if not any AktiveSensoren found, ERROR.
                                                    this.Read_failed = true;
                                                }

                                                // Signals the end of step 1 to a subscriber, if
                                                // there is one.
                                                if (this.OnReadComplete != null)
                                                {
                                                    this.OnReadComplete(1);
                                                }
                                                else
                                                {
                                                    // Do nothing
                                                }
                                            }
                                            else
                                            {
                                                // Do nothing
                                            }
                                        }
                                        else
                                        {
                                            // Do nothing
                                        }
                                    }
                                    else
                                    {
                                        // nothing
                                    }
                                    break;

                                case eResponseState.READING2:
                                    bool CheckResponse = false;
                                    CheckResponse = ParserObj.ParseWithSearchList(handledMj.XSmlResDoc, RequestTID_ref, true);

                                    if (CheckResponse == true)
                                    {
                                        bool IsAttention1 = false;
                                        string UCtrlInfoMsgText1 = "";
                                        string UCtrlInfoMsgText2 = "";

                                        this.Status = eState.STATE_OK;

                                        // search the value that we need based on searchlist
                                        this.AllPushJobs.Clear();
                                        // AllPushJobs is rebuilt from the response for each device
                                        // in AllDevices, so any edits not yet written are dropped
                                        // by this read.
                                        foreach (string device in this.AllDevices)
                                        {
                                            ListOfPushJobs ljob = new ListOfPushJobs();

                                            // A list result becomes one DevPushJob per element,
                                            // keyed by its position. EMPTY adds an empty job list,
                                            // so the device can still be selected and given new
                                            // jobs. ATTENTION leaves the device out of AllPushJobs
                                            // and collects its attention text in German and in
                                            // English.
                                            if (ParserObj.result.searchList.Entry[device].type != "EMPTY" && ParserObj.result.searchList.Entry[device].type != "ATTENTION")
                                            {
                                                foreach (ObisObj eobj in ((ObisList)ParserObj.result.searchList.Entry[device].value).ElementList.Values)
                                                {
                                                    DevPushJob obj = new DevPushJob(eobj);

                                                    ljob.Add(obj.position, obj);
                                                }

                                                this.AllPushJobs.Add(device, ljob);
                                            }
                                            else if (ParserObj.result.searchList.Entry[device].type == "EMPTY")
                                            {
                                                this.AllPushJobs.Add(device, ljob);
                                            }
                                            else
                                            { // type == "ATTENTION"
                                                IsAttention1 = true;

                                                ObisObj obj = ParserObj.result.searchList.Entry[device];
                                                if (obj.Attention != null)
                                                {
                                                    if (obj.Attention.Length > 0)
                                                    {
                                                        // Each block is the quoted device ID and a colon,
                                                        // then the message for the attention code, which
                                                        // Converter.HexStringToULong reads from the
                                                        // Attention hex string, then a blank line.
                                                        UCtrlInfoMsgText1 = UCtrlInfoMsgText1 + "\"" + device + "\":\n" + Languages.noticeDeviceJobAttentionResponseNo(Converter.HexStringToULong(obj.Attention), CommonData.Languages.eLanguages.German) + "\n\n";

                                                        UCtrlInfoMsgText2 = UCtrlInfoMsgText2 + "\"" + device + "\":\n" + Languages.noticeDeviceJobAttentionResponseNo(Converter.HexStringToULong(obj.Attention), CommonData.Languages.eLanguages.English) + "\n\n";
                                                    }
                                                }
                                            }
                                        }

                                        // The flag tells the step-3 branch that read errors are
                                        // already shown, so it appends its own instead of starting
                                        // a new message.
                                        if (IsAttention1 == true)
                                        {
                                            ((UsCtrlInfo)this.uCtrlInfo).flag = "ErrorTextAdded";
                                            ((UsCtrlInfo)this.uCtrlInfo).addInfo("DE", "Lesen\n\n", UCtrlInfoMsgText1, Color.DarkRed);
                                            ((UsCtrlInfo)this.uCtrlInfo).addInfo("EN", "Read\n\n", UCtrlInfoMsgText2, Color.DarkRed);
                                            ((UsCtrlInfo)this.uCtrlInfo).switchToLanguage();
                                        }

                                        // The server ID list is refilled from AllPushJobs, so a
                                        // device that answered with ATTENTION cannot be selected.
                                        // Setting index 0 afterwards changes the index from -1 and
                                        // so raises SelectedIndexChanged, which fills the push
                                        // grid for the first device.
                                        this.comboBoxServerId.Items.Clear();
                                        foreach (string deviceid in this.AllPushJobs.Keys)
                                        {
                                            this.comboBoxServerId.Items.Add(deviceid);
                                        }

                                        this.InputEnable(true);

                                        if (this.comboBoxServerId.Items.Count > 0)
                                        {
                                            this.comboBoxServerId.SelectedIndex = 0;
                                        }

                                        // Signal the user control for a complete read event
                                        if (this.OnReadComplete != null)
                                        {
                                            this.OnReadComplete(2);
                                        }
                                        else
                                        {
                                            // do nothing
                                        }
                                    }
                                    else
                                    {
                                        // do nothing
                                    }
                                    break;

                                case eResponseState.READING3:
                                    bool CheckResponse2 = false;
                                    CheckResponse2 = ParserObj.ParseWithSearchList(handledMj.XSmlResDoc, RequestTID_ref, true);

                                    if (CheckResponse2 == true)
                                    {
                                        bool IsAttention2 = false;
                                        string UCtrlInfoMsgText1 = "";
                                        string UCtrlInfoMsgText2 = "";

                                        this.Status = eState.STATE_OK;

                                        try
                                        {
                                            // The catch around the loop swallows any failure while
                                            // reading entries, such as a value Convert.ToBoolean
                                            // cannot read. The checkbox then keeps its state and
                                            // the step still completes.
                                            foreach (ObisObj obj in ParserObj.result.searchList.Entry.Values)
                                            {
                                                if (obj.FriendlyName == "TransportEigenschaftenPushVorgaenge_SignedValues")
                                                {
                                                    if (obj.type != "EMPTY")
                                                    {
                                                        // An ATTENTION entry adds its attention text under
                                                        // its OBIS number. Any other non-EMPTY value sets
                                                        // the checkbox, and Convert.ToBoolean accepts True
                                                        // or False in any letter case.
                                                        if (obj.type == "ATTENTION")
                                                        {
                                                            IsAttention2 = true;

                                                            if (obj.Attention != null)
                                                            {
                                                                if (obj.Attention.Length > 0)
                                                                {
                                                                    UCtrlInfoMsgText1 = UCtrlInfoMsgText1 + "\"" + obj.path.obisNr + "\":\n" + Languages.noticeDeviceJobAttentionResponseNo(Converter.HexStringToULong(obj.Attention), CommonData.Languages.eLanguages.German) + "\n\n";

                                                                    UCtrlInfoMsgText2 = UCtrlInfoMsgText2 + "\"" + obj.path.obisNr + "\":\n" + Languages.noticeDeviceJobAttentionResponseNo(Converter.HexStringToULong(obj.Attention), CommonData.Languages.eLanguages.English) + "\n\n";
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.checkBoxPushOfSignedValues.Checked = System.Convert.ToBoolean(obj.value.ToString());
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch { }

                                        // If step 2 left the ErrorTextAdded flag, these texts are
                                        // appended to its message; otherwise they start a new one.
                                        // The flag is cleared either way, so the next read starts
                                        // fresh.
                                        if (IsAttention2 == true)
                                        {
                                            object flag = ((UsCtrlInfo)this.uCtrlInfo).flag;
                                            if (flag is string && (string)flag == "ErrorTextAdded")
                                            {
                                                ((UsCtrlInfo)this.uCtrlInfo).appendInfo("DE", UCtrlInfoMsgText1, "ErrorTextAdded", Color.DarkRed);
                                                ((UsCtrlInfo)this.uCtrlInfo).appendInfo("EN", UCtrlInfoMsgText2, "ErrorTextAdded", Color.DarkRed);
                                            }
                                            else
                                            {
                                                ((UsCtrlInfo)this.uCtrlInfo).addInfo("DE", "Lesen\n\n", UCtrlInfoMsgText1, Color.DarkRed);
                                                ((UsCtrlInfo)this.uCtrlInfo).addInfo("EN", "Read\n\n", UCtrlInfoMsgText2, Color.DarkRed);
                                            }

                                            ((UsCtrlInfo)this.uCtrlInfo).flag = null;
                                            ((UsCtrlInfo)this.uCtrlInfo).switchToLanguage();
                                        }

                                        // The checkbox is enabled only when the firmware supports
                                        // the push property.
                                        if (this.PushPropertyEnabled == true)
                                        {
                                            this.checkBoxPushOfSignedValues.Enabled = true;
                                        }

                                        // for the pagecontrol: Asynchronous handling of the information, if all boxes are checked or not.
                                        this.SetGuiObjTag(this.checkBoxPushOfSignedValues, handledMj.ReadSource, null);

                                        this.InputEnable(true);

                                        // Signal the user control for a complete read event
                                        if (this.OnReadComplete != null)
                                        {
                                            this.OnReadComplete(3);
                                        }
                                        else
                                        {
                                            // do nothing
                                        }
                                    }
                                    break;

                                case eResponseState.WRITING:
                                    bool CheckResponse3 = false;
                                    // Write responses are parsed with the search list from
                                    // setWriteSearchList. On success every changed flag is reset,
                                    // so the next write sends only later edits.
                                    CheckResponse3 = ParserObj.ParseWithSearchList(handledMj.XSmlResDoc, RequestTID_ref);

                                    if (CheckResponse3 == true)
                                    {
                                        this.Status = eState.STATE_OK;
                                        bool write_fail = CheckWriteResponse(ParserObj);

                                        this.resetChangedTags();

                                        this.InputEnable(true);

                                        // Signal the user control for a complete write event
                                        if (OnWriteComplete != null)
                                        {
                                            OnWriteComplete();
                                        }
                                        else
                                        {
                                            // Do nothing
                                        }
                                    }
                                    else
                                    {
                                        // nothing
                                    }
                                    break;

                                default:
                                    break;
                            } // switch (State)
                        } // while ((handledMj = job.getNextHandledMsgJob()) != null)
                        break;

                    case eCommandID.CMD_ID_DEVICE_JOB_TIMEOUT:
                        // A timeout sets the notice state. refresh accepts this state and starts a
                        // new read.
                        this.Status = eState.STATE_NOTICE;
                        break;

                    default:
                        break;
                } // switch (msg.CommandID)
            }
            catch
            {
                this.InputEnable(true);
                this.Status = eState.STATE_ERR;
            }
        }

        /// <summary>
        /// Rebuilds the language-dependent lists. The data-collector list gets fresh items and
        /// loses its selection. setDropDownBox with showDatagrid rebuilds the type and service
        /// lists and reselects the current server ID, which redraws the push rows with the new
        /// texts.
        /// </summary>
        public override void switchToLanguage(string lanId)
        {
            this.comboBoxDatacol.Items.Clear();
            foreach (MeterValueText value in PathList.CollectorValueDict.Values)
            {
                CommonData.ValueAndText cv = new ValueAndText(value, UCtrlPage.CurrentLanguageID);
                this.comboBoxDatacol.Items.Add(cv);
            }

            for (int i = 1; i <= 127; i++)
            {
                CommonData.ValueAndText cv = new ValueAndText();

                cv.ObisId = "0x8181C78618" + i.ToString("X2");
                cv.Text = "0x8181C78618" + i.ToString("X2");
                this.comboBoxDatacol.Items.Add(cv);
            }

            this.setDropDownBox(true, null, null);

            CommonResources.refreshComponentLanguages(this, (System.Collections.ArrayList)null);
        }

        public void init()
        {
            // Builds the lists in the order the handlers search them. The lists hold the same
            // objects as the fields, so texts set by setDropDownBox are seen through both.
            this.PushTypes = new List<PushType>();

            this.PushTypes.Add(this.pushType_addressed_profile);
            this.PushTypes.Add(this.pushType_visible_sensors);
            this.PushTypes.Add(this.pushType_active_sensors);
            this.PushTypes.Add(this.pushType_installation_parameters);
            this.PushTypes.Add(this.pushType_device_informations);

            this.ServiceTypes = new List<ServiceType>();

            this.ServiceTypes.Add(this.serviceType_ip_telemetry);
            this.ServiceTypes.Add(this.serviceType_knx_rf);
        }

        /// <summary>
        /// Fills the item lists of the push-type and service column templates. The type list
        /// depends on the device type and the selected server ID, the service list on the tool
        /// type. The two index lists, passed by the server ID handler, add every type and service
        /// the server's jobs already use, so each existing row can show its value. Exceptions are
        /// swallowed, leaving the lists as far as they were built.
        /// </summary>
        public void setDropDownBox(bool showDatagrid, List<int> posiblePushTypeIdxs, List<int> posibleServiceTypeIdxs)
        {
            // save for later restore
            int IdxSelected = this.comboBoxServerId.SelectedIndex;

            // With showDatagrid the selection is cleared first, so SelectedServerId below stays
            // null and no server filter applies. Restoring the index near the end raises the
            // selection handler, which rebuilds the lists for the real server ID and refills the
            // rows.
            if (showDatagrid == true)
            {
                this.comboBoxServerId.SelectedIndex = -1;
                this.dataGridViewPush.Rows.Clear();
            }

            string SelectedServerId = null;

            if (this.comboBoxServerId.SelectedItem != null)
            {
                SelectedServerId = this.comboBoxServerId.SelectedItem.ToString();
            }

            try
            {
                // Resetting every idx_item means only items added in this call carry an index. The
                // index lists below check idx_item < 0 so that no item is added twice.
                this.pushType_addressed_profile.Reset();
                this.pushType_visible_sensors.Reset();
                this.pushType_active_sensors.Reset();
                this.pushType_installation_parameters.Reset();
                this.pushType_device_informations.Reset();

                this.serviceType_ip_telemetry.Reset();
                this.serviceType_knx_rf.Reset();

                // language
                switch (UCtrlPage.CurrentLanguageID)
                {
                    // Only DE gets German labels; every other language ID gets English. Rows map
                    // texts back through these objects, so changing a text here changes what the
                    // cells hold and what they map to.
                    case "DE":
                        this.pushType_addressed_profile.text = "Adressiertes Profil";
                        this.pushType_visible_sensors.text = "Liste der sichtbaren Sensoren/Aktoren";
                        this.pushType_active_sensors.text = "Liste der aktivierten Sensoren/Aktoren";
                        this.pushType_installation_parameters.text = "Installationsparameter";
                        this.pushType_device_informations.text = "Liste der Geräteinformationen";

                        this.serviceType_ip_telemetry.text = "IP-Telemetrie";
                        this.serviceType_knx_rf.text = "KNX-RF";
                        break;

                    default:
                        this.pushType_addressed_profile.text = "Addressed profile";
                        this.pushType_visible_sensors.text = "List of visible sensors/actors";
                        this.pushType_active_sensors.text = "List of active sensors/actors";
                        this.pushType_installation_parameters.text = "Installation parameters";
                        this.pushType_device_informations.text = "List of device informations";

                        this.serviceType_ip_telemetry.text = "IP-Telemetry";
                        this.serviceType_knx_rf.text = "KNX-RF";
                        break;
                }

                // choose the items that need to add
                bool addAddProfile = true;
                bool addVisible = true;
                bool addActive = true;
                bool addInstall = true;
                bool addDeviceInfos = true;

                // For the MUC's own server ID the addressed profile is dropped. For any other
                // server ID only the addressed profile remains. With nothing selected, every type
                // stays a candidate.
                if (SelectedServerId != null)
                {
                    if (SelectedServerId == CommonResources.get0xHexNumber(MUC_ref.ServerID))
                    {
                        addAddProfile = false;
                    }
                    else
                    {
                        addVisible = false;
                        addActive = false;
                        addInstall = false;
                        addDeviceInfos = false;
                    }
                }

                // drop down selection menu for "Push-Typ"
                DataGridViewComboBoxCell addProfileComboBox = (DataGridViewComboBoxCell)dataGridViewPush.Columns[3].CellTemplate;
                // Columns[3] is the push-type column. Rows created after this get these template
                // items, so the rows are rebuilt whenever the list changes.
                addProfileComboBox.Value = "";
                addProfileComboBox.Items.Clear();

                if (addAddProfile == true)
                {
                    // On MUC_DC the addressed profile is offered only for server IDs that start
                    // with 7F0001 once 0x is removed, and then the sensor lists are not offered;
                    // AddressedProfileVisisble follows this choice. Other device types offer it
                    // whenever addAddProfile is set.
                    if (this.MUC_ref.DeviceType != eDeviceType.MUC_DC)
                    {
                        this.pushType_addressed_profile.idx_item = addProfileComboBox.Items.Add(this.pushType_addressed_profile.text);
                    }
                    else
                    {
                        if (SelectedServerId != null && SelectedServerId.Replace("0x", "").StartsWith("7F0001") == true)
                        {
                            this.pushType_addressed_profile.idx_item = addProfileComboBox.Items.Add(this.pushType_addressed_profile.text);
                            this.AddressedProfileVisisble = true;
                            addVisible = false;
                        }
                        else
                        {
                            this.AddressedProfileVisisble = false;
                        }
                    }
                }

                if (addVisible == true)
                {
                    if (addVisible == true) { this.pushType_visible_sensors.idx_item = addProfileComboBox.Items.Add(this.pushType_visible_sensors.text); }
                    if (addActive == true) { this.pushType_active_sensors.idx_item = addProfileComboBox.Items.Add(this.pushType_active_sensors.text); }

                    // Installation parameters are left out on MUC_TX and MUC_TX_plus, and device
                    // information is offered only on MUC_DC. For example, an MUC_DC with its own
                    // ID selected lists the visible, active, installation and device-information
                    // types.
                    if (MUC_ref.DeviceType != eDeviceType.MUC_TX
                        && MUC_ref.DeviceType != eDeviceType.MUC_TX_plus
                        )
                    {
                        if (addInstall == true) { this.pushType_installation_parameters.idx_item = addProfileComboBox.Items.Add(this.pushType_installation_parameters.text); }

                        if (addDeviceInfos == true && MUC_ref.DeviceType == eDeviceType.MUC_DC)
                        {
                            this.pushType_device_informations.idx_item = addProfileComboBox.Items.Add(this.pushType_device_informations.text);
                        }
                    }
                }

                // drop down selection menu for "Service"
                DataGridViewComboBoxCell addServiceComboBox = (DataGridViewComboBoxCell)dataGridViewPush.Columns[5].CellTemplate;
                // Columns[5] is the service column. The LIGHT, EXTENDED, SIMPLE and SMALL tools
                // list IP telemetry only, INDIGO_SMART also lists KNX-RF, and any other tool type
                // lists no service.
                addServiceComboBox.Value = "";
                addServiceComboBox.Items.Clear();

                if (CommonData.VersionInfo.ToolType == eToolType.MUC_LIGHT
                    || VersionInfo.ToolType == eToolType.MUC_EXTENDED
                    || VersionInfo.ToolType == eToolType.MUC_SIMPLE
                    || VersionInfo.ToolType == eToolType.MUC_SMALL)
                { // only support IPT
                    this.serviceType_ip_telemetry.idx_item = addServiceComboBox.Items.Add(this.serviceType_ip_telemetry.text);
                }
                else if (VersionInfo.ToolType == eToolType.MUC_INDIGO_SMART)
                {
                    this.serviceType_ip_telemetry.idx_item = addServiceComboBox.Items.Add(this.serviceType_ip_telemetry.text);
                    this.serviceType_knx_rf.idx_item = addServiceComboBox.Items.Add(this.serviceType_knx_rf.text);
                }

                // Restoring the saved index raises the server ID handler only when it differs from
                // the cleared -1, so an empty selection stays empty.
                if (showDatagrid == true)
                {
                    this.comboBoxServerId.SelectedIndex = IdxSelected;
                }
                else
                {
                    // Do nothing
                }

                // for Wizard
                if (posiblePushTypeIdxs != null)
                {
                    // A type used by an existing job is appended when the filter above left it
                    // out, so a row with that type still finds its text at idx_item.
                    foreach (int idx in posiblePushTypeIdxs)
                    {
                        if (idx == this.pushType_addressed_profile.idx && this.pushType_addressed_profile.idx_item < 0)
                        {
                            this.pushType_addressed_profile.idx_item = addProfileComboBox.Items.Add(this.pushType_addressed_profile.text);
                        }
                        else if (idx == this.pushType_visible_sensors.idx && this.pushType_visible_sensors.idx_item < 0)
                        {
                            this.pushType_visible_sensors.idx_item = addProfileComboBox.Items.Add(this.pushType_visible_sensors.text);
                        }
                        else if (idx == this.pushType_active_sensors.idx && this.pushType_active_sensors.idx_item < 0)
                        {
                            this.pushType_active_sensors.idx_item = addProfileComboBox.Items.Add(this.pushType_active_sensors.text);
                        }
                        else if (idx == this.pushType_installation_parameters.idx && this.pushType_installation_parameters.idx_item < 0)
                        {
                            this.pushType_installation_parameters.idx_item = addProfileComboBox.Items.Add(this.pushType_installation_parameters.text);
                        }
                        else if (idx == this.pushType_device_informations.idx && this.pushType_device_informations.idx_item < 0)
                        {
                            this.pushType_device_informations.idx_item = addProfileComboBox.Items.Add(this.pushType_device_informations.text);
                        }
                        else
                        {
                            // Do nothing
                        }
                    }
                }

                // for Wizard
                if (posibleServiceTypeIdxs != null)
                {
                    // Services used by existing jobs are appended in the same way, so their rows
                    // can show their service text.
                    foreach (int idx in posibleServiceTypeIdxs)
                    {
                        if (idx == this.serviceType_ip_telemetry.idx && this.serviceType_ip_telemetry.idx_item < 0)
                        {
                            this.serviceType_ip_telemetry.idx_item = addServiceComboBox.Items.Add(this.serviceType_ip_telemetry.text);
                        }
                        else if (idx == this.serviceType_knx_rf.idx && this.serviceType_knx_rf.idx_item < 0)
                        {
                            this.serviceType_knx_rf.idx_item = addServiceComboBox.Items.Add(this.serviceType_knx_rf.text);
                        }
                        else
                        {
                            // Do nothing
                        }
                    }
                }
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Empties the shared TID list in place. RequestTID_ref must already exist.
        /// </summary>
        public void resetTIDList()
        {
            this.RequestTID_ref.Requests.Clear();
        }

        /// <summary>
        /// Starts the sending process
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // getWriteReqMjobs runs first because it builds RequestTID_ref and ValuesToWrite,
            // which setWriteSearchList needs. Nothing is sent when no job, removal or checkbox
            // change is pending.
            List<MsgJob> mjs = this.getWriteReqMjobs();

            if (mjs.Count > 0)
            {
                this.setWriteSearchList();
                Msg msg = new Msg(eCommandID.CMD_ID_DEVICE_RESPIN);
                msg.userCtrlPage = this;
                DeviceJob job = new DeviceJob(this.pageID + "W", "W", this);
                job.RootMsgReference = msg;

                // If the connection is lost, the write job stops.
                job.behaviorOnConnectionLost = CommonData.CommonResources.eBehaviorOnConnectionLost.STOP_JOB;

                foreach (MsgJob mj in mjs)
                {
                    job.addMsgJob(mj);
                }

                msg.deviceJob = job;
                // State becomes WRITING before the message is handed on, so the write branch
                // parses the response.
                this.setWritingState();
                onUCtrlPageToWizard(msg);
            }
            else
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Unlike the read jobs from generateMsgJobs, write jobs get the shared RequestTID_ref,
        /// which holds the TIDs of every write request built so far.
        /// </summary>
        private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MsgJob m = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            m.XSmlReqDoc = doc;

            return m;
        }

        /// <summary>
        /// Builds one write request for each device that has changed jobs or removed positions,
        /// plus one for the signed-values setting if its checkbox changed. RequestTID_ref is
        /// replaced and then collects the TIDs of every request, and ValuesToWrite is rebuilt for
        /// setWriteSearchList. Returns an empty list when nothing changed.
        /// </summary>
        public List<MsgJob> getWriteReqMjobs()
        {
            RequestTID_ref = new TID_List();

            List<MsgJob> rtn_mj_list = new List<MsgJob>(); // return

            RequestGenerator RG = new RequestGenerator();

            foreach (string device in AllPushJobs.Keys)
            {
                ListOfPushJobs ljob = AllPushJobs[device];

                ObisObj TpDetails_Root = new ObisObj(); // mj

                ObisList obis_list = new ObisList(); // mj
                ObisObj obj_TpDetails_Push = null; // mj

                foreach (DevPushJob job in ljob.Values)
                {
                    // Only jobs marked changed are sent. Unchanged jobs on the same device are
                    // left out of the request.
                    if (job.changed == true)
                    {
                        string source = "";
                        // Source and service indexes map to fixed OBIS strings. An index with no
                        // matching case gives an empty string.
                        if (job.source == DevPushJob.INDEX_PROFILE) { source = "0x8181C78A42FF"; }
                        else if (job.source == DevPushJob.INDEX_VISIBLE) { source = "0x8181C78A44FF"; }
                        else if (job.source == DevPushJob.INDEX_ACTIVE) { source = "0x8181C78A45FF"; }
                        else if (job.source == DevPushJob.INDEX_INSTALL) { source = "0x8181C78A43FF"; }
                        else if (job.source == DevPushJob.INDEX_DEVINFOS) { source = "0x8181C78A46FF"; }

                        string service = "";
                        if (job.service == DevPushJob.INDEX_D_SERVICE_IPT) { service = "0x8181C78A21FF"; }
                        else if (job.service == DevPushJob.INDEX_D_SERVICE_SML) { service = "0x8181C78A22FF"; }
                        else if (job.service == DevPushJob.INDEX_D_SERVICE_KNX_RF) { service = "0x8181C78A23FF"; }

                        // BuildPushObject keys the entry by an OBIS number derived from the
                        // position, so distinct positions give distinct keys.
                        obj_TpDetails_Push = BuildPushObject(job.position, job.enabled, source, job.intervall,
                            job.delay, job.PushTarget, service, job);
                        obj_TpDetails_Push.ReceivedResponse = false;

                        obj_TpDetails_Push.FriendlyName = obj_TpDetails_Push.path.obisNr;
                        obis_list.ElementList.Add(obj_TpDetails_Push.path.obisNr, obj_TpDetails_Push);
                    }
                }

                // A device that only has removals still gets a request. The root then holds an
                // empty list, and RemoveList names the positions to delete.
                if (obis_list.ElementList.Count > 0 || ljob.RemoveList.Count > 0)
                {
                    TpDetails_Root.FriendlyName = "TransportEigenschaftenPushVorgaenge_Root";

                    SearchPath path_TpDetails_Push = new SearchPath();
                    path_TpDetails_Push.obisNr = PathList.Path["TransportEigenschaftenPushVorgaenge_Root"].obisNr;

                    TpDetails_Root.path = path_TpDetails_Push;

                    TpDetails_Root.value = obis_list;
                    TpDetails_Root.HasChildNodes = true;
                    TpDetails_Root.ValueIsValid = true;

                    TID_List tids = null;
                    // The request is addressed to the device's own ID and uses the MUC's
                    // credentials.
                    XmlDocument doc = RG.Build_PushWrite_Request(TpDetails_Root, ljob.RemoveList, device, this.MUC_ref.Username, this.MUC_ref.Password, out tids);

                    // IMPORTANT
                    foreach (string tid in tids.Requests.Keys)
                    {
                        NameToTID my = tids.Requests[tid];
                        RequestTID_ref.Requests.Add(tid, my);
                    }

                    Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);

                    MsgJob mj = this.BuildWriteReqMj(doc, RequestTID_ref);
                    rtn_mj_list.Add(mj);
                }
                else
                {
                    // Do nothing
                }
            }

            {
                bool anythingChanged = false;

                this.ValuesToWrite = new Value_List();
                // The checkbox counts only when its StatusTag exists and checkBox1_CheckedChanged
                // has marked it changed. The value is written as True or False and sent to the
                // MUC's own server ID.
                if (this.checkBoxPushOfSignedValues.Tag != null && ((StatusTag)this.checkBoxPushOfSignedValues.Tag).changed == true)
                {
                    NameValue nv = new NameValue();
                    nv.FriendlyName = "TransportEigenschaftenPushVorgaenge_SignedValues";
                    nv.Value = this.checkBoxPushOfSignedValues.Checked.ToString();
                    this.ValuesToWrite.Values.Add(nv.FriendlyName, nv);
                    anythingChanged = true;
                }

                if (anythingChanged == true)
                {
                    TID_List tids = null;
                    XmlDocument doc = RG.Build_DcPushWrite_Request(this.ValuesToWrite, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out tids);

                    // IMPORTANT
                    foreach (string tid in tids.Requests.Keys)
                    {
                        NameToTID my = tids.Requests[tid];
                        RequestTID_ref.Requests.Add(tid, my);
                    }

                    Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);

                    MsgJob mj = this.BuildWriteReqMj(doc, RequestTID_ref);
                    rtn_mj_list.Add(mj);
                }
            }

            return rtn_mj_list;
        }

        /// <summary>
        /// After a successful write, clears the changed flags of every job, its profile and the
        /// checkbox tag, so later writes see only new edits.
        /// </summary>
        public void resetChangedTags()
        {
            foreach (ListOfPushJobs ljob in this.AllPushJobs.Values)
            {
                foreach (DevPushJob job in ljob.Values)
                {
                    job.changed = false;

                    if (job.ActiveProfile != null)
                    {
                        job.ActiveProfile.changed = false;
                    }
                    else
                    {
                        // Do nothing
                    }
                }
            }

            if (this.checkBoxPushOfSignedValues.Tag != null)
            {
                ((StatusTag)this.checkBoxPushOfSignedValues.Tag).changed = false;
            }
            else
            {
                // Do nothing
            }
        }

        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            // The requested values are stored before the checks. The three buttons end up visible
            // only when visible is true and IsWriteVisibleAllowed allows it, and enabled only when
            // enabled is true and IsWriteEnabledAllowed allows it.
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;

            // enabled button if item not filter
            if (this.IsWriteVisibleAllowed() == true)
            {
                if (visible == true)
                {
                    this.button1.Visible = visible;
                    this.buttonAddPushJob.Visible = visible;
                    this.buttonRemovePushJob.Visible = visible;
                }
                else
                {
                    this.button1.Visible = false;
                    this.buttonAddPushJob.Visible = false;
                    this.buttonRemovePushJob.Visible = false;
                }
            }
            else
            {
                this.button1.Visible = false;
                this.buttonAddPushJob.Visible = false;
                this.buttonRemovePushJob.Visible = false;
            }

            if (this.IsWriteEnabledAllowed() == true)
            {
                if (enabled == true)
                {
                    this.button1.Enabled = enabled;
                    this.buttonAddPushJob.Enabled = enabled;
                    this.buttonRemovePushJob.Enabled = enabled;
                }
                else
                {
                    this.button1.Enabled = false;
                    this.buttonAddPushJob.Enabled = false;
                    this.buttonRemovePushJob.Enabled = false;
                }
            }
            else
            {
                this.button1.Enabled = false;
                this.buttonAddPushJob.Enabled = false;
                this.buttonRemovePushJob.Enabled = false;
            }
        }

        /// <summary>
        /// Locks input and sends the next response to the write branch. button1_Click calls it just
        /// before sending.
        /// </summary>
        public void setWritingState()
        {
            this.InputEnable(false);

            this.State = eResponseState.WRITING;
            this.Status = eState.STATE_BUSY;
        }

        /// <summary>
        /// Tells the parser which entries the write touches: each changed job and each removed
        /// position, given as the device ID paired with 0x8181C78A01 plus the position in two hex
        /// digits. Position 10, for example, gives 0x8181C78A010A. It must run after
        /// getWriteReqMjobs, whose ValuesToWrite it passes on.
        /// </summary>
        public void setWriteSearchList()
        {
            List<DoubleString> PrettyStrings = new List<DoubleString>();
            List<DoubleString> removeStrings = new List<DoubleString>();

            foreach (string device in this.AllPushJobs.Keys)
            {
                ListOfPushJobs ljob = this.AllPushJobs[device];

                foreach (DevPushJob job in ljob.Values)
                {
                    if (job.changed == true)
                    {
                        DoubleString s = new DoubleString();
                        s.s1 = device;
                        s.s2 = "0x8181C78A01" + job.position.ToString("X2");

                        PrettyStrings.Add(s);
                    }
                    else
                    {
                        // Do nothing
                    }
                }

                foreach (int position in ljob.RemoveList)
                {
                    DoubleString s = new DoubleString();
                    s.s1 = device;
                    s.s2 = "0x8181C78A01" + position.ToString("X2");

                    removeStrings.Add(s);
                }
            }

            SearchList sl = this.ParserObj.BuildWritePushSearchList(PrettyStrings, removeStrings, this.ValuesToWrite);
            this.ParserObj.SetSearchList(sl);
        }

        /// <summary>
        /// Builds a leaf entry with an explicit OBIS number, type and value.
        /// </summary>
        private ObisObj BuildValueObject(string obisNr, string type, string value)
        {
            ObisObj obj = new ObisObj();

            SearchPath path = new SearchPath();
            path.obisNr = obisNr;
            obj.path = path;

            obj.type = type;
            obj.value = value;
            obj.ValueIsValid = true;

            return obj;
        }

        /// <summary>
        /// Looks up the OBIS number and type by friendly name in PathList.Path. An unknown name
        /// returns a new ObisObj with its path, type and value left unset.
        /// </summary>
        private ObisObj BuildValueObject(string FriendlyName, string value)
        {
            ObisObj obj = new ObisObj();

            SearchPath spath;
            bool TryGetValueResult = false;
            TryGetValueResult = PathList.Path.TryGetValue(FriendlyName, out spath);
            if (TryGetValueResult == true)
            {
                SearchPath path = new SearchPath();
                path.obisNr = spath.obisNr;
                obj.path = path;

                obj.type = spath.type;
                obj.value = value;
                obj.ValueIsValid = true;
            }
            else
            {
                // Do nothing
            }

            return obj;
        }

        /// <summary>
        /// Same as the string overload, but takes a nested ObisObj as the value.
        /// </summary>
        private ObisObj BuildValueObject(string FriendlyName, ObisObj value)
        {
            ObisObj obj = new ObisObj();

            SearchPath spath;
            bool TryGetValueResult = false;
            TryGetValueResult = PathList.Path.TryGetValue(FriendlyName, out spath);
            if (TryGetValueResult == true)
            {
                SearchPath path = new SearchPath();
                path.obisNr = spath.obisNr;
                obj.path = path;

                obj.type = spath.type;
                obj.value = value;
                obj.ValueIsValid = true;
            }
            else
            {
                // Do nothing
            }

            return obj;
        }

        /// <summary>
        /// Builds the write entry for one push job, keyed by 0x8181C78A01 plus the position in two
        /// hex digits. A disabled job gets an empty child list. An enabled job gets interval,
        /// delay, target, service and source entries. An addressed-profile source is written as a
        /// nested sequence that holds the source choice plus the profile's server ID, source
        /// address and meter list.
        /// </summary>
        private ObisObj BuildPushObject(int position, bool enabled,
            string source, string intervall, string delay,
            string PushTarget,
            string service, DevPushJob PJ_ref)
        {
            // Structure first entry
            ObisObj single_item = new ObisObj();

            ObisList item_value_list_single = new ObisList();

            // Position -1 takes a free number from getFreeChildNumber, which is also stored in
            // positionToWrite.
            if (position == -1)
            {
                position = this.getFreeChildNumber(this.JobInstall, this.JobVisible, this.JobActive);
                PJ_ref.positionToWrite = position;
            }

            single_item.FriendlyName = "0x8181C78A01" + position.ToString("X2");

            SearchPath path_single_item = new SearchPath();
            path_single_item.obisNr = single_item.FriendlyName;
            single_item.path = path_single_item;
            single_item.value = item_value_list_single;
            single_item.HasChildNodes = true;
            single_item.ValueIsValid = true;

            if (enabled == true)
            {
                // Structure second entry
                item_value_list_single.ElementList.Add(
                    "0x8181C78A02FF",
                    BuildValueObject("TransportEigenschaftenPushVorgaenge_Intervall",
                        intervall));

                // Structure third entry
                item_value_list_single.ElementList.Add(
                    "0x8181C78A03FF",
                    BuildValueObject("TransportEigenschaftenPushVorgaenge_Delay",
                        delay));

                // Structure fourth entry
                item_value_list_single.ElementList.Add(
                    "0x8147170700FF",
                    BuildValueObject("TransportEigenschaftenPushVorgaenge_Ziel",
                        PushTarget));

                // Structure fifth entry
                item_value_list_single.ElementList.Add(
                    "0x8149000010FF",
                    BuildValueObject("TransportEigenschaftenPushVorgaenge_Dienst",
                        service));

                // This is the source string that getWriteReqMjobs gives INDEX_PROFILE. This branch
                // needs PJ_ref.ActiveProfile to be set.
                if (source == "0x8181C78A42FF")
                {
                    // Addressed profile
                    ObisObj obj_profile = new ObisObj();
                    obj_profile.FriendlyName = "TransportEigenschaftenPushVorgaenge_Quelle";
                    SearchPath spath1 = PathList.Path["TransportEigenschaftenPushVorgaenge_Quelle"];
                    obj_profile.path = spath1;
                    obj_profile.type = spath1.type;

                    ObisList item_profile = new ObisList();
                    obj_profile.HasChildNodes = true;
                    obj_profile.IsSequence = true;

                    ObisObj choise = new ObisObj();
                    choise.FriendlyName = "TransportEigenschaftenPushVorgaenge_Quelle";
                    SearchPath schoise = PathList.Path["TransportEigenschaftenPushVorgaenge_Quelle"];
                    choise.type = schoise.type;
                    choise.path = schoise;
                    choise.value = source;
                    choise.ValueIsValid = true;

                    // child_list carries the profile details: the source server ID, the source
                    // address and the meter identifiers.
                    ObisObj child_list = new ObisObj();
                    child_list.FriendlyName = "TransportEigenschaftenPushVorgaenge_Quelle";
                    SearchPath schild_list = PathList.Path["TransportEigenschaftenPushVorgaenge_Quelle"];
                    child_list.path = schild_list;
                    child_list.HasChildNodes = true;

                    ObisList val1 = new ObisList();
                    child_list.value = val1;
                    child_list.ValueIsValid = true;

                    // Profile sourceServerId
                    ObisObj obj1 = new ObisObj();
                    SearchPath spath1_1 = new SearchPath();
                    spath1_1.obisNr = "0x8181C78A81FF";
                    obj1.path = spath1_1;
                    obj1.type = "data";
                    obj1.value = PJ_ref.ActiveProfile.SourceServerId;
                    obj1.ValueIsValid = true;

                    val1.ElementList.Add(obj1.path.obisNr, obj1);

                    // Profile sourceAddress
                    ObisObj obj2 = new ObisObj();
                    SearchPath spath1_2 = new SearchPath();
                    spath1_2.obisNr = "0x8181C78A83FF";
                    obj2.path = spath1_2;
                    obj2.type = "data";
                    obj2.value = PJ_ref.ActiveProfile.SourceAddress;
                    obj2.ValueIsValid = true;

                    val1.ElementList.Add(obj2.path.obisNr, obj2);

                    // OBIS_Identifier
                    ObisObj obj3 = new ObisObj();
                    SearchPath spath1_3 = new SearchPath();
                    spath1_3.obisNr = "0x8181C78A82FF";
                    obj3.path = spath1_3;
                    obj3.type = "data";

                    ObisList val2 = new ObisList();

                    // Each meter is keyed by 0x8181C78A82 plus its position in two hex digits, so
                    // position 2 gives 0x8181C78A8202. The placeholder identifier that the page
                    // puts into an empty list is not written.
                    foreach (MeterValue meter in PJ_ref.ActiveProfile.OBIS_Identifiers)
                    {
                        if (meter.Obis_Id != "0x000000000000")
                        {
                            ObisObj obj3_subobj = new ObisObj();
                            SearchPath spath1_3_p = new SearchPath();
                            spath1_3_p.obisNr = "0x8181C78A82" + meter.position.ToString("X2");
                            obj3_subobj.path = spath1_3_p;
                            obj3_subobj.type = "data";
                            obj3_subobj.value = meter.Obis_Id;
                            obj3_subobj.ValueIsValid = true;

                            val2.ElementList.Add(obj3_subobj.path.obisNr, obj3_subobj);
                        }
                        else
                        {
                            // Do nothing
                        }
                    }

                    // obj3 is added to val1 before its value and flags are set. val1 holds the
                    // same object, so the assignments below still reach the request.
                    val1.ElementList.Add(obj3.path.obisNr, obj3);

                    obj3.value = val2;
                    obj3.ValueIsValid = true;
                    obj3.HasChildNodes = true;

                    item_profile.ElementList.Add("procParVal", choise);
                    item_profile.ElementList.Add("child_List", child_list);

                    obj_profile.value = item_profile;
                    obj_profile.ValueIsValid = true;

                    // Structure sixth entry
                    item_value_list_single.ElementList.Add(
                        "0x8181C78A04FF",
                        obj_profile);
                }
                else
                {
                    // Structure sixth entry
                    item_value_list_single.ElementList.Add(
                        "0x8181C78A04FF",
                        BuildValueObject("TransportEigenschaftenPushVorgaenge_Quelle",
                            source));
                }
            }
            else
            {
                // Do nothing
            }

            return single_item;
        }

        /// <summary>
        /// Check are there changed Push data to write. Called when tabPage has changed
        /// </summary>
        public override void refresh()
        {
            // A new read starts only when the page is not busy, that is in the OK, error or notice
            // state. It resends step 1 with CHANGING as the read source.
            if (this.Status == eState.STATE_OK || this.Status == eState.STATE_ERR || this.Status == eState.STATE_NOTICE)
            {
                ((UsCtrlInfo)this.uCtrlInfo).switchToLanguage(true);
                StatusTag.StatusTagChange(this);

                RequestGenerator RG = new RequestGenerator();

                XmlDocument doc = RG.Build_ActiveDevicesRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTID_ref);

                this.SendRequest(doc, RequestTID_ref, eReadSource.CHANGING);
            }
            else
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Adds a job at the lowest free position of the selected device, marks it changed and
        /// shows it as a new row. Exceptions are swallowed, so with no server ID selected nothing
        /// is added.
        /// </summary>
        private void buttonAddPushJob_Click(object sender, EventArgs e)
        {
            int pos = this.getNextfreeNum();

            try
            {
                string deviceId = this.comboBoxServerId.SelectedItem.ToString();

                DevPushJob pushjob = new DevPushJob(true);
                pushjob.position = pos;
                pushjob.ActiveProfile = new PushProfile();
                pushjob.ActiveProfile.SourceServerId = deviceId;

                ListOfPushJobs ljob = this.AllPushJobs[deviceId];

                pushjob.changed = true;
                ljob.Add(pos, pushjob);

                // If this position was removed earlier and is now taken again, it is dropped from
                // RemoveList, so the write sends the new job instead of a delete.
                if (ljob.RemoveList.Contains(pos) == true)
                {
                    ljob.RemoveList.Remove(pos);
                }
                else
                {
                    // Do nothing
                }

                DataGridViewRow row = new DataGridViewRow();

                int index = this.dataGridViewPush.Rows.Add(row);

                DataGridViewRow crow = this.dataGridViewPush.Rows[index];
                // The tag is set before any cell value, so the CellValueChanged events raised by
                // the assignments below can find the job.
                crow.Tag = pushjob;

                DataGridViewComboBoxCell coltype = (DataGridViewComboBoxCell)crow.Cells["Column4"];
                DataGridViewComboBoxCell colservice = (DataGridViewComboBoxCell)crow.Cells["Column6"];

                // The new row starts with the first listed type and service. Their texts are
                // mapped back through PushTypes and ServiceTypes to set the job's source and
                // service.
                if (coltype.Items.Count > 0)
                {
                    coltype.Value = coltype.Items[0];

                    foreach (PushType ptype in this.PushTypes)
                    {
                        if (coltype.Items[0].ToString() == ptype.text)
                        {
                            pushjob.source = ptype.idx;
                            break;
                        }
                        else
                        {
                            // Do nothing
                        }
                    }
                }
                else
                {
                    // Do nothing
                }


                if (colservice.Items.Count > 0)
                {
                    colservice.Value = colservice.Items[0];

                    foreach (ServiceType service in this.ServiceTypes)
                    {
                        if (colservice.Items[0].ToString() == service.text)
                        {
                            pushjob.service = service.idx;
                            break;
                        }
                        else
                        {
                            // Do nothing
                        }
                    }
                }
                else
                {
                    // Do nothing
                }

                crow.Cells["Column2"].Value = pushjob.intervall.ToString();
                crow.Cells["Column3"].Value = pushjob.delay.ToString();
                crow.Cells["Column5"].Value = pushjob.PushTarget.ToString();

                DataGridViewCell colpos = crow.Cells["Column1"];

                colpos.Value = pos;

                DataGridViewRow row2 = this.dataGridViewPush.Rows[index];

                // Sorting moves rows, so the new row is reselected through its own reference and
                // its index is read again.
                this.dataGridViewPush.Sort(this.dataGridViewPush.Columns[0],
                    System.ComponentModel.ListSortDirection.Ascending);

                row2.Selected = true;
                index = row2.Index;
                this.dataGridViewPush.FirstDisplayedScrollingRowIndex = index;

                // The new profile has no identifiers yet, so it gets the placeholder at position 1
                // and the meter grid shows it. The remove button stays disabled while only the
                // placeholder is listed.
                if (pushjob.ActiveProfile.OBIS_Identifiers.Count <= 0)
                {
                    pushjob.ActiveProfile = new PushProfile();
                    pushjob.ActiveProfile.SourceServerId = deviceId;

                    PushProfile profile = pushjob.ActiveProfile;

                    if (profile.OBIS_Identifiers.Count == 0)
                    {
                        string v = "";

                        if (PathList.MeterValueDict.ContainsKey("0x000000000000"))
                        {
                            MeterValueText meter = PathList.MeterValueDict["0x000000000000"];

                            v = meter.Text[UCtrlPage.CurrentLanguageID];
                        }
                        else
                        {
                            v = "0x000000000000";
                        }

                        MeterValue m = new MeterValue();
                        m.Obis_Id = "0x000000000000";
                        m.position = 1;
                        profile.OBIS_Identifiers.Add(m);

                        int i = this.dataGridViewMeterVal.Rows.Add(new object[] { 1, v });

                        DataGridViewRow r = this.dataGridViewMeterVal.Rows[i];
                        r.Tag = "0x000000000000";

                        this.setGuiObjEnableVisible(this.buttonRemoveMeterVal, true, false);
                    }
                    else
                    {
                        // Do nothing
                    }
                }
                else
                {
                    // Do nothing
                }

                // The profile's source address starts as the current data-collector selection.
                if (this.comboBoxDatacol.SelectedItem != null)
                {
                    ValueAndText text = (ValueAndText)this.comboBoxDatacol.SelectedItem;

                    pushjob.ActiveProfile.SourceAddress = text.ObisId;
                }

                this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, true);

                this.dataGridViewMeterVal.Enabled = true;
                this.dataGridViewMeterVal.DefaultCellStyle.BackColor = Color.White;
                this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            }
            catch
            {
                // Do nothing
            }
        }
        /// <summary>
        /// Removes the selected row and its job and records the position in RemoveList, so the next
        /// write deletes it on the device. It needs a selected row. Afterwards the row above the
        /// removed one is selected, or the first row: removing row 3 selects row 2, and removing
        /// row 0 selects row 0.
        /// </summary>
        private void buttonRemovePushJob_Click(object sender, EventArgs e)
        {
            int index = 0;

            if (this.dataGridViewPush.Rows.Count > 0)
            {
                DataGridViewRow r = this.dataGridViewPush.Rows[this.dataGridViewPush.SelectedRows[0].Index];

                index = r.Index; // save for next

                DevPushJob job = (DevPushJob)r.Tag;
                int pos = job.position;

                this.dataGridViewPush.Rows.Remove(this.dataGridViewPush.SelectedRows[0]);

                string deviceId = this.comboBoxServerId.SelectedItem.ToString();

                ListOfPushJobs ljob = this.AllPushJobs[deviceId];

                ljob.Remove(pos);
                ljob.RemoveList.Add(pos);
            }
            else
            {
                // Do nothing
            }

            if (this.dataGridViewPush.Rows.Count > 0)
            {
                index--;

                if (index < 0)
                {
                    index = 0;
                }
                else
                {
                    // Do nothing
                }

                this.dataGridViewPush.Rows[index].Selected = true;
            }
            else
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Returns the lowest position from 1 to 254 that the selected device does not use, or -1
        /// when none is free or no device is selected. With positions 1, 2 and 4 in use it returns
        /// 3.
        /// </summary>
        public int getNextfreeNum()
        {
            int freePosition = -1;

            try
            {
                string deviceId = this.comboBoxServerId.SelectedItem.ToString();

                if (this.AllPushJobs.ContainsKey(deviceId) == true)
                {
                    ListOfPushJobs ljob = this.AllPushJobs[deviceId];

                    for (int i = 1; i < 255; i++)
                    {
                        if (ljob.ContainsKey(i) == false)
                        {
                            freePosition = i;
                            break;
                        }
                        else
                        {
                            // Do nothing
                        }
                    }
                }
                else
                {
                    // Do nothing
                }
            }
            catch
            {
                // Do nothing
            }

            return freePosition;
        }

        /// <summary>
        /// Rebuilds the push grid for the selected server ID. First the combo templates are built,
        /// limited by setDropDownBox and widened by the types and services already in use; then one
        /// row is added per job. A change to index -1 only clears the grids.
        /// </summary>
        private void comboBoxServerId_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.dataGridViewPush.Rows.Clear();
            this.dataGridViewMeterVal.Rows.Clear();
            this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, false);
            this.dataGridViewMeterVal.Enabled = false;
            this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Gray;

            try
            {
                if (this.comboBoxServerId.SelectedItem != null)
                {
                    string deviceId = this.comboBoxServerId.SelectedItem.ToString();

                    if (this.AllPushJobs.ContainsKey(deviceId) == true)
                    {
                        List<int> posiblePushTypeIdxs = new List<int>();
                        List<int> posibleServiceTypeIdxs = new List<int>();

                        // get all items used in current server id
                        ListOfPushJobs ljob2 = AllPushJobs[deviceId];

                        // Collects each distinct source and service index used by the server's
                        // jobs, skipping indexes below 0. These lists make sure every index looked
                        // up below has an item.
                        foreach (DevPushJob job in ljob2.Values)
                        {
                            foreach (PushType type in this.PushTypes)
                            {
                                if (job.source == type.idx && type.idx >= 0)
                                {
                                    if (posiblePushTypeIdxs.Contains(type.idx) == false)
                                    {
                                        posiblePushTypeIdxs.Add(type.idx);
                                    }
                                    else
                                    {
                                        // Do nothing
                                    }
                                }
                                else
                                {
                                    // Do nothing
                                }
                            }

                            foreach (ServiceType service in this.ServiceTypes)
                            {
                                if (job.service == service.idx && service.idx >= 0)
                                {
                                    if (posibleServiceTypeIdxs.Contains(service.idx) == false)
                                    {
                                        posibleServiceTypeIdxs.Add(service.idx);
                                    }
                                    else
                                    {
                                        // Do nothing
                                    }
                                }
                                else
                                {
                                    // Do nothing
                                }
                            }
                        }

                        // create the drop down for combobox
                        this.setDropDownBox(false, posiblePushTypeIdxs, posibleServiceTypeIdxs);

                        // go through each of the pushes
                        foreach (DevPushJob job in ljob2.Values)
                        {
                            // find the item idx
                            int idx = 0;
                            string itemStringTY = "";

                            int idx2 = 0;
                            string itemStringSE = "";

                            // idx_item locates the type's text in the template. A job whose source
                            // matches no type shows item 0.
                            foreach (PushType type in this.PushTypes)
                            {
                                if (job.source == type.idx)
                                {
                                    idx = type.idx_item;
                                    break;
                                }
                                else
                                {
                                    // Do nothing
                                }
                            }

                            itemStringTY = ((DataGridViewComboBoxCell)this.dataGridViewPush.Columns[3].CellTemplate).Items[idx].ToString();

                            foreach (ServiceType service in this.ServiceTypes)
                            {
                                if (job.service == service.idx)
                                {
                                    idx2 = service.idx_item;
                                    break;
                                }
                                else
                                {
                                    // Do nothing
                                }
                            }

                            itemStringSE = ((DataGridViewComboBoxCell)this.dataGridViewPush.Columns[5].CellTemplate).Items[idx2].ToString();

                            // The row gets its job before it joins the grid: Mono (unlike .NET) raises
                            // CellValueChanged for the values of a row added with its values.
                            DataGridViewRow r = new DataGridViewRow();
                            r.CreateCells(this.dataGridViewPush, new object[] { job.position, job.intervall, job.delay, itemStringTY, job.PushTarget, itemStringSE });
                            r.Tag = job;
                            this.dataGridViewPush.Rows.Add(r);
                        }

                        // Rows are sorted by position through dataGridViewPush_SortCompare.
                        this.dataGridViewPush.Sort(this.dataGridViewPush.Columns[0],
                            System.ComponentModel.ListSortDirection.Ascending);

                        // Deselecting and then reselecting row 0 raises SelectionChanged even when
                        // that row was already selected, which loads its profile and meter values.
                        if (this.dataGridViewPush.Rows.Count > 0)
                        {
                            // Autoselect first element to update ComboBoxes
                            this.dataGridViewPush.Rows[0].Selected = false;
                            this.dataGridViewPush.Rows[0].Selected = true;
                        }
                        else
                        {
                            // Do nothing
                        }
                    }
                    else
                    {
                        // Do nothing
                    }
                }
                else
                {
                    // Do nothing
                }
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Select the Push Job from server Id
        /// Load meter values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewPush_SelectionChanged(object sender, EventArgs e)
        {
            // Shows the selected job's profile. The meter grid is enabled only for an
            // addressed-profile source, the data-collector item that matches the profile's source
            // address is selected, and the meter rows are rebuilt. Exceptions are swallowed.
            if (this.dataGridViewPush.SelectedRows.Count > 0)
            {
                try
                {
                    DataGridViewRow r = this.dataGridViewPush.SelectedRows[0];
                    DevPushJob job = (DevPushJob)r.Tag;

                    if (job != null)
                    {
                        if (job.source == DevPushJob.INDEX_PROFILE)
                        {
                            this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, true);
                            this.dataGridViewMeterVal.Enabled = true;
                            this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.Color.White;
                            this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
                        }
                        else
                        {
                            this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, false);
                            this.dataGridViewMeterVal.Enabled = false;
                            this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
                            this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Gray;
                            this.dataGridViewMeterVal.Rows.Clear();
                        }

                        // clear for later set (make sure)
                        this.comboBoxDatacol.Text = "";

                        int count = this.comboBoxDatacol.Items.Count;

                        for (int i = 0; i < count; i++)
                        {
                            CommonData.ValueAndText text = (CommonData.ValueAndText)this.comboBoxDatacol.Items[i];

                            if (job != null && job.ActiveProfile != null && text.ObisId == job.ActiveProfile.SourceAddress)
                            {
                                // Setting -1 first makes the change event fire even for the same
                                // index. comboBoxDatacol_SelectedIndexChanged then finds the
                                // address unchanged and does not mark the job.
                                this.comboBoxDatacol.SelectedIndex = -1;
                                this.comboBoxDatacol.SelectedIndex = i;
                                break;
                            }
                            else
                            {
                                // Do nothing
                            }
                        }

                        this.dataGridViewMeterVal.Rows.Clear();

                        if (job.ActiveProfile != null)
                        {
                            // Each meter shows its text from PathList.MeterValueDict in the
                            // current language, or its raw identifier when the dictionary has no
                            // entry for it.
                            foreach (MeterValue meter in job.ActiveProfile.OBIS_Identifiers)
                            {
                                string v = "";

                                if (PathList.MeterValueDict.ContainsKey(meter.Obis_Id))
                                {
                                    MeterValueText meterText = PathList.MeterValueDict[meter.Obis_Id];

                                    v = meterText.Text[UCtrlPage.CurrentLanguageID];
                                }
                                else
                                {
                                    v = meter.Obis_Id;
                                }

                                int i = this.dataGridViewMeterVal.Rows.Add(new object[] { meter.position.ToString(), v });

                                DataGridViewRow row = this.dataGridViewMeterVal.Rows[i];
                                row.Tag = meter.Obis_Id;

                                this.dataGridViewMeterVal.Sort(this.dataGridViewMeterVal.Columns[0],
                                    System.ComponentModel.ListSortDirection.Ascending);

                                row.Selected = true;
                                this.dataGridViewMeterVal.FirstDisplayedScrollingRowIndex = i;
                            }

                            // The remove button is disabled when the list is empty or holds only
                            // the placeholder, and enabled otherwise.
                            if (job.ActiveProfile.OBIS_Identifiers.Count == 0)
                            {
                                this.setGuiObjEnableVisible(this.buttonRemoveMeterVal, true, false);
                            }
                            else if (job.ActiveProfile.OBIS_Identifiers.Count == 1)
                            {
                                MeterValue meter = job.ActiveProfile.OBIS_Identifiers[0];

                                if (meter.Obis_Id == "0x000000000000")
                                {
                                    this.setGuiObjEnableVisible(this.buttonRemoveMeterVal, true, false);
                                }
                                else
                                {
                                    this.setGuiObjEnableVisible(this.buttonRemoveMeterVal, true, true);
                                }
                            }
                            else if (job.ActiveProfile.OBIS_Identifiers.Count > 1)
                            {
                                this.setGuiObjEnableVisible(this.buttonRemoveMeterVal, true, true);
                            }
                            else
                            {
                                // Do nothing
                            }
                        }
                        else
                        {
                            // Do nothing
                        }
                    }
                    else
                    {
                        this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, false);
                        this.dataGridViewMeterVal.Enabled = false;
                        this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
                        this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Gray;
                        this.dataGridViewMeterVal.Rows.Clear();
                    }
                }
                catch
                {
                    // Do nothing
                }
            }
            else
            {
                this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, false);
                this.dataGridViewMeterVal.Enabled = false;
                this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
                this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Gray;
                this.dataGridViewMeterVal.Rows.Clear();
            }
        }

        private void dataGridViewPush_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                DataGridViewCell c = ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex];

                // Only combo cells are handled. EditType names the editing control that the cell
                // uses.
                if (c.EditType.Name == "DataGridViewComboBoxEditingControl")
                {
                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)c;

                    // A click on a combo cell without a value sets it to the first item. Through
                    // CellValueChanged this also sets the job's source or service to that item.
                    if (cell.Value == null)
                    {
                        cell.Value = cell.Items[0];
                    }
                }
            }
        }

        private void dataGridViewPush_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The interval and delay editors get the numeric check. Removing the handler before
            // adding it keeps a single subscription, because the grid reuses its editing control.
            if (this.dataGridViewPush.CurrentCell.ColumnIndex == 1
                || this.dataGridViewPush.CurrentCell.ColumnIndex == 2)
            {
                System.Windows.Forms.TextBox nwp = e.Control as System.Windows.Forms.TextBox;
                if (nwp != null)
                {
                    // A StatusTag is needed because inputValidate_IsANumber keeps the last valid
                    // text in it.
                    if (nwp.Tag == null)
                    {
                        this.SetGuiObjTag(nwp, eReadSource.READING, null); // for correct error handling if one tag is not valid
                    }

                    nwp.TextChanged -= new EventHandler(this.textBox_TextChanged);
                    nwp.TextChanged += new EventHandler(this.textBox_TextChanged);
                }
            }

            // The push-type combo editor reports selection changes to
            // comboBox_SelectedIndexChanged while it is still open.
            if (this.dataGridViewPush.CurrentCell.ColumnIndex == 3)
            {
                System.Windows.Forms.ComboBox combo = e.Control as System.Windows.Forms.ComboBox;
                if (combo != null)
                {
                    combo.SelectedIndexChanged -= new EventHandler(this.comboBox_SelectedIndexChanged);
                    combo.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);
                }
            }
        }

        private void dataGridViewPush_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // When the last row is removed, the data-collector selection and meter rows are
            // cleared and the profile group is disabled.
            if (this.dataGridViewPush.RowCount == 0)
            { // set combox selection to null
                this.comboBoxDatacol.SelectedIndex = -1;
                this.dataGridViewMeterVal.Rows.Clear();
                this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, false);
            }
            else
            {
                // Do nothing
            }
        }

        private void dataGridViewPush_KeyDown(object sender, KeyEventArgs e)
        {
            onForwardingKeyEvents(sender, e);
        }

        private void dataGridViewPush_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Cells are compared by their string forms through CompareObjects. The sort on column
            // 0 orders rows by position this way.
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        private void dataGridViewPush_VisibleChanged(object sender, EventArgs e)
        {
            DataGridView dataView = (DataGridView)sender;

            CommonData.CommonResources.DataGridView_ScrollBarForceEnable(dataView);
        }

        private void buttonAddMeterVal_Click(object sender, EventArgs e)
        {
            AddObisMetervalue win = new AddObisMetervalue();
            // The dialog reports the chosen identifier through OnOK to AddObisWindow_OnOK.
            win.OnOK += new AddObisMetervalue.OnOKDelegate(this.AddObisWindow_OnOK);
            win.ShowDialog();
        }

        private void buttonRemoveMeterVal_Click(object sender, EventArgs e)
        {
            // Removes the meter whose position is in the selected meter row from the selected
            // job's profile, and marks both changed. If the list becomes empty, the placeholder is
            // put back at position 1 and the remove button is disabled.
            if (this.dataGridViewMeterVal.SelectedRows.Count > 0)
            {
                DataGridViewRow row = this.dataGridViewMeterVal.SelectedRows[0];
                int obisposition = System.Int32.Parse(row.Cells[0].Value.ToString());

                string deviceId = this.comboBoxServerId.SelectedItem.ToString();

                if (AllPushJobs.ContainsKey(deviceId) == true
                    && this.dataGridViewPush.SelectedRows.Count > 0)
                {
                    DataGridViewRow r1 = this.dataGridViewPush.SelectedRows[0];

                    DevPushJob job = (DevPushJob)r1.Tag;

                    PushProfile profile = job.ActiveProfile;
                    List<MeterValue> list = profile.OBIS_Identifiers;

                    profile.changed = true;
                    job.changed = true;

                    // The loop stops right after Remove, so it never continues over the list it
                    // has changed.
                    foreach (MeterValue meter in list)
                    {
                        if (obisposition == meter.position)
                        {
                            list.Remove(meter);
                            this.dataGridViewMeterVal.Rows.Remove(row);
                            break;
                        }
                    }

                    if (list.Count == 0)
                    {
                        string v = "";

                        if (PathList.MeterValueDict.ContainsKey("0x000000000000"))
                        {
                            MeterValueText meter = PathList.MeterValueDict["0x000000000000"];

                            v = meter.Text[UCtrlPage.CurrentLanguageID];
                        }
                        else
                        {
                            v = "0x000000000000";
                        }

                        MeterValue m = new MeterValue();
                        m.Obis_Id = "0x000000000000";
                        m.position = 1;
                        profile.OBIS_Identifiers.Add(m);

                        int i = this.dataGridViewMeterVal.Rows.Add(new object[] { 1, v });

                        DataGridViewRow r = this.dataGridViewMeterVal.Rows[i];
                        r.Tag = "0x000000000000";

                        this.setGuiObjEnableVisible(this.buttonRemoveMeterVal, true, false);
                    }
                }
                else
                {
                    // Do nothing
                }
            }
            else
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Adds an identifier to the selected job's profile at the next free position. A lone
        /// placeholder is removed first. An identifier already in the list is ignored, and then
        /// nothing is marked changed. Exceptions are swallowed.
        /// </summary>
        private void AddObisWindow_OnOK(string ObisId)
        {
            try
            {
                string deviceId = this.comboBoxServerId.SelectedItem.ToString();

                if (AllPushJobs.ContainsKey(deviceId) == true
                    && this.dataGridViewPush.SelectedRows.Count > 0)
                {
                    DataGridViewRow r1 = this.dataGridViewPush.SelectedRows[0];

                    DevPushJob job = (DevPushJob)r1.Tag;

                    PushProfile profile = job.ActiveProfile;
                    profile.SourceServerId = deviceId;

                    List<MeterValue> list = profile.OBIS_Identifiers;

                    if (list.Count == 1)
                    {
                        MeterValue m = list[0];

                        if (m.Obis_Id == "0x000000000000")
                        {
                            profile.OBIS_Identifiers.Remove(m);

                            this.dataGridViewMeterVal.Rows.Clear();

                            this.setGuiObjEnableVisible(this.buttonRemoveMeterVal, true, true);
                        }
                        else
                        {
                            // Do nothing
                        }
                    }
                    else
                    {
                        // Do nothing
                    }

                    bool exist = false;

                    foreach (MeterValue m in list)
                    {
                        if (m.Obis_Id == ObisId)
                        {
                            exist = true;
                            break;
                        }
                        else
                        {
                            // Do nothing
                        }
                    }

                    if (exist == false)
                    {
                        // With positions 1 and 3 in use, the new meter gets position 2.
                        int position = this.getNextFreeObisPosition();
                        string id = position.ToString();

                        MeterValue obis = new MeterValue();
                        obis.Obis_Id = ObisId;
                        obis.position = System.Int32.Parse(id);

                        list.Add(obis);

                        profile.changed = true;
                        job.changed = true;

                        string v = "";

                        if (PathList.MeterValueDict.ContainsKey(ObisId))
                        {
                            MeterValueText meter = PathList.MeterValueDict[ObisId];

                            v = meter.Text[UCtrlPage.CurrentLanguageID];
                        }
                        else
                        {
                            v = ObisId;
                        }

                        int i = this.dataGridViewMeterVal.Rows.Add(new object[] { id, v });

                        DataGridViewRow r = this.dataGridViewMeterVal.Rows[i];
                        r.Tag = ObisId;

                        this.dataGridViewMeterVal.Sort(this.dataGridViewMeterVal.Columns[0],
                            System.ComponentModel.ListSortDirection.Ascending);

                        r.Selected = true;
                        this.dataGridViewMeterVal.FirstDisplayedScrollingRowIndex = i;
                    }
                    else
                    {
                        // Do nothing
                    }
                }
                else
                {
                    // Do nothing
                }
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Returns the lowest meter position from 1 to 254 that is free in the selected job's
        /// profile. It returns 1 when no device or job row is selected, and 255 when all of 1 to
        /// 254 are taken, because the loop then runs out.
        /// </summary>
        private int getNextFreeObisPosition()
        {
            int freePosition = 1;
            bool found = true;

            string deviceId = this.comboBoxServerId.SelectedItem.ToString();

            // activeProfile need to add when deviceId is selected
            if (AllPushJobs.ContainsKey(deviceId) == true
                && this.dataGridViewPush.SelectedRows.Count > 0)
            {
                DataGridViewRow r1 = this.dataGridViewPush.SelectedRows[0];

                DevPushJob job = (DevPushJob)r1.Tag;

                PushProfile profile = job.ActiveProfile;

                List<MeterValue> list = profile.OBIS_Identifiers;

                for (freePosition = 1; freePosition < 255; freePosition++)
                {
                    found = true;

                    foreach (MeterValue m in list)
                    {
                        string id = m.Obis_Id;
                        string position = m.position.ToString();

                        if (freePosition == System.Int32.Parse(position))
                        {
                            found = false;
                            break;
                        }
                        else
                        {
                            // Do nothing
                        }
                    }

                    if (found == true)
                    {
                        break;
                    }
                    else
                    {
                        // Do nothing
                    }
                }
            }
            else
            {
                // Do nothing
            }

            return freePosition;
        }

        /// <summary>
        /// Keeps the editor numeric. Valid text is stored as the last good value and an empty text
        /// becomes 0. Any other text is replaced by the last good value, or by 0 if that is not a
        /// number, and the caret moves to the end. For example, typing 15a after 15 restores 15.
        /// </summary>
        private void inputValidate_IsANumber(System.Windows.Forms.TextBox textBox)
        {
            string text = textBox.Text;
            bool IsANumber = CommonResources.isANumber(text);

            if (IsANumber == true)
            {
                ((StatusTag)textBox.Tag).prevValue = textBox.Text;
            }
            else
            {
                if (textBox.Text.Length == 0)
                {
                    ((StatusTag)textBox.Tag).prevValue = "0";
                    // Setting Text raises TextChanged again, and that pass stores 0 as the valid
                    // value.
                    textBox.Text = ((StatusTag)textBox.Tag).prevValue;
                    return;
                }
                else if (textBox.Tag != null)
                {
                    if (CommonResources.isANumber(((StatusTag)textBox.Tag).prevValue) == false)
                    {
                        ((StatusTag)textBox.Tag).prevValue = "0";
                    }

                    textBox.Text = ((StatusTag)textBox.Tag).prevValue;
                }
                else
                {
                    textBox.Text = "";
                }

                textBox.SelectionStart = textBox.Text.Length;
            }
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.TextBox && this.dataGridViewPush.CurrentCell != null)
            {
                // The check runs only for the interval and delay columns. The grid can reuse the
                // same TextBox for the target column, where this handler would still be attached.
                if (this.dataGridViewPush.CurrentCell.ColumnIndex == 1
                    || this.dataGridViewPush.CurrentCell.ColumnIndex == 2)
                {
                    this.inputValidate_IsANumber((System.Windows.Forms.TextBox)sender);
                }
            }
        }

        /// <summary>
        /// Reacts to a choice in the push-type editor. It maps the cell text to a source index,
        /// enables the meter grid for an addressed profile, and gives a job without a profile a new
        /// one holding the placeholder. The changed flag is left to CellValueChanged.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int idx = -1;

            DataGridViewRow r = this.dataGridViewPush.SelectedRows[0];
            DataGridViewCell cell = r.Cells["Column4"];
            DevPushJob job = (DevPushJob)r.Tag;

            foreach (PushType type in this.PushTypes)
            {
                if (cell.Value.ToString() == type.text)
                {
                    idx = type.idx;
                    break;
                }
            }

            if (idx >= 0)
            {
                job.source = idx;

                if (job.source == DevPushJob.INDEX_PROFILE)
                {
                    this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, true);

                    this.dataGridViewMeterVal.ClearSelection();
                    this.dataGridViewMeterVal.Enabled = true;
                    this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.Color.White;
                    this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;

                    if (job.ActiveProfile == null)
                    {
                        job.ActiveProfile = new PushProfile();
                        PushProfile profile = job.ActiveProfile;

                        if (profile.OBIS_Identifiers.Count == 0)
                        {
                            string v = "";

                            if (PathList.MeterValueDict.ContainsKey("0x000000000000"))
                            {
                                MeterValueText meter = PathList.MeterValueDict["0x000000000000"];

                                v = meter.Text[UCtrlPage.CurrentLanguageID];
                            }
                            else
                            {
                                v = "0x000000000000";
                            }

                            MeterValue m = new MeterValue();
                            m.Obis_Id = "0x000000000000";
                            m.position = 1;
                            profile.OBIS_Identifiers.Add(m);

                            int i = this.dataGridViewMeterVal.Rows.Add(new object[] { 1, v });

                            DataGridViewRow r1 = this.dataGridViewMeterVal.Rows[i];
                            r1.Tag = "0x000000000000";

                            this.setGuiObjEnableVisible(this.buttonRemoveMeterVal, true, false);
                        }
                    }
                }
                else
                {
                    this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, false);
                    this.dataGridViewMeterVal.Enabled = false;
                    this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
                    this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Gray;
                }
            }
            else
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Enables or disables the filter, the server ID list, the export button and both grids,
        /// and grays them out when disabled. The signed-values group is enabled only when the
        /// firmware supports it, and the write buttons follow through WriteButtonEnableVisible.
        /// </summary>
        public void InputEnable(bool enable)
        {
            this.panel_filter.Enabled = enable;

            this.comboBoxServerId.Enabled = enable;
            this.buttonEHzExport.Enabled = enable;

            this.dataGridViewMeterVal.Enabled = enable;
            this.dataGridViewPush.Enabled = enable;

            if (enable == true)
            {
                this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.Color.White;
                this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;

                this.dataGridViewPush.DefaultCellStyle.BackColor = System.Drawing.Color.White;
                this.dataGridViewPush.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
                this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Gray;

                this.dataGridViewPush.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
                this.dataGridViewPush.DefaultCellStyle.ForeColor = System.Drawing.Color.Gray;
            }

            if (this.PushPropertyEnabled == true)
            {
                this.setGuiObjEnableVisible(this.groupBoxPushProperty, this.PushPropertyVisisble, enable);
            }
            else
            {
                this.setGuiObjEnableVisible(this.groupBoxPushProperty, this.PushPropertyVisisble, false);
            }

            this.WriteButtonEnableVisible(true, enable);
        }

        /// <summary>
        /// Stores the chosen collector address in the selected job's profile. Both are marked
        /// changed only when the address differs, so selections the page makes itself do not flag a
        /// change.
        /// </summary>
        private void comboBoxDatacol_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.comboBoxDatacol.SelectedItem != null)
                {
                    string deviceId = this.comboBoxServerId.SelectedItem.ToString();

                    if (this.AllPushJobs.ContainsKey(deviceId)
                        && this.dataGridViewPush.SelectedRows.Count > 0)
                    {
                        DataGridViewRow r1 = this.dataGridViewPush.SelectedRows[0];

                        DevPushJob job = (DevPushJob)r1.Tag;

                        PushProfile profile = job.ActiveProfile;

                        CommonData.ValueAndText text = (CommonData.ValueAndText)this.comboBoxDatacol.SelectedItem;

                        if (text.ObisId != profile.SourceAddress)
                        {
                            profile.SourceAddress = text.ObisId;
                            profile.changed = true;

                            job.changed = true;
                        }
                        else
                        {
                            // Do nothing
                        }
                    }
                    else
                    {
                        // Do nothing
                    }
                }
                else
                {
                    // Do nothing
                }
            }
            catch
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Writes all server IDs and every job with its profile as XML for LoadData. LoadData reads
        /// the Server, ActiveProfile and OBIS_Identifier attributes by position, so their order
        /// here must stay the same.
        /// </summary>
        public void SaveXml(System.IO.TextWriter tw)
        {
            tw.WriteLine("\t<Push>");
            tw.WriteLine("\t\t<ServerIdList>");

            // add a serverid node for simple parse deviceid after LoadXml
            foreach (string i in this.comboBoxServerId.Items)
            {
                tw.WriteLine("\t\t\t<ServerId>" + i + "</ServerId>");
            }

            tw.WriteLine("\t\t</ServerIdList>");

            foreach (string devId in this.AllPushJobs.Keys)
            {
                tw.WriteLine("\t\t<Server serverid=\"" + devId + "\">");
                ListOfPushJobs ljob = this.AllPushJobs[devId];
                foreach (int p in ljob.Keys)
                {
                    tw.WriteLine("\t\t\t<PushJob position=\"" + p + "\"");
                    DevPushJob job = ljob[p];
                    tw.WriteLine("\t\t\t\tintervall=\"" + job.intervall + "\"");
                    tw.WriteLine("\t\t\t\tdelay=\"" + job.delay + "\"");
                    // The target is escaped with SecurityElement.Escape because it is free text
                    // entered in the grid.
                    tw.WriteLine("\t\t\t\tpushtarget=\"" + System.Security.SecurityElement.Escape(job.PushTarget) + "\"");
                    string service = "";
                    if (job.service == DevPushJob.INDEX_D_SERVICE_IPT) { service = "IPT"; }
                    else if (job.service == DevPushJob.INDEX_D_SERVICE_SML) { service = "SML"; }
                    else if (job.service == DevPushJob.INDEX_D_SERVICE_KNX_RF) { service = "KNX"; }
                    tw.WriteLine("\t\t\t\tservice=\"" + service + "\"");
                    string source = "";
                    if (job.source == DevPushJob.INDEX_PROFILE) { source = "Profile"; }
                    else if (job.source == DevPushJob.INDEX_VISIBLE) { source = "Visible"; }
                    else if (job.source == DevPushJob.INDEX_ACTIVE) { source = "Active"; }
                    else if (job.source == DevPushJob.INDEX_INSTALL) { source = "Install"; }
                    else if (job.source == DevPushJob.INDEX_DEVINFOS) { source = "DevInfos"; }
                    tw.WriteLine("\t\t\t\tsource=\"" + source + "\">");

                    if (job.ActiveProfile != null)
                    {
                        tw.WriteLine("\t\t\t\t<ActiveProfile SourceServerId=\"" + job.ActiveProfile.SourceServerId + "\" SourceAddress=\"" + job.ActiveProfile.SourceAddress + "\">");

                        foreach (MeterValue m in job.ActiveProfile.OBIS_Identifiers)
                        {
                            tw.WriteLine("\t\t\t\t\t<OBIS_Identifier position=\"" + m.position + "\" Id=\"" + m.Obis_Id + "\" />");
                        }
                        tw.WriteLine("\t\t\t\t</ActiveProfile>");
                    }

                    tw.WriteLine("\t\t\t</PushJob>");
                }
                tw.WriteLine("\t\t</Server>");
            }

            tw.WriteLine("\t</Push>");
        }

        /// <summary>
        /// Writes each job with a non-negative source as a Job element, or nothing at all when no
        /// device has a job. The attribute names differ from SaveXml; for example, it writes
        /// interval instead of intervall.
        /// </summary>
        public void ExportXml(System.IO.TextWriter tw)
        {
            bool Any = false;

            // This first loop only checks whether any job exists at all.
            foreach (string devId in this.AllPushJobs.Keys)
            {
                ListOfPushJobs ljob = this.AllPushJobs[devId];
                foreach (int p in ljob.Keys)
                {
                    Any = true;
                    break;
                }

                if (Any == true)
                {
                    break;
                }
            }

            if (Any == false)
            {
                return;
            }

            tw.WriteLine("\t<Push>");
            foreach (string devId in this.AllPushJobs.Keys)
            {
                ListOfPushJobs ljob = this.AllPushJobs[devId];
                foreach (int p in ljob.Keys)
                {
                    DevPushJob job = ljob[p];

                    string obis = "";
                    if (job.ActiveProfile != null)
                    {
                        // Known source addresses map to interval names. Any other address leaves
                        // the profile attribute empty.
                        switch (job.ActiveProfile.SourceAddress)
                        {
                            case "0x8181C78610FF": obis = "MINUTE"; break;
                            case "0x8181C78611FF": obis = "15MINUTE"; break;
                            case "0x8181C78612FF": obis = "HOUR"; break;
                            case "0x8181C78613FF": obis = "DAY"; break;
                            case "0x8181C78615FF": obis = "WEEK"; break;
                            case "0x8181C78616FF": obis = "MONTH"; break;
                            case "0x8181C78617FF": obis = "YEAR"; break;
                            case "0x8181C78618FF": obis = "INSTALL"; break;
                            default: break;
                        }
                    }
                    else
                    {
                        // Do nothing
                    }

                    if (job.source >= 0)
                    {
                        string source = "";

                        if (job.source == DevPushJob.INDEX_PROFILE) { source = "PROFILE"; }
                        else if (job.source == DevPushJob.INDEX_VISIBLE) { source = "LISTVIS"; }
                        else if (job.source == DevPushJob.INDEX_ACTIVE) { source = "LISTACT"; }
                        else if (job.source == DevPushJob.INDEX_INSTALL) { source = "INSTPAR"; }
                        else if (job.source == DevPushJob.INDEX_DEVINFOS) { source = "LISTDI"; }

                        string service = "";

                        if (job.service == DevPushJob.INDEX_D_SERVICE_IPT) { service = "IPT"; }
                        else if (job.service == DevPushJob.INDEX_D_SERVICE_SML) { service = "SML"; }
                        else if (job.service == DevPushJob.INDEX_D_SERVICE_KNX_RF) { service = "KNX"; }

                        tw.Write("\t\t<Job source=\"");
                        tw.WriteLine(source + "\"");

                        if (job.source == DevPushJob.INDEX_PROFILE)
                        {
                            tw.WriteLine("\t\t\tprofile=\"" + obis + "\"");
                        }
                        else
                        {
                            // Do nothing
                        }

                        // The server ID is written without its 0x prefix.
                        tw.WriteLine("\t\t\tserverid=\"" + devId.Replace("0x", "") + "\"");

                        tw.WriteLine("\t\t\tinterval=\"" + job.intervall + "\"");
                        tw.WriteLine("\t\t\tdelay=\"" + job.delay + "\"");

                        tw.WriteLine("\t\t\tservice=\"" + service + "\"");
                        tw.WriteLine("\t\t\ttarget=\"" + job.PushTarget + "\"></Job>");
                    }
                    else
                    {
                        // Do nothing
                    }
                }
            }
            tw.WriteLine("\t</Push>");
        }

        /// <summary>
        /// A timeout re-enables input and sets the error state, which lets refresh read again.
        /// </summary>
        public override void onTimeoutOccored(object barker)
        {
            InputEnable(true);
            this.Status = eState.STATE_ERR;
        }

        private void buttonEHzExport_Click(object sender, EventArgs e)
        {
            this.saveDialog.Filter = "*.xml|*.xml|*.*|*.*";
            this.saveDialog.ShowDialog();
        }

        private void saveDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string FilePathName = this.saveDialog.FileName;
            this.WriteEhzTemplate(FilePathName);
        }

        /// <summary>
        /// Writes the jobs of the selected server ID as a record template. The source, the service
        /// and the profile address are written as the decimal values of their OBIS hex strings.
        /// Meter identifiers other than the placeholder are written as they are stored.
        /// </summary>
        private void WriteEhzTemplate(string FilePathName)
        {
            if (this.comboBoxServerId.SelectedItem != null)
            {
                string deviceId = this.comboBoxServerId.SelectedItem.ToString();

                System.IO.TextWriter tw = new System.IO.StreamWriter(FilePathName);
                tw.WriteLine("\t<EhzTemplate type=\"record\">");

                ListOfPushJobs ljob = this.AllPushJobs[deviceId];

                foreach (int p in ljob.Keys)
                {
                    tw.WriteLine("\t\t<PushJob type=\"record\">");
                    tw.WriteLine("\t\t\t<JobID type=\"uint\">" + p + "</JobID>");
                    tw.WriteLine("\t\t\t<PushJobHeader type=\"record\">");

                    DevPushJob job = ljob[p];

                    tw.WriteLine("\t\t\t\t<Interval type=\"uint\">" + job.intervall + "</Interval>");
                    tw.WriteLine("\t\t\t\t<Delay type=\"uint\">" + job.delay + "</Delay>");

                    string Source = "";

                    if (job.source == DevPushJob.INDEX_PROFILE)
                    {
                        ulong source = Converter.HexStringToULong("0x8181C78A42FF".Replace("0x", ""));
                        Source = source.ToString();
                    }
                    else if (job.source == DevPushJob.INDEX_VISIBLE)
                    {
                        ulong source = Converter.HexStringToULong("0x8181C78A44FF".Replace("0x", ""));
                        Source = source.ToString();
                    }
                    else if (job.source == DevPushJob.INDEX_ACTIVE)
                    {
                        ulong source = Converter.HexStringToULong("0x8181C78A45FF".Replace("0x", ""));
                        Source = source.ToString();
                    }
                    else if (job.source == DevPushJob.INDEX_INSTALL)
                    {
                        ulong source = Converter.HexStringToULong("0x8181C78A43FF".Replace("0x", ""));
                        Source = source.ToString();
                    }
                    else if (job.source == DevPushJob.INDEX_DEVINFOS)
                    {
                        ulong source = Converter.HexStringToULong("0x8181C78A46FF".Replace("0x", ""));
                        Source = source.ToString();
                    }

                    tw.WriteLine("\t\t\t\t<Source type=\"uint64\">" + Source + "</Source>");

                    tw.WriteLine("\t\t\t\t<Target type=\"text\">" + job.PushTarget + "</Target>");

                    string Service = "";

                    if (job.service == DevPushJob.INDEX_D_SERVICE_IPT)
                    {
                        ulong service = Converter.HexStringToULong("0x8181C78A21FF".Replace("0x", ""));
                        Service = service.ToString();
                    }
                    else if (job.service == DevPushJob.INDEX_D_SERVICE_SML)
                    {
                        ulong service = Converter.HexStringToULong("0x8181C78A22FF".Replace("0x", ""));
                        Service = service.ToString();
                    }
                    else if (job.service == DevPushJob.INDEX_D_SERVICE_KNX_RF)
                    {
                        ulong service = Converter.HexStringToULong("0x8181C78A23FF".Replace("0x", ""));
                        Service = service.ToString();
                    }

                    tw.WriteLine("\t\t\t\t<Service type=\"uint64\">" + Service + "</Service>");

                    if (job.ActiveProfile != null)
                    {
                        tw.WriteLine("\t\t\t\t<PJAddrProfile type=\"record\">");
                        ulong t = Converter.HexStringToULong(job.ActiveProfile.SourceAddress.Replace("0x", ""));
                        tw.WriteLine("\t\t\t\t\t<Obis type=\"uint64\">" + t + "</Obis>");

                        foreach (MeterValue m in job.ActiveProfile.OBIS_Identifiers)
                        {
                            if (m.Obis_Id != "0x000000000000")
                            {
                                tw.WriteLine("\t\t\t\t\t<Object type=\"record\">");
                                tw.WriteLine("\t\t\t\t\t\t<Index type=\"uint\">" + m.position + "</Index>");
                                tw.WriteLine("\t\t\t\t\t\t<Value type=\"uint64\">" + m.Obis_Id + "</Value>");
                                tw.WriteLine("\t\t\t\t\t</Object>");
                            }
                            else
                            {
                                // Do nothing
                            }
                        }
                        tw.WriteLine("\t\t\t\t</PJAddrProfile>");
                    }
                    else
                    {
                        // Do nothing
                    }

                    tw.WriteLine("\t\t\t</PushJobHeader>");
                    tw.WriteLine("\t\t</PushJob>");
                }
                tw.WriteLine("\t</EhzTemplate>");

                tw.Close();
            }
            else
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Wraps SaveXml in a PANEL element whose type is DcPush on MUC_DC and Push otherwise.
        /// </summary>
        public override void SaveData(System.IO.TextWriter tw)
        {
            if (MUC_ref.DeviceType == eDeviceType.MUC_DC)
            {
                tw.WriteLine("<PANEL Type=\"DcPush\">");
            }
            else
            {
                tw.WriteLine("<PANEL Type=\"Push\">");
            }

            this.SaveXml(tw);

            tw.WriteLine("</PANEL>");
        }

        /// <summary>
        /// Loads jobs written by SaveXml. AllPushJobs is replaced, and every loaded job and profile
        /// is marked changed, so the next write sends them all. The server ID list is refilled and
        /// its first entry selected, which fills the grid.
        /// </summary>
        public override void LoadData(string xml)
        {
            this.IsImported = true;

            // need be cleared on start
            this.AllPushJobs = new PushPerServerID();

            System.Xml.XmlDocument doc = new XmlDocument();
            // With no resolver set, LoadXml does not fetch external resources that the document
            // refers to.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNodeList nodeListId = doc.GetElementsByTagName("ServerIdList");

            foreach (XmlNode node in nodeListId)
            {
                foreach (XmlNode nodeC in node.ChildNodes)
                {
                    string value = nodeC.InnerText;

                    this.AllDevices.Add(value);
                }
            }

            XmlNodeList nodeList = doc.GetElementsByTagName("Server");

            foreach (XmlNode nodeD in nodeList)
            {
                // First child element has the value
                string deviceId = nodeD.Attributes[0].Value.ToString();

                ListOfPushJobs ljob = new ListOfPushJobs();

                foreach (XmlNode nodeL in nodeD.ChildNodes)
                {
                    DevPushJob job = new DevPushJob(true);

                    // Unknown attribute names or values are ignored, and the job keeps the
                    // DevPushJob defaults for them.
                    foreach (XmlAttribute att in nodeL.Attributes)
                    {
                        switch (att.Name)
                        {
                            case "position":
                                job.position = System.Int32.Parse(att.Value.ToString());
                                break;

                            case "intervall":
                                job.intervall = att.Value.ToString();
                                break;

                            case "delay":
                                job.delay = att.Value.ToString();
                                break;

                            case "pushtarget":
                                job.PushTarget = att.Value.ToString();
                                break;

                            case "service":
                                switch (att.Value.ToString())
                                {
                                    case "IPT": job.service = DevPushJob.INDEX_D_SERVICE_IPT; break;
                                    case "SML": job.service = DevPushJob.INDEX_D_SERVICE_SML; break;
                                    case "KNX": job.service = DevPushJob.INDEX_D_SERVICE_KNX_RF; break;
                                    default: break;
                                }
                                break;

                            case "source":
                                switch (att.Value.ToString())
                                {
                                    case "Profile": job.source = DevPushJob.INDEX_PROFILE; break;
                                    case "Visible": job.source = DevPushJob.INDEX_VISIBLE; break;
                                    case "Active": job.source = DevPushJob.INDEX_ACTIVE; break;
                                    case "Install": job.source = DevPushJob.INDEX_INSTALL; break;
                                    case "DevInfos": job.source = DevPushJob.INDEX_DEVINFOS; break;
                                    default: break;
                                }
                                break;

                            default:
                                break;
                        }
                    }

                    // The first child element is taken as the profile, with its first two
                    // attributes as server ID and source address. A job without child elements
                    // gets no profile.
                    XmlNode profile = nodeL.FirstChild;
                    if (profile != null)
                    {
                        PushProfile p = new PushProfile();
                        p.SourceServerId = profile.Attributes[0].Value.ToString();
                        p.SourceAddress = profile.Attributes[1].Value.ToString();
                        foreach (XmlNode node in profile.ChildNodes)
                        {
                            if (node.Name == "OBIS_Identifier")
                            {
                                MeterValue m = new MeterValue();
                                m.position = System.Int32.Parse(node.Attributes[0].Value.ToString());
                                m.Obis_Id = node.Attributes[1].Value.ToString();
                                p.OBIS_Identifiers.Add(m);
                            }
                            else
                            {
                                // Do nothing
                            }
                        }
                        job.changed = true;
                        p.changed = true;
                        job.ActiveProfile = p;
                    }
                    else
                    {
                        // Do nothing
                    }

                    job.changed = true;
                    ljob.Add(job.position, job);
                }
                this.AllPushJobs.Add(deviceId, ljob);
            }

            this.comboBoxServerId.Items.Clear();

            foreach (string deviceid in AllPushJobs.Keys)
            {
                this.comboBoxServerId.Items.Add(deviceid);
            }

            if (this.comboBoxServerId.Items.Count > 0)
            {
                this.comboBoxServerId.SelectedIndex = 0;
            }
        }

        private void label1_TextChanged(object sender, EventArgs e)
        {
            setPosHorizontalCenter(this, label1, label1.Location.Y);
        }

        /// <summary>
        /// Marks the checkbox tag changed, which getWriteReqMjobs reads to include the
        /// signed-values write.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.CheckBox)
            {
                if (((System.Windows.Forms.CheckBox)sender).Tag != null)
                {
                    ((StatusTag)((System.Windows.Forms.CheckBox)sender).Tag).changed = true;
                }
                else
                {
                    // Do nothing
                }
            }
            else
            {
                // Do nothing
            }
        }

        private void dataGridViewMeterVal_KeyDown(object sender, KeyEventArgs e)
        {
            onForwardingKeyEvents(sender, e);
        }

        private void dataGridViewMeterVal_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        private void dataGridViewMeterVal_VisibleChanged(object sender, EventArgs e)
        {
            DataGridView dataView = (DataGridView)sender;

            CommonData.CommonResources.DataGridView_ScrollBarForceEnable(dataView);
        }

        /// <summary>
        /// Opens the suggestion list under the filter panel, aligned with the text box. It lists
        /// every server ID that contains the typed text, ignoring letter case, and shows the number
        /// of hits. Empty text lists nothing; for example, a1 matches 0x0A1B.
        /// </summary>
        public void Show(System.Windows.Forms.TextBox tb)
        {
            Point p = new Point(this.panel_filter.Location.X + tb.Location.X - 1,
                this.panel_filter.Location.Y + this.panel_filter.Size.Height);
            Point screen = this.PointToScreen(p);

            string SearchText = tb.Text;

            // The suggestion form is created once and reused until it is disposed. Its width spans
            // the search box and the hit box.
            if (this.suggestForm == null || this.suggestForm.IsDisposed == true)
            {
                this.suggestForm = new SearchableControls.SuggestForm();
                this.suggestForm.OnItemSelected -= new SearchableControls.SuggestForm.ItemSelectedDelegate(this.SuggestForm_ItemSelected);
                this.suggestForm.OnItemSelected += new SearchableControls.SuggestForm.ItemSelectedDelegate(this.SuggestForm_ItemSelected);

                this.suggestForm.Size = new System.Drawing.Size(tb.Size.Width + this.textBox_FilterHits.Size.Width + 1,
                    this.suggestForm.Size.Height);
            }
            else
            {
                // Do nothing
            }

            this.suggestForm.Clear();
            this.suggestForm.Reshow(screen);

            int count = 0;

            foreach (object item in this.comboBoxServerId.Items)
            {
                if (item.ToString().ToUpper().Contains(SearchText.ToUpper()) == true && SearchText.Length > 0)
                {
                    this.suggestForm.Add(item.ToString(), item.ToString(), item);

                    count++;
                }
                else
                {
                    // Do nothing
                }
            }

            this.textBox_FilterHits.Text = count.ToString();
        }

        /// <summary>
        /// Selecting a suggestion selects that server ID, and the combo box's change handler then
        /// refills the push grid.
        /// </summary>
        private void SuggestForm_ItemSelected(object item)
        {
            SearchableControls.SuggestForm.Row r = item as SearchableControls.SuggestForm.Row;

            if (r != null)
            {
                if (r.Tag != null)
                {
                    if (this.comboBoxServerId.Items.Contains(r.Tag) == true)
                    {
                        this.comboBoxServerId.SelectedItem = r.Tag;
                        this.comboBoxServerId.Focus();
                    }
                    else
                    {
                        // Do nothing
                    }
                }
                else
                {
                    // Do nothing
                }
            }
            else
            {
                // Do nothing
            }
        }

        private void textBox_FilterSearch_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;

            this.Show(tb);

            // set focus
            tb.Focus();
        }

        private void textBox_FilterSearch_MouseDown(object sender, MouseEventArgs e)
        {
            TextBox tb = sender as TextBox;

            // A click toggles the list: it is shown when hidden, hidden when shown, and created if
            // none exists.
            if (this.suggestForm != null && this.suggestForm.IsDisposed == false)
            {
                if (this.suggestForm.Visible == false)
                {
                    this.Show(tb);
                }
                else
                {
                    this.suggestForm.Hide();
                }
            }
            else
            {
                this.Show(tb);
            }

            // set focus
            tb.Focus();
        }

        /// <summary>
        /// The list is closed when the panel changes visibility, so it does not stay open over
        /// other controls.
        /// </summary>
        private void panel_filter_VisibleChanged(object sender, EventArgs e)
        {
            if (this.suggestForm != null && this.suggestForm.IsDisposed == false)
            {
                this.suggestForm.Close();
            }
        }

        private void UC_Push_VisibleChanged(object sender, EventArgs e)
        {
            if (this.suggestForm != null && this.suggestForm.IsDisposed == false)
            {
                this.suggestForm.Close();
            }
        }

        #region ---DataGridView hang issue---

        /// <summary>
        /// This function is to fix one critical dataGridView issue which caused "hang" when user edit the textbox/comboBox and click other place after editing.
        /// In this function, it will send one event to trigger the cell edited in time.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewPush_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Committing at once makes CellValueChanged fire as soon as a combo item is picked,
            // not only when the cell is left.
            if (((DataGridView)sender).IsCurrentCellDirty)
            {
                ((DataGridView)sender).CommitEdit(DataGridViewDataErrorContexts.Commit);
                ((DataGridView)sender).EndEdit(DataGridViewDataErrorContexts.Commit);
            }
            else
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Copies an edited cell back into the row's job and marks it changed. Interval and delay
        /// are copied on any non-null value, the target only when it differs, and type and service
        /// when their text maps to a known index. A type change also switches the meter grid on or
        /// off.
        /// </summary>
        private void dataGridViewPush_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                DataGridViewRow r = this.dataGridViewPush.Rows[e.RowIndex];
                DataGridViewCell c = r.Cells[e.ColumnIndex];

                DevPushJob job = (DevPushJob)r.Tag;

                switch (c.OwningColumn.Name)
                {
                    #region ---Column2 - intervall---
                    case "Column2":
                        if (c.Value != null)
                        {
                            job.intervall = c.Value.ToString();
                            job.changed = true;
                        }
                        else
                        {
                            // Do nothing
                        }
                        break;
                    #endregion

                    #region ---Column3 - delay---
                    case "Column3":
                        if (c.Value != null)
                        {
                            job.delay = c.Value.ToString();
                            job.changed = true;
                        }
                        else
                        {
                            // Do nothing
                        }
                        break;
                    #endregion

                    #region ---Column4 - Type---
                    case "Column4":
                        DataGridViewComboBoxCell cc = (DataGridViewComboBoxCell)c;

                        if (cc.Items != null)
                        {
                            int target = -1;
                            int count = cc.Items.Count;

                            // The cell value is matched to an item, and the item text to a
                            // PushType. A text that no type carries leaves target at -1 and
                            // changes nothing.
                            for (int i = 0; i < count; i++)
                            {
                                if (cc.Items[i].ToString() == cc.Value.ToString())
                                {
                                    foreach (PushType type in this.PushTypes)
                                    {
                                        if (cc.Items[i].ToString() == type.text)
                                        {
                                            target = type.idx;
                                            break;
                                        }
                                        else
                                        {
                                            // Do nothing
                                        }
                                    }
                                    break;
                                }
                                else
                                {
                                    // Do nothing
                                }
                            }

                            if (target >= 0)
                            {
                                job.source = target;

                                if (job.source == DevPushJob.INDEX_PROFILE)
                                {
                                    this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, true);
                                    this.dataGridViewMeterVal.Enabled = true;
                                    this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.Color.White;
                                    this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
                                }
                                else
                                {
                                    this.setGuiObjEnableVisible(this.groupBoxProfile, this.AddressedProfileVisisble, false);
                                    this.dataGridViewMeterVal.Enabled = false;
                                    this.dataGridViewMeterVal.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
                                    this.dataGridViewMeterVal.DefaultCellStyle.ForeColor = System.Drawing.Color.Gray;
                                }

                                job.changed = true;
                            }
                            else
                            {
                                // Do nothing
                            }
                        }
                        else
                        {
                            // Do nothing
                        }
                        break;
                    #endregion

                    #region ---Column5 - Target---
                    case "Column5":
                        string tx = "";

                        if (c.Value != null)
                        {
                            tx = c.Value.ToString();
                        }
                        else
                        {
                            // Do nothing
                        }

                        // A null value counts as an empty target.
                        if (job.PushTarget != tx)
                        {
                            job.PushTarget = tx;
                            job.changed = true;
                        }
                        else
                        {
                            // Do nothing
                        }
                        break;
                    #endregion

                    #region ---Column6 - Service---
                    case "Column6":
                        DataGridViewComboBoxCell cs = (DataGridViewComboBoxCell)c;

                        if (cs.Value != null)
                        {
                            int target = -1;
                            int countS = cs.Items.Count;

                            for (int i = 0; i < countS; i++)
                            {
                                if (cs.Items[i].ToString() == cs.Value.ToString())
                                {
                                    target = i;
                                    foreach (ServiceType service in this.ServiceTypes)
                                    {
                                        if (cs.Items[i].ToString() == service.text)
                                        {
                                            target = service.idx;
                                            break;
                                        }
                                        else
                                        {
                                            // Do nothing
                                        }
                                    }
                                    break;
                                }
                                else
                                {
                                    // Do nothing
                                }
                            }

                            // A mapped service index replaces the job's service and marks the job
                            // changed.
                            if (target >= 0)
                            {
                                job.service = target;
                                job.changed = true;
                            }
                            else
                            {
                                // Do nothing
                            }
                        }
                        else
                        {
                            // Do nothing
                        }
                        break;
                    #endregion

                    default: break;
                }
            }
            else
            {
                // Do nothing
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer setup. setDropDownBox replaces the push-type items given here with its own
        /// lists.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_Push));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBoxProfile = new System.Windows.Forms.GroupBox();
            this.dataGridViewMeterVal = new System.Windows.Forms.DataGridView();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonRemoveMeterVal = new System.Windows.Forms.Button();
            this.buttonAddMeterVal = new System.Windows.Forms.Button();
            this.comboBoxDatacol = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.dataGridViewPush = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.comboBoxServerId = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.buttonAddPushJob = new System.Windows.Forms.Button();
            this.buttonRemovePushJob = new System.Windows.Forms.Button();
            this.buttonEHzExport = new System.Windows.Forms.Button();
            this.groupBoxPushProperty = new System.Windows.Forms.GroupBox();
            this.checkBoxPushOfSignedValues = new System.Windows.Forms.CheckBox();
            this.panel_filter = new System.Windows.Forms.Panel();
            this.textBox_FilterSearch = new System.Windows.Forms.TextBox();
            this.textBox_FilterHits = new System.Windows.Forms.TextBox();
            this.groupBoxProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMeterVal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPush)).BeginInit();
            this.groupBoxPushProperty.SuspendLayout();
            this.panel_filter.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBoxProfile
            // 
            resources.ApplyResources(this.groupBoxProfile, "groupBoxProfile");
            this.groupBoxProfile.Controls.Add(this.dataGridViewMeterVal);
            this.groupBoxProfile.Controls.Add(this.label2);
            this.groupBoxProfile.Controls.Add(this.buttonRemoveMeterVal);
            this.groupBoxProfile.Controls.Add(this.buttonAddMeterVal);
            this.groupBoxProfile.Controls.Add(this.comboBoxDatacol);
            this.groupBoxProfile.Controls.Add(this.label7);
            this.groupBoxProfile.Name = "groupBoxProfile";
            this.groupBoxProfile.TabStop = false;
            // 
            // dataGridViewMeterVal
            // 
            this.dataGridViewMeterVal.AllowUserToAddRows = false;
            this.dataGridViewMeterVal.AllowUserToDeleteRows = false;
            this.dataGridViewMeterVal.AllowUserToResizeColumns = false;
            this.dataGridViewMeterVal.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewMeterVal.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewMeterVal.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewMeterVal.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewMeterVal.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewMeterVal.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMeterVal.ColumnHeadersVisible = false;
            this.dataGridViewMeterVal.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column9,
            this.Column8});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewMeterVal.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewMeterVal.GridColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.dataGridViewMeterVal, "dataGridViewMeterVal");
            this.dataGridViewMeterVal.MultiSelect = false;
            this.dataGridViewMeterVal.Name = "dataGridViewMeterVal";
            this.dataGridViewMeterVal.ReadOnly = true;
            this.dataGridViewMeterVal.RowHeadersVisible = false;
            this.dataGridViewMeterVal.RowTemplate.Height = 20;
            this.dataGridViewMeterVal.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMeterVal.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewMeterVal_SortCompare);
            this.dataGridViewMeterVal.VisibleChanged += new System.EventHandler(this.dataGridViewMeterVal_VisibleChanged);
            this.dataGridViewMeterVal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewMeterVal_KeyDown);
            // 
            // Column9
            // 
            resources.ApplyResources(this.Column9, "Column9");
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            // 
            // Column8
            // 
            resources.ApplyResources(this.Column8, "Column8");
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // buttonRemoveMeterVal
            // 
            resources.ApplyResources(this.buttonRemoveMeterVal, "buttonRemoveMeterVal");
            this.buttonRemoveMeterVal.Name = "buttonRemoveMeterVal";
            this.buttonRemoveMeterVal.UseVisualStyleBackColor = true;
            this.buttonRemoveMeterVal.Click += new System.EventHandler(this.buttonRemoveMeterVal_Click);
            // 
            // buttonAddMeterVal
            // 
            resources.ApplyResources(this.buttonAddMeterVal, "buttonAddMeterVal");
            this.buttonAddMeterVal.Name = "buttonAddMeterVal";
            this.buttonAddMeterVal.UseVisualStyleBackColor = true;
            this.buttonAddMeterVal.Click += new System.EventHandler(this.buttonAddMeterVal_Click);
            // 
            // comboBoxDatacol
            // 
            this.comboBoxDatacol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatacol.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDatacol, "comboBoxDatacol");
            this.comboBoxDatacol.Name = "comboBoxDatacol";
            this.comboBoxDatacol.SelectedIndexChanged += new System.EventHandler(this.comboBoxDatacol_SelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // dataGridViewPush
            // 
            this.dataGridViewPush.AllowUserToAddRows = false;
            this.dataGridViewPush.AllowUserToDeleteRows = false;
            this.dataGridViewPush.AllowUserToResizeColumns = false;
            this.dataGridViewPush.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewPush.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.dataGridViewPush, "dataGridViewPush");
            this.dataGridViewPush.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewPush.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPush.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewPush.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPush.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewPush.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewPush.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewPush.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridViewPush.MultiSelect = false;
            this.dataGridViewPush.Name = "dataGridViewPush";
            this.dataGridViewPush.RowHeadersVisible = false;
            this.dataGridViewPush.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPush.ShowCellErrors = false;
            this.dataGridViewPush.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPush_CellClick);
            this.dataGridViewPush.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPush_CellValueChanged);
            this.dataGridViewPush.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewPush_CurrentCellDirtyStateChanged);
            this.dataGridViewPush.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewPush_EditingControlShowing);
            this.dataGridViewPush.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridViewPush_RowsRemoved);
            this.dataGridViewPush.SelectionChanged += new System.EventHandler(this.dataGridViewPush_SelectionChanged);
            this.dataGridViewPush.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewPush_SortCompare);
            this.dataGridViewPush.VisibleChanged += new System.EventHandler(this.dataGridViewPush_VisibleChanged);
            this.dataGridViewPush.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewPush_KeyDown);
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            // 
            // Column4
            // 
            this.Column4.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Items.AddRange(new object[] {
            "Addressed Profile",
            "List of visible sensors/actors",
            "List of active sensors/actors",
            "Installation parameters"});
            this.Column4.Name = "Column4";
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Column5
            // 
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            this.Column6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // comboBoxServerId
            // 
            this.comboBoxServerId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxServerId.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxServerId, "comboBoxServerId");
            this.comboBoxServerId.Name = "comboBoxServerId";
            this.comboBoxServerId.SelectedIndexChanged += new System.EventHandler(this.comboBoxServerId_SelectedIndexChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // buttonAddPushJob
            // 
            resources.ApplyResources(this.buttonAddPushJob, "buttonAddPushJob");
            this.buttonAddPushJob.Name = "buttonAddPushJob";
            this.buttonAddPushJob.UseVisualStyleBackColor = true;
            this.buttonAddPushJob.Click += new System.EventHandler(this.buttonAddPushJob_Click);
            // 
            // buttonRemovePushJob
            // 
            resources.ApplyResources(this.buttonRemovePushJob, "buttonRemovePushJob");
            this.buttonRemovePushJob.Name = "buttonRemovePushJob";
            this.buttonRemovePushJob.UseVisualStyleBackColor = true;
            this.buttonRemovePushJob.Click += new System.EventHandler(this.buttonRemovePushJob_Click);
            // 
            // buttonEHzExport
            // 
            resources.ApplyResources(this.buttonEHzExport, "buttonEHzExport");
            this.buttonEHzExport.Name = "buttonEHzExport";
            this.buttonEHzExport.UseVisualStyleBackColor = true;
            this.buttonEHzExport.Click += new System.EventHandler(this.buttonEHzExport_Click);
            // 
            // groupBoxPushProperty
            // 
            resources.ApplyResources(this.groupBoxPushProperty, "groupBoxPushProperty");
            this.groupBoxPushProperty.Controls.Add(this.checkBoxPushOfSignedValues);
            this.groupBoxPushProperty.Name = "groupBoxPushProperty";
            this.groupBoxPushProperty.TabStop = false;
            // 
            // checkBoxPushOfSignedValues
            // 
            resources.ApplyResources(this.checkBoxPushOfSignedValues, "checkBoxPushOfSignedValues");
            this.checkBoxPushOfSignedValues.Name = "checkBoxPushOfSignedValues";
            this.checkBoxPushOfSignedValues.UseVisualStyleBackColor = true;
            this.checkBoxPushOfSignedValues.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // panel_filter
            // 
            this.panel_filter.Controls.Add(this.textBox_FilterSearch);
            this.panel_filter.Controls.Add(this.textBox_FilterHits);
            resources.ApplyResources(this.panel_filter, "panel_filter");
            this.panel_filter.Name = "panel_filter";
            this.panel_filter.VisibleChanged += new System.EventHandler(this.panel_filter_VisibleChanged);
            // 
            // textBox_FilterSearch
            // 
            resources.ApplyResources(this.textBox_FilterSearch, "textBox_FilterSearch");
            this.textBox_FilterSearch.Name = "textBox_FilterSearch";
            this.textBox_FilterSearch.TextChanged += new System.EventHandler(this.textBox_FilterSearch_TextChanged);
            this.textBox_FilterSearch.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBox_FilterSearch_MouseDown);
            // 
            // textBox_FilterHits
            // 
            resources.ApplyResources(this.textBox_FilterHits, "textBox_FilterHits");
            this.textBox_FilterHits.Name = "textBox_FilterHits";
            this.textBox_FilterHits.ReadOnly = true;
            // 
            // UC_Push
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel_filter);
            this.Controls.Add(this.groupBoxPushProperty);
            this.Controls.Add(this.buttonEHzExport);
            this.Controls.Add(this.dataGridViewPush);
            this.Controls.Add(this.buttonRemovePushJob);
            this.Controls.Add(this.buttonAddPushJob);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.comboBoxServerId);
            this.Controls.Add(this.groupBoxProfile);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Name = "UC_Push";
            this.VisibleChanged += new System.EventHandler(this.UC_Push_VisibleChanged);
            this.groupBoxProfile.ResumeLayout(false);
            this.groupBoxProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMeterVal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPush)).EndInit();
            this.groupBoxPushProperty.ResumeLayout(false);
            this.groupBoxPushProperty.PerformLayout();
            this.panel_filter.ResumeLayout(false);
            this.panel_filter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
