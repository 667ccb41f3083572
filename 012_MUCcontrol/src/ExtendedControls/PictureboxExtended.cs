/*
 * Shows an image, possibly multi-frame, stretched to the control's full size, either animated
 * through ImageAnimator or held on one chosen frame. Animate registers OnFrameChanged for the
 * current Image; each frame change invalidates the control, and OnPaint advances the frames and
 * draws. SetActiveImageFrame stores a frame index that OnPaint reselects before every draw, and
 * Animate clears it back to -1. StopAnimate unregisters the handler and is called from Dispose, so
 * the animator drops its reference to this control.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ExtendedControls
{
    public class PictureboxExtended : PictureBox
    {
        private EventHandler eventhandler;
        private Image animatedImage;
        /// <summary>
        /// Created once from the Image's first frame dimension on first use, then reused by later
        /// calls and paints.
        /// </summary>
        private FrameDimension dimension;
        private bool _currentlyAnimating;

        public bool CurrentlyAnimating
        {
            get
            {
                return _currentlyAnimating;
            }
        }
        /// <summary>
        /// Counts paints while animating; OnPaint advances frames only once this count passes
        /// delayref.
        /// </summary>
        private int delay = 0;
        /// <summary>
        /// -1 means no fixed frame; any value of 0 or more is reselected on every paint.
        /// </summary>
        private int currentActiveLayer = -1;
        private int delayref = 2;
        public PictureboxExtended() 
        {
            // Double buffering with user paint lets OnPaint redraw the whole image on each frame
            // change without flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public void init()
        {

        }


        public void SetActiveImageFrame (int layer)
        {
            // Any exception, such as a frame index past the frame count, is swallowed, and the
            // stored index stays set.
            try
            {
                currentActiveLayer = layer;
                if (this.dimension == null) dimension = new System.Drawing.Imaging.FrameDimension(this.Image.FrameDimensionsList[0]);
                int len = Image.GetFrameCount(this.dimension);
                Image.SelectActiveFrame(this.dimension, layer);
                this.Refresh();
            }
            catch { }
        }
                    

        public void Animate()
        {
            // Clearing the fixed frame stops OnPaint from overriding the frame the animator picks.
            currentActiveLayer = -1;
            if (eventhandler == null) eventhandler = new EventHandler(OnFrameChanged);
            // The frame-changed handler is registered with ImageAnimator for the current image,
            // and moved over when the image has been replaced.
            if (Image != animatedImage)
            {
                if (animatedImage != null) System.Drawing.ImageAnimator.StopAnimate(animatedImage, eventhandler);
                animatedImage = Image;
                if (animatedImage != null) System.Drawing.ImageAnimator.Animate(animatedImage, eventhandler);
            }
            if (!_currentlyAnimating)
            {
                 _currentlyAnimating = true;
            }
        }

        public void StopAnimate()
        {
            if (animatedImage != null)
            {
                System.Drawing.ImageAnimator.StopAnimate(animatedImage, eventhandler);
                animatedImage = null;
            }
            if (_currentlyAnimating)
            {
                _currentlyAnimating = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) StopAnimate();
            base.Dispose(disposing);
        }


        /// <summary>
        /// Runs when ImageAnimator signals a new frame; it only schedules a repaint, and OnPaint
        /// does the frame advance.
        /// </summary>
        private void OnFrameChanged(Object o, EventArgs e)
        {   
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (_currentlyAnimating)
                {
                    // With delayref at 2, delay passes 0, 1 and 2 without updating; on the fourth
                    // paint 3 > 2 holds and delay resets to 0, so frames advance on one paint in
                    // four.
                    if (delay++ > delayref)
                    {
                        delay = 0;
                        if (ImageAnimator.CanAnimate(this.Image))
                        {
                            ImageAnimator.UpdateFrames();
                        }
                    }
                }
                if (currentActiveLayer >= 0)
                {
                    if (this.dimension == null) dimension = new System.Drawing.Imaging.FrameDimension(this.Image.FrameDimensionsList[0]);
                    Image.SelectActiveFrame(this.dimension, currentActiveLayer);
                }

                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // The origin works out to (0, 0), so the whole source image is scaled to fill the
                // control's full width and height.
                e.Graphics.DrawImage(Image, new Rectangle(((Width / 2) - (Width / 2)), ((Height / 2) - (Height / 2)), Width, Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel);
                

            }
            catch { }
        }
    }
}
