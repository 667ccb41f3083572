using System.Drawing;
using System.Windows.Forms;

namespace MUCcontrol
{
    /// <summary>
    /// The controls of the season and switching-rule page, which its other parts use: the rule
    /// definitions and the action definitions, each a list with add/remove, the button that opens
    /// the rule sets, and the apply button.
    /// </summary>
    public partial class UC_SaisonRules : UCtrlPage
    {
        public delegate void RefreshControllerDelegate(CommandMode mode);
        /// <summary>
        /// Asked to read the rules again after data was loaded from a file.
        /// </summary>
        public event RefreshControllerDelegate RefreshController;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.groupBox1 = new GroupBox();
            this.dataGridViewRuleDefinitions = new DataGridView();
            this.ColumnRuleIndex = new DataGridViewTextBoxColumn();
            this.ColumnRuleTriggerTimeValue = new DataGridViewTextBoxColumn();
            this.ColumnRuleInfo = new DataGridViewTextBoxColumn();
            this.ColumnRuleDefEdit = new DataGridViewButtonColumn();
            this.buttonAddRule = new Button();
            this.buttonRemoveRule = new Button();
            this.groupBox2 = new GroupBox();
            this.dataGridViewActionDefinitions = new DataGridView();
            this.ColumnActionIndex = new DataGridViewTextBoxColumn();
            this.ColumnActionType = new DataGridViewTextBoxColumn();
            this.ColumnActionInfo = new DataGridViewTextBoxColumn();
            this.ColumnActionEdit = new DataGridViewButtonColumn();
            this.buttonAddAction = new Button();
            this.buttonRemoveAction = new Button();
            this.groupBox3 = new GroupBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.buttonRulesets = new Button();
            this.button1 = new Button();
            this.SuspendLayout();

            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.label1.Location = new Point(300, 8);
            this.label1.Text = "Saison- und Regelverwaltung";
            this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);

            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Location = new Point(8, 30);
            this.tableLayoutPanel1.Size = new Size(720, 296);
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 1);

            SetUpGroup(this.groupBox1, "groupBox1", "Regeldefinitionen", this.dataGridViewRuleDefinitions, "dataGridViewRuleDefinitions",
                this.buttonAddRule, "buttonAddRule", this.buttonRemoveRule, "buttonRemoveRule");
            SetUpColumn(this.ColumnRuleIndex, "ColumnRuleIndex", "Nr.", 50);
            SetUpColumn(this.ColumnRuleTriggerTimeValue, "ColumnRuleTriggerTimeValue", "Typ", 120);
            SetUpColumn(this.ColumnRuleInfo, "ColumnRuleInfo", "Info", 380);
            this.ColumnRuleDefEdit.Name = "ColumnRuleDefEdit";
            this.ColumnRuleDefEdit.HeaderText = "";
            this.ColumnRuleDefEdit.Text = "...";
            this.ColumnRuleDefEdit.UseColumnTextForButtonValue = true;
            this.ColumnRuleDefEdit.Width = 40;
            this.dataGridViewRuleDefinitions.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnRuleIndex, this.ColumnRuleTriggerTimeValue, this.ColumnRuleInfo, this.ColumnRuleDefEdit });
            this.dataGridViewRuleDefinitions.CellClick += new DataGridViewCellEventHandler(this.dataGridViewRuleDefinitions_CellClick);
            this.dataGridViewRuleDefinitions.MouseDown += new MouseEventHandler(this.dataGridViewRuleDefinitions_MouseDown);
            this.dataGridViewRuleDefinitions.SelectionChanged += new System.EventHandler(this.dataGridViewRuleDefinitions_SelectionChanged);
            this.dataGridViewRuleDefinitions.KeyDown += new KeyEventHandler(this.dataGridViewRuleDefinitions_KeyDown);
            this.dataGridViewRuleDefinitions.SortCompare += new DataGridViewSortCompareEventHandler(this.dataGridViewRuleDefinitions_SortCompare);
            this.dataGridViewRuleDefinitions.VisibleChanged += new System.EventHandler(this.dataGridViewRuleDefinitions_VisibleChanged);
            this.buttonAddRule.Click += new System.EventHandler(this.buttonAddRule_Click);
            this.buttonRemoveRule.Click += new System.EventHandler(this.buttonRemoveRule_Click);

            SetUpGroup(this.groupBox2, "groupBox2", "Aktionsdefinitionen", this.dataGridViewActionDefinitions, "dataGridViewActionDefinitions",
                this.buttonAddAction, "buttonAddAction", this.buttonRemoveAction, "buttonRemoveAction");
            SetUpColumn(this.ColumnActionIndex, "ColumnActionIndex", "Nr.", 50);
            SetUpColumn(this.ColumnActionType, "ColumnActionType", "Typ", 120);
            SetUpColumn(this.ColumnActionInfo, "ColumnActionInfo", "Info", 380);
            this.ColumnActionEdit.Name = "ColumnActionEdit";
            this.ColumnActionEdit.HeaderText = "";
            this.ColumnActionEdit.Text = "...";
            this.ColumnActionEdit.UseColumnTextForButtonValue = true;
            this.ColumnActionEdit.Width = 40;
            this.dataGridViewActionDefinitions.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnActionIndex, this.ColumnActionType, this.ColumnActionInfo, this.ColumnActionEdit });
            this.dataGridViewActionDefinitions.CellClick += new DataGridViewCellEventHandler(this.dataGridViewActionDefinitions_CellClick);
            this.dataGridViewActionDefinitions.MouseDown += new MouseEventHandler(this.dataGridViewActionDefinitions_MouseDown);
            this.dataGridViewActionDefinitions.SelectionChanged += new System.EventHandler(this.dataGridViewActionDefinitions_SelectionChanged);
            this.dataGridViewActionDefinitions.KeyDown += new KeyEventHandler(this.dataGridViewActionDefinitions_KeyDown);
            this.dataGridViewActionDefinitions.SortCompare += new DataGridViewSortCompareEventHandler(this.dataGridViewActionDefinitions_SortCompare);
            this.dataGridViewActionDefinitions.VisibleChanged += new System.EventHandler(this.dataGridViewActionDefinitions_VisibleChanged);
            this.buttonAddAction.Click += new System.EventHandler(this.buttonAddActionList_Click);
            this.buttonRemoveAction.Click += new System.EventHandler(this.buttonRemoveActionList_Click);

            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Text = "Regelsätze";
            this.groupBox3.Location = new Point(8, 330);
            this.groupBox3.Size = new Size(590, 56);
            this.label4.Name = "label4";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(10, 24);
            this.label4.Text = "Regelsätze, Saison- und Tagesprogramme:";
            this.label5.Name = "label5";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(280, 24);
            this.buttonRulesets.Name = "buttonRulesets";
            this.buttonRulesets.Text = "Bearbeiten...";
            this.buttonRulesets.Location = new Point(460, 18);
            this.buttonRulesets.Size = new Size(120, 26);
            this.buttonRulesets.Enabled = false;
            this.buttonRulesets.Click += new System.EventHandler(this.buttonRulesets_Click);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.buttonRulesets);

            this.button1.Name = "button1";
            this.button1.Text = "Übernehmen";
            this.button1.Location = new Point(608, 348);
            this.button1.Size = new Size(120, 26);
            this.button1.Click += new System.EventHandler(this.button1_Click);

            this.Controls.Add(this.label1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.button1);
            this.Name = "UC_SaisonRules";
            this.Size = new Size(736, 390);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static void SetUpGroup(GroupBox group, string name, string text, DataGridView grid, string gridName,
            Button add, string addName, Button remove, string removeName)
        {
            group.Name = name;
            group.Text = text;
            group.Dock = DockStyle.Fill;
            grid.Name = gridName;
            grid.Location = new Point(8, 20);
            grid.Size = new Size(600, 120);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.MultiSelect = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            add.Name = addName;
            add.Text = "Hinzufügen";
            add.Location = new Point(616, 20);
            add.Size = new Size(90, 26);
            add.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            remove.Name = removeName;
            remove.Text = "Entfernen";
            remove.Location = new Point(616, 52);
            remove.Size = new Size(90, 26);
            remove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            group.Controls.Add(grid);
            group.Controls.Add(add);
            group.Controls.Add(remove);
        }

        private static void SetUpColumn(DataGridViewTextBoxColumn column, string name, string header, int width)
        {
            column.Name = name;
            column.HeaderText = header;
            column.Width = width;
            column.ReadOnly = true;
        }
    }
}
