using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MUCcontrol
{
    partial class UsCtrlInfo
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
            richTextBoxInfo = new System.Windows.Forms.RichTextBox();
            SuspendLayout();
            // 
            // richTextBoxInfo
            // 
            richTextBoxInfo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            richTextBoxInfo.Location = new System.Drawing.Point(0, 0);
            richTextBoxInfo.Name = "richTextBoxInfo";
            richTextBoxInfo.ReadOnly = true;
            richTextBoxInfo.Size = new System.Drawing.Size(260, 218);
            richTextBoxInfo.TabIndex = 0;
            richTextBoxInfo.Text = "";
            // 
            // UserControlInfo
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Controls.Add(richTextBoxInfo);
            Name = "UserControlInfo";
            Size = new System.Drawing.Size(340, 285);
            ResumeLayout(false);
        }

        #endregion

        private RichTextBox richTextBoxInfo;
    }
}
