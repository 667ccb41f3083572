namespace MUCcontrol
{
    partial class UC_EDL_IF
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
            this.lb_IF_EDL_ProtocolMode = new System.Windows.Forms.Label();
            this.tb_IF_EDL_ProtocolMode = new System.Windows.Forms.TextBox();
            this.lb_IF_EDL_Baudrate = new System.Windows.Forms.Label();
            this.tb_IF_EDL_Baudrate = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "EDL";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_EDL_ProtocolMode, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_IF_EDL_ProtocolMode, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_IF_EDL_Baudrate, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_IF_EDL_Baudrate, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 40);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(576, 56);
            // 
            // lb_IF_EDL_ProtocolMode
            // 
            this.lb_IF_EDL_ProtocolMode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_EDL_ProtocolMode.AutoSize = true;
            this.lb_IF_EDL_ProtocolMode.Name = "lb_IF_EDL_ProtocolMode";
            this.lb_IF_EDL_ProtocolMode.Text = "Protocol mode (0..255)";
            // 
            // tb_IF_EDL_ProtocolMode
            // 
            this.tb_IF_EDL_ProtocolMode.Name = "tb_IF_EDL_ProtocolMode";
            this.tb_IF_EDL_ProtocolMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IF_EDL_ProtocolMode.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_IF_EDL_Baudrate
            // 
            this.lb_IF_EDL_Baudrate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_IF_EDL_Baudrate.AutoSize = true;
            this.lb_IF_EDL_Baudrate.Name = "lb_IF_EDL_Baudrate";
            this.lb_IF_EDL_Baudrate.Text = "Baud rate (0..4294967295)";
            // 
            // tb_IF_EDL_Baudrate
            // 
            this.tb_IF_EDL_Baudrate.Name = "tb_IF_EDL_Baudrate";
            this.tb_IF_EDL_Baudrate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_IF_EDL_Baudrate.Size = new System.Drawing.Size(300, 20);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(488, 104);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.Text = "Apply";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // UC_EDL_IF
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "UC_EDL_IF";
            this.Size = new System.Drawing.Size(600, 140);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lb_IF_EDL_ProtocolMode;
        private System.Windows.Forms.TextBox tb_IF_EDL_ProtocolMode;
        private System.Windows.Forms.Label lb_IF_EDL_Baudrate;
        private System.Windows.Forms.TextBox tb_IF_EDL_Baudrate;
    }
}
