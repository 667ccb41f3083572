namespace MUCcontrol
{
    partial class SeasonPrgChart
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeasonPrgChart));
            this.buttonZoomOut = new System.Windows.Forms.Button();
            this.buttonZoomIn = new System.Windows.Forms.Button();
            this.contextMenuStrip_ganttChart = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_cBarEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_cBarRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_cBarAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.panelZoom = new System.Windows.Forms.Panel();
            this.buttonZoomInMax = new System.Windows.Forms.Button();
            this.buttonZoomOutMax = new System.Windows.Forms.Button();
            this.checkBoxStartDateEdit = new System.Windows.Forms.CheckBox();
            this.labelInfoBody = new System.Windows.Forms.Label();
            this.labelInfoHeader = new System.Windows.Forms.Label();
            this.labelLegend = new System.Windows.Forms.Label();
            this.toolTipInfo = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBoxInfo = new System.Windows.Forms.PictureBox();
            this.buttonScaling = new System.Windows.Forms.Button();
            this.panelScaling = new System.Windows.Forms.Panel();
            this.ganttChartSeasonPrg = new GanttChart();
            this.contextMenuStrip_ganttChart.SuspendLayout();
            this.panelZoom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).BeginInit();
            this.panelScaling.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonZoomOut
            // 
            resources.ApplyResources(this.buttonZoomOut, "buttonZoomOut");
            this.buttonZoomOut.Name = "buttonZoomOut";
            this.buttonZoomOut.UseVisualStyleBackColor = true;
            this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
            // 
            // buttonZoomIn
            // 
            resources.ApplyResources(this.buttonZoomIn, "buttonZoomIn");
            this.buttonZoomIn.Name = "buttonZoomIn";
            this.buttonZoomIn.UseVisualStyleBackColor = true;
            this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
            // 
            // contextMenuStrip_ganttChart
            // 
            this.contextMenuStrip_ganttChart.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_cBarEdit,
            this.toolStripMenuItem_cBarRemove,
            this.toolStripMenuItem_cBarAdd});
            this.contextMenuStrip_ganttChart.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip_ganttChart, "contextMenuStrip_ganttChart");
            this.contextMenuStrip_ganttChart.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_ganttChart_Opening);
            this.contextMenuStrip_ganttChart.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.contextMenuStrip_ganttChart_Closing);
            // 
            // toolStripMenuItem_cBarEdit
            // 
            this.toolStripMenuItem_cBarEdit.Name = "toolStripMenuItem_cBarEdit";
            resources.ApplyResources(this.toolStripMenuItem_cBarEdit, "toolStripMenuItem_cBarEdit");
            this.toolStripMenuItem_cBarEdit.Click += new System.EventHandler(this.toolStripMenuItem_cBarEdit_Click);
            // 
            // toolStripMenuItem_cBarRemove
            // 
            this.toolStripMenuItem_cBarRemove.Name = "toolStripMenuItem_cBarRemove";
            resources.ApplyResources(this.toolStripMenuItem_cBarRemove, "toolStripMenuItem_cBarRemove");
            this.toolStripMenuItem_cBarRemove.Click += new System.EventHandler(this.toolStripMenuItem_cBarRemove_Click);
            // 
            // toolStripMenuItem_cBarAdd
            // 
            this.toolStripMenuItem_cBarAdd.Name = "toolStripMenuItem_cBarAdd";
            resources.ApplyResources(this.toolStripMenuItem_cBarAdd, "toolStripMenuItem_cBarAdd");
            this.toolStripMenuItem_cBarAdd.Click += new System.EventHandler(this.toolStripMenuItem_cBarAdd_Click);
            // 
            // panelZoom
            // 
            this.panelZoom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelZoom.Controls.Add(this.buttonZoomInMax);
            this.panelZoom.Controls.Add(this.buttonZoomOutMax);
            this.panelZoom.Controls.Add(this.buttonZoomOut);
            this.panelZoom.Controls.Add(this.buttonZoomIn);
            resources.ApplyResources(this.panelZoom, "panelZoom");
            this.panelZoom.Name = "panelZoom";
            // 
            // buttonZoomInMax
            // 
            this.buttonZoomInMax.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.buttonZoomInMax, "buttonZoomInMax");
            this.buttonZoomInMax.Name = "buttonZoomInMax";
            this.buttonZoomInMax.UseVisualStyleBackColor = false;
            this.buttonZoomInMax.Click += new System.EventHandler(this.buttonZoomInMax_Click);
            // 
            // buttonZoomOutMax
            // 
            this.buttonZoomOutMax.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.buttonZoomOutMax, "buttonZoomOutMax");
            this.buttonZoomOutMax.Name = "buttonZoomOutMax";
            this.buttonZoomOutMax.UseVisualStyleBackColor = false;
            this.buttonZoomOutMax.Click += new System.EventHandler(this.buttonZoomOutMax_Click);
            // 
            // checkBoxStartDateEdit
            // 
            resources.ApplyResources(this.checkBoxStartDateEdit, "checkBoxStartDateEdit");
            this.checkBoxStartDateEdit.Name = "checkBoxStartDateEdit";
            this.checkBoxStartDateEdit.UseVisualStyleBackColor = true;
            this.checkBoxStartDateEdit.CheckedChanged += new System.EventHandler(this.checkBoxStartDateEdit_CheckedChanged);
            // 
            // labelInfoBody
            // 
            resources.ApplyResources(this.labelInfoBody, "labelInfoBody");
            this.labelInfoBody.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelInfoBody.Name = "labelInfoBody";
            // 
            // labelInfoHeader
            // 
            resources.ApplyResources(this.labelInfoHeader, "labelInfoHeader");
            this.labelInfoHeader.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelInfoHeader.Name = "labelInfoHeader";
            // 
            // labelLegend
            // 
            resources.ApplyResources(this.labelLegend, "labelLegend");
            this.labelLegend.ForeColor = System.Drawing.SystemColors.InfoText;
            this.labelLegend.Name = "labelLegend";
            // 
            // toolTipInfo
            // 
            this.toolTipInfo.AutoPopDelay = 20000;
            this.toolTipInfo.InitialDelay = 500;
            this.toolTipInfo.IsBalloon = true;
            this.toolTipInfo.ReshowDelay = 100;
            this.toolTipInfo.ShowAlways = true;
            this.toolTipInfo.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipInfo.ToolTipTitle = "Info";
            // 
            // pictureBoxInfo
            // 
            resources.ApplyResources(this.pictureBoxInfo, "pictureBoxInfo");
            this.pictureBoxInfo.Name = "pictureBoxInfo";
            this.pictureBoxInfo.TabStop = false;
            this.toolTipInfo.SetToolTip(this.pictureBoxInfo, resources.GetString("pictureBoxInfo.ToolTip"));
            this.pictureBoxInfo.MouseEnter += new System.EventHandler(this.pictureBoxInfo_MouseEnter);
            // 
            // buttonScaling
            // 
            resources.ApplyResources(this.buttonScaling, "buttonScaling");
            this.buttonScaling.Name = "buttonScaling";
            this.buttonScaling.UseVisualStyleBackColor = true;
            this.buttonScaling.Click += new System.EventHandler(this.buttonScaling_Click);
            // 
            // panelScaling
            // 
            this.panelScaling.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelScaling.Controls.Add(this.buttonScaling);
            resources.ApplyResources(this.panelScaling, "panelScaling");
            this.panelScaling.Name = "panelScaling";
            // 
            // ganttChartSeasonPrg
            // 
            this.ganttChartSeasonPrg.AllowManualEditBar = true;
            resources.ApplyResources(this.ganttChartSeasonPrg, "ganttChartSeasonPrg");
            this.ganttChartSeasonPrg.AvailableHeight = 169;
            this.ganttChartSeasonPrg.AvailableWidth = 0;
            this.ganttChartSeasonPrg.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ganttChartSeasonPrg.ChartRows = null;
            this.ganttChartSeasonPrg.DateFont = new System.Drawing.Font("Verdana", 8F);
            this.ganttChartSeasonPrg.EndTime = new System.DateTime(2011, 2, 1, 10, 56, 43, 627);
            this.ganttChartSeasonPrg.EndTimeInit = new System.DateTime(2011, 2, 1, 10, 56, 43, 627);
            this.ganttChartSeasonPrg.Name = "ganttChartSeasonPrg";
            this.ganttChartSeasonPrg.RowFont = new System.Drawing.Font("Verdana", 8F);
            this.ganttChartSeasonPrg.StartTime = null;
            this.ganttChartSeasonPrg.StartTimeInit = null;
            this.ganttChartSeasonPrg.TimeFont = new System.Drawing.Font("Verdana", 8F);
            this.ganttChartSeasonPrg.ToolTipText = ((System.Collections.Generic.List<string>)(resources.GetObject("ganttChartSeasonPrg.ToolTipText")));
            this.ganttChartSeasonPrg.ToolTipTextTitle = "";
            this.ganttChartSeasonPrg.ZoomIntervalTimeSpan = System.TimeSpan.Parse("365.00:00:00");
            this.ganttChartSeasonPrg.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ganttChartSeasonPrg_MouseMove);
            this.ganttChartSeasonPrg.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ganttChartSeasonPrg_MouseClick);
            this.ganttChartSeasonPrg.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ganttChartSeasonPrg_MouseUp);
            // 
            // SeasonPrgChart
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pictureBoxInfo);
            this.Controls.Add(this.panelScaling);
            this.Controls.Add(this.labelLegend);
            this.Controls.Add(this.labelInfoHeader);
            this.Controls.Add(this.labelInfoBody);
            this.Controls.Add(this.panelZoom);
            this.Controls.Add(this.ganttChartSeasonPrg);
            this.Controls.Add(this.checkBoxStartDateEdit);
            this.Name = "SeasonPrgChart";
            this.contextMenuStrip_ganttChart.ResumeLayout(false);
            this.panelZoom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInfo)).EndInit();
            this.panelScaling.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private GanttChart ganttChartSeasonPrg;
        private System.Windows.Forms.Button buttonZoomOut;
        private System.Windows.Forms.Button buttonZoomIn;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_ganttChart;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_cBarEdit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_cBarRemove;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_cBarAdd;
        private System.Windows.Forms.Panel panelZoom;
        private System.Windows.Forms.CheckBox checkBoxStartDateEdit;
        private System.Windows.Forms.Label labelInfoBody;
        private System.Windows.Forms.Label labelInfoHeader;
        private System.Windows.Forms.Label labelLegend;
        private System.Windows.Forms.Button buttonZoomOutMax;
        private System.Windows.Forms.Button buttonZoomInMax;
        private System.Windows.Forms.ToolTip toolTipInfo;
        private System.Windows.Forms.Button buttonScaling;
        private System.Windows.Forms.Panel panelScaling;
        private System.Windows.Forms.PictureBox pictureBoxInfo;
    }
}
