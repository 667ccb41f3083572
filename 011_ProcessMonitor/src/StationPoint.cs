/*
 * Represents one labelled station marker on a Windows Forms control, keeping a name plus a tooltip
 * title and text for each language ID. Callers fill in names and tooltip strings, then attach a
 * control with setGUIObject, which wires up hover, leave and click handlers. A global language
 * switch calls switchToLanguage, which relabels the control, remeasures its text and records the
 * language ID in a static field shared by every instance. Hovering recolours the control and shows
 * the tooltip for that shared language. Leaving restores the colour, and clicking raises a static
 * event carrying the clicked point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommonData;
using System.Drawing;

namespace ProcessMonitor
{
    public class StationPoint
    {
        /// <summary>
        /// Shared by all instances and overwritten by any instance's switchToLanguage; hover
        /// handlers read it to pick the tooltip language.
        /// </summary>
        public static String CurrentLanguageID = "DE";
        /// <summary>
        /// The entry last applied to the tooltip, so repeated hovers in the same language skip
        /// reconfiguring it.
        /// </summary>
        private LanguageItem CurrentLanguageItem = null;
        public int posX = -1;
        public bool isFirst;
        public bool isLast;
        private Object guiObject = null;
        public Color color;
        /// <summary>
        /// Foreground colour saved when the hover starts, so it can be put back when the mouse
        /// leaves.
        /// </summary>
        public Color currentColor;
        /// <summary>
        /// Pixel size of the label, measured at the last language switch; it stays null until a
        /// switch finds an entry while a control is attached.
        /// </summary>
        public Size? currentTextRendererSize = null;
        public ToolTipIcon TOOLTIP_ICON = ToolTipIcon.Info;
        public bool TOOLTIP_IS_BALLOON = true;
        public int TOOLTIP_POPUP_TIMEOUT = 4000;
        public int TOOLTIP_AUTOMATIC_DELAY = 1000;
        public int TOOLTIP_POPUP_Y_OFFSET = -50;
        public static Color COLOR_FOCUSED = Color.Blue;
        public static Color COLOR_SUCCESS = Color.DarkGreen;
        public static Color COLOR_FAILED = Color.DarkRed;
        public static Color COLOR_NEUTRAL = Color.Black;
        public static Color COLOR_MOUSE_OVER = Color.Orange;

        public delegate void OnStationPointClickedDelegate(StationPoint sp);
        /// <summary>
        /// Static, so a single subscriber list serves every station point; handlers tell the points
        /// apart by the argument.
        /// </summary>
        public static event OnStationPointClickedDelegate onStationPointClickedDelegate;

        public void setGUIObject(Object guiObj)
        {
            guiObject = guiObj;
            // If guiObj is not a Control, the cast throws and the empty catch swallows it; the
            // object stays stored but gets no handlers.
            try
            {
                ((Control)guiObject).MouseHover += new EventHandler(showToolTip);
                ((Control)guiObject).MouseLeave += new EventHandler(hideToolTip);
                ((Control)guiObject).Click += new EventHandler(clickToolTip);
            }
            catch { }
        }

        public void showFocusedColor()
        {
            if (guiObject != null)
            {
                ((Control)guiObject).ForeColor = COLOR_FOCUSED;
            }
        }

        public void showCurrentColor()
        {
            if (guiObject != null)
            {
                ((Control)guiObject).ForeColor = color;
            }
        }

        public Object getGUIObject()
        {
            return guiObject;
        }

        private ToolTip toolTip;
        private Dictionary<String, LanguageItem> LanguageList;

        public StationPoint()
        {
            init();
        }

        public StationPoint(String lanId, String name)
        {
            init();
            addName(lanId, name);
        }

        public StationPoint(String lanId, String name, String toolTipTitle, String toolTipText)
        {
            init();
            addName(lanId, name);
            setToolTipInfo(lanId, toolTipTitle, toolTipText);
        }

        private void init()
        {
            posX = -1;
            LanguageList = new Dictionary<String, LanguageItem>();
            // Every new instance subscribes to the static language-switch event in
            // CommonData.Languages.
            CommonData.Languages.onSwitchGlobalLanguageDelegate += switchToLanguage;
        }

        public void switchToLanguage(String lanId)
        {
            // Stored before the lookup, so the shared ID changes even when this point has no entry
            // for lanId.
            CurrentLanguageID = lanId;
            LanguageItem languageItem;
            if (this.LanguageList.TryGetValue(lanId, out languageItem))
            {
                try 
                {
                    if (guiObject != null)
                    {
                        ((Control)guiObject).Text = languageItem.name;
                        // Measured after Text is assigned, so the size reflects the new language's
                        // name in the control's font.
                        currentTextRendererSize =
                            TextRenderer.MeasureText(((Control)guiObject).Text, ((Control)guiObject).Font);
                        setToolTipInfo(lanId, languageItem.toolTipTitle, languageItem.toolTipText);
                    }
                }
                catch { }
            }
        }

        public void addStationPointInfo(String lanId, String name, String toolTipTitle, String toolTipText)
        {
            addName(lanId, name);
            setToolTipInfo(lanId, toolTipTitle, toolTipText);
        }

        public void setToolTipInfo(String lanId, String toolTipTitle, String toolTipText)
        {
            if (toolTip == null)
            {
                toolTip = new ToolTip();
            }
            LanguageItem languageItem;
            // LanguageItem is a class, so the assignments below change the stored entry in place;
            // this expects addName to have created the entry for lanId first.
            LanguageList.TryGetValue(lanId, out languageItem);
            languageItem.toolTipTitle = toolTipTitle;
            languageItem.toolTipText = toolTipText;
        }

        /// <summary>
        /// lanId is ignored; one tooltip serves all languages, and it is null until setToolTipInfo
        /// has run.
        /// </summary>
        public ToolTip getToolTip(String lanId)
        {
            return toolTip;
        }

        private void showToolTip(Object sender, EventArgs e)
        {

            if (toolTip != null)
            {
                try
                {
                    // Saved before the override so hideToolTip can restore it; Refresh repaints
                    // the control at once.
                    currentColor = ((Control)guiObject).ForeColor;
                    ((Control)guiObject).ForeColor = COLOR_MOUSE_OVER;
                    ((Control)guiObject).Refresh();
                }
                catch { }
            }
            // Uses the static shared language rather than a per-instance one.
            showToolTip(CurrentLanguageID);
        }

        private void hideToolTip(Object sender, EventArgs e)
        {
            if (toolTip != null)
            {
                try
                {
                    // Restores only while the hover colour is still showing, so a colour set
                    // during the hover, for example by showFocusedColor, is kept.
                    if (((Control)guiObject).ForeColor == COLOR_MOUSE_OVER)
                    {
                        ((Control)guiObject).ForeColor = currentColor;
                    }
                    toolTip.Hide((Control)guiObject);
                }
                catch { }
            }
        }

        private void clickToolTip(Object sender, EventArgs e)
        {
            if (onStationPointClickedDelegate != null)
            {
                onStationPointClickedDelegate(this);
            }
        }

        public void showToolTip(String lanId)
        {
            LanguageItem languageItem;
            LanguageList.TryGetValue(lanId, out languageItem);
            if (toolTip != null)
            {
                try
                {
                    // Reference comparison: for example, the first hover in "DE" configures the
                    // tooltip, and it is reconfigured only after a switch to another ID with its
                    // own entry.
                    if (this.CurrentLanguageItem != languageItem)
                    {
                        toolTip.AutomaticDelay = TOOLTIP_AUTOMATIC_DELAY;
                        toolTip.ReshowDelay = TOOLTIP_AUTOMATIC_DELAY;
                        toolTip.AutoPopDelay = TOOLTIP_POPUP_TIMEOUT;
                        toolTip.IsBalloon = TOOLTIP_IS_BALLOON;
                        toolTip.ToolTipIcon = TOOLTIP_ICON;
                        toolTip.ToolTipTitle = languageItem.toolTipTitle;
                        toolTip.SetToolTip((Control)guiObject, languageItem.toolTipText);
                        this.CurrentLanguageItem = languageItem;
                    }
                    if (!toolTip.Active)
                    {
                        toolTip.Active = true;
                    }
                
                }
                catch { }
            }
        }

        public void addName(String lanId, String name)
        {
            // Replaces the whole entry, so addName("DE", "Press") after setToolTipInfo("DE", ...)
            // drops the DE tooltip title and text; the name must come before the tooltip info, as
            // in addStationPointInfo.
            LanguageList.Remove(lanId);
            LanguageItem newItem = new LanguageItem();
            newItem.name = name;
            LanguageList.Add(lanId, newItem);
        }

        public String getName(String lanId)
        {
            LanguageItem languageItem;
            LanguageList.TryGetValue(lanId, out languageItem);
            // An unknown language ID yields null rather than an exception.
            if (languageItem != null)
            {
                return languageItem.name;
            }
            return null;
        }

        private class LanguageItem
        {
            public String name;
            public String toolTipTitle;
            public String toolTipText;
        }
    }
}
