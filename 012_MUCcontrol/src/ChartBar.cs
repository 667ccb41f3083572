/*
 * Holds the data for one bar: its start and end times, normal and hover colors, text, row and bar
 * indexes, and display flags. The constructor fills these through the properties and gives a
 * missing end time a default. CompareTo orders bars by start time alone, so sorting a list of bars
 * puts them in time order. TopLocation and BottomLocation each pair a left and right Point,
 * starting at the origin, for other code to set.
 */
using System;
using System.Drawing;

namespace MUCcontrol
{
	/// <summary>
	// class: ChartBar (used by GanttChart).
	// 
    // This is the class that defines the basic behavior and the underlying data model of the bars drawn within the
    // Chart.  The bars each plot a StartTime and an EndTime, and have a color, label, and row index.
    // This is used internally by the GanttChart to handle the underlying data model, and would 
    // not be used per se by a consumer of the GanttChart.
	/// </summary> 
	public class ChartBar : IComparable
	{
        /// <summary>
        /// These three are public fields rather than properties, and neither constructor sets them,
        /// so they stay null until assigned.
        /// </summary>
        public object objectStubRef;
        public GanttChart GanttChartRef;
        private DateTime _startValue;
        private DateTime _endValue;
        private Color _color;
        private Color _hoverColor;
        private string _barText;
        public ChartBar ChartBarFollowOne;
        /// <summary>
        /// Bar text shows by default and is hidden only when this is set false.
        /// </summary>
        private bool _showBarText = true;
        private int _rowIndex;
        private int _barIndex;
        private bool _hideFromMouseMove;
        private bool _isDisplayed = false;

        /// <summary>
        /// Holds the left and right points of one edge of the bar; both start at (0, 0).
        /// </summary>
        internal class Location
        {
            public Point Right {
                get {
                    return _right;
                }
                set {
                    _right = value;
                }
            }
            public Point Left {
                get {
                    return _left;
                }
                set {
                    _left = value;
                }
            }

            private Point _right = new Point(0, 0);
            private Point _left = new Point(0, 0);
        }
        /// <summary>
        /// Each bar creates its own pair of Location objects, so bars share points only if the
        /// setters assign one object to several bars.
        /// </summary>
        private Location _topLocation = new Location();
        private Location _bottomLocation = new Location();

        public ChartBar()
        {
        }

        /// <summary>
        /// fromTime must have a value, because reading Value on an empty nullable throws
        /// InvalidOperationException; a missing toTime becomes StartTime plus 30 days.
        /// </summary>
        public ChartBar(string barText, DateTime? fromTime, DateTime? toTime, Color color, Color hoverColor, int rowIndex)
        {
            BarText = barText;
            // StartTime is set before EndTime because the default end is computed from it.
            StartTime = fromTime.Value;
            if (!toTime.HasValue) {
                EndTime = (StartTime + new TimeSpan(30, 0, 0, 0));
            } else {
                EndTime = toTime.Value;
            }
            Color = color;
            HoverColor = hoverColor;
            RowIndex = rowIndex;
        }

        /// <summary>
        /// Only StartTime is compared, so two bars that start together return 0 whatever their end
        /// times or rows. Any other object, null included, returns -1, which ranks this bar first.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is ChartBar) 
            {
                ChartBar objChart = (ChartBar)obj;
                int result = 0;

                if (this.StartTime < objChart.StartTime)
                {
                    result = -1;
                }
                else if (this.StartTime > objChart.StartTime)
                {
                    result = 1;
                }
                return result;
            }
            else
            {
                return -1;
            }
        }

	    public DateTime StartTime {
	        get { return _startValue; }
	        set { _startValue = value; }
	    }

	    public DateTime EndTime {
	        get { return _endValue; }
	        set { _endValue = value; }
	    }

	    public Color Color {
	        get { return _color; }
	        set { _color = value; }
	    }

	    public Color HoverColor {
	        get { return _hoverColor; }
	        set { _hoverColor = value; }
	    }

	    public string BarText {
	        get { return _barText; }
	        set { _barText = value; }
	    }

        public bool ShowBarText {
            get { return _showBarText; }
            set { _showBarText = value; }
        }

	    public int RowIndex {
	        get { return _rowIndex; }
	        set { _rowIndex = value; }
	    }

        public int BarIndex {
            get { return _barIndex; }
            set { _barIndex = value; }
        }

        public bool HideFromMouseMove {
            get { return _hideFromMouseMove; }
            set { _hideFromMouseMove = value; }
        }
        /// <summary>
        /// False for a newly created bar until set.
        /// </summary>
        public bool IsDisplayed {
            get { return _isDisplayed; }
            set { _isDisplayed = value; }
        }

        internal Location TopLocation {
            get { return _topLocation; }
            set { _topLocation = value; }
        }

        internal Location BottomLocation {
            get { return _bottomLocation; }
            set { _bottomLocation = value; }
        }

	}
}
