namespace MUCcontrol
{
    partial class UC_IPT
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
            this.lb_IPT_Status_DstIP = new System.Windows.Forms.Label();
            this.tb_IPT_Status_DstIP = new System.Windows.Forms.TextBox();
            this.lb_IPT_Status_DstPort = new System.Windows.Forms.Label();
            this.tb_IPT_Status_DstPort = new System.Windows.Forms.TextBox();
            this.lb_IPT_Status_SrcPort = new System.Windows.Forms.Label();
            this.tb_IPT_Status_SrcPort = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_TCP_Timeout = new System.Windows.Forms.Label();
            this.tb_IPT_Param_TCP_Timeout = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_TCP_RepeatCnt = new System.Windows.Forms.Label();
            this.tb_IPT_Param_TCP_RepeatCnt = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_Primary_DstIP = new System.Windows.Forms.Label();
            this.tb_IPT_Param_Primary_DstIP = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_Primary_DstPort = new System.Windows.Forms.Label();
            this.tb_IPT_Param_Primary_DstPort = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_Primary_ScrPort = new System.Windows.Forms.Label();
            this.tb_IPT_Param_Primary_ScrPort = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_Primary_Username = new System.Windows.Forms.Label();
            this.tb_IPT_Param_Primary_Username = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_Primary_Password = new System.Windows.Forms.Label();
            this.tb_IPT_Param_Primary_Password = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_Secondary_DstIP = new System.Windows.Forms.Label();
            this.tb_IPT_Param_Secondary_DstIP = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_Secondary_DstPort = new System.Windows.Forms.Label();
            this.tb_IPT_Param_Secondary_DstPort = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_Secondary_ScrPort = new System.Windows.Forms.Label();
            this.tb_IPT_Param_Secondary_ScrPort = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_Secondary_Username = new System.Windows.Forms.Label();
            this.tb_IPT_Param_Secondary_Username = new System.Windows.Forms.TextBox();
            this.lb_IPT_Param_Secondary_Password = new System.Windows.Forms.Label();
            this.tb_IPT_Param_Secondary_Password = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "IPT";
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
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Status_DstIP, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Status_DstIP, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Status_DstPort, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Status_DstPort, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Status_SrcPort, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Status_SrcPort, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_TCP_Timeout, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_TCP_Timeout, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_TCP_RepeatCnt, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_TCP_RepeatCnt, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_Primary_DstIP, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_Primary_DstIP, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_Primary_DstPort, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_Primary_DstPort, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_Primary_ScrPort, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_Primary_ScrPort, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_Primary_Username, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_Primary_Username, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_Primary_Password, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_Primary_Password, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_Secondary_DstIP, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_Secondary_DstIP, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_Secondary_DstPort, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_Secondary_DstPort, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_Secondary_ScrPort, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_Secondary_ScrPort, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_Secondary_Username, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_Secondary_Username, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_IPT_Param_Secondary_Password, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_IPT_Param_Secondary_Password, 3, 4);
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
            // lb_IPT_Status_DstIP
            // 
            this.lb_IPT_Status_DstIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Status_DstIP.AutoSize = true;
            this.lb_IPT_Status_DstIP.Name = "lb_IPT_Status_DstIP";
            this.lb_IPT_Status_DstIP.Text = "Connected to";
            // 
            // tb_IPT_Status_DstIP
            // 
            this.tb_IPT_Status_DstIP.Name = "tb_IPT_Status_DstIP";
            this.tb_IPT_Status_DstIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Status_DstIP.ReadOnly = true;
            this.tb_IPT_Status_DstIP.BackColor = System.Drawing.SystemColors.Control;
            this.tb_IPT_Status_DstIP.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Status_DstPort
            // 
            this.lb_IPT_Status_DstPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Status_DstPort.AutoSize = true;
            this.lb_IPT_Status_DstPort.Name = "lb_IPT_Status_DstPort";
            this.lb_IPT_Status_DstPort.Text = "Connected to port";
            // 
            // tb_IPT_Status_DstPort
            // 
            this.tb_IPT_Status_DstPort.Name = "tb_IPT_Status_DstPort";
            this.tb_IPT_Status_DstPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Status_DstPort.ReadOnly = true;
            this.tb_IPT_Status_DstPort.BackColor = System.Drawing.SystemColors.Control;
            this.tb_IPT_Status_DstPort.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Status_SrcPort
            // 
            this.lb_IPT_Status_SrcPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Status_SrcPort.AutoSize = true;
            this.lb_IPT_Status_SrcPort.Name = "lb_IPT_Status_SrcPort";
            this.lb_IPT_Status_SrcPort.Text = "Own port";
            // 
            // tb_IPT_Status_SrcPort
            // 
            this.tb_IPT_Status_SrcPort.Name = "tb_IPT_Status_SrcPort";
            this.tb_IPT_Status_SrcPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Status_SrcPort.ReadOnly = true;
            this.tb_IPT_Status_SrcPort.BackColor = System.Drawing.SystemColors.Control;
            this.tb_IPT_Status_SrcPort.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_TCP_Timeout
            // 
            this.lb_IPT_Param_TCP_Timeout.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_TCP_Timeout.AutoSize = true;
            this.lb_IPT_Param_TCP_Timeout.Name = "lb_IPT_Param_TCP_Timeout";
            this.lb_IPT_Param_TCP_Timeout.Text = "TCP timeout (0..65535 s)";
            // 
            // tb_IPT_Param_TCP_Timeout
            // 
            this.tb_IPT_Param_TCP_Timeout.Name = "tb_IPT_Param_TCP_Timeout";
            this.tb_IPT_Param_TCP_Timeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_TCP_Timeout.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_TCP_RepeatCnt
            // 
            this.lb_IPT_Param_TCP_RepeatCnt.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_TCP_RepeatCnt.AutoSize = true;
            this.lb_IPT_Param_TCP_RepeatCnt.Name = "lb_IPT_Param_TCP_RepeatCnt";
            this.lb_IPT_Param_TCP_RepeatCnt.Text = "TCP repeats (0..255)";
            // 
            // tb_IPT_Param_TCP_RepeatCnt
            // 
            this.tb_IPT_Param_TCP_RepeatCnt.Name = "tb_IPT_Param_TCP_RepeatCnt";
            this.tb_IPT_Param_TCP_RepeatCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_TCP_RepeatCnt.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_Primary_DstIP
            // 
            this.lb_IPT_Param_Primary_DstIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_Primary_DstIP.AutoSize = true;
            this.lb_IPT_Param_Primary_DstIP.Name = "lb_IPT_Param_Primary_DstIP";
            this.lb_IPT_Param_Primary_DstIP.Text = "Primary master address";
            // 
            // tb_IPT_Param_Primary_DstIP
            // 
            this.tb_IPT_Param_Primary_DstIP.Name = "tb_IPT_Param_Primary_DstIP";
            this.tb_IPT_Param_Primary_DstIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_Primary_DstIP.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_Primary_DstPort
            // 
            this.lb_IPT_Param_Primary_DstPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_Primary_DstPort.AutoSize = true;
            this.lb_IPT_Param_Primary_DstPort.Name = "lb_IPT_Param_Primary_DstPort";
            this.lb_IPT_Param_Primary_DstPort.Text = "Primary master port (0..65535)";
            // 
            // tb_IPT_Param_Primary_DstPort
            // 
            this.tb_IPT_Param_Primary_DstPort.Name = "tb_IPT_Param_Primary_DstPort";
            this.tb_IPT_Param_Primary_DstPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_Primary_DstPort.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_Primary_ScrPort
            // 
            this.lb_IPT_Param_Primary_ScrPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_Primary_ScrPort.AutoSize = true;
            this.lb_IPT_Param_Primary_ScrPort.Name = "lb_IPT_Param_Primary_ScrPort";
            this.lb_IPT_Param_Primary_ScrPort.Text = "Primary own port (0..65535)";
            // 
            // tb_IPT_Param_Primary_ScrPort
            // 
            this.tb_IPT_Param_Primary_ScrPort.Name = "tb_IPT_Param_Primary_ScrPort";
            this.tb_IPT_Param_Primary_ScrPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_Primary_ScrPort.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_Primary_Username
            // 
            this.lb_IPT_Param_Primary_Username.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_Primary_Username.AutoSize = true;
            this.lb_IPT_Param_Primary_Username.Name = "lb_IPT_Param_Primary_Username";
            this.lb_IPT_Param_Primary_Username.Text = "Primary user";
            // 
            // tb_IPT_Param_Primary_Username
            // 
            this.tb_IPT_Param_Primary_Username.Name = "tb_IPT_Param_Primary_Username";
            this.tb_IPT_Param_Primary_Username.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_Primary_Username.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_Primary_Password
            // 
            this.lb_IPT_Param_Primary_Password.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_Primary_Password.AutoSize = true;
            this.lb_IPT_Param_Primary_Password.Name = "lb_IPT_Param_Primary_Password";
            this.lb_IPT_Param_Primary_Password.Text = "Primary password";
            // 
            // tb_IPT_Param_Primary_Password
            // 
            this.tb_IPT_Param_Primary_Password.Name = "tb_IPT_Param_Primary_Password";
            this.tb_IPT_Param_Primary_Password.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_Primary_Password.UseSystemPasswordChar = true;
            this.tb_IPT_Param_Primary_Password.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_Secondary_DstIP
            // 
            this.lb_IPT_Param_Secondary_DstIP.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_Secondary_DstIP.AutoSize = true;
            this.lb_IPT_Param_Secondary_DstIP.Name = "lb_IPT_Param_Secondary_DstIP";
            this.lb_IPT_Param_Secondary_DstIP.Text = "Secondary master address";
            // 
            // tb_IPT_Param_Secondary_DstIP
            // 
            this.tb_IPT_Param_Secondary_DstIP.Name = "tb_IPT_Param_Secondary_DstIP";
            this.tb_IPT_Param_Secondary_DstIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_Secondary_DstIP.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_Secondary_DstPort
            // 
            this.lb_IPT_Param_Secondary_DstPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_Secondary_DstPort.AutoSize = true;
            this.lb_IPT_Param_Secondary_DstPort.Name = "lb_IPT_Param_Secondary_DstPort";
            this.lb_IPT_Param_Secondary_DstPort.Text = "Secondary master port (0..65535)";
            // 
            // tb_IPT_Param_Secondary_DstPort
            // 
            this.tb_IPT_Param_Secondary_DstPort.Name = "tb_IPT_Param_Secondary_DstPort";
            this.tb_IPT_Param_Secondary_DstPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_Secondary_DstPort.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_Secondary_ScrPort
            // 
            this.lb_IPT_Param_Secondary_ScrPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_Secondary_ScrPort.AutoSize = true;
            this.lb_IPT_Param_Secondary_ScrPort.Name = "lb_IPT_Param_Secondary_ScrPort";
            this.lb_IPT_Param_Secondary_ScrPort.Text = "Secondary own port (0..65535)";
            // 
            // tb_IPT_Param_Secondary_ScrPort
            // 
            this.tb_IPT_Param_Secondary_ScrPort.Name = "tb_IPT_Param_Secondary_ScrPort";
            this.tb_IPT_Param_Secondary_ScrPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_Secondary_ScrPort.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_Secondary_Username
            // 
            this.lb_IPT_Param_Secondary_Username.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_Secondary_Username.AutoSize = true;
            this.lb_IPT_Param_Secondary_Username.Name = "lb_IPT_Param_Secondary_Username";
            this.lb_IPT_Param_Secondary_Username.Text = "Secondary user";
            // 
            // tb_IPT_Param_Secondary_Username
            // 
            this.tb_IPT_Param_Secondary_Username.Name = "tb_IPT_Param_Secondary_Username";
            this.tb_IPT_Param_Secondary_Username.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_Secondary_Username.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IPT_Param_Secondary_Password
            // 
            this.lb_IPT_Param_Secondary_Password.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IPT_Param_Secondary_Password.AutoSize = true;
            this.lb_IPT_Param_Secondary_Password.Name = "lb_IPT_Param_Secondary_Password";
            this.lb_IPT_Param_Secondary_Password.Text = "Secondary password";
            // 
            // tb_IPT_Param_Secondary_Password
            // 
            this.tb_IPT_Param_Secondary_Password.Name = "tb_IPT_Param_Secondary_Password";
            this.tb_IPT_Param_Secondary_Password.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IPT_Param_Secondary_Password.UseSystemPasswordChar = true;
            this.tb_IPT_Param_Secondary_Password.Size = new System.Drawing.Size(300, 20);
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
            // UC_IPT
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "UC_IPT";
            this.Size = new System.Drawing.Size(730, 345);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lb_IPT_Status_DstIP;
        private System.Windows.Forms.TextBox tb_IPT_Status_DstIP;
        private System.Windows.Forms.Label lb_IPT_Status_DstPort;
        private System.Windows.Forms.TextBox tb_IPT_Status_DstPort;
        private System.Windows.Forms.Label lb_IPT_Status_SrcPort;
        private System.Windows.Forms.TextBox tb_IPT_Status_SrcPort;
        private System.Windows.Forms.Label lb_IPT_Param_TCP_Timeout;
        private System.Windows.Forms.TextBox tb_IPT_Param_TCP_Timeout;
        private System.Windows.Forms.Label lb_IPT_Param_TCP_RepeatCnt;
        private System.Windows.Forms.TextBox tb_IPT_Param_TCP_RepeatCnt;
        private System.Windows.Forms.Label lb_IPT_Param_Primary_DstIP;
        private System.Windows.Forms.TextBox tb_IPT_Param_Primary_DstIP;
        private System.Windows.Forms.Label lb_IPT_Param_Primary_DstPort;
        private System.Windows.Forms.TextBox tb_IPT_Param_Primary_DstPort;
        private System.Windows.Forms.Label lb_IPT_Param_Primary_ScrPort;
        private System.Windows.Forms.TextBox tb_IPT_Param_Primary_ScrPort;
        private System.Windows.Forms.Label lb_IPT_Param_Primary_Username;
        private System.Windows.Forms.TextBox tb_IPT_Param_Primary_Username;
        private System.Windows.Forms.Label lb_IPT_Param_Primary_Password;
        private System.Windows.Forms.TextBox tb_IPT_Param_Primary_Password;
        private System.Windows.Forms.Label lb_IPT_Param_Secondary_DstIP;
        private System.Windows.Forms.TextBox tb_IPT_Param_Secondary_DstIP;
        private System.Windows.Forms.Label lb_IPT_Param_Secondary_DstPort;
        private System.Windows.Forms.TextBox tb_IPT_Param_Secondary_DstPort;
        private System.Windows.Forms.Label lb_IPT_Param_Secondary_ScrPort;
        private System.Windows.Forms.TextBox tb_IPT_Param_Secondary_ScrPort;
        private System.Windows.Forms.Label lb_IPT_Param_Secondary_Username;
        private System.Windows.Forms.TextBox tb_IPT_Param_Secondary_Username;
        private System.Windows.Forms.Label lb_IPT_Param_Secondary_Password;
        private System.Windows.Forms.TextBox tb_IPT_Param_Secondary_Password;
    }
}
