using System.Collections.Generic;

namespace MUCcontrol
{
    partial class DebugWindow
    {
        System.Threading.Thread threadRes = null;
        System.Threading.Thread threadReq = null;
        protected bool _StopThreadRes;
        protected bool _StopThreadReq;

        private System.Threading.AutoResetEvent autoEventRes = null;
        private System.Threading.AutoResetEvent autoEventReq = null;

        List<RTBStatus> lastResRTBStatus = null;
        List<RTBStatus> lastReqRTBStatus = null;



        private bool cursorAtCaret = false;
        private int scrollToXY = 0;


        private System.ComponentModel.IContainer components = null;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.comboBoxReq_Counter = new System.Windows.Forms.ComboBox();
            this.checkBoxReqHideSmlMsgRawData = new System.Windows.Forms.CheckBox();
            this.labelReq_Counter = new System.Windows.Forms.Label();
            this.checkBoxReqContinue = new System.Windows.Forms.CheckBox();
            this.checkBoxReqXMLHighLight = new System.Windows.Forms.CheckBox();
            this.checkBoxReqAutoscroll = new System.Windows.Forms.CheckBox();
            this.buttonReqClear = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxRes_Counter = new System.Windows.Forms.ComboBox();
            this.checkBoxResHideSmlMsgRawData = new System.Windows.Forms.CheckBox();
            this.labelRes_Counter = new System.Windows.Forms.Label();
            this.checkBoxResContinue = new System.Windows.Forms.CheckBox();
            this.checkBoxResXMLHighLight = new System.Windows.Forms.CheckBox();
            this.checkBoxRespAutoscroll = new System.Windows.Forms.CheckBox();
            this.buttonRespClear = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.richTextBoxReq = new SearchableControls.SearchableRichTextBox();
            this.richTextBoxResp = new SearchableControls.SearchableRichTextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Location = new System.Drawing.Point(12, 8);
            this.splitContainer1.MinimumSize = new System.Drawing.Size(200, 200);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.AutoScrollMinSize = new System.Drawing.Size(300, 200);
            this.splitContainer1.Panel1.Controls.Add(this.comboBoxReq_Counter);
            this.splitContainer1.Panel1.Controls.Add(this.checkBoxReqHideSmlMsgRawData);
            this.splitContainer1.Panel1.Controls.Add(this.richTextBoxReq);
            this.splitContainer1.Panel1.Controls.Add(this.labelReq_Counter);
            this.splitContainer1.Panel1.Controls.Add(this.checkBoxReqContinue);
            this.splitContainer1.Panel1.Controls.Add(this.checkBoxReqXMLHighLight);
            this.splitContainer1.Panel1.Controls.Add(this.checkBoxReqAutoscroll);
            this.splitContainer1.Panel1.Controls.Add(this.buttonReqClear);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            this.splitContainer1.Panel1.SizeChanged += new System.EventHandler(this.splitContainer1_Panel1_SizeChanged);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.AutoScrollMinSize = new System.Drawing.Size(300, 200);
            this.splitContainer1.Panel2.Controls.Add(this.comboBoxRes_Counter);
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxResHideSmlMsgRawData);
            this.splitContainer1.Panel2.Controls.Add(this.labelRes_Counter);
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxResContinue);
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxResXMLHighLight);
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxRespAutoscroll);
            this.splitContainer1.Panel2.Controls.Add(this.buttonRespClear);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.richTextBoxResp);
            this.splitContainer1.Panel2.SizeChanged += new System.EventHandler(this.splitContainer1_Panel2_SizeChanged);
            this.splitContainer1.Size = new System.Drawing.Size(993, 661);
            this.splitContainer1.SplitterDistance = 496;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 2;
            // 
            // comboBoxReq_Counter
            // 
            this.comboBoxReq_Counter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxReq_Counter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReq_Counter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxReq_Counter.FormattingEnabled = true;
            this.comboBoxReq_Counter.Items.AddRange(new object[] {
            "100000",
            "200000",
            "300000",
            "500000",
            "1000000",
            "1500000",
            "2000000",
            "3000000",
            "4000000",
            "5000000",
            "10000000"});
            this.comboBoxReq_Counter.Location = new System.Drawing.Point(250, 1);
            this.comboBoxReq_Counter.MaximumSize = new System.Drawing.Size(84, 0);
            this.comboBoxReq_Counter.MinimumSize = new System.Drawing.Size(84, 0);
            this.comboBoxReq_Counter.Name = "comboBoxReq_Counter";
            this.comboBoxReq_Counter.Size = new System.Drawing.Size(84, 21);
            this.comboBoxReq_Counter.TabIndex = 11;
            this.comboBoxReq_Counter.SelectedIndexChanged += new System.EventHandler(this.comboBoxReq_Counter_SelectedIndexChanged);
            // 
            // checkBoxReqHideSmlMsgRawData
            // 
            this.checkBoxReqHideSmlMsgRawData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxReqHideSmlMsgRawData.AutoSize = true;
            this.checkBoxReqHideSmlMsgRawData.Checked = true;
            this.checkBoxReqHideSmlMsgRawData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxReqHideSmlMsgRawData.Location = new System.Drawing.Point(148, 635);
            this.checkBoxReqHideSmlMsgRawData.Name = "checkBoxReqHideSmlMsgRawData";
            this.checkBoxReqHideSmlMsgRawData.Size = new System.Drawing.Size(111, 17);
            this.checkBoxReqHideSmlMsgRawData.TabIndex = 10;
            this.checkBoxReqHideSmlMsgRawData.Text = "!SmlMsgRawData";
            this.checkBoxReqHideSmlMsgRawData.UseVisualStyleBackColor = true;
            // 
            // labelReq_Counter
            // 
            this.labelReq_Counter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelReq_Counter.AutoSize = true;
            this.labelReq_Counter.Location = new System.Drawing.Point(226, 5);
            this.labelReq_Counter.Name = "labelReq_Counter";
            this.labelReq_Counter.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelReq_Counter.Size = new System.Drawing.Size(21, 13);
            this.labelReq_Counter.TabIndex = 9;
            this.labelReq_Counter.Text = "0 /";
            this.labelReq_Counter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelReq_Counter.SizeChanged += new System.EventHandler(this.labelReq_Counter_SizeChanged);
            // 
            // checkBoxReqContinue
            // 
            this.checkBoxReqContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxReqContinue.AutoSize = true;
            this.checkBoxReqContinue.Checked = true;
            this.checkBoxReqContinue.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxReqContinue.Location = new System.Drawing.Point(265, 635);
            this.checkBoxReqContinue.Name = "checkBoxReqContinue";
            this.checkBoxReqContinue.Size = new System.Drawing.Size(68, 17);
            this.checkBoxReqContinue.TabIndex = 8;
            this.checkBoxReqContinue.Text = "Continue";
            this.checkBoxReqContinue.UseVisualStyleBackColor = true;
            // 
            // checkBoxReqXMLHighLight
            // 
            this.checkBoxReqXMLHighLight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxReqXMLHighLight.AutoSize = true;
            this.checkBoxReqXMLHighLight.Location = new System.Drawing.Point(339, 635);
            this.checkBoxReqXMLHighLight.Name = "checkBoxReqXMLHighLight";
            this.checkBoxReqXMLHighLight.Size = new System.Drawing.Size(71, 17);
            this.checkBoxReqXMLHighLight.TabIndex = 5;
            this.checkBoxReqXMLHighLight.Text = "HighLight";
            this.checkBoxReqXMLHighLight.UseVisualStyleBackColor = true;
            this.checkBoxReqXMLHighLight.CheckedChanged += new System.EventHandler(this.checkBoxReqXMLHighLight_CheckedChanged);
            // 
            // checkBoxReqAutoscroll
            // 
            this.checkBoxReqAutoscroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxReqAutoscroll.AutoSize = true;
            this.checkBoxReqAutoscroll.Checked = true;
            this.checkBoxReqAutoscroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxReqAutoscroll.Location = new System.Drawing.Point(416, 635);
            this.checkBoxReqAutoscroll.Name = "checkBoxReqAutoscroll";
            this.checkBoxReqAutoscroll.Size = new System.Drawing.Size(72, 17);
            this.checkBoxReqAutoscroll.TabIndex = 4;
            this.checkBoxReqAutoscroll.Text = "Autoscroll";
            this.checkBoxReqAutoscroll.UseVisualStyleBackColor = true;
            // 
            // buttonReqClear
            // 
            this.buttonReqClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonReqClear.Location = new System.Drawing.Point(6, 633);
            this.buttonReqClear.Name = "buttonReqClear";
            this.buttonReqClear.Size = new System.Drawing.Size(63, 20);
            this.buttonReqClear.TabIndex = 3;
            this.buttonReqClear.Text = "Clear";
            this.buttonReqClear.UseVisualStyleBackColor = true;
            this.buttonReqClear.Click += new System.EventHandler(this.buttonReqClear_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Requests";
            // 
            // comboBoxRes_Counter
            // 
            this.comboBoxRes_Counter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxRes_Counter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRes_Counter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxRes_Counter.FormattingEnabled = true;
            this.comboBoxRes_Counter.Items.AddRange(new object[] {
            "100000",
            "200000",
            "300000",
            "500000",
            "1000000",
            "1500000",
            "2000000",
            "3000000",
            "4000000",
            "5000000",
            "10000000"});
            this.comboBoxRes_Counter.Location = new System.Drawing.Point(250, 1);
            this.comboBoxRes_Counter.MaximumSize = new System.Drawing.Size(84, 0);
            this.comboBoxRes_Counter.MinimumSize = new System.Drawing.Size(84, 0);
            this.comboBoxRes_Counter.Name = "comboBoxRes_Counter";
            this.comboBoxRes_Counter.Size = new System.Drawing.Size(84, 21);
            this.comboBoxRes_Counter.TabIndex = 12;
            this.comboBoxRes_Counter.SelectedIndexChanged += new System.EventHandler(this.comboBoxRes_Counter_SelectedIndexChanged);
            // 
            // checkBoxResHideSmlMsgRawData
            // 
            this.checkBoxResHideSmlMsgRawData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxResHideSmlMsgRawData.AutoSize = true;
            this.checkBoxResHideSmlMsgRawData.Checked = true;
            this.checkBoxResHideSmlMsgRawData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxResHideSmlMsgRawData.Location = new System.Drawing.Point(147, 635);
            this.checkBoxResHideSmlMsgRawData.Name = "checkBoxResHideSmlMsgRawData";
            this.checkBoxResHideSmlMsgRawData.Size = new System.Drawing.Size(111, 17);
            this.checkBoxResHideSmlMsgRawData.TabIndex = 9;
            this.checkBoxResHideSmlMsgRawData.Text = "!SmlMsgRawData";
            this.checkBoxResHideSmlMsgRawData.UseVisualStyleBackColor = true;
            // 
            // labelRes_Counter
            // 
            this.labelRes_Counter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRes_Counter.AutoSize = true;
            this.labelRes_Counter.Location = new System.Drawing.Point(226, 5);
            this.labelRes_Counter.Name = "labelRes_Counter";
            this.labelRes_Counter.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelRes_Counter.Size = new System.Drawing.Size(21, 13);
            this.labelRes_Counter.TabIndex = 8;
            this.labelRes_Counter.Text = "0 /";
            this.labelRes_Counter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelRes_Counter.SizeChanged += new System.EventHandler(this.labelRes_Counter_SizeChanged);
            // 
            // checkBoxResContinue
            // 
            this.checkBoxResContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxResContinue.AutoSize = true;
            this.checkBoxResContinue.Checked = true;
            this.checkBoxResContinue.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxResContinue.Location = new System.Drawing.Point(264, 635);
            this.checkBoxResContinue.Name = "checkBoxResContinue";
            this.checkBoxResContinue.Size = new System.Drawing.Size(68, 17);
            this.checkBoxResContinue.TabIndex = 7;
            this.checkBoxResContinue.Text = "Continue";
            this.checkBoxResContinue.UseVisualStyleBackColor = true;
            // 
            // checkBoxResXMLHighLight
            // 
            this.checkBoxResXMLHighLight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxResXMLHighLight.AutoSize = true;
            this.checkBoxResXMLHighLight.Location = new System.Drawing.Point(338, 635);
            this.checkBoxResXMLHighLight.Name = "checkBoxResXMLHighLight";
            this.checkBoxResXMLHighLight.Size = new System.Drawing.Size(71, 17);
            this.checkBoxResXMLHighLight.TabIndex = 6;
            this.checkBoxResXMLHighLight.Text = "HighLight";
            this.checkBoxResXMLHighLight.UseVisualStyleBackColor = true;
            this.checkBoxResXMLHighLight.CheckedChanged += new System.EventHandler(this.checkBoxResXMLHighLight_CheckedChanged);
            // 
            // checkBoxRespAutoscroll
            // 
            this.checkBoxRespAutoscroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxRespAutoscroll.AutoSize = true;
            this.checkBoxRespAutoscroll.Checked = true;
            this.checkBoxRespAutoscroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRespAutoscroll.Location = new System.Drawing.Point(415, 635);
            this.checkBoxRespAutoscroll.Name = "checkBoxRespAutoscroll";
            this.checkBoxRespAutoscroll.Size = new System.Drawing.Size(72, 17);
            this.checkBoxRespAutoscroll.TabIndex = 5;
            this.checkBoxRespAutoscroll.Text = "Autoscroll";
            this.checkBoxRespAutoscroll.UseVisualStyleBackColor = true;
            // 
            // buttonRespClear
            // 
            this.buttonRespClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRespClear.Location = new System.Drawing.Point(7, 633);
            this.buttonRespClear.Name = "buttonRespClear";
            this.buttonRespClear.Size = new System.Drawing.Size(63, 20);
            this.buttonRespClear.TabIndex = 4;
            this.buttonRespClear.Text = "Clear";
            this.buttonRespClear.UseVisualStyleBackColor = true;
            this.buttonRespClear.Click += new System.EventHandler(this.buttonRespClear_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Responses";
            // 
            // richTextBoxReq
            // 
            this.richTextBoxReq.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxReq.BackColor = System.Drawing.Color.LightYellow;
            this.richTextBoxReq.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxReq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxReq.ForeColor = System.Drawing.Color.DarkBlue;
            this.richTextBoxReq.HideFormByLostParentControl = false;   // recommand false
            this.richTextBoxReq.HideSelection = false;
            this.richTextBoxReq.Location = new System.Drawing.Point(6, 23);
            this.richTextBoxReq.MaxLength = 500000;
            this.richTextBoxReq.Name = "richTextBoxReq";
            this.richTextBoxReq.Size = new System.Drawing.Size(480, 607);
            this.richTextBoxReq.TabIndex = 1;
            this.richTextBoxReq.Text = "";
            // 
            // richTextBoxResp
            // 
            this.richTextBoxResp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxResp.BackColor = System.Drawing.Color.LightYellow;
            this.richTextBoxResp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxResp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxResp.ForeColor = System.Drawing.Color.DarkBlue;
            this.richTextBoxResp.HideFormByLostParentControl = false;   // recommand false
            this.richTextBoxResp.HideSelection = false;
            this.richTextBoxResp.Location = new System.Drawing.Point(7, 23);
            this.richTextBoxResp.MaxLength = 500000;
            this.richTextBoxResp.Name = "richTextBoxResp";
            this.richTextBoxResp.Size = new System.Drawing.Size(480, 606);
            this.richTextBoxResp.TabIndex = 2;
            this.richTextBoxResp.Text = "";
            // 
            // DebugWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(1017, 679);
            this.Controls.Add(this.splitContainer1);
            this.MinimumSize = new System.Drawing.Size(250, 250);
            this.Name = "DebugWindow";
            this.Text = "Sniff it your way";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DebugWindow_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private SearchableControls.SearchableRichTextBox richTextBoxReq;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private SearchableControls.SearchableRichTextBox richTextBoxResp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonReqClear;
        private System.Windows.Forms.Button buttonRespClear;
        private System.Windows.Forms.CheckBox checkBoxReqAutoscroll;
        private System.Windows.Forms.CheckBox checkBoxRespAutoscroll;
        private System.Windows.Forms.CheckBox checkBoxReqXMLHighLight;
        private System.Windows.Forms.CheckBox checkBoxResXMLHighLight;
        private System.Windows.Forms.CheckBox checkBoxResContinue;
        private System.Windows.Forms.CheckBox checkBoxReqContinue;
        private System.Windows.Forms.Label labelRes_Counter;
        private System.Windows.Forms.Label labelReq_Counter;
        private System.Windows.Forms.CheckBox checkBoxResHideSmlMsgRawData;
        private System.Windows.Forms.CheckBox checkBoxReqHideSmlMsgRawData;
        private System.Windows.Forms.ComboBox comboBoxReq_Counter;
        private System.Windows.Forms.ComboBox comboBoxRes_Counter;

    }
}
