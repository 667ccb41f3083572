namespace MUCcontrol
{
    partial class EditRuleDefinition
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRuleDefinition));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.tabControlChoice = new System.Windows.Forms.TabControl();
            this.tabPageStaticResult = new System.Windows.Forms.TabPage();
            this.labelTap1_1 = new System.Windows.Forms.Label();
            this.radioButtonStaticResultFALSE = new System.Windows.Forms.RadioButton();
            this.radioButtonStaticResultTRUE = new System.Windows.Forms.RadioButton();
            this.panelTap1_1 = new System.Windows.Forms.Panel();
            this.labelTap1_2 = new System.Windows.Forms.Label();
            this.tabPageTimeRef = new System.Windows.Forms.TabPage();
            this.maskedTextBox2 = new System.Windows.Forms.MaskedTextBox();
            this.labelTap2_1 = new System.Windows.Forms.Label();
            this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
            this.labelTap2_2 = new System.Windows.Forms.Label();
            this.panelTap2_1 = new System.Windows.Forms.Panel();
            this.labelTap2_3 = new System.Windows.Forms.Label();
            this.tabPageSignalInput = new System.Windows.Forms.TabPage();
            this.panelTap3_1 = new System.Windows.Forms.Panel();
            this.labelTap3_4 = new System.Windows.Forms.Label();
            this.comboBoxSInput_Flanks = new System.Windows.Forms.ComboBox();
            this.labelTap3_3 = new System.Windows.Forms.Label();
            this.labelTap3_2 = new System.Windows.Forms.Label();
            this.textBoxSInput_ObjName = new System.Windows.Forms.TextBox();
            this.labelTap3_1 = new System.Windows.Forms.Label();
            this.textBoxSInput_ServerId = new System.Windows.Forms.TextBox();
            this.tabPageThreshold = new System.Windows.Forms.TabPage();
            this.textBoxThreshold_LowerThreshold = new System.Windows.Forms.TextBox();
            this.labelTap4_4 = new System.Windows.Forms.Label();
            this.textBoxThreshold_UpperThreshold = new System.Windows.Forms.TextBox();
            this.labelTap4_3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTap4_6 = new System.Windows.Forms.Label();
            this.comboBoxThreshold_Condition = new System.Windows.Forms.ComboBox();
            this.labelTap4_5 = new System.Windows.Forms.Label();
            this.labelTap4_2 = new System.Windows.Forms.Label();
            this.textBoxThreshold_ObjName = new System.Windows.Forms.TextBox();
            this.labelTap4_1 = new System.Windows.Forms.Label();
            this.textBoxThreshold_ServerId = new System.Windows.Forms.TextBox();
            this.comboBoxRuleChoice = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Cover_Panel = new System.Windows.Forms.Panel();
            this.tabControlChoice.SuspendLayout();
            this.tabPageStaticResult.SuspendLayout();
            this.panelTap1_1.SuspendLayout();
            this.tabPageTimeRef.SuspendLayout();
            this.panelTap2_1.SuspendLayout();
            this.tabPageSignalInput.SuspendLayout();
            this.panelTap3_1.SuspendLayout();
            this.tabPageThreshold.SuspendLayout();
            this.panel1.SuspendLayout();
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
            this.tabControlChoice.Controls.Add(this.tabPageStaticResult);
            this.tabControlChoice.Controls.Add(this.tabPageTimeRef);
            this.tabControlChoice.Controls.Add(this.tabPageSignalInput);
            this.tabControlChoice.Controls.Add(this.tabPageThreshold);
            this.tabControlChoice.Name = "tabControlChoice";
            this.tabControlChoice.SelectedIndex = 0;
            this.tabControlChoice.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlChoice_Selected);
            // 
            // tabPageStaticResult
            // 
            this.tabPageStaticResult.Controls.Add(this.labelTap1_1);
            this.tabPageStaticResult.Controls.Add(this.radioButtonStaticResultFALSE);
            this.tabPageStaticResult.Controls.Add(this.radioButtonStaticResultTRUE);
            this.tabPageStaticResult.Controls.Add(this.panelTap1_1);
            resources.ApplyResources(this.tabPageStaticResult, "tabPageStaticResult");
            this.tabPageStaticResult.Name = "tabPageStaticResult";
            this.tabPageStaticResult.UseVisualStyleBackColor = true;
            // 
            // labelTap1_1
            // 
            resources.ApplyResources(this.labelTap1_1, "labelTap1_1");
            this.labelTap1_1.Name = "labelTap1_1";
            // 
            // radioButtonStaticResultFALSE
            // 
            resources.ApplyResources(this.radioButtonStaticResultFALSE, "radioButtonStaticResultFALSE");
            this.radioButtonStaticResultFALSE.Checked = true;
            this.radioButtonStaticResultFALSE.Name = "radioButtonStaticResultFALSE";
            this.radioButtonStaticResultFALSE.TabStop = true;
            this.radioButtonStaticResultFALSE.UseVisualStyleBackColor = true;
            // 
            // radioButtonStaticResultTRUE
            // 
            resources.ApplyResources(this.radioButtonStaticResultTRUE, "radioButtonStaticResultTRUE");
            this.radioButtonStaticResultTRUE.Name = "radioButtonStaticResultTRUE";
            this.radioButtonStaticResultTRUE.UseVisualStyleBackColor = true;
            // 
            // panelTap1_1
            // 
            this.panelTap1_1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelTap1_1.Controls.Add(this.labelTap1_2);
            resources.ApplyResources(this.panelTap1_1, "panelTap1_1");
            this.panelTap1_1.Name = "panelTap1_1";
            // 
            // labelTap1_2
            // 
            resources.ApplyResources(this.labelTap1_2, "labelTap1_2");
            this.labelTap1_2.Name = "labelTap1_2";
            // 
            // tabPageTimeRef
            // 
            this.tabPageTimeRef.Controls.Add(this.maskedTextBox2);
            this.tabPageTimeRef.Controls.Add(this.labelTap2_1);
            this.tabPageTimeRef.Controls.Add(this.maskedTextBox1);
            this.tabPageTimeRef.Controls.Add(this.labelTap2_2);
            this.tabPageTimeRef.Controls.Add(this.panelTap2_1);
            resources.ApplyResources(this.tabPageTimeRef, "tabPageTimeRef");
            this.tabPageTimeRef.Name = "tabPageTimeRef";
            this.tabPageTimeRef.UseVisualStyleBackColor = true;
            // 
            // maskedTextBox2
            // 
            resources.ApplyResources(this.maskedTextBox2, "maskedTextBox2");
            this.maskedTextBox2.Name = "maskedTextBox2";
            this.maskedTextBox2.TextChanged += new System.EventHandler(this.maskedTextBox2_TextChanged);
            // 
            // labelTap2_1
            // 
            resources.ApplyResources(this.labelTap2_1, "labelTap2_1");
            this.labelTap2_1.Name = "labelTap2_1";
            // 
            // maskedTextBox1
            // 
            resources.ApplyResources(this.maskedTextBox1, "maskedTextBox1");
            this.maskedTextBox1.Name = "maskedTextBox1";
            this.maskedTextBox1.TextChanged += new System.EventHandler(this.maskedTextBox1_TextChanged);
            // 
            // labelTap2_2
            // 
            resources.ApplyResources(this.labelTap2_2, "labelTap2_2");
            this.labelTap2_2.Name = "labelTap2_2";
            // 
            // panelTap2_1
            // 
            this.panelTap2_1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelTap2_1.Controls.Add(this.labelTap2_3);
            resources.ApplyResources(this.panelTap2_1, "panelTap2_1");
            this.panelTap2_1.Name = "panelTap2_1";
            // 
            // labelTap2_3
            // 
            resources.ApplyResources(this.labelTap2_3, "labelTap2_3");
            this.labelTap2_3.Name = "labelTap2_3";
            // 
            // tabPageSignalInput
            // 
            this.tabPageSignalInput.Controls.Add(this.panelTap3_1);
            this.tabPageSignalInput.Controls.Add(this.comboBoxSInput_Flanks);
            this.tabPageSignalInput.Controls.Add(this.labelTap3_3);
            this.tabPageSignalInput.Controls.Add(this.labelTap3_2);
            this.tabPageSignalInput.Controls.Add(this.textBoxSInput_ObjName);
            this.tabPageSignalInput.Controls.Add(this.labelTap3_1);
            this.tabPageSignalInput.Controls.Add(this.textBoxSInput_ServerId);
            resources.ApplyResources(this.tabPageSignalInput, "tabPageSignalInput");
            this.tabPageSignalInput.Name = "tabPageSignalInput";
            this.tabPageSignalInput.UseVisualStyleBackColor = true;
            // 
            // panelTap3_1
            // 
            this.panelTap3_1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelTap3_1.Controls.Add(this.labelTap3_4);
            resources.ApplyResources(this.panelTap3_1, "panelTap3_1");
            this.panelTap3_1.Name = "panelTap3_1";
            // 
            // labelTap3_4
            // 
            resources.ApplyResources(this.labelTap3_4, "labelTap3_4");
            this.labelTap3_4.Name = "labelTap3_4";
            // 
            // comboBoxSInput_Flanks
            // 
            this.comboBoxSInput_Flanks.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("comboBoxSInput_Flanks.AutoCompleteCustomSource"),
            resources.GetString("comboBoxSInput_Flanks.AutoCompleteCustomSource1"),
            resources.GetString("comboBoxSInput_Flanks.AutoCompleteCustomSource2"),
            resources.GetString("comboBoxSInput_Flanks.AutoCompleteCustomSource3"),
            resources.GetString("comboBoxSInput_Flanks.AutoCompleteCustomSource4"),
            resources.GetString("comboBoxSInput_Flanks.AutoCompleteCustomSource5"),
            resources.GetString("comboBoxSInput_Flanks.AutoCompleteCustomSource6"),
            resources.GetString("comboBoxSInput_Flanks.AutoCompleteCustomSource7")});
            this.comboBoxSInput_Flanks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSInput_Flanks.FormattingEnabled = true;
            this.comboBoxSInput_Flanks.Items.AddRange(new object[] {
            resources.GetString("comboBoxSInput_Flanks.Items"),
            resources.GetString("comboBoxSInput_Flanks.Items1"),
            resources.GetString("comboBoxSInput_Flanks.Items2"),
            resources.GetString("comboBoxSInput_Flanks.Items3")});
            resources.ApplyResources(this.comboBoxSInput_Flanks, "comboBoxSInput_Flanks");
            this.comboBoxSInput_Flanks.Name = "comboBoxSInput_Flanks";
            this.comboBoxSInput_Flanks.SelectedIndexChanged += new System.EventHandler(this.comboBoxSInput_Flanks_SelectedIndexChanged);
            // 
            // labelTap3_3
            // 
            resources.ApplyResources(this.labelTap3_3, "labelTap3_3");
            this.labelTap3_3.Name = "labelTap3_3";
            // 
            // labelTap3_2
            // 
            resources.ApplyResources(this.labelTap3_2, "labelTap3_2");
            this.labelTap3_2.Name = "labelTap3_2";
            // 
            // textBoxSInput_ObjName
            // 
            resources.ApplyResources(this.textBoxSInput_ObjName, "textBoxSInput_ObjName");
            this.textBoxSInput_ObjName.Name = "textBoxSInput_ObjName";
            this.textBoxSInput_ObjName.TextChanged += new System.EventHandler(this.textBoxSInput_ObjName_TextChanged);
            // 
            // labelTap3_1
            // 
            resources.ApplyResources(this.labelTap3_1, "labelTap3_1");
            this.labelTap3_1.Name = "labelTap3_1";
            // 
            // textBoxSInput_ServerId
            // 
            resources.ApplyResources(this.textBoxSInput_ServerId, "textBoxSInput_ServerId");
            this.textBoxSInput_ServerId.Name = "textBoxSInput_ServerId";
            this.textBoxSInput_ServerId.TextChanged += new System.EventHandler(this.textBoxSInput_ServerId_TextChanged);
            // 
            // tabPageThreshold
            // 
            this.tabPageThreshold.Controls.Add(this.textBoxThreshold_LowerThreshold);
            this.tabPageThreshold.Controls.Add(this.labelTap4_4);
            this.tabPageThreshold.Controls.Add(this.textBoxThreshold_UpperThreshold);
            this.tabPageThreshold.Controls.Add(this.labelTap4_3);
            this.tabPageThreshold.Controls.Add(this.panel1);
            this.tabPageThreshold.Controls.Add(this.comboBoxThreshold_Condition);
            this.tabPageThreshold.Controls.Add(this.labelTap4_5);
            this.tabPageThreshold.Controls.Add(this.labelTap4_2);
            this.tabPageThreshold.Controls.Add(this.textBoxThreshold_ObjName);
            this.tabPageThreshold.Controls.Add(this.labelTap4_1);
            this.tabPageThreshold.Controls.Add(this.textBoxThreshold_ServerId);
            resources.ApplyResources(this.tabPageThreshold, "tabPageThreshold");
            this.tabPageThreshold.Name = "tabPageThreshold";
            this.tabPageThreshold.UseVisualStyleBackColor = true;
            // 
            // textBoxThreshold_LowerThreshold
            // 
            resources.ApplyResources(this.textBoxThreshold_LowerThreshold, "textBoxThreshold_LowerThreshold");
            this.textBoxThreshold_LowerThreshold.Name = "textBoxThreshold_LowerThreshold";
            this.textBoxThreshold_LowerThreshold.TextChanged += new System.EventHandler(this.textBoxThreshold_LowerThreshold_TextChanged);
            // 
            // labelTap4_4
            // 
            resources.ApplyResources(this.labelTap4_4, "labelTap4_4");
            this.labelTap4_4.Name = "labelTap4_4";
            // 
            // textBoxThreshold_UpperThreshold
            // 
            resources.ApplyResources(this.textBoxThreshold_UpperThreshold, "textBoxThreshold_UpperThreshold");
            this.textBoxThreshold_UpperThreshold.Name = "textBoxThreshold_UpperThreshold";
            this.textBoxThreshold_UpperThreshold.TextChanged += new System.EventHandler(this.textBoxThreshold_UpperThreshold_TextChanged);
            // 
            // labelTap4_3
            // 
            resources.ApplyResources(this.labelTap4_3, "labelTap4_3");
            this.labelTap4_3.Name = "labelTap4_3";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.labelTap4_6);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelTap4_6
            // 
            resources.ApplyResources(this.labelTap4_6, "labelTap4_6");
            this.labelTap4_6.Name = "labelTap4_6";
            // 
            // comboBoxThreshold_Condition
            // 
            this.comboBoxThreshold_Condition.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("comboBoxThreshold_Condition.AutoCompleteCustomSource"),
            resources.GetString("comboBoxThreshold_Condition.AutoCompleteCustomSource1"),
            resources.GetString("comboBoxThreshold_Condition.AutoCompleteCustomSource2"),
            resources.GetString("comboBoxThreshold_Condition.AutoCompleteCustomSource3"),
            resources.GetString("comboBoxThreshold_Condition.AutoCompleteCustomSource4"),
            resources.GetString("comboBoxThreshold_Condition.AutoCompleteCustomSource5"),
            resources.GetString("comboBoxThreshold_Condition.AutoCompleteCustomSource6"),
            resources.GetString("comboBoxThreshold_Condition.AutoCompleteCustomSource7")});
            this.comboBoxThreshold_Condition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxThreshold_Condition.FormattingEnabled = true;
            this.comboBoxThreshold_Condition.Items.AddRange(new object[] {
            resources.GetString("comboBoxThreshold_Condition.Items"),
            resources.GetString("comboBoxThreshold_Condition.Items1"),
            resources.GetString("comboBoxThreshold_Condition.Items2"),
            resources.GetString("comboBoxThreshold_Condition.Items3"),
            resources.GetString("comboBoxThreshold_Condition.Items4")});
            resources.ApplyResources(this.comboBoxThreshold_Condition, "comboBoxThreshold_Condition");
            this.comboBoxThreshold_Condition.Name = "comboBoxThreshold_Condition";
            this.comboBoxThreshold_Condition.SelectedIndexChanged += new System.EventHandler(this.comboBoxThreshold_Condition_SelectedIndexChanged);
            // 
            // labelTap4_5
            // 
            resources.ApplyResources(this.labelTap4_5, "labelTap4_5");
            this.labelTap4_5.Name = "labelTap4_5";
            // 
            // labelTap4_2
            // 
            resources.ApplyResources(this.labelTap4_2, "labelTap4_2");
            this.labelTap4_2.Name = "labelTap4_2";
            // 
            // textBoxThreshold_ObjName
            // 
            resources.ApplyResources(this.textBoxThreshold_ObjName, "textBoxThreshold_ObjName");
            this.textBoxThreshold_ObjName.Name = "textBoxThreshold_ObjName";
            this.textBoxThreshold_ObjName.TextChanged += new System.EventHandler(this.textBoxThreshold_ObjName_TextChanged);
            // 
            // labelTap4_1
            // 
            resources.ApplyResources(this.labelTap4_1, "labelTap4_1");
            this.labelTap4_1.Name = "labelTap4_1";
            // 
            // textBoxThreshold_ServerId
            // 
            resources.ApplyResources(this.textBoxThreshold_ServerId, "textBoxThreshold_ServerId");
            this.textBoxThreshold_ServerId.Name = "textBoxThreshold_ServerId";
            this.textBoxThreshold_ServerId.TextChanged += new System.EventHandler(this.textBoxThreshold_ServerId_TextChanged);
            // 
            // comboBoxRuleChoice
            // 
            this.comboBoxRuleChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRuleChoice.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxRuleChoice, "comboBoxRuleChoice");
            this.comboBoxRuleChoice.Name = "comboBoxRuleChoice";
            this.comboBoxRuleChoice.SelectedIndexChanged += new System.EventHandler(this.comboBoxRuleChoice_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Cover_Panel
            // 
            resources.ApplyResources(this.Cover_Panel, "Cover_Panel");
            this.Cover_Panel.Name = "Cover_Panel";
            // 
            // EditRuleDefinition
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.Cover_Panel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.comboBoxRuleChoice);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControlChoice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "EditRuleDefinition";
            this.ShowIcon = false;
            this.tabControlChoice.ResumeLayout(false);
            this.tabPageStaticResult.ResumeLayout(false);
            this.tabPageStaticResult.PerformLayout();
            this.panelTap1_1.ResumeLayout(false);
            this.panelTap1_1.PerformLayout();
            this.tabPageTimeRef.ResumeLayout(false);
            this.tabPageTimeRef.PerformLayout();
            this.panelTap2_1.ResumeLayout(false);
            this.panelTap2_1.PerformLayout();
            this.tabPageSignalInput.ResumeLayout(false);
            this.tabPageSignalInput.PerformLayout();
            this.panelTap3_1.ResumeLayout(false);
            this.panelTap3_1.PerformLayout();
            this.tabPageThreshold.ResumeLayout(false);
            this.tabPageThreshold.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.TabControl tabControlChoice;
        private System.Windows.Forms.TabPage tabPageStaticResult;
        private System.Windows.Forms.TabPage tabPageTimeRef;
        private System.Windows.Forms.MaskedTextBox maskedTextBox2;
        private System.Windows.Forms.Label labelTap2_1;
        private System.Windows.Forms.MaskedTextBox maskedTextBox1;
        private System.Windows.Forms.Label labelTap2_2;
        private System.Windows.Forms.Panel panelTap2_1;
        private System.Windows.Forms.Label labelTap2_3;
        private System.Windows.Forms.Panel panelTap1_1;
        private System.Windows.Forms.Label labelTap1_2;
        private System.Windows.Forms.ComboBox comboBoxRuleChoice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel Cover_Panel;
        private System.Windows.Forms.Label labelTap1_1;
        private System.Windows.Forms.RadioButton radioButtonStaticResultFALSE;
        private System.Windows.Forms.RadioButton radioButtonStaticResultTRUE;
        private System.Windows.Forms.TabPage tabPageSignalInput;
        private System.Windows.Forms.Label labelTap3_1;
        private System.Windows.Forms.TextBox textBoxSInput_ServerId;
        private System.Windows.Forms.Label labelTap3_2;
        private System.Windows.Forms.TextBox textBoxSInput_ObjName;
        private System.Windows.Forms.ComboBox comboBoxSInput_Flanks;
        private System.Windows.Forms.Label labelTap3_3;
        private System.Windows.Forms.Panel panelTap3_1;
        private System.Windows.Forms.Label labelTap3_4;
        private System.Windows.Forms.TabPage tabPageThreshold;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTap4_6;
        private System.Windows.Forms.ComboBox comboBoxThreshold_Condition;
        private System.Windows.Forms.Label labelTap4_5;
        private System.Windows.Forms.Label labelTap4_2;
        private System.Windows.Forms.TextBox textBoxThreshold_ObjName;
        private System.Windows.Forms.Label labelTap4_1;
        private System.Windows.Forms.TextBox textBoxThreshold_ServerId;
        private System.Windows.Forms.TextBox textBoxThreshold_UpperThreshold;
        private System.Windows.Forms.Label labelTap4_3;
        private System.Windows.Forms.TextBox textBoxThreshold_LowerThreshold;
        private System.Windows.Forms.Label labelTap4_4;
    }
}
