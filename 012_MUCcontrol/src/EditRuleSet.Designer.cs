namespace MUCcontrol
{
    partial class EditRuleSet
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRuleSet));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.tabControlChoice = new System.Windows.Forms.TabControl();
            this.tabPageRS1 = new System.Windows.Forms.TabPage();
            this.labelTap1_1 = new System.Windows.Forms.Label();
            this.textBoxFreitext = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelTap1_2 = new System.Windows.Forms.Label();
            this.tabPageRS2 = new System.Windows.Forms.TabPage();
            this.labelTap2_1 = new System.Windows.Forms.Label();
            this.textBoxServerId = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTap2_2 = new System.Windows.Forms.Label();
            this.Cover_Panel = new System.Windows.Forms.Panel();
            this.tabControlChoice.SuspendLayout();
            this.tabPageRS1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPageRS2.SuspendLayout();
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
            this.tabControlChoice.Controls.Add(this.tabPageRS1);
            this.tabControlChoice.Controls.Add(this.tabPageRS2);
            this.tabControlChoice.Name = "tabControlChoice";
            this.tabControlChoice.SelectedIndex = 0;
            this.tabControlChoice.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlChoice_Selected);
            // 
            // tabPageRS1
            // 
            this.tabPageRS1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageRS1.Controls.Add(this.labelTap1_1);
            this.tabPageRS1.Controls.Add(this.textBoxFreitext);
            this.tabPageRS1.Controls.Add(this.panel3);
            resources.ApplyResources(this.tabPageRS1, "tabPageRS1");
            this.tabPageRS1.Name = "tabPageRS1";
            this.tabPageRS1.UseVisualStyleBackColor = true;
            // 
            // labelTap1_1
            // 
            resources.ApplyResources(this.labelTap1_1, "labelTap1_1");
            this.labelTap1_1.Name = "labelTap1_1";
            // 
            // textBoxFreitext
            // 
            resources.ApplyResources(this.textBoxFreitext, "textBoxFreitext");
            this.textBoxFreitext.Name = "textBoxFreitext";
            this.textBoxFreitext.TextChanged += new System.EventHandler(this.textBoxFreitext_TextChanged);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.labelTap1_2);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // labelTap1_2
            // 
            resources.ApplyResources(this.labelTap1_2, "labelTap1_2");
            this.labelTap1_2.Name = "labelTap1_2";
            // 
            // tabPageRS2
            // 
            this.tabPageRS2.Controls.Add(this.labelTap2_1);
            this.tabPageRS2.Controls.Add(this.textBoxServerId);
            this.tabPageRS2.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabPageRS2, "tabPageRS2");
            this.tabPageRS2.Name = "tabPageRS2";
            this.tabPageRS2.UseVisualStyleBackColor = true;
            // 
            // labelTap2_1
            // 
            resources.ApplyResources(this.labelTap2_1, "labelTap2_1");
            this.labelTap2_1.Name = "labelTap2_1";
            // 
            // textBoxServerId
            // 
            resources.ApplyResources(this.textBoxServerId, "textBoxServerId");
            this.textBoxServerId.Name = "textBoxServerId";
            this.textBoxServerId.TextChanged += new System.EventHandler(this.textBoxServerId_TextChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.labelTap2_2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelTap2_2
            // 
            resources.ApplyResources(this.labelTap2_2, "labelTap2_2");
            this.labelTap2_2.Name = "labelTap2_2";
            // 
            // Cover_Panel
            // 
            resources.ApplyResources(this.Cover_Panel, "Cover_Panel");
            this.Cover_Panel.Name = "Cover_Panel";
            // 
            // EditRuleSet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.Cover_Panel);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControlChoice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "EditRuleSet";
            this.ShowIcon = false;
            this.tabControlChoice.ResumeLayout(false);
            this.tabPageRS1.ResumeLayout(false);
            this.tabPageRS1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPageRS2.ResumeLayout(false);
            this.tabPageRS2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.TabControl tabControlChoice;
        private System.Windows.Forms.TabPage tabPageRS1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelTap1_2;
        private System.Windows.Forms.Label labelTap1_1;
        private System.Windows.Forms.TextBox textBoxFreitext;
        private System.Windows.Forms.Panel Cover_Panel;
        private System.Windows.Forms.TabPage tabPageRS2;
        private System.Windows.Forms.Label labelTap2_1;
        private System.Windows.Forms.TextBox textBoxServerId;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTap2_2;
    }
}
