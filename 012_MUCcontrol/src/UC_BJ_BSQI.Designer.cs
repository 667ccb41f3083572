namespace MUCcontrol
{
    partial class UC_BJ_BSQI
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
            this.lb_BJBSQI_Schnittstelle_aktiv = new System.Windows.Forms.Label();
            this.cb_BJBSQI_Schnittstelle_aktiv = new System.Windows.Forms.CheckBox();
            this.lb_BJBSQI_KNX_RF_Id = new System.Windows.Forms.Label();
            this.tb_BJBSQI_KNX_RF_Id = new System.Windows.Forms.TextBox();
            this.lb_AktiveSensoren_Root = new System.Windows.Forms.Label();
            this.tb_AktiveSensoren_Root = new System.Windows.Forms.TextBox();
            this.lbDisplays = new System.Windows.Forms.Label();
            this.gridDisplays = new System.Windows.Forms.DataGridView();
            this.colIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKnxId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colAssigned = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbMeters = new System.Windows.Forms.Label();
            this.gridMeters = new System.Windows.Forms.DataGridView();
            this.colMIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colServerId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonAllocation = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridDisplays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMeters)).BeginInit();
            this.panelInputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "KNX radio";
            // 
            // panelInputs
            // 
            this.panelInputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelInputs.AutoScroll = true;
            this.panelInputs.Location = new System.Drawing.Point(12, 40);
            this.panelInputs.Name = "panelInputs";
            this.panelInputs.Size = new System.Drawing.Size(706, 322);
            // 
            // lb_BJBSQI_Schnittstelle_aktiv
            // 
            this.lb_BJBSQI_Schnittstelle_aktiv.Location = new System.Drawing.Point(0, 3);
            this.lb_BJBSQI_Schnittstelle_aktiv.Name = "lb_BJBSQI_Schnittstelle_aktiv";
            this.lb_BJBSQI_Schnittstelle_aktiv.AutoSize = true;
            this.lb_BJBSQI_Schnittstelle_aktiv.Text = "Interface active";
            this.panelInputs.Controls.Add(this.lb_BJBSQI_Schnittstelle_aktiv);
            // 
            // cb_BJBSQI_Schnittstelle_aktiv
            // 
            this.cb_BJBSQI_Schnittstelle_aktiv.Location = new System.Drawing.Point(160, 0);
            this.cb_BJBSQI_Schnittstelle_aktiv.Name = "cb_BJBSQI_Schnittstelle_aktiv";
            this.cb_BJBSQI_Schnittstelle_aktiv.AutoSize = true;
            this.panelInputs.Controls.Add(this.cb_BJBSQI_Schnittstelle_aktiv);
            // 
            // lb_BJBSQI_KNX_RF_Id
            // 
            this.lb_BJBSQI_KNX_RF_Id.Location = new System.Drawing.Point(0, 29);
            this.lb_BJBSQI_KNX_RF_Id.Name = "lb_BJBSQI_KNX_RF_Id";
            this.lb_BJBSQI_KNX_RF_Id.AutoSize = true;
            this.lb_BJBSQI_KNX_RF_Id.Text = "KNX RF ID";
            this.panelInputs.Controls.Add(this.lb_BJBSQI_KNX_RF_Id);
            // 
            // tb_BJBSQI_KNX_RF_Id
            // 
            this.tb_BJBSQI_KNX_RF_Id.Location = new System.Drawing.Point(160, 26);
            this.tb_BJBSQI_KNX_RF_Id.Name = "tb_BJBSQI_KNX_RF_Id";
            this.tb_BJBSQI_KNX_RF_Id.Size = new System.Drawing.Size(200, 20);
            this.panelInputs.Controls.Add(this.tb_BJBSQI_KNX_RF_Id);
            // 
            // lb_AktiveSensoren_Root
            // 
            this.lb_AktiveSensoren_Root.Location = new System.Drawing.Point(400, 3);
            this.lb_AktiveSensoren_Root.Name = "lb_AktiveSensoren_Root";
            this.lb_AktiveSensoren_Root.AutoSize = true;
            this.lb_AktiveSensoren_Root.Text = "Active meters";
            this.panelInputs.Controls.Add(this.lb_AktiveSensoren_Root);
            // 
            // tb_AktiveSensoren_Root
            // 
            this.tb_AktiveSensoren_Root.Location = new System.Drawing.Point(490, 0);
            this.tb_AktiveSensoren_Root.Name = "tb_AktiveSensoren_Root";
            this.tb_AktiveSensoren_Root.Size = new System.Drawing.Size(200, 50);
            this.tb_AktiveSensoren_Root.Multiline = true;
            this.tb_AktiveSensoren_Root.ReadOnly = true;
            this.tb_AktiveSensoren_Root.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.panelInputs.Controls.Add(this.tb_AktiveSensoren_Root);
            // 
            // lbDisplays
            // 
            this.lbDisplays.Location = new System.Drawing.Point(0, 58);
            this.lbDisplays.Name = "lbDisplays";
            this.lbDisplays.AutoSize = true;
            this.lbDisplays.Text = "Displays";
            this.panelInputs.Controls.Add(this.lbDisplays);
            // 
            // gridDisplays
            // 
            this.gridDisplays.Location = new System.Drawing.Point(0, 76);
            this.gridDisplays.Name = "gridDisplays";
            this.gridDisplays.Size = new System.Drawing.Size(690, 110);
            this.gridDisplays.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDisplays.RowHeadersWidth = 25;
            this.gridDisplays.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colIndex, this.colKnxId, this.colActive, this.colAssigned });
            this.colIndex.HeaderText = "No.";
            this.colIndex.Name = "colIndex";
            this.colIndex.ReadOnly = true;
            this.colIndex.Width = 40;
            this.colKnxId.HeaderText = "KNX ID";
            this.colKnxId.Name = "colKnxId";
            this.colKnxId.Width = 120;
            this.colActive.HeaderText = "Active";
            this.colActive.Name = "colActive";
            this.colActive.Width = 50;
            this.colAssigned.HeaderText = "Meters (server IDs, ;)";
            this.colAssigned.Name = "colAssigned";
            this.colAssigned.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.panelInputs.Controls.Add(this.gridDisplays);
            // 
            // lbMeters
            // 
            this.lbMeters.Location = new System.Drawing.Point(0, 192);
            this.lbMeters.Name = "lbMeters";
            this.lbMeters.AutoSize = true;
            this.lbMeters.Text = "Meters";
            this.panelInputs.Controls.Add(this.lbMeters);
            // 
            // gridMeters
            // 
            this.gridMeters.Location = new System.Drawing.Point(0, 210);
            this.gridMeters.Name = "gridMeters";
            this.gridMeters.Size = new System.Drawing.Size(690, 110);
            this.gridMeters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridMeters.RowHeadersWidth = 25;
            this.gridMeters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colMIndex, this.colServerId, this.colType, this.colDescription });
            this.colMIndex.HeaderText = "No.";
            this.colMIndex.Name = "colMIndex";
            this.colMIndex.ReadOnly = true;
            this.colMIndex.Width = 40;
            this.colServerId.HeaderText = "Server ID";
            this.colServerId.Name = "colServerId";
            this.colServerId.Width = 160;
            this.colType.HeaderText = "Type (0..32)";
            this.colType.Name = "colType";
            this.colType.Width = 80;
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.panelInputs.Controls.Add(this.gridMeters);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(618, 368);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // buttonAllocation
            // 
            this.buttonAllocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAllocation.Location = new System.Drawing.Point(512, 368);
            this.buttonAllocation.Name = "buttonAllocation";
            this.buttonAllocation.Size = new System.Drawing.Size(100, 25);
            this.buttonAllocation.Text = "Allocation";
            this.buttonAllocation.UseVisualStyleBackColor = true;
            // 
            // UC_BJ_BSQI
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonAllocation);
            this.Controls.Add(this.panelInputs);
            this.Controls.Add(this.label1);
            this.Name = "UC_BJ_BSQI";
            this.Size = new System.Drawing.Size(730, 400);
            ((System.ComponentModel.ISupportInitialize)(this.gridDisplays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridMeters)).EndInit();
            this.panelInputs.ResumeLayout(false);
            this.panelInputs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelInputs;
        private System.Windows.Forms.Label lb_BJBSQI_Schnittstelle_aktiv;
        private System.Windows.Forms.CheckBox cb_BJBSQI_Schnittstelle_aktiv;
        private System.Windows.Forms.Label lb_BJBSQI_KNX_RF_Id;
        private System.Windows.Forms.TextBox tb_BJBSQI_KNX_RF_Id;
        private System.Windows.Forms.Label lb_AktiveSensoren_Root;
        private System.Windows.Forms.TextBox tb_AktiveSensoren_Root;
        private System.Windows.Forms.Label lbDisplays;
        private System.Windows.Forms.DataGridView gridDisplays;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKnxId;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colActive;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAssigned;
        private System.Windows.Forms.Label lbMeters;
        private System.Windows.Forms.DataGridView gridMeters;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn colServerId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonAllocation;
    }
}
