/*
 * Draws a zoomable, scrollable time chart with labelled rows, a date scale and bars, and handles
 * the mouse for hovering, selecting and dragging bars. View resolves the shown range from
 * startTime/endTime, else from the bars or today, and XOf/TimeOf convert between times and pixels
 * with that range. OnPaint computes each bar's follower and stores each drawn bar's corners and
 * IsDisplayed, and BarAt hit-tests against those stored values, so hit testing reflects the last
 * paint. A drag runs from OnMouseDown, which records dragStartX and dragStartTime, through
 * OnMouseMove to OnMouseUp, which clears dragStartX. Vertical scrolling only moves firstRow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MUCcontrol
{
    /// <summary>
    /// Time chart of the season programs (SeasonPrgChart): one row per ChartRow (its RowText at
    /// the left), a date scale on top and the ChartBars of each row, each bar running from its
    /// StartTime to the start of the next bar of its row (ChartBarFollowOne) or to the end of the
    /// view. The view (StartTime..EndTime) is zoomed and scrolled; StartTimeInit/EndTimeInit set
    /// it anew. The mouse selects a bar (selectedBar, focusedBar), names the row and bar under it
    /// (MouseOverVIndex_current, MouseOverRowValue, MouseOverBarText) and, with
    /// AllowManualEditBar, drags the selected bar's start.
    /// </summary>
    public class GanttChart : Control
    {
        /// <summary>
        /// Pixel height of each row; RowAt, OnPaint and ScrollOneDown all multiply or divide by it,
        /// so rows and hit tests stay aligned.
        /// </summary>
        private const int RowHeight = 22;
        /// <summary>
        /// Space above and below a bar inside its row, so a bar is 22 - 2 * 3 = 16 pixels high.
        /// </summary>
        private const int BarMargin = 3;

        private readonly List<ChartBar> bars = new List<ChartBar>();
        private readonly ToolTip toolTip = new ToolTip();
        /// <summary>
        /// A null startTime or endTime makes View derive that end of the range; the Init pair is
        /// only copied back by the Init setters.
        /// </summary>
        private DateTime? startTime, endTime, startTimeInit, endTimeInit;
        private List<string> toolTipText = new List<string>();
        /// <summary>
        /// Chart row index drawn directly below the header; RowAt and OnPaint offset every row by
        /// it.
        /// </summary>
        private int firstRow = 0;
        /// <summary>
        /// (-1, -1) marks the pointer as outside, so ClientRectangle.Contains fails and MouseTime
        /// falls back to the centre.
        /// </summary>
        private Point lastMouse = new Point(-1, -1);
        private DateTime dragStartTime;
        /// <summary>
        /// -1 means no drag is in progress; set by a press on a bar and cleared on every mouse
        /// release.
        /// </summary>
        private int dragStartX = -1;

        public bool AllowManualEditBar = false;
        public int AvailableHeight { get; set; }
        public int AvailableWidth { get; set; }
        public ChartRows ChartRows { get; set; }
        public Font DateFont { get; set; } = new Font("Verdana", 8F);
        public Font RowFont { get; set; } = new Font("Verdana", 8F);
        public Font TimeFont { get; set; } = new Font("Verdana", 8F);
        public TimeSpan ZoomIntervalTimeSpan { get; set; } = TimeSpan.FromDays(365);
        public string ToolTipTextTitle { get; set; } = "";
        /// <summary>
        /// -1 matches no row, because the paint loop starts at firstRow, which never goes below 0.
        /// </summary>
        public int HighlightingRowIndex = -1;

        /// <summary>
        /// The bar pressed last (null after a press beside the bars) and the one focused.
        /// </summary>
        public ChartBar selectedBar;
        public ChartBar focusedBar;
        /// <summary>
        /// Row under the pointer from RowAt, -1 over the header or where ChartRows has no such key.
        /// </summary>
        public int MouseOverVIndex_current = -1;
        /// <summary>
        /// Holds the ChartBar under the pointer, compared by reference in Hover and OnPaint to pick
        /// the hover colour.
        /// </summary>
        public object MouseOverRowValue;
        public string MouseOverBarText = "";

        /// <summary>
        /// The earliest start and end the scaling may be given when there are no bars.
        /// </summary>
        public DateTime? startTimeMinValue = new DateTime(2000, 1, 1);
        public DateTime? endTimeMinValue = new DateTime(2000, 1, 2);

        public GanttChart()
        {
            // Bars are positioned relative to the width, so ResizeRedraw repaints on every resize;
            // double buffering avoids flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public DateTime? StartTime
        {
            get { return startTime; }
            // Leaves startTimeInit untouched, so a later StartTimeInit or EndTimeInit set restores
            // the stored range.
            set { startTime = value; Invalidate(); }
        }

        public DateTime? EndTime
        {
            get { return endTime; }
            set { endTime = value; Invalidate(); }
        }

        /// <summary>
        /// The range the user scaled the chart to; setting it shows that range again.
        /// </summary>
        public DateTime? StartTimeInit
        {
            get { return startTimeInit; }
            // Also resets endTime to endTimeInit, so the whole stored range is shown again; with
            // endTimeInit null, View falls back to ZoomIntervalTimeSpan.
            set { startTimeInit = value; startTime = value; endTime = endTimeInit; Invalidate(); }
        }

        public DateTime? EndTimeInit
        {
            get { return endTimeInit; }
            // Mirrors StartTimeInit: restores startTime from startTimeInit together with the new
            // end.
            set { endTimeInit = value; endTime = value; startTime = startTimeInit; Invalidate(); }
        }

        /// <summary>
        /// The lines of the tooltip shown for the bar under the mouse (none when empty).
        /// </summary>
        public List<string> ToolTipText
        {
            get { return toolTipText; }
            set
            {
                // A null list becomes an empty one, which hides the tooltip.
                toolTipText = value ?? new List<string>();
                if (toolTipText.Count == 0)
                {
                    toolTip.Hide(this);
                }
                else if (ClientRectangle.Contains(lastMouse))
                {
                    toolTip.ToolTipTitle = ToolTipTextTitle ?? "";
                    // Shown 12 pixels right of and 16 below the pointer, one list entry per line.
                    toolTip.Show(string.Join(Environment.NewLine, toolTipText.ToArray()), this, lastMouse.X + 12, lastMouse.Y + 16);
                }
            }
        }

        public void AddChartBar(ChartBar bar)
        {
            bar.GanttChartRef = this;
            // The count before adding, so the third bar added gets index 2.
            bar.BarIndex = bars.Count;
            bars.Add(bar);
            Invalidate();
        }

        public bool RemoveChartBar(ChartBar bar)
        {
            bool removed = bars.Remove(bar);
            if (removed)
            {
                if (selectedBar == bar) selectedBar = null;
                if (focusedBar == bar) focusedBar = null;
                // Hands the bar's colour back to its row, only while that row still exists.
                if (ChartRows != null && ChartRows.ContainsKey(bar.RowIndex)) ChartRows[bar.RowIndex].freeColor(bar.Color);
                Invalidate();
            }
            return removed;
        }

        public void ClearAll()
        {
            bars.Clear();
            // The view range, firstRow and ChartRows are kept; only bars and mouse state are
            // dropped.
            selectedBar = focusedBar = null;
            MouseOverRowValue = null;
            MouseOverBarText = "";
            Invalidate();
        }

        /// <summary>
        /// The earliest start of a bar (null without bars).
        /// </summary>
        public DateTime? GetStartTimeMinValueOfChartBars()
        {
            DateTime? min = null;
            foreach (ChartBar b in bars) if (!min.HasValue || b.StartTime < min.Value) min = b.StartTime;
            return min;
        }

        /// <summary>
        /// The latest start of a bar: the view must end after it (null without bars).
        /// </summary>
        public DateTime? GetEndTimeMinValueOfChartBars()
        {
            DateTime? max = null;
            // Uses StartTime because a bar has no end of its own: it runs to the next bar's start.
            foreach (ChartBar b in bars) if (!max.HasValue || b.StartTime > max.Value) max = b.StartTime;
            return max;
        }

        #region view
        /// <summary>
        /// Label column width; time x coordinates begin at 110.
        /// </summary>
        private int LeftWidth { get { return 110; } }
        /// <summary>
        /// Two DateFont lines, the range text and then the tick labels, plus 6 pixels.
        /// </summary>
        private int HeaderHeight { get { return DateFont.Height * 2 + 6; } }

        // the view shown: the set one, else from the bars (a month before the first) or today
        private void View(out DateTime from, out DateTime to)
        {
            DateTime? first = GetStartTimeMinValueOfChartBars();
            // Example: no startTime and a first bar starting 31 Jan gives from = 1 Jan.
            from = startTime ?? (first.HasValue ? first.Value.AddDays(-30) : DateTime.Today.AddDays(-30));
            // An endTime not after from is ignored, and the range becomes from plus
            // ZoomIntervalTimeSpan (365 days by default).
            to = endTime.HasValue && endTime.Value > from ? endTime.Value : from + ZoomIntervalTimeSpan;
        }

        private float XOf(DateTime t, DateTime from, DateTime to)
        {
            // At least 1 so TimeOf never divides by zero when the control is narrower than the
            // label column.
            float width = Math.Max(1, ClientSize.Width - LeftWidth);
            // Example: 1 Jan to 11 Jan over 500 pixels puts 6 Jan at 110 + 0.5 * 500 = 360; times
            // outside the view map outside the area and OnPaint clamps them.
            return LeftWidth + (float)((t - from).TotalSeconds / (to - from).TotalSeconds) * width;
        }

        private DateTime TimeOf(int x, DateTime from, DateTime to)
        {
            float width = Math.Max(1, ClientSize.Width - LeftWidth);
            // Inverse of XOf: x = 360 in the example above gives 6 Jan.
            return from.AddSeconds((to - from).TotalSeconds * (x - LeftWidth) / width);
        }

        private void SetView(DateTime from, DateTime to)
        {
            // A one hour minimum span stops zooming down to zero or negative ranges.
            if (to - from < TimeSpan.FromHours(1)) to = from + TimeSpan.FromHours(1);
            // Writes the fields directly, so the Init range stays as it was.
            startTime = from;
            endTime = to;
            Invalidate();
        }

        private void Zoom(double factor, DateTime centre)
        {
            DateTime from, to;
            View(out from, out to);
            // Example: view 0..100 days, centre 40, factor 0.5 gives 20..70; the centre stays at
            // 40% of the width.
            double before = (centre - from).TotalSeconds, after = (to - centre).TotalSeconds;
            SetView(centre.AddSeconds(-before * factor), centre.AddSeconds(after * factor));
        }

        private DateTime Centre()
        {
            DateTime from, to;
            View(out from, out to);
            return from.AddSeconds((to - from).TotalSeconds / 2);
        }

        /// <summary>
        /// ZoomOut's factors are the inverses, so zooming in and then out restores the span unless
        /// the one hour minimum applied.
        /// </summary>
        public void ZoomIn(bool large) { Zoom(large ? 0.5 : 0.8, Centre()); }
        public void ZoomOut(bool large) { Zoom(large ? 2.0 : 1.25, Centre()); }

        /// <summary>
        /// Zooms keeping the time under the mouse where it is.
        /// </summary>
        public void ZoomInOnMouseOverDateScaleLine() { Zoom(0.8, MouseTime()); }
        public void ZoomOutOnMouseOverDateScaleLine() { Zoom(1.25, MouseTime()); }

        private DateTime MouseTime()
        {
            DateTime from, to;
            View(out from, out to);
            // In the label column, or with the pointer outside (-1), zooming uses the view's
            // centre.
            return lastMouse.X >= LeftWidth ? TimeOf(lastMouse.X, from, to) : Centre();
        }

        private void Scroll(double part)
        {
            DateTime from, to;
            View(out from, out to);
            // Shift by a fraction of the span, keeping its length: 0.1 of a 100 day view moves it
            // 10 days.
            double s = (to - from).TotalSeconds * part;
            SetView(from.AddSeconds(s), to.AddSeconds(s));
        }

        public void ScrollOneLeft() { Scroll(-0.1); }
        public void ScrollOneRight() { Scroll(0.1); }

        public void ScrollOneUp()
        {
            if (firstRow > 0) { firstRow--; Invalidate(); }
        }

        public void ScrollOneDown()
        {
            // MaxChartRowIndexValue serves as the row count, the same limit OnPaint uses.
            int rows = ChartRows != null ? ChartRows.MaxChartRowIndexValue : 0;
            // Whole rows fitting below the header, at least 1.
            int visible = Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight);
            // Scrolling stops once the last row is visible.
            if (firstRow + visible < rows) { firstRow++; Invalidate(); }
        }
        #endregion

        #region mouse
        // the row (chart row index) and bar at p
        private int RowAt(Point p)
        {
            if (p.Y < HeaderHeight) return -1;
            // Integer division: a point 45 pixels below the header is in row firstRow + 2.
            int row = firstRow + (p.Y - HeaderHeight) / RowHeight;
            return ChartRows != null && ChartRows.ContainsKey(row) ? row : -1;
        }

        private ChartBar BarAt(Point p)
        {
            foreach (ChartBar b in bars)
            {
                // Uses the corners saved by the last paint; bars not drawn then have IsDisplayed
                // false and cannot be hit, and the first match in list order wins.
                if (b.IsDisplayed && p.X >= b.TopLocation.Left.X && p.X <= b.TopLocation.Right.X &&
                    p.Y >= b.TopLocation.Left.Y && p.Y <= b.BottomLocation.Left.Y)
                    return b;
            }
            return null;
        }

        /// <summary>
        /// Takes the row and bar under the mouse pointer anew (after a context menu had the mouse).
        /// </summary>
        public void CapturePositions()
        {
            // Cursor.Position is in screen coordinates, hence the conversion.
            Hover(PointToClient(Cursor.Position));
        }

        private void Hover(Point p)
        {
            lastMouse = p;
            MouseOverVIndex_current = RowAt(p);
            ChartBar bar = BarAt(p);
            // Repaints only when the hovered bar changes, to swap its hover colour.
            if (bar != MouseOverRowValue) Invalidate();
            MouseOverRowValue = bar;
            MouseOverBarText = bar != null ? bar.BarText : "";
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Drags only after a press on a bar set dragStartX, with editing allowed and the left
            // button held.
            if (dragStartX >= 0 && selectedBar != null && AllowManualEditBar && e.Button == MouseButtons.Left)
            {
                DateTime from, to;
                View(out from, out to);
                // Start at press plus the time between the press x and the current x; with 100
                // days across 500 pixels, 50 pixels to the right adds 10 days.
                selectedBar.StartTime = dragStartTime + (TimeOf(e.X, from, to) - TimeOf(dragStartX, from, to));
                Invalidate();
            }
            Hover(e.Location);
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Hover(e.Location);
            // A press beside the bars clears the selection.
            selectedBar = BarAt(e.Location);
            // A left press always sets the focus, to null beside the bars; other buttons move the
            // focus only onto a bar.
            if (e.Button == MouseButtons.Left || selectedBar != null) focusedBar = selectedBar;
            if (selectedBar != null)
            {
                // Recorded even without AllowManualEditBar; OnMouseMove checks that flag before
                // dragging.
                dragStartX = e.X;
                dragStartTime = selectedBar.StartTime;
            }
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Ends any drag, whichever button is released.
            dragStartX = -1;
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            lastMouse = new Point(-1, -1);
            MouseOverVIndex_current = -1;
            MouseOverRowValue = null;
            MouseOverBarText = "";
            toolTip.Hide(this);
            Invalidate();
            base.OnMouseLeave(e);
        }
        #endregion

        #region painting
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            DateTime from, to;
            View(out from, out to);
            int top = HeaderHeight;

            // rows: highlight, label, separator
            int rowCount = ChartRows != null ? ChartRows.MaxChartRowIndexValue : 0;
            // Row numbers missing from ChartRows still get their separator line.
            for (int row = firstRow; row < rowCount; row++)
            {
                int y = top + (row - firstRow) * RowHeight;
                // Stops once a row would start below the visible area.
                if (y > ClientSize.Height) break;
                if (row == HighlightingRowIndex)
                    using (Brush b = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight))) g.FillRectangle(b, 0, y, ClientSize.Width, RowHeight);
                ChartRow chartRow;
                if (ChartRows.TryGetValue(row, out chartRow))
                {
                    int count = 0;
                    // Bar counts are recomputed on every paint by scanning all bars for each
                    // visible row.
                    foreach (ChartBar b in bars) if (b.RowIndex == row) count++;
                    chartRow.ChartBarCount = count;
                    g.DrawString(chartRow.RowText, RowFont, Brushes.Black, 3, y + (RowHeight - RowFont.Height) / 2);
                }
                g.DrawLine(Pens.Gray, 0, y + RowHeight, ClientSize.Width, y + RowHeight);
            }

            // The scale's grid lines go over the row backgrounds and under the bars.
            PaintScale(g, from, to);
            g.DrawLine(Pens.Black, LeftWidth, 0, LeftWidth, ClientSize.Height);

            // bars: each row's bars in start order, each up to the next one's start
            foreach (ChartBar b in bars) b.IsDisplayed = false;
            List<ChartBar> sorted = new List<ChartBar>(bars);
            sorted.Sort();
            Region clip = g.Clip;
            g.SetClip(new Rectangle(LeftWidth + 1, top, Math.Max(0, ClientSize.Width - LeftWidth - 1), Math.Max(0, ClientSize.Height - top)));
            foreach (ChartBar bar in sorted)
            {
                bar.ChartBarFollowOne = null;
                foreach (ChartBar next in sorted)
                {
                    // The follower is the first later-starting bar of the same row in sorted
                    // order; bars with equal starts never follow each other and both run to the
                    // next later start.
                    if (next != bar && next.RowIndex == bar.RowIndex && next.StartTime > bar.StartTime)
                    {
                        bar.ChartBarFollowOne = next;
                        break;
                    }
                }
                // Checked after the follower is set, so bars in rows scrolled off still get their
                // follower.
                if (bar.RowIndex < firstRow) continue;
                // A row's last bar runs to the end of the view.
                DateTime end = bar.ChartBarFollowOne != null ? bar.ChartBarFollowOne.StartTime : to;
                float x1 = Math.Max(LeftWidth, XOf(bar.StartTime, from, to));
                float x2 = Math.Min(ClientSize.Width, XOf(end, from, to));
                int y = top + (bar.RowIndex - firstRow) * RowHeight + BarMargin;
                // x2 <= x1 when the bar lies wholly outside the view after clamping.
                if (x2 <= x1 || y > ClientSize.Height) continue;
                RectangleF r = new RectangleF(x1, y, x2 - x1, RowHeight - 2 * BarMargin);
                bool hover = bar == MouseOverRowValue;
                using (Brush fill = new SolidBrush(hover ? bar.HoverColor : bar.Color)) g.FillRectangle(fill, r);
                g.DrawRectangle(bar == focusedBar ? Pens.Black : Pens.DimGray, r.X, r.Y, r.Width, r.Height);
                // Text wider than the bar is cut with an ellipsis, on one line.
                if (bar.ShowBarText && bar.BarText != null)
                    g.DrawString(bar.BarText, TimeFont, hover ? Brushes.White : Brushes.Black, r, new StringFormat() { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center });
                // Corners truncated to whole pixels, for BarAt's hit tests.
                bar.TopLocation.Left = new Point((int)r.Left, (int)r.Top);
                bar.TopLocation.Right = new Point((int)r.Right, (int)r.Top);
                bar.BottomLocation.Left = new Point((int)r.Left, (int)r.Bottom);
                bar.BottomLocation.Right = new Point((int)r.Right, (int)r.Bottom);
                bar.IsDisplayed = true;
            }
            // Restores the clip set in place of the chart area clip.
            g.Clip = clip;
            base.OnPaint(e);
        }

        // the date scale: a line and label at each day, month or year as the view's span allows
        private void PaintScale(Graphics g, DateTime from, DateTime to)
        {
            double days = (to - from).TotalDays;
            int width = Math.Max(1, ClientSize.Width - LeftWidth);
            // Width of a full date label plus a 6 pixel gap; maxTicks is how many fit side by
            // side.
            int labelWidth = (int)g.MeasureString("00.00.0000", DateFont).Width + 6;
            int maxTicks = Math.Max(1, width / labelWidth);
            Func<DateTime, DateTime> next;
            DateTime t;
            string format;
            // Takes the first step (day, week, month, quarter, year) whose tick count fits; e.g.
            // 365 days with maxTicks 8 skips day (365), week (52) and month (12) and uses quarters
            // (about 4); weeks start on Sunday, and 3650 days with maxTicks 4 gives 3 year steps.
            if (days / 1 <= maxTicks) { t = from.Date; next = d => d.AddDays(1); format = "dd.MM.yy"; }
            else if (days / 7 <= maxTicks) { t = from.Date.AddDays(-(int)from.DayOfWeek); next = d => d.AddDays(7); format = "dd.MM.yy"; }
            else if (days / 30 <= maxTicks) { t = new DateTime(from.Year, from.Month, 1); next = d => d.AddMonths(1); format = "MM.yyyy"; }
            else if (days / 91 <= maxTicks) { t = new DateTime(from.Year, from.Month, 1); next = d => d.AddMonths(3); format = "MM.yyyy"; }
            else { t = new DateTime(from.Year, 1, 1); int step = (int)Math.Ceiling(days / 365 / maxTicks); next = d => d.AddYears(step); format = "yyyy"; }

            g.DrawString(from.ToString("dd.MM.yyyy") + " - " + to.ToString("dd.MM.yyyy"), DateFont, Brushes.Black, LeftWidth + 3, 2);
            for (; t <= to; t = next(t))
            {
                // The aligned first tick can fall before from; such ticks are skipped.
                if (t < from) continue;
                float x = XOf(t, from, to);
                g.DrawLine(Pens.LightGray, x, HeaderHeight - 4, x, ClientSize.Height);
                // Tick labels go on the header's second line, just right of their line.
                g.DrawString(t.ToString(format), DateFont, Brushes.Black, x + 2, DateFont.Height + 4);
            }
            g.DrawLine(Pens.Black, 0, HeaderHeight, ClientSize.Width, HeaderHeight);
        }
        #endregion
    }
}
