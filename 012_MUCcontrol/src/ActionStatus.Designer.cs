namespace MUCcontrol
{
    partial class ActionStatus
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionStatus));
            this.labelTitle = new System.Windows.Forms.Label();
            this.rectangleShapeA = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.shapeContainer1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.pictureBoxSuccess = new System.Windows.Forms.PictureBox();
            this.pictureBoxProcessing = new System.Windows.Forms.PictureBox();
            this.pictureBoxFailed = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProcessing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFailed)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelTitle.Location = new System.Drawing.Point(42, 5);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(27, 13);
            this.labelTitle.TabIndex = 10;
            this.labelTitle.Text = "Title";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelTitle.TextChanged += new System.EventHandler(this.labelTitle_TextChanged);
            // 
            // rectangleShapeA
            // 
            this.rectangleShapeA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rectangleShapeA.FillColor = System.Drawing.Color.LightGray;
            this.rectangleShapeA.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.rectangleShapeA.Location = new System.Drawing.Point(0, 23);
            this.rectangleShapeA.Name = "rectangleShapeA";
            this.rectangleShapeA.Size = new System.Drawing.Size(102, 34);
            // 
            // shapeContainer1
            // 
            this.shapeContainer1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer1.Name = "shapeContainer1";
            this.shapeContainer1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.rectangleShapeA});
            this.shapeContainer1.Size = new System.Drawing.Size(103, 70);
            this.shapeContainer1.TabIndex = 11;
            this.shapeContainer1.TabStop = false;
            // 
            // pictureBoxSuccess
            // 
            this.pictureBoxSuccess.BackColor = System.Drawing.Color.LightGray;
            this.pictureBoxSuccess.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSuccess.Image")));
            this.pictureBoxSuccess.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBoxSuccess.Location = new System.Drawing.Point(31, 25);
            this.pictureBoxSuccess.Name = "pictureBoxSuccess";
            this.pictureBoxSuccess.Size = new System.Drawing.Size(44, 31);
            this.pictureBoxSuccess.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSuccess.TabIndex = 37;
            this.pictureBoxSuccess.TabStop = false;
            // 
            // pictureBoxProcessing
            // 
            this.pictureBoxProcessing.BackColor = System.Drawing.Color.LightGray;
            this.pictureBoxProcessing.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxProcessing.Image")));
            this.pictureBoxProcessing.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBoxProcessing.Location = new System.Drawing.Point(36, 24);
            this.pictureBoxProcessing.Name = "pictureBoxProcessing";
            this.pictureBoxProcessing.Size = new System.Drawing.Size(33, 33);
            this.pictureBoxProcessing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxProcessing.TabIndex = 38;
            this.pictureBoxProcessing.TabStop = false;
            // 
            // pictureBoxFailed
            // 
            this.pictureBoxFailed.BackColor = System.Drawing.Color.LightGray;
            this.pictureBoxFailed.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxFailed.Image")));
            this.pictureBoxFailed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBoxFailed.Location = new System.Drawing.Point(34, 26);
            this.pictureBoxFailed.Name = "pictureBoxFailed";
            this.pictureBoxFailed.Size = new System.Drawing.Size(38, 29);
            this.pictureBoxFailed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxFailed.TabIndex = 39;
            this.pictureBoxFailed.TabStop = false;
            // 
            // ActionStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pictureBoxFailed);
            this.Controls.Add(this.pictureBoxProcessing);
            this.Controls.Add(this.pictureBoxSuccess);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.shapeContainer1);
            this.Name = "ActionStatus";
            this.Size = new System.Drawing.Size(103, 70);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxProcessing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFailed)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelTitle;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape rectangleShapeA;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer1;
        private System.Windows.Forms.PictureBox pictureBoxSuccess;
        private System.Windows.Forms.PictureBox pictureBoxProcessing;
        private System.Windows.Forms.PictureBox pictureBoxFailed;
    }
}
