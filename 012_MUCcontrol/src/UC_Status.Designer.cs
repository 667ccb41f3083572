namespace MUCcontrol
{
    partial class UC_Status
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelStatusWord;
        private System.Windows.Forms.TextBox textBoxStatusWord;
        private System.Windows.Forms.Label labelSeconds;
        private System.Windows.Forms.TextBox textBoxSeconds;
        private System.Windows.Forms.Label labelUtcTime;
        private System.Windows.Forms.TextBox textBoxUtcTime;
        private System.Windows.Forms.Label labelTimeOffset;
        private System.Windows.Forms.TextBox textBoxTimeOffset;
        private System.Windows.Forms.Button buttonRead;
        private System.Windows.Forms.Panel panelInputs;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelStatusWord = new System.Windows.Forms.Label();
            this.textBoxStatusWord = new System.Windows.Forms.TextBox();
            this.labelSeconds = new System.Windows.Forms.Label();
            this.textBoxSeconds = new System.Windows.Forms.TextBox();
            this.labelUtcTime = new System.Windows.Forms.Label();
            this.textBoxUtcTime = new System.Windows.Forms.TextBox();
            this.labelTimeOffset = new System.Windows.Forms.Label();
            this.textBoxTimeOffset = new System.Windows.Forms.TextBox();
            this.buttonRead = new System.Windows.Forms.Button();
            this.panelInputs = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Text = "Status";
            this.Controls.Add(this.label1);
            this.labelStatusWord.Name = "labelStatusWord";
            this.labelStatusWord.Location = new System.Drawing.Point(20, 4);
            this.labelStatusWord.Size = new System.Drawing.Size(150, 20);
            this.labelStatusWord.Text = "Status word";
            this.panelInputs.Controls.Add(this.labelStatusWord);
            this.textBoxStatusWord.Name = "textBoxStatusWord";
            this.textBoxStatusWord.Location = new System.Drawing.Point(180, 4);
            this.textBoxStatusWord.Size = new System.Drawing.Size(200, 20);
            this.textBoxStatusWord.ReadOnly = true;
            this.panelInputs.Controls.Add(this.textBoxStatusWord);
            this.labelSeconds.Name = "labelSeconds";
            this.labelSeconds.Location = new System.Drawing.Point(20, 34);
            this.labelSeconds.Size = new System.Drawing.Size(150, 20);
            this.labelSeconds.Text = "Operating seconds";
            this.panelInputs.Controls.Add(this.labelSeconds);
            this.textBoxSeconds.Name = "textBoxSeconds";
            this.textBoxSeconds.Location = new System.Drawing.Point(180, 34);
            this.textBoxSeconds.Size = new System.Drawing.Size(200, 20);
            this.textBoxSeconds.ReadOnly = true;
            this.panelInputs.Controls.Add(this.textBoxSeconds);
            this.labelUtcTime.Name = "labelUtcTime";
            this.labelUtcTime.Location = new System.Drawing.Point(20, 64);
            this.labelUtcTime.Size = new System.Drawing.Size(150, 20);
            this.labelUtcTime.Text = "UTC time";
            this.panelInputs.Controls.Add(this.labelUtcTime);
            this.textBoxUtcTime.Name = "textBoxUtcTime";
            this.textBoxUtcTime.Location = new System.Drawing.Point(180, 64);
            this.textBoxUtcTime.Size = new System.Drawing.Size(200, 20);
            this.textBoxUtcTime.ReadOnly = true;
            this.panelInputs.Controls.Add(this.textBoxUtcTime);
            this.labelTimeOffset.Name = "labelTimeOffset";
            this.labelTimeOffset.Location = new System.Drawing.Point(20, 94);
            this.labelTimeOffset.Size = new System.Drawing.Size(150, 20);
            this.labelTimeOffset.Text = "Time offset (min)";
            this.panelInputs.Controls.Add(this.labelTimeOffset);
            this.textBoxTimeOffset.Name = "textBoxTimeOffset";
            this.textBoxTimeOffset.Location = new System.Drawing.Point(180, 94);
            this.textBoxTimeOffset.Size = new System.Drawing.Size(200, 20);
            this.textBoxTimeOffset.ReadOnly = true;
            this.panelInputs.Controls.Add(this.textBoxTimeOffset);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Location = new System.Drawing.Point(180, 164);
            this.buttonRead.Size = new System.Drawing.Size(100, 25);
            this.Controls.Add(this.buttonRead);
            this.panelInputs.Name = "panelInputs";
            this.panelInputs.Location = new System.Drawing.Point(0, 40);
            this.panelInputs.Size = new System.Drawing.Size(560, 130);
            this.Controls.Add(this.panelInputs);
            this.Name = "UC_Status";
            this.Size = new System.Drawing.Size(560, 239);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
