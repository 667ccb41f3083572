namespace MUCcontrol
{
    partial class UC_SummerWinterTime
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridViewSW;
        private System.Windows.Forms.Button buttonApply;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridViewSW = new System.Windows.Forms.DataGridView();
            this.buttonApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Text = "Summer/winter time";
            this.Controls.Add(this.label1);
            this.dataGridViewSW.Name = "dataGridViewSW";
            this.dataGridViewSW.Location = new System.Drawing.Point(20, 44);
            this.dataGridViewSW.Size = new System.Drawing.Size(520, 150);
            this.dataGridViewSW.AllowUserToAddRows = false;
            this.dataGridViewSW.AllowUserToDeleteRows = false;
            this.dataGridViewSW.RowHeadersVisible = false;
            this.dataGridViewSW.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.Controls.Add(this.dataGridViewSW);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Location = new System.Drawing.Point(20, 204);
            this.buttonApply.Size = new System.Drawing.Size(100, 25);
            this.Controls.Add(this.buttonApply);
            this.Name = "UC_SummerWinterTime";
            this.Size = new System.Drawing.Size(560, 249);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
