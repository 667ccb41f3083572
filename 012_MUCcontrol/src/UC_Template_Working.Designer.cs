namespace MUCcontrol
{
    partial class UC_Template_Working
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_Template_Working));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonPause = new System.Windows.Forms.Button();
            this.shapeContainer1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.lineShape1 = new Microsoft.VisualBasic.PowerPacks.LineShape();
            this.rectangleShapeA = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.rectangleShapePJ = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.rectangleShapeDS = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.rectangleShapeR = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.rectangleShapeSP = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.dataGridViewAll = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBoxCurrentServerId = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonContinue = new System.Windows.Forms.Button();
            this.panelActivation = new System.Windows.Forms.Panel();
            this.shapeContainer2 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.panelRights = new System.Windows.Forms.Panel();
            this.shapeContainer3 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.panelMirror = new System.Windows.Forms.Panel();
            this.shapeContainer4 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.panelPush = new System.Windows.Forms.Panel();
            this.shapeContainer5 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.panelSwitchingPrg = new System.Windows.Forms.Panel();
            this.shapeContainer6 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.buttonTest = new System.Windows.Forms.Button();
            this.textBoxCurrentMeterType = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAll)).BeginInit();
            this.panelActivation.SuspendLayout();
            this.panelRights.SuspendLayout();
            this.panelMirror.SuspendLayout();
            this.panelPush.SuspendLayout();
            this.panelSwitchingPrg.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
            // 
            // buttonPause
            // 
            resources.ApplyResources(this.buttonPause, "buttonPause");
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.UseVisualStyleBackColor = true;
            this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
            // 
            // shapeContainer1
            // 
            resources.ApplyResources(this.shapeContainer1, "shapeContainer1");
            this.shapeContainer1.Name = "shapeContainer1";
            this.shapeContainer1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.lineShape1});
            this.shapeContainer1.TabStop = false;
            // 
            // lineShape1
            // 
            resources.ApplyResources(this.lineShape1, "lineShape1");
            this.lineShape1.Name = "lineShape1";
            // 
            // rectangleShapeA
            // 
            resources.ApplyResources(this.rectangleShapeA, "rectangleShapeA");
            this.rectangleShapeA.Name = "rectangleShapeA";
            // 
            // rectangleShapePJ
            // 
            resources.ApplyResources(this.rectangleShapePJ, "rectangleShapePJ");
            this.rectangleShapePJ.Name = "rectangleShapePJ";
            // 
            // rectangleShapeDS
            // 
            resources.ApplyResources(this.rectangleShapeDS, "rectangleShapeDS");
            this.rectangleShapeDS.Name = "rectangleShape4";
            // 
            // rectangleShapeR
            // 
            resources.ApplyResources(this.rectangleShapeR, "rectangleShapeR");
            this.rectangleShapeR.Name = "rectangleShapeR";
            // 
            // rectangleShapeSP
            // 
            resources.ApplyResources(this.rectangleShapeSP, "rectangleShapeSP");
            this.rectangleShapeSP.Name = "rectangleShapeSP";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // dataGridViewAll
            // 
            resources.ApplyResources(this.dataGridViewAll, "dataGridViewAll");
            this.dataGridViewAll.AllowUserToAddRows = false;
            this.dataGridViewAll.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewAll.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewAll.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewAll.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lavender;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewAll.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewAll.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAll.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewAll.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewAll.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridViewAll.Name = "dataGridViewAll";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewAll.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewAll.RowHeadersVisible = false;
            this.dataGridViewAll.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewAll.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewAll.VisibleChanged += new System.EventHandler(this.dataGridViewAll_VisibleChanged);
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // textBoxCurrentServerId
            // 
            resources.ApplyResources(this.textBoxCurrentServerId, "textBoxCurrentServerId");
            this.textBoxCurrentServerId.Name = "textBoxCurrentServerId";
            this.textBoxCurrentServerId.ReadOnly = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // buttonContinue
            // 
            resources.ApplyResources(this.buttonContinue, "buttonContinue");
            this.buttonContinue.Name = "buttonContinue";
            this.buttonContinue.UseVisualStyleBackColor = true;
            this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
            // 
            // panelActivation
            // 
            resources.ApplyResources(this.panelActivation, "panelActivation");
            this.panelActivation.Controls.Add(this.label2);
            this.panelActivation.Controls.Add(this.shapeContainer2);
            this.panelActivation.Name = "panelActivation";
            // 
            // shapeContainer2
            // 
            resources.ApplyResources(this.shapeContainer2, "shapeContainer2");
            this.shapeContainer2.Name = "shapeContainer2";
            this.shapeContainer2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.rectangleShapeA});
            this.shapeContainer2.TabStop = false;
            // 
            // panelRights
            // 
            resources.ApplyResources(this.panelRights, "panelRights");
            this.panelRights.Controls.Add(this.label3);
            this.panelRights.Controls.Add(this.shapeContainer3);
            this.panelRights.Name = "panelRights";
            // 
            // shapeContainer3
            // 
            resources.ApplyResources(this.shapeContainer3, "shapeContainer3");
            this.shapeContainer3.Name = "shapeContainer3";
            this.shapeContainer3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.rectangleShapeR});
            this.shapeContainer3.TabStop = false;
            // 
            // panelMirror
            // 
            resources.ApplyResources(this.panelMirror, "panelMirror");
            this.panelMirror.Controls.Add(this.label4);
            this.panelMirror.Controls.Add(this.shapeContainer4);
            this.panelMirror.Name = "panelMirror";
            // 
            // shapeContainer4
            // 
            resources.ApplyResources(this.shapeContainer4, "shapeContainer4");
            this.shapeContainer4.Name = "shapeContainer4";
            this.shapeContainer4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.rectangleShapeDS});
            this.shapeContainer4.TabStop = false;
            // 
            // panelPush
            // 
            resources.ApplyResources(this.panelPush, "panelPush");
            this.panelPush.Controls.Add(this.label5);
            this.panelPush.Controls.Add(this.shapeContainer5);
            this.panelPush.Name = "panelPush";
            // 
            // shapeContainer5
            // 
            resources.ApplyResources(this.shapeContainer5, "shapeContainer5");
            this.shapeContainer5.Name = "shapeContainer5";
            this.shapeContainer5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.rectangleShapePJ});
            this.shapeContainer5.TabStop = false;
            // 
            // panelSwitchingPrg
            // 
            resources.ApplyResources(this.panelSwitchingPrg, "panelSwitchingPrg");
            this.panelSwitchingPrg.Controls.Add(this.label6);
            this.panelSwitchingPrg.Controls.Add(this.shapeContainer6);
            this.panelSwitchingPrg.Name = "panelSwitchingPrg";
            // 
            // shapeContainer6
            // 
            resources.ApplyResources(this.shapeContainer6, "shapeContainer6");
            this.shapeContainer6.Name = "shapeContainer6";
            this.shapeContainer6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.rectangleShapeSP});
            this.shapeContainer6.TabStop = false;
            // 
            // buttonTest
            // 
            resources.ApplyResources(this.buttonTest, "buttonTest");
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.UseVisualStyleBackColor = true;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // textBoxCurrentMeterType
            // 
            resources.ApplyResources(this.textBoxCurrentMeterType, "textBoxCurrentMeterType");
            this.textBoxCurrentMeterType.Name = "textBoxCurrentMeterType";
            this.textBoxCurrentMeterType.ReadOnly = true;
            // 
            // UC_Template_Working
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.textBoxCurrentMeterType);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.panelSwitchingPrg);
            this.Controls.Add(this.panelPush);
            this.Controls.Add(this.panelMirror);
            this.Controls.Add(this.panelRights);
            this.Controls.Add(this.panelActivation);
            this.Controls.Add(this.buttonContinue);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBoxCurrentServerId);
            this.Controls.Add(this.dataGridViewAll);
            this.Controls.Add(this.buttonPause);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.shapeContainer1);
            this.Name = "UC_Template_Working";
            this.VisibleChanged += new System.EventHandler(this.UC_Template_Working_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAll)).EndInit();
            this.panelActivation.ResumeLayout(false);
            this.panelActivation.PerformLayout();
            this.panelRights.ResumeLayout(false);
            this.panelRights.PerformLayout();
            this.panelMirror.ResumeLayout(false);
            this.panelMirror.PerformLayout();
            this.panelPush.ResumeLayout(false);
            this.panelPush.PerformLayout();
            this.panelSwitchingPrg.ResumeLayout(false);
            this.panelSwitchingPrg.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonPause;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer1;
        private Microsoft.VisualBasic.PowerPacks.LineShape lineShape1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShapeDS;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShapeR;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShapeSP;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShapePJ;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShapeA;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataGridView dataGridViewAll;
        private System.Windows.Forms.TextBox textBoxCurrentServerId;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button buttonContinue;
        private System.Windows.Forms.Panel panelActivation;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer2;
        private System.Windows.Forms.Panel panelRights;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer3;
        private System.Windows.Forms.Panel panelMirror;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer4;
        private System.Windows.Forms.Panel panelPush;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer5;
        private System.Windows.Forms.Panel panelSwitchingPrg;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer6;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.TextBox textBoxCurrentMeterType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
    }
}
