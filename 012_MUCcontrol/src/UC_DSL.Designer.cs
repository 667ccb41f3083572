namespace MUCcontrol
{
    partial class UC_DSL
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
            this.lb_LAN_DSL_RechnerName = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_RechnerName = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_DHCP_Enabled = new System.Windows.Forms.Label();
            this.cb_LAN_DSL_DHCP_Enabled = new System.Windows.Forms.CheckBox();
            this.lb_LAN_DSL_OwnIP = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_OwnIP = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_SubMask = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_SubMask = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_GatewayIP = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_GatewayIP = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_DNS1 = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_DNS1 = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_DNS2 = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_DNS2 = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_DNS3 = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_DNS3 = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_ICMP_Response = new System.Windows.Forms.Label();
            this.cb_LAN_DSL_ICMP_Response = new System.Windows.Forms.CheckBox();
            this.lb_LAN_DSL_PPPoE_Enabled = new System.Windows.Forms.Label();
            this.cb_LAN_DSL_PPPoE_Enabled = new System.Windows.Forms.CheckBox();
            this.lb_LAN_DSL_PPPoE_Modus = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_PPPoE_Modus = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_PPPoE_Username = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_PPPoE_Username = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_PPPoE_Passwort = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_PPPoE_Passwort = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_Dyn_OwnIP = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_Dyn_OwnIP = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_Dyn_SubMask = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_Dyn_SubMask = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_Dyn_GatewayIP = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_Dyn_GatewayIP = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_Dyn_DNS1 = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_Dyn_DNS1 = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_Dyn_DNS2 = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_Dyn_DNS2 = new System.Windows.Forms.TextBox();
            this.lb_LAN_DSL_Dyn_DNS3 = new System.Windows.Forms.Label();
            this.tb_LAN_DSL_Dyn_DNS3 = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "DSL";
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
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_RechnerName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_RechnerName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_DHCP_Enabled, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cb_LAN_DSL_DHCP_Enabled, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_OwnIP, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_OwnIP, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_SubMask, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_SubMask, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_GatewayIP, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_GatewayIP, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_DNS1, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_DNS1, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_DNS2, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_DNS2, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_DNS3, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_DNS3, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_ICMP_Response, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.cb_LAN_DSL_ICMP_Response, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_PPPoE_Enabled, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.cb_LAN_DSL_PPPoE_Enabled, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_PPPoE_Modus, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_PPPoE_Modus, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_PPPoE_Username, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_PPPoE_Username, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_PPPoE_Passwort, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_PPPoE_Passwort, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_Dyn_OwnIP, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_Dyn_OwnIP, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_Dyn_SubMask, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_Dyn_SubMask, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_Dyn_GatewayIP, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_Dyn_GatewayIP, 3, 5);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_Dyn_DNS1, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_Dyn_DNS1, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_Dyn_DNS2, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_Dyn_DNS2, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.lb_LAN_DSL_Dyn_DNS3, 2, 8);
            this.tableLayoutPanel1.Controls.Add(this.tb_LAN_DSL_Dyn_DNS3, 3, 8);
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
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(706, 264);
            // 
            // lb_LAN_DSL_RechnerName
            // 
            this.lb_LAN_DSL_RechnerName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_RechnerName.AutoSize = true;
            this.lb_LAN_DSL_RechnerName.Name = "lb_LAN_DSL_RechnerName";
            this.lb_LAN_DSL_RechnerName.Text = "Host name";
            // 
            // tb_LAN_DSL_RechnerName
            // 
            this.tb_LAN_DSL_RechnerName.Name = "tb_LAN_DSL_RechnerName";
            this.tb_LAN_DSL_RechnerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_RechnerName.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_DHCP_Enabled
            // 
            this.lb_LAN_DSL_DHCP_Enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_DHCP_Enabled.AutoSize = true;
            this.lb_LAN_DSL_DHCP_Enabled.Name = "lb_LAN_DSL_DHCP_Enabled";
            this.lb_LAN_DSL_DHCP_Enabled.Text = "DHCP";
            // 
            // cb_LAN_DSL_DHCP_Enabled
            // 
            this.cb_LAN_DSL_DHCP_Enabled.Name = "cb_LAN_DSL_DHCP_Enabled";
            this.cb_LAN_DSL_DHCP_Enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_LAN_DSL_DHCP_Enabled.AutoSize = true;
            // 
            // lb_LAN_DSL_OwnIP
            // 
            this.lb_LAN_DSL_OwnIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_OwnIP.AutoSize = true;
            this.lb_LAN_DSL_OwnIP.Name = "lb_LAN_DSL_OwnIP";
            this.lb_LAN_DSL_OwnIP.Text = "IP address";
            // 
            // tb_LAN_DSL_OwnIP
            // 
            this.tb_LAN_DSL_OwnIP.Name = "tb_LAN_DSL_OwnIP";
            this.tb_LAN_DSL_OwnIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_OwnIP.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_SubMask
            // 
            this.lb_LAN_DSL_SubMask.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_SubMask.AutoSize = true;
            this.lb_LAN_DSL_SubMask.Name = "lb_LAN_DSL_SubMask";
            this.lb_LAN_DSL_SubMask.Text = "Subnet mask";
            // 
            // tb_LAN_DSL_SubMask
            // 
            this.tb_LAN_DSL_SubMask.Name = "tb_LAN_DSL_SubMask";
            this.tb_LAN_DSL_SubMask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_SubMask.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_GatewayIP
            // 
            this.lb_LAN_DSL_GatewayIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_GatewayIP.AutoSize = true;
            this.lb_LAN_DSL_GatewayIP.Name = "lb_LAN_DSL_GatewayIP";
            this.lb_LAN_DSL_GatewayIP.Text = "Gateway";
            // 
            // tb_LAN_DSL_GatewayIP
            // 
            this.tb_LAN_DSL_GatewayIP.Name = "tb_LAN_DSL_GatewayIP";
            this.tb_LAN_DSL_GatewayIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_GatewayIP.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_DNS1
            // 
            this.lb_LAN_DSL_DNS1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_DNS1.AutoSize = true;
            this.lb_LAN_DSL_DNS1.Name = "lb_LAN_DSL_DNS1";
            this.lb_LAN_DSL_DNS1.Text = "DNS 1";
            // 
            // tb_LAN_DSL_DNS1
            // 
            this.tb_LAN_DSL_DNS1.Name = "tb_LAN_DSL_DNS1";
            this.tb_LAN_DSL_DNS1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_DNS1.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_DNS2
            // 
            this.lb_LAN_DSL_DNS2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_DNS2.AutoSize = true;
            this.lb_LAN_DSL_DNS2.Name = "lb_LAN_DSL_DNS2";
            this.lb_LAN_DSL_DNS2.Text = "DNS 2";
            // 
            // tb_LAN_DSL_DNS2
            // 
            this.tb_LAN_DSL_DNS2.Name = "tb_LAN_DSL_DNS2";
            this.tb_LAN_DSL_DNS2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_DNS2.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_DNS3
            // 
            this.lb_LAN_DSL_DNS3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_DNS3.AutoSize = true;
            this.lb_LAN_DSL_DNS3.Name = "lb_LAN_DSL_DNS3";
            this.lb_LAN_DSL_DNS3.Text = "DNS 3";
            // 
            // tb_LAN_DSL_DNS3
            // 
            this.tb_LAN_DSL_DNS3.Name = "tb_LAN_DSL_DNS3";
            this.tb_LAN_DSL_DNS3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_DNS3.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_ICMP_Response
            // 
            this.lb_LAN_DSL_ICMP_Response.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_ICMP_Response.AutoSize = true;
            this.lb_LAN_DSL_ICMP_Response.Name = "lb_LAN_DSL_ICMP_Response";
            this.lb_LAN_DSL_ICMP_Response.Text = "Answer ping (ICMP)";
            // 
            // cb_LAN_DSL_ICMP_Response
            // 
            this.cb_LAN_DSL_ICMP_Response.Name = "cb_LAN_DSL_ICMP_Response";
            this.cb_LAN_DSL_ICMP_Response.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_LAN_DSL_ICMP_Response.AutoSize = true;
            // 
            // lb_LAN_DSL_PPPoE_Enabled
            // 
            this.lb_LAN_DSL_PPPoE_Enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_PPPoE_Enabled.AutoSize = true;
            this.lb_LAN_DSL_PPPoE_Enabled.Name = "lb_LAN_DSL_PPPoE_Enabled";
            this.lb_LAN_DSL_PPPoE_Enabled.Text = "PPPoE";
            // 
            // cb_LAN_DSL_PPPoE_Enabled
            // 
            this.cb_LAN_DSL_PPPoE_Enabled.Name = "cb_LAN_DSL_PPPoE_Enabled";
            this.cb_LAN_DSL_PPPoE_Enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_LAN_DSL_PPPoE_Enabled.AutoSize = true;
            // 
            // lb_LAN_DSL_PPPoE_Modus
            // 
            this.lb_LAN_DSL_PPPoE_Modus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_PPPoE_Modus.AutoSize = true;
            this.lb_LAN_DSL_PPPoE_Modus.Name = "lb_LAN_DSL_PPPoE_Modus";
            this.lb_LAN_DSL_PPPoE_Modus.Text = "PPPoE mode (0..255)";
            // 
            // tb_LAN_DSL_PPPoE_Modus
            // 
            this.tb_LAN_DSL_PPPoE_Modus.Name = "tb_LAN_DSL_PPPoE_Modus";
            this.tb_LAN_DSL_PPPoE_Modus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_PPPoE_Modus.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_PPPoE_Username
            // 
            this.lb_LAN_DSL_PPPoE_Username.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_PPPoE_Username.AutoSize = true;
            this.lb_LAN_DSL_PPPoE_Username.Name = "lb_LAN_DSL_PPPoE_Username";
            this.lb_LAN_DSL_PPPoE_Username.Text = "PPPoE user";
            // 
            // tb_LAN_DSL_PPPoE_Username
            // 
            this.tb_LAN_DSL_PPPoE_Username.Name = "tb_LAN_DSL_PPPoE_Username";
            this.tb_LAN_DSL_PPPoE_Username.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_PPPoE_Username.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_PPPoE_Passwort
            // 
            this.lb_LAN_DSL_PPPoE_Passwort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_PPPoE_Passwort.AutoSize = true;
            this.lb_LAN_DSL_PPPoE_Passwort.Name = "lb_LAN_DSL_PPPoE_Passwort";
            this.lb_LAN_DSL_PPPoE_Passwort.Text = "PPPoE password";
            // 
            // tb_LAN_DSL_PPPoE_Passwort
            // 
            this.tb_LAN_DSL_PPPoE_Passwort.Name = "tb_LAN_DSL_PPPoE_Passwort";
            this.tb_LAN_DSL_PPPoE_Passwort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_PPPoE_Passwort.UseSystemPasswordChar = true;
            this.tb_LAN_DSL_PPPoE_Passwort.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_Dyn_OwnIP
            // 
            this.lb_LAN_DSL_Dyn_OwnIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_Dyn_OwnIP.AutoSize = true;
            this.lb_LAN_DSL_Dyn_OwnIP.Name = "lb_LAN_DSL_Dyn_OwnIP";
            this.lb_LAN_DSL_Dyn_OwnIP.Text = "Current IP address";
            // 
            // tb_LAN_DSL_Dyn_OwnIP
            // 
            this.tb_LAN_DSL_Dyn_OwnIP.Name = "tb_LAN_DSL_Dyn_OwnIP";
            this.tb_LAN_DSL_Dyn_OwnIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_Dyn_OwnIP.ReadOnly = true;
            this.tb_LAN_DSL_Dyn_OwnIP.BackColor = System.Drawing.SystemColors.Control;
            this.tb_LAN_DSL_Dyn_OwnIP.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_Dyn_SubMask
            // 
            this.lb_LAN_DSL_Dyn_SubMask.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_Dyn_SubMask.AutoSize = true;
            this.lb_LAN_DSL_Dyn_SubMask.Name = "lb_LAN_DSL_Dyn_SubMask";
            this.lb_LAN_DSL_Dyn_SubMask.Text = "Current subnet mask";
            // 
            // tb_LAN_DSL_Dyn_SubMask
            // 
            this.tb_LAN_DSL_Dyn_SubMask.Name = "tb_LAN_DSL_Dyn_SubMask";
            this.tb_LAN_DSL_Dyn_SubMask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_Dyn_SubMask.ReadOnly = true;
            this.tb_LAN_DSL_Dyn_SubMask.BackColor = System.Drawing.SystemColors.Control;
            this.tb_LAN_DSL_Dyn_SubMask.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_Dyn_GatewayIP
            // 
            this.lb_LAN_DSL_Dyn_GatewayIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_Dyn_GatewayIP.AutoSize = true;
            this.lb_LAN_DSL_Dyn_GatewayIP.Name = "lb_LAN_DSL_Dyn_GatewayIP";
            this.lb_LAN_DSL_Dyn_GatewayIP.Text = "Current gateway";
            // 
            // tb_LAN_DSL_Dyn_GatewayIP
            // 
            this.tb_LAN_DSL_Dyn_GatewayIP.Name = "tb_LAN_DSL_Dyn_GatewayIP";
            this.tb_LAN_DSL_Dyn_GatewayIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_Dyn_GatewayIP.ReadOnly = true;
            this.tb_LAN_DSL_Dyn_GatewayIP.BackColor = System.Drawing.SystemColors.Control;
            this.tb_LAN_DSL_Dyn_GatewayIP.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_Dyn_DNS1
            // 
            this.lb_LAN_DSL_Dyn_DNS1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_Dyn_DNS1.AutoSize = true;
            this.lb_LAN_DSL_Dyn_DNS1.Name = "lb_LAN_DSL_Dyn_DNS1";
            this.lb_LAN_DSL_Dyn_DNS1.Text = "Current DNS 1";
            // 
            // tb_LAN_DSL_Dyn_DNS1
            // 
            this.tb_LAN_DSL_Dyn_DNS1.Name = "tb_LAN_DSL_Dyn_DNS1";
            this.tb_LAN_DSL_Dyn_DNS1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_Dyn_DNS1.ReadOnly = true;
            this.tb_LAN_DSL_Dyn_DNS1.BackColor = System.Drawing.SystemColors.Control;
            this.tb_LAN_DSL_Dyn_DNS1.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_Dyn_DNS2
            // 
            this.lb_LAN_DSL_Dyn_DNS2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_Dyn_DNS2.AutoSize = true;
            this.lb_LAN_DSL_Dyn_DNS2.Name = "lb_LAN_DSL_Dyn_DNS2";
            this.lb_LAN_DSL_Dyn_DNS2.Text = "Current DNS 2";
            // 
            // tb_LAN_DSL_Dyn_DNS2
            // 
            this.tb_LAN_DSL_Dyn_DNS2.Name = "tb_LAN_DSL_Dyn_DNS2";
            this.tb_LAN_DSL_Dyn_DNS2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_Dyn_DNS2.ReadOnly = true;
            this.tb_LAN_DSL_Dyn_DNS2.BackColor = System.Drawing.SystemColors.Control;
            this.tb_LAN_DSL_Dyn_DNS2.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_LAN_DSL_Dyn_DNS3
            // 
            this.lb_LAN_DSL_Dyn_DNS3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_LAN_DSL_Dyn_DNS3.AutoSize = true;
            this.lb_LAN_DSL_Dyn_DNS3.Name = "lb_LAN_DSL_Dyn_DNS3";
            this.lb_LAN_DSL_Dyn_DNS3.Text = "Current DNS 3";
            // 
            // tb_LAN_DSL_Dyn_DNS3
            // 
            this.tb_LAN_DSL_Dyn_DNS3.Name = "tb_LAN_DSL_Dyn_DNS3";
            this.tb_LAN_DSL_Dyn_DNS3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_LAN_DSL_Dyn_DNS3.ReadOnly = true;
            this.tb_LAN_DSL_Dyn_DNS3.BackColor = System.Drawing.SystemColors.Control;
            this.tb_LAN_DSL_Dyn_DNS3.Size = new System.Drawing.Size(300, 20);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(618, 312);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // UC_DSL
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "UC_DSL";
            this.Size = new System.Drawing.Size(730, 345);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lb_LAN_DSL_RechnerName;
        private System.Windows.Forms.TextBox tb_LAN_DSL_RechnerName;
        private System.Windows.Forms.Label lb_LAN_DSL_DHCP_Enabled;
        private System.Windows.Forms.CheckBox cb_LAN_DSL_DHCP_Enabled;
        private System.Windows.Forms.Label lb_LAN_DSL_OwnIP;
        private System.Windows.Forms.TextBox tb_LAN_DSL_OwnIP;
        private System.Windows.Forms.Label lb_LAN_DSL_SubMask;
        private System.Windows.Forms.TextBox tb_LAN_DSL_SubMask;
        private System.Windows.Forms.Label lb_LAN_DSL_GatewayIP;
        private System.Windows.Forms.TextBox tb_LAN_DSL_GatewayIP;
        private System.Windows.Forms.Label lb_LAN_DSL_DNS1;
        private System.Windows.Forms.TextBox tb_LAN_DSL_DNS1;
        private System.Windows.Forms.Label lb_LAN_DSL_DNS2;
        private System.Windows.Forms.TextBox tb_LAN_DSL_DNS2;
        private System.Windows.Forms.Label lb_LAN_DSL_DNS3;
        private System.Windows.Forms.TextBox tb_LAN_DSL_DNS3;
        private System.Windows.Forms.Label lb_LAN_DSL_ICMP_Response;
        private System.Windows.Forms.CheckBox cb_LAN_DSL_ICMP_Response;
        private System.Windows.Forms.Label lb_LAN_DSL_PPPoE_Enabled;
        private System.Windows.Forms.CheckBox cb_LAN_DSL_PPPoE_Enabled;
        private System.Windows.Forms.Label lb_LAN_DSL_PPPoE_Modus;
        private System.Windows.Forms.TextBox tb_LAN_DSL_PPPoE_Modus;
        private System.Windows.Forms.Label lb_LAN_DSL_PPPoE_Username;
        private System.Windows.Forms.TextBox tb_LAN_DSL_PPPoE_Username;
        private System.Windows.Forms.Label lb_LAN_DSL_PPPoE_Passwort;
        private System.Windows.Forms.TextBox tb_LAN_DSL_PPPoE_Passwort;
        private System.Windows.Forms.Label lb_LAN_DSL_Dyn_OwnIP;
        private System.Windows.Forms.TextBox tb_LAN_DSL_Dyn_OwnIP;
        private System.Windows.Forms.Label lb_LAN_DSL_Dyn_SubMask;
        private System.Windows.Forms.TextBox tb_LAN_DSL_Dyn_SubMask;
        private System.Windows.Forms.Label lb_LAN_DSL_Dyn_GatewayIP;
        private System.Windows.Forms.TextBox tb_LAN_DSL_Dyn_GatewayIP;
        private System.Windows.Forms.Label lb_LAN_DSL_Dyn_DNS1;
        private System.Windows.Forms.TextBox tb_LAN_DSL_Dyn_DNS1;
        private System.Windows.Forms.Label lb_LAN_DSL_Dyn_DNS2;
        private System.Windows.Forms.TextBox tb_LAN_DSL_Dyn_DNS2;
        private System.Windows.Forms.Label lb_LAN_DSL_Dyn_DNS3;
        private System.Windows.Forms.TextBox tb_LAN_DSL_Dyn_DNS3;
    }
}
