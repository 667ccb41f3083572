namespace MUCcontrol
{
    partial class UC_PLC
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_PLC));
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxPLCParameters = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.numericUpDownPLC_HourSyncInterval = new System.Windows.Forms.NumericUpDown();
            this.labelPLC_HourSyncInterval = new System.Windows.Forms.Label();
            this.comboBoxPLC_Sendeleistung = new System.Windows.Forms.ComboBox();
            this.textBoxPLC_UtilityID = new System.Windows.Forms.TextBox();
            this.labelPLC_Sendeleistung = new System.Windows.Forms.Label();
            this.labelPLC_UtilityID = new System.Windows.Forms.Label();
            this.groupBoxPLCStatus = new System.Windows.Forms.GroupBox();
            this.textBoxPLCStatus_EndTimeOfSynchronisation = new System.Windows.Forms.TextBox();
            this.textBoxPLCStatus_ConnectsRemaining = new System.Windows.Forms.TextBox();
            this.labelPLCStatus_EndTimeOfSynchronisation = new System.Windows.Forms.Label();
            this.labelPLCStatus_ConnectsRemaining = new System.Windows.Forms.Label();
            this.textBoxPLCStatus_Dyn_SigQ = new System.Windows.Forms.TextBox();
            this.textBoxPLCStatus_Dyn_NW_ID = new System.Windows.Forms.TextBox();
            this.textBoxPLCStatus_Dyn_DSN = new System.Windows.Forms.TextBox();
            this.labelPLCStatus_Dyn_SigQ = new System.Windows.Forms.Label();
            this.labelPLCStatus_Dyn_NW_ID = new System.Windows.Forms.Label();
            this.labelPLCStatus_Dyn_DSN = new System.Windows.Forms.Label();
            this.groupBoxPLCParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_HourSyncInterval)).BeginInit();
            this.groupBoxPLCStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
            // 
            // groupBoxPLCParameters
            // 
            this.groupBoxPLCParameters.Controls.Add(this.numericUpDownPLC_HourSyncInterval);
            this.groupBoxPLCParameters.Controls.Add(this.labelPLC_HourSyncInterval);
            this.groupBoxPLCParameters.Controls.Add(this.comboBoxPLC_Sendeleistung);
            this.groupBoxPLCParameters.Controls.Add(this.textBoxPLC_UtilityID);
            this.groupBoxPLCParameters.Controls.Add(this.labelPLC_Sendeleistung);
            this.groupBoxPLCParameters.Controls.Add(this.labelPLC_UtilityID);
            resources.ApplyResources(this.groupBoxPLCParameters, "groupBoxPLCParameters");
            this.groupBoxPLCParameters.Name = "groupBoxPLCParameters";
            this.groupBoxPLCParameters.TabStop = false;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // numericUpDownPLC_HourSyncInterval
            // 
            resources.ApplyResources(this.numericUpDownPLC_HourSyncInterval, "numericUpDownPLC_HourSyncInterval");
            this.numericUpDownPLC_HourSyncInterval.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
            this.numericUpDownPLC_HourSyncInterval.Name = "numericUpDownPLC_HourSyncInterval";
            // 
            // labelPLC_HourSyncInterval
            // 
            resources.ApplyResources(this.labelPLC_HourSyncInterval, "labelPLC_HourSyncInterval");
            this.labelPLC_HourSyncInterval.Name = "labelPLC_HourSyncInterval";
            // 
            // comboBoxPLC_Sendeleistung
            // 
            this.comboBoxPLC_Sendeleistung.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("comboBoxPLC_Sendeleistung.AutoCompleteCustomSource"),
            resources.GetString("comboBoxPLC_Sendeleistung.AutoCompleteCustomSource1"),
            resources.GetString("comboBoxPLC_Sendeleistung.AutoCompleteCustomSource2"),
            resources.GetString("comboBoxPLC_Sendeleistung.AutoCompleteCustomSource3"),
            resources.GetString("comboBoxPLC_Sendeleistung.AutoCompleteCustomSource4"),
            resources.GetString("comboBoxPLC_Sendeleistung.AutoCompleteCustomSource5"),
            resources.GetString("comboBoxPLC_Sendeleistung.AutoCompleteCustomSource6")});
            this.comboBoxPLC_Sendeleistung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPLC_Sendeleistung.FormattingEnabled = true;
            this.comboBoxPLC_Sendeleistung.Items.AddRange(new object[] {
            resources.GetString("comboBoxPLC_Sendeleistung.Items"),
            resources.GetString("comboBoxPLC_Sendeleistung.Items1"),
            resources.GetString("comboBoxPLC_Sendeleistung.Items2"),
            resources.GetString("comboBoxPLC_Sendeleistung.Items3"),
            resources.GetString("comboBoxPLC_Sendeleistung.Items4"),
            resources.GetString("comboBoxPLC_Sendeleistung.Items5"),
            resources.GetString("comboBoxPLC_Sendeleistung.Items6")});
            resources.ApplyResources(this.comboBoxPLC_Sendeleistung, "comboBoxPLC_Sendeleistung");
            this.comboBoxPLC_Sendeleistung.Name = "comboBoxPLC_Sendeleistung";
            // 
            // textBoxPLC_UtilityID
            // 
            resources.ApplyResources(this.textBoxPLC_UtilityID, "textBoxPLC_UtilityID");
            this.textBoxPLC_UtilityID.Name = "textBoxPLC_UtilityID";
            // 
            // labelPLC_Sendeleistung
            // 
            resources.ApplyResources(this.labelPLC_Sendeleistung, "labelPLC_Sendeleistung");
            this.labelPLC_Sendeleistung.Name = "labelPLC_Sendeleistung";
            // 
            // labelPLC_UtilityID
            // 
            resources.ApplyResources(this.labelPLC_UtilityID, "labelPLC_UtilityID");
            this.labelPLC_UtilityID.Name = "labelPLC_UtilityID";
            // 
            // groupBoxPLCStatus
            // 
            this.groupBoxPLCStatus.Controls.Add(this.textBoxPLCStatus_EndTimeOfSynchronisation);
            this.groupBoxPLCStatus.Controls.Add(this.textBoxPLCStatus_ConnectsRemaining);
            this.groupBoxPLCStatus.Controls.Add(this.labelPLCStatus_EndTimeOfSynchronisation);
            this.groupBoxPLCStatus.Controls.Add(this.labelPLCStatus_ConnectsRemaining);
            this.groupBoxPLCStatus.Controls.Add(this.textBoxPLCStatus_Dyn_SigQ);
            this.groupBoxPLCStatus.Controls.Add(this.textBoxPLCStatus_Dyn_NW_ID);
            this.groupBoxPLCStatus.Controls.Add(this.textBoxPLCStatus_Dyn_DSN);
            this.groupBoxPLCStatus.Controls.Add(this.labelPLCStatus_Dyn_SigQ);
            this.groupBoxPLCStatus.Controls.Add(this.labelPLCStatus_Dyn_NW_ID);
            this.groupBoxPLCStatus.Controls.Add(this.labelPLCStatus_Dyn_DSN);
            resources.ApplyResources(this.groupBoxPLCStatus, "groupBoxPLCStatus");
            this.groupBoxPLCStatus.Name = "groupBoxPLCStatus";
            this.groupBoxPLCStatus.TabStop = false;
            // 
            // textBoxPLCStatus_EndTimeOfSynchronisation
            // 
            resources.ApplyResources(this.textBoxPLCStatus_EndTimeOfSynchronisation, "textBoxPLCStatus_EndTimeOfSynchronisation");
            this.textBoxPLCStatus_EndTimeOfSynchronisation.Name = "textBoxPLCStatus_EndTimeOfSynchronisation";
            // 
            // textBoxPLCStatus_ConnectsRemaining
            // 
            resources.ApplyResources(this.textBoxPLCStatus_ConnectsRemaining, "textBoxPLCStatus_ConnectsRemaining");
            this.textBoxPLCStatus_ConnectsRemaining.Name = "textBoxPLCStatus_ConnectsRemaining";
            // 
            // labelPLCStatus_EndTimeOfSynchronisation
            // 
            resources.ApplyResources(this.labelPLCStatus_EndTimeOfSynchronisation, "labelPLCStatus_EndTimeOfSynchronisation");
            this.labelPLCStatus_EndTimeOfSynchronisation.Name = "labelPLCStatus_EndTimeOfSynchronisation";
            // 
            // labelPLCStatus_ConnectsRemaining
            // 
            resources.ApplyResources(this.labelPLCStatus_ConnectsRemaining, "labelPLCStatus_ConnectsRemaining");
            this.labelPLCStatus_ConnectsRemaining.Name = "labelPLCStatus_ConnectsRemaining";
            // 
            // textBoxPLCStatus_Dyn_SigQ
            // 
            resources.ApplyResources(this.textBoxPLCStatus_Dyn_SigQ, "textBoxPLCStatus_Dyn_SigQ");
            this.textBoxPLCStatus_Dyn_SigQ.Name = "textBoxPLCStatus_Dyn_SigQ";
            // 
            // textBoxPLCStatus_Dyn_NW_ID
            // 
            resources.ApplyResources(this.textBoxPLCStatus_Dyn_NW_ID, "textBoxPLCStatus_Dyn_NW_ID");
            this.textBoxPLCStatus_Dyn_NW_ID.Name = "textBoxPLCStatus_Dyn_NW_ID";
            // 
            // textBoxPLCStatus_Dyn_DSN
            // 
            resources.ApplyResources(this.textBoxPLCStatus_Dyn_DSN, "textBoxPLCStatus_Dyn_DSN");
            this.textBoxPLCStatus_Dyn_DSN.Name = "textBoxPLCStatus_Dyn_DSN";
            // 
            // labelPLCStatus_Dyn_SigQ
            // 
            resources.ApplyResources(this.labelPLCStatus_Dyn_SigQ, "labelPLCStatus_Dyn_SigQ");
            this.labelPLCStatus_Dyn_SigQ.Name = "labelPLCStatus_Dyn_SigQ";
            // 
            // labelPLCStatus_Dyn_NW_ID
            // 
            resources.ApplyResources(this.labelPLCStatus_Dyn_NW_ID, "labelPLCStatus_Dyn_NW_ID");
            this.labelPLCStatus_Dyn_NW_ID.Name = "labelPLCStatus_Dyn_NW_ID";
            // 
            // labelPLCStatus_Dyn_DSN
            // 
            resources.ApplyResources(this.labelPLCStatus_Dyn_DSN, "labelPLCStatus_Dyn_DSN");
            this.labelPLCStatus_Dyn_DSN.Name = "labelPLCStatus_Dyn_DSN";
            // 
            // UC_PLC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBoxPLCStatus);
            this.Controls.Add(this.groupBoxPLCParameters);
            this.Controls.Add(this.label1);
            this.Name = "UC_PLC";
            this.groupBoxPLCParameters.ResumeLayout(false);
            this.groupBoxPLCParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPLC_HourSyncInterval)).EndInit();
            this.groupBoxPLCStatus.ResumeLayout(false);
            this.groupBoxPLCStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBoxPLCParameters;
        private System.Windows.Forms.Label labelPLC_Sendeleistung;
        private System.Windows.Forms.Label labelPLC_UtilityID;
        private System.Windows.Forms.GroupBox groupBoxPLCStatus;
        private System.Windows.Forms.Label labelPLCStatus_Dyn_SigQ;
        private System.Windows.Forms.Label labelPLCStatus_Dyn_NW_ID;
        private System.Windows.Forms.Label labelPLCStatus_Dyn_DSN;
        private System.Windows.Forms.TextBox textBoxPLC_UtilityID;
        private System.Windows.Forms.TextBox textBoxPLCStatus_Dyn_SigQ;
        private System.Windows.Forms.TextBox textBoxPLCStatus_Dyn_NW_ID;
        private System.Windows.Forms.TextBox textBoxPLCStatus_Dyn_DSN;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox comboBoxPLC_Sendeleistung;
        private System.Windows.Forms.Label labelPLC_HourSyncInterval;
        private System.Windows.Forms.NumericUpDown numericUpDownPLC_HourSyncInterval;
        private System.Windows.Forms.TextBox textBoxPLCStatus_EndTimeOfSynchronisation;
        private System.Windows.Forms.TextBox textBoxPLCStatus_ConnectsRemaining;
        private System.Windows.Forms.Label labelPLCStatus_EndTimeOfSynchronisation;
        private System.Windows.Forms.Label labelPLCStatus_ConnectsRemaining;
    }
}
