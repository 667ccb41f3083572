/*
 * Lists the meters that a MUC device reports, lets the user tick the ones to include in a
 * template, and adds status from import files in a chosen source folder. A read goes out as a
 * DeviceJob built by SendRequest. The wizard later calls onWizardToUCtrlPage, which uses State to
 * parse the response either as a meter read or as a write acknowledgement. Parsed meters go into
 * AllDevices and then into dataGridView1, one row per ServerId, each tagged with a RowInfo that
 * links the row, its Device and an optional clone in the filter grid dataGridView2. Checkbox
 * column 6 is mirrored between a row and its clone through RowInfo.OtherRowRef, while button1
 * reads only dataGridView1 to fill SelectedDevices and raise OnStartButton.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CommonData;
using MUCcontrol_DeviceHandler;
using System.Xml;
using MUCcontrol.Template;
using MUCcontrol.Template.FileHandler;
using System.IO;
using ExtendedControls;
using Microsoft.VisualBasic.PowerPacks;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    public partial class UC_Template2_MeterSelection : UCtrlPage
    {

        /// <summary>
        /// Raised after a successful meter read has filled dataGridView1; the read branch of
        /// onWizardToUCtrlPage always passes 1 as step.
        /// </summary>
        public delegate void OnReadComplete_Delegate(int step);
        public event OnReadComplete_Delegate OnReadComplete;
        /// <summary>
        /// Raised once a write acknowledgement has been found and the changed flags reset, whether
        /// or not CheckWriteResponse reported every command as confirmed.
        /// </summary>
        public delegate void OnWriteComplete_Delegate();
        public event OnWriteComplete_Delegate OnWriteComplete;
        /// <summary>
        /// Raised by button1_Click with this page once at least one ticked meter has been copied
        /// into SelectedDevices.
        /// </summary>
        public delegate void OnStartButton_Delegate(UCtrlPage ucp);
        public event OnStartButton_Delegate OnStartButton;
        /// <summary>
        /// Folder holding the import files. It is loaded from and saved to the
        /// TEMPLATE_SOURCE_DIR_PATH registry value and read by readDeviceStatusFromFile; null
        /// leaves file status unread.
        /// </summary>
        public string SourceFilePath;

        /// <summary>
        /// Chooses which branch of onWizardToUCtrlPage handles the next response. setSearchList
        /// sets READING and setWriteSearchList sets WRITING, so the state changes together with the
        /// parser's search list.
        /// </summary>
        private enum eResponseState
        {
            READING = 0,
            WRITING = 1,
        }

        /// <summary>
        /// Supplies the ServerID, Username and Password that go into every read and write request.
        /// </summary>
        private MUC_Device MUC_ref;
        /// <summary>
        /// Shared parser whose search list is swapped between the read list and the write list
        /// before each request, so only one kind of response can be matched at a time.
        /// </summary>
        private ResponseParser ParserObj;
        /// <summary>
        /// TIDs of the request built last; ParseWithSearchList compares each response against
        /// these.
        /// </summary>
        TID_List RequestTID_ref;
        
        // derzeitiger State
        private eResponseState State;
        // gesamte Meter Liste (Vgl. Enumeration "GetServerVisibleStatus")
        private DeviceList AllDevices;
        // ausgewaehlte Zaehler fuer die Vorlage
        public DeviceList SelectedDevices;

        /// <summary>
        /// Background for textBoxSourceDir while its text names no existing folder.
        /// </summary>
        private Color ErrorColor = Color.Orange;

        /// <summary>
        /// Prefix for DeviceJob ids; SendRequest appends R for read jobs, so a prefix of T1 gives
        /// T1R.
        /// </summary>
        public string DeviceJobId = "";
        /// <summary>
        /// Reused for CSV export: cSVToolStripMenuItem_Click stores the text in its Tag and
        /// saveDialog_FileOk writes it out.
        /// </summary>
        private SaveFileDialog saveDialog = new SaveFileDialog();
        /// <summary>
        /// Filled by switchToLanguage just before the write-failure prompt; stays empty until a DE
        /// or EN language id has been applied.
        /// </summary>
        private string messageBox_Title = "";
        private string messageBox_Info = "";
        /// <summary>
        /// Cell last clicked in either grid. wertClipboardToolStripMenuItem_Click reads it from
        /// CurrentDataGridView, so the index refers to whichever grid was clicked most recently.
        /// </summary>
        private int SelectedRow;
        private int SelectedColumn;
        private bool disableApply;
        /// <summary>
        /// Grid the context menu acts on. It is set to the right-clicked grid and defaults to
        /// dataGridView1 after a read or OnFinished.
        /// </summary>
        private DataGridView CurrentDataGridView;
        /// <summary>
        /// Items for the write request. getWriteReqMj rebuilds them and setWriteSearchList uses
        /// them to know which acknowledgements to look for.
        /// </summary>
        List<ObisObj> ActRootObjList;
        List<ObisObj> DeactRootObjList;
        List<ObisObj> DelRootObjList;

        /// <summary>
        /// Number of rows the current filter added to dataGridView2; reset by filterSearch and read
        /// by markSearchTextBox.
        /// </summary>
        private int FilterHits;
        /// <summary>
        /// Filter box background when the filter has hits; Color_NoHits marks non-empty text
        /// without hits.
        /// </summary>
        private Color Color_GotHits = Color.FromArgb(204, 255, 204);
        private Color Color_NoHits = Color.Orange;

        /// <summary>
        /// Row hit by the previous left click in each grid, used to toggle that row's selection off
        /// when it is clicked again.
        /// </summary>
        object lastSelectedDV1Row;
        object lastSelectedDV2Row;

        /// <summary>
        /// Flipped on each CheckedChanged of the rotate checkbox and read after each meter read, so
        /// new rows get the same rotation.
        /// </summary>
        bool serverIDRotated;

        /// <summary>
        /// Per-row state kept in the Tag of rows in both grids. Rows in dataGridView1 get the full
        /// set from the read; clones in dataGridView2 only carry DeviceRef, OriginalServerId,
        /// DisableRowSelection and OtherRowRef.
        /// </summary>
        private class RowInfo
        {
            /// <summary>
            /// Only rows with changed set take part in getWriteReqMj; resetChangedTags clears it
            /// after each write response.
            /// </summary>
            public bool changed;
            /// <summary>
            /// Server id as read from the device, kept apart from the cell text so that rotation in
            /// column 1 does not alter what is written or what getSelectedServerId returns.
            /// </summary>
            public string OriginalServerId = "";
            /// <summary>
            /// Activation as read. getWriteReqMj emits an activate or deactivate item only when
            /// Target_activeState differs from it.
            /// </summary>
            public bool MUC_activeState;
            public bool Target_activeState;
            /// <summary>
            /// When set together with changed, the row produces a delete item and any activation
            /// change is ignored.
            /// </summary>
            public bool Target_deleteState;
            /// <summary>
            /// True for NoAccess meters; SelectUnfinished and SelectMarked then leave their
            /// checkbox alone.
            /// </summary>
            public bool DisableRowSelection;
            public Color? BackColor_Original = null;
            public Color? ForeColor_Original = null;
            public Device DeviceRef;
            public DataGridViewRow RowRef;
            /// <summary>
            /// Partner row in the other grid. A clone links to its source, and a source links to
            /// its most recent clone; column 6 changes are copied across this link.
            /// </summary>
            public DataGridViewRow OtherRowRef;
        }


        /** UC_CreateDevices::UC_CreateDevices
         * @brief     Constructor
         */
        public UC_Template2_MeterSelection(string pageID, MUC_Device muc, bool disableApply)
            : base(pageID)
        {
            // MUC_ref supplies server id and credentials for every request built later.
            MUC_ref = muc;
            this.disableApply = disableApply;

            // init Window
            InitializeComponent();

            // TemplateHandler Events der Zaehlerauswahl zuweisen.
            // (On.. Events werden aufgerufen wenn der Handler Methoden beendet hat.)
            CommonTemplateInterface.OnFinished += new MUCcontrol.Template.CommonTemplateInterface.OnFinishedDelegate(OnFinished);
            // The event is static, so its handler list would keep referencing this page. Removing
            // the handler on Disposed releases the page and stops OnFinished from running for it.
            this.Disposed += (s, e) => CommonTemplateInterface.OnFinished -= OnFinished;

            // picturebox search
            pictureBox_Search.StopAnimate();
            // The search icon rests on its first frame while the selection panel is shown; it
            // animates only while dataGridView2 is visible.
            pictureBox_Search.SetActiveImageFrame(0);

            this.Size = new Size(738, 345);

            // Both panels occupy one place, and showSelection and showFilterSearch switch which
            // one is visible.
            panelFilterSearch.Location = panelSelection.Location;
            showSelection();

            // The context menu is not a child control, so it is listed here for the language
            // refresh done in switchToLanguage.
            topLevelControls = new List<System.Windows.Forms.Control>();
            topLevelControls.Add(contextMenuStrip1);

            // leere Zaehlerliste initialisieren
            AllDevices = new DeviceList();
            // Response Parser initialisieren
            ParserObj = new ResponseParser();
            // Suchliste aktuallisieren
            SearchList mySearchList = ParserObj.BuildReadDevicesSearchList();
            // The read search list is set up front, so a response can be parsed before
            // setSearchList runs again.
            ParserObj.SetSearchList(mySearchList);

            saveDialog.FileOk += new CancelEventHandler(saveDialog_FileOk);
            OnUCtrlLoaded();
            // Centres label1 horizontally; label1_TextChanged repeats this whenever the text
            // changes.
            setPosHorizontalCenter(this, label1);
            // Restores the last used source folder. If this changes the text,
            // textBoxSourceDir_TextChanged runs, saves the path back and loads file status when
            // the folder exists.
            SourceFilePath = CommonResources.GetCURegistryKey("SOFTWARE\\RENVOVEL\\MUCset", "TEMPLATE_SOURCE_DIR_PATH");
            textBoxSourceDir.Text = SourceFilePath;
        }

        /// <summary>
        /// Also removes OnFinished from CommonTemplateInterface.OnFinished at finalization, in
        /// addition to the Disposed handler registered in the constructor.
        /// </summary>
        ~UC_Template2_MeterSelection()
        {
            CommonTemplateInterface.OnFinished -= new CommonTemplateInterface.OnFinishedDelegate(OnFinished);
        }

        /// <summary>
        /// Handler for CommonTemplateInterface.OnFinished. The grids must be changed on the UI
        /// thread, so the work runs through Invoke, which blocks the caller until it completes; it
        /// re-reads file status, clears all ticks and re-ticks unfinished active meters.
        /// </summary>
        public void OnFinished()
        {
            // Invoke on a disposed control throws, so disposed pages are skipped.
            if (!IsDisposed)
            {
                MethodInvoker method = delegate
                {
                    bool e = readDeviceStatusFromFile();
                    if (e)
                    {
                        // A page with no current grid would make UnSelectAll and SelectUnfinished
                        // do nothing, so dataGridView1 is used by default.
                        if (CurrentDataGridView == null)
                        {
                            CurrentDataGridView = dataGridView1;
                        }
                        // Clearing first removes earlier ticks from rows that are now finished;
                        // passing true skips deactivated meters.
                        UnSelectAll();
                        SelectUnfinished(true);
                    }
                };
                Invoke(method);
            }
        }

        private void showSelection()
        {
            panelFilterSearch.Visible = false;
            panelSelection.Visible = true;
        }

        private void showFilterSearch()
        {
            panelSelection.Visible = false;

            panelFilterSearch.Visible = true;
            // The total count shows every row of the full list, next to the filtered count in
            // textBox_FilterHits.
            textBox_TotalHits.Text = dataGridView1.Rows.Count.ToString();
        }

        /** UC_CreateDevices::DEVICE_read
         * @brief     Anfrage an den Server zum lesen der Zaehler
         */
        public void DEVICE_read()
        {
            // Empties the master list before the request is built; onWizardToUCtrlPage refills it
            // from the response.
            AllDevices.Clear();

            RequestGenerator RG = new RequestGenerator();
            TID_List RequestTIDs;

            XmlDocument doc = RG.Build_ReadDevices_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
            SendRequest(doc, RequestTIDs);
        }

        /** UC_CreateDevices::SendRequest
         * @brief     Sendet die Anfrage an den Server
         * @param     XmlDocument  Anfrage an den Server
         * @param     RequestTIDs  TIDS der Anfrage (werden zum vergleichen gebraucht)
         */
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
        {
            // Stores the TIDs so the response can be matched against them.
            RequestTID_ref = RequestTIDs;

            // Switches the parser to the read list and State to READING before the job is sent.
            setSearchList();

            // aktuallisiert die Liste der Zaehler im DeviceHandler
            Msg m1 = new Msg(eCommandID.UpdateMeterList);
            // m1 goes to the wizard as the root message of the job, which tells the page's caller
            // which list to update.
            m1.userCtrlPage = this;

            // erstellt ein neues DeviceJob
            DeviceJob job = new DeviceJob(DeviceJobId + "R", "R", this);
            job.RootMsgReference = m1;
            // Fuegt dem DeviceJob die erstelle ReadAction hinzu
            MsgJob msgjob = getReqMj();
            // getReqMj builds a new read request, clears AllDevices again and overwrites
            // RequestTID_ref, so responses are matched against the TIDs of the request this job
            // carries.
            job.addMsgJob(msgjob);
            // Setzt den MsgJob der gerade bearbeitet wird, auf diesen MsgJob.
            // Der DeviceHandler wird beim abschliesenden Aufruf Write.. Device Job einen weiteren
            // Job holen, falls einer vorhanden ist.
            m1.deviceJob = job;

            // Grid input stays off and Status stays Busy until a response or timeout arrives;
            // refresh will not start another read while Busy.
            InputEnable(false);
            State = eResponseState.READING;
            Status = UCtrlPage.eState.Busy;

            // zeigt zusaehzlichen Status im Wizard an (unten rechts)
            onUCtrlPageToWizard(m1);
        }

        /// <summary>
        /// Builds a read MsgJob without sending it; SendRequest attaches it to a DeviceJob. It also
        /// clears AllDevices and records the new TIDs.
        /// </summary>
        public MsgJob getReqMj()
        {
            AllDevices.Clear();

            RequestGenerator RG = new RequestGenerator();
            TID_List RequestTIDs;

            XmlDocument doc = RG.Build_ReadDevices_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
            RequestTID_ref = RequestTIDs;

            return BuildReqMj(doc, RequestTIDs);
        }

        /// <summary>
        /// Wraps a request document in a MsgJob with an id from CommonResources.GenerateId(6), this
        /// page as handler and the TIDs used to match the response.
        /// </summary>
        private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(
                              CommonResources.GenerateId(6),
                              this,
                              RequestTIDs
                              )
            {
                XSmlReqDoc = doc
            };
        }


        #region Read Devices

        /** UC_CreateDevices::SetSearchList
         * @brief     Erstellt die Liste mit den Elementen die im Server response gesucht werden
         */
        public void setSearchList()
        {

            SearchList mySearchList = ParserObj.BuildReadDevicesSearchList();
            ParserObj.SetSearchList(mySearchList);

            State = eResponseState.READING;
        }

        /** UC_CreateDevices::onWizardToUCtrlPage
         * @brief     Wird aufgerufen wenn eine Response oder der Timeout kommt
         * @param     Msg Datencontainer mit werden mit den uebergebenen Elementen gearbeitet
         */
        public override void onWizardToUCtrlPage(Msg msg)
        {
            // Any exception raised while a message is handled is caught and dropped, so the steps
            // after the failing line do not run for that message.
            try
            {
                switch (msg.CommandID)
                {
                    // Only one handled MsgJob is taken from the job result, after its seek
                    // position has been reset.
                    case eCommandID.deviceJobResult:

                        DeviceJob job = (DeviceJob)msg.deviceJob;
                        job.resetSeeking_NextHandledIMsgJob();
                        MsgJob mj = job.getNextHandledMsgJob();

                        if (mj != null)
                        {
                            switch (State)
                            {
                                case eResponseState.READING:
                                    Wizard.PrettyPrintXML(mj.XSmlResDoc, UnicodeEncoding.GetEncoding("UTF-16"));

        		                    // vergleicht die letzte Antwort des Servers auf den Zeitbasisauslese Request
                                    bool Success = false;
                                    Success = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);

                                    // If the response does not match the search list and TIDs, the
                                    // branch ends here, with Status and input left as SendRequest
                                    // set them.
                                    if (!Success)
                                        break;

                                    // Anfrage Erfolgreich
                                    Status = eState.OK;

                                    // Ergebnisse der Aktuellen Seite werden angezeigt
                                    CheckReadResponse(ParserObj);

                                    // First pass: every sensor under SichtbareSensoren_Root
                                    // becomes a Device marked visible. The tree has three levels:
                                    // root list, group lists, and per-sensor lists of value
                                    // entries.
                                    ObisObj mainObis_sichtbareSensoren = ParserObj.result.TryGetObisObj("SichtbareSensoren_Root");
                                         
                                    if (mainObis_sichtbareSensoren != null && mainObis_sichtbareSensoren.value != null && mainObis_sichtbareSensoren.value is ObisList)
                                    {

                                        // alle sichtbaren Sensoren wo bearbeitet
                                        foreach (ObisObj obj in ((ObisList)mainObis_sichtbareSensoren.value).ElementList.Values)
                                        {
                                            // ein einzelner Sensor
                                            // suche alle sichtbare Sensoren
                                            if (obj.value != null && obj.value is ObisList)
                                            {
                                                foreach (ObisObj o in ((ObisList)obj.value).ElementList.Values)
                                                {
                                                    // neues Device
                                                    Device loc_device = new Device();

                                                    // ein Sensor mit informationen
                                                    // listet alle Informationen darin auf
                                                    if (o.value is ObisList)
                                                    {
                                                        // Each value entry is matched by its OBIS number to
                                                        // the Device field it fills; entries with other
                                                        // numbers are ignored.
                                                        foreach (ObisObj val_tmp in ((ObisList)o.value).ElementList.Values)
                                                        {
                                                            switch (val_tmp.path.obisNr)
                                                            {
                                                                case "0x8181C78204FF":
                                                                    loc_device.ServerId = val_tmp.value.ToString();
                                                                    break;

                                                                case "0x8181C78202FF":
                                                                    loc_device.DeviceType = val_tmp.value.ToString();
                                                                    break;

                                                                case "0x8181C78214FF":
                                                                    loc_device.ParentServerId = val_tmp.value.ToString();
                                                                    break;

                                                                // A count of seconds is added to the base time in dt
                                                                // and stored as text, so 86400 lands one day after
                                                                // dt. This case overwrites Time unconditionally.
                                                                case "0x10000090B00":
                                                                    // "Time" - Depricated
                                                                    uint ut = uint.Parse(val_tmp.value.ToString());
                                                                    System.DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0); // convert from unix Time (long) to C# time (DateTime) http://www.codeproject.com/Articles/47834/Epoc-Unix-Time-to-C-DateTime-Conversion                               
                                                                    System.DateTime Time = dt.AddSeconds(ut);
                                                                    loc_device.Time = Time.ToString();
                                                                    break;

                                                                // This entry fills Time only while it is still
                                                                // empty, so the deprecated entry's value wins
                                                                // whenever both are present, in either order.
                                                                case "0x600800FF":
                                                                    // "Time" - correct
                                                                    if (loc_device.Time == "")
                                                                        loc_device.Time = val_tmp.value.ToString();
                                                                    break;
                                                            }
                                                        }
                                                    }

                                                    //// Zaehler durchschaltung Indikator für die GUI
                                                    loc_device.visible = true;

                                                    // fuegt den Zaehler der Masterliste hinzu
                                                    if (!AllDevices.ContainsKey(loc_device.ServerId))
                                                    {
                                                        // The first sensor with a given ServerId wins; later
                                                        // duplicates are dropped.
                                                        AllDevices.Add(loc_device.ServerId, loc_device);
                                                    }

                                                }
                                            }
                                        }
                                    }

                                    // Second pass: sensors under AktiveSensoren_Root are parsed
                                    // the same way but are only used to mark meters active.
                                    ObisObj mainObis_aktiveSensoren = ParserObj.result.TryGetObisObj("AktiveSensoren_Root");

                                    if (mainObis_aktiveSensoren != null && mainObis_aktiveSensoren.value != null && mainObis_aktiveSensoren.value is ObisList)
                                    {
                                        // alle sichtbaren Sensoren wo bearbeitet
                                        foreach (ObisObj obj in ((ObisList)mainObis_aktiveSensoren.value).ElementList.Values)
                                        {
                                            // ein einzelner Sensor
                                            // suche alle sichtbare Sensoren
                                            if (obj.value != null && obj.value is ObisList)
                                            {
                                                foreach (ObisObj o in ((ObisList)obj.value).ElementList.Values)
                                                {
                                                    // neues Device
                                                    Device loc_device = new Device();

                                                    // ein Sensor mit informationen
                                                    // listet alle Informationen darin auf
                                                    if (o.value is ObisList)
                                                    {
                                                        foreach (ObisObj val_tmp in ((ObisList)o.value).ElementList.Values)
                                                        {
                                                            switch (val_tmp.path.obisNr)
                                                            {
                                                                case "0x8181C78204FF":
                                                                    loc_device.ServerId = val_tmp.value.ToString();
                                                                    break;

                                                                case "0x8181C78202FF":
                                                                    loc_device.DeviceType = val_tmp.value.ToString();
                                                                    break;

                                                                case "0x8181C78214FF":
                                                                    loc_device.ParentServerId = val_tmp.value.ToString();
                                                                    break;

                                                                case "0x10000090B00":
                                                                    // "Time" - Depricated
                                                                    uint ut = uint.Parse(val_tmp.value.ToString());
                                                                    System.DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0); // convert from unix Time (long) to C# time (DateTime) http://www.codeproject.com/Articles/47834/Epoc-Unix-Time-to-C-DateTime-Conversion                               
                                                                    System.DateTime Time = dt.AddSeconds(ut);
                                                                    loc_device.Time = Time.ToString();
                                                                    break;

                                                                case "0x600800FF":
                                                                    // "Time" - correct
                                                                    if (loc_device.Time == "")
                                                                        loc_device.Time = val_tmp.value.ToString();
                                                                    break;
                                                            }
                                                        }
                                                    }

                                                    // gibt es das Device schon
                                                    bool Device_AVAILABLE = false;
                                                    // globales device vorhanden?
                                                    Device glob_device = new Device();

                                                    // A meter already listed as visible only gets active
                                                    // set; its fields from the first pass are kept and
                                                    // this parse is discarded. Meters not yet listed are
                                                    // added with active set.
                                                    Device_AVAILABLE = AllDevices.TryGetValue(loc_device.ServerId, out glob_device);

                                                    // Device in Masterliste gefunden
                                                    if (Device_AVAILABLE)
                                                    {
                                                        // existiert der Zaehler
                                                        glob_device.active = true;                                                        
                                                    }
                                                    else
                                                    {
                                                        // Zaehler der Masterliste hinzufuegen
                                                        loc_device.active = true;
                                                        AllDevices.Add(loc_device.ServerId, loc_device);
                                                    }
                                                }
                                            }
                                        }
                                    }


                                    // Liste löschen
                                    dataGridView1.Rows.Clear();

                                    // The import files are read after both sensor lists, so file
                                    // data applies to the complete AllDevices; button1 is usable
                                    // only when the files were found.
                                    bool are_import_files_available = false;
                                    are_import_files_available = readDeviceStatusFromFile();

                                    if (are_import_files_available) { button1.Enabled = true; } else { button1.Enabled = false; }

                                    // LINQ OrderBy is stable, so sorting by ServerId and then by
                                    // compareValue descending gives compareValue order with
                                    // ServerId breaking ties: A with 2, C with 5 and B with 2 are
                                    // listed C, A, B.
                                    var Filtered_15 = from entry in (from entry in (from entry in AllDevices.Values orderby entry.ServerId select entry) select entry)
                                                      orderby entry.compareValue descending
                                                      select entry;

                                    // Rows are built from this dictionary's values. Its keys are
                                    // ServerIds, which are unique after the merge above.
                                    var Filtered_16 = Filtered_15.ToDictionary(pair => pair.ServerId, pair => pair);

                                    // idx numbers the rows from 1 in display order and fills
                                    // column 0.
                                    int idx = 1;
                                    foreach (Device loc_Device in Filtered_16.Values)
                                    {
                                        string sDeviceStatus = "";
                                        bool keineLIG = false;

                                        // NoAccess meters show the NO ACCESS status text and get a
                                        // read-only checkbox, so they cannot be ticked for the
                                        // template.
                                        if (loc_Device.MeterType == Device.eMeterType.NoAccess)
                                        {
                                            sDeviceStatus = CommonTemplateProperties.ToStatusText(CurrentLanguageID, "NO ACCESS");
                                            keineLIG = true;
                                        }
                                        else
                                        {
                                            // All other meters show their own status text in the
                                            // current language.
                                            sDeviceStatus = CommonTemplateProperties.ToStatusText(CurrentLanguageID, loc_Device.Status);
                                            keineLIG = false;
                                        }

                                        string DeviceMeterType = CommonTemplateProperties.ToMeterTypeText(CurrentLanguageID, loc_Device.MeterType);

                                        // Six values fill columns 0 to 5. The checkbox in column 6
                                        // starts as null, which the selection helpers treat as
                                        // unticked.
                                        int rowIdx = dataGridView1.Rows.Add(
                                                            idx.ToString(),
                                                            loc_Device.ServerId,
                                                            DeviceMeterType,
                                                            sDeviceStatus,
                                                            (loc_Device.active) ? "X" : "",
                                                            (loc_Device.visible) ? "X" : ""
                                                            );

                                        dataGridView1.Rows[rowIdx].Visible = true;

                                        if (keineLIG)
                                        {
                                            dataGridView1.Rows[rowIdx].Cells[6].ReadOnly = true;
                                        }

                                        // GUIReference lets setDeviceStatusFromFile update this
                                        // row later, starting from the Device alone.
                                        loc_Device.GUIReference = dataGridView1.Rows[rowIdx];

                                        // RowInfo starts unchanged with no target state, while
                                        // MUC_activeState and OriginalServerId record the device
                                        // as it was read.
                                        RowInfo rowInfo = new RowInfo();
                                        rowInfo.changed = false;
                                        rowInfo.DisableRowSelection = keineLIG;
                                        rowInfo.RowRef = dataGridView1.Rows[rowIdx];
                                        rowInfo.DeviceRef = loc_Device;

                                        rowInfo.Target_activeState = false;
                                        rowInfo.Target_deleteState = false;

                                        rowInfo.MUC_activeState = loc_Device.active;

                                        rowInfo.OriginalServerId = loc_Device.ServerId;

                                        dataGridView1.Rows[rowIdx].Tag = rowInfo;

                                        idx++;
                                    }


                                    if (CurrentDataGridView == null)
                                    {
                                        CurrentDataGridView = dataGridView1;
                                    }
                                    // Clears every tick, then ticks active meters whose status is
                                    // not ALL OK and skips deactivated ones.
                                    UnSelectAll();
                                    SelectUnfinished(true);

                                    // New rows carry raw ids, so the rotation is applied again
                                    // while the checkbox is on.
                                    if (serverIDRotated)
                                    {
                                        wMBusServerIDDrehen(dataGridView1);
                                    }

                                    // The filter grid is rebuilt so its clones link to the new rows.
                                    filterSearch();

                                    // Min 1 Control muss AutoSize = Fill Haben, damit er beim vergroessern des Programms
                                    // die Columns mit vergroessern wird.
                                    this.d1Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                    this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                                    dataGridView1.Refresh();

                                    // Freigabe "Weiter" Buttons
                                    InputEnable(true);

                                    if (OnReadComplete != null)
                                        OnReadComplete(1);
                                    break;

                                // Write responses are parsed against the write search list set up
                                // by getWriteReqMj.
                                case eResponseState.WRITING:
                                    Wizard.PrettyPrintXML(mj.XSmlResDoc, UnicodeEncoding.GetEncoding("UTF-16"));

                                    // vergleicht die letzte Antwort des Servers auf den Setzen des Zeitstempels
                                    bool gefunden = false;
                                    // If the acknowledgement is not found, nothing else happens:
                                    // input stays as it was and OnWriteComplete is not raised.
                                    gefunden = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref);

                                    if (gefunden)
                                    {
                                        Status = eState.OK;
                                        // CheckWriteResponse reports whether all commands were
                                        // confirmed. When it reports false and rows exist, the
                                        // user is asked whether to reload the list.
                                        bool isGood = CheckWriteResponse(ParserObj);

                                        // eine frische VF-Liste einlesen
                                        if (!isGood && dataGridView1.Rows.Count > 0)
                                        {
                                            // Sets the prompt texts for the current language just
                                            // before the prompt is shown.
                                            switchToLanguage(UCtrlPage.CurrentLanguageID);
                                            DialogResult retVal = MessageBox.Show(messageBox_Info, messageBox_Title, MessageBoxButtons.YesNo);

                                            if (retVal == DialogResult.Yes)
                                            {
                                                // refresh starts a new read here because Status was
                                                // just set to OK.
                                                refresh();
                                            }
                                        }

                                        // Sicherheitshalber alle ChangedTags auf false setzen
                                        resetChangedTags();
                                        // Freigabe "Weiter" Buttons
                                        InputEnable(true);
                                        if (OnWriteComplete != null)
                                            OnWriteComplete();
                                    }
                                    break;
                            }
                        }
                        break;
                    // A timeout sets NOK, which refresh accepts for a new read. Grid input is
                    // re-enabled by onTimeoutOccored, not here.
                    case eCommandID.Timeout:
                        Status = UCtrlPage.eState.NOK;
                        break;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Applies import files from SourceFilePath to AllDevices and reports whether they could be
        /// used. It returns true only when the folder exists, FileImport.checkFiles reports
        /// success, and setDeviceData yields a non-null access file path, which is stored in the
        /// static CommonTemplateProperties.AccessFilepath. Any exception counts as false.
        /// </summary>
        public bool readDeviceStatusFromFile()
        {
            bool FilesAreAvailable = false;

            try
            {
                if (SourceFilePath != null)
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(SourceFilePath);

                    if (dirInfo.Exists)
                    {
                        FileImport fileImport = new FileImport();

                        CommonResult result = fileImport.checkFiles(SourceFilePath);

                        if (result != null && result.success)
                        {
                            // The Device objects of AllDevices are passed in; rows show their data
                            // through DeviceRef and GUIReference.
                            fileImport.setDeviceData(SourceFilePath, this.AllDevices, out CommonTemplateProperties.AccessFilepath);

                            if (CommonTemplateProperties.AccessFilepath != null)
                            {
                                FilesAreAvailable = true;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return FilesAreAvailable;
        }

        /// <summary>
        /// Sets the write-failure prompt texts for DE and EN; other ids keep the texts from the
        /// previous call. It then refreshes the localized texts of this page and of
        /// topLevelControls.
        /// </summary>
        public override void switchToLanguage(String lanId)
                {
            switch (lanId)
            {
                case "DE":
                    messageBox_Title = "Hinweis";
                    messageBox_Info = "Nicht alle Setzbefehle wurden positiv quittiert." + "\r\nWollen Sie die Ansicht aktualisieren?";
                    break;
                case "EN":
                    messageBox_Title = "Attention";
                    messageBox_Info = "Not all commands have been confirmed." + "\r\nDo You want to update the window?";
                    break;
                default:
                    break;
            }

            CommonResources.refreshComponentLanguages(this, this.topLevelControls, null);
        }

        #endregion

        #region Write Devices

        /** UC_CreateDevices::SetSearchList
         * @brief     Erstellt die Liste mit den Elementen die im Server response gesucht werden
         */
        public void setWriteSearchList()
        {
            // Must run after getWriteReqMj has filled the three lists, because the search list is
            // built from them.
            SearchList mySearchList = ParserObj.BuildDevListWriteSearchList(DelRootObjList, ActRootObjList, DeactRootObjList);
            ParserObj.SetSearchList(mySearchList);

            State = eResponseState.WRITING;
        }

        MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(
                              CommonResources.GenerateId(6),
                              this,
                              RequestTIDs
                              )
            {
                XSmlReqDoc = doc
            };
        }

        /// <summary>
        /// Builds the write request from dataGridView1 rows marked changed. A delete target takes
        /// precedence over an activation change; otherwise a row whose target differs from the
        /// state read becomes an activate or deactivate item. Each item carries OriginalServerId,
        /// so rotated display text never reaches the device.
        /// </summary>
        public MsgJob getWriteReqMj()
        {
            RequestGenerator RG = new RequestGenerator();

            Value_List m_writeList = new Value_List();

            ActRootObjList = new List<ObisObj>();
            DeactRootObjList = new List<ObisObj>();
            DelRootObjList = new List<ObisObj>();

            TID_List RequestTIDs;

            // Each list has its own counter, so items are numbered from 1 within their list.
            int Act = 0, Deact = 0, Del = 0;

            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                RowInfo rowInfo = (RowInfo)row.Tag;
                if (rowInfo.changed && rowInfo.Target_deleteState)
                {
                    ObisObj objChild = new ObisObj();
                    SearchPath path = new SearchPath();
                    path.obisNr = "0x8181C78204FF";
                    // The counter is written as two hex digits at the end of path1: the first
                    // delete ends in FD01, the tenth in FD0A and the sixteenth in FD10.
                    path.path1 = "0x81811106FD" + (++Del).ToString("X2");
                    path.path2 = "0x81811106FDFF";

                    objChild.path = path;
                    // FriendlyName joins path2, path1 and obisNr with semicolons, in that order.
                    objChild.FriendlyName = objChild.path.path2 + ";" + objChild.path.path1 + ";" + objChild.path.obisNr;
                    objChild.type = "data";
                    objChild.value = rowInfo.OriginalServerId;
                    objChild.HasChildNodes = false;
                    objChild.ValueIsValid = true;

                    DelRootObjList.Add(objChild);
                }
                else
                if (rowInfo.changed && (rowInfo.MUC_activeState != rowInfo.Target_activeState))
                {
                    if (rowInfo.Target_activeState)
                    {
                        ObisObj objChild = new ObisObj();
                        SearchPath path = new SearchPath();
                        path.obisNr = "0x8181C78204FF";
                        path.path1 = "0x81811106FB" + (++Act).ToString("X2");
                        path.path2 = "0x81811106FBFF";

                        objChild.path = path;
                        objChild.FriendlyName = objChild.path.path2 + ";" + objChild.path.path1 + ";" + objChild.path.obisNr;
                        objChild.type = "data";
                        objChild.value = rowInfo.OriginalServerId;
                        objChild.HasChildNodes = false;
                        objChild.ValueIsValid = true;

                        ActRootObjList.Add(objChild);
                    }
                    else
                    {
                        ObisObj objChild = new ObisObj();
                        SearchPath path = new SearchPath();
                        path.obisNr = "0x8181C78204FF";
                        path.path1 = "0x81811106FC" + (++Deact).ToString("X2");
                        path.path2 = "0x81811106FCFF";

                        objChild.path = path;
                        objChild.FriendlyName = objChild.path.path2 + ";" + objChild.path.path1 + ";" + objChild.path.obisNr;
                        objChild.type = "data";
                        objChild.value = rowInfo.OriginalServerId;
                        objChild.HasChildNodes = false;
                        objChild.ValueIsValid = true;

                        DeactRootObjList.Add(objChild);
                    }
                }
            }

            // The search list is built from the new lists, and State switches to WRITING before
            // the request document is built.
            setWriteSearchList();
            XmlDocument doc = RG.Build_WriteDeviceActivation_Request(DelRootObjList, ActRootObjList, DeactRootObjList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);

            Wizard.PrettyPrintXML(doc, UnicodeEncoding.GetEncoding("UTF-16"));

            // RequestTID_ref is replaced so the write response is matched against this request's
            // TIDs.
            RequestTID_ref = RequestTIDs;

            return BuildWriteReqMj(doc, RequestTID_ref);
        }

        /// <summary>
        /// Clears changed on every dataGridView1 row after a write, so the next write does not send
        /// the same items again.
        /// </summary>
        public void resetChangedTags()
        {
            RowInfo rowInfo;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                rowInfo = (RowInfo)row.Tag;
                rowInfo.changed = false;
            }
        }

        /** UC_CreateDevices::refresh
         * @brief     Aktuallisiert das gesammte Fenster
         */
        public override void refresh()
        {
            // Starts a read only in the OK, Error or NOK states, so no second read is issued while
            // the page is Busy.
            if (Status == UCtrlPage.eState.OK || Status == UCtrlPage.eState.Error || Status == UCtrlPage.eState.NOK)
            {
                StatusTag.StatusTagChange(this);
                DEVICE_read();
            }
        }

        /// <summary>
        /// This override is empty, so the call made by InputEnable changes no button.
        /// </summary>
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
        }

        #endregion

        /// <summary>
        /// Returns the original ServerId of the first selected row in dataGridView1, or an empty
        /// string when there are no rows or no selection. Rotated cell text does not affect the
        /// result.
        /// </summary>
        public string getSelectedServerId()
        {
            if (dataGridView1.Rows.Count > 0 && dataGridView1.SelectedRows.Count > 0)
            {
                DataGridViewRow row = dataGridView1.Rows[dataGridView1.SelectedRows[0].Index];
                return ((RowInfo)row.Tag).OriginalServerId;
            }

            return "";
        }

        /// <summary>
        /// Ticks rows that are not finished. A row qualifies when its checkbox is unticked or null,
        /// its selection is allowed and a Device is attached. Status ALL OK, in any letter case,
        /// leaves the row alone. Any other status, or none, ticks active meters, and ticks inactive
        /// ones only when ignoreDeactivated is false, as from the context menu; reads and
        /// OnFinished pass true.
        /// </summary>
        private void SelectUnfinished(bool ignoreDeactivated)
        {
            try
            {
                if (CurrentDataGridView != null)
                {
                    foreach (DataGridViewRow row in CurrentDataGridView.Rows)
                    {
                        // Column 6 is the checkbox column in both grids.
                        DataGridViewCheckBoxCell checkCell =
                            (DataGridViewCheckBoxCell)row.Cells[6];
                        if (checkCell.Value == null || checkCell.Value is bool && !(bool)checkCell.Value)
                        {
                            if (row.Tag != null && row.Tag is RowInfo && !((RowInfo)row.Tag).DisableRowSelection && ((RowInfo)row.Tag).DeviceRef != null)
                            {
                                if (((RowInfo)row.Tag).DeviceRef.Status != null)
                                {
                                    switch (((RowInfo)row.Tag).DeviceRef.Status.ToUpper())
                                    {
                                        case "ALL OK":
                                            break;
                                        default:
                                            if (!((RowInfo)row.Tag).DeviceRef.active)
                                            {
                                                if (!ignoreDeactivated)
                                                {
                                                    checkCell.Value = true;
                                                }
                                            }
                                            else
                                            {
                                                checkCell.Value = true;
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    if (!((RowInfo)row.Tag).DeviceRef.active)
                                    {
                                        if (!ignoreDeactivated)
                                        {
                                            checkCell.Value = true;
                                        }
                                    }
                                    else
                                    {
                                        checkCell.Value = true;
                                    }
                                }
                            }
                        }
                    }
                    // Copies the checkbox values of the grid's selected rows to their partner
                    // rows.
                    synchDataGridViewRows(CurrentDataGridView);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ticks the selected rows of the current grid. Rows whose RowInfo disables selection are
        /// skipped, and rows without a RowInfo are ticked.
        /// </summary>
        private void SelectMarked()
        {
            try
            {
                if (CurrentDataGridView != null)
                {
                    foreach (DataGridViewRow row in CurrentDataGridView.SelectedRows)
                    {
                        DataGridViewCheckBoxCell checkCell =
                            (DataGridViewCheckBoxCell)row.Cells[6];
                        if (checkCell.Value == null || checkCell.Value is bool && !(bool)checkCell.Value)
                        {
                            if (row.Tag != null && row.Tag is RowInfo)
                            {
                                if (!((RowInfo)row.Tag).DisableRowSelection)
                                {
                                    checkCell.Value = true;
                                }
                            }
                            else
                            {
                                checkCell.Value = true;
                            }
                        }
                    }
                    synchDataGridViewRows(CurrentDataGridView);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unticks the selected rows of the current grid, NoAccess rows included, and turns null
        /// values into false.
        /// </summary>
        private void UnSelectMarked()
        {
            try
            {
                if (CurrentDataGridView != null)
                {
                    foreach (DataGridViewRow row in CurrentDataGridView.SelectedRows)
                    {
                        DataGridViewCheckBoxCell checkCell =
                            (DataGridViewCheckBoxCell)row.Cells[6];
                        if (checkCell.Value == null || checkCell.Value is bool && (bool)checkCell.Value)
                        {
                            checkCell.Value = false;
                        }
                    }
                    synchDataGridViewRows(CurrentDataGridView);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unticks every row of the current grid; null values become false as well.
        /// </summary>
        void UnSelectAll()
        {
            try
            {
                if (CurrentDataGridView != null)
                {
                    foreach (DataGridViewRow row in CurrentDataGridView.Rows)
                    {
                        DataGridViewCheckBoxCell checkCell =
                            (DataGridViewCheckBoxCell)row.Cells[6];
                        if (checkCell.Value == null || checkCell.Value is bool && (bool)checkCell.Value)
                        {
                            checkCell.Value = false;
                        }
                    }
                    synchDataGridViewRows(CurrentDataGridView);
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Copies all of dataGridView1 to the clipboard, whichever grid is current. Each header is
        /// followed by a comma and a tab. Every cell is wrapped in single quotes (null gives '')
        /// and followed by the same separator, and every line ends in CR LF, so a row 1, 0x01AB
        /// starts '1',TAB'0x01AB',TAB.
        /// </summary>
        private void clipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                sb.Append(column.HeaderCell.Value.ToString());
                sb.Append(',');
                sb.Append("\t");
            }
            sb.Append('\r');
            sb.Append('\n');

            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                foreach (DataGridViewCell cell in dr.Cells)
                {
                    sb.Append("'");
                    if (cell.Value != null)
                    {
                        sb.Append(cell.Value.ToString());
                    }
                    sb.Append("'");
                    sb.Append(',');
                    sb.Append("\t");
                }
                sb.Append('\r');
                sb.Append('\n');
            }

            // SetText can fail while another process holds the clipboard; a localized message is
            // shown instead.
            try
            {
                Clipboard.SetText(sb.ToString());
            }
            catch
            {
                switch (UC_Template2_MeterSelection.CurrentLanguageID)
                {
                    case "DE":
                        MessageBox.Show("Die Zwischenablage konnte nicht gelöscht werden. Dies tritt i. d. R. auf, wenn die Zwischenablage von einem anderen Prozess verwendet wird.", "Clipboard", MessageBoxButtons.OK);
                        break;
                    case "EN":
                    default:
                        MessageBox.Show("Clipboard can not be deleted. This usually occurs when the Clipboard is being used by another process.", "Clipboard", MessageBoxButtons.OK);
                        break;

                }

            }
        }

        /// <summary>
        /// Builds the same text as the clipboard export, but from CurrentDataGridView, and opens
        /// the save dialog. The text reaches saveDialog_FileOk through saveDialog.Tag. With no
        /// current grid the exception is swallowed and no dialog opens.
        /// </summary>
        private void cSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                foreach (DataGridViewColumn column in CurrentDataGridView.Columns)
                {
                    sb.Append(column.HeaderCell.Value.ToString());
                    sb.Append(',');
                    sb.Append("\t");
                }
                sb.Append('\r');
                sb.Append('\n');

                foreach (DataGridViewRow dr in CurrentDataGridView.Rows)
                {
                    foreach (DataGridViewCell cell in dr.Cells)
                    {
                        sb.Append("'");
                        if (cell.Value != null)
                        {
                            sb.Append(cell.Value.ToString());
                        }
                        sb.Append("'");
                        sb.Append(',');
                        sb.Append("\t");
                    }
                    sb.Append('\r');
                    sb.Append('\n');
                }

                // The filter offers .csv first and all files second.
                saveDialog.Filter = "*.csv|*.csv|*.*|*.*";
                saveDialog.Tag = sb;
                saveDialog.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs when the user confirms a file name. FileMode.Create replaces any existing file, and
        /// the text is turned into bytes by Converter.StringToByteArray.
        /// </summary>
        void saveDialog_FileOk(object sender, CancelEventArgs e)
        {
            FileStream fs_csv = new FileStream(saveDialog.FileName, FileMode.Create);
            byte[] bytes = Converter.StringToByteArray(saveDialog.Tag.ToString());
            fs_csv.Write(bytes, 0, bytes.Length);
            fs_csv.Close();
        }

        /// <summary>
        /// Copies the single cell last clicked (SelectedRow, SelectedColumn) in the current grid.
        /// Empty text is not copied, and a null value ends in the outer catch.
        /// </summary>
        private void wertClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string text = CurrentDataGridView.Rows[SelectedRow].Cells[SelectedColumn].Value.ToString();
                if (text != null && text != "")
                {
                    try
                    {
                        Clipboard.SetText(text);
                    }
                    catch
                    {
                        switch (UC_Template2_MeterSelection.CurrentLanguageID)
                        {
                            case "DE":
                                MessageBox.Show("Die Zwischenablage konnte nicht gelöscht werden. Dies tritt i. d. R. auf, wenn die Zwischenablage von einem anderen Prozess verwendet wird.", "Clipboard", MessageBoxButtons.OK);
                                break;
                            case "EN":
                            default:
                                MessageBox.Show("Clipboard can not be deleted. This usually occurs when the Clipboard is being used by another process.", "Clipboard", MessageBoxButtons.OK);
                                break;

                        }
            
                    }
                }
            }
            catch
            {
            }
        }

        private void unfertigeGeräteAuswählenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // From the context menu, deactivated meters are ticked as well.
            SelectUnfinished(false);
        }

        private void markierteGeräteAuswählenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectMarked();
        }

        private void markierteGeräteAbwählenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnSelectMarked();
        }

        private void geräteAbwählenAlleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnSelectAll();
        }

        /// <summary>
        /// Enables or disables dataGridView1 only; dataGridView2 is not touched.
        /// </summary>
        public void InputEnable(bool enable)
        {
            this.dataGridView1.Enabled = enable;
            this.WriteButtonEnableVisible(true, enable);
        }

        /** UC_CreateDevices::onTimeoutOccored
         * @brief     Wird aufgerufen wenn ein Timeout zwischen einer Anfrage und einer Response ueberschritten wird.
         * @param     Baker  Datencontainer
         */
        public override void onTimeoutOccored(Object barker)
        {
            // Re-enables input and sets Error, which lets refresh start a new read.
            InputEnable(true);
            Status = UCtrlPage.eState.Error;
        }

        #region Export / Import

        /** UC_CreateDevices::ExportXml
         * @param     TextWriter Handle
         */
        public void ExportXml(TextWriter tw)
        {
        }

        /** UC_CreateDevices::SaveData
         * @param     TextWriter Handle, bekommt den Export (Textstring) zugewiesen
         */
        public override void SaveData(TextWriter tw)
        { }

        /** UC_CreateDevices::LoadData
         * @param     Xml Handle, der Importstring
         */
        public override void LoadData(String xml)
        {
            // Import only marks the page as imported; the XML content is not read.
            IsImported = true;
        }

        #endregion

        private void label1_TextChanged(object sender, EventArgs e)
        {
            setPosHorizontalCenter(this, label1);
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Passes grid key presses to the base page's key forwarding.
            onForwardingKeyEvents(sender, e);
        }

        /// <summary>
        /// Collects the ticked rows of dataGridView1 into a new SelectedDevices keyed by ServerId.
        /// Ticks made in dataGridView2 count because they are mirrored to dataGridView1. With
        /// nothing ticked a localized message asks for at least one meter; otherwise OnStartButton
        /// is raised.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                SelectedDevices = new DeviceList();
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    DataGridViewCheckBoxCell checkCell = (DataGridViewCheckBoxCell)row.Cells[6];
                    // Only a true bool counts; null or false rows are left out.
                    if (checkCell.Value != null && checkCell.Value is bool && (bool)checkCell.Value)
                    {
                        if (row.Tag != null && row.Tag is RowInfo)
                        {
                            RowInfo rowInfo = (RowInfo)row.Tag;
                            if (rowInfo.DeviceRef != null)
                            {
                                SelectedDevices.Add(rowInfo.DeviceRef.ServerId, rowInfo.DeviceRef);
                            }
                        }
                    }
                }
                if (SelectedDevices.Count == 0)
                {
                    switch (UC_Template2_MeterSelection.CurrentLanguageID)
                    {
                        case "DE":
                            MessageBox.Show("Bitte wählen Sie mind. einen Zähler aus um fortzufahren.",
                                            "Keinen Zähler ausgewählt!",
                                            MessageBoxButtons.OK);
                            break;
                        case "EN":
                        default:
                            MessageBox.Show("Please select at least one meter to continue.",
                                            "No meter is selected!",
                                            MessageBoxButtons.OK);
                            break;
                    }
                }
                else
                {
                    if (OnStartButton != null)
                        OnStartButton(this);
                }
            }
            catch
            {
            }
        }

        private void pictureBox_Search_MouseDown(object sender, MouseEventArgs e)
        {
            // Shows the pressed look of the search icon; MouseUp, MouseEnter and MouseLeave below
            // set the matching looks.
            CommonResources.ctrlComponent_Highlight_Down(pictureBox_Search);
        }

        private void pictureBox_Search_MouseUp(object sender, MouseEventArgs e)
        {
            CommonResources.ctrlComponent_Highlight_Up(pictureBox_Search);
        }


        private void pictureBox_Search_MouseEnter(object sender, System.EventArgs e)
        {
            CommonResources.ctrlComponent_Highlight_Enter(pictureBox_Search);
        }


        private void pictureBox_Search_MouseLeave(object sender, System.EventArgs e)
        {
            CommonResources.ctrlComponent_Highlight_Leave(pictureBox_Search);
        }


        private void pictureBox_Search_Click(object sender, System.EventArgs e)
        {

            // Switches between the two panels. A grid's Visible is false while its panel is
            // hidden, so these checks tell which panel is shown.
            if (dataGridView1.Visible && !dataGridView2.Visible)
            {
                showFilterSearch();
            }
            else
                if (!dataGridView1.Visible && dataGridView2.Visible)
                {
                    showSelection();
                }
        }

        /// <summary>
        /// For each selected row that has a partner, copies the column 6 value to the partner;
        /// unselected rows are not touched.
        /// </summary>
        private void synchDataGridViewRows(DataGridView dgv)
        {
            try
            {
                if (dgv != null)
                {
                    foreach (DataGridViewRow row in dgv.SelectedRows)
                    {
                        if (row.Tag != null && row.Tag is RowInfo)
                        {
                            DataGridViewRow otherRow = ((RowInfo)row.Tag).OtherRowRef;
                            if (otherRow != null)
                            {
                                otherRow.Cells[6].Value = row.Cells[6].Value;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks only column 1, the server id, of a dataGridView1 row against input, which
        /// filterSearch has already upper-cased. Contains mode matches anywhere in the text and
        /// exact mode needs the whole text. On a hit a linked clone goes into dataGridView2 and
        /// FilterHits grows by one; errors in a cell are ignored.
        /// </summary>
        private void markRowHit(DataGridViewRow dgRow, string input, bool searchMethodContains)
        {
            foreach (DataGridViewCell cell in dgRow.Cells)
            {
                try
                {
                    if (cell.ColumnIndex == 1)
                    {
                        if (searchMethodContains)
                        {
                            if (cell.Value != null && cell.Value.ToString().ToUpper().Contains(input))
                            {
                                ++FilterHits;
                                DataGridViewRow row = CloneWithValues(dgRow);
                                dataGridView2.Rows.Add(row);
                                // Stops after the first hit, so each row is cloned at most once.
                                break;
                            }
                        }
                        else
                        {
                            if (cell.Value != null && cell.Value.ToString().ToUpper().Equals(input))
                            {
                                ++FilterHits;
                                DataGridViewRow row = CloneWithValues(dgRow);
                                dataGridView2.Rows.Add(row);
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// DataGridViewRow.Clone copies the cell settings but not their values, so values are
        /// copied one by one. A new RowInfo links the clone back to its source, and the source's
        /// OtherRowRef is pointed at the clone, so column 6 is mirrored in both directions.
        /// </summary>
        private DataGridViewRow CloneWithValues(DataGridViewRow row)
        {
            DataGridViewRow clonedRow = (DataGridViewRow)row.Clone();
            int index = 0;
            for (index = 0; index < row.Cells.Count; index++)
            {
                clonedRow.Cells[index].Value = row.Cells[index].Value;
            }

            RowInfo rowInfo = new RowInfo();
            rowInfo.DeviceRef = ((RowInfo)row.Tag).DeviceRef;
            rowInfo.OriginalServerId = ((RowInfo)row.Tag).OriginalServerId;
            rowInfo.OtherRowRef = row;

            rowInfo.DisableRowSelection = ((RowInfo)row.Tag).DisableRowSelection;

            clonedRow.Tag = rowInfo;

            if (row.Tag != null && row.Tag is RowInfo)
            {
                ((RowInfo)row.Tag).OtherRowRef = clonedRow;
            }

            return clonedRow;
        }

        private void textBox_FilterSearch_TextChanged(object sender, System.EventArgs e)
        {
            filterSearch();
        }

        /// <summary>
        /// Rebuilds dataGridView2 from dataGridView1. Text wrapped in double quotes gives an exact
        /// match with the quotes removed, anything else a contains match, both ignoring case: 0x01
        /// lists every id containing 0X01, while "0x01" lists only an id equal to 0X01. Empty text
        /// leaves the filter grid empty with 0 hits.
        /// </summary>
        private void filterSearch()
        {
            bool containsMethod = true;

            FilterHits = 0;
            try
            {
                dataGridView2.Rows.Clear();

                string input = textBox_FilterSearch.Text.ToUpper();

                if (input.Length > 0)
                {
                    // Needs at least two characters, so a lone double quote is searched literally;
                    // two quotes alone search for an empty id.
                    if (input.Length >= 2 && input[0] == '"' && input[input.Length - 1] == '"')
                    {
                        containsMethod = false;
                        input = input.Substring(1, input.Length - 2);
                    }
                    foreach (DataGridViewRow dgRow in dataGridView1.Rows)
                    {
                        markRowHit(dgRow, input, containsMethod);
                    }
                }

                textBox_FilterHits.Text = FilterHits.ToString();

                // The first background that is neither marker colour is saved in Tag, so
                // markSearchTextBox can restore it when the text is cleared.
                if (textBox_FilterSearch.Tag == null && textBox_FilterSearch.BackColor != Color_NoHits && textBox_FilterSearch.BackColor != Color_GotHits)
                {
                    textBox_FilterSearch.Tag = textBox_FilterSearch.BackColor;
                }

                markSearchTextBox();

                // No clone starts selected, so synchDataGridViewRows copies nothing from the
                // filter grid until the user selects rows.
                dataGridView2.ClearSelection();

                // Min 1 Control muss AutoSize = Fill Haben, damit er beim vergroessern des Programms
                // die Columns mit vergroessern wird.
                this.d2Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this.dataGridView2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                dataGridView2.Refresh();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Colours the filter box: Color_GotHits when there are hits, Color_NoHits for text without
        /// hits, and the saved original colour once the text is empty.
        /// </summary>
        private void markSearchTextBox()
        {
            try
            {
                string input = textBox_FilterSearch.Text.ToUpper();

                if (textBox_FilterSearch.Tag == null && textBox_FilterSearch.BackColor != Color_NoHits && textBox_FilterSearch.BackColor != Color_GotHits)
                {
                    textBox_FilterSearch.Tag = textBox_FilterSearch.BackColor;
                }

                if (FilterHits > 0)
                {
                    textBox_FilterSearch.BackColor = Color_GotHits;
                }
                else
                {
                    if (input.Length > 0)
                    {
                        textBox_FilterSearch.BackColor = Color_NoHits;
                    }
                    else
                    {
                        if (textBox_FilterSearch.Tag != null && textBox_FilterSearch.Tag is Color && textBox_FilterSearch.BackColor != (Color)textBox_FilterSearch.Tag)
                        {
                            textBox_FilterSearch.BackColor = (Color)textBox_FilterSearch.Tag;
                        }
                    }
                }
            }
            catch
            {
            }
        }


        private void buttonSelectSourceDir_Click(object sender, EventArgs e)
        {
            try
            {
                // A non-empty choice is stored in SourceFilePath and the registry and written to
                // textBoxSourceDir, whose TextChanged handler then loads the file status.
                string selectedPath = CommonResources.chooseFolder("TEMPLATE_SOURCE_DIR_PATH", "SOFTWARE\\RENVOVEL\\MUCset", CommonData.Languages.DirectoryType.UserSelection);

                if (selectedPath != null && selectedPath.Length > 0)
                {
                    SourceFilePath = selectedPath;
                    CommonResources.creatCURegKey("SOFTWARE\\RENVOVEL\\MUCset", "TEMPLATE_SOURCE_DIR_PATH", SourceFilePath);
                    textBoxSourceDir.Text = SourceFilePath;
                    // Moves the caret to the end so the last part of a long path is visible.
                    textBoxSourceDir.SelectionStart = textBoxSourceDir.TextLength;
                    textBoxSourceDir.ScrollToCaret();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Re-reads the import files and writes each Device's status, active mark and NoAccess lock
        /// into its row through GUIReference. NoAccess rows are unticked and locked, all others
        /// unlocked. The filter grid is then rebuilt so the clones show the new values. Returns
        /// true only when files were available and no exception occurred.
        /// </summary>
        public bool setDeviceStatusFromFile()
        {
            bool setDeviceDataFromFile = false;

            try
            {
                bool FilesAreAvailable = readDeviceStatusFromFile();

                if (FilesAreAvailable)
                {
                    bool keineLIG;
                    string sDeviceStatus;

                    foreach (Device tmpDevice in AllDevices.Values)
                    {
                        keineLIG = false;

                        if (tmpDevice.MeterType == Device.eMeterType.NoAccess)
                        {
                            sDeviceStatus = CommonTemplateProperties.ToStatusText(CurrentLanguageID, "NO ACCESS");
                            keineLIG = true;
                        }
                        else
                        {
                            sDeviceStatus = CommonTemplateProperties.ToStatusText(CurrentLanguageID, tmpDevice.Status);
                        }

                        string DeviceMeterType = CommonTemplateProperties.ToMeterTypeText(CurrentLanguageID, tmpDevice.MeterType);

                        if (tmpDevice.GUIReference != null && tmpDevice.GUIReference is DataGridViewRow)
                        {
                            DataGridViewRow guiDevice = (DataGridViewRow)tmpDevice.GUIReference;
                            guiDevice.Cells[3].Value = sDeviceStatus;
                            guiDevice.Cells[4].Value = (tmpDevice.active) ? "X" : "";

                            if (keineLIG)
                            {
                                guiDevice.Cells[6].Value = false;
                                guiDevice.Cells[6].ReadOnly = true;
                            }
                            else
                            {
                                guiDevice.Cells[6].ReadOnly = false;
                            }

                            if (guiDevice.Tag != null && guiDevice.Tag is RowInfo)
                            {
                                ((RowInfo)guiDevice.Tag).DisableRowSelection = keineLIG;
                            }
                        }
                    }

                    filterSearch();
                    setDeviceDataFromFile = true;
                }
            }
            catch
            {
            }
            return setDeviceDataFromFile;
        }

        /// <summary>
        /// Runs on every text change, so each keystroke saves the path to the registry. An existing
        /// folder restores the saved colour and loads file status, enabling button1 only on
        /// success. Empty text restores the colour and disables button1; any other text gets
        /// ErrorColor and disables button1. Both colour changes happen only when the box's Tag
        /// holds a Color.
        /// </summary>
        private void textBoxSourceDir_TextChanged(object sender, EventArgs e)
        {
            try
            {
                SourceFilePath = ((TextBox)sender).Text;
                CommonResources.creatCURegKey("SOFTWARE\\RENVOVEL\\MUCset", "TEMPLATE_SOURCE_DIR_PATH", SourceFilePath);

                DirectoryInfo dirInfo = null;
                if (Directory.Exists(SourceFilePath))
                {
                    dirInfo = new DirectoryInfo(SourceFilePath);
                }

                if (dirInfo != null && dirInfo.Exists || SourceFilePath.Length == 0)
                {
                    if (((TextBox)sender).Tag is Color && (Color)((TextBox)sender).Tag != ((TextBox)sender).BackColor)
                    {
                        ((TextBox)sender).BackColor = (Color)((TextBox)sender).Tag;
                    }

                    if (dirInfo != null && dirInfo.Exists)
                    {
                        bool setDeviceDataFromFile = setDeviceStatusFromFile();

                        if (setDeviceDataFromFile) { button1.Enabled = true; } else { button1.Enabled = false; }
                    }
                    else
                    {
                        button1.Enabled = false;
                    }
                }
                else
                {
                    if (((TextBox)sender).Tag is Color && ((TextBox)sender).BackColor != ErrorColor)
                    {
                        ((TextBox)sender).BackColor = ErrorColor;
                    }
                    button1.Enabled = false;
                }
            }
            catch
            {

            }
        }

        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Right click remembers the cell, selects the row, makes dataGridView1 current and
            // opens the context menu at the cursor. Left click remembers the cell and toggles: a
            // left click on the row clicked just before clears its selection.
            if (e.Button == MouseButtons.Right)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    // gez. generiertes gesonderte Verarbeitung 
                    SelectedRow = e.RowIndex;
                    SelectedColumn = e.ColumnIndex;
                    dataGridView1.Rows[e.RowIndex].Selected = true;
                    CurrentDataGridView = dataGridView1;
                    contextMenuStrip1.Show(System.Windows.Forms.Cursor.Position);
                }
            }
            else
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                    {
                        // gez. generiertes gesonderte Verarbeitung 
                        SelectedRow = e.RowIndex;
                        SelectedColumn = e.ColumnIndex;

                        if (lastSelectedDV1Row == dataGridView1.Rows[e.RowIndex])
                        {
                            dataGridView1.Rows[e.RowIndex].Selected = false;
                            lastSelectedDV1Row = null;
                        }
                        else
                        {
                            lastSelectedDV1Row = dataGridView1.Rows[e.RowIndex];
                        }
                    }
                }
            }
        }

        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox edit stays pending until the cell is left; committing on the dirty
            // notification raises CellValueChanged at once, so the partner row mirrors every
            // click.
            if (((DataGridView)sender).IsCurrentCellDirty)
            {
                ((DataGridView)sender).CommitEdit(DataGridViewDataErrorContexts.Commit);
                ((DataGridView)sender).EndEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                DataGridViewRow row = dataGridView1.Rows[e.RowIndex];
                DataGridViewCell cell = row.Cells[e.ColumnIndex];
                switch (cell.OwningColumn.Index)
                {
                    // A changed column 6 value is copied to the partner row in dataGridView2.
                    case 6:
                        if (row.Tag != null && row.Tag is RowInfo)
                        {
                            DataGridViewRow otherRow = ((RowInfo)row.Tag).OtherRowRef;
                            if (otherRow != null)
                            {
                                otherRow.Cells[6].Value = cell.Value;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void dataGridView2_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (((DataGridView)sender).IsCurrentCellDirty)
            {
                ((DataGridView)sender).CommitEdit(DataGridViewDataErrorContexts.Commit);
                ((DataGridView)sender).EndEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dataGridView2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                DataGridViewRow row = dataGridView2.Rows[e.RowIndex];
                DataGridViewCell cell = row.Cells[e.ColumnIndex];
                switch (cell.OwningColumn.Index)
                {
                    // A changed column 6 value is copied back to the source row in dataGridView1,
                    // which is how ticks made in the filter view reach button1_Click.
                    case 6:
                        if (row.Tag != null && row.Tag is RowInfo)
                        {
                            DataGridViewRow otherRow = ((RowInfo)row.Tag).OtherRowRef;
                            if (otherRow != null)
                            {
                                otherRow.Cells[6].Value = cell.Value;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void dataGridView2_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Works like dataGridView1_CellMouseClick, but for the filter grid and its own
            // last-clicked row.
            if (e.Button == MouseButtons.Right)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    // gez. generiertes gesonderte Verarbeitung 
                    SelectedRow = e.RowIndex;
                    SelectedColumn = e.ColumnIndex;
                    dataGridView2.Rows[e.RowIndex].Selected = true;
                    CurrentDataGridView = dataGridView2;
                    contextMenuStrip1.Show(System.Windows.Forms.Cursor.Position);
                }
            }
            else
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                    {
                        // gez. generiertes gesonderte Verarbeitung 
                        SelectedRow = e.RowIndex;
                        SelectedColumn = e.ColumnIndex;

                        if (lastSelectedDV2Row == dataGridView2.Rows[e.RowIndex])
                        {
                            dataGridView2.Rows[e.RowIndex].Selected = false;
                            lastSelectedDV2Row = null;
                        }
                        else
                        {
                            lastSelectedDV2Row = dataGridView2.Rows[e.RowIndex];
                        }
                    }
                }
            }
        }

        // only for WMBus !!!
        private void wMBusServerIDDrehen(DataGridView dataGridView)
        {
            // Changes only ids that have 20 characters after blanks are removed and start with
            // 0x01. The middle 8 characters are reversed in byte pairs when
            // CommonResources.isANumber accepts them, so 0x01AABB12345678CCDD becomes
            // 0x01AABB78563412CCDD. The reversal is its own inverse: 12345678 gives 78563412, and
            // reversing that gives 12345678 again.
            if (dataGridView != null && dataGridView.Rows != null)
            {
                foreach (DataGridViewRow row in dataGridView.Rows)
                {
                    try
                    {
                        string blank = " ";
                        string big = row.Cells[1].Value.ToString().Replace(blank, "");
                        // Substring(0, 4) runs before the length check, so ids shorter than 4
                        // characters throw and the row is skipped by the catch.
                        if (big.Substring(0, 4) == "0x01" && big.Length == 20)
                        {
                            string big_1 = big.Substring(0, 8);
                            string big_2 = big.Substring(8, 8);
                            string big_3 = big.Substring(16, 4);

                            if (CommonData.CommonResources.isANumber(big_2))
                            {
                                // newServerId drehen
                                string big_2_rev = big_2.Substring(6, 2) + big_2.Substring(4, 2) + big_2.Substring(2, 2) + big_2.Substring(0, 2);

                                // With rotation on, the cell gets a mark value with the three
                                // groups separated by blanks. For the example the text is 0x01AABB
                                // 78563412 CCDD, with CtrlText 9-8-HighlightText and CtrlMark
                                // 9-8-LightSkyBlue, where 9 is the first group plus one blank and
                                // 8 is the length of the reversed group.
                                if (serverIDRotated)
                                {
                                    DataGridViewColumnTextMarkCellValue myDgvCellValue = new DataGridViewColumnTextMarkCellValue();
                                    string newServerId = big_1 + blank + big_2_rev + blank + big_3;
                                    myDgvCellValue.Value = newServerId;
                                    myDgvCellValue.CtrlText = big_1.Length + blank.Length + "-" + big_2_rev.Length + "-" + "HighlightText";
                                    myDgvCellValue.CtrlMark = big_1.Length + blank.Length + "-" + big_2_rev.Length + "-" + "LightSkyBlue";

                                    row.Cells[1].Value = myDgvCellValue;
                                }
                                else
                                {
                                    // With rotation off, the plain string without blanks is
                                    // stored.
                                    string newServerId = big_1 + big_2_rev + big_3;
                                    row.Cells[1].Value = newServerId;
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }


        private void checkBoxRotateWMBUSSeverId_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is flipped on each change rather than copied from Checked. dataGridView1 is
            // rotated and dataGridView2 rebuilt from it, so the filter shows the rotated ids too.
            this.serverIDRotated = !this.serverIDRotated;
            wMBusServerIDDrehen(dataGridView1);
            filterSearch();
        }

        private void dataGridView1_VisibleChanged(object sender, EventArgs e)
        {
            // With the filter view closed, the search icon stops and returns to its first frame;
            // the grid is passed to DataGridView_ScrollBarForceEnable on every visibility change.
            if (((DataGridView)sender).Visible)
            {
                pictureBox_Search.StopAnimate();
                pictureBox_Search.SetActiveImageFrame(0);
            }

            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }

        private void dataGridView2_VisibleChanged(object sender, EventArgs e)
        {
            // With the filter view open, the search icon animates.
            if (((DataGridView)sender).Visible)
            {
                pictureBox_Search.Animate();
            }

            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }
    }
}
