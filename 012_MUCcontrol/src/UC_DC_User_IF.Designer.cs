namespace MUCcontrol
{
    partial class UC_DC_User_IF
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
            this.lb_I3_IF_ownIP = new System.Windows.Forms.Label();
            this.tb_I3_IF_ownIP = new System.Windows.Forms.TextBox();
            this.lb_User_IF_IPsource = new System.Windows.Forms.Label();
            this.tb_User_IF_IPsource = new System.Windows.Forms.TextBox();
            this.lb_User_IF_ManualIP = new System.Windows.Forms.Label();
            this.tb_User_IF_ManualIP = new System.Windows.Forms.TextBox();
            this.lb_User_IF_NetMask = new System.Windows.Forms.Label();
            this.tb_User_IF_NetMask = new System.Windows.Forms.TextBox();
            this.lb_User_IF_ManualIP_2 = new System.Windows.Forms.Label();
            this.tb_User_IF_ManualIP_2 = new System.Windows.Forms.TextBox();
            this.lb_User_IF_NetMask_2 = new System.Windows.Forms.Label();
            this.tb_User_IF_NetMask_2 = new System.Windows.Forms.TextBox();
            this.lb_User_IF_DHCP_Srv_enable = new System.Windows.Forms.Label();
            this.cb_User_IF_DHCP_Srv_enable = new System.Windows.Forms.CheckBox();
            this.lb_User_IF_DHCP_Srv_NetMask = new System.Windows.Forms.Label();
            this.tb_User_IF_DHCP_Srv_NetMask = new System.Windows.Forms.TextBox();
            this.lb_User_IF_DHCP_Srv_Gateway = new System.Windows.Forms.Label();
            this.tb_User_IF_DHCP_Srv_Gateway = new System.Windows.Forms.TextBox();
            this.lb_User_IF_DHCP_Srv_DNSsrv = new System.Windows.Forms.Label();
            this.tb_User_IF_DHCP_Srv_DNSsrv = new System.Windows.Forms.TextBox();
            this.lb_User_IF_DHCP_Srv_IpPoolStart = new System.Windows.Forms.Label();
            this.tb_User_IF_DHCP_Srv_IpPoolStart = new System.Windows.Forms.TextBox();
            this.lb_User_IF_DHCP_IpPoolEnd = new System.Windows.Forms.Label();
            this.tb_User_IF_DHCP_IpPoolEnd = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "User interface";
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
            this.tableLayoutPanel1.Controls.Add(this.lb_I3_IF_ownIP, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_I3_IF_ownIP, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_IPsource, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_User_IF_IPsource, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_ManualIP, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_User_IF_ManualIP, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_NetMask, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_User_IF_NetMask, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_ManualIP_2, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_User_IF_ManualIP_2, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_NetMask_2, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_User_IF_NetMask_2, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_DHCP_Srv_enable, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.cb_User_IF_DHCP_Srv_enable, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_DHCP_Srv_NetMask, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_User_IF_DHCP_Srv_NetMask, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_DHCP_Srv_Gateway, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_User_IF_DHCP_Srv_Gateway, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_DHCP_Srv_DNSsrv, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_User_IF_DHCP_Srv_DNSsrv, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_DHCP_Srv_IpPoolStart, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_User_IF_DHCP_Srv_IpPoolStart, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_User_IF_DHCP_IpPoolEnd, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_User_IF_DHCP_IpPoolEnd, 3, 5);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 40);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(706, 160);
            // 
            // lb_I3_IF_ownIP
            // 
            this.lb_I3_IF_ownIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_I3_IF_ownIP.AutoSize = true;
            this.lb_I3_IF_ownIP.Name = "lb_I3_IF_ownIP";
            this.lb_I3_IF_ownIP.Text = "Current IP address";
            // 
            // tb_I3_IF_ownIP
            // 
            this.tb_I3_IF_ownIP.Name = "tb_I3_IF_ownIP";
            this.tb_I3_IF_ownIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_I3_IF_ownIP.ReadOnly = true;
            this.tb_I3_IF_ownIP.BackColor = System.Drawing.SystemColors.Control;
            this.tb_I3_IF_ownIP.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_User_IF_IPsource
            // 
            this.lb_User_IF_IPsource.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_IPsource.AutoSize = true;
            this.lb_User_IF_IPsource.Name = "lb_User_IF_IPsource";
            this.lb_User_IF_IPsource.Text = "IP address source (0..255)";
            // 
            // tb_User_IF_IPsource
            // 
            this.tb_User_IF_IPsource.Name = "tb_User_IF_IPsource";
            this.tb_User_IF_IPsource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User_IF_IPsource.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_User_IF_ManualIP
            // 
            this.lb_User_IF_ManualIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_ManualIP.AutoSize = true;
            this.lb_User_IF_ManualIP.Name = "lb_User_IF_ManualIP";
            this.lb_User_IF_ManualIP.Text = "IP address";
            // 
            // tb_User_IF_ManualIP
            // 
            this.tb_User_IF_ManualIP.Name = "tb_User_IF_ManualIP";
            this.tb_User_IF_ManualIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User_IF_ManualIP.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_User_IF_NetMask
            // 
            this.lb_User_IF_NetMask.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_NetMask.AutoSize = true;
            this.lb_User_IF_NetMask.Name = "lb_User_IF_NetMask";
            this.lb_User_IF_NetMask.Text = "Subnet mask";
            // 
            // tb_User_IF_NetMask
            // 
            this.tb_User_IF_NetMask.Name = "tb_User_IF_NetMask";
            this.tb_User_IF_NetMask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User_IF_NetMask.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_User_IF_ManualIP_2
            // 
            this.lb_User_IF_ManualIP_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_ManualIP_2.AutoSize = true;
            this.lb_User_IF_ManualIP_2.Name = "lb_User_IF_ManualIP_2";
            this.lb_User_IF_ManualIP_2.Text = "IP address 2";
            // 
            // tb_User_IF_ManualIP_2
            // 
            this.tb_User_IF_ManualIP_2.Name = "tb_User_IF_ManualIP_2";
            this.tb_User_IF_ManualIP_2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User_IF_ManualIP_2.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_User_IF_NetMask_2
            // 
            this.lb_User_IF_NetMask_2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_NetMask_2.AutoSize = true;
            this.lb_User_IF_NetMask_2.Name = "lb_User_IF_NetMask_2";
            this.lb_User_IF_NetMask_2.Text = "Subnet mask 2";
            // 
            // tb_User_IF_NetMask_2
            // 
            this.tb_User_IF_NetMask_2.Name = "tb_User_IF_NetMask_2";
            this.tb_User_IF_NetMask_2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User_IF_NetMask_2.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_User_IF_DHCP_Srv_enable
            // 
            this.lb_User_IF_DHCP_Srv_enable.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_DHCP_Srv_enable.AutoSize = true;
            this.lb_User_IF_DHCP_Srv_enable.Name = "lb_User_IF_DHCP_Srv_enable";
            this.lb_User_IF_DHCP_Srv_enable.Text = "DHCP server";
            // 
            // cb_User_IF_DHCP_Srv_enable
            // 
            this.cb_User_IF_DHCP_Srv_enable.Name = "cb_User_IF_DHCP_Srv_enable";
            this.cb_User_IF_DHCP_Srv_enable.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_User_IF_DHCP_Srv_enable.AutoSize = true;
            // 
            // lb_User_IF_DHCP_Srv_NetMask
            // 
            this.lb_User_IF_DHCP_Srv_NetMask.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_DHCP_Srv_NetMask.AutoSize = true;
            this.lb_User_IF_DHCP_Srv_NetMask.Name = "lb_User_IF_DHCP_Srv_NetMask";
            this.lb_User_IF_DHCP_Srv_NetMask.Text = "DHCP subnet mask";
            // 
            // tb_User_IF_DHCP_Srv_NetMask
            // 
            this.tb_User_IF_DHCP_Srv_NetMask.Name = "tb_User_IF_DHCP_Srv_NetMask";
            this.tb_User_IF_DHCP_Srv_NetMask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User_IF_DHCP_Srv_NetMask.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_User_IF_DHCP_Srv_Gateway
            // 
            this.lb_User_IF_DHCP_Srv_Gateway.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_DHCP_Srv_Gateway.AutoSize = true;
            this.lb_User_IF_DHCP_Srv_Gateway.Name = "lb_User_IF_DHCP_Srv_Gateway";
            this.lb_User_IF_DHCP_Srv_Gateway.Text = "DHCP gateway";
            // 
            // tb_User_IF_DHCP_Srv_Gateway
            // 
            this.tb_User_IF_DHCP_Srv_Gateway.Name = "tb_User_IF_DHCP_Srv_Gateway";
            this.tb_User_IF_DHCP_Srv_Gateway.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User_IF_DHCP_Srv_Gateway.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_User_IF_DHCP_Srv_DNSsrv
            // 
            this.lb_User_IF_DHCP_Srv_DNSsrv.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_DHCP_Srv_DNSsrv.AutoSize = true;
            this.lb_User_IF_DHCP_Srv_DNSsrv.Name = "lb_User_IF_DHCP_Srv_DNSsrv";
            this.lb_User_IF_DHCP_Srv_DNSsrv.Text = "DHCP DNS server";
            // 
            // tb_User_IF_DHCP_Srv_DNSsrv
            // 
            this.tb_User_IF_DHCP_Srv_DNSsrv.Name = "tb_User_IF_DHCP_Srv_DNSsrv";
            this.tb_User_IF_DHCP_Srv_DNSsrv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User_IF_DHCP_Srv_DNSsrv.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_User_IF_DHCP_Srv_IpPoolStart
            // 
            this.lb_User_IF_DHCP_Srv_IpPoolStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_DHCP_Srv_IpPoolStart.AutoSize = true;
            this.lb_User_IF_DHCP_Srv_IpPoolStart.Name = "lb_User_IF_DHCP_Srv_IpPoolStart";
            this.lb_User_IF_DHCP_Srv_IpPoolStart.Text = "DHCP pool start";
            // 
            // tb_User_IF_DHCP_Srv_IpPoolStart
            // 
            this.tb_User_IF_DHCP_Srv_IpPoolStart.Name = "tb_User_IF_DHCP_Srv_IpPoolStart";
            this.tb_User_IF_DHCP_Srv_IpPoolStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User_IF_DHCP_Srv_IpPoolStart.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_User_IF_DHCP_IpPoolEnd
            // 
            this.lb_User_IF_DHCP_IpPoolEnd.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_User_IF_DHCP_IpPoolEnd.AutoSize = true;
            this.lb_User_IF_DHCP_IpPoolEnd.Name = "lb_User_IF_DHCP_IpPoolEnd";
            this.lb_User_IF_DHCP_IpPoolEnd.Text = "DHCP pool end";
            // 
            // tb_User_IF_DHCP_IpPoolEnd
            // 
            this.tb_User_IF_DHCP_IpPoolEnd.Name = "tb_User_IF_DHCP_IpPoolEnd";
            this.tb_User_IF_DHCP_IpPoolEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_User_IF_DHCP_IpPoolEnd.Size = new System.Drawing.Size(300, 20);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(618, 208);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // UC_DC_User_IF
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "UC_DC_User_IF";
            this.Size = new System.Drawing.Size(730, 245);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lb_I3_IF_ownIP;
        private System.Windows.Forms.TextBox tb_I3_IF_ownIP;
        private System.Windows.Forms.Label lb_User_IF_IPsource;
        private System.Windows.Forms.TextBox tb_User_IF_IPsource;
        private System.Windows.Forms.Label lb_User_IF_ManualIP;
        private System.Windows.Forms.TextBox tb_User_IF_ManualIP;
        private System.Windows.Forms.Label lb_User_IF_NetMask;
        private System.Windows.Forms.TextBox tb_User_IF_NetMask;
        private System.Windows.Forms.Label lb_User_IF_ManualIP_2;
        private System.Windows.Forms.TextBox tb_User_IF_ManualIP_2;
        private System.Windows.Forms.Label lb_User_IF_NetMask_2;
        private System.Windows.Forms.TextBox tb_User_IF_NetMask_2;
        private System.Windows.Forms.Label lb_User_IF_DHCP_Srv_enable;
        private System.Windows.Forms.CheckBox cb_User_IF_DHCP_Srv_enable;
        private System.Windows.Forms.Label lb_User_IF_DHCP_Srv_NetMask;
        private System.Windows.Forms.TextBox tb_User_IF_DHCP_Srv_NetMask;
        private System.Windows.Forms.Label lb_User_IF_DHCP_Srv_Gateway;
        private System.Windows.Forms.TextBox tb_User_IF_DHCP_Srv_Gateway;
        private System.Windows.Forms.Label lb_User_IF_DHCP_Srv_DNSsrv;
        private System.Windows.Forms.TextBox tb_User_IF_DHCP_Srv_DNSsrv;
        private System.Windows.Forms.Label lb_User_IF_DHCP_Srv_IpPoolStart;
        private System.Windows.Forms.TextBox tb_User_IF_DHCP_Srv_IpPoolStart;
        private System.Windows.Forms.Label lb_User_IF_DHCP_IpPoolEnd;
        private System.Windows.Forms.TextBox tb_User_IF_DHCP_IpPoolEnd;
    }
}
