namespace MUCcontrol
{
    partial class UC_GSM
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lb_GSM_Pin = new System.Windows.Forms.Label();
            this.tb_GSM_Pin = new System.Windows.Forms.TextBox();
            this.lb_GSM_Betriebsart = new System.Windows.Forms.Label();
            this.tb_GSM_Betriebsart = new System.Windows.Forms.TextBox();
            this.lb_GSM_QoS = new System.Windows.Forms.Label();
            this.tb_GSM_QoS = new System.Windows.Forms.TextBox();
            this.lb_GSM_BearerService = new System.Windows.Forms.Label();
            this.tb_GSM_BearerService = new System.Windows.Forms.TextBox();
            this.lb_GSM_MaxConnectTime = new System.Windows.Forms.Label();
            this.tb_GSM_MaxConnectTime = new System.Windows.Forms.TextBox();
            this.lb_GSM_MaxIdleTime = new System.Windows.Forms.Label();
            this.tb_GSM_MaxIdleTime = new System.Windows.Forms.TextBox();
            this.lb_GSM_MaxRing = new System.Windows.Forms.Label();
            this.tb_GSM_MaxRing = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_CSQ = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_CSQ = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_LAC = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_LAC = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_CID = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_CID = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_ProviderID_Net = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_ProviderID_Net = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_IMSI = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_IMSI = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_IMEI = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_IMEI = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_ICC = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_ICC = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_OwnNumber = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_OwnNumber = new System.Windows.Forms.TextBox();
            this.lb_GPRS_allowedProviders_Root = new System.Windows.Forms.Label();
            this.tb_GPRS_allowedProviders_Root = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "GSM";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lb_GSM_Pin, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_GSM_Pin, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_GSM_Betriebsart, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_GSM_Betriebsart, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_GSM_QoS, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_GSM_QoS, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_GSM_BearerService, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_GSM_BearerService, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_GSM_MaxConnectTime, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_GSM_MaxConnectTime, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_GSM_MaxIdleTime, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_GSM_MaxIdleTime, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lb_GSM_MaxRing, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_GSM_MaxRing, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_CSQ, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_CSQ, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_LAC, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_LAC, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_CID, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_CID, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_ProviderID_Net, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_ProviderID_Net, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_IMSI, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_IMSI, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_IMEI, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_IMEI, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_ICC, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_ICC, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_OwnNumber, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_OwnNumber, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_allowedProviders_Root, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_allowedProviders_Root, 3, 7);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 40);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(706, 272);
            // 
            // lb_GSM_Pin
            // 
            this.lb_GSM_Pin.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GSM_Pin.AutoSize = true;
            this.lb_GSM_Pin.Name = "lb_GSM_Pin";
            this.lb_GSM_Pin.Text = "PIN";
            // 
            // tb_GSM_Pin
            // 
            this.tb_GSM_Pin.Name = "tb_GSM_Pin";
            this.tb_GSM_Pin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GSM_Pin.UseSystemPasswordChar = true;
            this.tb_GSM_Pin.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GSM_Betriebsart
            // 
            this.lb_GSM_Betriebsart.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GSM_Betriebsart.AutoSize = true;
            this.lb_GSM_Betriebsart.Name = "lb_GSM_Betriebsart";
            this.lb_GSM_Betriebsart.Text = "Operating mode (0..255)";
            // 
            // tb_GSM_Betriebsart
            // 
            this.tb_GSM_Betriebsart.Name = "tb_GSM_Betriebsart";
            this.tb_GSM_Betriebsart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GSM_Betriebsart.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GSM_QoS
            // 
            this.lb_GSM_QoS.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GSM_QoS.AutoSize = true;
            this.lb_GSM_QoS.Name = "lb_GSM_QoS";
            this.lb_GSM_QoS.Text = "QoS (0..255)";
            // 
            // tb_GSM_QoS
            // 
            this.tb_GSM_QoS.Name = "tb_GSM_QoS";
            this.tb_GSM_QoS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GSM_QoS.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GSM_BearerService
            // 
            this.lb_GSM_BearerService.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GSM_BearerService.AutoSize = true;
            this.lb_GSM_BearerService.Name = "lb_GSM_BearerService";
            this.lb_GSM_BearerService.Text = "Bearer service (0..255)";
            // 
            // tb_GSM_BearerService
            // 
            this.tb_GSM_BearerService.Name = "tb_GSM_BearerService";
            this.tb_GSM_BearerService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GSM_BearerService.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GSM_MaxConnectTime
            // 
            this.lb_GSM_MaxConnectTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GSM_MaxConnectTime.AutoSize = true;
            this.lb_GSM_MaxConnectTime.Name = "lb_GSM_MaxConnectTime";
            this.lb_GSM_MaxConnectTime.Text = "Max. connect time (0..65535 s)";
            // 
            // tb_GSM_MaxConnectTime
            // 
            this.tb_GSM_MaxConnectTime.Name = "tb_GSM_MaxConnectTime";
            this.tb_GSM_MaxConnectTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GSM_MaxConnectTime.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GSM_MaxIdleTime
            // 
            this.lb_GSM_MaxIdleTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GSM_MaxIdleTime.AutoSize = true;
            this.lb_GSM_MaxIdleTime.Name = "lb_GSM_MaxIdleTime";
            this.lb_GSM_MaxIdleTime.Text = "Max. idle time (0..65535 s)";
            // 
            // tb_GSM_MaxIdleTime
            // 
            this.tb_GSM_MaxIdleTime.Name = "tb_GSM_MaxIdleTime";
            this.tb_GSM_MaxIdleTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GSM_MaxIdleTime.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GSM_MaxRing
            // 
            this.lb_GSM_MaxRing.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GSM_MaxRing.AutoSize = true;
            this.lb_GSM_MaxRing.Name = "lb_GSM_MaxRing";
            this.lb_GSM_MaxRing.Text = "Rings before answer (0..255)";
            // 
            // tb_GSM_MaxRing
            // 
            this.tb_GSM_MaxRing.Name = "tb_GSM_MaxRing";
            this.tb_GSM_MaxRing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GSM_MaxRing.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_CSQ
            // 
            this.lb_GPRS_Dyn_CSQ.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_CSQ.AutoSize = true;
            this.lb_GPRS_Dyn_CSQ.Name = "lb_GPRS_Dyn_CSQ";
            this.lb_GPRS_Dyn_CSQ.Text = "Signal quality (CSQ)";
            // 
            // tb_GPRS_Dyn_CSQ
            // 
            this.tb_GPRS_Dyn_CSQ.Name = "tb_GPRS_Dyn_CSQ";
            this.tb_GPRS_Dyn_CSQ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_CSQ.ReadOnly = true;
            this.tb_GPRS_Dyn_CSQ.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_CSQ.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_LAC
            // 
            this.lb_GPRS_Dyn_LAC.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_LAC.AutoSize = true;
            this.lb_GPRS_Dyn_LAC.Name = "lb_GPRS_Dyn_LAC";
            this.lb_GPRS_Dyn_LAC.Text = "Location area (LAC)";
            // 
            // tb_GPRS_Dyn_LAC
            // 
            this.tb_GPRS_Dyn_LAC.Name = "tb_GPRS_Dyn_LAC";
            this.tb_GPRS_Dyn_LAC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_LAC.ReadOnly = true;
            this.tb_GPRS_Dyn_LAC.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_LAC.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_CID
            // 
            this.lb_GPRS_Dyn_CID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_CID.AutoSize = true;
            this.lb_GPRS_Dyn_CID.Name = "lb_GPRS_Dyn_CID";
            this.lb_GPRS_Dyn_CID.Text = "Cell (CID)";
            // 
            // tb_GPRS_Dyn_CID
            // 
            this.tb_GPRS_Dyn_CID.Name = "tb_GPRS_Dyn_CID";
            this.tb_GPRS_Dyn_CID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_CID.ReadOnly = true;
            this.tb_GPRS_Dyn_CID.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_CID.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_ProviderID_Net
            // 
            this.lb_GPRS_Dyn_ProviderID_Net.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_ProviderID_Net.AutoSize = true;
            this.lb_GPRS_Dyn_ProviderID_Net.Name = "lb_GPRS_Dyn_ProviderID_Net";
            this.lb_GPRS_Dyn_ProviderID_Net.Text = "Provider";
            // 
            // tb_GPRS_Dyn_ProviderID_Net
            // 
            this.tb_GPRS_Dyn_ProviderID_Net.Name = "tb_GPRS_Dyn_ProviderID_Net";
            this.tb_GPRS_Dyn_ProviderID_Net.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_ProviderID_Net.ReadOnly = true;
            this.tb_GPRS_Dyn_ProviderID_Net.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_ProviderID_Net.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_IMSI
            // 
            this.lb_GPRS_Dyn_IMSI.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_IMSI.AutoSize = true;
            this.lb_GPRS_Dyn_IMSI.Name = "lb_GPRS_Dyn_IMSI";
            this.lb_GPRS_Dyn_IMSI.Text = "IMSI";
            // 
            // tb_GPRS_Dyn_IMSI
            // 
            this.tb_GPRS_Dyn_IMSI.Name = "tb_GPRS_Dyn_IMSI";
            this.tb_GPRS_Dyn_IMSI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_IMSI.ReadOnly = true;
            this.tb_GPRS_Dyn_IMSI.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_IMSI.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_IMEI
            // 
            this.lb_GPRS_Dyn_IMEI.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_IMEI.AutoSize = true;
            this.lb_GPRS_Dyn_IMEI.Name = "lb_GPRS_Dyn_IMEI";
            this.lb_GPRS_Dyn_IMEI.Text = "IMEI";
            // 
            // tb_GPRS_Dyn_IMEI
            // 
            this.tb_GPRS_Dyn_IMEI.Name = "tb_GPRS_Dyn_IMEI";
            this.tb_GPRS_Dyn_IMEI.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_IMEI.ReadOnly = true;
            this.tb_GPRS_Dyn_IMEI.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_IMEI.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_ICC
            // 
            this.lb_GPRS_Dyn_ICC.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_ICC.AutoSize = true;
            this.lb_GPRS_Dyn_ICC.Name = "lb_GPRS_Dyn_ICC";
            this.lb_GPRS_Dyn_ICC.Text = "ICC";
            // 
            // tb_GPRS_Dyn_ICC
            // 
            this.tb_GPRS_Dyn_ICC.Name = "tb_GPRS_Dyn_ICC";
            this.tb_GPRS_Dyn_ICC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_ICC.ReadOnly = true;
            this.tb_GPRS_Dyn_ICC.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_ICC.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_OwnNumber
            // 
            this.lb_GPRS_Dyn_OwnNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_OwnNumber.AutoSize = true;
            this.lb_GPRS_Dyn_OwnNumber.Name = "lb_GPRS_Dyn_OwnNumber";
            this.lb_GPRS_Dyn_OwnNumber.Text = "Own number";
            // 
            // tb_GPRS_Dyn_OwnNumber
            // 
            this.tb_GPRS_Dyn_OwnNumber.Name = "tb_GPRS_Dyn_OwnNumber";
            this.tb_GPRS_Dyn_OwnNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_OwnNumber.ReadOnly = true;
            this.tb_GPRS_Dyn_OwnNumber.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_OwnNumber.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_allowedProviders_Root
            // 
            this.lb_GPRS_allowedProviders_Root.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_allowedProviders_Root.AutoSize = true;
            this.lb_GPRS_allowedProviders_Root.Name = "lb_GPRS_allowedProviders_Root";
            this.lb_GPRS_allowedProviders_Root.Text = "Allowed providers";
            // 
            // tb_GPRS_allowedProviders_Root
            // 
            this.tb_GPRS_allowedProviders_Root.Name = "tb_GPRS_allowedProviders_Root";
            this.tb_GPRS_allowedProviders_Root.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_allowedProviders_Root.ReadOnly = true;
            this.tb_GPRS_allowedProviders_Root.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_allowedProviders_Root.Multiline = true;
            this.tb_GPRS_allowedProviders_Root.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_GPRS_allowedProviders_Root.Size = new System.Drawing.Size(300, 80);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(618, 316);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // UC_GSM
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "UC_GSM";
            this.Size = new System.Drawing.Size(730, 345);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lb_GSM_Pin;
        private System.Windows.Forms.TextBox tb_GSM_Pin;
        private System.Windows.Forms.Label lb_GSM_Betriebsart;
        private System.Windows.Forms.TextBox tb_GSM_Betriebsart;
        private System.Windows.Forms.Label lb_GSM_QoS;
        private System.Windows.Forms.TextBox tb_GSM_QoS;
        private System.Windows.Forms.Label lb_GSM_BearerService;
        private System.Windows.Forms.TextBox tb_GSM_BearerService;
        private System.Windows.Forms.Label lb_GSM_MaxConnectTime;
        private System.Windows.Forms.TextBox tb_GSM_MaxConnectTime;
        private System.Windows.Forms.Label lb_GSM_MaxIdleTime;
        private System.Windows.Forms.TextBox tb_GSM_MaxIdleTime;
        private System.Windows.Forms.Label lb_GSM_MaxRing;
        private System.Windows.Forms.TextBox tb_GSM_MaxRing;
        private System.Windows.Forms.Label lb_GPRS_Dyn_CSQ;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_CSQ;
        private System.Windows.Forms.Label lb_GPRS_Dyn_LAC;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_LAC;
        private System.Windows.Forms.Label lb_GPRS_Dyn_CID;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_CID;
        private System.Windows.Forms.Label lb_GPRS_Dyn_ProviderID_Net;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_ProviderID_Net;
        private System.Windows.Forms.Label lb_GPRS_Dyn_IMSI;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_IMSI;
        private System.Windows.Forms.Label lb_GPRS_Dyn_IMEI;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_IMEI;
        private System.Windows.Forms.Label lb_GPRS_Dyn_ICC;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_ICC;
        private System.Windows.Forms.Label lb_GPRS_Dyn_OwnNumber;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_OwnNumber;
        private System.Windows.Forms.Label lb_GPRS_allowedProviders_Root;
        private System.Windows.Forms.TextBox tb_GPRS_allowedProviders_Root;
    }
}
