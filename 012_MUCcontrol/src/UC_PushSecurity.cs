/*
 * Reads, edits and writes a device's table of push security entries, each with an index, a push
 * target name and an AES key, on a WinForms page. A read request is built by RequestGenerator and
 * handed to the wizard as a DeviceJob. The reply comes back through onWizardToUCtrlPage, where the
 * State field decides whether it is parsed as a read or a write result. Entries live in the
 * pushSecurities dictionary keyed by index, and showPushSecurities refills the grid from it after
 * each read, load, add and remove. Grid edits, add and remove only set the Edited, IsNew or
 * ToBeRemoved flags; the apply button turns flagged entries into a write request, and a successful
 * write clears the flags and drops removed entries. SaveData and LoadData move the same dictionary
 * to and from a small XML panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using System.Timers;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    public partial class UC_PushSecurity : UCtrlPage
    {
        /// <summary>
        /// Upper bound on visible entries. buttonAdd_Click counts entries not marked ToBeRemoved
        /// and showPushSecurities counts grid rows, and both stop adding at this value: with 13
        /// rows one more add is allowed, and after that the add button is disabled.
        /// </summary>
        private const int MAX_ALLOWED_SW_COUNT = 14;
        /// <summary>
        /// Device whose ServerID, Username and Password go into every read and write request.
        /// </summary>
        private MUC_Device MUC_ref;
        public delegate void OnReadComplete_Delegate(int step);
        /// <summary>
        /// Raised with 1 after a read reply parsed successfully and the grid was refilled from it.
        /// </summary>
        public event OnReadComplete_Delegate OnReadComplete;
        public delegate void OnWriteComplete_Delegate();
        /// <summary>
        /// Raised after a write reply parsed successfully and resetChangedTags has cleared the
        /// change flags.
        /// </summary>
        public event OnWriteComplete_Delegate OnWriteComplete;
        /// <summary>
        /// Parser shared by reads and writes. Its search list must be swapped by setSearchList or
        /// setWriteSearchList before the matching request is sent, because onWizardToUCtrlPage
        /// parses with whatever list is installed.
        /// </summary>
        private ResponseParser ParserObj;
        /// <summary>
        /// Transaction ids of the latest request. The parser matches each reply against them, and
        /// every new read or write request overwrites them.
        /// </summary>
        private TID_List RequestTID_ref;
        /// <summary>
        /// Kind of request outstanding; it picks the parse branch in onWizardToUCtrlPage and is
        /// kept apart from the base class Status.
        /// </summary>
        private eResponseState State;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why Timer_Elapsed
        /// marshals its work back to the UI thread.
        /// </summary>
        private System.Timers.Timer timer;

        /// <summary>
        /// READING and WRITING select the response parse path.
        /// </summary>
        private enum eResponseState
        {
            READING = 0,
            WRITING = 1,
        }

        /// <summary>
        /// Working copy of all entries, keyed by index, where a duplicate index keeps the first
        /// entry added. Entries marked ToBeRemoved stay here until a write succeeds, so they can be
        /// sent as removals.
        /// </summary>
        private Dictionary<int, PushSecurity> pushSecurities = new Dictionary<int, PushSecurity>(); 
        /// <summary>
        /// Installs the read search list up front so the parser is ready for a read reply. It then
        /// lays out the page, registers button1 as the apply control and applies the current
        /// language. The timer is created stopped and only wired to its handler here.
        /// </summary>
        public UC_PushSecurity(string pageID, MUC_Device muc):base(pageID)
        {
            MUC_ref = muc;
            InitializeComponent();
            ParserObj = new ResponseParser();
            SearchList sl = ParserObj.BuildReadPushSecuritySearchList();
            ParserObj.SetSearchList(sl);
            OnUCtrlLoaded();
            setPosHorizontalCenter(this, label1);
            registerApplyContol(button1);
            switchToLanguage(CurrentLanguageID);

            //Init the timer
            timer = new System.Timers.Timer();
            timer.Interval = 550; //time to delay the GUI-update
            timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
            
        }

        #region Timer Handling
        /// <summary>
        /// Turns the timer off first so each start gives one repaint. Invalidate runs through
        /// Invoke because the control may only be touched on the thread that created it. Any
        /// exception, such as one thrown when no window handle exists yet, is swallowed.
        /// </summary>
        private void Timer_Elapsed(Object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                ((System.Timers.Timer)sender).Enabled = false;
                
                System.Windows.Forms.MethodInvoker mi; 
                mi = delegate()
                {
                    Invalidate();
                };
                Invoke(mi);
            }
            catch { }
        }

        #endregion
        #region Input Command Handler
        /// <summary>
        /// Builds a read request with the device credentials and sends it through SendRequest.
        /// </summary>
        public void PushSecurity_read()
        {            
            RequestGenerator Gen = new RequestGenerator();
            TID_List ref_TIDs;
            XmlDocument doc = Gen.Build_ReadPushSecurity_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out ref_TIDs);
            SendRequest(doc, ref_TIDs);
        }

        /// <summary>
        /// Starts a read: it installs the read search list, disables input and wraps a message job
        /// in a DeviceJob whose id is pageID plus "R". It then sets State to READING and Status to
        /// EXECUTING and hands the message to the wizard. The message job comes from getReqMj,
        /// which builds its own read request and replaces RequestTID_ref with that request's ids.
        /// </summary>
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
        {
            RequestTID_ref = RequestTIDs;
            setSearchList();
            InputEnable(false);
            Msg msg = new Msg(eCommandID.DEVICE_REQUEST_AND_RESPONSE_HANDLER);
            msg.userCtrlPage = this;
            MUCcontrol_DeviceHandler.DeviceJob devJob = new MUCcontrol_DeviceHandler.DeviceJob(this.pageID + "R", "R", this);
            devJob.RootMsgReference = msg;
            MUCcontrol_DeviceHandler.MsgJob request = getReqMj();
            devJob.addMsgJob(request);
            msg.deviceJob = devJob;
            this.State = eResponseState.READING;
            Status = eState.EXECUTING;
            onUCtrlPageToWizard(msg);
        }
        /// <summary>
        /// Wraps a request document and its transaction ids in a MsgJob whose id comes from
        /// CommonResources.GenerateId(6).
        /// </summary>
        private MUCcontrol_DeviceHandler.MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MUCcontrol_DeviceHandler.MsgJob job = new MUCcontrol_DeviceHandler.MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            job.XSmlReqDoc = doc;
            return job;
        }

        /// <summary>
        /// Builds the read request and stores its transaction ids in RequestTID_ref, so the reply
        /// parsed later is matched against this request.
        /// </summary>
        public MUCcontrol_DeviceHandler.MsgJob getReqMj()
        {
            RequestGenerator Gen = new RequestGenerator();
            TID_List ref_TIDs;
            XmlDocument doc = Gen.Build_ReadPushSecurity_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out ref_TIDs);
            RequestTID_ref = ref_TIDs;
            
            return BuildReqMj(doc, ref_TIDs);
        }
        /// <summary>
        /// Must run before a read is sent, because a write leaves the write search list installed
        /// in the parser.
        /// </summary>
        public void setSearchList()
        {
            SearchList sl = ParserObj.BuildReadPushSecuritySearchList();
            ParserObj.SetSearchList(sl);
            State = eResponseState.READING;
        }

        #endregion

        #region Response Handler
        /// <summary>
        /// Entry point for wizard messages. For DEVICE_RESPONSE it takes the first handled message
        /// job and parses its reply according to State. USER_CONTROL_PAGE_RESET only clears Status.
        /// Any exception is caught at the end, so the page stays as far as it had got at that
        /// point.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            try
            {
                switch (msg.CommandID)
                {
                    case eCommandID.DEVICE_RESPONSE:
                        {
                            MUCcontrol_DeviceHandler.DeviceJob devJob = (MUCcontrol_DeviceHandler.DeviceJob)msg.deviceJob;
                            // Rewinding first makes getNextHandledMsgJob return the first handled
                            // job, and each of these device jobs holds a single message job.
                            devJob.resetSeeking_NextHandledIMsgJob();
                            MUCcontrol_DeviceHandler.MsgJob Mj = devJob.getNextHandledMsgJob();
                            if (Mj != null)
                            {
                                Wizard.PrettyPrintXML(Mj.XSmlResDoc, Encoding.Unicode);
                                switch (State)
                                {
                                    case eResponseState.READING:
                                        {
                                            bool ok = false;
                                            // Status, the grid and the dictionary change only when
                                            // this parse succeeds; a failed parse leaves all of
                                            // them as they were.
                                            ok = ParserObj.ParseWithSearchList(Mj.XSmlResDoc, RequestTID_ref, true);
                                            if (ok)
                                            {
                                                Status = eState.FINISHED;
                                                this.CheckReadResponse(ParserObj);
                                                // Both the grid and the dictionary are cleared, so a
                                                // read fully replaces unsaved edits and pending
                                                // removals.
                                                resetGUIs();
                                                pushSecurities.Clear();
                                                try
                                                {
                                                    // read desired response-elements
                                                    ObisObj response = ParserObj.result.TryGetObisObj("PushSecurity_Root");
                                                    // The root must hold an ObisList; otherwise the grid
                                                    // and the dictionary stay empty, and only the input
                                                    // re-enable and the event below follow.
                                                    if (response != null && response.value != null && response.value is ObisList)
                                                    {
                                                        ObisList _lst = (ObisList)response.value;
                                                        // Each child of the root is one entry, and children
                                                        // without a value are skipped.
                                                        foreach (ObisObj item in _lst.ElementList.Values)
                                                        {
                                                            if (item.value != null)
                                                            {
                                                                // PushSecurity for index
                                                                CommonData.PushSecurity pushSercure = new CommonData.PushSecurity();
                                                                try
                                                                {
                                                                    // The index is the last two characters of the
                                                                    // element id, read through
                                                                    // Converter.HexStringToSInt; for example, an id
                                                                    // ending in "05" gives index 5. If this step fails,
                                                                    // the entry keeps the index it was created with.
                                                                    string strIx = item.path.obisNr;
                                                                    string _strNr = strIx.Substring(strIx.Length - 2, 2);
                                                                    pushSercure.index = Converter.HexStringToSInt(_strNr);
                                                                }
                                                                catch { }

                                                                try
                                                                {
                                                                    // A failed cast or conversion leaves the name and
                                                                    // key unset, but the entry is still added below.
                                                                    ObisList _internalList = (ObisList)item.value;
                                                                    // PushTargetName - "0x818F81015201
                                                                    string responseValue = ObisObj.getValue(_internalList, "0x818F81015201") as string;
                                                                    if (responseValue != null)
                                                                    {
                                                                        pushSercure.PushTargetName = CommonData.Converter.HexStr2OctetStr(responseValue);
                                                                    }
                                                                    // AESKey "0x818F81015202"
                                                                    responseValue = ObisObj.getValue(_internalList, "0x818F81015202") as string;
                                                                    // The key is converted from hex to an octet string
                                                                    // and kept as that text only if it passes
                                                                    // IsASCIIQualified. Otherwise the raw hex string is
                                                                    // stored, and showPushSecurities later tells these
                                                                    // two forms apart for its tooltip.
                                                                    if (responseValue != null)
                                                                    {
                                                                        string text = CommonData.Converter.HexStr2OctetStr(responseValue);
                                                                        if (Converter.IsASCIIQualified(text))
                                                                        {
                                                                            pushSercure.AESKey = text;
                                                                        }
                                                                        else
                                                                        {
                                                                            pushSercure.AESKey = responseValue;
                                                                        }
                                                                    }
                                                                }
                                                                catch { }

                                                                // When two elements share an index, the first one is
                                                                // kept.
                                                                if (!pushSecurities.ContainsKey(pushSercure.index))
                                                                {
                                                                    pushSecurities.Add(pushSercure.index, pushSercure);
                                                                }
                                                            }
                                                        }
                                                        // Passing null leaves no row selected after the
                                                        // refill.
                                                        showPushSecurities(null);
                                                    }
                                                }
                                                catch { }
                                                // Input is re-enabled only after a successful parse.
                                                InputEnable(true);
                                                Status = eState.FINISHED;
                                                if (OnReadComplete != null)
                                                {
                                                    OnReadComplete(1);
                                                }
                                            }
                                            
                                        }
                                        break;
                                    case eResponseState.WRITING:
                                        {
                                            // The write reply is parsed with the search list that
                                            // button1_Click installed. On success,
                                            // resetChangedTags drops removed entries and clears
                                            // the other flags, so the next apply sends only new
                                            // changes.
                                            bool ok = false;
                                            Wizard.PrettyPrintXML(Mj.XSmlResDoc, Encoding.Unicode);
                                            ok = ParserObj.ParseWithSearchList(Mj.XSmlResDoc, RequestTID_ref);
                                            if (ok)
                                            {
                                                Status = eState.FINISHED;
                                                bool ret = CheckWriteResponse(ParserObj);
                                                resetChangedTags();
                                                InputEnable(true);
                                                if (OnWriteComplete != null)
                                                {
                                                    OnWriteComplete();
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    // A page reset clears Status only; entries and grid are kept.
                    case eCommandID.USER_CONTROL_PAGE_RESET: // Default value
                        {
                            Status = eState.NO_STATUS;
                        }
                        break;
                }
            }
            catch { }
        }
        #endregion

        #region Common Event Handler

        private void textBox_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Neither language case sets anything itself; for any id, the labels are refreshed through
        /// CommonResources.refreshComponentLanguages.
        /// </summary>
        public override void switchToLanguage(string lanId)
        {
            switch (lanId)
            {
                case "DE":
                    break;
                case "EN":
                default:
                    break;
            }
            CommonResources.refreshComponentLanguages(this, null);
        }
        private Color ColorError = Color.Orange;
        #endregion

        #region Write Command Handler
        /// <summary>
        /// Setting CurrentCell to null ends any cell edit. The grid is left with no selection, and
        /// SelectionChanged then disables the remove button.
        /// </summary>
        private void ClearSelection()
        {
            dataGridViewPS.CurrentCell = null;
            dataGridViewPS.Select();
            dataGridViewPS.ClearSelection();
        }
        /// <summary>
        /// Apply button. It does nothing when getWriteReqMj finds no flagged entry. Otherwise it
        /// installs the write search list, which reads the swList and ValuesToWrite that
        /// getWriteReqMj just filled, so that call must come first. The DeviceJob id is pageID plus
        /// "W", and the job retries on a lost connection.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            MUCcontrol_DeviceHandler.MsgJob reqMj = getWriteReqMj();
                               
            if (reqMj != null)
            {
                ClearSelection();
                setWriteSearchList();
                Msg msg = new Msg(eCommandID.DEVICE_REQUEST_AND_RESPONSE_HANDLER);
                msg.userCtrlPage = this;
                MUCcontrol_DeviceHandler.DeviceJob devJob = new MUCcontrol_DeviceHandler.DeviceJob(this.pageID + "W", "W", this);
                devJob.RootMsgReference = msg;
                devJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.Retry;
                devJob.addMsgJob(reqMj);
                msg.deviceJob = devJob;
                setWritingState();
                this.onUCtrlPageToWizard(msg);
            }
        }

        /// <summary>
        /// Marks a write as outstanding: input off, State WRITING, Status EXECUTING.
        /// </summary>
        public void setWritingState()
        {
            InputEnable(false);
            State = eResponseState.WRITING;
            Status = eState.EXECUTING;
        }

        /// <summary>
        /// Builds the write search list from the lists that getWriteReqMj filled. Called earlier,
        /// it would use the previous lists, or null before any apply.
        /// </summary>
        public void setWriteSearchList()
        {
            SearchList sl = ParserObj.BuildWritePushSecuritySearchList(ValuesToWrite, swList);
            ParserObj.SetSearchList(sl);
        }
        /// <summary>
        /// Filled by getWriteReqMj with the single list node that carries all changes;
        /// ValuesToWrite is created there as an empty list.
        /// </summary>
        private List<ObisObj> swList;
        private Value_List ValuesToWrite;

        /// <summary>
        /// Same wrapping as BuildReqMj, for the write request.
        /// </summary>
        private MUCcontrol_DeviceHandler.MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MUCcontrol_DeviceHandler.MsgJob job = new MUCcontrol_DeviceHandler.MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            job.XSmlReqDoc = doc;
            return job;
        }

        /// <summary>
        /// Appends one entry's node to the given list. The node id is the prefix plus the index as
        /// two upper-case hex digits, so index 10 gives "0x818F810151" + "0A". A live entry carries
        /// two child nodes with its name and key exactly as stored. An entry marked ToBeRemoved
        /// gets an empty child list, and that empty list is how a removal is expressed. anychange
        /// is set to true in every case.
        /// </summary>
        private void ToObisObj(PushSecurity pushSecurity, ObisList swList, ref bool anychange)
        {
            ObisObj mod = new ObisObj();
            SearchPath sp2 = new SearchPath();
            sp2.obisNr = "0x818F810151" + pushSecurity.index.ToString("X2");
            mod.path = sp2;
            mod.FriendlyName = mod.path.obisNr;
            mod.type = "data";
            // build internal XML
            ObisList lstInternal = new ObisList();
            if(!pushSecurity.Status.ToBeRemoved)
            {
                ObisObj node = new ObisObj();
                SearchPath sp = new SearchPath();
                sp.obisNr = "0x818F81015201"; // PushTargetName
                node.path = sp;
                node.FriendlyName = node.path.obisNr;
                node.type = "data";
                // this value is already a octetstring
                node.value = pushSecurity.PushTargetName;
                node.ValueIsValid = true;
                lstInternal.ElementList.Add(node.path.obisNr, node);
                // AESKey
                ObisObj node1 = new ObisObj();
                SearchPath sp1 = new SearchPath();
                sp1.obisNr = "0x818F81015202"; // AESKey
                node1.path = sp1;
                node1.FriendlyName = node1.path.obisNr;
                node1.type = "data";
                // this value is a octetstring
                node1.value = pushSecurity.AESKey;
                node1.ValueIsValid = true;
                lstInternal.ElementList.Add(node1.path.obisNr, node1); 
            }
            mod.value = lstInternal;
            mod.HasChildNodes = true;
            mod.ValueIsValid = true;
            swList.ElementList.Add(mod.path.obisNr, mod);
            anychange = true;
        }
        /// <summary>
        /// Collects every entry that is Edited or ToBeRemoved into one list node, builds the write
        /// request with the device credentials and stores its transaction ids. It returns null when
        /// no entry is flagged, so an unchanged page sends nothing. swList and ValuesToWrite are
        /// recreated on each call and read afterwards by setWriteSearchList.
        /// </summary>
        public MUCcontrol_DeviceHandler.MsgJob getWriteReqMj()
        {
            // read the Gui
            bool anychange = false;
            RequestGenerator Gen = new RequestGenerator();
            ValuesToWrite = new Value_List();
            swList = new List<ObisObj>();

            // build path
            TID_List ref_TIDs;
            ObisObj swListNode = new ObisObj();
            SearchPath sp = new SearchPath();
            sp.obisNr = "0x818F810151FF";
            sp.path1 = "";
            sp.path2 = "";
            swListNode.path = sp;
            swListNode.FriendlyName = swListNode.path.obisNr;
            swListNode.type = "data";

            // build internal XML
            ObisList obisList = new ObisList();
            bool _anychange = false;
            foreach (PushSecurity pushSecurity in pushSecurities.Values)
            {
                if (pushSecurity.Status.Edited || pushSecurity.Status.ToBeRemoved)
                {
                    // build xml
                    ToObisObj(pushSecurity, obisList, ref _anychange);
                    // Once _anychange is true it stays true, so anychange records whether any
                    // entry was flagged.
                    if (_anychange)
                    { anychange = _anychange; }
                }
            }

            if (anychange)
            {
                swListNode.value = obisList;
                swListNode.HasChildNodes = true;
                swListNode.ValueIsValid = true;
                swList.Add(swListNode); // put into the xml
                // build xml
                XmlDocument doc = Gen.Build_WritePushSecurity_Request(ValuesToWrite, swList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out ref_TIDs);
                RequestTID_ref = ref_TIDs;
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            return null;
        }
        /// <summary>
        /// Builds a leaf node whose id is the prefix plus position as two hex digits, holding
        /// ServerName as its value; for example, position 2 gives "0x8181C7880202".
        /// </summary>
        private ObisObj BuildServerObject(int position, String ServerName)
        {
            ObisObj node = new ObisObj();
            node.FriendlyName = "0x8181C78802" + position.ToString("X2");
            SearchPath sp = new SearchPath();
            sp.obisNr = node.FriendlyName;
            node.path = sp;
            node.value = ServerName;
            node.HasChildNodes = false;
            node.ValueIsValid = true;
            return node;
        }
		
		/// <summary>
		/// Checks each entry that is edited and not marked for removal. An entry with an empty
		/// target name, or a key that fails IsAESKeyValid, sets result and leaves the write button
		/// visible but disabled. Unedited and removed entries are not checked.
		/// </summary>
		private void inputValidation()
        {
            bool result = false;
            if (!result)
            {
                foreach (PushSecurity pushSecurity in pushSecurities.Values)
                {
                    if (pushSecurity.Status.ToBeRemoved)
                    { continue; }

                    if (!pushSecurity.Status.Edited)
                    { continue; }

                    if (pushSecurity.PushTargetName.Length == 0 ||
                        !pushSecurity.IsAESKeyValid())
                    {
                        result = true;
                        break;
                    }
                }
            }

            if (!result)
            {
                WriteButtonEnableVisible(true, true);
            }
            else
            {
                WriteButtonEnableVisible(true, false);
            }
        }
        #endregion

        #region Report Functions
        /// <summary>
        /// Empties the grid only; the dictionary is left as it is.
        /// </summary>
        public void resetGUIs()
        {
            try
            {
                dataGridViewPS.Rows.Clear();
            }
            catch { }
        }

        /// <summary>
        /// Loops over a copy because entries are removed from the dictionary inside the loop.
        /// Removed entries go, and the rest become neither edited nor new, so a later remove of one
        /// of them marks it ToBeRemoved instead of deleting it locally.
        /// </summary>
        public void resetChangedTags()
        {
            try
            {
                foreach (PushSecurity pushSec in new List<PushSecurity>(pushSecurities.Values))
                {
                    if (pushSec.Status.ToBeRemoved)
                    { pushSecurities.Remove(pushSec.index); }
                    else
                    { pushSec.Status.Edited = false; pushSec.Status.IsNew = false; }
                }
            }
            catch { }
        }
        /// <summary>
        /// Re-reads only when no request is running, that is after a finished run, a communication
        /// error or a reset.
        /// </summary>
        public override void refresh()
        {
            
            if (base.Status == eState.FINISHED || base.Status == eState.COMM_ERROR || base.Status == eState.NO_STATUS)
            {
                StatusTag.StatusTagChange(this);
                PushSecurity_read();
            }
        }
        /// <summary>
        /// Stores the requested state, then applies it only as far as IsWriteVisibleAllowed and
        /// IsWriteEnabledAllowed permit. The button is enabled only when both the permission and
        /// the request say so.
        /// </summary>
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;
            if (IsWriteVisibleAllowed())
                button1.Visible = visible;
            else
                button1.Visible = false;

            if (IsWriteEnabledAllowed() && enabled)
                button1.Enabled = enabled;
            else
                button1.Enabled = false;
        }
        /// <summary>
        /// Enabling here also enables the write button without running inputValidation. Disabling
        /// also turns off remove, while enabling leaves remove to dataGridViewPS_SelectionChanged,
        /// which bases it on whether a row is selected.
        /// </summary>
        public void InputEnable(bool enable)
        {
            WriteButtonEnableVisible(true, enable);
            buttonAdd.Enabled = enable;
            if (!enable)
            {
                buttonRemove.Enabled = enable;
            }
        }
        #endregion

        #region Save & Load

        /// <summary>
        /// Saving uses the same XML as export.
        /// </summary>
        public void SaveXml(System.IO.TextWriter tw)
        {
            ExportXml(tw);
        }

        /// <summary>
        /// Writes a PushSecurities element with one child for each entry not marked for removal,
        /// escaping name and key for XML. Nothing is written when the dictionary is empty. The key
        /// is written as stored, either ASCII text or a hex string.
        /// </summary>
        public void ExportXml(System.IO.TextWriter tw)
        {
            
            if (pushSecurities != null && pushSecurities.Count > 0)
            {
                    tw.WriteLine("\t<PushSecurities>");
                    foreach (PushSecurity ps in pushSecurities.Values)
                    {
                        if (ps.Status.ToBeRemoved)
                        {
                            continue;
                        }
                        tw.WriteLine("\t\t<PushSecurity index=\"" + ps.index + "\">");
                        tw.WriteLine("\t\t\t<PushTargetName>" + System.Security.SecurityElement.Escape(ps.PushTargetName) + "</PushTargetName>");
                        tw.WriteLine("\t\t\t<AESKey>" + System.Security.SecurityElement.Escape(ps.AESKey) + "</AESKey>");
                        tw.WriteLine("\t\t</PushSecurity>");
                    }
                    tw.WriteLine("\t</PushSecurities>");        
            }
        }

        public void ExportXmlStatus(System.IO.TextWriter tw)
        {
            
        }
        #endregion

        #region Public Interface Handler
        /// <summary>
        /// Re-enables input and sets Status to COMM_ERROR, which lets refresh start a new read.
        /// </summary>
        public override void onTimeoutOccored(object barker)
        {
            InputEnable(true);
            base.Status = eState.COMM_ERROR;
        }
        /// <summary>
        /// Wraps the export in a PANEL element of type PushSecurities, which LoadData reads back by
        /// its PushSecurity elements.
        /// </summary>
        public override void SaveData(System.IO.TextWriter tw)
        {
            tw.WriteLine("<PANEL Type=\"PushSecurities\">");
            this.SaveXml(tw);
            this.ExportXmlStatus(tw);
            tw.WriteLine("</PANEL>"); 
        }

        /// <summary>
        /// Replaces the dictionary with the PushSecurity elements of the given XML. Each entry is
        /// marked new and edited, so the next apply writes all of them. The AESKey text goes
        /// through the same hex-to-octet check as a read reply, while PushTargetName is taken as it
        /// is. Malformed XML or a bad index attribute throws into the catch, which keeps whatever
        /// was added so far and skips the grid refresh.
        /// </summary>
        public override void LoadData(string xml)
        {
            IsImported = true;
            try
            {
                pushSecurities.Clear();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNodeList lstPushSecurities = doc.GetElementsByTagName("PushSecurity");
                if (lstPushSecurities.Count > 0)
                {
                    foreach (XmlNode node in lstPushSecurities)
                    {
                        if (node.HasChildNodes)
                        {
                            PushSecurity pushSecurity = new PushSecurity();
                            pushSecurity.Status.IsNew = true;
                            pushSecurity.Status.Edited = true;
                            
                            // attribute
                            foreach (XmlNode atr in node.Attributes)
                            {
                                switch (atr.Name)
                                {
                                    case "index":
                                        pushSecurity.index = Convert.ToInt32(atr.Value);
                                        break;
                                }
                            }

                            // child elements
                            foreach (XmlNode xn in node.ChildNodes)
                            {
                                switch (xn.Name)
                                {
                                    case "PushTargetName":
                                        pushSecurity.PushTargetName = xn.InnerText;
                                        break;
                                    case "AESKey":
                                        string text = xn.InnerText;
                                        String val = CommonData.Converter.HexStr2OctetStr(text);
                                        if (Converter.IsASCIIQualified(val))
                                        {
                                            pushSecurity.AESKey = val;
                                        }
                                        else
                                        {
                                            pushSecurity.AESKey = text;
                                        }
                                        break;
                                }
                            }
                            // When two elements share an index, the first one is kept.
                            if (!pushSecurities.ContainsKey(pushSecurity.index))
                            {
                                pushSecurities.Add(pushSecurity.index, pushSecurity);
                            }
                        }
                    }
                    showPushSecurities(null);
                    // Validation runs after loading because imported entries count as edited.
                    inputValidation();
                }
            }
            catch { }
        }

        
        
        #endregion

        #region GUI Handling
        /// <summary>
        /// Refills the grid from the dictionary, leaving out entries marked for removal. Each row's
        /// tag holds the row, its original back colour and the entry. Both buttons are switched off
        /// first. Add comes back on while the row count is below MAX_ALLOWED_SW_COUNT, and remove
        /// is set again by SelectionChanged. After sorting by index, the row of the given entry, if
        /// there is one, is selected and made current.
        /// </summary>
        private void showPushSecurities(PushSecurity pushSecurity)
        {
            // Zeilen l\F6schen
            DataGridViewRow pushSecurityRow = null;
            dataGridViewPS.Rows.Clear();
            buttonAdd.Enabled = false;
            buttonRemove.Enabled = false;
            //Gui
            foreach (PushSecurity pushSec in pushSecurities.Values)
            {
                if (!pushSec.Status.ToBeRemoved)
                {
                    int rowIx = dataGridViewPS.Rows.Add(new Object[] { pushSec.index, pushSec.PushTargetName, pushSec.AESKey});
                    Tag tagValue = new Tag();
                    tagValue.Row = dataGridViewPS.Rows[rowIx];
                    tagValue.BackColor = dataGridViewPS.Rows[rowIx].Cells[0].Style.BackColor;
                    tagValue.PushSecure = pushSec;
                    dataGridViewPS.Rows[rowIx].Tag = tagValue;
                    // A key that is not a hex number but is ASCII text gets a tooltip showing its
                    // hex form.
                    if (!CommonResources.isAHexNumber(pushSec.AESKey))
                    {
                        if (Converter.IsASCIIQualified(pushSec.AESKey))
                        {
                            dataGridViewPS.Rows[rowIx].Cells[2].ToolTipText = CommonResources.get0xHexNumber(CommonData.Converter.OctetStr2HexStr(pushSec.AESKey));
                        }
                    }

                    if (pushSecurity == pushSec)
                    {
                        pushSecurityRow = dataGridViewPS.Rows[rowIx];
                    }
                }
            }

            if (dataGridViewPS.RowCount < MAX_ALLOWED_SW_COUNT)
            {
                buttonAdd.Enabled = true;
            }
            else
            {
                buttonAdd.Enabled = false;
            }
            // Sorting goes through dataGridViewPS_SortCompare, which compares cell values as
            // strings.
            dataGridViewPS.Sort(dataGridViewPS.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            dataGridViewPS.ClearSelection();
            if (pushSecurityRow != null)
            {
                pushSecurityRow.Selected = true;
                dataGridViewPS.CurrentCell = pushSecurityRow.Cells[0];
                dataGridViewPS.Select();
            }
        }
        /// <summary>
        /// Keeps a text box numeric. Valid text becomes the new prevValue in the box's StatusTag.
        /// Otherwise, an empty box is set to "0", and a box with a tag falls back to its previous
        /// value, or to "0" if that is not a number either. A box without a tag is cleared. After
        /// any revert the caret is moved to the end.
        /// </summary>
        private void inputValidate_IsANumber(TextBox textBox)
        {
            string text = textBox.Text;
            if (CommonResources.isANumber(text))
            {
                ((StatusTag)textBox.Tag).prevValue = textBox.Text;
            }
            else
            {
                if (textBox.Text.Length == 0)
                {
                    ((StatusTag)textBox.Tag).prevValue = "0";
                    textBox.Text = ((StatusTag)textBox.Tag).prevValue;
                }
                else if (textBox.Tag != null)
                {
                    if (!CommonResources.isANumber(((StatusTag)textBox.Tag).prevValue))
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
        #endregion

        #region GUI Events

        /// <summary>
        /// Keeps the title centred whenever its text changes.
        /// </summary>
        private void label1_TextChanged(object sender, EventArgs e)
        {
            setPosHorizontalCenter(this, label1);
        }

        /// <summary>
        /// Counts the entries not marked for removal and adds one only while that count is below
        /// MAX_ALLOWED_SW_COUNT, at the index given by PushSecurity.getNextSWIndex. Any entry
        /// already at that index is removed first, so the ContainsKey check that follows always
        /// passes. The new entry is flagged new and edited and is selected in the refilled grid.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                int rowCount = 0;
                foreach (PushSecurity ps in pushSecurities.Values)
                {
                    if (!ps.Status.ToBeRemoved) { rowCount++; }
                }
                if (rowCount < MAX_ALLOWED_SW_COUNT)
                {
                    int nextIx = PushSecurity.getNextSWIndex(pushSecurities);
                    pushSecurities.Remove(nextIx);
                    if (!pushSecurities.ContainsKey(nextIx))
                    {
                        CommonData.PushSecurity useradd = new CommonData.PushSecurity();
                        useradd.index = nextIx;
                        useradd.Status.IsNew = true;
                        useradd.Status.Edited = true;
                        pushSecurities.Add(useradd.index, useradd);
                        showPushSecurities(useradd);
                    }
                }
                // Runs on every click so the write button reflects the added, edited entry.
                inputValidation();
            }
            catch { }
        }

        /// <summary>
        /// Takes the index from the first cell of the selected row. An entry flagged IsNew is
        /// deleted outright. Any other entry is marked ToBeRemoved, so it stays in the dictionary
        /// and the next apply sends it as an empty node.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            
            try
            {
                DataGridViewRow rw = dataGridViewPS.SelectedRows[0];
                if (rw != null && rw.Cells != null && rw.Cells.Count > 0 && rw.Cells[0].Value != null)
                {
                    int index = Convert.ToInt32(rw.Cells[0].Value);

                    PushSecurity pushSecurity;
                    if (pushSecurities.TryGetValue(index, out pushSecurity))
                    {
                        if (pushSecurity.Status.IsNew)
                        {
                            pushSecurities.Remove(index);
                        }
                        else
                        {
                            pushSecurity.Status.ToBeRemoved = true;
                        }
                    }
                }
                showPushSecurities(null);
                inputValidation();
            }
            catch { }
        }
        #endregion


        #region dataGridViewPS

        /// <summary>
        /// The name column's editing text box gets a default tag if it has none. Its handler is
        /// removed before being added because the grid reuses its editing control, so the handler
        /// is attached at most once.
        /// </summary>
        private void dataGridViewPS_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridViewPS.CurrentCell.ColumnIndex == 1 || dataGridViewPS.CurrentCell.ColumnIndex == 5)
            {
                TextBox tb = e.Control as TextBox;
                if (tb != null)
                {
                    if (tb.Tag == null)
                    {
                        SetGuiObjTag(tb, eReadSource.DEFAULT_VALUE);
                    }
                    tb.TextChanged -= new EventHandler(textBox_TextChanged);
                    tb.TextChanged += new EventHandler(textBox_TextChanged);
                }
            }
        }

        /// <summary>
        /// Maps a cell change back to the entry whose index is in column 0, then updates that
        /// entry's name (column 1) or key (column 2). A null cell counts as an empty string. Only a
        /// real change sets Edited and re-validates. For the key, the tooltip is cleared and shown
        /// again only for a non-hex ASCII key, as in showPushSecurities.
        /// </summary>
        private void dataGridViewPS_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                DataGridView dataGridView = sender as DataGridView;
                DataGridViewRow dataGridViewRow = dataGridView.Rows[e.RowIndex];
                DataGridViewCell dataGridViewCell = dataGridViewRow.Cells[e.ColumnIndex];
                int index = Convert.ToInt32(((DataGridViewRow)dataGridViewRow).Cells[0].Value.ToString());

                PushSecurity pushSecurity;
                if (pushSecurities.TryGetValue(index, out pushSecurity))
                {
                    switch (dataGridViewCell.OwningColumn.Index)
                    {
                        case 1: //PushTargetName
                            {
                                string val = "";
                                if (dataGridViewCell.Value != null)
                                {
                                    val = dataGridViewCell.Value.ToString();
                                }

                                if (pushSecurity.PushTargetName != val)
                                {
                                    pushSecurity.PushTargetName = val;
                                    pushSecurity.Status.Edited = true;
                                    inputValidation();
                                }
                            }
                            break;
                        case 2: //AESKey
                            {
                                dataGridViewCell.ToolTipText = "";
                                string val = "";
                                if (dataGridViewCell.Value != null)
                                {
                                    val = dataGridViewCell.Value.ToString();
                                }

                                if (pushSecurity.AESKey != val)
                                {
                                    pushSecurity.AESKey = val;
                                    pushSecurity.Status.Edited = true;
                                    if (!CommonResources.isAHexNumber(pushSecurity.AESKey))
                                    {
                                        if (Converter.IsASCIIQualified(pushSecurity.AESKey))
                                        {
                                            dataGridViewCell.ToolTipText = CommonResources.get0xHexNumber(CommonData.Converter.OctetStr2HexStr(pushSecurity.AESKey));
                                        }
                                    }
                                    inputValidation();
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A left or right click on a cell selects that cell's whole row. A click anywhere else
        /// clears the selection, which also disables the remove button.
        /// </summary>
        private void dataGridViewPS_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                DataGridView dgv = (DataGridView)sender;
                if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    System.Windows.Forms.DataGridView.HitTestInfo hit = dgv.HitTest(e.X, e.Y);
                    if (hit.Type == System.Windows.Forms.DataGridViewHitTestType.Cell)
                    {
                        dgv.ClearSelection();
                        dgv.Rows[hit.RowIndex].Selected = true;
                        if (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0)
                        {
                            if (dgv.SelectedRows != null && dgv.SelectedRows.Count == 1)
                            {
                            }
                        }
                    }
                    else
                    {
                        dgv.ClearSelection();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Key presses go on to onForwardingKeyEvents.
        /// </summary>
        private void dataGridViewPS_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            onForwardingKeyEvents(sender, e);
        }

        /// <summary>
        /// Compares the cells' string forms through CommonResources.CompareObjects and marks the
        /// event handled so the grid's own comparison is skipped.
        /// </summary>
        private void dataGridViewPS_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        /// <summary>
        /// Forces the scroll bars on through CommonResources each time visibility changes.
        /// </summary>
        private void dataGridViewPS_VisibleChanged(object sender, EventArgs e)
        {
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }

        /// <summary>
        /// Commits an edit as soon as the cell becomes dirty, so CellValueChanged updates the entry
        /// while the user types, not only when the cell is left.
        /// </summary>
        private void dataGridViewPS_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (((DataGridView)sender).IsCurrentCellDirty)
            {
                ((DataGridView)sender).CommitEdit(DataGridViewDataErrorContexts.Commit);
                ((DataGridView)sender).EndEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// A click on a combo box cell sets it to its first item.
        /// </summary>
        private void dataGridViewPS_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                if (((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].EditType.Name == "DataGridViewComboBoxEditingControl")
                {
                    DataGridViewComboBoxCell cb = ((DataGridViewComboBoxCell)((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex]);
                    cb.Value = cb.Items[0];
                }
            }
        }
        /// <summary>
        /// Remove is usable only when exactly one row is selected.
        /// </summary>
        private void dataGridViewPS_SelectionChanged(object sender, EventArgs e)
        {
            if (((DataGridView)sender).SelectedRows.Count == 1)
            {
                setGuiObjEnableVisible(buttonRemove, true, true);
            }
            else
            {
                setGuiObjEnableVisible(buttonRemove, true, false);
            }
        }
        #endregion

        #region Designer Code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components, then the base control.
        /// </summary>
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
        /// Designer layout: three text columns for index, name and key, with the index read-only.
        /// The grid edits on enter and allows single full-row selection, and the grid and button
        /// events handled above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_PushSecurity));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.dataGridViewPS = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPS)).BeginInit();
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
            // dataGridViewPS
            // 
            this.dataGridViewPS.AllowUserToAddRows = false;
            this.dataGridViewPS.AllowUserToDeleteRows = false;
            this.dataGridViewPS.AllowUserToResizeColumns = false;
            this.dataGridViewPS.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewPS.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewPS, "dataGridViewPS");
            this.dataGridViewPS.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewPS.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPS.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewPS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPS.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column6});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewPS.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewPS.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewPS.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridViewPS.MultiSelect = false;
            this.dataGridViewPS.Name = "dataGridViewPS";
            this.dataGridViewPS.RowHeadersVisible = false;
            this.dataGridViewPS.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPS.ShowCellErrors = false;
            this.dataGridViewPS.CellClick += new DataGridViewCellEventHandler(this.dataGridViewPS_CellClick);
            this.dataGridViewPS.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPS_CellValueChanged);
            this.dataGridViewPS.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewPS_CurrentCellDirtyStateChanged);
            this.dataGridViewPS.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewPS_EditingControlShowing);
            this.dataGridViewPS.SelectionChanged += new System.EventHandler(this.dataGridViewPS_SelectionChanged);
            this.dataGridViewPS.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewPS_SortCompare);
            this.dataGridViewPS.VisibleChanged += new System.EventHandler(this.dataGridViewPS_VisibleChanged);
            this.dataGridViewPS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewPS_KeyDown);
            this.dataGridViewPS.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewPS_MouseDown);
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
            // Column6
            // 
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // UC_PushSecurity
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.dataGridViewPS);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Name = "UC_PushSecurity";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label1;
        private Button button1;
        private DataGridView dataGridViewPS;
        private Button buttonRemove;
        private Button buttonAdd;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column6;
        
        #endregion

    }
}
