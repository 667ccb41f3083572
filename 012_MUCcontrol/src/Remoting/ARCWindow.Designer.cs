namespace MUCcontrol.Remoting
{
    partial class ARCWindow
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ARCWindow));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewJobs = new System.Windows.Forms.DataGridView();
            this.ColumnDevItemNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevServerID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevCurrentActiveAction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevActionsCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevCom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnConnectionRetries = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevStarttimes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevStarttime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevDuration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonSelectSourceDir = new System.Windows.Forms.Button();
            this.textBoxSourceDir = new System.Windows.Forms.TextBox();
            this.textBoxDestDir = new System.Windows.Forms.TextBox();
            this.buttonSelectDestDir = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonStart = new System.Windows.Forms.Button();
            this.dateTimePickerStartTime = new System.Windows.Forms.DateTimePicker();
            this.labelGlobalStartTime = new System.Windows.Forms.Label();
            this.buttonImport = new System.Windows.Forms.Button();
            this.timerClock = new System.Windows.Forms.Timer(this.components);
            this.textBoxCurrentTimeValue = new System.Windows.Forms.TextBox();
            this.labelCurrentTime = new System.Windows.Forms.Label();
            this.buttonStartByTime = new System.Windows.Forms.Button();
            this.pictureBoxGlobalTimerOn = new System.Windows.Forms.PictureBox();
            this.buttonStartByTimeStop = new System.Windows.Forms.Button();
            this.checkBoxAutoScroll = new System.Windows.Forms.CheckBox();
            this.textBoxNextJobStarttime = new System.Windows.Forms.TextBox();
            this.labelJobStarttime = new System.Windows.Forms.Label();
            this.pictureBoxTimerOn = new System.Windows.Forms.PictureBox();
            this.textBoxNextJob = new System.Windows.Forms.TextBox();
            this.labelNextJob = new System.Windows.Forms.Label();
            this.checkBoxAutoFocus = new System.Windows.Forms.CheckBox();
            this.labelRemainTime = new System.Windows.Forms.Label();
            this.labelProgressTimeout = new System.Windows.Forms.Label();
            this.progressBarTimeout = new System.Windows.Forms.ProgressBar();
            this.labelActions = new System.Windows.Forms.Label();
            this.dataGridViewActions = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.progressBarWorking = new System.Windows.Forms.ProgressBar();
            this.labelCurrentJobServerId = new System.Windows.Forms.Label();
            this.labelJobs = new System.Windows.Forms.Label();
            this.checkBoxShowConnectPanel = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGlobalTimerOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTimerOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewActions)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewJobs
            // 
            this.dataGridViewJobs.AllowUserToAddRows = false;
            this.dataGridViewJobs.AllowUserToDeleteRows = false;
            this.dataGridViewJobs.AllowUserToResizeColumns = false;
            this.dataGridViewJobs.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridViewJobs.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewJobs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewJobs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewJobs.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewJobs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewJobs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewJobs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewJobs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnDevItemNumber,
            this.ColumnDevId,
            this.ColumnDevServerID,
            this.ColumnDevStatus,
            this.ColumnDevCurrentActiveAction,
            this.ColumnDevActionsCount,
            this.ColumnDevCom,
            this.ColumnConnectionRetries,
            this.ColumnDevComment,
            this.ColumnDevStarttimes,
            this.ColumnDevStarttime,
            this.ColumnDevDuration});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.CornflowerBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewJobs.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewJobs.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.dataGridViewJobs.Location = new System.Drawing.Point(12, 145);
            this.dataGridViewJobs.Name = "dataGridViewJobs";
            this.dataGridViewJobs.ReadOnly = true;
            this.dataGridViewJobs.RowHeadersVisible = false;
            this.dataGridViewJobs.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewJobs.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewJobs.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewJobs.RowTemplate.Height = 18;
            this.dataGridViewJobs.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewJobs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewJobs.Size = new System.Drawing.Size(1164, 312);
            this.dataGridViewJobs.TabIndex = 14;
            this.dataGridViewJobs.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dataGridViewDev_CellToolTipTextNeeded);
            this.dataGridViewJobs.SelectionChanged += new System.EventHandler(this.dataGridViewJobs_SelectionChanged);
            this.dataGridViewJobs.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewDev_SortCompare);
            this.dataGridViewJobs.VisibleChanged += new System.EventHandler(this.dataGridViewJobs_VisibleChanged);
            // 
            // ColumnDevItemNumber
            // 
            this.ColumnDevItemNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnDevItemNumber.FillWeight = 30F;
            this.ColumnDevItemNumber.Frozen = true;
            this.ColumnDevItemNumber.HeaderText = "Nr.";
            this.ColumnDevItemNumber.Name = "ColumnDevItemNumber";
            this.ColumnDevItemNumber.ReadOnly = true;
            this.ColumnDevItemNumber.Width = 40;
            // 
            // ColumnDevId
            // 
            this.ColumnDevId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnDevId.FillWeight = 40F;
            this.ColumnDevId.HeaderText = "Job-ID";
            this.ColumnDevId.Name = "ColumnDevId";
            this.ColumnDevId.ReadOnly = true;
            this.ColumnDevId.Width = 65;
            // 
            // ColumnDevServerID
            // 
            this.ColumnDevServerID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnDevServerID.FillWeight = 40F;
            this.ColumnDevServerID.HeaderText = "Server-ID";
            this.ColumnDevServerID.Name = "ColumnDevServerID";
            this.ColumnDevServerID.ReadOnly = true;
            this.ColumnDevServerID.Width = 120;
            // 
            // ColumnDevStatus
            // 
            this.ColumnDevStatus.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDevStatus.FillWeight = 110F;
            this.ColumnDevStatus.HeaderText = "Status";
            this.ColumnDevStatus.MinimumWidth = 50;
            this.ColumnDevStatus.Name = "ColumnDevStatus";
            this.ColumnDevStatus.ReadOnly = true;
            // 
            // ColumnDevCurrentActiveAction
            // 
            this.ColumnDevCurrentActiveAction.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnDevCurrentActiveAction.FillWeight = 110F;
            this.ColumnDevCurrentActiveAction.HeaderText = "Akt. Aktion + Nr.";
            this.ColumnDevCurrentActiveAction.MinimumWidth = 110;
            this.ColumnDevCurrentActiveAction.Name = "ColumnDevCurrentActiveAction";
            this.ColumnDevCurrentActiveAction.ReadOnly = true;
            this.ColumnDevCurrentActiveAction.Width = 110;
            // 
            // ColumnDevActionsCount
            // 
            this.ColumnDevActionsCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnDevActionsCount.FillWeight = 60F;
            this.ColumnDevActionsCount.HeaderText = "Aktionen fertig";
            this.ColumnDevActionsCount.Name = "ColumnDevActionsCount";
            this.ColumnDevActionsCount.ReadOnly = true;
            // 
            // ColumnDevCom
            // 
            this.ColumnDevCom.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnDevCom.FillWeight = 40F;
            this.ColumnDevCom.HeaderText = "Com";
            this.ColumnDevCom.Name = "ColumnDevCom";
            this.ColumnDevCom.ReadOnly = true;
            this.ColumnDevCom.Width = 50;
            // 
            // ColumnConnectionRetries
            // 
            this.ColumnConnectionRetries.HeaderText = "Verb. Wdh.";
            this.ColumnConnectionRetries.MinimumWidth = 90;
            this.ColumnConnectionRetries.Name = "ColumnConnectionRetries";
            this.ColumnConnectionRetries.ReadOnly = true;
            // 
            // ColumnDevComment
            // 
            this.ColumnDevComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnDevComment.HeaderText = "Kommentar";
            this.ColumnDevComment.Name = "ColumnDevComment";
            this.ColumnDevComment.ReadOnly = true;
            this.ColumnDevComment.Width = 163;
            // 
            // ColumnDevStarttimes
            // 
            this.ColumnDevStarttimes.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnDevStarttimes.HeaderText = "Startzeitpunkte";
            this.ColumnDevStarttimes.Name = "ColumnDevStarttimes";
            this.ColumnDevStarttimes.ReadOnly = true;
            // 
            // ColumnDevStarttime
            // 
            this.ColumnDevStarttime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ColumnDevStarttime.FillWeight = 50F;
            this.ColumnDevStarttime.HeaderText = "Startzeit";
            this.ColumnDevStarttime.Name = "ColumnDevStarttime";
            this.ColumnDevStarttime.ReadOnly = true;
            this.ColumnDevStarttime.Width = 70;
            // 
            // ColumnDevDuration
            // 
            this.ColumnDevDuration.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.ColumnDevDuration.FillWeight = 50F;
            this.ColumnDevDuration.HeaderText = "Dauer";
            this.ColumnDevDuration.Name = "ColumnDevDuration";
            this.ColumnDevDuration.ReadOnly = true;
            this.ColumnDevDuration.Width = 61;
            // 
            // buttonSelectSourceDir
            // 
            this.buttonSelectSourceDir.Location = new System.Drawing.Point(409, 28);
            this.buttonSelectSourceDir.Name = "buttonSelectSourceDir";
            this.buttonSelectSourceDir.Size = new System.Drawing.Size(24, 22);
            this.buttonSelectSourceDir.TabIndex = 15;
            this.buttonSelectSourceDir.Text = "---";
            this.buttonSelectSourceDir.UseVisualStyleBackColor = true;
            this.buttonSelectSourceDir.Click += new System.EventHandler(this.buttonSelectSourceDir_Click);
            // 
            // textBoxSourceDir
            // 
            this.textBoxSourceDir.Location = new System.Drawing.Point(12, 29);
            this.textBoxSourceDir.Name = "textBoxSourceDir";
            this.textBoxSourceDir.Size = new System.Drawing.Size(391, 20);
            this.textBoxSourceDir.TabIndex = 16;
            this.textBoxSourceDir.TextChanged += new System.EventHandler(this.textBoxSourceDir_TextChanged);
            // 
            // textBoxDestDir
            // 
            this.textBoxDestDir.Location = new System.Drawing.Point(12, 79);
            this.textBoxDestDir.Name = "textBoxDestDir";
            this.textBoxDestDir.Size = new System.Drawing.Size(391, 20);
            this.textBoxDestDir.TabIndex = 18;
            this.textBoxDestDir.TextChanged += new System.EventHandler(this.textBoxDestDir_TextChanged);
            // 
            // buttonSelectDestDir
            // 
            this.buttonSelectDestDir.Location = new System.Drawing.Point(409, 78);
            this.buttonSelectDestDir.Name = "buttonSelectDestDir";
            this.buttonSelectDestDir.Size = new System.Drawing.Size(25, 22);
            this.buttonSelectDestDir.TabIndex = 17;
            this.buttonSelectDestDir.Text = "---";
            this.buttonSelectDestDir.UseVisualStyleBackColor = true;
            this.buttonSelectDestDir.Click += new System.EventHandler(this.buttonSelectDestDir_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 13);
            this.label1.TabIndex = 19;
            this.label1.Text = "Ziel-Verzeichnis (Status Report):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Quell-Verzeichnis:";
            // 
            // buttonStart
            // 
            this.buttonStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStart.Location = new System.Drawing.Point(1101, 488);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(75, 21);
            this.buttonStart.TabIndex = 21;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // dateTimePickerStartTime
            // 
            this.dateTimePickerStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerStartTime.CustomFormat = "ddd  dd-MMM-yyyy / HH:mm:ss";
            this.dateTimePickerStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerStartTime.Location = new System.Drawing.Point(769, 28);
            this.dateTimePickerStartTime.Name = "dateTimePickerStartTime";
            this.dateTimePickerStartTime.Size = new System.Drawing.Size(183, 20);
            this.dateTimePickerStartTime.TabIndex = 22;
            this.dateTimePickerStartTime.ValueChanged += new System.EventHandler(this.dateTimePickerStartTime_ValueChanged);
            // 
            // labelGlobalStartTime
            // 
            this.labelGlobalStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGlobalStartTime.AutoSize = true;
            this.labelGlobalStartTime.Location = new System.Drawing.Point(766, 10);
            this.labelGlobalStartTime.Name = "labelGlobalStartTime";
            this.labelGlobalStartTime.Size = new System.Drawing.Size(114, 13);
            this.labelGlobalStartTime.TabIndex = 23;
            this.labelGlobalStartTime.Text = "Startzeitpunkt (Global):";
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(439, 28);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(120, 21);
            this.buttonImport.TabIndex = 24;
            this.buttonImport.Text = "Aufträge importieren";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // timerClock
            // 
            this.timerClock.Enabled = true;
            this.timerClock.Interval = 1000;
            this.timerClock.Tick += new System.EventHandler(this.timerClock_Tick);
            // 
            // textBoxCurrentTimeValue
            // 
            this.textBoxCurrentTimeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCurrentTimeValue.Location = new System.Drawing.Point(993, 28);
            this.textBoxCurrentTimeValue.Name = "textBoxCurrentTimeValue";
            this.textBoxCurrentTimeValue.ReadOnly = true;
            this.textBoxCurrentTimeValue.Size = new System.Drawing.Size(183, 20);
            this.textBoxCurrentTimeValue.TabIndex = 27;
            // 
            // labelCurrentTime
            // 
            this.labelCurrentTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCurrentTime.AutoSize = true;
            this.labelCurrentTime.Location = new System.Drawing.Point(990, 10);
            this.labelCurrentTime.Name = "labelCurrentTime";
            this.labelCurrentTime.Size = new System.Drawing.Size(89, 13);
            this.labelCurrentTime.TabIndex = 26;
            this.labelCurrentTime.Text = "Aktuelle PC- Zeit:";
            // 
            // buttonStartByTime
            // 
            this.buttonStartByTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStartByTime.Enabled = false;
            this.buttonStartByTime.Location = new System.Drawing.Point(1013, 488);
            this.buttonStartByTime.Name = "buttonStartByTime";
            this.buttonStartByTime.Size = new System.Drawing.Size(75, 21);
            this.buttonStartByTime.TabIndex = 28;
            this.buttonStartByTime.Text = "Timer Start";
            this.buttonStartByTime.UseVisualStyleBackColor = true;
            this.buttonStartByTime.EnabledChanged += new System.EventHandler(this.buttonStartByTime_EnabledChanged);
            this.buttonStartByTime.Click += new System.EventHandler(this.buttonStartByTime_Click);
            // 
            // pictureBoxGlobalTimerOn
            // 
            this.pictureBoxGlobalTimerOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxGlobalTimerOn.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxGlobalTimerOn.Image")));
            this.pictureBoxGlobalTimerOn.Location = new System.Drawing.Point(742, 27);
            this.pictureBoxGlobalTimerOn.Name = "pictureBoxGlobalTimerOn";
            this.pictureBoxGlobalTimerOn.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxGlobalTimerOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxGlobalTimerOn.TabIndex = 29;
            this.pictureBoxGlobalTimerOn.TabStop = false;
            this.pictureBoxGlobalTimerOn.Visible = false;
            // 
            // buttonStartByTimeStop
            // 
            this.buttonStartByTimeStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStartByTimeStop.Enabled = false;
            this.buttonStartByTimeStop.Location = new System.Drawing.Point(1013, 515);
            this.buttonStartByTimeStop.Name = "buttonStartByTimeStop";
            this.buttonStartByTimeStop.Size = new System.Drawing.Size(75, 21);
            this.buttonStartByTimeStop.TabIndex = 30;
            this.buttonStartByTimeStop.Text = "Timer Stop";
            this.buttonStartByTimeStop.UseVisualStyleBackColor = true;
            this.buttonStartByTimeStop.Click += new System.EventHandler(this.buttonStartByTimeStop_Click);
            // 
            // checkBoxAutoScroll
            // 
            this.checkBoxAutoScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxAutoScroll.AutoSize = true;
            this.checkBoxAutoScroll.Checked = true;
            this.checkBoxAutoScroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoScroll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxAutoScroll.Location = new System.Drawing.Point(1099, 463);
            this.checkBoxAutoScroll.Name = "checkBoxAutoScroll";
            this.checkBoxAutoScroll.Size = new System.Drawing.Size(77, 17);
            this.checkBoxAutoScroll.TabIndex = 31;
            this.checkBoxAutoScroll.Text = "Auto Scroll";
            this.checkBoxAutoScroll.UseVisualStyleBackColor = true;
            // 
            // textBoxNextJobStarttime
            // 
            this.textBoxNextJobStarttime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNextJobStarttime.Location = new System.Drawing.Point(993, 77);
            this.textBoxNextJobStarttime.Name = "textBoxNextJobStarttime";
            this.textBoxNextJobStarttime.ReadOnly = true;
            this.textBoxNextJobStarttime.Size = new System.Drawing.Size(183, 20);
            this.textBoxNextJobStarttime.TabIndex = 33;
            // 
            // labelJobStarttime
            // 
            this.labelJobStarttime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelJobStarttime.AutoSize = true;
            this.labelJobStarttime.Location = new System.Drawing.Point(990, 59);
            this.labelJobStarttime.Name = "labelJobStarttime";
            this.labelJobStarttime.Size = new System.Drawing.Size(150, 13);
            this.labelJobStarttime.TabIndex = 32;
            this.labelJobStarttime.Text = "Nächster Startzeitpunkt f. Job:";
            // 
            // pictureBoxTimerOn
            // 
            this.pictureBoxTimerOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxTimerOn.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTimerOn.Image")));
            this.pictureBoxTimerOn.Location = new System.Drawing.Point(965, 75);
            this.pictureBoxTimerOn.Name = "pictureBoxTimerOn";
            this.pictureBoxTimerOn.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxTimerOn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTimerOn.TabIndex = 34;
            this.pictureBoxTimerOn.TabStop = false;
            this.pictureBoxTimerOn.Visible = false;
            // 
            // textBoxNextJob
            // 
            this.textBoxNextJob.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxNextJob.Location = new System.Drawing.Point(993, 117);
            this.textBoxNextJob.Name = "textBoxNextJob";
            this.textBoxNextJob.ReadOnly = true;
            this.textBoxNextJob.Size = new System.Drawing.Size(183, 20);
            this.textBoxNextJob.TabIndex = 35;
            // 
            // labelNextJob
            // 
            this.labelNextJob.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNextJob.AutoSize = true;
            this.labelNextJob.Location = new System.Drawing.Point(990, 101);
            this.labelNextJob.Name = "labelNextJob";
            this.labelNextJob.Size = new System.Drawing.Size(140, 13);
            this.labelNextJob.TabIndex = 36;
            this.labelNextJob.Text = "Nächste Job-ID / Server-ID:";
            // 
            // checkBoxAutoFocus
            // 
            this.checkBoxAutoFocus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxAutoFocus.AutoSize = true;
            this.checkBoxAutoFocus.Checked = true;
            this.checkBoxAutoFocus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoFocus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxAutoFocus.Location = new System.Drawing.Point(1013, 463);
            this.checkBoxAutoFocus.Name = "checkBoxAutoFocus";
            this.checkBoxAutoFocus.Size = new System.Drawing.Size(80, 17);
            this.checkBoxAutoFocus.TabIndex = 37;
            this.checkBoxAutoFocus.Text = "Auto Focus";
            this.checkBoxAutoFocus.UseVisualStyleBackColor = true;
            // 
            // labelRemainTime
            // 
            this.labelRemainTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelRemainTime.AutoSize = true;
            this.labelRemainTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.labelRemainTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelRemainTime.Location = new System.Drawing.Point(623, 467);
            this.labelRemainTime.Name = "labelRemainTime";
            this.labelRemainTime.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelRemainTime.Size = new System.Drawing.Size(72, 13);
            this.labelRemainTime.TabIndex = 40;
            this.labelRemainTime.Text = "_RemainTime";
            this.labelRemainTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelProgressTimeout
            // 
            this.labelProgressTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelProgressTimeout.AutoSize = true;
            this.labelProgressTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.labelProgressTimeout.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelProgressTimeout.Location = new System.Drawing.Point(525, 467);
            this.labelProgressTimeout.Name = "labelProgressTimeout";
            this.labelProgressTimeout.Size = new System.Drawing.Size(98, 13);
            this.labelProgressTimeout.TabIndex = 39;
            this.labelProgressTimeout.Text = "Watchdog-Timeout";
            // 
            // progressBarTimeout
            // 
            this.progressBarTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarTimeout.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.progressBarTimeout.Location = new System.Drawing.Point(528, 488);
            this.progressBarTimeout.Name = "progressBarTimeout";
            this.progressBarTimeout.Size = new System.Drawing.Size(459, 19);
            this.progressBarTimeout.Step = 100;
            this.progressBarTimeout.TabIndex = 38;
            // 
            // labelActions
            // 
            this.labelActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelActions.AutoSize = true;
            this.labelActions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.labelActions.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelActions.Location = new System.Drawing.Point(13, 467);
            this.labelActions.Name = "labelActions";
            this.labelActions.Size = new System.Drawing.Size(113, 13);
            this.labelActions.TabIndex = 40;
            this.labelActions.Text = "Ausgewählte Aktionen";
            // 
            // dataGridViewActions
            // 
            this.dataGridViewActions.AllowUserToAddRows = false;
            this.dataGridViewActions.AllowUserToDeleteRows = false;
            this.dataGridViewActions.AllowUserToResizeColumns = false;
            this.dataGridViewActions.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridViewActions.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewActions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewActions.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewActions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewActions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewActions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewActions.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.CornflowerBlue;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewActions.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewActions.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.dataGridViewActions.Location = new System.Drawing.Point(12, 488);
            this.dataGridViewActions.Name = "dataGridViewActions";
            this.dataGridViewActions.ReadOnly = true;
            this.dataGridViewActions.RowHeadersVisible = false;
            this.dataGridViewActions.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewActions.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewActions.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewActions.RowTemplate.Height = 18;
            this.dataGridViewActions.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewActions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewActions.Size = new System.Drawing.Size(491, 122);
            this.dataGridViewActions.TabIndex = 41;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.FillWeight = 30F;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "Nr.";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 40;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn2.FillWeight = 40F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Aktion-ID";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 120;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.FillWeight = 110F;
            this.dataGridViewTextBoxColumn4.HeaderText = "Status";
            this.dataGridViewTextBoxColumn4.MinimumWidth = 50;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn5.FillWeight = 110F;
            this.dataGridViewTextBoxColumn5.HeaderText = "Wdh. im Fehlerfall";
            this.dataGridViewTextBoxColumn5.MinimumWidth = 110;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 120;
            // 
            // progressBarWorking
            // 
            this.progressBarWorking.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarWorking.Location = new System.Drawing.Point(12, 618);
            this.progressBarWorking.Name = "progressBarWorking";
            this.progressBarWorking.Size = new System.Drawing.Size(1164, 10);
            this.progressBarWorking.Step = 100;
            this.progressBarWorking.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBarWorking.TabIndex = 42;
            // 
            // labelCurrentJobServerId
            // 
            this.labelCurrentJobServerId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCurrentJobServerId.AutoSize = true;
            this.labelCurrentJobServerId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.labelCurrentJobServerId.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrentJobServerId.Location = new System.Drawing.Point(125, 467);
            this.labelCurrentJobServerId.Name = "labelCurrentJobServerId";
            this.labelCurrentJobServerId.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelCurrentJobServerId.Size = new System.Drawing.Size(53, 13);
            this.labelCurrentJobServerId.TabIndex = 43;
            this.labelCurrentJobServerId.Text = "_ServerId";
            this.labelCurrentJobServerId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelJobs
            // 
            this.labelJobs.AutoSize = true;
            this.labelJobs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.labelJobs.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelJobs.Location = new System.Drawing.Point(13, 124);
            this.labelJobs.Name = "labelJobs";
            this.labelJobs.Size = new System.Drawing.Size(99, 13);
            this.labelJobs.TabIndex = 44;
            this.labelJobs.Text = "Importierte Auträge:";
            // 
            // checkBoxShowConnectPanel
            // 
            this.checkBoxShowConnectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowConnectPanel.AutoSize = true;
            this.checkBoxShowConnectPanel.Checked = true;
            this.checkBoxShowConnectPanel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowConnectPanel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxShowConnectPanel.Location = new System.Drawing.Point(17, 36);
            this.checkBoxShowConnectPanel.Name = "checkBoxShowConnectPanel";
            this.checkBoxShowConnectPanel.Size = new System.Drawing.Size(201, 17);
            this.checkBoxShowConnectPanel.TabIndex = 45;
            this.checkBoxShowConnectPanel.Text = "Dialogfenster \"Verbindung\" anzeigen";
            this.checkBoxShowConnectPanel.UseVisualStyleBackColor = true;
            this.checkBoxShowConnectPanel.CheckedChanged += new System.EventHandler(this.checkBoxShowConnectPanel_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.checkBoxShowConnectPanel);
            this.groupBox1.Location = new System.Drawing.Point(528, 533);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(459, 77);
            this.groupBox1.TabIndex = 46;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sonstiges";
            // 
            // ARCWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(1189, 631);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.labelJobs);
            this.Controls.Add(this.labelCurrentJobServerId);
            this.Controls.Add(this.progressBarWorking);
            this.Controls.Add(this.dataGridViewActions);
            this.Controls.Add(this.labelActions);
            this.Controls.Add(this.labelRemainTime);
            this.Controls.Add(this.labelProgressTimeout);
            this.Controls.Add(this.progressBarTimeout);
            this.Controls.Add(this.checkBoxAutoFocus);
            this.Controls.Add(this.labelNextJob);
            this.Controls.Add(this.textBoxNextJob);
            this.Controls.Add(this.pictureBoxTimerOn);
            this.Controls.Add(this.textBoxNextJobStarttime);
            this.Controls.Add(this.labelJobStarttime);
            this.Controls.Add(this.checkBoxAutoScroll);
            this.Controls.Add(this.buttonStartByTimeStop);
            this.Controls.Add(this.pictureBoxGlobalTimerOn);
            this.Controls.Add(this.buttonStartByTime);
            this.Controls.Add(this.textBoxCurrentTimeValue);
            this.Controls.Add(this.labelCurrentTime);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.labelGlobalStartTime);
            this.Controls.Add(this.dateTimePickerStartTime);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxDestDir);
            this.Controls.Add(this.buttonSelectDestDir);
            this.Controls.Add(this.textBoxSourceDir);
            this.Controls.Add(this.buttonSelectSourceDir);
            this.Controls.Add(this.dataGridViewJobs);
            this.MinimumSize = new System.Drawing.Size(1020, 495);
            this.Name = "ARCWindow";
            this.Text = "Scripting";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewJobs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGlobalTimerOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTimerOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewActions)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.DataGridView dataGridViewJobs;
        private System.Windows.Forms.Button buttonSelectSourceDir;
        private System.Windows.Forms.TextBox textBoxSourceDir;
        private System.Windows.Forms.TextBox textBoxDestDir;
        private System.Windows.Forms.Button buttonSelectDestDir;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartTime;
        private System.Windows.Forms.Label labelGlobalStartTime;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Timer timerClock;
        private System.Windows.Forms.TextBox textBoxCurrentTimeValue;
        private System.Windows.Forms.Label labelCurrentTime;
        private System.Windows.Forms.Button buttonStartByTime;
        private System.Windows.Forms.PictureBox pictureBoxGlobalTimerOn;
        private System.Windows.Forms.Button buttonStartByTimeStop;
        private System.Windows.Forms.CheckBox checkBoxAutoScroll;
        private System.Windows.Forms.TextBox textBoxNextJobStarttime;
        private System.Windows.Forms.Label labelJobStarttime;
        private System.Windows.Forms.PictureBox pictureBoxTimerOn;
        private System.Windows.Forms.TextBox textBoxNextJob;
        private System.Windows.Forms.Label labelNextJob;
        private System.Windows.Forms.CheckBox checkBoxAutoFocus;
        private System.Windows.Forms.Label labelRemainTime;
        private System.Windows.Forms.Label labelProgressTimeout;
        private System.Windows.Forms.ProgressBar progressBarTimeout;
        private System.Windows.Forms.Label labelActions;
        private System.Windows.Forms.DataGridView dataGridViewActions;
        private System.Windows.Forms.ProgressBar progressBarWorking;
        private System.Windows.Forms.Label labelCurrentJobServerId;
        private System.Windows.Forms.Label labelJobs;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevItemNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevServerID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevCurrentActiveAction;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevActionsCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevCom;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnConnectionRetries;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevComment;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevStarttimes;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevStarttime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevDuration;
        private System.Windows.Forms.CheckBox checkBoxShowConnectPanel;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
