// Stand-in for Microsoft.VisualBasic.PowerPacks.SimpleShape and RectangleShape of the Visual Basic
// PowerPacks, which are not on these machines: a rectangle at Location/Size in its container,
// filled with FillColor when FillStyle is Solid, outlined in BorderColor.
using System.Drawing;

namespace Microsoft.VisualBasic.PowerPacks
{
    public abstract class SimpleShape : Shape
    {
        private Point location;
        private Size size = new Size(75, 23);
        private Color fillColor = Color.Black;
        private FillStyle fillStyle = FillStyle.Transparent;

        public Point Location
        {
            get { return location; }
            set { location = value; Redraw(); }
        }

        public Size Size
        {
            get { return size; }
            set { size = value; Redraw(); }
        }

        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; Redraw(); }
        }

        public FillStyle FillStyle
        {
            get { return fillStyle; }
            set { fillStyle = value; Redraw(); }
        }
    }

    public class RectangleShape : SimpleShape
    {
        internal override void Draw(Graphics g)
        {
            Rectangle bounds = new Rectangle(Location, Size);
            if (FillStyle == FillStyle.Solid)
            {
                using (Brush brush = new SolidBrush(FillColor))
                    g.FillRectangle(brush, bounds);
            }
            if (BorderWidth > 0)
            {
                using (Pen pen = new Pen(BorderColor, BorderWidth))
                    g.DrawRectangle(pen, bounds);
            }
        }
    }
}
