namespace MUCcontrol
{
    partial class UC_Template2_MeterSelection
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_Template2_MeterSelection));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.d1Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.d1Column2 = new MUCcontrol.DataGridViewColumnTextMark();
            this.d1Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.d1Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.d1Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.d1Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.d1Column7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.wertClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.markierteGeräteAuswählenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unfertigeGeräteAuswählenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.markierteGeräteAbwählenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.geräteAbwählenAlleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSourceDir = new System.Windows.Forms.TextBox();
            this.buttonSelectSourceDir = new System.Windows.Forms.Button();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.d2Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.d2Column2 = new MUCcontrol.DataGridViewColumnTextMark();
            this.d2Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.d2Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.d2Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.d2Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.d2Column7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.panelSelection = new System.Windows.Forms.Panel();
            this.panelFilterSearch = new System.Windows.Forms.Panel();
            this.textBox_TotalHits = new System.Windows.Forms.TextBox();
            this.textBox_FilterHits = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_FilterSearch = new System.Windows.Forms.TextBox();
            this.checkBoxRotateWMBUSSeverId = new System.Windows.Forms.CheckBox();
            this.rectangleShape1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.shapeContainer2 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.pictureBox_Search = new ExtendedControls.PictureboxExtended();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.panelSelection.SuspendLayout();
            this.panelFilterSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Search)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.d1Column1,
            this.d1Column2,
            this.d1Column3,
            this.d1Column4,
            this.d1Column5,
            this.d1Column6,
            this.d1Column7});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseClick);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            this.dataGridView1.VisibleChanged += new System.EventHandler(this.dataGridView1_VisibleChanged);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // d1Column1
            // 
            resources.ApplyResources(this.d1Column1, "d1Column1");
            this.d1Column1.Name = "d1Column1";
            this.d1Column1.ReadOnly = true;
            // 
            // d1Column2
            // 
            resources.ApplyResources(this.d1Column2, "d1Column2");
            this.d1Column2.Name = "d1Column2";
            this.d1Column2.ReadOnly = true;
            this.d1Column2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.d1Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // d1Column3
            // 
            resources.ApplyResources(this.d1Column3, "d1Column3");
            this.d1Column3.Name = "d1Column3";
            this.d1Column3.ReadOnly = true;
            // 
            // d1Column4
            // 
            resources.ApplyResources(this.d1Column4, "d1Column4");
            this.d1Column4.Name = "d1Column4";
            this.d1Column4.ReadOnly = true;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.d1Column5.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.d1Column5, "d1Column5");
            this.d1Column5.Name = "d1Column5";
            this.d1Column5.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.d1Column6.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.d1Column6, "d1Column6");
            this.d1Column6.Name = "d1Column6";
            this.d1Column6.ReadOnly = true;
            // 
            // d1Column7
            // 
            resources.ApplyResources(this.d1Column7, "d1Column7");
            this.d1Column7.Name = "d1Column7";
            this.d1Column7.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.d1Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wertClipboardToolStripMenuItem,
            this.clipboardToolStripMenuItem,
            this.cSVToolStripMenuItem,
            this.toolStripSeparator1,
            this.markierteGeräteAuswählenToolStripMenuItem,
            this.unfertigeGeräteAuswählenToolStripMenuItem,
            this.toolStripSeparator2,
            this.markierteGeräteAbwählenToolStripMenuItem,
            this.geräteAbwählenAlleToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // wertClipboardToolStripMenuItem
            // 
            this.wertClipboardToolStripMenuItem.Name = "wertClipboardToolStripMenuItem";
            resources.ApplyResources(this.wertClipboardToolStripMenuItem, "wertClipboardToolStripMenuItem");
            this.wertClipboardToolStripMenuItem.Click += new System.EventHandler(this.wertClipboardToolStripMenuItem_Click);
            // 
            // clipboardToolStripMenuItem
            // 
            this.clipboardToolStripMenuItem.Name = "clipboardToolStripMenuItem";
            resources.ApplyResources(this.clipboardToolStripMenuItem, "clipboardToolStripMenuItem");
            this.clipboardToolStripMenuItem.Click += new System.EventHandler(this.clipboardToolStripMenuItem_Click);
            // 
            // cSVToolStripMenuItem
            // 
            this.cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
            resources.ApplyResources(this.cSVToolStripMenuItem, "cSVToolStripMenuItem");
            this.cSVToolStripMenuItem.Click += new System.EventHandler(this.cSVToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // markierteGeräteAuswählenToolStripMenuItem
            // 
            this.markierteGeräteAuswählenToolStripMenuItem.Name = "markierteGeräteAuswählenToolStripMenuItem";
            resources.ApplyResources(this.markierteGeräteAuswählenToolStripMenuItem, "markierteGeräteAuswählenToolStripMenuItem");
            this.markierteGeräteAuswählenToolStripMenuItem.Click += new System.EventHandler(this.markierteGeräteAuswählenToolStripMenuItem_Click);
            // 
            // unfertigeGeräteAuswählenToolStripMenuItem
            // 
            this.unfertigeGeräteAuswählenToolStripMenuItem.Name = "unfertigeGeräteAuswählenToolStripMenuItem";
            resources.ApplyResources(this.unfertigeGeräteAuswählenToolStripMenuItem, "unfertigeGeräteAuswählenToolStripMenuItem");
            this.unfertigeGeräteAuswählenToolStripMenuItem.Click += new System.EventHandler(this.unfertigeGeräteAuswählenToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // markierteGeräteAbwählenToolStripMenuItem
            // 
            this.markierteGeräteAbwählenToolStripMenuItem.Name = "markierteGeräteAbwählenToolStripMenuItem";
            resources.ApplyResources(this.markierteGeräteAbwählenToolStripMenuItem, "markierteGeräteAbwählenToolStripMenuItem");
            this.markierteGeräteAbwählenToolStripMenuItem.Click += new System.EventHandler(this.markierteGeräteAbwählenToolStripMenuItem_Click);
            // 
            // geräteAbwählenAlleToolStripMenuItem
            // 
            this.geräteAbwählenAlleToolStripMenuItem.Name = "geräteAbwählenAlleToolStripMenuItem";
            resources.ApplyResources(this.geräteAbwählenAlleToolStripMenuItem, "geräteAbwählenAlleToolStripMenuItem");
            this.geräteAbwählenAlleToolStripMenuItem.Click += new System.EventHandler(this.geräteAbwählenAlleToolStripMenuItem_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxSourceDir
            // 
            resources.ApplyResources(this.textBoxSourceDir, "textBoxSourceDir");
            this.textBoxSourceDir.Name = "textBoxSourceDir";
            this.textBoxSourceDir.TextChanged += new System.EventHandler(this.textBoxSourceDir_TextChanged);
            // 
            // buttonSelectSourceDir
            // 
            resources.ApplyResources(this.buttonSelectSourceDir, "buttonSelectSourceDir");
            this.buttonSelectSourceDir.Name = "buttonSelectSourceDir";
            this.buttonSelectSourceDir.UseVisualStyleBackColor = true;
            this.buttonSelectSourceDir.Click += new System.EventHandler(this.buttonSelectSourceDir_Click);
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridView2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.dataGridView2, "dataGridView2");
            this.dataGridView2.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView2.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.d2Column1,
            this.d2Column2,
            this.d2Column3,
            this.d2Column4,
            this.d2Column5,
            this.d2Column6,
            this.d2Column7});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView2.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridView2.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridView2.Name = "dataGridView2";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView2.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridView2.RowHeadersVisible = false;
            this.dataGridView2.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView2_CellMouseClick);
            this.dataGridView2.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView2_CellValueChanged);
            this.dataGridView2.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView2_CurrentCellDirtyStateChanged);
            this.dataGridView2.VisibleChanged += new System.EventHandler(this.dataGridView2_VisibleChanged);
            // 
            // d2Column1
            // 
            resources.ApplyResources(this.d2Column1, "d2Column1");
            this.d2Column1.Name = "d2Column1";
            this.d2Column1.ReadOnly = true;
            // 
            // d2Column2
            // 
            resources.ApplyResources(this.d2Column2, "d2Column2");
            this.d2Column2.Name = "d2Column2";
            this.d2Column2.ReadOnly = true;
            this.d2Column2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.d2Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // d2Column3
            // 
            resources.ApplyResources(this.d2Column3, "d2Column3");
            this.d2Column3.Name = "d2Column3";
            this.d2Column3.ReadOnly = true;
            // 
            // d2Column4
            // 
            resources.ApplyResources(this.d2Column4, "d2Column4");
            this.d2Column4.Name = "d2Column4";
            this.d2Column4.ReadOnly = true;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.d2Column5.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(this.d2Column5, "d2Column5");
            this.d2Column5.Name = "d2Column5";
            this.d2Column5.ReadOnly = true;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.d2Column6.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.d2Column6, "d2Column6");
            this.d2Column6.Name = "d2Column6";
            this.d2Column6.ReadOnly = true;
            // 
            // d2Column7
            // 
            resources.ApplyResources(this.d2Column7, "d2Column7");
            this.d2Column7.Name = "d2Column7";
            this.d2Column7.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.d2Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // panelSelection
            // 
            this.panelSelection.Controls.Add(this.dataGridView1);
            this.panelSelection.Controls.Add(this.button1);
            this.panelSelection.Controls.Add(this.buttonSelectSourceDir);
            this.panelSelection.Controls.Add(this.textBoxSourceDir);
            this.panelSelection.Controls.Add(this.label2);
            resources.ApplyResources(this.panelSelection, "panelSelection");
            this.panelSelection.Name = "panelSelection";
            // 
            // panelFilterSearch
            // 
            this.panelFilterSearch.Controls.Add(this.textBox_TotalHits);
            this.panelFilterSearch.Controls.Add(this.textBox_FilterHits);
            this.panelFilterSearch.Controls.Add(this.label3);
            this.panelFilterSearch.Controls.Add(this.textBox_FilterSearch);
            this.panelFilterSearch.Controls.Add(this.dataGridView2);
            resources.ApplyResources(this.panelFilterSearch, "panelFilterSearch");
            this.panelFilterSearch.Name = "panelFilterSearch";
            // 
            // textBox_TotalHits
            // 
            resources.ApplyResources(this.textBox_TotalHits, "textBox_TotalHits");
            this.textBox_TotalHits.Name = "textBox_TotalHits";
            this.textBox_TotalHits.ReadOnly = true;
            // 
            // textBox_FilterHits
            // 
            resources.ApplyResources(this.textBox_FilterHits, "textBox_FilterHits");
            this.textBox_FilterHits.Name = "textBox_FilterHits";
            this.textBox_FilterHits.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBox_FilterSearch
            // 
            resources.ApplyResources(this.textBox_FilterSearch, "textBox_FilterSearch");
            this.textBox_FilterSearch.Name = "textBox_FilterSearch";
            this.textBox_FilterSearch.TextChanged += new System.EventHandler(this.textBox_FilterSearch_TextChanged);
            // 
            // checkBoxRotateWMBUSSeverId
            // 
            resources.ApplyResources(this.checkBoxRotateWMBUSSeverId, "checkBoxRotateWMBUSSeverId");
            this.checkBoxRotateWMBUSSeverId.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxRotateWMBUSSeverId.Name = "checkBoxRotateWMBUSSeverId";
            this.checkBoxRotateWMBUSSeverId.UseVisualStyleBackColor = true;
            this.checkBoxRotateWMBUSSeverId.CheckedChanged += new System.EventHandler(this.checkBoxRotateWMBUSSeverId_CheckedChanged);
            // 
            // rectangleShape1
            // 
            resources.ApplyResources(this.rectangleShape1, "rectangleShape1");
            this.rectangleShape1.Name = "rectangleShape1";
            // 
            // shapeContainer2
            // 
            resources.ApplyResources(this.shapeContainer2, "shapeContainer2");
            this.shapeContainer2.Name = "shapeContainer2";
            this.shapeContainer2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.rectangleShape1});
            this.shapeContainer2.TabStop = false;
            // 
            // pictureBox_Search
            // 
            resources.ApplyResources(this.pictureBox_Search, "pictureBox_Search");
            this.pictureBox_Search.Name = "pictureBox_Search";
            this.pictureBox_Search.TabStop = false;
            this.pictureBox_Search.Click += new System.EventHandler(this.pictureBox_Search_Click);
            this.pictureBox_Search.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Search_MouseDown);
            this.pictureBox_Search.MouseEnter += new System.EventHandler(this.pictureBox_Search_MouseEnter);
            this.pictureBox_Search.MouseLeave += new System.EventHandler(this.pictureBox_Search_MouseLeave);
            this.pictureBox_Search.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Search_MouseUp);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panelFilterSearch);
            this.Controls.Add(this.pictureBox_Search);
            this.Controls.Add(this.checkBoxRotateWMBUSSeverId);
            this.Controls.Add(this.panelSelection);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.shapeContainer2);
            this.Name = "UC_Template2_MeterSelection";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.panelSelection.ResumeLayout(false);
            this.panelSelection.PerformLayout();
            this.panelFilterSearch.ResumeLayout(false);
            this.panelFilterSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Search)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem wertClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markierteGeräteAuswählenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem markierteGeräteAbwählenToolStripMenuItem;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxSourceDir;
        private System.Windows.Forms.Button buttonSelectSourceDir;
        private System.Windows.Forms.DataGridView dataGridView2;
        private ExtendedControls.PictureboxExtended pictureBox_Search;
        private System.Windows.Forms.Panel panelSelection;
        private System.Windows.Forms.Panel panelFilterSearch;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_FilterSearch;
        private System.Windows.Forms.TextBox textBox_TotalHits;
        private System.Windows.Forms.TextBox textBox_FilterHits;
        private System.Windows.Forms.CheckBox checkBoxRotateWMBUSSeverId;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShape1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer2;
        private System.Windows.Forms.ToolStripMenuItem unfertigeGeräteAuswählenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem geräteAbwählenAlleToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn d1Column1;
        private DataGridViewColumnTextMark d1Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn d1Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn d1Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn d1Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn d1Column6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn d1Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn d2Column1;
        private DataGridViewColumnTextMark d2Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn d2Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn d2Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn d2Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn d2Column6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn d2Column7;
    }
}
