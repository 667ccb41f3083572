/*
 * Draws a grid cell's text in several colors, with colored rectangles behind chosen character
 * ranges, taking both from two spec strings carried on the cell value. Each column constructor
 * installs a cell template and points the template's column field back at the column. The cell
 * formats every value as a shared 1x1 blank bitmap and has the base image cell paint background
 * and border without content. Paint then fills the CtrlMark rectangles first and draws the
 * CtrlText pieces over them, left to right. Values of any other type are drawn as plain text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace MUCcontrol
{
    /// <summary>
    /// Both constructors give the column a fresh DataGridViewColumnTextMarkCell template and set
    /// its column field to this column; they differ only in whether Name is set.
    /// </summary>
    public class DataGridViewColumnTextMark : DataGridViewImageColumn 
    {
        public DataGridViewColumnTextMark(string name)
        {
            this.Name = name;
            this.CellTemplate = new DataGridViewColumnTextMarkCell();
            ((DataGridViewColumnTextMarkCell)this.CellTemplate).column = this;
        }
        public DataGridViewColumnTextMark()
        {
            this.CellTemplate = new DataGridViewColumnTextMarkCell();
            ((DataGridViewColumnTextMarkCell)this.CellTemplate).column = this;
        }
    }

    /// <summary>
    /// Paint takes the drawn text from ToString(), which is Value. CtrlText and CtrlMark are
    /// ';'-separated segments of the form "start-count-colorName" that index into Value. Both must
    /// be non-null whenever a cell holds this type, because Paint splits them without a check.
    /// </summary>
    public class  DataGridViewColumnTextMarkCellValue
    {
        public string Value;
        /// <summary>
        /// In each segment, field 0 is the start index, field 1 is a character count (a Substring
        /// length), and field 2 is passed to Color.FromName. Segments must be in ascending order
        /// without overlap, since each gap is measured from where the previous segment ended.
        /// </summary>
        public string CtrlText;    //"0-5-black;5-9-red;9-99-green"
        /// <summary>
        /// Same three fields, but the highlighted width covers only count - 1 characters from
        /// start. For example, "3-4-Yellow" over "ABCDEFGH" is offset by the width of "ABC" and is
        /// as wide as "DEF".
        /// </summary>
        public string CtrlMark;    //"0-1-blue;2-50-red"


        public override string ToString()
        {
            return Value;
        }

        public DataGridViewColumnTextMarkCellValue()
        { 
        }

    }


    class DataGridViewColumnTextMarkCell : DataGridViewImageCell
    {
        private static Color COLOR_NEUTRAL = Color.SkyBlue;
        private static Color COLOR_COMPLETE = Color.GreenYellow;

        public DataGridViewColumnTextMark column = null;

        private Color color;

        /// <summary>
        /// One bitmap is shared by every cell of this type; it is created once in the static
        /// constructor and returned by GetFormattedValue.
        /// </summary>
        private static Image emptyImage;
        static DataGridViewColumnTextMarkCell()
        {

            // Create a action to repesent the lack of an check
            emptyImage = new Bitmap(1, 1);

        }

        public DataGridViewColumnTextMarkCell()
            : base()
        {
            // Although ValueType says int, Paint accepts any object: a
            // DataGridViewColumnTextMarkCellValue takes the colored path, and anything else draws
            // its ToString(), or "" for null.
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
            // An exception here is swallowed: a non-numeric field, too few '-' fields, an index or
            // length past the end of the text, or a null spec string. The cell then keeps whatever
            // had already been painted.
            try
            {
                int fontMargin = 3;

                //读取单元格原文内容
                string text = "";
                if (value != null)
                {
                    text = value.ToString();
                }
                DataGridViewColumnTextMarkCellValue realValue = value as DataGridViewColumnTextMarkCellValue;


                color = COLOR_NEUTRAL;
                
                SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor);
                Brush cellFont = new SolidBrush(cellStyle.ForeColor);
                // Masking out ContentForeground lets the base draw background, border and
                // selection without the blank image. Everything below is painted on top of that.
                base.Paint(g, clipBounds, cellBounds,
                    rowIndex, cellState, value, formattedValue, errorText, cellStyle,
                    advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

                //Draw the background
                if (realValue != null)
                {
                    int thisChar = 0, lastChar = 0;
                    char[] charSep = { ';' };
                    // Each mark fills a rectangle starting 2 px right of the measured width of the
                    // text before its start index. It is inset 2 px from the top and is the cell
                    // height minus 5 tall.
                    string[] ctrlMarkSplited = realValue.CtrlMark.Split(charSep);
                    for (int i = 0; i < ctrlMarkSplited.Length; i++)
                    {
                        char[] charSep1 = { '-' };
                        string[] ctrlMarkArray = ctrlMarkSplited[i].Split(charSep1);
                        //先按照表格宽度比例画出背景
                        SolidBrush brush = new SolidBrush(Color.FromName(ctrlMarkArray[2]));
                        Size lastTextSize = TextRenderer.MeasureText(text.Substring(0, Int32.Parse(ctrlMarkArray[0])), cellStyle.Font);
                        string newText = text.Substring(Int32.Parse(ctrlMarkArray[0]), Int32.Parse(ctrlMarkArray[1]) - 1);
                        Size newTextSize = TextRenderer.MeasureText(newText, cellStyle.Font);
                        g.FillRectangle(brush, //横向背景起止               //纵向背景起止
                            cellBounds.X + lastTextSize.Width + 2, cellBounds.Y + 2, newTextSize.Width, cellBounds.Height - 5);
                    }

                    //画出字体
                    thisChar = lastChar = 0;
                    // Text is drawn only after every rectangle has been filled, so the glyphs land
                    // on top of the marks.
                    charSep = new char[]{ ';' };
                    string[] ctrlTextSplited = realValue.CtrlText.Split(charSep);
                    for (int i = 0; i < ctrlTextSplited.Length; i++)
                    {
                        char[] charSep1 = { '-' };
                        string[] ctrlTextArray = ctrlTextSplited[i].Split(charSep1);

                        //设定画笔颜色                      
                        if (this.DataGridView.Rows[rowIndex].Selected)
                        {
                            cellFont = new SolidBrush(cellStyle.SelectionForeColor);
                        }

                        // The first segment draws the plain prefix from index 0 up to its start.
                        // Each later segment draws the plain gap from lastChar up to its start,
                        // but only if a gap exists.
                        if (i == 0) //处理第一段文字，从字符串起始开始画
                        {
                            string firstText = text.Substring(0, Int32.Parse(ctrlTextArray[0]));
                            g.DrawString(firstText, cellStyle.Font, cellFont,
                               (float)cellBounds.X, (float)cellBounds.Y + fontMargin);
                            thisChar += firstText.Length;
                        }
                        else if (lastChar < Int32.Parse(ctrlTextArray[0]))  //处理中间部分颜色文字
                        {
                            Size colorTextLeftSize = TextRenderer.MeasureText(text.Substring(0, lastChar), cellStyle.Font);
                            string colorText = text.Substring(lastChar, Int32.Parse(ctrlTextArray[0]) - lastChar);
                            g.DrawString(colorText, cellStyle.Font, cellFont,
                               (float)cellBounds.X + colorTextLeftSize.Width, (float)cellBounds.Y + fontMargin);
                            thisChar += colorText.Length;
                        }

                        // The colored piece is Substring(start, count), drawn at the cell's X plus
                        // the measured width of text[0..start).
                        Brush cellColorFont = new SolidBrush(Color.FromName(ctrlTextArray[2]));
                        Size colorTextLeftSize1 = TextRenderer.MeasureText(text.Substring(0, Int32.Parse(ctrlTextArray[0])), cellStyle.Font);
                        string colorText1 = text.Substring(Int32.Parse(ctrlTextArray[0]), Int32.Parse(ctrlTextArray[1]));
                        g.DrawString(colorText1, cellStyle.Font, cellColorFont,
                           (float)cellBounds.X + colorTextLeftSize1.Width, (float)cellBounds.Y + fontMargin);
                        thisChar += colorText1.Length;

                        // After the last segment the plain remainder is drawn. Example: text
                        // "ABCDEFGHIJ" with CtrlText "2-3-Red" draws "AB" plain, "CDE" red after
                        // width("AB"), and "FGHIJ" plain after width("ABCDE"), ending with
                        // thisChar = 10.
                        if (i >= ctrlTextSplited.Length - 1)
                        {
                            Size lastTextLeftSize = TextRenderer.MeasureText(text.Substring(0, Int32.Parse(ctrlTextArray[0]) + Int32.Parse(ctrlTextArray[1])), cellStyle.Font);
                            string lastText = text.Substring(Int32.Parse(ctrlTextArray[0]) + Int32.Parse(ctrlTextArray[1]), text.Length - (Int32.Parse(ctrlTextArray[0]) + Int32.Parse(ctrlTextArray[1])));
                            g.DrawString(lastText, cellStyle.Font, cellFont,
                                (float)cellBounds.X + lastTextLeftSize.Width, (float)cellBounds.Y + fontMargin);
                            thisChar += lastText.Length;
                        }
                        // The drawn pieces run contiguously from index 0, so thisChar equals the
                        // end index of the segment just drawn. The next segment's gap test
                        // compares against this value.
                        lastChar = thisChar;
                    }
                }
                else  //没有颜色的默认文本处理
                {
                    // Plain path: the whole text is drawn at the left edge, fontMargin below the
                    // top, in SelectionForeColor on a selected row and ForeColor otherwise.
                    if (this.DataGridView.Rows[rowIndex].Selected)
                    {
                        cellFont = new SolidBrush(cellStyle.SelectionForeColor);
                        g.DrawString(text, cellStyle.Font, cellFont,
                        (float)cellBounds.X, (float)cellBounds.Y + fontMargin);
                    }
                    else
                    {
                        g.DrawString(text, cellStyle.Font, cellFont,
                        (float)cellBounds.X, (float)cellBounds.Y + fontMargin);
                    }
                }
            }
            catch{}
        }

    }
}
