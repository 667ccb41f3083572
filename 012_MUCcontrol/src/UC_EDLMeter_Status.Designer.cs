namespace MUCcontrol
{
    partial class UC_EDLMeter_Status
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
            this.lb_ServerId = new System.Windows.Forms.Label();
            this.tb_ServerId = new System.Windows.Forms.TextBox();
            this.lb_GeraeteIdentifikation_EDLMeterHersteller = new System.Windows.Forms.Label();
            this.tb_GeraeteIdentifikation_EDLMeterHersteller = new System.Windows.Forms.TextBox();
            this.lb_EDLMeter_SchaltprgNummer = new System.Windows.Forms.Label();
            this.tb_EDLMeter_SchaltprgNummer = new System.Windows.Forms.TextBox();
            this.lb_EDLMeter_BetriebsartIsEDL40 = new System.Windows.Forms.Label();
            this.cb_EDLMeter_BetriebsartIsEDL40 = new System.Windows.Forms.CheckBox();
            this.lb_EDLMeter_EreigniszaehlerManipuVersuche = new System.Windows.Forms.Label();
            this.tb_EDLMeter_EreigniszaehlerManipuVersuche = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonSettings = new System.Windows.Forms.Button();
            this.buttonPIN = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "EDL meter status";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lb_ServerId, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tb_ServerId, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_GeraeteIdentifikation_EDLMeterHersteller, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_GeraeteIdentifikation_EDLMeterHersteller, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lb_EDLMeter_SchaltprgNummer, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_EDLMeter_SchaltprgNummer, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lb_EDLMeter_BetriebsartIsEDL40, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cb_EDLMeter_BetriebsartIsEDL40, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lb_EDLMeter_EreigniszaehlerManipuVersuche, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tb_EDLMeter_EreigniszaehlerManipuVersuche, 1, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 40);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(576, 134);
            // 
            // lb_ServerId
            // 
            this.lb_ServerId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_ServerId.AutoSize = true;
            this.lb_ServerId.Name = "lb_ServerId";
            this.lb_ServerId.Text = "Server ID of meter";
            // 
            // tb_ServerId
            // 
            this.tb_ServerId.Name = "tb_ServerId";
            this.tb_ServerId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_ServerId.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_GeraeteIdentifikation_EDLMeterHersteller
            // 
            this.lb_GeraeteIdentifikation_EDLMeterHersteller.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_GeraeteIdentifikation_EDLMeterHersteller.AutoSize = true;
            this.lb_GeraeteIdentifikation_EDLMeterHersteller.Name = "lb_GeraeteIdentifikation_EDLMeterHersteller";
            this.lb_GeraeteIdentifikation_EDLMeterHersteller.Text = "Manufacturer";
            // 
            // tb_GeraeteIdentifikation_EDLMeterHersteller
            // 
            this.tb_GeraeteIdentifikation_EDLMeterHersteller.Name = "tb_GeraeteIdentifikation_EDLMeterHersteller";
            this.tb_GeraeteIdentifikation_EDLMeterHersteller.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_GeraeteIdentifikation_EDLMeterHersteller.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_EDLMeter_SchaltprgNummer
            // 
            this.lb_EDLMeter_SchaltprgNummer.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_EDLMeter_SchaltprgNummer.AutoSize = true;
            this.lb_EDLMeter_SchaltprgNummer.Name = "lb_EDLMeter_SchaltprgNummer";
            this.lb_EDLMeter_SchaltprgNummer.Text = "Switching program no.";
            // 
            // tb_EDLMeter_SchaltprgNummer
            // 
            this.tb_EDLMeter_SchaltprgNummer.Name = "tb_EDLMeter_SchaltprgNummer";
            this.tb_EDLMeter_SchaltprgNummer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_EDLMeter_SchaltprgNummer.Size = new System.Drawing.Size(300, 20);
            // 
            // lb_EDLMeter_BetriebsartIsEDL40
            // 
            this.lb_EDLMeter_BetriebsartIsEDL40.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_EDLMeter_BetriebsartIsEDL40.AutoSize = true;
            this.lb_EDLMeter_BetriebsartIsEDL40.Name = "lb_EDLMeter_BetriebsartIsEDL40";
            this.lb_EDLMeter_BetriebsartIsEDL40.Text = "Operating mode EDL40";
            // 
            // cb_EDLMeter_BetriebsartIsEDL40
            // 
            this.cb_EDLMeter_BetriebsartIsEDL40.Name = "cb_EDLMeter_BetriebsartIsEDL40";
            this.cb_EDLMeter_BetriebsartIsEDL40.AutoSize = true;
            // 
            // lb_EDLMeter_EreigniszaehlerManipuVersuche
            // 
            this.lb_EDLMeter_EreigniszaehlerManipuVersuche.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lb_EDLMeter_EreigniszaehlerManipuVersuche.AutoSize = true;
            this.lb_EDLMeter_EreigniszaehlerManipuVersuche.Name = "lb_EDLMeter_EreigniszaehlerManipuVersuche";
            this.lb_EDLMeter_EreigniszaehlerManipuVersuche.Text = "Manipulation attempts";
            // 
            // tb_EDLMeter_EreigniszaehlerManipuVersuche
            // 
            this.tb_EDLMeter_EreigniszaehlerManipuVersuche.Name = "tb_EDLMeter_EreigniszaehlerManipuVersuche";
            this.tb_EDLMeter_EreigniszaehlerManipuVersuche.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_EDLMeter_EreigniszaehlerManipuVersuche.Size = new System.Drawing.Size(300, 20);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(488, 182);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 25);
            this.button1.Text = "Read";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // buttonSettings
            // 
            this.buttonSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSettings.Location = new System.Drawing.Point(382, 182);
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.Size = new System.Drawing.Size(100, 25);
            this.buttonSettings.Text = "Activations";
            this.buttonSettings.UseVisualStyleBackColor = true;
            // 
            // buttonPIN
            // 
            this.buttonPIN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPIN.Location = new System.Drawing.Point(276, 182);
            this.buttonPIN.Name = "buttonPIN";
            this.buttonPIN.Size = new System.Drawing.Size(100, 25);
            this.buttonPIN.Text = "PIN";
            this.buttonPIN.UseVisualStyleBackColor = true;
            // 
            // UC_EDLMeter_Status
            // 
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonSettings);
            this.Controls.Add(this.buttonPIN);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "UC_EDLMeter_Status";
            this.Size = new System.Drawing.Size(600, 215);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonSettings;
        private System.Windows.Forms.Button buttonPIN;
        private System.Windows.Forms.Label lb_ServerId;
        private System.Windows.Forms.TextBox tb_ServerId;
        private System.Windows.Forms.Label lb_GeraeteIdentifikation_EDLMeterHersteller;
        private System.Windows.Forms.TextBox tb_GeraeteIdentifikation_EDLMeterHersteller;
        private System.Windows.Forms.Label lb_EDLMeter_SchaltprgNummer;
        private System.Windows.Forms.TextBox tb_EDLMeter_SchaltprgNummer;
        private System.Windows.Forms.Label lb_EDLMeter_BetriebsartIsEDL40;
        private System.Windows.Forms.CheckBox cb_EDLMeter_BetriebsartIsEDL40;
        private System.Windows.Forms.Label lb_EDLMeter_EreigniszaehlerManipuVersuche;
        private System.Windows.Forms.TextBox tb_EDLMeter_EreigniszaehlerManipuVersuche;
    }
}
