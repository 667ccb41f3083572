namespace MUCcontrol
{
    partial class UC_MUC_reset
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Label labelResult;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.buttonReset = new System.Windows.Forms.Button();
            this.labelResult = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.Controls.Add(this.label1);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Location = new System.Drawing.Point(20, 44);
            this.buttonReset.Size = new System.Drawing.Size(120, 25);
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            this.Controls.Add(this.buttonReset);
            this.labelResult.Name = "labelResult";
            this.labelResult.Location = new System.Drawing.Point(20, 79);
            this.labelResult.Size = new System.Drawing.Size(400, 20);
            this.Controls.Add(this.labelResult);
            this.Name = "UC_MUC_reset";
            this.Size = new System.Drawing.Size(560, 119);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
