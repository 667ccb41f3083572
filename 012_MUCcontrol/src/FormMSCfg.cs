/*
 * Hosts the main configuration window, which wires a message controller and a device controller
 * together and keeps the UI in step with them. The constructor reads configuration, can end the
 * process if another instance runs, gets the license level, builds the controls and trees,
 * subscribes to static events and then calls init(). init() creates the connection window,
 * registers and starts the controller and sets up timers, and the Load handler then adds grid
 * columns and plugin menu nodes. Commands arriving from the ARC side are marshalled onto the UI
 * thread and dispatched to the connection window or the active tree. Replies go back through a
 * static event. Shared state includes CommonResources.Device_Connected and the single connection
 * window instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using MUC_Cfg_ResponseParser;
using CommonData;
using System.Timers;
using System.Threading;
using MUCcontrol.Remoting;
using MsgNodeHandler = MUCcontrol.Remoting.MsgNodeHandler;

using MUCcontrol_DeviceHandler;
using MUCCfgController;


using MUCcontrol.Wizards;

using System.Runtime.InteropServices;
using dntlic;

namespace MUCcontrol
{
    public partial class FormMSCfg : Form
    {
        #region LicenseLevel
        /// <summary>
        /// Set once during construction by getLicence from ToolLicense.CheckLicense, before
        /// InitializeComponent runs.
        /// </summary>
        public dntlic.Licence.Level LicenseLevel;
        #endregion

        private const string PLACEHOLDER = "- - - - - - - -";
        private const string PLACEHOLDER_PASSWORD = "XXXXXXXXXXXXXXX";

        /// <summary>
        /// Interval values are milliseconds, as System.Timers.Timer.Interval expects; the grid
        /// refresh timer is started with 1000 ms in init().
        /// </summary>
        private const int DataGridViewTimerInterval = 1000;
        /// <summary>
        /// The connect icon stays on the connected image for 2000 ms and on the disconnected image
        /// for 500 ms, so one blink cycle lasts 2.5 s.
        /// </summary>
        private const int ConnectIconBlinkingOnTimerInterval = 2000;
        private const int ConnectIconBlinkingOffTimerInterval = 500;

        /// <summary>
        /// The send and receive icons stay active until 1500 ms pass without a further send or
        /// receive notification.
        /// </summary>
        private const int TransferDataIconBlinkingTimerInterval = 1500;

        private GlobalInit Initializer = new GlobalInit();

        private string Address = "MUCCtrl";

        //MUC Verbindung
        private Connection Verbindung;

        public ItemList ListOfFunctions = new ItemList();

        private SaveFileDialog saveDialog = new SaveFileDialog();
        private OpenFileDialog openDialog = new OpenFileDialog();

        private Color PANEL_BORDER_COLOR = Color.SteelBlue;

        /// <summary>
        /// Backing field defaults to IPT; writes made before init() creates MUCCtrl are kept here
        /// only, because the setter forwards just when MUCCtrl exists.
        /// </summary>
        private eConnectionSource _ConnectionType = eConnectionSource.IPT;
        private eConnectionSource ConnectionType
        {
            get { return _ConnectionType; }
            set
            {
                _ConnectionType = value;
                if (MUCCtrl != null) MUCCtrl.ConnectionType = _ConnectionType;
            }
        }

        /// <summary>
        /// Static copy of CommonResources.CurrentLanguageID taken in the constructor and applied
        /// with SwitchGlobalLanguage at the end of the Load handler.
        /// </summary>
        public static string CurrentLanguageID;

        public MsgController MsgCtrl;
        private MUCCfgController.Controller MUCCtrl;
        /// <summary>
        /// Same dictionary object that MUCCtrl exposes, taken after MUCCtrl.Start() in init().
        /// </summary>
        private Dictionary<string, MUCcontrol_DeviceHandler.DeviceJob> deviceJobs;

        //Dictionary mit <Mucnummer,(MUCTYP,Funktion,Variante)>
        public Dictionary<string, DeviceInformation> MUC_List = new Dictionary<string, DeviceInformation>();

        private MUC_Device MUC = new MUC_Device();
        public List<Control> topLevelControls;

        private Dictionary<string, LanguageCollection> LanguageCollectionList;

        #region Timer fuer DataGridView und Connect-Icon
        private System.Timers.Timer dataGridViewTimer;
        private System.Timers.Timer connectIconBlinkingTimer;
        #endregion

        private System.Timers.Timer transferSendTimer;
        private System.Timers.Timer transferReceiveTimer;

        private Wizard ConnectWizard = new ConnectWizard();

        private UserControlTreeView_Basic treeView_Basic;
        private UserControlTreeView_DC treeView_DC;
        private UserControlTreeView_DC_DSL treeView_DC_DSL;
        private UCtrlTreeView treeView_DSL;
        private UCtrlTreeView treeView_GPRS;
        private UCtrlTreeView treeView_GPRS_DSL;
        private UCtrlTreeView treeView_PLC;

        private PluginHandler pluginHandler;

        private UCtrlPage CurrentUCtrlPage;
        private Wizard CurrentWizard;
        private Wizard CurrentJobReferedWizard;
        private Wizard CurrentScreeningWizard;
        private UCtrlTreeView CurrentActiveTree;
        private UCtrlTreeView PreviousActiveTree;
        private UCtrlTreeView StandardTree;

        private DataGridViewProgressColumn dgvProgressCol;
        private DataGridViewTimeColumn dgvTimeoutCol;

        private object lockObj_treeviewMode = new object();

        private int gridCount;
        private int secondsCounter;
        private DebugWindow debugWindow;
        private ARCWindow arcWindow;
        private eMainPanelState MainPanelState;
        private string enteredKeys = "";

        #region Controls
        private System.ComponentModel.IContainer components;
        private ImageList imageList1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem5;
        private Button buttonGoBack;
        private Button buttonGoNext;
        private Panel panelTreeView;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem dateiToolStripMenuItem;
        private ToolStripMenuItem mUCTYPToolStripMenuItem;
        private ToolStripMenuItem dCGPRSToolStripMenuItem;
        private ToolStripMenuItem dCDSLToolStripMenuItem;
        private ToolStripMenuItem gPRSToolStripMenuItem;
        private ToolStripMenuItem lANDSLToolStripMenuItem;
        private ToolStripMenuItem pLCToolStripMenuItem;
        private ToolStripMenuItem gPRSBJEToolStripMenuItem;
        private ToolStripMenuItem pLCBJEToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem schliessenToolStripMenuItem;
        private ToolStripMenuItem infoToolStripMenuItem;
        private ToolStripMenuItem modeToolStripMenuItem;
        private ToolStripMenuItem basicToolStripMenuItem;
        private ToolStripMenuItem standardToolStripMenuItem;
        private ToolStripMenuItem verbindungToolStripMenuItem;
        private ToolStripMenuItem einstellungenToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private Button buttonGoCurrent;
        private Panel panelInfo;
        private Panel panelProcessMonitor;
        private Panel panelAdjusting;
        private Panel panelCtrlItems;
        private Panel panelStatus;
        private Button buttonChangeLangid;
        private Button button1;
        private ToolStripMenuItem toolStripMenuItem12;
        private Panel panelConnectSymbol;
        private PictureBox pictureBoxConnected;
        private PictureBox pictureBoxDisconnected;
        private Label labelStatus;
        private Label labelPassword;
        private Label labelUsername;
        private Label labelServerId;
        private Button buttonGoCurrentW;
        private RadioButton radioButtonDev;
        private RadioButton radioButtonCache;
        private Panel panelInfotake;
        private DataGridView dataGridViewJobs;
        private PictureBox pictureBoxRefreshDisabled;
        private PictureBox pictureBoxRefreshEnabled;
        private Panel panelRefreshSymbol;
        private ContextMenuStrip contextMenuStripDJ;
        private ToolStripMenuItem toolStripMenuItemCancel;
        private ToolStripMenuItem toolStripMenuItemRefresh;
        private Panel panelCancelSymbol;
        private PictureBox pictureBoxCancelEnabled;
        private PictureBox pictureBoxCancelDisabled;
        private Label labelStatusWindowStatus;
        private Label labelStatusWindowPwd;
        private Label labelStatusWindowUser;
        private Label labelStatusWindowSID;
        private Label labelStatusWindowX1;
        private Label labelStatusWindowX4;
        private Label labelStatusWindowX3;
        private Label labelStatusWindowX2;
        private ToolStripMenuItem toolStripMenuItemCancelAll;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private Button buttonSnifferMsgs;
        private ToolStripMenuItem gPRSDSLToolStripMenuItem;
        private ToolStripMenuItem checkUpdatetoolStripMenuItem;
        private Button buttonARC;
        private Label labelSpecial;
        private Button buttonTest;
        private PictureBox pictureBox_receive;
        private PictureBox pictureBox_send;
        private ToolStripMenuItem toolStripMenuItemCancelOther;
        private ToolTip toolTipInfo;
        private PictureBox pictureBoxMUC;
        #endregion

        /// <summary>
        /// Win32 call that returns the handle of the window under the given screen point.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "WindowFromPoint")]
        private static extern IntPtr WindowFromPoint(POINT Point);

        #region ARC
        /// <summary>
        /// Called as the last step of the constructor, so SingleInstanceReference refers to a fully
        /// initialised form.
        /// </summary>
        public void initARC()
        {
            SingleInstanceReference = this;
        }

        public delegate void OnSendAsyncMsgToARCCtrlDelegate(MsgNodeHandler.ARCMsg msg);
        /// <summary>
        /// Static event, so any subscriber receives messages from whichever form raises it; with no
        /// subscriber a message is dropped.
        /// </summary>
        public static event OnSendAsyncMsgToARCCtrlDelegate OnSendAsyncMsgToARCCtrl = null;

        /// <summary>
        /// Raises OnSendAsyncMsgToARCCtrl only when a handler is attached; nothing is queued
        /// otherwise.
        /// </summary>
        public void SendARCMsgToARCCtrl(MsgNodeHandler.ARCMsg msg)
        {
            if (OnSendAsyncMsgToARCCtrl != null) OnSendAsyncMsgToARCCtrl(msg);
        }

        /// <summary>
        /// Packs context and msg into one object and runs the dispatcher through a synchronous
        /// Invoke, so the caller's thread waits until the UI thread has handled the command; any
        /// exception, including an Invoke before the window handle exists, is swallowed.
        /// </summary>
        public void ARCCtrlToGUI(ARCCtrlStateContext context, MsgNodeHandler.ARCMsg msg)
        {
            try
            {
                OnARCCtrlToGUI_ResponseObj res = new OnARCCtrlToGUI_ResponseObj();
                res.context = context;
                res.msg = msg;
                OnARCCtrlToGUI_InvokeRequired del = new OnARCCtrlToGUI_InvokeRequired(OnARCCtrlToGUI_MsgDispatcher);
                this.Invoke(del, res);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread and switches on msg.CommandID; commands not listed fall through
        /// without effect, and any exception ends handling silently, so no reply is sent for a
        /// failed ShowWizard.
        /// </summary>
        private void OnARCCtrlToGUI_MsgDispatcher(object obj)
        {
            OnARCCtrlToGUI_ResponseObj res = (OnARCCtrlToGUI_ResponseObj)obj;

            MsgNodeHandler.ARCMsg msg = res.msg;
            try
            {
                switch (msg.CommandID)
                {
                    case MsgNodeHandler.eARCCommandID.OWCmd_ConnectToLAN:
                        // LAN connect proceeds only when no device is connected and the connection
                        // window exists; ARCShowConnectPanel decides whether the window is shown
                        // and raised or only repainted before the connect starts.
                        if (!CommonResources.Device_Connected && Verbindung != null)
                        {
                            if (FormMSCfg.ARCShowConnectPanel == true)
                            {
                                //Panel anzeigen
                                Verbindung.Show();
                                Verbindung.BringToFront();
                            }
                            else
                            {
                                Verbindung.Refresh();
                            }
                            Verbindung.SwitchToConnectionSource(eConnectionSource.LAN);
                            Verbindung.ClearInfoTextBox();
                            Verbindung.DoConnect();
                        }
                        break;
                    case MsgNodeHandler.eARCCommandID.OWCmd_ConnectToIPT:
                        // The connected and not connected branches run the same steps, so an IPT
                        // request starts the connect sequence in either state.
                        if (!CommonResources.Device_Connected)
                        {
                            if (Verbindung != null)
                            {
                                if (FormMSCfg.ARCShowConnectPanel == true)
                                {
                                    //Panel anzeigen
                                    Verbindung.Show();
                                    Verbindung.BringToFront();
                                }
                                else
                                {
                                    Verbindung.Refresh();
                                }
                                Verbindung.SwitchToConnectionSource(eConnectionSource.IPT);
                                Verbindung.ClearInfoTextBox();
                                Verbindung.DoConnect();
                            }
                        }
                        else
                        {
                            if (Verbindung != null)
                            {
                                if (FormMSCfg.ARCShowConnectPanel == true)
                                {
                                    //Panel anzeigen
                                    Verbindung.Show();
                                    Verbindung.BringToFront();
                                }
                                else
                                {
                                    Verbindung.Refresh();
                                }
                                Verbindung.SwitchToConnectionSource(eConnectionSource.IPT);
                                Verbindung.ClearInfoTextBox();
                                Verbindung.DoConnect();
                            }
                        }
                        break;
                    // The modem command connects through the connection window's modem source and
                    // does not check the current connection state.
                    case MsgNodeHandler.eARCCommandID.OWCmd_ConnectToMODEM:
                        if (Verbindung != null)
                        {
                            if (FormMSCfg.ARCShowConnectPanel == true)
                            {
                                //Panel anzeigen
                                Verbindung.Show();
                                Verbindung.BringToFront();
                            }
                            else
                            {
                                Verbindung.Refresh();
                            }
                            Verbindung.SwitchToConnectionSource(eConnectionSource.MODEM);
                            Verbindung.ClearInfoTextBox();
                            Verbindung.DoConnect();
                        }
                        break;
                    case MsgNodeHandler.eARCCommandID.OWCmd_Disconnect:
                        // disconnect() runs in both states; only when no device was connected is
                        // OWCmd_NotConnected sent back, so the ARC side gets an answer even though
                        // nothing was open.
                        if (CommonResources.Device_Connected)
                        {
                            disconnect();
                        }
                        else
                        {
                            disconnect();
                            //send disconnected to ARC
                            MsgNodeHandler.ARCMsg txMsg = new MsgNodeHandler.ARCMsg(MsgNodeHandler.eARCCommandID.OWCmd_NotConnected);
                            SendARCMsgToARCCtrl(txMsg);
                        }
                        break;
                    case MsgNodeHandler.eARCCommandID.OWCmd_UndisplayConnectionWindow:
                        if (Verbindung != null)
                        {
                            Verbindung.Hide();
                        }
                        break;
                    case MsgNodeHandler.eARCCommandID.OWCmd_ShowWizard:
                        {
                            // sData carries the wizard name and bData whether selectListViewItem
                            // may show an error; the reply's bData is true exactly when a wizard
                            // was found, and obj carries that wizard or null.
                            bool val = false;
                            string strWizardName = msg.sData;
                            bool bShowErrorMessage = msg.bData;
                            Wizard show_wizard = null;

                            // With no active tree, or when the name is not found in it,
                            // show_wizard stays null and the reply reports false.
                            if (CurrentActiveTree != null)
                            {
                                if (CurrentActiveTree.selectListViewItem(strWizardName, bShowErrorMessage))
                                {
                                    show_wizard = CurrentActiveTree.SelectedWizard;
                                }
                            }

                            if (show_wizard != null)
                            {
                                val = true;
                            }
                            else
                            {
                                val = false;
                            }

                            MsgNodeHandler.ARCMsg resp = new MsgNodeHandler.ARCMsg(MsgNodeHandler.eARCCommandID.OWRsp_ShowWizard);
                            resp.bData = val;
                            resp.obj = show_wizard;
                            SendARCMsgToARCCtrl(resp);
                        }
                        break;
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// GetProcessesByName includes the current process, so a count above one means another
        /// process with the same name is running; one other instance gives length 2 and true.
        /// </summary>
        private bool isApplicationAlreadyRunning()
        {
            string processName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(processName);
            if (processes.Length > 1)
            {
                return true;
            }
            return false;
        }

        #region Constructor
        public FormMSCfg()
        {
            // Reading configuration comes first because the language copy and the single-instance
            // check below read values from CommonResources.
            CommonData.Configuration.readConfig();

            FormMSCfg.CurrentLanguageID = CommonData.CommonResources.CurrentLanguageID;
            CommonResources.MainForm = this;

            #region is single instance
            //Eine weitere Instanz starten falls dies erlaubt ist
            if (CommonData.CommonResources.IsSingleInstance_MUCcontrol)
            {
                // Kill ends this process at once; the return only leaves the constructor if Kill
                // returns.
                if (isApplicationAlreadyRunning() == true)
                {
                    MessageBox.Show(Languages.noticeProcessAlreadStarted(), "Info");
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                    return;
                }
            }
            #endregion
            #region LicenseLevel
            getLicence();
            #endregion

            // Registry subkey path is set before InitializeComponent and init(), so code they
            // reach sees it.
            CommonResources.SUBKEY_PATH = @"SOFTWARE\DNT\MUC_CONFIG";
            InitializeComponent();
            topLevelControls = new List<Control>();
            // Only the job grid context menu is registered in topLevelControls here.
            topLevelControls.Add(this.contextMenuStripDJ);
            // These handlers attach to static events, so the static delegates keep a reference to
            // this form.
            Languages.delONSetGlobalLanguage += new Languages.OnSetGlobalLanguageDelegate(delRefONSetGlobalLanguage);
            Languages.onSwitchGlobalLanguageDelegate += new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            Wizard.onWizardToGUIDelegate += new Wizard.OnWizardToGUIDelegate(OnWizardToGUI);
            UCtrlTreeView.onTreeListviewItemSelected += new UCtrlTreeView.OnTreeListviewItemSelectedDelegate(OnTreeListviewItemSelected);
            ItemList.onForwardingKeyEventsDelegate += new ItemList.OnForwardingKeyEventsDelegate(onForwardingKeyEvents);
            // CreateTrees must run before the next lines, which read treeView_DC; a null tree
            // would throw on setting Visible.
            CreateTrees();

            #region "Startmode for MUC-Tools"
            CurrentActiveTree = treeView_DC;

            CurrentActiveTree.Visible = true;

            // StandardTree remembers the tree selected at startup.
            StandardTree = CurrentActiveTree;
            #endregion
            treeView_DC.ExpandNodes();

            saveDialog.FileOk += new CancelEventHandler(saveDialog_FileOk);
            openDialog.FileOk += new CancelEventHandler(openDialog_FileOk);
            // init() relies on panels created by InitializeComponent, so it must follow it.
            init();

            initARC();


            // Scaling is switched to DPI-based after all controls are created.
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        /// <summary>
        /// Setup step called once from the constructor after InitializeComponent; it builds border
        /// frames, the connection window, the title texts, the controller, the timers and
        /// notification hooks, and trims the cache.
        /// </summary>
        private void init()
        {
            // Each of these panels gets a 1-pixel border frame through initPanel.
            initPanel(panelInfo);
            initPanel(panelProcessMonitor);
            initPanel(panelAdjusting);

            MaxMainPanel();

            Verbindung = new Connection();
            // The connection window gets this form through Init; the ARC dispatcher and disconnect
            // handling then use this instance.
            Verbindung.Init(this);

            LanguageCollectionList = new Dictionary<string, LanguageCollection>();

            // Window title text for German and English, built from the version name and version
            // number.
            addLanguageItem("DE", this, this.Name, CommonData.VersionInfo.Name + " " + CommonData.VersionInfo.Version, null);
            addLanguageItem("EN", this, this.Name, CommonData.VersionInfo.Name + " " + CommonData.VersionInfo.Version, null);

            MsgCtrl = new MsgController();
            // The controller is created with the message controller, its callback is hooked, and
            // only then is it registered and started, so no callback happens before OnCtrlToGUI is
            // attached.
            MUCCtrl = new MUCCfgController.Controller("MUCCtrl", MsgCtrl);

            MUCCtrl.delOnCtrlToDelegate += new MUCCfgController.Controller.OnCtrlToGUIDelegate(OnCtrlToGUI);

            MsgCtrl.RegisterMsgNode(MUCCtrl);
            MUCCtrl.Start();
            // Taken after Start so the reference is the controller's live job dictionary.
            deviceJobs = MUCCtrl.deviceJobs;

            #region Timer fuer DataGridView initialisieren
            dataGridViewTimer = new System.Timers.Timer();
            dataGridViewTimer.Elapsed += new ElapsedEventHandler(DataGridViewTimerHandler);
            // The grid refresh timer starts running right away with a 1000 ms period.
            this.enableDataGridViewTimer(DataGridViewTimerInterval);
            #endregion

            #region Blink-Timer fuer Connect-Icon
            // Created without interval or start; enableConnectIconBlinkingTimer sets both later.
            connectIconBlinkingTimer = new System.Timers.Timer();
            connectIconBlinkingTimer.Elapsed += new ElapsedEventHandler(ConnectIconBlinkingTimerHandler);
            #endregion

            #region Blink-Timer fuer TransferData-Icon
            // Both transfer timers share the 1500 ms interval; each handler disables its own
            // timer, so they act as one-shot timeouts.
            transferSendTimer = new System.Timers.Timer();
            transferSendTimer.Interval = TransferDataIconBlinkingTimerInterval;
            transferSendTimer.Elapsed += new ElapsedEventHandler(TransferSendTimerHandler);

            transferReceiveTimer = new System.Timers.Timer();
            transferReceiveTimer.Interval = TransferDataIconBlinkingTimerInterval;
            transferReceiveTimer.Elapsed += new ElapsedEventHandler(TransferReceiveTimerHandler);
            #endregion

            // Global disconnect, send and receive notifications from CommonInterface are routed to
            // this form.
            CommonInterface.OnDiconnect += new CommonInterface.DiconnectDelegate(disconnect);
            CommonInterface.OnDataSendNotify += new CommonInterface.DataSendNotifyDelegate(DataSendNotify);
            CommonInterface.OnDataReceiveNotify += new CommonInterface.DataReceiveNotifyDelegate(DataReceiveNotify);

            // Frame 1 is the idle image shown for both transfer icons until traffic is reported.
            setActiveImageFrame(pictureBox_send, 1);
            setActiveImageFrame(pictureBox_receive, 1);

            #region "cache cleanup"
            try
            {
                // When the cache folder's size, counted with the recursive flag, exceeds
                // 250000000, the whole folder, including subfolders, is deleted; errors here are
                // ignored so startup continues.
                if (Directory.Exists(CommonResources.TMP_SM_PATH) == true)
                {
                    //Ordner existiert
                    long folderSize = FileSystem.GetDirectorySize(CommonResources.TMP_SM_PATH, true);
                    if (folderSize > 250000000 /*250MB*/)
                    {
                        Directory.Delete(CommonResources.TMP_SM_PATH, true);
                    }
                }
            }
            catch
            {
            }
            #endregion
            // The message sniffer button appears only in debug builds flagged by
            // VersionInfo.DEBUG_MODE.
            if (VersionInfo.DEBUG_MODE)
            {
                buttonSnifferMsgs.Visible = true;

            }



        }
        #endregion

        /// <summary>
        /// Places a new panel with the original size and location behind the given panel, then
        /// shrinks the given panel by 2 and shifts it by 1; a 200x100 panel at (10,10) becomes
        /// 198x98 at (11,11), leaving a 1-pixel ring of the outer panel for the border.
        /// </summary>
        private void initPanel(Panel panel)
        {
            if (panel != null)
            {
                Panel p = new Panel();
                p.Size = new Size(panel.Size.Width, panel.Size.Height);
                p.Location = new Point(panel.Location.X, panel.Location.Y);
                // The Tag links the frame panel to its inner panel so panelOnPaint can find it; a
                // null panel argument creates nothing.
                p.Tag = panel;
                p.Paint += new PaintEventHandler(panelOnPaint);
                this.Controls.Add(p);

                panel.Size = new Size(panel.Size.Width - 2, panel.Size.Height - 2);
                panel.Location = new Point(panel.Location.X + 1, panel.Location.Y + 1);
                panel.BringToFront();
            }
        }

        /// <summary>
        /// Before drawing, resyncs the frame to the inner panel: an inner panel of 300x150 at
        /// (11,11) gives a frame of 302x152 at (10,10), so the border follows inner size changes.
        /// </summary>
        private void panelOnPaint(object sender, PaintEventArgs e)
        {
            Panel p = sender as Panel;
            Panel innerPanel = p.Tag as Panel;

            if (p.Size.Height - 2 != innerPanel.Size.Height || p.Size.Width - 2 != innerPanel.Size.Width)
            {
                p.Size = new Size(innerPanel.Size.Width + 2, innerPanel.Size.Height + 2);
                p.Location = new Point(innerPanel.Location.X - 1, innerPanel.Location.Y - 1);
            }

            paintPanelBordercolor(PANEL_BORDER_COLOR, sender, e);
        }

        #region LicenseLevel
        /// <summary>
        /// Stores the level from ToolLicense.CheckLicense in LicenseLevel, which later checks can
        /// read.
        /// </summary>
        private void getLicence()
        {
            ToolLicense licence = new ToolLicense();
            this.LicenseLevel = licence.CheckLicense();
        }
        #endregion

        /// <summary>
        /// Completes setup once the form loads: adds progress and timeout columns with their texts,
        /// fills the standard function list, loads plugins and adds their menu nodes to each
        /// existing tree, then applies the current language.
        /// </summary>
        private void FormMSCfg_Load(object sender, EventArgs e)
        {
            dgvProgressCol = new DataGridViewProgressColumn("dgvProgress");
            dgvTimeoutCol = new DataGridViewTimeColumn("dgvTimeout");

            dgvProgressCol.Width = 80;
            dgvTimeoutCol.Width = 80;

            addLanguageItem("DE", dgvProgressCol, dgvProgressCol.Name, "Fortschritt", Color.Black);
            addLanguageItem("EN", dgvProgressCol, dgvProgressCol.Name, "Progress", Color.Black);

            addLanguageItem("DE", dgvTimeoutCol, dgvTimeoutCol.Name, "Timeout(s)", Color.Black);
            addLanguageItem("EN", dgvTimeoutCol, dgvTimeoutCol.Name, "Timeout(s)", Color.Black);

            // The two custom columns are appended after the designer columns, so they appear at
            // the end of the job grid.
            dataGridViewJobs.Columns.Add(dgvProgressCol);
            dataGridViewJobs.Columns.Add(dgvTimeoutCol);

            //Debuginfo-Button ausblenden
            this.toolStripMenuItem12.Visible = false;

            // The standard function list is filled before plugins are added, since AddMenuTopNode
            // receives ListOfFunctions.
            CreateStdListOfFunctions();

            pluginHandler = PluginHandler.Create(MUC);
            pluginHandler.LoadPlugins();
            pluginHandler.GetPlugins();

            // Each tree gets plugin menu nodes only when it exists; null trees are skipped.
            if (treeView_DC != null)
            {
                pluginHandler.AddMenuTopNode(treeView_DC.getMenuTopNode(false), treeView_DC, ListOfFunctions);
            }
            if (treeView_DC_DSL != null)
            {
                pluginHandler.AddMenuTopNode(treeView_DC_DSL.getMenuTopNode(false), treeView_DC_DSL, ListOfFunctions);
            }
            if (treeView_PLC != null)
            {
                pluginHandler.AddMenuTopNode(treeView_PLC.getMenuTopNode(false), treeView_PLC, ListOfFunctions);
            }
            if (treeView_DSL != null)
            {
                pluginHandler.AddMenuTopNode(treeView_DSL.getMenuTopNode(false), treeView_DSL, ListOfFunctions);
            }
            if (treeView_GPRS != null)
            {
                pluginHandler.AddMenuTopNode(treeView_GPRS.getMenuTopNode(false), treeView_GPRS, ListOfFunctions);
            }
            if (treeView_GPRS_DSL != null)
            {
                pluginHandler.AddMenuTopNode(treeView_GPRS_DSL.getMenuTopNode(false), treeView_GPRS_DSL, ListOfFunctions);
            }


            treeView_DC.ExpandNodes();
            // After expanding, the DC tree's nodes are checked against the license.
            treeView_DC.checkNodesLic();
            // Applied last, after the new columns and plugin nodes exist.
            CommonData.Languages.SwitchGlobalLanguage(CurrentLanguageID);

        }

        /// <summary>
        /// System.Timers.Timer fires on a pool thread, so the handler re-invokes itself on the UI
        /// thread; there it swaps the two icons and picks the next interval: 2000 ms after showing
        /// the connected image, 500 ms after showing the disconnected one.
        /// </summary>
        private void ConnectIconBlinkingTimerHandler(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    InvokerDelegate_ConnectIconBlinking del = new InvokerDelegate_ConnectIconBlinking(ConnectIconBlinkingTimerHandler);
                    this.Invoke(del, sender, e);
                }
                else
                {
                    // A tick already queued when the timer was disabled finds Enabled false and
                    // changes nothing.
                    if (connectIconBlinkingTimer.Enabled == true)
                    {
                        pictureBoxConnected.Visible = !pictureBoxConnected.Visible;
                        pictureBoxDisconnected.Visible = !pictureBoxDisconnected.Visible;
                        if (pictureBoxConnected.Visible == true)
                        {
                            connectIconBlinkingTimer.Interval = ConnectIconBlinkingOnTimerInterval;
                        }
                        else
                        {
                            connectIconBlinkingTimer.Interval = ConnectIconBlinkingOffTimerInterval;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the interval before starting; calling it on a running timer only changes the
        /// interval, and errors are swallowed.
        /// </summary>
        private void enableConnectIconBlinkingTimer(int timerIntervalValue)
        {
            try
            {
                connectIconBlinkingTimer.Interval = timerIntervalValue;
                if (connectIconBlinkingTimer.Enabled == false)
                {
                    connectIconBlinkingTimer.Enabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stops the blink without changing which icon is visible at that moment.
        /// </summary>
        private void disableConnectIconBlinkingTimer()
        {
            try
            {
                if (connectIconBlinkingTimer.Enabled == true)
                {
                    connectIconBlinkingTimer.Enabled = false;
                }
            }
            catch
            {
            }
        }

        /*
         * Bei vielen Datanfragen schneller Folge wird das Icon einmal aktiviert und nach einer bestimmten
         * Zeit der Ruhe wieder deaktiviert.
         */
        public void DataSendNotify()
        {
            // Runs on the UI thread; setting Interval on a running System.Timers.Timer restarts
            // its count, so each call pushes the stop back by 1500 ms; calls at 0, 1.0 and 2.0 s
            // leave the icon active until 3.5 s.
            try
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    #region AnimatedImage
                    if (pictureBox_send.Enabled == false)
                    {
                        pictureBox_send.Enabled = true;
                    }
                    #endregion


                    this.transferSendTimer.Interval = TransferDataIconBlinkingTimerInterval;
                    if (this.transferSendTimer.Enabled == false)
                        this.transferSendTimer.Enabled = true;
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same timing as DataSendNotify, using the receive icon and its own timer, so send and
        /// receive expire independently.
        /// </summary>
        public void DataReceiveNotify()
        {
            try
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    #region AnimatedImage
                    if (pictureBox_receive.Enabled == false)
                    {
                        pictureBox_receive.Enabled = true;
                    }
                    #endregion

                    this.transferReceiveTimer.Interval = TransferDataIconBlinkingTimerInterval;
                    if (this.transferReceiveTimer.Enabled == false)
                        this.transferReceiveTimer.Enabled = true;
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Selects frame number layer in the image's first frame dimension and repaints; a missing
        /// image or an out-of-range frame throws, and the exception is swallowed, leaving the
        /// picture unchanged.
        /// </summary>
        public void setActiveImageFrame(PictureBox pb, int layer)
        {
            try
            {
                FrameDimension dimension = new FrameDimension(pb.Image.FrameDimensionsList[0]);
                //Find Number of Frames
                int frameCount = pb.Image.GetFrameCount(dimension);

                //Select Active Frame
                pb.Image.SelectActiveFrame(dimension, layer);
                pb.Refresh();
            }
            catch
            {
            }
        }


        /// <summary>
        /// The timer is disabled first so it fires only once per burst; then, on the UI thread, the
        /// send icon is disabled and reset to idle frame 1.
        /// </summary>
        private void TransferSendTimerHandler(object sender, ElapsedEventArgs e)
        {
            try
            {
                ((System.Timers.Timer)sender).Enabled = false;
                // Invoke blocks this pool thread until the UI thread has reset the icon.
                this.Invoke((MethodInvoker)(() =>
                {
                    #region AnimatedImage
                    this.pictureBox_send.Enabled = false;

                    setActiveImageFrame(pictureBox_send, 1);
                    #endregion
                }));

            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors the send handler for the receive icon: stops its timer, then on the UI thread
        /// disables the icon and shows idle frame 1.
        /// </summary>
        private void TransferReceiveTimerHandler(object sender, ElapsedEventArgs e)
        {
            try
            {
                ((System.Timers.Timer)sender).Enabled = false;
                this.Invoke((MethodInvoker)(() =>
                {
                    #region AnimatedImage
                    this.pictureBox_receive.Enabled = false;
                    setActiveImageFrame(pictureBox_receive, 1);
                    #endregion
                }));

            }
            catch
            {
            }
        }
    }
}
