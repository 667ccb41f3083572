namespace MUCcontrol
{
    partial class UC_Log_erase
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonErase;
        private System.Windows.Forms.Label labelResult;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.buttonErase = new System.Windows.Forms.Button();
            this.labelResult = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.Controls.Add(this.label1);
            this.buttonErase.Name = "buttonErase";
            this.buttonErase.Location = new System.Drawing.Point(20, 44);
            this.buttonErase.Size = new System.Drawing.Size(120, 25);
            this.buttonErase.Click += new System.EventHandler(this.buttonErase_Click);
            this.Controls.Add(this.buttonErase);
            this.labelResult.Name = "labelResult";
            this.labelResult.Location = new System.Drawing.Point(20, 79);
            this.labelResult.Size = new System.Drawing.Size(400, 20);
            this.Controls.Add(this.labelResult);
            this.Name = "UC_Log_erase";
            this.Size = new System.Drawing.Size(560, 119);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
