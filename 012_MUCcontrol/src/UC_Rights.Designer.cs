namespace MUCcontrol
{
    partial class UC_Rights
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridViewRights;
        private System.Windows.Forms.Button buttonApply;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridViewRights = new System.Windows.Forms.DataGridView();
            this.buttonApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.Controls.Add(this.label1);
            this.dataGridViewRights.Name = "dataGridViewRights";
            this.dataGridViewRights.Location = new System.Drawing.Point(20, 44);
            this.dataGridViewRights.Size = new System.Drawing.Size(620, 260);
            this.dataGridViewRights.AllowUserToAddRows = false;
            this.dataGridViewRights.AllowUserToDeleteRows = false;
            this.dataGridViewRights.RowHeadersVisible = false;
            this.dataGridViewRights.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewRights.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.Controls.Add(this.dataGridViewRights);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Location = new System.Drawing.Point(20, 314);
            this.buttonApply.Size = new System.Drawing.Size(100, 25);
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            this.Controls.Add(this.buttonApply);
            this.Name = "UC_Rights";
            this.Size = new System.Drawing.Size(660, 345);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
