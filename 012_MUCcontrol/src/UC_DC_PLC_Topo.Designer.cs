namespace MUCcontrol
{
    partial class UC_DC_PLC_Topo
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Component Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_DC_PLC_Topo));
			this.label1 = new System.Windows.Forms.Label();
			this.buttonRead = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.radioButtonReadFromDev = new System.Windows.Forms.RadioButton();
			this.buttonSave = new System.Windows.Forms.Button();
			this.radioButtonReadFromFile = new System.Windows.Forms.RadioButton();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.panelCountDesc = new System.Windows.Forms.Panel();
			this.labelCounter = new System.Windows.Forms.Label();
			this.labelCountDesc = new System.Windows.Forms.Label();
			this.labelStatus = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panelCountDesc.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
			// 
			// buttonRead
			// 
			resources.ApplyResources(this.buttonRead, "buttonRead");
			this.buttonRead.Name = "buttonRead";
			this.buttonRead.UseVisualStyleBackColor = true;
			this.buttonRead.Click += new System.EventHandler(this.button1_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioButtonReadFromDev);
			this.panel1.Controls.Add(this.buttonRead);
			this.panel1.Controls.Add(this.buttonSave);
			this.panel1.Controls.Add(this.radioButtonReadFromFile);
			this.panel1.Controls.Add(this.progressBar1);
			this.panel1.Controls.Add(this.panelCountDesc);
			this.panel1.Controls.Add(this.labelStatus);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// radioButtonReadFromDev
			// 
			resources.ApplyResources(this.radioButtonReadFromDev, "radioButtonReadFromDev");
			this.radioButtonReadFromDev.Checked = true;
			this.radioButtonReadFromDev.Name = "radioButtonReadFromDev";
			this.radioButtonReadFromDev.TabStop = true;
			this.radioButtonReadFromDev.UseVisualStyleBackColor = true;
			this.radioButtonReadFromDev.CheckedChanged += new System.EventHandler(this.radioButtonReadFromDev_CheckedChanged);
			// 
			// buttonSave
			// 
			resources.ApplyResources(this.buttonSave, "buttonSave");
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// radioButtonReadFromFile
			// 
			resources.ApplyResources(this.radioButtonReadFromFile, "radioButtonReadFromFile");
			this.radioButtonReadFromFile.Name = "radioButtonReadFromFile";
			this.radioButtonReadFromFile.UseVisualStyleBackColor = true;
			this.radioButtonReadFromFile.CheckedChanged += new System.EventHandler(this.radioButtonReadFromFile_CheckedChanged);
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// panelCountDesc
			// 
			this.panelCountDesc.Controls.Add(this.labelCounter);
			this.panelCountDesc.Controls.Add(this.labelCountDesc);
			resources.ApplyResources(this.panelCountDesc, "panelCountDesc");
			this.panelCountDesc.Name = "panelCountDesc";
			// 
			// labelCounter
			// 
			resources.ApplyResources(this.labelCounter, "labelCounter");
			this.labelCounter.Name = "labelCounter";
			// 
			// labelCountDesc
			// 
			resources.ApplyResources(this.labelCountDesc, "labelCountDesc");
			this.labelCountDesc.Name = "labelCountDesc";
			// 
			// labelStatus
			// 
			resources.ApplyResources(this.labelStatus, "labelStatus");
			this.labelStatus.Name = "labelStatus";
			// 
			// UC_DC_PLC_Topo
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label1);
			this.Name = "UC_DC_PLC_Topo";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelCountDesc.ResumeLayout(false);
			this.panelCountDesc.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonRead;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButtonReadFromDev;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.RadioButton radioButtonReadFromFile;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panelCountDesc;
        private System.Windows.Forms.Label labelCounter;
        private System.Windows.Forms.Label labelCountDesc;
        private System.Windows.Forms.Label labelStatus;
    }
}
