/*
 * Paints a progress bar itself: a themed empty bar where visual styles are supported, a filled
 * part sized by Value relative to Maximum, and the Value printed centred with a per-mille sign.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MUCcontrol
{
    public class ProcessBarExtended2 : ProgressBar
    {
        private readonly SolidBrush brushFull = new SolidBrush(Color.LimeGreen);
        /// <summary>
        /// Recreated only when ForeColor differs from its colour, so repeated paints reuse it.
        /// </summary>
        private SolidBrush brushBelowFull;

        public ProcessBarExtended2()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            
            var rec = ClientRectangle;
            var g = e.Graphics;
            if (ProgressBarRenderer.IsSupported)
                ProgressBarRenderer.DrawHorizontalBar(g, rec);
            rec.Inflate(-3, -3);
            if (Value > 0)
            {
                SolidBrush b;
                // A full bar is lime green whatever ForeColor is.
                if (Value >= Maximum) b = brushFull; 
                else
                {
                    if (brushBelowFull == null || brushBelowFull.Color != ForeColor)
                    {
                        brushBelowFull = new SolidBrush(ForeColor);
                    }
                    b = brushBelowFull;
                }

                var rec2 = new Rectangle(0, 0, Width, Height);
                if (ProgressBarRenderer.IsSupported)
                    ProgressBarRenderer.DrawHorizontalBar(e.Graphics, rec2);
                // For example, Width 200, Value 500 and Maximum 1000 give 200 × 0.5 − 4 = 96
                // pixels, filled from x = 2 to leave a border.
                rec2.Width = (int)((double)rec2.Width * ((double)Value / (double)Maximum)) -4;
                rec2.Height = rec2.Height - 4;
                e.Graphics.FillRectangle(b, 2, 2, rec2.Width, rec2.Height);
            }
            using (var sf = new StringFormat(StringFormatFlags.NoWrap))
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // Outside the Value > 0 branch, so the number is drawn even at 0.
                g.DrawString(Value + "‰", DefaultFont, Brushes.White, ClientRectangle, sf);
            }
        }
    }
}
