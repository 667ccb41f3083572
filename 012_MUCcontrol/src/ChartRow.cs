/*
 * Holds per-row chart state: a bar count, a label whose "&Count" token is filled in with that
 * count, and a small allocator that hands out distinct colours from a fixed palette. The count
 * setter and the text setter both clear a shared flag. The RowText getter rebuilds and caches the
 * substituted label only when that flag is clear and the count is non-negative. Colours are
 * reserved by nextColor and handed back by freeColor, so callers should free each colour they stop
 * using or the palette is used up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MUCcontrol
{
    public class ChartRow
    {
        public int rowIndex = -1;

        /// <summary>
        /// -1 means no count has been set yet; while the count is negative, RowText returns the raw
        /// text without substitution.
        /// </summary>
        public int chartBarCount = -1;
        /// <summary>
        /// Last count seen by the setter, so setting the same value again keeps the cached label
        /// instead of rebuilding it.
        /// </summary>
        public int chartBarCountPrev = -1;
        /// <summary>
        /// True while rowTextReplaceds matches the current rowText and count; cleared by the
        /// RowText setter and by a changed ChartBarCount.
        /// </summary>
        bool isRrowTextReplaced = false;

        System.Drawing.Color[] colorPool = new System.Drawing.Color[] {
                                                                    System.Drawing.Color.LawnGreen,
                                                                    System.Drawing.Color.Red,
                                                                    System.Drawing.Color.Yellow,
                                                                    System.Drawing.Color.Aqua,
                                                                    System.Drawing.Color.Violet,

                                                                    System.Drawing.Color.OrangeRed,
                                                                    System.Drawing.Color.Orange,
                                                                    System.Drawing.Color.YellowGreen,
                                                                    System.Drawing.Color.SlateGray,
                                                                    System.Drawing.Color.Lavender,

                                                                    System.Drawing.Color.LightSkyBlue,
                                                                    System.Drawing.Color.RosyBrown,
                                                                    System.Drawing.Color.SpringGreen,
                                                                    System.Drawing.Color.DarkOrange,
                                                                    System.Drawing.Color.LightBlue,

                                                                    System.Drawing.Color.Magenta,
                                                                    System.Drawing.Color.SkyBlue,
                                                                    System.Drawing.Color.Indigo,
                                                                    System.Drawing.Color.Silver,
                                                                    System.Drawing.Color.Teal,

                                                                    System.Drawing.Color.SaddleBrown,
                                                                    System.Drawing.Color.Turquoise,
                                                                    System.Drawing.Color.WhiteSmoke,
                                                                    System.Drawing.Color.Tomato,
                                                                    System.Drawing.Color.SaddleBrown,

                                                                    System.Drawing.Color.Sienna,
                                                                    System.Drawing.Color.SlateGray,
                                                                    System.Drawing.Color.Pink,
                                                                    System.Drawing.Color.Thistle,
                                                                    System.Drawing.Color.MediumVioletRed
                                                                  };

        /// <summary>
        /// Colours currently handed out; nextColor adds to it and freeColor removes from it.
        /// </summary>
        List<System.Drawing.Color> usedColor = new List<System.Drawing.Color>();

        public void freeColor(System.Drawing.Color color)
        { 
           // List.Remove drops only the first matching entry and does nothing if the colour is not
           // in the list.
           usedColor.Remove(color);
        }

        public System.Drawing.Color nextColor()
        {
            
            // Scans the palette in order and reserves the first entry not in use, so the lowest
            // freed slot is reused first; e.g. with LawnGreen and Red taken, Yellow is returned.
            for (int i = 0; i < colorPool.Length; i++ )
            {
                if (!usedColor.Contains(colorPool[i]))
                { 
                   usedColor.Add(colorPool[i]);
                   return colorPool[i];
                }
            }
            
               //panic!
            return System.Drawing.Color.WhiteSmoke;
        }
                
        public int ChartBarCount
        {
            get
            {
                return chartBarCount;
            }
            set
            {   chartBarCount = value;
                // Only a changed value invalidates the cached label; setting 5 twice in a row
                // substitutes once.
                if (chartBarCount != chartBarCountPrev)
                { 
                    isRrowTextReplaced = false;
                    chartBarCountPrev = chartBarCount;
                    
                }
            }
        }

        string rowText = "";
        string rowTextReplaceds = "";
        public string RowText
        {
            get
            {
                // Substitutes on read rather than on write: with rowText "Bars: &Count" and count
                // 3 this yields "Bars: 3", which is cached until a setter clears the flag.
                if ((!isRrowTextReplaced) && (ChartBarCount >= 0))
                {
                    rowTextReplaceds = rowText.Replace("&Count", ChartBarCount.ToString());
                    isRrowTextReplaced = true;
                }

                if (isRrowTextReplaced)
                    return rowTextReplaceds;
                else 
                    return rowText;
            }
            set
            {    rowText = value;
                 // New text needs a fresh substitution on the next read.
                 isRrowTextReplaced = false;
            }
        }
    }
}
