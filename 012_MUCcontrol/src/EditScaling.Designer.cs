namespace MUCcontrol
{
    partial class EditScaling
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditScaling));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.tabControlChoice = new System.Windows.Forms.TabControl();
            this.tabPageRS1 = new System.Windows.Forms.TabPage();
            this.checkBoxDefaultScaling = new System.Windows.Forms.CheckBox();
            this.labelTap1_x = new System.Windows.Forms.Label();
            this.dateTimePickerEndTime = new System.Windows.Forms.DateTimePicker();
            this.labelTap1_2 = new System.Windows.Forms.Label();
            this.dateTimePickerStartTime = new System.Windows.Forms.DateTimePicker();
            this.labelTap1_1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelTap1_3 = new System.Windows.Forms.Label();
            this.Cover_Panel = new System.Windows.Forms.Panel();
            this.tabControlChoice.SuspendLayout();
            this.tabPageRS1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.AccessibleDescription = null;
            this.buttonOk.AccessibleName = null;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.BackgroundImage = null;
            this.buttonOk.Font = null;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonAbort
            // 
            this.buttonAbort.AccessibleDescription = null;
            this.buttonAbort.AccessibleName = null;
            resources.ApplyResources(this.buttonAbort, "buttonAbort");
            this.buttonAbort.BackgroundImage = null;
            this.buttonAbort.Font = null;
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.UseVisualStyleBackColor = true;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // tabControlChoice
            // 
            this.tabControlChoice.AccessibleDescription = null;
            this.tabControlChoice.AccessibleName = null;
            resources.ApplyResources(this.tabControlChoice, "tabControlChoice");
            this.tabControlChoice.BackgroundImage = null;
            this.tabControlChoice.Controls.Add(this.tabPageRS1);
            this.tabControlChoice.Font = null;
            this.tabControlChoice.Name = "tabControlChoice";
            this.tabControlChoice.SelectedIndex = 0;
            this.tabControlChoice.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlChoice_Selected);
            // 
            // tabPageRS1
            // 
            this.tabPageRS1.AccessibleDescription = null;
            this.tabPageRS1.AccessibleName = null;
            resources.ApplyResources(this.tabPageRS1, "tabPageRS1");
            this.tabPageRS1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageRS1.BackgroundImage = null;
            this.tabPageRS1.Controls.Add(this.checkBoxDefaultScaling);
            this.tabPageRS1.Controls.Add(this.labelTap1_x);
            this.tabPageRS1.Controls.Add(this.dateTimePickerEndTime);
            this.tabPageRS1.Controls.Add(this.labelTap1_2);
            this.tabPageRS1.Controls.Add(this.dateTimePickerStartTime);
            this.tabPageRS1.Controls.Add(this.labelTap1_1);
            this.tabPageRS1.Controls.Add(this.panel3);
            this.tabPageRS1.Font = null;
            this.tabPageRS1.Name = "tabPageRS1";
            this.tabPageRS1.UseVisualStyleBackColor = true;
            // 
            // checkBoxDefaultScaling
            // 
            this.checkBoxDefaultScaling.AccessibleDescription = null;
            this.checkBoxDefaultScaling.AccessibleName = null;
            resources.ApplyResources(this.checkBoxDefaultScaling, "checkBoxDefaultScaling");
            this.checkBoxDefaultScaling.BackgroundImage = null;
            this.checkBoxDefaultScaling.Font = null;
            this.checkBoxDefaultScaling.Name = "checkBoxDefaultScaling";
            this.checkBoxDefaultScaling.UseVisualStyleBackColor = true;
            this.checkBoxDefaultScaling.CheckedChanged += new System.EventHandler(this.checkBoxDefaultScaling_CheckedChanged);
            // 
            // labelTap1_x
            // 
            this.labelTap1_x.AccessibleDescription = null;
            this.labelTap1_x.AccessibleName = null;
            resources.ApplyResources(this.labelTap1_x, "labelTap1_x");
            this.labelTap1_x.Font = null;
            this.labelTap1_x.Name = "labelTap1_x";
            // 
            // dateTimePickerEndTime
            // 
            this.dateTimePickerEndTime.AccessibleDescription = null;
            this.dateTimePickerEndTime.AccessibleName = null;
            resources.ApplyResources(this.dateTimePickerEndTime, "dateTimePickerEndTime");
            this.dateTimePickerEndTime.BackgroundImage = null;
            this.dateTimePickerEndTime.CalendarFont = null;
            this.dateTimePickerEndTime.Font = null;
            this.dateTimePickerEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEndTime.Name = "dateTimePickerEndTime";
            this.dateTimePickerEndTime.ValueChanged += new System.EventHandler(this.dateTimePickerEndTime_ValueChanged);
            // 
            // labelTap1_2
            // 
            this.labelTap1_2.AccessibleDescription = null;
            this.labelTap1_2.AccessibleName = null;
            resources.ApplyResources(this.labelTap1_2, "labelTap1_2");
            this.labelTap1_2.Font = null;
            this.labelTap1_2.Name = "labelTap1_2";
            // 
            // dateTimePickerStartTime
            // 
            this.dateTimePickerStartTime.AccessibleDescription = null;
            this.dateTimePickerStartTime.AccessibleName = null;
            resources.ApplyResources(this.dateTimePickerStartTime, "dateTimePickerStartTime");
            this.dateTimePickerStartTime.BackgroundImage = null;
            this.dateTimePickerStartTime.CalendarFont = null;
            this.dateTimePickerStartTime.Font = null;
            this.dateTimePickerStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStartTime.Name = "dateTimePickerStartTime";
            this.dateTimePickerStartTime.ValueChanged += new System.EventHandler(this.dateTimePickerStartTime_ValueChanged);
            // 
            // labelTap1_1
            // 
            this.labelTap1_1.AccessibleDescription = null;
            this.labelTap1_1.AccessibleName = null;
            resources.ApplyResources(this.labelTap1_1, "labelTap1_1");
            this.labelTap1_1.Font = null;
            this.labelTap1_1.Name = "labelTap1_1";
            // 
            // panel3
            // 
            this.panel3.AccessibleDescription = null;
            this.panel3.AccessibleName = null;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackgroundImage = null;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.labelTap1_3);
            this.panel3.Font = null;
            this.panel3.Name = "panel3";
            // 
            // labelTap1_3
            // 
            this.labelTap1_3.AccessibleDescription = null;
            this.labelTap1_3.AccessibleName = null;
            resources.ApplyResources(this.labelTap1_3, "labelTap1_3");
            this.labelTap1_3.Font = null;
            this.labelTap1_3.Name = "labelTap1_3";
            // 
            // Cover_Panel
            // 
            this.Cover_Panel.AccessibleDescription = null;
            this.Cover_Panel.AccessibleName = null;
            resources.ApplyResources(this.Cover_Panel, "Cover_Panel");
            this.Cover_Panel.BackgroundImage = null;
            this.Cover_Panel.Font = null;
            this.Cover_Panel.Name = "Cover_Panel";
            // 
            // EditScaling
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackgroundImage = null;
            this.Controls.Add(this.Cover_Panel);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControlChoice);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "EditScaling";
            this.ShowIcon = false;
            this.tabControlChoice.ResumeLayout(false);
            this.tabPageRS1.ResumeLayout(false);
            this.tabPageRS1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.TabControl tabControlChoice;
        private System.Windows.Forms.TabPage tabPageRS1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelTap1_3;
        private System.Windows.Forms.Label labelTap1_1;
        private System.Windows.Forms.Panel Cover_Panel;
        private System.Windows.Forms.DateTimePicker dateTimePickerEndTime;
        private System.Windows.Forms.Label labelTap1_2;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartTime;
        private System.Windows.Forms.Label labelTap1_x;
        private System.Windows.Forms.CheckBox checkBoxDefaultScaling;
    }
}
