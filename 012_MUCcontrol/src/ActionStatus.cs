/*
 * Shows a titled status tile: a gray rectangle with an overlay image for processing, success or
 * failure. Titles are stored per language ID, and the label is refreshed whenever the global
 * language-switch delegate fires. The constructor subscribes to that delegate and the Disposed
 * handler removes it again. Setting Status switches which picture box is visible and recolors the
 * rectangle. Every title change re-centers the label horizontally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.VisualBasic.PowerPacks;
using System.Windows.Forms;

namespace MUCcontrol
{
    public partial class ActionStatus : UserControl
    {
        /// <summary>
        /// Idle shows no image, and each other value shows exactly one picture box.
        /// </summary>
        public enum eStatus
        {
            Idle,
            Proccessing,
            Success,
            Failed
        }

        private eStatus _Status;

        Color Color_Success = Color.LightGreen;
        Color Color_Focused = Color.LightBlue;
        Color Color_Idle = Color.LightGray;

        /// <summary>
        /// Maps a language ID to the title text for that language; entries come only from SetTitle.
        /// </summary>
        Dictionary<string, string> languages = new Dictionary<string, string>();

        public ActionStatus(string name)
        {
            InitializeComponent();

            this.Name = name;
            this.Status = eStatus.Idle;

            // The delegate is static, so it holds a reference to this control until the handler is
            // removed in ActionStatus_Disposed.
            CommonData.Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            this.Disposed += new EventHandler(ActionStatus_Disposed);
        }

        private void ActionStatus_Disposed(object sender, EventArgs e)
        {
            // A new delegate instance still removes the earlier one because delegates compare
            // equal by target and method.
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        /// <summary>
        /// Adds or replaces the title for lanId, then reapplies the current language. Example:
        /// SetTitle("de", "Start") while the current language is "en" with no entry leaves the
        /// label empty.
        /// </summary>
        public void SetTitle(string lanId, string title)
        {
            if (!languages.ContainsKey(lanId))
            {
                languages.Add(lanId, title);
            }
            else
            {
                languages[lanId] = title;
            }

            switchToLanguage(CommonData.Languages.CurrentLanguageID);
        }

        public void switchToLanguage(string lanId)
        {
            // Only the default branch exists, so every ID goes through the dictionary lookup, and
            // an unknown ID blanks the label.
            switch (lanId)
            {
                default:
                    string lastTitle;
                    if (languages.TryGetValue(lanId, out lastTitle))
                    {
                        this.labelTitle.Text = lastTitle;
                    }
                    else
                    {
                        this.labelTitle.Text = "";
                    }
                    break;
            }

            CommonData.CommonResources.refreshComponentLanguages(this, null);
        }

        public ActionStatus.eStatus Status
        {
            get
            {
                return _Status;
            }
            set
            {
                // Values outside the four named members fall to the default branch, so the stored
                // value changes but the visuals stay as they were.
                _Status = value;

                switch (_Status)
                {
                    case eStatus.Idle:
                        this.pictureBoxProcessing.Visible = false;
                        this.pictureBoxSuccess.Visible = false;
                        this.pictureBoxFailed.Visible = false;
                        // The processing image's background is kept equal to the rectangle fill so
                        // the two blend together.
                        this.pictureBoxProcessing.BackColor = Color_Idle;
                        this.FillColor = Color_Idle;
                        break;

                    case eStatus.Proccessing:
                        this.pictureBoxProcessing.Visible = true;
                        // The picture boxes overlap the same area, so the shown one is raised
                        // above the others.
                        this.pictureBoxProcessing.BringToFront();
                        this.pictureBoxSuccess.Visible = false;
                        this.pictureBoxFailed.Visible = false;
                        // Processing is the only state that uses Color_Focused. Success and Failed
                        // return to the idle color and rely on their images.
                        this.pictureBoxProcessing.BackColor = Color_Focused;
                        this.FillColor = Color_Focused;
                        break;

                    case eStatus.Success:
                        this.pictureBoxProcessing.Visible = false;
                        this.pictureBoxSuccess.Visible = true;
                        this.pictureBoxSuccess.BringToFront();
                        this.pictureBoxFailed.Visible = false;
                        this.pictureBoxProcessing.BackColor = Color_Idle;
                        this.FillColor = Color_Idle;
                        break;

                    case eStatus.Failed:
                        this.pictureBoxProcessing.Visible = false;
                        this.pictureBoxSuccess.Visible = false;
                        this.pictureBoxFailed.Visible = true;
                        this.pictureBoxFailed.BringToFront();
                        this.pictureBoxProcessing.BackColor = Color_Idle;
                        this.FillColor = Color_Idle;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Passes straight through to the rectangle shape behind the images.
        /// </summary>
        public Color FillColor
        {
            get
            {
                return this.rectangleShapeA.FillColor;
            }
            set
            {
                this.rectangleShapeA.FillColor = value;
            }
        }

        /// <summary>
        /// Exposes the shape itself so callers can change properties that FillColor does not cover.
        /// </summary>
        public RectangleShape RectangleShape
        {
            get
            {
                return this.rectangleShapeA;
            }
        }

        private void labelTitle_TextChanged(object sender, EventArgs e)
        {
            // Runs after switchToLanguage sets the text. It keeps the current Y and recomputes
            // only X.
            SetPosHorizontalCenter(this, (Label)sender, ((Label)sender).Location.Y);
        }

        /// <summary>
            /// Set the x-Coordinate of a Control to the center of the containing control
            /// </summary>
            /// <param name="container">Containing Control</param>
            /// <param name="ctrlToMove">Control to move</param>
            /// <param name="y">The relative y-Coordinate of the Control to be moved</param>
        private void SetPosHorizontalCenter(Control container, Control ctrlToMove, int y)
        {
            // Any exception is discarded, and the control keeps its previous position.
            try
            {
                if (container != null && ctrlToMove != null)
                {
                    if (ctrlToMove is Label)
                    {
                        // A label is centered by the width of its measured text rather than by its
                        // Width. Example: container width 103 and text width 27 give 51 - 13 = 38,
                        // using integer division.
                        Size sizeOfText = TextRenderer.MeasureText(ctrlToMove.Text, ctrlToMove.Font);
                        int left = (container.Width / 2) - (sizeOfText.Width / 2);
                        ctrlToMove.Location = new Point(left, y);
                    }
                    else
                    {
                        int left = (container.Width / 2) - (ctrlToMove.Width / 2);
                        ctrlToMove.Location = new Point(left, y);
                    }
                }
            }
            catch { }
        }
    }
}
