namespace MUCcontrol
{
    partial class UC_BJ_BSQI_AllocationTable
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.panelInputs = new System.Windows.Forms.Panel();
            this.lb_BJBSQI_Username = new System.Windows.Forms.Label();
            this.tb_BJBSQI_Username = new System.Windows.Forms.TextBox();
            this.lb_BJBSQI_Passwort = new System.Windows.Forms.Label();
            this.tb_BJBSQI_Passwort = new System.Windows.Forms.TextBox();
            this.gridMapping = new System.Windows.Forms.DataGridView();
            this.colIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCollector = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridMapping)).BeginInit();
            this.panelInputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "KNX radio allocation";
            // 
            // panelInputs
            // 
            this.panelInputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelInputs.AutoScroll = true;
            this.panelInputs.Location = new System.Drawing.Point(12, 40);
            this.panelInputs.Name = "panelInputs";
            this.panelInputs.Size = new System.Drawing.Size(706, 268);
            // 
            // lb_BJBSQI_Username
            // 
            this.lb_BJBSQI_Username.Location = new System.Drawing.Point(0, 3);
            this.lb_BJBSQI_Username.Name = "lb_BJBSQI_Username";
            this.lb_BJBSQI_Username.AutoSize = true;
            this.lb_BJBSQI_Username.Text = "User";
            this.panelInputs.Controls.Add(this.lb_BJBSQI_Username);
            // 
            // tb_BJBSQI_Username
            // 
            this.tb_BJBSQI_Username.Location = new System.Drawing.Point(160, 0);
            this.tb_BJBSQI_Username.Name = "tb_BJBSQI_Username";
            this.tb_BJBSQI_Username.Size = new System.Drawing.Size(200, 20);
            this.panelInputs.Controls.Add(this.tb_BJBSQI_Username);
            // 
            // lb_BJBSQI_Passwort
            // 
            this.lb_BJBSQI_Passwort.Location = new System.Drawing.Point(0, 29);
            this.lb_BJBSQI_Passwort.Name = "lb_BJBSQI_Passwort";
            this.lb_BJBSQI_Passwort.AutoSize = true;
            this.lb_BJBSQI_Passwort.Text = "Password";
            this.panelInputs.Controls.Add(this.lb_BJBSQI_Passwort);
            // 
            // tb_BJBSQI_Passwort
            // 
            this.tb_BJBSQI_Passwort.Location = new System.Drawing.Point(160, 26);
            this.tb_BJBSQI_Passwort.Name = "tb_BJBSQI_Passwort";
            this.tb_BJBSQI_Passwort.Size = new System.Drawing.Size(200, 20);
            this.tb_BJBSQI_Passwort.UseSystemPasswordChar = true;
            this.panelInputs.Controls.Add(this.tb_BJBSQI_Passwort);
            // 
            // gridMapping
            // 
            this.gridMapping.Location = new System.Drawing.Point(0, 56);
            this.gridMapping.Name = "gridMapping";
            this.gridMapping.Size = new System.Drawing.Size(690, 210);
            this.gridMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridMapping.RowHeadersWidth = 25;
            this.gridMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colIndex, this.colCollector, this.colValue });
            this.colIndex.HeaderText = "No.";
            this.colIndex.Name = "colIndex";
            this.colIndex.ReadOnly = true;
            this.colIndex.Width = 40;
            this.colCollector.HeaderText = "Collector (OBIS)";
            this.colCollector.Name = "colCollector";
            this.colCollector.Width = 200;
            this.colValue.HeaderText = "Measured value (OBIS)";
            this.colValue.Name = "colValue";
            this.colValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.panelInputs.Controls.Add(this.gridMapping);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(618, 314);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBack.Location = new System.Drawing.Point(512, 314);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(100, 25);
            this.buttonBack.Text = "Back";
            this.buttonBack.UseVisualStyleBackColor = true;
            // 
            // UC_BJ_BSQI_AllocationTable
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.panelInputs);
            this.Controls.Add(this.label1);
            this.Name = "UC_BJ_BSQI_AllocationTable";
            this.Size = new System.Drawing.Size(730, 345);
            ((System.ComponentModel.ISupportInitialize)(this.gridMapping)).EndInit();
            this.panelInputs.ResumeLayout(false);
            this.panelInputs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelInputs;
        private System.Windows.Forms.Label lb_BJBSQI_Username;
        private System.Windows.Forms.TextBox tb_BJBSQI_Username;
        private System.Windows.Forms.Label lb_BJBSQI_Passwort;
        private System.Windows.Forms.TextBox tb_BJBSQI_Passwort;
        private System.Windows.Forms.DataGridView gridMapping;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCollector;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonBack;
    }
}
