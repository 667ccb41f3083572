namespace MUCcontrol
{
	partial class RuleSets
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleSets));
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonRemoveRuleList = new System.Windows.Forms.Button();
            this.dataGridViewServerId = new System.Windows.Forms.DataGridView();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridViewRuleSets = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonRemoveRuleSet = new System.Windows.Forms.Button();
            this.buttonAddRuleSet = new System.Windows.Forms.Button();
            this.buttonRemoveServerId = new System.Windows.Forms.Button();
            this.buttonAddServerId = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.dataGridViewTP = new System.Windows.Forms.DataGridView();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonRemoveTP = new System.Windows.Forms.Button();
            this.buttonAddTP = new System.Windows.Forms.Button();
            this.buttonAddRuleList = new System.Windows.Forms.Button();
            this.dataGridViewRuleList = new System.Windows.Forms.DataGridView();
            this.label5 = new System.Windows.Forms.Label();
            this.dataGridViewActionList = new System.Windows.Forms.DataGridView();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonRemoveActionList = new System.Windows.Forms.Button();
            this.buttonAddActionList = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.ColumnServerIdIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnServerIdText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnServerIdEdit = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumnTPIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnTPDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnTPInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnTPPrior = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnTPRuleListCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumnTPAction = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumnRuleListIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnRuleList = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnRuleListActionListCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumnRuleListAction = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumnActionListIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnActionList = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumnActionListAction = new System.Windows.Forms.DataGridViewButtonColumn();
            this.ColumnRuleSetIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRuleSetFreeText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRuleSetServerIdCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRuleSetSaisonPrgCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRuleSetEdit = new System.Windows.Forms.DataGridViewButtonColumn();
            this.seasonPrgChart = new MUCcontrol.SeasonPrgChart();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewServerId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRuleSets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRuleList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewActionList)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRemoveRuleList
            // 
            resources.ApplyResources(this.buttonRemoveRuleList, "buttonRemoveRuleList");
            this.buttonRemoveRuleList.Name = "buttonRemoveRuleList";
            this.buttonRemoveRuleList.UseVisualStyleBackColor = true;
            this.buttonRemoveRuleList.Click += new System.EventHandler(this.buttonRemoveRuleList_Click);
            // 
            // dataGridViewServerId
            // 
            this.dataGridViewServerId.AllowUserToAddRows = false;
            this.dataGridViewServerId.AllowUserToResizeColumns = false;
            this.dataGridViewServerId.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewServerId.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewServerId, "dataGridViewServerId");
            this.dataGridViewServerId.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewServerId.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewServerId.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewServerId.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnServerIdIndex,
            this.ColumnServerIdText,
            this.ColumnServerIdEdit});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewServerId.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewServerId.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewServerId.MultiSelect = false;
            this.dataGridViewServerId.Name = "dataGridViewServerId";
            this.dataGridViewServerId.ReadOnly = true;
            this.dataGridViewServerId.RowHeadersVisible = false;
            this.dataGridViewServerId.RowTemplate.Height = 20;
            this.dataGridViewServerId.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewServerId.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewServerId_CellClick);
            this.dataGridViewServerId.SelectionChanged += new System.EventHandler(this.dataGridViewServerId_SelectionChanged);
            this.dataGridViewServerId.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewServerId_SortCompare);
            this.dataGridViewServerId.VisibleChanged += new System.EventHandler(this.dataGridViewServerId_VisibleChanged);
            this.dataGridViewServerId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewServerId_KeyDown);
            this.dataGridViewServerId.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewServerId_MouseDown);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dataGridViewRuleSets
            // 
            this.dataGridViewRuleSets.AllowUserToAddRows = false;
            this.dataGridViewRuleSets.AllowUserToResizeColumns = false;
            this.dataGridViewRuleSets.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewRuleSets.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewRuleSets.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRuleSets.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.dataGridViewRuleSets, "dataGridViewRuleSets");
            this.dataGridViewRuleSets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewRuleSets.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnRuleSetIndex,
            this.ColumnRuleSetFreeText,
            this.ColumnRuleSetServerIdCount,
            this.ColumnRuleSetSaisonPrgCount,
            this.ColumnRuleSetEdit});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewRuleSets.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewRuleSets.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewRuleSets.MultiSelect = false;
            this.dataGridViewRuleSets.Name = "dataGridViewRuleSets";
            this.dataGridViewRuleSets.ReadOnly = true;
            this.dataGridViewRuleSets.RowHeadersVisible = false;
            this.dataGridViewRuleSets.RowTemplate.Height = 20;
            this.dataGridViewRuleSets.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRuleSets.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRuleSets_CellClick);
            this.dataGridViewRuleSets.SelectionChanged += new System.EventHandler(this.dataGridViewRuleSets_SelectionChanged);
            this.dataGridViewRuleSets.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewRuleSets_SortCompare);
            this.dataGridViewRuleSets.VisibleChanged += new System.EventHandler(this.dataGridViewRuleSets_VisibleChanged);
            this.dataGridViewRuleSets.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewRuleSets_KeyDown);
            this.dataGridViewRuleSets.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewRuleSets_MouseDown);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonRemoveRuleSet
            // 
            resources.ApplyResources(this.buttonRemoveRuleSet, "buttonRemoveRuleSet");
            this.buttonRemoveRuleSet.Name = "buttonRemoveRuleSet";
            this.buttonRemoveRuleSet.UseVisualStyleBackColor = true;
            this.buttonRemoveRuleSet.Click += new System.EventHandler(this.buttonRemoveRuleSet_Click);
            // 
            // buttonAddRuleSet
            // 
            resources.ApplyResources(this.buttonAddRuleSet, "buttonAddRuleSet");
            this.buttonAddRuleSet.Name = "buttonAddRuleSet";
            this.buttonAddRuleSet.UseVisualStyleBackColor = true;
            this.buttonAddRuleSet.Click += new System.EventHandler(this.buttonAddRuleSet_Click);
            // 
            // buttonRemoveServerId
            // 
            resources.ApplyResources(this.buttonRemoveServerId, "buttonRemoveServerId");
            this.buttonRemoveServerId.Name = "buttonRemoveServerId";
            this.buttonRemoveServerId.UseVisualStyleBackColor = true;
            this.buttonRemoveServerId.Click += new System.EventHandler(this.buttonRemoveServerId_Click);
            // 
            // buttonAddServerId
            // 
            resources.ApplyResources(this.buttonAddServerId, "buttonAddServerId");
            this.buttonAddServerId.Name = "buttonAddServerId";
            this.buttonAddServerId.UseVisualStyleBackColor = true;
            this.buttonAddServerId.Click += new System.EventHandler(this.buttonAddServerId_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // dataGridViewTP
            // 
            this.dataGridViewTP.AllowUserToAddRows = false;
            this.dataGridViewTP.AllowUserToResizeColumns = false;
            this.dataGridViewTP.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewTP.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewTP.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTP.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.dataGridViewTP, "dataGridViewTP");
            this.dataGridViewTP.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewTP.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnTPIndex,
            this.dataGridViewTextBoxColumnTPDate,
            this.dataGridViewTextBoxColumnTPInfo,
            this.dataGridViewTextBoxColumnTPPrior,
            this.dataGridViewTextBoxColumnTPRuleListCount,
            this.dataGridViewButtonColumnTPAction});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTP.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewTP.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewTP.MultiSelect = false;
            this.dataGridViewTP.Name = "dataGridViewTP";
            this.dataGridViewTP.ReadOnly = true;
            this.dataGridViewTP.RowHeadersVisible = false;
            this.dataGridViewTP.RowTemplate.Height = 20;
            this.dataGridViewTP.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTP.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTP_CellClick);
            this.dataGridViewTP.SelectionChanged += new System.EventHandler(this.dataGridViewTP_SelectionChanged);
            this.dataGridViewTP.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewTP_SortCompare);
            this.dataGridViewTP.VisibleChanged += new System.EventHandler(this.dataGridViewTP_VisibleChanged);
            this.dataGridViewTP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewTP_KeyDown);
            this.dataGridViewTP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewTP_MouseDown);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // buttonRemoveTP
            // 
            resources.ApplyResources(this.buttonRemoveTP, "buttonRemoveTP");
            this.buttonRemoveTP.Name = "buttonRemoveTP";
            this.buttonRemoveTP.UseVisualStyleBackColor = true;
            this.buttonRemoveTP.Click += new System.EventHandler(this.buttonRemoveTP_Click);
            // 
            // buttonAddTP
            // 
            resources.ApplyResources(this.buttonAddTP, "buttonAddTP");
            this.buttonAddTP.Name = "buttonAddTP";
            this.buttonAddTP.UseVisualStyleBackColor = true;
            this.buttonAddTP.Click += new System.EventHandler(this.buttonAddTP_Click);
            // 
            // buttonAddRuleList
            // 
            resources.ApplyResources(this.buttonAddRuleList, "buttonAddRuleList");
            this.buttonAddRuleList.Name = "buttonAddRuleList";
            this.buttonAddRuleList.UseVisualStyleBackColor = true;
            this.buttonAddRuleList.Click += new System.EventHandler(this.buttonAddRuleList_Click);
            // 
            // dataGridViewRuleList
            // 
            this.dataGridViewRuleList.AllowUserToAddRows = false;
            this.dataGridViewRuleList.AllowUserToResizeColumns = false;
            this.dataGridViewRuleList.AllowUserToResizeRows = false;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle10.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewRuleList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.dataGridViewRuleList, "dataGridViewRuleList");
            this.dataGridViewRuleList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewRuleList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewRuleList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewRuleList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnRuleListIndex,
            this.dataGridViewTextBoxColumnRuleList,
            this.dataGridViewTextBoxColumnRuleListActionListCount,
            this.dataGridViewButtonColumnRuleListAction});
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewRuleList.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewRuleList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewRuleList.MultiSelect = false;
            this.dataGridViewRuleList.Name = "dataGridViewRuleList";
            this.dataGridViewRuleList.ReadOnly = true;
            this.dataGridViewRuleList.RowHeadersVisible = false;
            this.dataGridViewRuleList.RowTemplate.Height = 20;
            this.dataGridViewRuleList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRuleList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRuleList_CellClick);
            this.dataGridViewRuleList.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewRuleList_CellMouseUp);
            this.dataGridViewRuleList.SelectionChanged += new System.EventHandler(this.dataGridViewRuleList_SelectionChanged);
            this.dataGridViewRuleList.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewRuleList_SortCompare);
            this.dataGridViewRuleList.VisibleChanged += new System.EventHandler(this.dataGridViewRuleList_VisibleChanged);
            this.dataGridViewRuleList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewRuleList_KeyDown);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // dataGridViewActionList
            // 
            this.dataGridViewActionList.AllowUserToAddRows = false;
            this.dataGridViewActionList.AllowUserToResizeColumns = false;
            this.dataGridViewActionList.AllowUserToResizeRows = false;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle13.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewActionList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle13;
            resources.ApplyResources(this.dataGridViewActionList, "dataGridViewActionList");
            this.dataGridViewActionList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle14.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewActionList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewActionList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewActionList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumnActionListIndex,
            this.dataGridViewTextBoxColumnActionList,
            this.dataGridViewButtonColumnActionListAction});
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewActionList.DefaultCellStyle = dataGridViewCellStyle15;
            this.dataGridViewActionList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewActionList.MultiSelect = false;
            this.dataGridViewActionList.Name = "dataGridViewActionList";
            this.dataGridViewActionList.ReadOnly = true;
            this.dataGridViewActionList.RowHeadersVisible = false;
            this.dataGridViewActionList.RowTemplate.Height = 20;
            this.dataGridViewActionList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewActionList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewActionList_CellClick);
            this.dataGridViewActionList.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewActionList_CellMouseUp);
            this.dataGridViewActionList.SelectionChanged += new System.EventHandler(this.dataGridViewActionList_SelectionChanged);
            this.dataGridViewActionList.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewActionList_SortCompare);
            this.dataGridViewActionList.VisibleChanged += new System.EventHandler(this.dataGridViewActionList_VisibleChanged);
            this.dataGridViewActionList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewActionList_KeyDown);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // buttonRemoveActionList
            // 
            resources.ApplyResources(this.buttonRemoveActionList, "buttonRemoveActionList");
            this.buttonRemoveActionList.Name = "buttonRemoveActionList";
            this.buttonRemoveActionList.UseVisualStyleBackColor = true;
            this.buttonRemoveActionList.Click += new System.EventHandler(this.buttonRemoveActionList_Click);
            // 
            // buttonAddActionList
            // 
            resources.ApplyResources(this.buttonAddActionList, "buttonAddActionList");
            this.buttonAddActionList.Name = "buttonAddActionList";
            this.buttonAddActionList.UseVisualStyleBackColor = true;
            this.buttonAddActionList.Click += new System.EventHandler(this.buttonAddActionList_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = false;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.buttonOk);
            this.panel1.Controls.Add(this.buttonBack);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // ColumnServerIdIndex
            // 
            resources.ApplyResources(this.ColumnServerIdIndex, "ColumnServerIdIndex");
            this.ColumnServerIdIndex.Name = "ColumnServerIdIndex";
            this.ColumnServerIdIndex.ReadOnly = true;
            // 
            // ColumnServerIdText
            // 
            this.ColumnServerIdText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnServerIdText, "ColumnServerIdText");
            this.ColumnServerIdText.Name = "ColumnServerIdText";
            this.ColumnServerIdText.ReadOnly = true;
            // 
            // ColumnServerIdEdit
            // 
            resources.ApplyResources(this.ColumnServerIdEdit, "ColumnServerIdEdit");
            this.ColumnServerIdEdit.Name = "ColumnServerIdEdit";
            this.ColumnServerIdEdit.ReadOnly = true;
            this.ColumnServerIdEdit.Text = "Edit";
            // 
            // dataGridViewTextBoxColumnTPIndex
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnTPIndex, "dataGridViewTextBoxColumnTPIndex");
            this.dataGridViewTextBoxColumnTPIndex.Name = "dataGridViewTextBoxColumnTPIndex";
            this.dataGridViewTextBoxColumnTPIndex.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumnTPDate
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnTPDate, "dataGridViewTextBoxColumnTPDate");
            this.dataGridViewTextBoxColumnTPDate.Name = "dataGridViewTextBoxColumnTPDate";
            this.dataGridViewTextBoxColumnTPDate.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumnTPInfo
            // 
            this.dataGridViewTextBoxColumnTPInfo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumnTPInfo, "dataGridViewTextBoxColumnTPInfo");
            this.dataGridViewTextBoxColumnTPInfo.Name = "dataGridViewTextBoxColumnTPInfo";
            this.dataGridViewTextBoxColumnTPInfo.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumnTPPrior
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnTPPrior, "dataGridViewTextBoxColumnTPPrior");
            this.dataGridViewTextBoxColumnTPPrior.Name = "dataGridViewTextBoxColumnTPPrior";
            this.dataGridViewTextBoxColumnTPPrior.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumnTPRuleListCount
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnTPRuleListCount, "dataGridViewTextBoxColumnTPRuleListCount");
            this.dataGridViewTextBoxColumnTPRuleListCount.Name = "dataGridViewTextBoxColumnTPRuleListCount";
            this.dataGridViewTextBoxColumnTPRuleListCount.ReadOnly = true;
            // 
            // dataGridViewButtonColumnTPAction
            // 
            resources.ApplyResources(this.dataGridViewButtonColumnTPAction, "dataGridViewButtonColumnTPAction");
            this.dataGridViewButtonColumnTPAction.Name = "dataGridViewButtonColumnTPAction";
            this.dataGridViewButtonColumnTPAction.ReadOnly = true;
            this.dataGridViewButtonColumnTPAction.Text = "Edit";
            // 
            // dataGridViewTextBoxColumnRuleListIndex
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnRuleListIndex, "dataGridViewTextBoxColumnRuleListIndex");
            this.dataGridViewTextBoxColumnRuleListIndex.Name = "dataGridViewTextBoxColumnRuleListIndex";
            this.dataGridViewTextBoxColumnRuleListIndex.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumnRuleList
            // 
            this.dataGridViewTextBoxColumnRuleList.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumnRuleList, "dataGridViewTextBoxColumnRuleList");
            this.dataGridViewTextBoxColumnRuleList.Name = "dataGridViewTextBoxColumnRuleList";
            this.dataGridViewTextBoxColumnRuleList.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumnRuleListActionListCount
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnRuleListActionListCount, "dataGridViewTextBoxColumnRuleListActionListCount");
            this.dataGridViewTextBoxColumnRuleListActionListCount.Name = "dataGridViewTextBoxColumnRuleListActionListCount";
            this.dataGridViewTextBoxColumnRuleListActionListCount.ReadOnly = true;
            // 
            // dataGridViewButtonColumnRuleListAction
            // 
            resources.ApplyResources(this.dataGridViewButtonColumnRuleListAction, "dataGridViewButtonColumnRuleListAction");
            this.dataGridViewButtonColumnRuleListAction.Name = "dataGridViewButtonColumnRuleListAction";
            this.dataGridViewButtonColumnRuleListAction.ReadOnly = true;
            this.dataGridViewButtonColumnRuleListAction.Text = "Edit";
            // 
            // dataGridViewTextBoxColumnActionListIndex
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnActionListIndex, "dataGridViewTextBoxColumnActionListIndex");
            this.dataGridViewTextBoxColumnActionListIndex.Name = "dataGridViewTextBoxColumnActionListIndex";
            this.dataGridViewTextBoxColumnActionListIndex.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumnActionList
            // 
            this.dataGridViewTextBoxColumnActionList.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumnActionList, "dataGridViewTextBoxColumnActionList");
            this.dataGridViewTextBoxColumnActionList.Name = "dataGridViewTextBoxColumnActionList";
            this.dataGridViewTextBoxColumnActionList.ReadOnly = true;
            // 
            // dataGridViewButtonColumnActionListAction
            // 
            resources.ApplyResources(this.dataGridViewButtonColumnActionListAction, "dataGridViewButtonColumnActionListAction");
            this.dataGridViewButtonColumnActionListAction.Name = "dataGridViewButtonColumnActionListAction";
            this.dataGridViewButtonColumnActionListAction.ReadOnly = true;
            this.dataGridViewButtonColumnActionListAction.Text = "Edit";
            // 
            // ColumnRuleSetIndex
            // 
            resources.ApplyResources(this.ColumnRuleSetIndex, "ColumnRuleSetIndex");
            this.ColumnRuleSetIndex.Name = "ColumnRuleSetIndex";
            this.ColumnRuleSetIndex.ReadOnly = true;
            // 
            // ColumnRuleSetFreeText
            // 
            this.ColumnRuleSetFreeText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnRuleSetFreeText, "ColumnRuleSetFreeText");
            this.ColumnRuleSetFreeText.Name = "ColumnRuleSetFreeText";
            this.ColumnRuleSetFreeText.ReadOnly = true;
            // 
            // ColumnRuleSetServerIdCount
            // 
            resources.ApplyResources(this.ColumnRuleSetServerIdCount, "ColumnRuleSetServerIdCount");
            this.ColumnRuleSetServerIdCount.Name = "ColumnRuleSetServerIdCount";
            this.ColumnRuleSetServerIdCount.ReadOnly = true;
            // 
            // ColumnRuleSetSaisonPrgCount
            // 
            resources.ApplyResources(this.ColumnRuleSetSaisonPrgCount, "ColumnRuleSetSaisonPrgCount");
            this.ColumnRuleSetSaisonPrgCount.Name = "ColumnRuleSetSaisonPrgCount";
            this.ColumnRuleSetSaisonPrgCount.ReadOnly = true;
            // 
            // ColumnRuleSetEdit
            // 
            resources.ApplyResources(this.ColumnRuleSetEdit, "ColumnRuleSetEdit");
            this.ColumnRuleSetEdit.Name = "ColumnRuleSetEdit";
            this.ColumnRuleSetEdit.ReadOnly = true;
            this.ColumnRuleSetEdit.Text = "Edit";
            // 
            // seasonPrgChart
            // 
            resources.ApplyResources(this.seasonPrgChart, "seasonPrgChart");
            this.seasonPrgChart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.seasonPrgChart.ListOfRulesSets = null;
            this.seasonPrgChart.Name = "seasonPrgChart";
            // 
            // RuleSets
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonRemoveActionList);
            this.Controls.Add(this.buttonAddActionList);
            this.Controls.Add(this.dataGridViewActionList);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.buttonRemoveRuleList);
            this.Controls.Add(this.buttonAddRuleList);
            this.Controls.Add(this.dataGridViewRuleList);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonRemoveTP);
            this.Controls.Add(this.buttonAddTP);
            this.Controls.Add(this.dataGridViewTP);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.seasonPrgChart);
            this.Controls.Add(this.buttonRemoveServerId);
            this.Controls.Add(this.buttonAddServerId);
            this.Controls.Add(this.buttonRemoveRuleSet);
            this.Controls.Add(this.buttonAddRuleSet);
            this.Controls.Add(this.dataGridViewRuleSets);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridViewServerId);
            this.Controls.Add(this.label2);
            this.Name = "RuleSets";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewServerId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRuleSets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRuleList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewActionList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewServerId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dataGridViewRuleSets;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonRemoveRuleSet;
        private System.Windows.Forms.Button buttonAddRuleSet;
        private System.Windows.Forms.Button buttonRemoveServerId;
        private System.Windows.Forms.Button buttonAddServerId;
		private SeasonPrgChart seasonPrgChart;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DataGridView dataGridViewTP;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button buttonRemoveTP;
		private System.Windows.Forms.Button buttonAddTP;
		private System.Windows.Forms.Button buttonAddRuleList;
		private System.Windows.Forms.DataGridView dataGridViewRuleList;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.DataGridView dataGridViewActionList;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button buttonRemoveActionList;
		private System.Windows.Forms.Button buttonAddActionList;
		private System.Windows.Forms.Button buttonRemoveRuleList;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnServerIdIndex;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnServerIdText;
		private System.Windows.Forms.DataGridViewButtonColumn ColumnServerIdEdit;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnTPIndex;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnTPDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnTPInfo;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnTPPrior;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnTPRuleListCount;
		private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumnTPAction;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnRuleListIndex;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnRuleList;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnRuleListActionListCount;
		private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumnRuleListAction;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRuleSetIndex;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRuleSetFreeText;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRuleSetServerIdCount;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRuleSetSaisonPrgCount;
		private System.Windows.Forms.DataGridViewButtonColumn ColumnRuleSetEdit;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnActionListIndex;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnActionList;
		private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumnActionListAction;
    }
}
