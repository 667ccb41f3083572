namespace MUCcontrol
{
    partial class UC_Misc
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelLogPeriod;
        private System.Windows.Forms.TextBox textBoxLogPeriod;
        private System.Windows.Forms.Label labelRebootPeriod;
        private System.Windows.Forms.TextBox textBoxRebootPeriod;
        private System.Windows.Forms.Label labelWanName;
        private System.Windows.Forms.TextBox textBoxWanName;
        private System.Windows.Forms.Label labelWanFw;
        private System.Windows.Forms.TextBox textBoxWanFw;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Panel panelInputs;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelLogPeriod = new System.Windows.Forms.Label();
            this.textBoxLogPeriod = new System.Windows.Forms.TextBox();
            this.labelRebootPeriod = new System.Windows.Forms.Label();
            this.textBoxRebootPeriod = new System.Windows.Forms.TextBox();
            this.labelWanName = new System.Windows.Forms.Label();
            this.textBoxWanName = new System.Windows.Forms.TextBox();
            this.labelWanFw = new System.Windows.Forms.Label();
            this.textBoxWanFw = new System.Windows.Forms.TextBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.panelInputs = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Text = "Miscellaneous";
            this.Controls.Add(this.label1);
            this.labelLogPeriod.Name = "labelLogPeriod";
            this.labelLogPeriod.Location = new System.Drawing.Point(20, 4);
            this.labelLogPeriod.Size = new System.Drawing.Size(220, 20);
            this.labelLogPeriod.Text = "Logbook period (0..4294967295 s)";
            this.panelInputs.Controls.Add(this.labelLogPeriod);
            this.textBoxLogPeriod.Name = "textBoxLogPeriod";
            this.textBoxLogPeriod.Location = new System.Drawing.Point(250, 4);
            this.textBoxLogPeriod.Size = new System.Drawing.Size(150, 20);
            this.panelInputs.Controls.Add(this.textBoxLogPeriod);
            this.labelRebootPeriod.Name = "labelRebootPeriod";
            this.labelRebootPeriod.Location = new System.Drawing.Point(20, 34);
            this.labelRebootPeriod.Size = new System.Drawing.Size(220, 20);
            this.labelRebootPeriod.Text = "WAN reboot period (0..4294967295 s)";
            this.panelInputs.Controls.Add(this.labelRebootPeriod);
            this.textBoxRebootPeriod.Name = "textBoxRebootPeriod";
            this.textBoxRebootPeriod.Location = new System.Drawing.Point(250, 34);
            this.textBoxRebootPeriod.Size = new System.Drawing.Size(150, 20);
            this.panelInputs.Controls.Add(this.textBoxRebootPeriod);
            this.labelWanName.Name = "labelWanName";
            this.labelWanName.Location = new System.Drawing.Point(20, 64);
            this.labelWanName.Size = new System.Drawing.Size(220, 20);
            this.labelWanName.Text = "WAN interface";
            this.panelInputs.Controls.Add(this.labelWanName);
            this.textBoxWanName.Name = "textBoxWanName";
            this.textBoxWanName.Location = new System.Drawing.Point(250, 64);
            this.textBoxWanName.Size = new System.Drawing.Size(250, 20);
            this.textBoxWanName.ReadOnly = true;
            this.panelInputs.Controls.Add(this.textBoxWanName);
            this.labelWanFw.Name = "labelWanFw";
            this.labelWanFw.Location = new System.Drawing.Point(20, 94);
            this.labelWanFw.Size = new System.Drawing.Size(220, 20);
            this.labelWanFw.Text = "WAN firmware";
            this.panelInputs.Controls.Add(this.labelWanFw);
            this.textBoxWanFw.Name = "textBoxWanFw";
            this.textBoxWanFw.Location = new System.Drawing.Point(250, 94);
            this.textBoxWanFw.Size = new System.Drawing.Size(250, 20);
            this.textBoxWanFw.ReadOnly = true;
            this.panelInputs.Controls.Add(this.textBoxWanFw);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Location = new System.Drawing.Point(250, 164);
            this.buttonApply.Size = new System.Drawing.Size(100, 25);
            this.Controls.Add(this.buttonApply);
            this.panelInputs.Name = "panelInputs";
            this.panelInputs.Location = new System.Drawing.Point(0, 40);
            this.panelInputs.Size = new System.Drawing.Size(560, 130);
            this.Controls.Add(this.panelInputs);
            this.Name = "UC_Misc";
            this.Size = new System.Drawing.Size(560, 239);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
