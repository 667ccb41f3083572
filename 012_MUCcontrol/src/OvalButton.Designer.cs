using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MUCcontrol
{
    /// <summary>
    /// Oval Shape Button Class
    /// </summary>
    public class OvalButton : Button
    {
        public static Color colorGradient_Default = Color.Snow;
        public Color colorGradient = colorGradient_Default;
        public bool lighter=false;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public OvalButton()
        {
        }

        /// <summary>
        /// Override OnPaint Method
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            //Rute the control to button format
            Rectangle shape = new Rectangle(new Point(0, 0), new Size(Width, Height));
            GraphicsPath graphPath = new GraphicsPath(FillMode.Winding);
            graphPath.AddEllipse(shape);
            Region rgn = new Region(graphPath);
            Region = rgn;
            
            Color gradientColor;
            if (!lighter)
            {
                gradientColor = BackColor;
                //Fill with gradient
                using (LinearGradientBrush brush = new LinearGradientBrush(shape, gradientColor, colorGradient, 240f))
                {
                    e.Graphics.FillEllipse(brush, 0, 0, Width, Height);
                    e.Graphics.DrawEllipse(new Pen(gradientColor, 5), -1.2f, -2, Width - 1, Height - 1);

                }
            }
            else
            {
                Color c = BackColor;//color to lighten
                int nB, nR, nG;
                float f = 1.5f;//lighten factor >1
                int v = 200; //value used for a black (0) channel, which multiplying cannot lighten
                nB = (int)(c.B * f); nB = nB > 255 ? 255 : nB; nB = nB == 0 ? v : nB;
                nR = (int)(c.R * f); nR=nR>255 ? 255:nR;nR = nR == 0 ? v : nR;
                nG = (int)(c.G * f); nG = nG > 255 ? 255 : nG; nG = nG == 0 ? v : nG;
                gradientColor = Color.FromArgb(c.A, nR, nG, nB);
                
                
                //Fill with gradient
                using (LinearGradientBrush brush = new LinearGradientBrush(shape, gradientColor, colorGradient, 240f))
                {
                    e.Graphics.FillEllipse(brush, 0, 0, Width, Height);

                }
            }
        }//end OnPaint

    }
}
