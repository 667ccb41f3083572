namespace MUCcontrol
{
    partial class UC_File_Transfer
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelFile;
        private System.Windows.Forms.TextBox textBoxFile;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonTransfer;
        private System.Windows.Forms.ProgressBar progressBarTransfer;
        private System.Windows.Forms.Label labelResult;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelFile = new System.Windows.Forms.Label();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.buttonTransfer = new System.Windows.Forms.Button();
            this.progressBarTransfer = new System.Windows.Forms.ProgressBar();
            this.labelResult = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.Controls.Add(this.label1);
            this.labelFile.Name = "labelFile";
            this.labelFile.Location = new System.Drawing.Point(20, 44);
            this.labelFile.Size = new System.Drawing.Size(100, 20);
            this.Controls.Add(this.labelFile);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Location = new System.Drawing.Point(130, 44);
            this.textBoxFile.Size = new System.Drawing.Size(330, 20);
            this.Controls.Add(this.textBoxFile);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Location = new System.Drawing.Point(470, 44);
            this.buttonBrowse.Size = new System.Drawing.Size(40, 25);
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            this.Controls.Add(this.buttonBrowse);
            this.buttonTransfer.Name = "buttonTransfer";
            this.buttonTransfer.Location = new System.Drawing.Point(130, 79);
            this.buttonTransfer.Size = new System.Drawing.Size(100, 25);
            this.buttonTransfer.Click += new System.EventHandler(this.buttonTransfer_Click);
            this.Controls.Add(this.buttonTransfer);
            this.progressBarTransfer.Name = "progressBarTransfer";
            this.progressBarTransfer.Location = new System.Drawing.Point(130, 114);
            this.progressBarTransfer.Size = new System.Drawing.Size(330, 20);
            this.Controls.Add(this.progressBarTransfer);
            this.labelResult.Name = "labelResult";
            this.labelResult.Location = new System.Drawing.Point(20, 144);
            this.labelResult.Size = new System.Drawing.Size(440, 20);
            this.Controls.Add(this.labelResult);
            this.Name = "UC_File_Transfer";
            this.Size = new System.Drawing.Size(560, 184);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
