namespace MUCcontrol
{
    partial class UC_DC_NTP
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
            this.lb_NTP_Enable = new System.Windows.Forms.Label();
            this.cb_NTP_Enable = new System.Windows.Forms.CheckBox();
            this.lb_NTP_Server1 = new System.Windows.Forms.Label();
            this.tb_NTP_Server1 = new System.Windows.Forms.TextBox();
            this.lb_NTP_Server2 = new System.Windows.Forms.Label();
            this.tb_NTP_Server2 = new System.Windows.Forms.TextBox();
            this.lb_NTP_Server3 = new System.Windows.Forms.Label();
            this.tb_NTP_Server3 = new System.Windows.Forms.TextBox();
            this.lb_NTP_Server4 = new System.Windows.Forms.Label();
            this.tb_NTP_Server4 = new System.Windows.Forms.TextBox();
            this.lb_NTP_ServerPort = new System.Windows.Forms.Label();
            this.tb_NTP_ServerPort = new System.Windows.Forms.TextBox();
            this.lb_MUC_Time_Offset = new System.Windows.Forms.Label();
            this.tb_MUC_Time_Offset = new System.Windows.Forms.TextBox();
            this.lb_MUC_UTC_Time = new System.Windows.Forms.Label();
            this.tb_MUC_UTC_Time = new System.Windows.Forms.TextBox();
            this.lb_MUC_Betriebssekundenzaehler = new System.Windows.Forms.Label();
            this.tb_MUC_Betriebssekundenzaehler = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "NTP";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lb_NTP_Enable, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cb_NTP_Enable, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_NTP_Server1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_NTP_Server1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_NTP_Server2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_NTP_Server2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_NTP_Server3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_NTP_Server3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_NTP_Server4, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_NTP_Server4, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_NTP_ServerPort, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_NTP_ServerPort, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lb_MUC_Time_Offset, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_MUC_Time_Offset, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lb_MUC_UTC_Time, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.tb_MUC_UTC_Time, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lb_MUC_Betriebssekundenzaehler, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.tb_MUC_Betriebssekundenzaehler, 1, 8);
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
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(576, 238);
            // 
            // lb_NTP_Enable
            // 
            this.lb_NTP_Enable.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_NTP_Enable.AutoSize = true;
            this.lb_NTP_Enable.Name = "lb_NTP_Enable";
            this.lb_NTP_Enable.Text = "NTP on";
            // 
            // cb_NTP_Enable
            // 
            this.cb_NTP_Enable.Name = "cb_NTP_Enable";
            this.cb_NTP_Enable.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_NTP_Enable.AutoSize = true;
            // 
            // lb_NTP_Server1
            // 
            this.lb_NTP_Server1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_NTP_Server1.AutoSize = true;
            this.lb_NTP_Server1.Name = "lb_NTP_Server1";
            this.lb_NTP_Server1.Text = "Server 1";
            // 
            // tb_NTP_Server1
            // 
            this.tb_NTP_Server1.Name = "tb_NTP_Server1";
            this.tb_NTP_Server1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_NTP_Server1.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_NTP_Server2
            // 
            this.lb_NTP_Server2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_NTP_Server2.AutoSize = true;
            this.lb_NTP_Server2.Name = "lb_NTP_Server2";
            this.lb_NTP_Server2.Text = "Server 2";
            // 
            // tb_NTP_Server2
            // 
            this.tb_NTP_Server2.Name = "tb_NTP_Server2";
            this.tb_NTP_Server2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_NTP_Server2.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_NTP_Server3
            // 
            this.lb_NTP_Server3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_NTP_Server3.AutoSize = true;
            this.lb_NTP_Server3.Name = "lb_NTP_Server3";
            this.lb_NTP_Server3.Text = "Server 3";
            // 
            // tb_NTP_Server3
            // 
            this.tb_NTP_Server3.Name = "tb_NTP_Server3";
            this.tb_NTP_Server3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_NTP_Server3.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_NTP_Server4
            // 
            this.lb_NTP_Server4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_NTP_Server4.AutoSize = true;
            this.lb_NTP_Server4.Name = "lb_NTP_Server4";
            this.lb_NTP_Server4.Text = "Server 4";
            // 
            // tb_NTP_Server4
            // 
            this.tb_NTP_Server4.Name = "tb_NTP_Server4";
            this.tb_NTP_Server4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_NTP_Server4.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_NTP_ServerPort
            // 
            this.lb_NTP_ServerPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_NTP_ServerPort.AutoSize = true;
            this.lb_NTP_ServerPort.Name = "lb_NTP_ServerPort";
            this.lb_NTP_ServerPort.Text = "Port (0..65535)";
            // 
            // tb_NTP_ServerPort
            // 
            this.tb_NTP_ServerPort.Name = "tb_NTP_ServerPort";
            this.tb_NTP_ServerPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_NTP_ServerPort.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_MUC_Time_Offset
            // 
            this.lb_MUC_Time_Offset.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_MUC_Time_Offset.AutoSize = true;
            this.lb_MUC_Time_Offset.Name = "lb_MUC_Time_Offset";
            this.lb_MUC_Time_Offset.Text = "Time offset (-1440..1440 min)";
            // 
            // tb_MUC_Time_Offset
            // 
            this.tb_MUC_Time_Offset.Name = "tb_MUC_Time_Offset";
            this.tb_MUC_Time_Offset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_MUC_Time_Offset.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_MUC_UTC_Time
            // 
            this.lb_MUC_UTC_Time.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_MUC_UTC_Time.AutoSize = true;
            this.lb_MUC_UTC_Time.Name = "lb_MUC_UTC_Time";
            this.lb_MUC_UTC_Time.Text = "Device time (UTC)";
            // 
            // tb_MUC_UTC_Time
            // 
            this.tb_MUC_UTC_Time.Name = "tb_MUC_UTC_Time";
            this.tb_MUC_UTC_Time.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_MUC_UTC_Time.ReadOnly = true;
            this.tb_MUC_UTC_Time.BackColor = System.Drawing.SystemColors.Control;
            this.tb_MUC_UTC_Time.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_MUC_Betriebssekundenzaehler
            // 
            this.lb_MUC_Betriebssekundenzaehler.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_MUC_Betriebssekundenzaehler.AutoSize = true;
            this.lb_MUC_Betriebssekundenzaehler.Name = "lb_MUC_Betriebssekundenzaehler";
            this.lb_MUC_Betriebssekundenzaehler.Text = "Operating seconds";
            // 
            // tb_MUC_Betriebssekundenzaehler
            // 
            this.tb_MUC_Betriebssekundenzaehler.Name = "tb_MUC_Betriebssekundenzaehler";
            this.tb_MUC_Betriebssekundenzaehler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_MUC_Betriebssekundenzaehler.ReadOnly = true;
            this.tb_MUC_Betriebssekundenzaehler.BackColor = System.Drawing.SystemColors.Control;
            this.tb_MUC_Betriebssekundenzaehler.Size = new System.Drawing.Size(300, 20);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(488, 286);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // UC_DC_NTP
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "UC_DC_NTP";
            this.Size = new System.Drawing.Size(600, 320);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lb_NTP_Enable;
        private System.Windows.Forms.CheckBox cb_NTP_Enable;
        private System.Windows.Forms.Label lb_NTP_Server1;
        private System.Windows.Forms.TextBox tb_NTP_Server1;
        private System.Windows.Forms.Label lb_NTP_Server2;
        private System.Windows.Forms.TextBox tb_NTP_Server2;
        private System.Windows.Forms.Label lb_NTP_Server3;
        private System.Windows.Forms.TextBox tb_NTP_Server3;
        private System.Windows.Forms.Label lb_NTP_Server4;
        private System.Windows.Forms.TextBox tb_NTP_Server4;
        private System.Windows.Forms.Label lb_NTP_ServerPort;
        private System.Windows.Forms.TextBox tb_NTP_ServerPort;
        private System.Windows.Forms.Label lb_MUC_Time_Offset;
        private System.Windows.Forms.TextBox tb_MUC_Time_Offset;
        private System.Windows.Forms.Label lb_MUC_UTC_Time;
        private System.Windows.Forms.TextBox tb_MUC_UTC_Time;
        private System.Windows.Forms.Label lb_MUC_Betriebssekundenzaehler;
        private System.Windows.Forms.TextBox tb_MUC_Betriebssekundenzaehler;
    }
}
