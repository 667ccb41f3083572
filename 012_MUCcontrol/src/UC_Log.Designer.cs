namespace MUCcontrol
{
    partial class UC_Log
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelPeriod;
        private System.Windows.Forms.ComboBox comboBoxPeriod;
        private System.Windows.Forms.Button buttonRead;
        private System.Windows.Forms.DataGridView dataGridViewLog;
        private System.Windows.Forms.Label labelResult;

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.comboBoxPeriod = new System.Windows.Forms.ComboBox();
            this.buttonRead = new System.Windows.Forms.Button();
            this.dataGridViewLog = new System.Windows.Forms.DataGridView();
            this.labelResult = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Size = new System.Drawing.Size(400, 24);
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.Controls.Add(this.label1);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.Location = new System.Drawing.Point(20, 44);
            this.labelPeriod.Size = new System.Drawing.Size(100, 20);
            this.Controls.Add(this.labelPeriod);
            this.comboBoxPeriod.Name = "comboBoxPeriod";
            this.comboBoxPeriod.Location = new System.Drawing.Point(130, 44);
            this.comboBoxPeriod.Size = new System.Drawing.Size(120, 20);
            this.comboBoxPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Controls.Add(this.comboBoxPeriod);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Location = new System.Drawing.Point(270, 44);
            this.buttonRead.Size = new System.Drawing.Size(100, 25);
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            this.Controls.Add(this.buttonRead);
            this.dataGridViewLog.Name = "dataGridViewLog";
            this.dataGridViewLog.Location = new System.Drawing.Point(20, 79);
            this.dataGridViewLog.Size = new System.Drawing.Size(520, 230);
            this.dataGridViewLog.AllowUserToAddRows = false;
            this.dataGridViewLog.AllowUserToDeleteRows = false;
            this.dataGridViewLog.RowHeadersVisible = false;
            this.dataGridViewLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewLog.ReadOnly = true;
            this.dataGridViewLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.Controls.Add(this.dataGridViewLog);
            this.labelResult.Name = "labelResult";
            this.labelResult.Location = new System.Drawing.Point(20, 315);
            this.labelResult.Size = new System.Drawing.Size(400, 20);
            this.Controls.Add(this.labelResult);
            this.Name = "UC_Log";
            this.Size = new System.Drawing.Size(560, 345);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
