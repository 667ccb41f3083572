// Stand-in for Microsoft.VisualBasic.PowerPacks.Shape and FillStyle of the Visual Basic PowerPacks
// (Microsoft.VisualBasic.PowerPacks.Vs), which are not on these machines. Only the members the
// forms of MUCcontrol use. A shape is no control: its ShapeContainer draws it.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    /// <summary>Transparent draws no fill; Solid fills the shape with FillColor.</summary>
    public enum FillStyle { Transparent, Solid }

    public abstract class Shape : Component
    {
        private Color borderColor = SystemColors.WindowText;
        private int borderWidth = 1;

        public string Name { get; set; }
        public AnchorStyles Anchor { get; set; } = AnchorStyles.Top | AnchorStyles.Left;

        /// <summary>The container that holds and draws this shape; set when it is added.</summary>
        public ShapeContainer Parent { get; internal set; }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Redraw(); }
        }

        public int BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; Redraw(); }
        }

        protected void Redraw()
        {
            if (Parent != null && !Parent.IsDisposed)
                Parent.Invalidate();
        }

        internal abstract void Draw(Graphics g);
    }
}
