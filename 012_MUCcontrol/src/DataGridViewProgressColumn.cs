/*
 * Progress cells paint a bar with centred text in place of an image. The column gives every new
 * cell a progress cell template. Paint lets the base class draw the cell without its content, then
 * reads the string value through Parse. A value that is not a string, or whose first field is not
 * a number, leaves only background and border. The bar scales with the percentage, and the text
 * adds the mode when one is given.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MUCcontrol
{
    /// <summary>
    /// Column of the job list whose cells show a job's progress ("percent:percent[:mode]", as
    /// FormMSCfg writes it: mode C, i or M for the delivery mode) as a bar with the percentage.
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewImageColumn
    {
        public DataGridViewProgressColumn(string name)
        {
            this.Name = name;
            this.CellTemplate = new DataGridViewProgressCell();
        }
    }

    class DataGridViewProgressCell : DataGridViewImageCell
    {
        private static Image emptyImage = new Bitmap(1, 1);

        public DataGridViewProgressCell()
        {
            this.ValueType = typeof(string);
        }

        // The cell paints itself; the image column gets an empty image.
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return emptyImage;
        }

        protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Only ContentForeground is masked out, so the base still draws background, selection
            // and border, and the bar and text below take the content's place.
            base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle,
                advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            int percent;
            string mode;
            if (!Parse(value, out percent, out mode)) return;

            // The bar is inset two pixels on each side: a 104-pixel cell at 50 percent gives (104
            // - 4) * 50 / 100.0 = 50 pixels, and 0 percent gives 0, so no fill is drawn.
            int width = (int)((cellBounds.Width - 4) * percent / 100.0);
            if (width > 0)
            {
                // A full bar is green; anything below 100 is blue.
                using (Brush bar = new SolidBrush(percent >= 100 ? Color.LimeGreen : Color.SkyBlue))
                {
                    g.FillRectangle(bar, cellBounds.X + 2, cellBounds.Y + 2, width, cellBounds.Height - 5);
                }
            }
            // "40:40:i" is shown as "40% i".
            string text = percent + "%" + (mode != "" ? " " + mode : "");
            using (Brush textBrush = new SolidBrush(cellStyle.ForeColor))
            {
                SizeF size = g.MeasureString(text, cellStyle.Font);
                g.DrawString(text, cellStyle.Font, textBrush, cellBounds.X + (cellBounds.Width - size.Width) / 2,
                    cellBounds.Y + (cellBounds.Height - size.Height) / 2);
            }
        }

        /// <summary>
        /// "40:40:i" gives 40 and "i"; a value out of 0..100 is taken to its bound.
        /// </summary>
        internal static bool Parse(object value, out int percent, out string mode)
        {
            percent = 0;
            mode = "";
            string s = value as string;
            if (s == null) return false;
            string[] parts = s.Split(':');
            // Only the first field sets the percentage, and the second is never read.
            if (!int.TryParse(parts[0], out percent)) return false;
            percent = Math.Max(0, Math.Min(100, percent));
            // The mode is optional: "75:75" leaves it empty.
            if (parts.Length > 2) mode = parts[2];
            return true;
        }
    }
}
