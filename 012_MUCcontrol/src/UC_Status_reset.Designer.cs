namespace MUCcontrol
{
    partial class UC_Status_reset
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelStatusWord;
        private System.Windows.Forms.TextBox textBoxStatusWord;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Panel panelInputs;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelStatusWord = new System.Windows.Forms.Label();
            this.textBoxStatusWord = new System.Windows.Forms.TextBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.panelInputs = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Text = "Status reset";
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
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Location = new System.Drawing.Point(180, 74);
            this.buttonReset.Size = new System.Drawing.Size(100, 25);
            this.Controls.Add(this.buttonReset);
            this.panelInputs.Name = "panelInputs";
            this.panelInputs.Location = new System.Drawing.Point(0, 40);
            this.panelInputs.Size = new System.Drawing.Size(560, 35);
            this.Controls.Add(this.panelInputs);
            this.Name = "UC_Status_reset";
            this.Size = new System.Drawing.Size(560, 149);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
