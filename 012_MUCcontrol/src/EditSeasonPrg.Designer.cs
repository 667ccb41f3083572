namespace MUCcontrol
{
    partial class EditSeasonPrg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSeasonPrg));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.tabControlChoice = new System.Windows.Forms.TabControl();
            this.tabPageRS1 = new System.Windows.Forms.TabPage();
            this.dataGridViewTarifPriceCombo = new System.Windows.Forms.DataGridView();
            this.ColumnTarifPriceIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTarifPriceTarifNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTarifPricePricevalue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTarifPriceEdit = new System.Windows.Forms.DataGridViewButtonColumn();
            this.labelTap1_2 = new System.Windows.Forms.Label();
            this.labelTap1_3 = new System.Windows.Forms.Label();
            this.radioButtonSingelActionFALSE = new System.Windows.Forms.RadioButton();
            this.radioButtonSingelActionTRUE = new System.Windows.Forms.RadioButton();
            this.labelStartTime = new System.Windows.Forms.Label();
            this.dateTimePickerStartTime = new System.Windows.Forms.DateTimePicker();
            this.labelTap1_1 = new System.Windows.Forms.Label();
            this.textBoxIndex = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelTap1_X = new System.Windows.Forms.Label();
            this.buttonRemoveTarifPriceCombo = new System.Windows.Forms.Button();
            this.buttonAddTarifPriceCombo = new System.Windows.Forms.Button();
            this.tabPageRS2 = new System.Windows.Forms.TabPage();
            this.groupBoxTap2_1 = new System.Windows.Forms.GroupBox();
            this.buttonTap2_Abort = new System.Windows.Forms.Button();
            this.textBoxPrice = new System.Windows.Forms.TextBox();
            this.buttonTap2_Ok = new System.Windows.Forms.Button();
            this.textBoxTarifNo = new System.Windows.Forms.TextBox();
            this.labelTap2_2 = new System.Windows.Forms.Label();
            this.labelTap2_1 = new System.Windows.Forms.Label();
            this.Cover_Panel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControlChoice.SuspendLayout();
            this.tabPageRS1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTarifPriceCombo)).BeginInit();
            this.panel3.SuspendLayout();
            this.tabPageRS2.SuspendLayout();
            this.groupBoxTap2_1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonAbort
            // 
            resources.ApplyResources(this.buttonAbort, "buttonAbort");
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.UseVisualStyleBackColor = true;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // tabControlChoice
            // 
            resources.ApplyResources(this.tabControlChoice, "tabControlChoice");
            this.tabControlChoice.Controls.Add(this.tabPageRS1);
            this.tabControlChoice.Controls.Add(this.tabPageRS2);
            this.tabControlChoice.Name = "tabControlChoice";
            this.tabControlChoice.SelectedIndex = 0;
            this.tabControlChoice.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlChoice_Selected);
            // 
            // tabPageRS1
            // 
            resources.ApplyResources(this.tabPageRS1, "tabPageRS1");
            this.tabPageRS1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageRS1.Controls.Add(this.buttonRemoveTarifPriceCombo);
            this.tabPageRS1.Controls.Add(this.buttonAddTarifPriceCombo);
            this.tabPageRS1.Controls.Add(this.dataGridViewTarifPriceCombo);
            this.tabPageRS1.Controls.Add(this.labelTap1_2);
            this.tabPageRS1.Controls.Add(this.labelTap1_3);
            this.tabPageRS1.Controls.Add(this.radioButtonSingelActionFALSE);
            this.tabPageRS1.Controls.Add(this.radioButtonSingelActionTRUE);
            this.tabPageRS1.Controls.Add(this.labelStartTime);
            this.tabPageRS1.Controls.Add(this.dateTimePickerStartTime);
            this.tabPageRS1.Controls.Add(this.labelTap1_1);
            this.tabPageRS1.Controls.Add(this.textBoxIndex);
            this.tabPageRS1.Controls.Add(this.panel3);
            this.tabPageRS1.Name = "tabPageRS1";
            this.tabPageRS1.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTarifPriceCombo
            // 
            resources.ApplyResources(this.dataGridViewTarifPriceCombo, "dataGridViewTarifPriceCombo");
            this.dataGridViewTarifPriceCombo.AllowUserToAddRows = false;
            this.dataGridViewTarifPriceCombo.AllowUserToResizeColumns = false;
            this.dataGridViewTarifPriceCombo.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewTarifPriceCombo.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTarifPriceCombo.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTarifPriceCombo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTarifPriceCombo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewTarifPriceCombo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnTarifPriceIndex,
            this.ColumnTarifPriceTarifNo,
            this.ColumnTarifPricePricevalue,
            this.ColumnTarifPriceEdit});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTarifPriceCombo.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTarifPriceCombo.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewTarifPriceCombo.MultiSelect = false;
            this.dataGridViewTarifPriceCombo.Name = "dataGridViewTarifPriceCombo";
            this.dataGridViewTarifPriceCombo.ReadOnly = true;
            this.dataGridViewTarifPriceCombo.RowHeadersVisible = false;
            this.dataGridViewTarifPriceCombo.RowTemplate.Height = 20;
            this.dataGridViewTarifPriceCombo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTarifPriceCombo.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTarifPriceCombo_CellClick);
            this.dataGridViewTarifPriceCombo.SelectionChanged += new System.EventHandler(this.dataGridViewTarifPriceCombo_SelectionChanged);
            this.dataGridViewTarifPriceCombo.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewTarifPriceCombo_SortCompare);
            this.dataGridViewTarifPriceCombo.VisibleChanged += new System.EventHandler(this.dataGridViewTarifPriceCombo_VisibleChanged);
            this.dataGridViewTarifPriceCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewTarifPriceCombo_KeyDown);
            this.dataGridViewTarifPriceCombo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewTarifPriceCombo_MouseDown);
            // 
            // ColumnTarifPriceIndex
            // 
            resources.ApplyResources(this.ColumnTarifPriceIndex, "ColumnTarifPriceIndex");
            this.ColumnTarifPriceIndex.Name = "ColumnTarifPriceIndex";
            this.ColumnTarifPriceIndex.ReadOnly = true;
            // 
            // ColumnTarifPriceTarifNo
            // 
            this.ColumnTarifPriceTarifNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnTarifPriceTarifNo, "ColumnTarifPriceTarifNo");
            this.ColumnTarifPriceTarifNo.Name = "ColumnTarifPriceTarifNo";
            this.ColumnTarifPriceTarifNo.ReadOnly = true;
            // 
            // ColumnTarifPricePricevalue
            // 
            resources.ApplyResources(this.ColumnTarifPricePricevalue, "ColumnTarifPricePricevalue");
            this.ColumnTarifPricePricevalue.Name = "ColumnTarifPricePricevalue";
            this.ColumnTarifPricePricevalue.ReadOnly = true;
            // 
            // ColumnTarifPriceEdit
            // 
            resources.ApplyResources(this.ColumnTarifPriceEdit, "ColumnTarifPriceEdit");
            this.ColumnTarifPriceEdit.Name = "ColumnTarifPriceEdit";
            this.ColumnTarifPriceEdit.ReadOnly = true;
            this.ColumnTarifPriceEdit.Text = "Edit";
            // 
            // labelTap1_2
            // 
            resources.ApplyResources(this.labelTap1_2, "labelTap1_2");
            this.labelTap1_2.Name = "labelTap1_2";
            // 
            // labelTap1_3
            // 
            resources.ApplyResources(this.labelTap1_3, "labelTap1_3");
            this.labelTap1_3.Name = "labelTap1_3";
            // 
            // radioButtonSingelActionFALSE
            // 
            resources.ApplyResources(this.radioButtonSingelActionFALSE, "radioButtonSingelActionFALSE");
            this.radioButtonSingelActionFALSE.Checked = true;
            this.radioButtonSingelActionFALSE.Name = "radioButtonSingelActionFALSE";
            this.radioButtonSingelActionFALSE.TabStop = true;
            this.radioButtonSingelActionFALSE.UseVisualStyleBackColor = true;
            // 
            // radioButtonSingelActionTRUE
            // 
            resources.ApplyResources(this.radioButtonSingelActionTRUE, "radioButtonSingelActionTRUE");
            this.radioButtonSingelActionTRUE.Name = "radioButtonSingelActionTRUE";
            this.radioButtonSingelActionTRUE.UseVisualStyleBackColor = true;
            // 
            // labelStartTime
            // 
            resources.ApplyResources(this.labelStartTime, "labelStartTime");
            this.labelStartTime.Name = "labelStartTime";
            // 
            // dateTimePickerStartTime
            // 
            resources.ApplyResources(this.dateTimePickerStartTime, "dateTimePickerStartTime");
            this.dateTimePickerStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStartTime.Name = "dateTimePickerStartTime";
            // 
            // labelTap1_1
            // 
            resources.ApplyResources(this.labelTap1_1, "labelTap1_1");
            this.labelTap1_1.Name = "labelTap1_1";
            // 
            // textBoxIndex
            // 
            resources.ApplyResources(this.textBoxIndex, "textBoxIndex");
            this.textBoxIndex.Name = "textBoxIndex";
            this.textBoxIndex.ReadOnly = true;
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.labelTap1_X);
            this.panel3.Name = "panel3";
            // 
            // labelTap1_X
            // 
            resources.ApplyResources(this.labelTap1_X, "labelTap1_X");
            this.labelTap1_X.Name = "labelTap1_X";
            // 
            // buttonRemoveTarifPriceCombo
            // 
            resources.ApplyResources(this.buttonRemoveTarifPriceCombo, "buttonRemoveTarifPriceCombo");
            this.buttonRemoveTarifPriceCombo.Name = "buttonRemoveTarifPriceCombo";
            this.buttonRemoveTarifPriceCombo.UseVisualStyleBackColor = true;
            this.buttonRemoveTarifPriceCombo.Click += new System.EventHandler(this.buttonRemoveTarifPriceCombo_Click);
            // 
            // buttonAddTarifPriceCombo
            // 
            resources.ApplyResources(this.buttonAddTarifPriceCombo, "buttonAddTarifPriceCombo");
            this.buttonAddTarifPriceCombo.Name = "buttonAddTarifPriceCombo";
            this.buttonAddTarifPriceCombo.UseVisualStyleBackColor = true;
            this.buttonAddTarifPriceCombo.Click += new System.EventHandler(this.buttonAddTarifPriceCombo_Click);
            // 
            // tabPageRS2
            // 
            resources.ApplyResources(this.tabPageRS2, "tabPageRS2");
            this.tabPageRS2.Controls.Add(this.groupBoxTap2_1);
            this.tabPageRS2.Name = "tabPageRS2";
            this.tabPageRS2.UseVisualStyleBackColor = true;
            // 
            // groupBoxTap2_1
            // 
            resources.ApplyResources(this.groupBoxTap2_1, "groupBoxTap2_1");
            this.groupBoxTap2_1.Controls.Add(this.labelTap2_1);
            this.groupBoxTap2_1.Controls.Add(this.label1);
            this.groupBoxTap2_1.Controls.Add(this.buttonTap2_Abort);
            this.groupBoxTap2_1.Controls.Add(this.textBoxPrice);
            this.groupBoxTap2_1.Controls.Add(this.buttonTap2_Ok);
            this.groupBoxTap2_1.Controls.Add(this.textBoxTarifNo);
            this.groupBoxTap2_1.Controls.Add(this.labelTap2_2);
            this.groupBoxTap2_1.Name = "groupBoxTap2_1";
            this.groupBoxTap2_1.TabStop = false;
            // 
            // buttonTap2_Abort
            // 
            resources.ApplyResources(this.buttonTap2_Abort, "buttonTap2_Abort");
            this.buttonTap2_Abort.Name = "buttonTap2_Abort";
            this.buttonTap2_Abort.UseVisualStyleBackColor = true;
            this.buttonTap2_Abort.Click += new System.EventHandler(this.buttonTap2_Abort_Click);
            // 
            // textBoxPrice
            // 
            resources.ApplyResources(this.textBoxPrice, "textBoxPrice");
            this.textBoxPrice.Name = "textBoxPrice";
            this.textBoxPrice.TextChanged += new System.EventHandler(this.textBoxPrice_TextChanged);
            // 
            // buttonTap2_Ok
            // 
            resources.ApplyResources(this.buttonTap2_Ok, "buttonTap2_Ok");
            this.buttonTap2_Ok.Name = "buttonTap2_Ok";
            this.buttonTap2_Ok.UseVisualStyleBackColor = true;
            this.buttonTap2_Ok.Click += new System.EventHandler(this.buttonTap2_Ok_Click);
            // 
            // textBoxTarifNo
            // 
            resources.ApplyResources(this.textBoxTarifNo, "textBoxTarifNo");
            this.textBoxTarifNo.Name = "textBoxTarifNo";
            this.textBoxTarifNo.TextChanged += new System.EventHandler(this.textBoxTarifNo_TextChanged);
            // 
            // labelTap2_2
            // 
            resources.ApplyResources(this.labelTap2_2, "labelTap2_2");
            this.labelTap2_2.Name = "labelTap2_2";
            // 
            // labelTap2_1
            // 
            resources.ApplyResources(this.labelTap2_1, "labelTap2_1");
            this.labelTap2_1.Name = "labelTap2_1";
            // 
            // Cover_Panel
            // 
            resources.ApplyResources(this.Cover_Panel, "Cover_Panel");
            this.Cover_Panel.Name = "Cover_Panel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // EditSeasonPrg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.Cover_Panel);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControlChoice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "EditSeasonPrg";
            this.ShowIcon = false;
            this.tabControlChoice.ResumeLayout(false);
            this.tabPageRS1.ResumeLayout(false);
            this.tabPageRS1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTarifPriceCombo)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPageRS2.ResumeLayout(false);
            this.groupBoxTap2_1.ResumeLayout(false);
            this.groupBoxTap2_1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.TabControl tabControlChoice;
        private System.Windows.Forms.TabPage tabPageRS1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelTap1_X;
        private System.Windows.Forms.Label labelTap1_1;
        private System.Windows.Forms.TextBox textBoxIndex;
        private System.Windows.Forms.Panel Cover_Panel;
        private System.Windows.Forms.Label labelStartTime;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartTime;
        private System.Windows.Forms.RadioButton radioButtonSingelActionTRUE;
        private System.Windows.Forms.RadioButton radioButtonSingelActionFALSE;
        private System.Windows.Forms.Label labelTap1_3;
        private System.Windows.Forms.DataGridView dataGridViewTarifPriceCombo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTarifPriceIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTarifPriceTarifNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTarifPricePricevalue;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnTarifPriceEdit;
        private System.Windows.Forms.Label labelTap1_2;
        private System.Windows.Forms.Button buttonRemoveTarifPriceCombo;
        private System.Windows.Forms.Button buttonAddTarifPriceCombo;
        private System.Windows.Forms.TabPage tabPageRS2;
        private System.Windows.Forms.Label labelTap2_1;
        private System.Windows.Forms.TextBox textBoxPrice;
        private System.Windows.Forms.Label labelTap2_2;
        private System.Windows.Forms.TextBox textBoxTarifNo;
        private System.Windows.Forms.Button buttonTap2_Abort;
        private System.Windows.Forms.Button buttonTap2_Ok;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBoxTap2_1;
    }
}
