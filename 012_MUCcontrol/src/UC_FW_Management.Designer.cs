namespace MUCcontrol
{
    partial class UC_FW_Management
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dataGridViewFw;
        private System.Windows.Forms.Button buttonActivate;
        private System.Windows.Forms.Label labelResult;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridViewFw = new System.Windows.Forms.DataGridView();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.labelResult = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.Controls.Add(this.label1);
            this.dataGridViewFw.Name = "dataGridViewFw";
            this.dataGridViewFw.Location = new System.Drawing.Point(20, 44);
            this.dataGridViewFw.Size = new System.Drawing.Size(520, 200);
            this.dataGridViewFw.AllowUserToAddRows = false;
            this.dataGridViewFw.AllowUserToDeleteRows = false;
            this.dataGridViewFw.RowHeadersVisible = false;
            this.dataGridViewFw.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewFw.ReadOnly = true;
            this.dataGridViewFw.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewFw.MultiSelect = false;
            this.Controls.Add(this.dataGridViewFw);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Location = new System.Drawing.Point(20, 254);
            this.buttonActivate.Size = new System.Drawing.Size(100, 25);
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            this.Controls.Add(this.buttonActivate);
            this.labelResult.Name = "labelResult";
            this.labelResult.Location = new System.Drawing.Point(20, 289);
            this.labelResult.Size = new System.Drawing.Size(400, 20);
            this.Controls.Add(this.labelResult);
            this.Name = "UC_FW_Management";
            this.Size = new System.Drawing.Size(560, 329);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
