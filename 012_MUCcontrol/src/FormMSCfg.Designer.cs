namespace MUCcontrol
{
    public partial class FormMSCfg : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMSCfg));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonGoCurrent = new System.Windows.Forms.Button();
            this.buttonGoBack = new System.Windows.Forms.Button();
            this.buttonGoNext = new System.Windows.Forms.Button();
            this.panelTreeView = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verbindungToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.einstellungenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.schliessenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.basicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mUCTYPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dCGPRSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dCDSLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gPRSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gPRSDSLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lANDSLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pLCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gPRSBJEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pLCBJEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkUpdatetoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.panelProcessMonitor = new System.Windows.Forms.Panel();
            this.panelAdjusting = new System.Windows.Forms.Panel();
            this.pictureBoxMUC = new System.Windows.Forms.PictureBox();
            this.contextMenuStripDJ = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCancelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCancelOther = new System.Windows.Forms.ToolStripMenuItem();
            this.panelCtrlItems = new System.Windows.Forms.Panel();
            this.buttonTest = new System.Windows.Forms.Button();
            this.labelSpecial = new System.Windows.Forms.Label();
            this.buttonARC = new System.Windows.Forms.Button();
            this.buttonSnifferMsgs = new System.Windows.Forms.Button();
            this.radioButtonDev = new System.Windows.Forms.RadioButton();
            this.radioButtonCache = new System.Windows.Forms.RadioButton();
            this.buttonGoCurrentW = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonChangeLangid = new System.Windows.Forms.Button();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.labelStatusWindowX4 = new System.Windows.Forms.Label();
            this.labelStatusWindowX3 = new System.Windows.Forms.Label();
            this.labelStatusWindowX2 = new System.Windows.Forms.Label();
            this.labelStatusWindowX1 = new System.Windows.Forms.Label();
            this.labelStatusWindowStatus = new System.Windows.Forms.Label();
            this.labelStatusWindowPwd = new System.Windows.Forms.Label();
            this.labelStatusWindowUser = new System.Windows.Forms.Label();
            this.labelStatusWindowSID = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUsername = new System.Windows.Forms.Label();
            this.labelServerId = new System.Windows.Forms.Label();
            this.panelConnectSymbol = new System.Windows.Forms.Panel();
            this.pictureBoxConnected = new System.Windows.Forms.PictureBox();
            this.pictureBoxDisconnected = new System.Windows.Forms.PictureBox();
            this.panelInfotake = new System.Windows.Forms.Panel();
            this.dataGridViewJobs = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelRefreshSymbol = new System.Windows.Forms.Panel();
            this.pictureBoxRefreshDisabled = new System.Windows.Forms.PictureBox();
            this.pictureBoxRefreshEnabled = new System.Windows.Forms.PictureBox();
            this.panelCancelSymbol = new System.Windows.Forms.Panel();
            this.pictureBoxCancelDisabled = new System.Windows.Forms.PictureBox();
            this.pictureBoxCancelEnabled = new System.Windows.Forms.PictureBox();
            this.pictureBox_receive = new System.Windows.Forms.PictureBox();
            this.pictureBox_send = new System.Windows.Forms.PictureBox();
            this.toolTipInfo = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1.SuspendLayout();
            this.panelAdjusting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMUC)).BeginInit();
            this.contextMenuStripDJ.SuspendLayout();
            this.panelCtrlItems.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.panelConnectSymbol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDisconnected)).BeginInit();
            this.panelInfotake.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewJobs)).BeginInit();
            this.panelRefreshSymbol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRefreshDisabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRefreshEnabled)).BeginInit();
            this.panelCancelSymbol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCancelDisabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCancelEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_receive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_send)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "REPORT.ICO");
            this.imageList1.Images.SetKeyName(1, "RPTSTYLE.ICO");
            this.imageList1.Images.SetKeyName(2, "RPTWIZ.ICO");
            this.imageList1.Images.SetKeyName(3, "SAMPLE.ICO");
            this.imageList1.Images.SetKeyName(4, "TABLE.ICO");
            this.imageList1.Images.SetKeyName(5, "TABLEWIZ.ICO");
            this.imageList1.Images.SetKeyName(6, "TEXT.ICO");
            this.imageList1.Images.SetKeyName(7, "TOOLS.ICO");
            this.imageList1.Images.SetKeyName(8, "VIDEO.ICO");
            this.imageList1.Images.SetKeyName(9, "VIEW.ICO");
            this.imageList1.Images.SetKeyName(10, "WEBDOC.ICO");
            this.imageList1.Images.SetKeyName(11, "WEBFILE.ICO");
            this.imageList1.Images.SetKeyName(12, "WEBSITE.ICO");
            this.imageList1.Images.SetKeyName(13, "WIZARD.ICO");
            this.imageList1.Images.SetKeyName(14, "WORD.ICO");
            this.imageList1.Images.SetKeyName(15, "ACTXDLL.ICO");
            this.imageList1.Images.SetKeyName(16, "ACTXEXE.ICO");
            this.imageList1.Images.SetKeyName(17, "ACTXOCX.ICO");
            this.imageList1.Images.SetKeyName(18, "APPSTYLE.ICO");
            this.imageList1.Images.SetKeyName(19, "APPWIZ.ICO");
            this.imageList1.Images.SetKeyName(20, "AUDIO.ICO");
            this.imageList1.Images.SetKeyName(21, "CATALOG.ICO");
            this.imageList1.Images.SetKeyName(22, "CLASS.ICO");
            this.imageList1.Images.SetKeyName(23, "CLASSLIB.ICO");
            this.imageList1.Images.SetKeyName(24, "DATABASE.ICO");
            this.imageList1.Images.SetKeyName(25, "DATAWIZ.ICO");
            this.imageList1.Images.SetKeyName(26, "EXCEL.ICO");
            this.imageList1.Images.SetKeyName(27, "FILE.ICO");
            this.imageList1.Images.SetKeyName(28, "FORM.ICO");
            this.imageList1.Images.SetKeyName(29, "FORMWIZ.ICO");
            this.imageList1.Images.SetKeyName(30, "FRMSTYLE.ICO");
            this.imageList1.Images.SetKeyName(31, "GIF.ICO");
            this.imageList1.Images.SetKeyName(32, "HELP.ICO");
            this.imageList1.Images.SetKeyName(33, "INTERNET.ICO");
            this.imageList1.Images.SetKeyName(34, "JPEG.ICO");
            this.imageList1.Images.SetKeyName(35, "LABEL.ICO");
            this.imageList1.Images.SetKeyName(36, "LABELWIZ.ICO");
            this.imageList1.Images.SetKeyName(37, "MENU.ICO");
            this.imageList1.Images.SetKeyName(38, "MUSIC.ICO");
            this.imageList1.Images.SetKeyName(39, "OUTLOOK.ICO");
            this.imageList1.Images.SetKeyName(40, "PICTURE.ICO");
            this.imageList1.Images.SetKeyName(41, "PowerPoint.ico");
            this.imageList1.Images.SetKeyName(42, "PROGRAM.ICO");
            this.imageList1.Images.SetKeyName(43, "PROJECT.ICO");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // buttonGoCurrent
            // 
            this.buttonGoCurrent.BackColor = System.Drawing.Color.Wheat;
            resources.ApplyResources(this.buttonGoCurrent, "buttonGoCurrent");
            this.buttonGoCurrent.Name = "buttonGoCurrent";
            this.buttonGoCurrent.UseVisualStyleBackColor = false;
            this.buttonGoCurrent.Click += new System.EventHandler(this.buttonGoCurrent_Click);
            // 
            // buttonGoBack
            // 
            resources.ApplyResources(this.buttonGoBack, "buttonGoBack");
            this.buttonGoBack.Name = "buttonGoBack";
            this.buttonGoBack.UseVisualStyleBackColor = true;
            this.buttonGoBack.Click += new System.EventHandler(this.buttonGoBack_Click);
            // 
            // buttonGoNext
            // 
            resources.ApplyResources(this.buttonGoNext, "buttonGoNext");
            this.buttonGoNext.Name = "buttonGoNext";
            this.buttonGoNext.UseVisualStyleBackColor = true;
            this.buttonGoNext.Click += new System.EventHandler(this.buttonGoNext_Click);
            // 
            // panelTreeView
            // 
            this.panelTreeView.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.panelTreeView, "panelTreeView");
            this.panelTreeView.Name = "panelTreeView";
            this.panelTreeView.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTreeView_Paint);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem,
            this.modeToolStripMenuItem,
            this.mUCTYPToolStripMenuItem,
            this.infoToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.verbindungToolStripMenuItem,
            this.toolStripMenuItem12,
            this.einstellungenToolStripMenuItem,
            this.toolStripSeparator1,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripSeparator2,
            this.schliessenToolStripMenuItem});
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            resources.ApplyResources(this.dateiToolStripMenuItem, "dateiToolStripMenuItem");
            // 
            // verbindungToolStripMenuItem
            // 
            this.verbindungToolStripMenuItem.Name = "verbindungToolStripMenuItem";
            resources.ApplyResources(this.verbindungToolStripMenuItem, "verbindungToolStripMenuItem");
            this.verbindungToolStripMenuItem.Click += new System.EventHandler(this.verbindungToolStripMenuItem_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            this.toolStripMenuItem12.Click += new System.EventHandler(this.toolStripMenuItem12_Click);
            // 
            // einstellungenToolStripMenuItem
            // 
            this.einstellungenToolStripMenuItem.Name = "einstellungenToolStripMenuItem";
            resources.ApplyResources(this.einstellungenToolStripMenuItem, "einstellungenToolStripMenuItem");
            this.einstellungenToolStripMenuItem.Click += new System.EventHandler(this.einstellungenToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            resources.ApplyResources(this.importToolStripMenuItem, "importToolStripMenuItem");
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // schliessenToolStripMenuItem
            // 
            this.schliessenToolStripMenuItem.Name = "schliessenToolStripMenuItem";
            resources.ApplyResources(this.schliessenToolStripMenuItem, "schliessenToolStripMenuItem");
            this.schliessenToolStripMenuItem.Click += new System.EventHandler(this.schliessenToolStripMenuItem_Click);
            // 
            // modeToolStripMenuItem
            // 
            this.modeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.basicToolStripMenuItem,
            this.standardToolStripMenuItem});
            this.modeToolStripMenuItem.Name = "modeToolStripMenuItem";
            resources.ApplyResources(this.modeToolStripMenuItem, "modeToolStripMenuItem");
            // 
            // basicToolStripMenuItem
            // 
            this.basicToolStripMenuItem.Name = "basicToolStripMenuItem";
            resources.ApplyResources(this.basicToolStripMenuItem, "basicToolStripMenuItem");
            this.basicToolStripMenuItem.Click += new System.EventHandler(this.basicToolStripMenuItem_Click);
            // 
            // standardToolStripMenuItem
            // 
            this.standardToolStripMenuItem.Name = "standardToolStripMenuItem";
            resources.ApplyResources(this.standardToolStripMenuItem, "standardToolStripMenuItem");
            this.standardToolStripMenuItem.Click += new System.EventHandler(this.standardToolStripMenuItem_Click);
            // 
            // mUCTYPToolStripMenuItem
            // 
            this.mUCTYPToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dCGPRSToolStripMenuItem,
            this.dCDSLToolStripMenuItem,
            this.gPRSToolStripMenuItem,
            this.gPRSDSLToolStripMenuItem,
            this.lANDSLToolStripMenuItem,
            this.pLCToolStripMenuItem,
            this.gPRSBJEToolStripMenuItem,
            this.pLCBJEToolStripMenuItem});
            this.mUCTYPToolStripMenuItem.Name = "mUCTYPToolStripMenuItem";
            resources.ApplyResources(this.mUCTYPToolStripMenuItem, "mUCTYPToolStripMenuItem");
            // 
            // dCGPRSToolStripMenuItem
            // 
            this.dCGPRSToolStripMenuItem.Name = "dCGPRSToolStripMenuItem";
            resources.ApplyResources(this.dCGPRSToolStripMenuItem, "dCGPRSToolStripMenuItem");
            this.dCGPRSToolStripMenuItem.Click += new System.EventHandler(this.dCGPRSToolStripMenuItem_Click);
            // 
            // dCDSLToolStripMenuItem
            // 
            this.dCDSLToolStripMenuItem.Name = "dCDSLToolStripMenuItem";
            resources.ApplyResources(this.dCDSLToolStripMenuItem, "dCDSLToolStripMenuItem");
            this.dCDSLToolStripMenuItem.Click += new System.EventHandler(this.dCDSLToolStripMenuItem_Click);
            // 
            // gPRSToolStripMenuItem
            // 
            this.gPRSToolStripMenuItem.Name = "gPRSToolStripMenuItem";
            resources.ApplyResources(this.gPRSToolStripMenuItem, "gPRSToolStripMenuItem");
            this.gPRSToolStripMenuItem.Click += new System.EventHandler(this.gPRSToolStripMenuItem_Click);
            // 
            // gPRSDSLToolStripMenuItem
            // 
            this.gPRSDSLToolStripMenuItem.Name = "gPRSDSLToolStripMenuItem";
            resources.ApplyResources(this.gPRSDSLToolStripMenuItem, "gPRSDSLToolStripMenuItem");
            this.gPRSDSLToolStripMenuItem.Click += new System.EventHandler(this.gPRSDSLToolStripMenuItem_Click);
            // 
            // lANDSLToolStripMenuItem
            // 
            this.lANDSLToolStripMenuItem.Name = "lANDSLToolStripMenuItem";
            resources.ApplyResources(this.lANDSLToolStripMenuItem, "lANDSLToolStripMenuItem");
            this.lANDSLToolStripMenuItem.Click += new System.EventHandler(this.lANDSLToolStripMenuItem_Click);
            // 
            // pLCToolStripMenuItem
            // 
            this.pLCToolStripMenuItem.Name = "pLCToolStripMenuItem";
            resources.ApplyResources(this.pLCToolStripMenuItem, "pLCToolStripMenuItem");
            this.pLCToolStripMenuItem.Click += new System.EventHandler(this.pLCToolStripMenuItem_Click);
            // 
            // gPRSBJEToolStripMenuItem
            // 
            this.gPRSBJEToolStripMenuItem.Name = "gPRSBJEToolStripMenuItem";
            resources.ApplyResources(this.gPRSBJEToolStripMenuItem, "gPRSBJEToolStripMenuItem");
            // 
            // pLCBJEToolStripMenuItem
            // 
            this.pLCBJEToolStripMenuItem.Name = "pLCBJEToolStripMenuItem";
            resources.ApplyResources(this.pLCBJEToolStripMenuItem, "pLCBJEToolStripMenuItem");
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkUpdatetoolStripMenuItem});
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            resources.ApplyResources(this.infoToolStripMenuItem, "infoToolStripMenuItem");
            // 
            // checkUpdatetoolStripMenuItem
            // 
            this.checkUpdatetoolStripMenuItem.Name = "checkUpdatetoolStripMenuItem";
            resources.ApplyResources(this.checkUpdatetoolStripMenuItem, "checkUpdatetoolStripMenuItem");
            this.checkUpdatetoolStripMenuItem.Click += new System.EventHandler(this.checkUpdatetoolStripMenuItem_Click);
            // 
            // panelInfo
            // 
            this.panelInfo.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.panelInfo, "panelInfo");
            this.panelInfo.Name = "panelInfo";
            // 
            // panelProcessMonitor
            // 
            this.panelProcessMonitor.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this.panelProcessMonitor, "panelProcessMonitor");
            this.panelProcessMonitor.Name = "panelProcessMonitor";
            // 
            // panelAdjusting
            // 
            this.panelAdjusting.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelAdjusting.Controls.Add(this.pictureBoxMUC);
            resources.ApplyResources(this.panelAdjusting, "panelAdjusting");
            this.panelAdjusting.Name = "panelAdjusting";
            // 
            // pictureBoxMUC
            // 
            resources.ApplyResources(this.pictureBoxMUC, "pictureBoxMUC");
            this.pictureBoxMUC.Name = "pictureBoxMUC";
            this.pictureBoxMUC.TabStop = false;
            // 
            // contextMenuStripDJ
            // 
            resources.ApplyResources(this.contextMenuStripDJ, "contextMenuStripDJ");
            this.contextMenuStripDJ.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRefresh,
            this.toolStripMenuItemCancel,
            this.toolStripMenuItemCancelAll,
            this.toolStripMenuItemCancelOther});
            this.contextMenuStripDJ.Name = "contextMenuStripDJ";
            this.contextMenuStripDJ.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripDJ_Opening);
            // 
            // toolStripMenuItemRefresh
            // 
            resources.ApplyResources(this.toolStripMenuItemRefresh, "toolStripMenuItemRefresh");
            this.toolStripMenuItemRefresh.Name = "toolStripMenuItemRefresh";
            this.toolStripMenuItemRefresh.Click += new System.EventHandler(this.toolStripMenuItemRefresh_Click);
            // 
            // toolStripMenuItemCancel
            // 
            resources.ApplyResources(this.toolStripMenuItemCancel, "toolStripMenuItemCancel");
            this.toolStripMenuItemCancel.Name = "toolStripMenuItemCancel";
            this.toolStripMenuItemCancel.Click += new System.EventHandler(this.toolStripMenuItemCancel_Click);
            // 
            // toolStripMenuItemCancelAll
            // 
            resources.ApplyResources(this.toolStripMenuItemCancelAll, "toolStripMenuItemCancelAll");
            this.toolStripMenuItemCancelAll.Name = "toolStripMenuItemCancelAll";
            this.toolStripMenuItemCancelAll.Click += new System.EventHandler(this.toolStripMenuItemCancelAll_Click);
            // 
            // toolStripMenuItemCancelOther
            // 
            resources.ApplyResources(this.toolStripMenuItemCancelOther, "toolStripMenuItemCancelOther");
            this.toolStripMenuItemCancelOther.Name = "toolStripMenuItemCancelOther";
            this.toolStripMenuItemCancelOther.Click += new System.EventHandler(this.toolStripMenuItemCancelOther_Click);
            // 
            // panelCtrlItems
            // 
            this.panelCtrlItems.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelCtrlItems.Controls.Add(this.buttonTest);
            this.panelCtrlItems.Controls.Add(this.labelSpecial);
            this.panelCtrlItems.Controls.Add(this.buttonARC);
            this.panelCtrlItems.Controls.Add(this.buttonSnifferMsgs);
            this.panelCtrlItems.Controls.Add(this.radioButtonDev);
            this.panelCtrlItems.Controls.Add(this.radioButtonCache);
            this.panelCtrlItems.Controls.Add(this.buttonGoCurrentW);
            this.panelCtrlItems.Controls.Add(this.button1);
            this.panelCtrlItems.Controls.Add(this.buttonChangeLangid);
            this.panelCtrlItems.Controls.Add(this.buttonGoNext);
            this.panelCtrlItems.Controls.Add(this.buttonGoCurrent);
            this.panelCtrlItems.Controls.Add(this.buttonGoBack);
            resources.ApplyResources(this.panelCtrlItems, "panelCtrlItems");
            this.panelCtrlItems.Name = "panelCtrlItems";
            this.panelCtrlItems.Paint += new System.Windows.Forms.PaintEventHandler(this.panelCtrlItems_Paint);
            // 
            // buttonTest
            // 
            this.buttonTest.BackColor = System.Drawing.Color.Wheat;
            resources.ApplyResources(this.buttonTest, "buttonTest");
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.UseVisualStyleBackColor = false;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // labelSpecial
            // 
            resources.ApplyResources(this.labelSpecial, "labelSpecial");
            this.labelSpecial.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelSpecial.Name = "labelSpecial";
            // 
            // buttonARC
            // 
            this.buttonARC.BackColor = System.Drawing.Color.Wheat;
            resources.ApplyResources(this.buttonARC, "buttonARC");
            this.buttonARC.Name = "buttonARC";
            this.buttonARC.UseVisualStyleBackColor = false;
            this.buttonARC.Click += new System.EventHandler(this.buttonARC_Click);
            // 
            // buttonSnifferMsgs
            // 
            this.buttonSnifferMsgs.BackColor = System.Drawing.Color.Wheat;
            resources.ApplyResources(this.buttonSnifferMsgs, "buttonSnifferMsgs");
            this.buttonSnifferMsgs.Name = "buttonSnifferMsgs";
            this.buttonSnifferMsgs.UseVisualStyleBackColor = false;
            this.buttonSnifferMsgs.Click += new System.EventHandler(this.buttonSnifferMsgs_Click);
            // 
            // radioButtonDev
            // 
            resources.ApplyResources(this.radioButtonDev, "radioButtonDev");
            this.radioButtonDev.Checked = true;
            this.radioButtonDev.Name = "radioButtonDev";
            this.radioButtonDev.TabStop = true;
            this.radioButtonDev.UseVisualStyleBackColor = true;
            // 
            // radioButtonCache
            // 
            resources.ApplyResources(this.radioButtonCache, "radioButtonCache");
            this.radioButtonCache.Name = "radioButtonCache";
            this.radioButtonCache.UseVisualStyleBackColor = true;
            this.radioButtonCache.CheckedChanged += new System.EventHandler(this.radioButtonCache_CheckedChanged);
            // 
            // buttonGoCurrentW
            // 
            this.buttonGoCurrentW.BackColor = System.Drawing.Color.Wheat;
            resources.ApplyResources(this.buttonGoCurrentW, "buttonGoCurrentW");
            this.buttonGoCurrentW.Name = "buttonGoCurrentW";
            this.buttonGoCurrentW.UseVisualStyleBackColor = false;
            this.buttonGoCurrentW.Click += new System.EventHandler(this.buttonGoCurrentW_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Wheat;
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // buttonChangeLangid
            // 
            this.buttonChangeLangid.BackColor = System.Drawing.Color.Wheat;
            resources.ApplyResources(this.buttonChangeLangid, "buttonChangeLangid");
            this.buttonChangeLangid.Name = "buttonChangeLangid";
            this.buttonChangeLangid.UseVisualStyleBackColor = false;
            this.buttonChangeLangid.Click += new System.EventHandler(this.buttonChangeLangid_Click);
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.labelStatusWindowX4);
            this.panelStatus.Controls.Add(this.labelStatusWindowX3);
            this.panelStatus.Controls.Add(this.labelStatusWindowX2);
            this.panelStatus.Controls.Add(this.labelStatusWindowX1);
            this.panelStatus.Controls.Add(this.labelStatusWindowStatus);
            this.panelStatus.Controls.Add(this.labelStatusWindowPwd);
            this.panelStatus.Controls.Add(this.labelStatusWindowUser);
            this.panelStatus.Controls.Add(this.labelStatusWindowSID);
            this.panelStatus.Controls.Add(this.labelStatus);
            this.panelStatus.Controls.Add(this.labelPassword);
            this.panelStatus.Controls.Add(this.labelUsername);
            this.panelStatus.Controls.Add(this.labelServerId);
            resources.ApplyResources(this.panelStatus, "panelStatus");
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Paint += new System.Windows.Forms.PaintEventHandler(this.panelStatus_Paint);
            // 
            // labelStatusWindowX4
            // 
            resources.ApplyResources(this.labelStatusWindowX4, "labelStatusWindowX4");
            this.labelStatusWindowX4.Name = "labelStatusWindowX4";
            // 
            // labelStatusWindowX3
            // 
            resources.ApplyResources(this.labelStatusWindowX3, "labelStatusWindowX3");
            this.labelStatusWindowX3.Name = "labelStatusWindowX3";
            // 
            // labelStatusWindowX2
            // 
            resources.ApplyResources(this.labelStatusWindowX2, "labelStatusWindowX2");
            this.labelStatusWindowX2.Name = "labelStatusWindowX2";
            // 
            // labelStatusWindowX1
            // 
            resources.ApplyResources(this.labelStatusWindowX1, "labelStatusWindowX1");
            this.labelStatusWindowX1.Name = "labelStatusWindowX1";
            // 
            // labelStatusWindowStatus
            // 
            resources.ApplyResources(this.labelStatusWindowStatus, "labelStatusWindowStatus");
            this.labelStatusWindowStatus.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labelStatusWindowStatus.Name = "labelStatusWindowStatus";
            // 
            // labelStatusWindowPwd
            // 
            resources.ApplyResources(this.labelStatusWindowPwd, "labelStatusWindowPwd");
            this.labelStatusWindowPwd.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labelStatusWindowPwd.Name = "labelStatusWindowPwd";
            // 
            // labelStatusWindowUser
            // 
            resources.ApplyResources(this.labelStatusWindowUser, "labelStatusWindowUser");
            this.labelStatusWindowUser.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labelStatusWindowUser.Name = "labelStatusWindowUser";
            // 
            // labelStatusWindowSID
            // 
            resources.ApplyResources(this.labelStatusWindowSID, "labelStatusWindowSID");
            this.labelStatusWindowSID.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labelStatusWindowSID.Name = "labelStatusWindowSID";
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labelStatus.Name = "labelStatus";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labelPassword.Name = "labelPassword";
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labelUsername.Name = "labelUsername";
            // 
            // labelServerId
            // 
            resources.ApplyResources(this.labelServerId, "labelServerId");
            this.labelServerId.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.labelServerId.Name = "labelServerId";
            // 
            // panelConnectSymbol
            // 
            resources.ApplyResources(this.panelConnectSymbol, "panelConnectSymbol");
            this.panelConnectSymbol.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panelConnectSymbol.Controls.Add(this.pictureBoxConnected);
            this.panelConnectSymbol.Controls.Add(this.pictureBoxDisconnected);
            this.panelConnectSymbol.Name = "panelConnectSymbol";
            // 
            // pictureBoxConnected
            // 
            resources.ApplyResources(this.pictureBoxConnected, "pictureBoxConnected");
            this.pictureBoxConnected.Name = "pictureBoxConnected";
            this.pictureBoxConnected.TabStop = false;
            this.pictureBoxConnected.Click += new System.EventHandler(this.pictureBoxConnected_Click);
            this.pictureBoxConnected.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxConnected_MouseDown);
            this.pictureBoxConnected.MouseEnter += new System.EventHandler(this.pictureBoxConnected_MouseEnter);
            this.pictureBoxConnected.MouseLeave += new System.EventHandler(this.pictureBoxConnected_MouseLeave);
            this.pictureBoxConnected.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxConnected_MouseUp);
            // 
            // pictureBoxDisconnected
            // 
            resources.ApplyResources(this.pictureBoxDisconnected, "pictureBoxDisconnected");
            this.pictureBoxDisconnected.Name = "pictureBoxDisconnected";
            this.pictureBoxDisconnected.TabStop = false;
            this.pictureBoxDisconnected.Click += new System.EventHandler(this.pictureBoxDisconnected_Click);
            this.pictureBoxDisconnected.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxDisconnected_MouseDown);
            this.pictureBoxDisconnected.MouseEnter += new System.EventHandler(this.pictureBoxDisconnected_MouseEnter);
            this.pictureBoxDisconnected.MouseLeave += new System.EventHandler(this.pictureBoxDisconnected_MouseLeave);
            this.pictureBoxDisconnected.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxDisconnected_MouseUp);
            // 
            // panelInfotake
            // 
            this.panelInfotake.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panelInfotake.Controls.Add(this.dataGridViewJobs);
            resources.ApplyResources(this.panelInfotake, "panelInfotake");
            this.panelInfotake.Name = "panelInfotake";
            // 
            // dataGridViewJobs
            // 
            this.dataGridViewJobs.AllowUserToAddRows = false;
            this.dataGridViewJobs.AllowUserToResizeColumns = false;
            this.dataGridViewJobs.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewJobs.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewJobs.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewJobs.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridViewJobs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewJobs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewJobs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewJobs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column5,
            this.Column2,
            this.Column6,
            this.Column7,
            this.Column3,
            this.Column4});
            this.dataGridViewJobs.ContextMenuStrip = this.contextMenuStripDJ;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewJobs.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewJobs.GridColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.dataGridViewJobs, "dataGridViewJobs");
            this.dataGridViewJobs.MultiSelect = false;
            this.dataGridViewJobs.Name = "dataGridViewJobs";
            this.dataGridViewJobs.ReadOnly = true;
            this.dataGridViewJobs.RowHeadersVisible = false;
            this.dataGridViewJobs.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewJobs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewJobs.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridViewJobs_RowsRemoved);
            this.dataGridViewJobs.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridViewJobs_Scroll);
            this.dataGridViewJobs.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewJobs_SortCompare);
            this.dataGridViewJobs.VisibleChanged += new System.EventHandler(this.dataGridViewJobs_VisibleChanged);
            this.dataGridViewJobs.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGridViewJobs_Paint);
            this.dataGridViewJobs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewJobs_KeyDown);
            this.dataGridViewJobs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewJobs_MouseDown);
            this.dataGridViewJobs.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewJobs_MouseUp);
            // 
            // Column1
            // 
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column6
            // 
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            // 
            // Column7
            // 
            resources.ApplyResources(this.Column7, "Column7");
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // panelRefreshSymbol
            // 
            resources.ApplyResources(this.panelRefreshSymbol, "panelRefreshSymbol");
            this.panelRefreshSymbol.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panelRefreshSymbol.Controls.Add(this.pictureBoxRefreshDisabled);
            this.panelRefreshSymbol.Controls.Add(this.pictureBoxRefreshEnabled);
            this.panelRefreshSymbol.Name = "panelRefreshSymbol";
            // 
            // pictureBoxRefreshDisabled
            // 
            resources.ApplyResources(this.pictureBoxRefreshDisabled, "pictureBoxRefreshDisabled");
            this.pictureBoxRefreshDisabled.Name = "pictureBoxRefreshDisabled";
            this.pictureBoxRefreshDisabled.TabStop = false;
            this.pictureBoxRefreshDisabled.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxRefreshDisabled_MouseDown);
            this.pictureBoxRefreshDisabled.MouseEnter += new System.EventHandler(this.pictureBoxRefreshDisabled_MouseEnter);
            this.pictureBoxRefreshDisabled.MouseLeave += new System.EventHandler(this.pictureBoxRefreshDisabled_MouseLeave);
            this.pictureBoxRefreshDisabled.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxRefreshDisabled_MouseUp);
            // 
            // pictureBoxRefreshEnabled
            // 
            resources.ApplyResources(this.pictureBoxRefreshEnabled, "pictureBoxRefreshEnabled");
            this.pictureBoxRefreshEnabled.Name = "pictureBoxRefreshEnabled";
            this.pictureBoxRefreshEnabled.TabStop = false;
            this.pictureBoxRefreshEnabled.Click += new System.EventHandler(this.pictureBoxRefreshEnabled_Click);
            this.pictureBoxRefreshEnabled.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxRefreshEnabled_MouseDown);
            this.pictureBoxRefreshEnabled.MouseEnter += new System.EventHandler(this.pictureBoxRefreshEnabled_MouseEnter);
            this.pictureBoxRefreshEnabled.MouseLeave += new System.EventHandler(this.pictureBoxRefreshEnabled_MouseLeave);
            this.pictureBoxRefreshEnabled.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxRefreshEnabled_MouseUp);
            // 
            // panelCancelSymbol
            // 
            resources.ApplyResources(this.panelCancelSymbol, "panelCancelSymbol");
            this.panelCancelSymbol.BackColor = System.Drawing.SystemColors.Control;
            this.panelCancelSymbol.Controls.Add(this.pictureBoxCancelDisabled);
            this.panelCancelSymbol.Controls.Add(this.pictureBoxCancelEnabled);
            this.panelCancelSymbol.Name = "panelCancelSymbol";
            // 
            // pictureBoxCancelDisabled
            // 
            resources.ApplyResources(this.pictureBoxCancelDisabled, "pictureBoxCancelDisabled");
            this.pictureBoxCancelDisabled.Name = "pictureBoxCancelDisabled";
            this.pictureBoxCancelDisabled.TabStop = false;
            this.pictureBoxCancelDisabled.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxCancelDisabled_MouseDown);
            this.pictureBoxCancelDisabled.MouseEnter += new System.EventHandler(this.pictureBoxCancelDisabled_MouseEnter);
            this.pictureBoxCancelDisabled.MouseLeave += new System.EventHandler(this.pictureBoxCancelDisabled_MouseLeave);
            this.pictureBoxCancelDisabled.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxCancelDisabled_MouseUp);
            // 
            // pictureBoxCancelEnabled
            // 
            resources.ApplyResources(this.pictureBoxCancelEnabled, "pictureBoxCancelEnabled");
            this.pictureBoxCancelEnabled.Name = "pictureBoxCancelEnabled";
            this.pictureBoxCancelEnabled.TabStop = false;
            this.pictureBoxCancelEnabled.Click += new System.EventHandler(this.pictureBoxCancelEnabled_Click);
            this.pictureBoxCancelEnabled.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxCancelEnabled_MouseDown);
            this.pictureBoxCancelEnabled.MouseEnter += new System.EventHandler(this.pictureBoxCancelEnabled_MouseEnter);
            this.pictureBoxCancelEnabled.MouseLeave += new System.EventHandler(this.pictureBoxCancelEnabled_MouseLeave);
            this.pictureBoxCancelEnabled.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxCancelEnabled_MouseUp);
            // 
            // pictureBox_receive
            // 
            resources.ApplyResources(this.pictureBox_receive, "pictureBox_receive");
            this.pictureBox_receive.Name = "pictureBox_receive";
            this.pictureBox_receive.TabStop = false;
            this.toolTipInfo.SetToolTip(this.pictureBox_receive, resources.GetString("pictureBox_receive.ToolTip"));
            // 
            // pictureBox_send
            // 
            resources.ApplyResources(this.pictureBox_send, "pictureBox_send");
            this.pictureBox_send.Name = "pictureBox_send";
            this.pictureBox_send.TabStop = false;
            this.toolTipInfo.SetToolTip(this.pictureBox_send, resources.GetString("pictureBox_send.ToolTip"));
            // 
            // FormMSCfg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pictureBox_receive);
            this.Controls.Add(this.panelRefreshSymbol);
            this.Controls.Add(this.pictureBox_send);
            this.Controls.Add(this.panelCancelSymbol);
            this.Controls.Add(this.panelInfotake);
            this.Controls.Add(this.panelConnectSymbol);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.panelCtrlItems);
            this.Controls.Add(this.panelAdjusting);
            this.Controls.Add(this.panelProcessMonitor);
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.panelTreeView);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FormMSCfg";
            this.Activated += new System.EventHandler(this.FormMSCfg_Activated);
            this.Deactivate += new System.EventHandler(this.FormMSCfg_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMSCfg_FormClosing);
            this.Load += new System.EventHandler(this.FormMSCfg_Load);
            this.Shown += new System.EventHandler(this.FormMSCfg_Shown);
            this.LocationChanged += new System.EventHandler(this.FormMSCfg_LocationChanged);
            this.VisibleChanged += new System.EventHandler(this.FormMSCfg_VisibleChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMSCfg_DragDrop);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormMSCfg_MouseMove);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panelAdjusting.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMUC)).EndInit();
            this.contextMenuStripDJ.ResumeLayout(false);
            this.panelCtrlItems.ResumeLayout(false);
            this.panelCtrlItems.PerformLayout();
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            this.panelConnectSymbol.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDisconnected)).EndInit();
            this.panelInfotake.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewJobs)).EndInit();
            this.panelRefreshSymbol.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRefreshDisabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRefreshEnabled)).EndInit();
            this.panelCancelSymbol.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCancelDisabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCancelEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_receive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_send)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
