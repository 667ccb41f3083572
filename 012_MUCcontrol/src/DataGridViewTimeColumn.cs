/*
 * Draws a cell whose string value "first/last" becomes a horizontal progress bar filled to
 * first/last of the cell width. The bar's color is looked up in a fixed gradient table by that
 * proportion, and the centered number shown is last - first. Once first reaches last the bar is
 * full width and red. As in the text-mark cell, the formatted value is a blank 1x1 bitmap, and
 * Paint draws on top of the base background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
namespace MUCcontrol
{
    public class DataGridViewTimeColumn : DataGridViewImageColumn
    {
        public DataGridViewTimeColumn(string name)
        {
            this.Name = name;
            this.CellTemplate = new DataGridViewTimeCell();

        }
    }

    class DataGridViewTimeCell : DataGridViewImageCell
    {
        private static Color COLOR_NEUTRAL = Color.SkyBlue;

        /// <summary>
        /// Twelve RGB values with no alpha byte, indexed by the rounded proportion first/last.
        /// </summary>
        private static int[] SIGNAL_LIGHT_GRADING = new int[] { 0x66ff00, 0x66ff33, 0x99ff00, 0xccff33, 0xccff99, 0xffff99, 0xffff66, 0xffff33, 0xffcc66, 0xff9966, 0xff9933, 0xff9900 };

        /// <summary>
        /// Returns round(current * length / max). For example, 5 of 10 with 12 entries gives 6; 10
        /// of 10 gives 12, which the caller clamps to 11. The caller only calls this with both
        /// values above zero, so max is never 0.
        /// </summary>
        private int getSignalLightGradingIndex(int current, int max, int[] signalLightGradingIndex)
        {
            return (int)(Math.Round((float) current * signalLightGradingIndex.Length / max));
        }


        private Color color;

        private static Image emptyImage;
        static DataGridViewTimeCell()
        {
            // Create a action to repesent the lack of an check
            emptyImage = new Bitmap(1, 1);

        }

        public DataGridViewTimeCell()
            : base()
        {
            this.ValueType = typeof(int);
        }

        /// <summary>
        /// 用此方法返回空图像，这样的话，Paint()方法就会不画任何东西，因此需要在Paint中自己手动画图
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            return emptyImage;
        }

        protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            try
            {
                int fontMargin = 3;

                int firstValue = -1;
                int lastValue = -1;
                int showValue = -1;


                // Only a string value is parsed; parts after the second are ignored. A non-string
                // value, such as an int, or fewer than two parts leaves both numbers at -1. A
                // non-numeric part throws here, before base.Paint, so the catch leaves the cell
                // unpainted.
                if (value != null && value is String)
                {
                    char[] charSep = { '/' };
                    String[] arr = ((String)value).Split(charSep);
                    if (arr != null && arr.Length >= 2)
                    {
                        firstValue = Convert.ToInt32(arr[0]);
                        lastValue = Convert.ToInt32(arr[1]);
                    }
                }

                float percent = -1.0f;
                // If either number is not positive, percent and showValue stay -1, the color is
                // neutral, and only the base paint runs, with no bar or number.
                if (firstValue > 0 && lastValue > 0)
                {
                    int signalIndex = getSignalLightGradingIndex(firstValue, lastValue, SIGNAL_LIGHT_GRADING);
                    if (signalIndex >= SIGNAL_LIGHT_GRADING.Length)
                        signalIndex = SIGNAL_LIGHT_GRADING.Length - 1;
                    // The table entries have a zero alpha byte, so the alpha is forced to 0xff to
                    // make the color opaque.
                    color = Color.FromArgb(0xff, Color.FromArgb(SIGNAL_LIGHT_GRADING[signalIndex]));
                    // Example: "3/10" shows 7 with percent 0.3, which selects gradient index
                    // round(3.6) = 4.
                    showValue = lastValue - firstValue;
                    percent = (float) firstValue / lastValue;  //计算进度条长度
                }
                else
                {
                    color = COLOR_NEUTRAL;
                }

                // When first >= last the bar is clamped to full and red replaces the gradient
                // color; showValue is then zero or negative.
                if (percent >= 1)
                {
                    percent = 1f;
                    color = Color.Red;
                }
                
                SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor);
                Brush cellBrush = new SolidBrush(cellStyle.ForeColor);

                base.Paint(g, clipBounds, cellBounds,
                    rowIndex, cellState, value, formattedValue, errorText, cellStyle,
                    advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

                //有关文字定位计算
                int strWidthCenter = cellBounds.Width / 2 - TextRenderer.MeasureText(showValue.ToString(), cellStyle.Font).Width / 2;
                int strYoF = fontMargin;

                if (percent > 0)
                {
                    // The bar is inset 2 px from the left and top, and is the cell height minus 5
                    // tall. Its width is percent * width - 4, rounded by Convert.ToInt32, so 0.3
                    // of 100 px gives 26.
                    g.FillRectangle(new SolidBrush(color), cellBounds.X + 2, cellBounds.Y + 2,
                        Convert.ToInt32(percent * cellBounds.Width - 4), cellBounds.Height - 5);
                    // The number is drawn after the bar so it stays visible on top of the fill.
                    g.DrawString(showValue.ToString(), cellStyle.Font, cellBrush,
                        (float)cellBounds.X + strWidthCenter, (float)cellBounds.Y + strYoF);
                }
                else if (percent == 0.0f)
                {
                    if (this.DataGridView.CurrentRow != null && this.DataGridView.CurrentRow.Index == rowIndex)
                    {
                        g.DrawString(showValue.ToString(), cellStyle.Font, cellBrush,
                            (float)cellBounds.X + strWidthCenter, (float)cellBounds.Y + strYoF);
                    }
                    else
                    {
                        g.DrawString(showValue.ToString(), cellStyle.Font, cellBrush,
                            (float)cellBounds.X + strWidthCenter, (float)cellBounds.Y + strYoF);
                    }
                }
            }
            catch
            { }
        }

    }
}
