namespace MUCcontrol
{
    partial class UC_GPRS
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
            this.lb_GPRS_APN = new System.Windows.Forms.Label();
            this.tb_GPRS_APN = new System.Windows.Forms.TextBox();
            this.lb_GPRS_PPP_Username = new System.Windows.Forms.Label();
            this.tb_GPRS_PPP_Username = new System.Windows.Forms.TextBox();
            this.lb_GPRS_PPP_Password = new System.Windows.Forms.Label();
            this.tb_GPRS_PPP_Password = new System.Windows.Forms.TextBox();
            this.lb_GSM_QoS = new System.Windows.Forms.Label();
            this.tb_GSM_QoS = new System.Windows.Forms.TextBox();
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
            this.lb_GPRS_Dyn_OwnIP = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_OwnIP = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_DNS1 = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_DNS1 = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_DNS2 = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_DNS2 = new System.Windows.Forms.TextBox();
            this.lb_GPRS_Dyn_DNS3 = new System.Windows.Forms.Label();
            this.tb_GPRS_Dyn_DNS3 = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "GPRS";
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
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_APN, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_APN, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_PPP_Username, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_PPP_Username, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_PPP_Password, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_PPP_Password, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_GSM_QoS, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_GSM_QoS, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_CSQ, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_CSQ, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_LAC, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_LAC, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_CID, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_CID, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_ProviderID_Net, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_ProviderID_Net, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_IMSI, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_IMSI, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_IMEI, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_IMEI, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_ICC, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_ICC, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_OwnNumber, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_OwnNumber, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_OwnIP, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_OwnIP, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_DNS1, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_DNS1, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_DNS2, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_DNS2, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.lb_GPRS_Dyn_DNS3, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.tb_GPRS_Dyn_DNS3, 3, 7);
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
            this.tableLayoutPanel1.Size = new System.Drawing.Size(706, 212);
            // 
            // lb_GPRS_APN
            // 
            this.lb_GPRS_APN.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_APN.AutoSize = true;
            this.lb_GPRS_APN.Name = "lb_GPRS_APN";
            this.lb_GPRS_APN.Text = "APN";
            // 
            // tb_GPRS_APN
            // 
            this.tb_GPRS_APN.Name = "tb_GPRS_APN";
            this.tb_GPRS_APN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_APN.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_PPP_Username
            // 
            this.lb_GPRS_PPP_Username.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_PPP_Username.AutoSize = true;
            this.lb_GPRS_PPP_Username.Name = "lb_GPRS_PPP_Username";
            this.lb_GPRS_PPP_Username.Text = "PPP user";
            // 
            // tb_GPRS_PPP_Username
            // 
            this.tb_GPRS_PPP_Username.Name = "tb_GPRS_PPP_Username";
            this.tb_GPRS_PPP_Username.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_PPP_Username.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_PPP_Password
            // 
            this.lb_GPRS_PPP_Password.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_PPP_Password.AutoSize = true;
            this.lb_GPRS_PPP_Password.Name = "lb_GPRS_PPP_Password";
            this.lb_GPRS_PPP_Password.Text = "PPP password";
            // 
            // tb_GPRS_PPP_Password
            // 
            this.tb_GPRS_PPP_Password.Name = "tb_GPRS_PPP_Password";
            this.tb_GPRS_PPP_Password.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_PPP_Password.UseSystemPasswordChar = true;
            this.tb_GPRS_PPP_Password.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GSM_QoS
            // 
            this.lb_GSM_QoS.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GSM_QoS.AutoSize = true;
            this.lb_GSM_QoS.Name = "lb_GSM_QoS";
            this.lb_GSM_QoS.Text = "QoS";
            // 
            // tb_GSM_QoS
            // 
            this.tb_GSM_QoS.Name = "tb_GSM_QoS";
            this.tb_GSM_QoS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GSM_QoS.ReadOnly = true;
            this.tb_GSM_QoS.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GSM_QoS.Size = new System.Drawing.Size(300, 20);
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
            // lb_GPRS_Dyn_OwnIP
            // 
            this.lb_GPRS_Dyn_OwnIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_OwnIP.AutoSize = true;
            this.lb_GPRS_Dyn_OwnIP.Name = "lb_GPRS_Dyn_OwnIP";
            this.lb_GPRS_Dyn_OwnIP.Text = "Own IP address";
            // 
            // tb_GPRS_Dyn_OwnIP
            // 
            this.tb_GPRS_Dyn_OwnIP.Name = "tb_GPRS_Dyn_OwnIP";
            this.tb_GPRS_Dyn_OwnIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_OwnIP.ReadOnly = true;
            this.tb_GPRS_Dyn_OwnIP.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_OwnIP.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_DNS1
            // 
            this.lb_GPRS_Dyn_DNS1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_DNS1.AutoSize = true;
            this.lb_GPRS_Dyn_DNS1.Name = "lb_GPRS_Dyn_DNS1";
            this.lb_GPRS_Dyn_DNS1.Text = "DNS 1";
            // 
            // tb_GPRS_Dyn_DNS1
            // 
            this.tb_GPRS_Dyn_DNS1.Name = "tb_GPRS_Dyn_DNS1";
            this.tb_GPRS_Dyn_DNS1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_DNS1.ReadOnly = true;
            this.tb_GPRS_Dyn_DNS1.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_DNS1.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_DNS2
            // 
            this.lb_GPRS_Dyn_DNS2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_DNS2.AutoSize = true;
            this.lb_GPRS_Dyn_DNS2.Name = "lb_GPRS_Dyn_DNS2";
            this.lb_GPRS_Dyn_DNS2.Text = "DNS 2";
            // 
            // tb_GPRS_Dyn_DNS2
            // 
            this.tb_GPRS_Dyn_DNS2.Name = "tb_GPRS_Dyn_DNS2";
            this.tb_GPRS_Dyn_DNS2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_DNS2.ReadOnly = true;
            this.tb_GPRS_Dyn_DNS2.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_DNS2.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GPRS_Dyn_DNS3
            // 
            this.lb_GPRS_Dyn_DNS3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GPRS_Dyn_DNS3.AutoSize = true;
            this.lb_GPRS_Dyn_DNS3.Name = "lb_GPRS_Dyn_DNS3";
            this.lb_GPRS_Dyn_DNS3.Text = "DNS 3";
            // 
            // tb_GPRS_Dyn_DNS3
            // 
            this.tb_GPRS_Dyn_DNS3.Name = "tb_GPRS_Dyn_DNS3";
            this.tb_GPRS_Dyn_DNS3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GPRS_Dyn_DNS3.ReadOnly = true;
            this.tb_GPRS_Dyn_DNS3.BackColor = System.Drawing.SystemColors.Control;
            this.tb_GPRS_Dyn_DNS3.Size = new System.Drawing.Size(300, 20);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(618, 260);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // UC_GPRS
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "UC_GPRS";
            this.Size = new System.Drawing.Size(730, 295);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lb_GPRS_APN;
        private System.Windows.Forms.TextBox tb_GPRS_APN;
        private System.Windows.Forms.Label lb_GPRS_PPP_Username;
        private System.Windows.Forms.TextBox tb_GPRS_PPP_Username;
        private System.Windows.Forms.Label lb_GPRS_PPP_Password;
        private System.Windows.Forms.TextBox tb_GPRS_PPP_Password;
        private System.Windows.Forms.Label lb_GSM_QoS;
        private System.Windows.Forms.TextBox tb_GSM_QoS;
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
        private System.Windows.Forms.Label lb_GPRS_Dyn_OwnIP;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_OwnIP;
        private System.Windows.Forms.Label lb_GPRS_Dyn_DNS1;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_DNS1;
        private System.Windows.Forms.Label lb_GPRS_Dyn_DNS2;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_DNS2;
        private System.Windows.Forms.Label lb_GPRS_Dyn_DNS3;
        private System.Windows.Forms.TextBox tb_GPRS_Dyn_DNS3;
    }
}
