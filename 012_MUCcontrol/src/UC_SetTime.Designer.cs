namespace MUCcontrol
{
    partial class UC_SetTime
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelPcTime;
        private System.Windows.Forms.TextBox textBoxPcTime;
        private System.Windows.Forms.Label labelDeviceTime;
        private System.Windows.Forms.TextBox textBoxDeviceTime;
        private System.Windows.Forms.Label labelTimeOffset;
        private System.Windows.Forms.TextBox textBoxTimeOffset;
        private System.Windows.Forms.Button buttonSet;
        private System.Windows.Forms.Panel panelInputs;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelPcTime = new System.Windows.Forms.Label();
            this.textBoxPcTime = new System.Windows.Forms.TextBox();
            this.labelDeviceTime = new System.Windows.Forms.Label();
            this.textBoxDeviceTime = new System.Windows.Forms.TextBox();
            this.labelTimeOffset = new System.Windows.Forms.Label();
            this.textBoxTimeOffset = new System.Windows.Forms.TextBox();
            this.buttonSet = new System.Windows.Forms.Button();
            this.panelInputs = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Text = "Set UTC time";
            this.Controls.Add(this.label1);
            this.labelPcTime.Name = "labelPcTime";
            this.labelPcTime.Location = new System.Drawing.Point(20, 4);
            this.labelPcTime.Size = new System.Drawing.Size(150, 20);
            this.panelInputs.Controls.Add(this.labelPcTime);
            this.textBoxPcTime.Name = "textBoxPcTime";
            this.textBoxPcTime.Location = new System.Drawing.Point(180, 4);
            this.textBoxPcTime.Size = new System.Drawing.Size(200, 20);
            this.textBoxPcTime.ReadOnly = true;
            this.panelInputs.Controls.Add(this.textBoxPcTime);
            this.labelDeviceTime.Name = "labelDeviceTime";
            this.labelDeviceTime.Location = new System.Drawing.Point(20, 34);
            this.labelDeviceTime.Size = new System.Drawing.Size(150, 20);
            this.labelDeviceTime.Text = "Device time";
            this.panelInputs.Controls.Add(this.labelDeviceTime);
            this.textBoxDeviceTime.Name = "textBoxDeviceTime";
            this.textBoxDeviceTime.Location = new System.Drawing.Point(180, 34);
            this.textBoxDeviceTime.Size = new System.Drawing.Size(200, 20);
            this.textBoxDeviceTime.ReadOnly = true;
            this.panelInputs.Controls.Add(this.textBoxDeviceTime);
            this.labelTimeOffset.Name = "labelTimeOffset";
            this.labelTimeOffset.Location = new System.Drawing.Point(20, 64);
            this.labelTimeOffset.Size = new System.Drawing.Size(150, 20);
            this.labelTimeOffset.Text = "Time offset (min)";
            this.panelInputs.Controls.Add(this.labelTimeOffset);
            this.textBoxTimeOffset.Name = "textBoxTimeOffset";
            this.textBoxTimeOffset.Location = new System.Drawing.Point(180, 64);
            this.textBoxTimeOffset.Size = new System.Drawing.Size(200, 20);
            this.textBoxTimeOffset.ReadOnly = true;
            this.panelInputs.Controls.Add(this.textBoxTimeOffset);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Location = new System.Drawing.Point(180, 134);
            this.buttonSet.Size = new System.Drawing.Size(100, 25);
            this.Controls.Add(this.buttonSet);
            this.panelInputs.Name = "panelInputs";
            this.panelInputs.Location = new System.Drawing.Point(0, 40);
            this.panelInputs.Size = new System.Drawing.Size(560, 100);
            this.Controls.Add(this.panelInputs);
            this.Name = "UC_SetTime";
            this.Size = new System.Drawing.Size(560, 209);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
