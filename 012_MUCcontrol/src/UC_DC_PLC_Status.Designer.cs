namespace MUCcontrol
{
	partial class UC_DC_PLC_Status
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_DC_PLC_Status));
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxPLCStatus = new System.Windows.Forms.GroupBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBoxPLCStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
			// 
			// groupBoxPLCStatus
			// 
			this.groupBoxPLCStatus.Controls.Add(this.textBox2);
			this.groupBoxPLCStatus.Controls.Add(this.textBox1);
			this.groupBoxPLCStatus.Controls.Add(this.label6);
			this.groupBoxPLCStatus.Controls.Add(this.label5);
			resources.ApplyResources(this.groupBoxPLCStatus, "groupBoxPLCStatus");
			this.groupBoxPLCStatus.Name = "groupBoxPLCStatus";
			this.groupBoxPLCStatus.TabStop = false;
			// 
			// textBox2
			// 
			resources.ApplyResources(this.textBox2, "textBox2");
			this.textBox2.Name = "textBox2";
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// UC_DC_PLC_Status
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBoxPLCStatus);
			this.Controls.Add(this.label1);
			this.Name = "UC_DC_PLC_Status";
			this.groupBoxPLCStatus.ResumeLayout(false);
			this.groupBoxPLCStatus.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBoxPLCStatus;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
	}
}
