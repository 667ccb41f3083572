// Stand-in for Microsoft.VisualBasic.PowerPacks.LineShape of the Visual Basic PowerPacks, which is
// not on these machines: a straight line from (X1, Y1) to (X2, Y2) in its container's coordinates.
using System.Drawing;

namespace Microsoft.VisualBasic.PowerPacks
{
    public class LineShape : Shape
    {
        private int x1, y1, x2, y2;

        public int X1 { get { return x1; } set { x1 = value; Redraw(); } }
        public int Y1 { get { return y1; } set { y1 = value; Redraw(); } }
        public int X2 { get { return x2; } set { x2 = value; Redraw(); } }
        public int Y2 { get { return y2; } set { y2 = value; Redraw(); } }

        internal override void Draw(Graphics g)
        {
            if (BorderWidth <= 0)
                return;
            using (Pen pen = new Pen(BorderColor, BorderWidth))
                g.DrawLine(pen, x1, y1, x2, y2);
        }
    }
}
