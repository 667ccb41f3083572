namespace MUCcontrol
{
    partial class UC_1107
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
            this.lb_IF_1107_Enabled = new System.Windows.Forms.Label();
            this.cb_IF_1107_Enabled = new System.Windows.Forms.CheckBox();
            this.lb_IF_1107_ProtocolMode = new System.Windows.Forms.Label();
            this.tb_IF_1107_ProtocolMode = new System.Windows.Forms.TextBox();
            this.lb_IF_1107_RS485 = new System.Windows.Forms.Label();
            this.cb_IF_1107_RS485 = new System.Windows.Forms.CheckBox();
            this.lb_IF_1107_LoopTimeout = new System.Windows.Forms.Label();
            this.tb_IF_1107_LoopTimeout = new System.Windows.Forms.TextBox();
            this.lb_IF_1107_Retries = new System.Windows.Forms.Label();
            this.tb_IF_1107_Retries = new System.Windows.Forms.TextBox();
            this.lb_IF_1107_MinTimeout = new System.Windows.Forms.Label();
            this.tb_IF_1107_MinTimeout = new System.Windows.Forms.TextBox();
            this.lb_IF_1107_MaxAnswerTimeout = new System.Windows.Forms.Label();
            this.tb_IF_1107_MaxAnswerTimeout = new System.Windows.Forms.TextBox();
            this.lb_IF_1107_MaxDatabytes = new System.Windows.Forms.Label();
            this.tb_IF_1107_MaxDatabytes = new System.Windows.Forms.TextBox();
            this.lb_IF_1107_Meter_Root = new System.Windows.Forms.Label();
            this.tb_IF_1107_Meter_Root = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "1107";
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
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_1107_Enabled, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cb_IF_1107_Enabled, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_1107_ProtocolMode, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_IF_1107_ProtocolMode, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_1107_RS485, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cb_IF_1107_RS485, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_1107_LoopTimeout, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_IF_1107_LoopTimeout, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_1107_Retries, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_IF_1107_Retries, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_1107_MinTimeout, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_IF_1107_MinTimeout, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_1107_MaxAnswerTimeout, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_IF_1107_MaxAnswerTimeout, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_1107_MaxDatabytes, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_IF_1107_MaxDatabytes, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_1107_Meter_Root, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_IF_1107_Meter_Root, 3, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 40);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(706, 194);
            // 
            // lb_IF_1107_Enabled
            // 
            this.lb_IF_1107_Enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_1107_Enabled.AutoSize = true;
            this.lb_IF_1107_Enabled.Name = "lb_IF_1107_Enabled";
            this.lb_IF_1107_Enabled.Text = "Interface on";
            // 
            // cb_IF_1107_Enabled
            // 
            this.cb_IF_1107_Enabled.Name = "cb_IF_1107_Enabled";
            this.cb_IF_1107_Enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_IF_1107_Enabled.AutoSize = true;
            // 
            // lb_IF_1107_ProtocolMode
            // 
            this.lb_IF_1107_ProtocolMode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_1107_ProtocolMode.AutoSize = true;
            this.lb_IF_1107_ProtocolMode.Name = "lb_IF_1107_ProtocolMode";
            this.lb_IF_1107_ProtocolMode.Text = "Protocol mode (0..255)";
            // 
            // tb_IF_1107_ProtocolMode
            // 
            this.tb_IF_1107_ProtocolMode.Name = "tb_IF_1107_ProtocolMode";
            this.tb_IF_1107_ProtocolMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IF_1107_ProtocolMode.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IF_1107_RS485
            // 
            this.lb_IF_1107_RS485.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_1107_RS485.AutoSize = true;
            this.lb_IF_1107_RS485.Name = "lb_IF_1107_RS485";
            this.lb_IF_1107_RS485.Text = "RS485";
            // 
            // cb_IF_1107_RS485
            // 
            this.cb_IF_1107_RS485.Name = "cb_IF_1107_RS485";
            this.cb_IF_1107_RS485.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cb_IF_1107_RS485.AutoSize = true;
            // 
            // lb_IF_1107_LoopTimeout
            // 
            this.lb_IF_1107_LoopTimeout.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_1107_LoopTimeout.AutoSize = true;
            this.lb_IF_1107_LoopTimeout.Name = "lb_IF_1107_LoopTimeout";
            this.lb_IF_1107_LoopTimeout.Text = "Loop timeout (0..65535)";
            // 
            // tb_IF_1107_LoopTimeout
            // 
            this.tb_IF_1107_LoopTimeout.Name = "tb_IF_1107_LoopTimeout";
            this.tb_IF_1107_LoopTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IF_1107_LoopTimeout.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IF_1107_Retries
            // 
            this.lb_IF_1107_Retries.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_1107_Retries.AutoSize = true;
            this.lb_IF_1107_Retries.Name = "lb_IF_1107_Retries";
            this.lb_IF_1107_Retries.Text = "Retries (0..255)";
            // 
            // tb_IF_1107_Retries
            // 
            this.tb_IF_1107_Retries.Name = "tb_IF_1107_Retries";
            this.tb_IF_1107_Retries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IF_1107_Retries.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IF_1107_MinTimeout
            // 
            this.lb_IF_1107_MinTimeout.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_1107_MinTimeout.AutoSize = true;
            this.lb_IF_1107_MinTimeout.Name = "lb_IF_1107_MinTimeout";
            this.lb_IF_1107_MinTimeout.Text = "Min. timeout (0..65535)";
            // 
            // tb_IF_1107_MinTimeout
            // 
            this.tb_IF_1107_MinTimeout.Name = "tb_IF_1107_MinTimeout";
            this.tb_IF_1107_MinTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IF_1107_MinTimeout.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IF_1107_MaxAnswerTimeout
            // 
            this.lb_IF_1107_MaxAnswerTimeout.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_1107_MaxAnswerTimeout.AutoSize = true;
            this.lb_IF_1107_MaxAnswerTimeout.Name = "lb_IF_1107_MaxAnswerTimeout";
            this.lb_IF_1107_MaxAnswerTimeout.Text = "Max. answer timeout (0..65535)";
            // 
            // tb_IF_1107_MaxAnswerTimeout
            // 
            this.tb_IF_1107_MaxAnswerTimeout.Name = "tb_IF_1107_MaxAnswerTimeout";
            this.tb_IF_1107_MaxAnswerTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IF_1107_MaxAnswerTimeout.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IF_1107_MaxDatabytes
            // 
            this.lb_IF_1107_MaxDatabytes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_1107_MaxDatabytes.AutoSize = true;
            this.lb_IF_1107_MaxDatabytes.Name = "lb_IF_1107_MaxDatabytes";
            this.lb_IF_1107_MaxDatabytes.Text = "Max. data bytes (0..65535)";
            // 
            // tb_IF_1107_MaxDatabytes
            // 
            this.tb_IF_1107_MaxDatabytes.Name = "tb_IF_1107_MaxDatabytes";
            this.tb_IF_1107_MaxDatabytes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IF_1107_MaxDatabytes.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IF_1107_Meter_Root
            // 
            this.lb_IF_1107_Meter_Root.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_1107_Meter_Root.AutoSize = true;
            this.lb_IF_1107_Meter_Root.Name = "lb_IF_1107_Meter_Root";
            this.lb_IF_1107_Meter_Root.Text = "Meters (ID, baud, address)";
            // 
            // tb_IF_1107_Meter_Root
            // 
            this.tb_IF_1107_Meter_Root.Name = "tb_IF_1107_Meter_Root";
            this.tb_IF_1107_Meter_Root.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IF_1107_Meter_Root.ReadOnly = true;
            this.tb_IF_1107_Meter_Root.BackColor = System.Drawing.SystemColors.Control;
            this.tb_IF_1107_Meter_Root.Multiline = true;
            this.tb_IF_1107_Meter_Root.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_IF_1107_Meter_Root.Size = new System.Drawing.Size(300, 80);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(618, 242);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // UC_1107
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "UC_1107";
            this.Size = new System.Drawing.Size(730, 275);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lb_IF_1107_Enabled;
        private System.Windows.Forms.CheckBox cb_IF_1107_Enabled;
        private System.Windows.Forms.Label lb_IF_1107_ProtocolMode;
        private System.Windows.Forms.TextBox tb_IF_1107_ProtocolMode;
        private System.Windows.Forms.Label lb_IF_1107_RS485;
        private System.Windows.Forms.CheckBox cb_IF_1107_RS485;
        private System.Windows.Forms.Label lb_IF_1107_LoopTimeout;
        private System.Windows.Forms.TextBox tb_IF_1107_LoopTimeout;
        private System.Windows.Forms.Label lb_IF_1107_Retries;
        private System.Windows.Forms.TextBox tb_IF_1107_Retries;
        private System.Windows.Forms.Label lb_IF_1107_MinTimeout;
        private System.Windows.Forms.TextBox tb_IF_1107_MinTimeout;
        private System.Windows.Forms.Label lb_IF_1107_MaxAnswerTimeout;
        private System.Windows.Forms.TextBox tb_IF_1107_MaxAnswerTimeout;
        private System.Windows.Forms.Label lb_IF_1107_MaxDatabytes;
        private System.Windows.Forms.TextBox tb_IF_1107_MaxDatabytes;
        private System.Windows.Forms.Label lb_IF_1107_Meter_Root;
        private System.Windows.Forms.TextBox tb_IF_1107_Meter_Root;
    }
}
