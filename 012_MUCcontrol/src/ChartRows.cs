/*
 * Dictionary of chart rows keyed by int that, after each Add or Remove, recomputes how many row
 * slots are needed as one more than the highest rowIndex present.
 */
using System.Collections.Generic;

namespace MUCcontrol
{
    public class ChartRows : System.Collections.Generic.Dictionary<int, ChartRow>
    {
        public int MaxChartRowIndexValue = -1;

        /// <summary>
        /// These hide rather than override the base methods, so only calls made through a ChartRows
        /// reference update the maximum.
        /// </summary>
        public new void Add( int key, ChartRow chartRow)
        {
            // Starts at 0, so an empty collection or rows with rowIndex -1 give 0; rowIndexes 0
            // and 2 give 3.
            MaxChartRowIndexValue = 0;

            base.Add(key, chartRow);
            foreach (ChartRow c in Values)
            {
                if (c.rowIndex + 1 > MaxChartRowIndexValue) MaxChartRowIndexValue = c.rowIndex + 1;
            }
        }

        public new bool Remove(int key)
        {
            bool result;

            MaxChartRowIndexValue = 0;

            result = base.Remove(key);
            foreach (ChartRow c in Values)
            {
                if (c.rowIndex + 1 > MaxChartRowIndexValue) MaxChartRowIndexValue = c.rowIndex + 1;
            }

            return result;
        
        }
    }
}
