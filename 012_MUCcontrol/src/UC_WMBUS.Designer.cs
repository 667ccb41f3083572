namespace MUCcontrol
{
    partial class UC_WMBUS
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
            this.lb_WMBUS_Param_Protocol = new System.Windows.Forms.Label();
            this.tb_WMBUS_Param_Protocol = new System.Windows.Forms.TextBox();
            this.lb_WMBUS_Param_S_Mode_Duration = new System.Windows.Forms.Label();
            this.tb_WMBUS_Param_S_Mode_Duration = new System.Windows.Forms.TextBox();
            this.lb_WMBUS_Param_T_Mode_Duration = new System.Windows.Forms.Label();
            this.tb_WMBUS_Param_T_Mode_Duration = new System.Windows.Forms.TextBox();
            this.lb_WMBUS_Param_RebootPeriod = new System.Windows.Forms.Label();
            this.tb_WMBUS_Param_RebootPeriod = new System.Windows.Forms.TextBox();
            this.lb_WMBUS_Param_Sendeleistung = new System.Windows.Forms.Label();
            this.tb_WMBUS_Param_Sendeleistung = new System.Windows.Forms.TextBox();
            this.lb_WMBUS_Status_Manufacturer = new System.Windows.Forms.Label();
            this.tb_WMBUS_Status_Manufacturer = new System.Windows.Forms.TextBox();
            this.lb_WMBUS_Status_AdapterID = new System.Windows.Forms.Label();
            this.tb_WMBUS_Status_AdapterID = new System.Windows.Forms.TextBox();
            this.lb_WMBUS_Status_FW_Version = new System.Windows.Forms.Label();
            this.tb_WMBUS_Status_FW_Version = new System.Windows.Forms.TextBox();
            this.lb_WMBUS_Status_HW_Version = new System.Windows.Forms.Label();
            this.tb_WMBUS_Status_HW_Version = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "Wireless M-Bus";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lb_WMBUS_Param_Protocol, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_WMBUS_Param_Protocol, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_WMBUS_Param_S_Mode_Duration, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_WMBUS_Param_S_Mode_Duration, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_WMBUS_Param_T_Mode_Duration, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_WMBUS_Param_T_Mode_Duration, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_WMBUS_Param_RebootPeriod, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_WMBUS_Param_RebootPeriod, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_WMBUS_Param_Sendeleistung, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_WMBUS_Param_Sendeleistung, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lb_WMBUS_Status_Manufacturer, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_WMBUS_Status_Manufacturer, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lb_WMBUS_Status_AdapterID, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_WMBUS_Status_AdapterID, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lb_WMBUS_Status_FW_Version, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.tb_WMBUS_Status_FW_Version, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lb_WMBUS_Status_HW_Version, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.tb_WMBUS_Status_HW_Version, 1, 8);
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
            // lb_WMBUS_Param_Protocol
            // 
            this.lb_WMBUS_Param_Protocol.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_WMBUS_Param_Protocol.AutoSize = true;
            this.lb_WMBUS_Param_Protocol.Name = "lb_WMBUS_Param_Protocol";
            this.lb_WMBUS_Param_Protocol.Text = "Protocol (0..255)";
            // 
            // tb_WMBUS_Param_Protocol
            // 
            this.tb_WMBUS_Param_Protocol.Name = "tb_WMBUS_Param_Protocol";
            this.tb_WMBUS_Param_Protocol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_WMBUS_Param_Protocol.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_WMBUS_Param_S_Mode_Duration
            // 
            this.lb_WMBUS_Param_S_Mode_Duration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_WMBUS_Param_S_Mode_Duration.AutoSize = true;
            this.lb_WMBUS_Param_S_Mode_Duration.Name = "lb_WMBUS_Param_S_Mode_Duration";
            this.lb_WMBUS_Param_S_Mode_Duration.Text = "S mode duration (0..65535 s)";
            // 
            // tb_WMBUS_Param_S_Mode_Duration
            // 
            this.tb_WMBUS_Param_S_Mode_Duration.Name = "tb_WMBUS_Param_S_Mode_Duration";
            this.tb_WMBUS_Param_S_Mode_Duration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_WMBUS_Param_S_Mode_Duration.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_WMBUS_Param_T_Mode_Duration
            // 
            this.lb_WMBUS_Param_T_Mode_Duration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_WMBUS_Param_T_Mode_Duration.AutoSize = true;
            this.lb_WMBUS_Param_T_Mode_Duration.Name = "lb_WMBUS_Param_T_Mode_Duration";
            this.lb_WMBUS_Param_T_Mode_Duration.Text = "T mode duration (0..65535 s)";
            // 
            // tb_WMBUS_Param_T_Mode_Duration
            // 
            this.tb_WMBUS_Param_T_Mode_Duration.Name = "tb_WMBUS_Param_T_Mode_Duration";
            this.tb_WMBUS_Param_T_Mode_Duration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_WMBUS_Param_T_Mode_Duration.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_WMBUS_Param_RebootPeriod
            // 
            this.lb_WMBUS_Param_RebootPeriod.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_WMBUS_Param_RebootPeriod.AutoSize = true;
            this.lb_WMBUS_Param_RebootPeriod.Name = "lb_WMBUS_Param_RebootPeriod";
            this.lb_WMBUS_Param_RebootPeriod.Text = "Reboot period (0..4294967295 s)";
            // 
            // tb_WMBUS_Param_RebootPeriod
            // 
            this.tb_WMBUS_Param_RebootPeriod.Name = "tb_WMBUS_Param_RebootPeriod";
            this.tb_WMBUS_Param_RebootPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_WMBUS_Param_RebootPeriod.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_WMBUS_Param_Sendeleistung
            // 
            this.lb_WMBUS_Param_Sendeleistung.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_WMBUS_Param_Sendeleistung.AutoSize = true;
            this.lb_WMBUS_Param_Sendeleistung.Name = "lb_WMBUS_Param_Sendeleistung";
            this.lb_WMBUS_Param_Sendeleistung.Text = "Transmit power (0..255)";
            // 
            // tb_WMBUS_Param_Sendeleistung
            // 
            this.tb_WMBUS_Param_Sendeleistung.Name = "tb_WMBUS_Param_Sendeleistung";
            this.tb_WMBUS_Param_Sendeleistung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_WMBUS_Param_Sendeleistung.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_WMBUS_Status_Manufacturer
            // 
            this.lb_WMBUS_Status_Manufacturer.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_WMBUS_Status_Manufacturer.AutoSize = true;
            this.lb_WMBUS_Status_Manufacturer.Name = "lb_WMBUS_Status_Manufacturer";
            this.lb_WMBUS_Status_Manufacturer.Text = "Adapter manufacturer";
            // 
            // tb_WMBUS_Status_Manufacturer
            // 
            this.tb_WMBUS_Status_Manufacturer.Name = "tb_WMBUS_Status_Manufacturer";
            this.tb_WMBUS_Status_Manufacturer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_WMBUS_Status_Manufacturer.ReadOnly = true;
            this.tb_WMBUS_Status_Manufacturer.BackColor = System.Drawing.SystemColors.Control;
            this.tb_WMBUS_Status_Manufacturer.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_WMBUS_Status_AdapterID
            // 
            this.lb_WMBUS_Status_AdapterID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_WMBUS_Status_AdapterID.AutoSize = true;
            this.lb_WMBUS_Status_AdapterID.Name = "lb_WMBUS_Status_AdapterID";
            this.lb_WMBUS_Status_AdapterID.Text = "Adapter ID";
            // 
            // tb_WMBUS_Status_AdapterID
            // 
            this.tb_WMBUS_Status_AdapterID.Name = "tb_WMBUS_Status_AdapterID";
            this.tb_WMBUS_Status_AdapterID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_WMBUS_Status_AdapterID.ReadOnly = true;
            this.tb_WMBUS_Status_AdapterID.BackColor = System.Drawing.SystemColors.Control;
            this.tb_WMBUS_Status_AdapterID.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_WMBUS_Status_FW_Version
            // 
            this.lb_WMBUS_Status_FW_Version.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_WMBUS_Status_FW_Version.AutoSize = true;
            this.lb_WMBUS_Status_FW_Version.Name = "lb_WMBUS_Status_FW_Version";
            this.lb_WMBUS_Status_FW_Version.Text = "Adapter firmware";
            // 
            // tb_WMBUS_Status_FW_Version
            // 
            this.tb_WMBUS_Status_FW_Version.Name = "tb_WMBUS_Status_FW_Version";
            this.tb_WMBUS_Status_FW_Version.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_WMBUS_Status_FW_Version.ReadOnly = true;
            this.tb_WMBUS_Status_FW_Version.BackColor = System.Drawing.SystemColors.Control;
            this.tb_WMBUS_Status_FW_Version.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_WMBUS_Status_HW_Version
            // 
            this.lb_WMBUS_Status_HW_Version.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_WMBUS_Status_HW_Version.AutoSize = true;
            this.lb_WMBUS_Status_HW_Version.Name = "lb_WMBUS_Status_HW_Version";
            this.lb_WMBUS_Status_HW_Version.Text = "Adapter hardware";
            // 
            // tb_WMBUS_Status_HW_Version
            // 
            this.tb_WMBUS_Status_HW_Version.Name = "tb_WMBUS_Status_HW_Version";
            this.tb_WMBUS_Status_HW_Version.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_WMBUS_Status_HW_Version.ReadOnly = true;
            this.tb_WMBUS_Status_HW_Version.BackColor = System.Drawing.SystemColors.Control;
            this.tb_WMBUS_Status_HW_Version.Size = new System.Drawing.Size(300, 20);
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
            // UC_WMBUS
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "UC_WMBUS";
            this.Size = new System.Drawing.Size(600, 320);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lb_WMBUS_Param_Protocol;
        private System.Windows.Forms.TextBox tb_WMBUS_Param_Protocol;
        private System.Windows.Forms.Label lb_WMBUS_Param_S_Mode_Duration;
        private System.Windows.Forms.TextBox tb_WMBUS_Param_S_Mode_Duration;
        private System.Windows.Forms.Label lb_WMBUS_Param_T_Mode_Duration;
        private System.Windows.Forms.TextBox tb_WMBUS_Param_T_Mode_Duration;
        private System.Windows.Forms.Label lb_WMBUS_Param_RebootPeriod;
        private System.Windows.Forms.TextBox tb_WMBUS_Param_RebootPeriod;
        private System.Windows.Forms.Label lb_WMBUS_Param_Sendeleistung;
        private System.Windows.Forms.TextBox tb_WMBUS_Param_Sendeleistung;
        private System.Windows.Forms.Label lb_WMBUS_Status_Manufacturer;
        private System.Windows.Forms.TextBox tb_WMBUS_Status_Manufacturer;
        private System.Windows.Forms.Label lb_WMBUS_Status_AdapterID;
        private System.Windows.Forms.TextBox tb_WMBUS_Status_AdapterID;
        private System.Windows.Forms.Label lb_WMBUS_Status_FW_Version;
        private System.Windows.Forms.TextBox tb_WMBUS_Status_FW_Version;
        private System.Windows.Forms.Label lb_WMBUS_Status_HW_Version;
        private System.Windows.Forms.TextBox tb_WMBUS_Status_HW_Version;
    }
}
