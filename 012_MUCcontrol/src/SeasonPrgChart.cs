/*
 * Shows the season programs of every rule set as bars on a Gantt chart, one row per rule set, and
 * lets the user add, edit, remove and re-date them. The ListOfRulesSets setter rebuilds all rows
 * and bars from the rule sets, and each bar keeps a reference to its SeasonProgramm so that mouse
 * and menu handlers can read and change the record behind it. The context menu's Opening handler
 * records the row under the mouse and the bar to act on; the Add, Edit and Remove handlers then
 * use those values. Changes are written back into the rule-set dictionaries and reported to
 * listeners through the five events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using CommonData;

namespace MUCcontrol
{
    public partial class SeasonPrgChart : UserControl
    {
        /// <summary>
        /// Created by init; keyed by zero-based chart row, which is the rule-set index minus one.
        /// </summary>
        private ChartRows chartRows = null;
        /// <summary>
        /// The bar the Edit and Remove menu items act on; set only by the context menu's Opening
        /// handler, and only when the focused bar is also the bar under the mouse.
        /// </summary>
        private ChartBar selectedBar = null;
        private RuleList _listOfRulesSets = null;

        /// <summary>
        /// The bar picked by the last left click, so that clicking the same bar again does not
        /// raise OnSelectedSeasonPrgChanged a second time.
        /// </summary>
        public ChartBar selectedBar_prev = null;
        /// <summary>
        /// Key events are forwarded to this control only when it is a RuleSets instance.
        /// </summary>
        public Control Parent = null;

        /// <summary>
        /// Every ruleParIndex passed to these delegates is one-based, the chart row plus one.
        /// </summary>
        public delegate void OnRowIndexChangedDelegate(int ruleParIndex);
        public delegate void OnSelectedSeasonPrgChangedDelegate(SeasonProgramm seasonPrg);
        public delegate void OnSeasonPrgAddedDelegate(SeasonProgramm seasonPrg, int ruleParIndex);
        public delegate void OnSeasonPrgEditedDelegate(SeasonProgramm seasonPrg, int ruleParIndex);
        public delegate void OnSeasonPrgRemovedDelegate(SeasonProgramm seasonPrg, int ruleParIndex);

        public event OnRowIndexChangedDelegate OnRowIndexChanged;
        public event OnSelectedSeasonPrgChangedDelegate OnSelectedSeasonPrgChanged;
        public event OnSeasonPrgAddedDelegate OnSeasonPrgAdded;
        public event OnSeasonPrgEditedDelegate OnSeasonPrgEdited;
        public event OnSeasonPrgRemovedDelegate OnSeasonPrgRemoved;

        /// <summary>
        /// Holds the language applied last; the text fields below are filled by switchToLanguage.
        /// </summary>
        private string CurrentLanguageID = CommonResources.CurrentLanguageID;
        private string lang_rowText_part1;
        private string lang_rowText_part2;
        private string lang_seasonText;
        private string lang_seasonText_part1;
        private string lang_toolTipTextHeader_partA1;
        private string lang_toolTipTextBody_partA1;
        private string lang_toolTipTextBody_partA2;
        private string lang_toolTipTextBody_partA3;
        private string lang_toolTipTextBody_partA4;
        private string lang_toolTipTextHeader_partB1;
        private string lang_toolTipTextBody_partB1;
        private string lang_toolTipTextTail_partA1;

        /// <summary>
        /// Zero-based chart row under the mouse, read on left click and when the context menu
        /// opens; Add and Remove still use the value taken at menu opening.
        /// </summary>
        public int mouseOverVIndex_current = -1;
        /// <summary>
        /// The row last reported through OnRowIndexChanged; -1 means none, so the next valid row is
        /// always reported.
        /// </summary>
        public int mouseOverVIndex_prev = -1;

        private String messageBox_Title = "";
        private String messageBox_Info = "";

        public SeasonPrgChart()
        {
            // Subscribes to global language switches and unsubscribes when disposed, so a disposed
            // control is not called back on a later switch.
            this.InitializeComponent();

            Languages.onSwitchGlobalLanguageDelegate += new Languages.OnSwitchGlobalLanguageDelegate(this.switchToLanguage);
            Disposed += (s, e) => Languages.onSwitchGlobalLanguageDelegate -= this.switchToLanguage;
            // Loads the language-dependent strings before any row or bar text is built from them.
            switchToLanguage(CurrentLanguageID);

            labelInfoHeader.Visible = false;
            labelInfoBody.Text = "";

            // Turns off the designer's default of true, so bars can't be dragged until the
            // start-date check box is ticked.
            ganttChartSeasonPrg.AllowManualEditBar = false;
        }

        /// <summary>
        /// Fills the text fields for "DE" or "EN"; any other ID leaves them as they were, but the
        /// info tooltip and the component texts are still reloaded.
        /// </summary>
        public void switchToLanguage(string lanId)
        {
            CurrentLanguageID = lanId;
            switch (lanId)
            {
                case "DE":
                {
                    lang_seasonText = "Saisonprogramm";
                    lang_rowText_part1 = "Regelsatz";
                    lang_rowText_part2 = "(S-Prg. &Count)";
                    lang_seasonText_part1 = "SP";

                    lang_toolTipTextHeader_partA1 = "[b]Start bei:";
                    lang_toolTipTextBody_partA1 = "ddd - dd.MM.yyyy - HH:mm:ss";

                    lang_toolTipTextBody_partA2 = "Einzelaktion:";
                    lang_toolTipTextBody_partA3 = "Anzahl Tagesprogramme:";
                    lang_toolTipTextBody_partA4 = "Anzahl Tarif-Preiskombinationen:";
                    lang_toolTipTextHeader_partB1 = "[b]Ersetzt durch :";
                    lang_toolTipTextBody_partB1 = "ddd - dd.MM.yyyy - HH:mm:ss";
                    lang_toolTipTextTail_partA1 = "[b]Endet bei : endlos";

                    messageBox_Title = "Sind Sie sich sicher?";
                    messageBox_Info = "Wollen Sie den ausgewählten Datensatz aus dieser Ansicht entfernen?\n\nHinweis:\nDer Datensatz wird erst mit \"Übernehmen\" endgültig gelöscht.\n";
                    break;
                }
                case "EN":
                {
                    lang_seasonText = "Season program";
                    lang_rowText_part1 = "Rule set";
                    lang_rowText_part2 = "(S-Prg. &Count)";
                    lang_seasonText_part1 = "SP";

                    lang_toolTipTextHeader_partA1 = "[b]Start at:";
                    lang_toolTipTextBody_partA1 = "ddd - dd.MM.yyyy - HH:mm:ss";

                    lang_toolTipTextBody_partA2 = "Single action:";
                    lang_toolTipTextBody_partA3 = "Count of daily programs:";
                    lang_toolTipTextBody_partA4 = "Count of tariff-price combinations:";
                    lang_toolTipTextHeader_partB1 = "[b]Replaced by:";
                    lang_toolTipTextBody_partB1 = "ddd - dd.MM.yyyy - HH:mm:ss";
                    lang_toolTipTextTail_partA1 = "[b]End at : endless";

                    messageBox_Title = "Are you sure?";
                    messageBox_Info = "Do you want to remove the selected record from this view?\n\nNote:\nThe record will be deleted, after you have pressed Apply.\n";
                    break;
                }
            }
            
            // Reads the info icon's tooltip again from this control's resources, so the text
            // matches the current UI culture.
            System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(this.GetType());
            toolTipInfo.SetToolTip(pictureBoxInfo, Resources.GetString(pictureBoxInfo.Name + ".ToolTip"));

            ArrayList itemList = new ArrayList();
            itemList.Add(labelInfoBody);
            CommonResources.refreshComponentLanguages(this, itemList);
        }

        /// <summary>
        /// Sets the visible range to one year from now and builds a fresh, empty row dictionary
        /// shared with the chart.
        /// </summary>
        public void init()
        {
            GanttChart _ganttChart = this.ganttChartSeasonPrg;

            _ganttChart.StartTimeInit = DateTime.Now;
            _ganttChart.EndTimeInit = DateTime.Now + (new TimeSpan(365, 0, 0, 0));
            // clearAll and addSeasonPrgs both use chartRows, so init has to run before
            // ListOfRulesSets is first assigned.
            chartRows = new ChartRows();
            _ganttChart.ChartRows = chartRows;
        }
        /// <summary>
        /// Hands key events on to the owning RuleSets control; with any other parent, or none, they
        /// are dropped.
        /// </summary>
        public void onForwardingKeyEvents(object sender, KeyEventArgs e)
        {
            if (Parent != null && Parent is RuleSets)
            {
                ((RuleSets)Parent).onForwardingKeyEvents(sender, e);
            }
        }
        /// <summary>
        /// Empties the shared row dictionary and the chart's bars and clears the selection text;
        /// the caller must refresh the chart.
        /// </summary>
        public void clearAll()
        {
            chartRows.Clear();
            ganttChartSeasonPrg.ClearAll();
            this.labelInfoBody.Text = "";
        }
        /// <summary>
        /// Assigning null only stores it and leaves the chart as it is; a non-null list clears the
        /// chart and rebuilds every row.
        /// </summary>
        public RuleList ListOfRulesSets
        {
            get { return _listOfRulesSets; }
            set
            {
                _listOfRulesSets = value;
                if (_listOfRulesSets != null)
                {
                    GanttChart _ganttChart = this.ganttChartSeasonPrg;

                    clearAll();
                    // Rule sets flagged ToBeRemoved get no row, so their season programs vanish
                    // from the chart though they are still in the list.
                    foreach (RuleParameters ruleParameters in _listOfRulesSets.Values)
                    {
                        if (!ruleParameters.Status.ToBeRemoved)
                        {
                            addSeasonPrgs(ruleParameters.SeasonProgList, ruleParameters.index);
                        }
                    }
                    // The rebuild drops any previous selection, so listeners are told that nothing
                    // is selected.
                    if (OnSelectedSeasonPrgChanged != null)
                    {
                        OnSelectedSeasonPrgChanged(null);
                    }
                    _ganttChart.Refresh();
                }
            }
        }
        /// <summary>
        /// Builds one chart row for the rule set with one-based index rowIndex and adds a bar for
        /// each season program that is not flagged ToBeRemoved; indexes of zero or less are
        /// skipped.
        /// </summary>
        private void addSeasonPrgs(Dictionary<string, SeasonProgramm> seasonProgList, int rowIndex)
        {
            if (rowIndex > 0)
            {
                GanttChart _ganttChart = this.ganttChartSeasonPrg;
                ChartRow row = new ChartRow();
                String barText;
                ChartBar chartBar;

                // For example, rowIndex 3 gives chart row 2, labelled "Rule set 3 (S-Prg. &Count)"
                // in English.
                row.rowIndex = rowIndex - 1;
                row.RowText = lang_rowText_part1 + " " + rowIndex + " " + lang_rowText_part2;
                // A row already under this key is replaced, so calling this twice for one rule set
                // does not add a second row.
                if (chartRows.ContainsKey(row.rowIndex))
                {
                    chartRows.Remove(row.rowIndex);
                }
                chartRows.Add(row.rowIndex, row);

                foreach (SeasonProgramm season in seasonProgList.Values)
                {
                    if (!season.Status.ToBeRemoved)
                    {
                        // Single-action programs get a trailing " *", so index 4 shows as "SP 4 *"
                        // and otherwise as "SP 4".
                        if (season.Einzelaktion)
                        {
                            barText = (lang_seasonText_part1 + " " + season.index.ToString()) + " *";
                        }
                        else
                        {
                            barText = (lang_seasonText_part1 + " " + season.index.ToString());
                        }
                        // Bars have no end time of their own; the start comes from the stored UTC
                        // value, and each bar takes the row's next colour.
                        chartBar = new ChartBar(barText, Converter.UintUTCToDateTime(season.Startzeitpunkt), null, chartRows[row.rowIndex].nextColor(), Color.Blue, row.rowIndex);
                        // This back reference is what the click, drag, tooltip and remove handlers
                        // cast back to SeasonProgramm.
                        chartBar.objectStubRef = season;
                        _ganttChart.AddChartBar(chartBar);
                    }
                }
                _ganttChart.Refresh();
            }
        }
        /// <summary>
        /// Redraws only when the highlighted row actually changes, to avoid repainting on every
        /// call.
        /// </summary>
        public void highLightRow(int index)
        {
            if (ganttChartSeasonPrg != null && ganttChartSeasonPrg.HighlightingRowIndex != index)
            {
                ganttChartSeasonPrg.HighlightingRowIndex = index;
                ganttChartSeasonPrg.Refresh();
            }
        }
        /// <summary>
        /// Builds the tooltip for the bar under the mouse: start time, the single-action flag with
        /// the two counts, and the start of the bar that follows it, or an endless end when none
        /// does.
        /// </summary>
        private void ganttChartSeasonPrg_MouseMove(object sender, MouseEventArgs e)
        {
            List<string> toolTipText = new List<string>();
            GanttChart _ganttChart = (GanttChart)sender;
            ChartBar _chartBar = _ganttChart.focusedBar;
            bool refreshTooltip = false;

            if (_chartBar != null && _chartBar.BarText != null ||  _ganttChart.MouseOverBarText != null && _ganttChart.MouseOverBarText.Length > 0)
            {
                ChartBar MOChartBar = (ChartBar)_ganttChart.MouseOverRowValue;
                if (MOChartBar != null)
                {
                    // When some bar has focus, the tooltip is filled only while the mouse is over
                    // that same bar; with no focused bar, any bar under the mouse gets it.
                    if (_chartBar != null && _chartBar == MOChartBar || _chartBar == null)
                    {
                        toolTipText.Add(lang_toolTipTextHeader_partA1);
                        toolTipText.Add(MOChartBar.StartTime.ToString(lang_toolTipTextBody_partA1));
                        if (MOChartBar.objectStubRef != null && MOChartBar.objectStubRef is SeasonProgramm)
                        {
                            SeasonProgramm season = (SeasonProgramm)MOChartBar.objectStubRef;
                            toolTipText.Add(lang_toolTipTextBody_partA2 + " " + (season.Einzelaktion ? "\"TRUE\"" : "\"FALSE\""));
                            toolTipText.Add(lang_toolTipTextBody_partA3 + " " + season.tagesprogrammListeCount);
                            toolTipText.Add(lang_toolTipTextBody_partA4 + " " + season.tarifPreisListeCount);
                        }
                        if (MOChartBar.ChartBarFollowOne != null)
                        {
                            toolTipText.Add(lang_toolTipTextHeader_partB1);
                            toolTipText.Add("\"" + MOChartBar.ChartBarFollowOne.BarText + "\" - \"" + MOChartBar.ChartBarFollowOne.StartTime.ToString(lang_toolTipTextBody_partB1) + "\"");
                        }
                        else
                        {
                            toolTipText.Add(lang_toolTipTextTail_partA1);
                        }
                        refreshTooltip = true;
                    }
                }
            }
            else
            {
                toolTipText.Clear();
                refreshTooltip = true;
            }
            // When the mouse is over a bar other than the focused one, nothing is assigned and the
            // chart keeps its current tooltip.
            if (refreshTooltip)
            {
                _ganttChart.ToolTipTextTitle = _ganttChart.MouseOverBarText;
                _ganttChart.ToolTipText = toolTipText;
            }
        }
        /// <summary>
        /// Expects the mouse position in the parent's coordinates, since the bounds are offset by
        /// this control's Location; outside the chart and the zoom panel the wheel does nothing.
        /// </summary>
        public void OnMouseWheel(Object sender, MouseEventArgs e)
        {
            if (e.X > this.Location.X + ganttChartSeasonPrg.Location.X && e.Y > this.Location.Y + ganttChartSeasonPrg.Location.Y &&
                e.X < this.Location.X + ganttChartSeasonPrg.Location.X + ganttChartSeasonPrg.Size.Width && e.Y < this.Location.Y + ganttChartSeasonPrg.Location.Y + ganttChartSeasonPrg.Size.Height)
            {
                // Wheel forward zooms in around the date line under the mouse and scrolls one step
                // up and left; wheel back does the reverse.
                if (e.Delta > 0)
                {
                    ganttChartSeasonPrg.ZoomInOnMouseOverDateScaleLine();
                    ganttChartSeasonPrg.ScrollOneUp();
                    ganttChartSeasonPrg.ScrollOneLeft();
                }
                else
                {
                    ganttChartSeasonPrg.ZoomOutOnMouseOverDateScaleLine();
                    ganttChartSeasonPrg.ScrollOneDown();
                    ganttChartSeasonPrg.ScrollOneRight();
                }
            }
            else if (e.X > this.Location.X + panelZoom.Location.X && e.Y > this.Location.Y + panelZoom.Location.Y &&
                    e.X < this.Location.X + panelZoom.Location.X + panelZoom.Size.Width && e.Y < this.Location.Y + panelZoom.Location.Y + panelZoom.Size.Height)
            {
                if (e.Delta > 0)
                {
                    ganttChartSeasonPrg.ZoomIn(false);
                }
                else
                {
                    ganttChartSeasonPrg.ZoomOut(false);
                }
            }
        }
        /// <summary>
        /// Called when the edit dialog is confirmed; it needs both the bar and the season, rebuilds
        /// the bar text in the same way addSeasonPrgs does, and reports the one-based rule-set
        /// index.
        /// </summary>
        private void editSeasonPrg_OnOk(EditSeasonPrg editSeasonPrg)
        {
            ChartBar chartBar = editSeasonPrg.ChartBar;
            SeasonProgramm season = editSeasonPrg.SeasonPrg;

            if (chartBar != null && season != null)
            {
                if (season.Einzelaktion)
                {
                    chartBar.BarText = (lang_seasonText_part1 + " " + season.index.ToString()) + " *";
                }
                else
                {
                    chartBar.BarText = (lang_seasonText_part1 + " " + season.index.ToString());
                }
                chartBar.GanttChartRef.Refresh();

                if (OnSeasonPrgEdited != null)
                {
                    OnSeasonPrgEdited(season, chartBar.RowIndex + 1);
                }
            }
        }
        /// <summary>
        /// Called when the add dialog is confirmed; a null ChartBar marks add mode, and the season
        /// receives its index and id here before it goes into the rule set's dictionary.
        /// </summary>
        private void addSeasonPrg_OnOk(EditSeasonPrg addSeasonPrg)
        {
            ChartBar chartBar = addSeasonPrg.ChartBar;
            SeasonProgramm season = addSeasonPrg.SeasonPrg;
            if (chartBar == null && season != null)
            {
                int ruleParChartRow = addSeasonPrg.RowIndex;
                int ruleParIndex = ruleParChartRow + 1;
                RuleParameters ruleParameters = null;
                // Looks the rule set up by one-based index; unlike the menu's Opening handler,
                // this loop does not skip sets flagged ToBeRemoved.
                foreach (RuleParameters ruleParameters_Iter in ListOfRulesSets.Values)
                {
                    if (ruleParIndex == ruleParameters_Iter.index)
                    {
                        ruleParameters = ruleParameters_Iter;
                        break;
                    }
                }
                if (ruleParameters != null)
                {
                    // The same object already in the list is not added a second time.
                    if (!(ruleParameters.SeasonProgList.ContainsValue(season)))
                    {
                        // A negative result means no free number; the season is then dropped
                        // without a bar or an event.
                        int nextFreeIndex = ruleParameters.getNextFreeSeasonProg_NN("0x8181C7A003");
                        if (nextFreeIndex >= 0)
                        {
                            season.index = nextFreeIndex;
                            // The id is the prefix followed by the index in two uppercase hex
                            // digits, so index 10 gives a suffix of "0A".
                            season.Obis_Id = "0x8181C7A003" + nextFreeIndex.ToString("X2");

                            EditStatus editStatus = null;
                            SeasonProgramm seasonStub;
                            // An existing entry under the same id is replaced: the new season
                            // takes over its IsNew flag and is marked Edited; with no entry under
                            // that id, it counts as new.
                            if (ruleParameters.SeasonProgList.TryGetValue(season.Obis_Id, out seasonStub))
                            {
                                editStatus = seasonStub.Status;
                            }
                            if (ruleParameters.SeasonProgList.Remove(season.Obis_Id))
                            {
                                season.Status.IsNew = editStatus != null ? editStatus.IsNew : false;
                                season.Status.Edited = true;
                            }
                            else
                            {
                                season.Status.IsNew = true;
                            }

                            // Cleared so a season that takes the place of an entry flagged for
                            // removal is shown and kept.
                            season.Status.ToBeRemoved = false;
                            ruleParameters.SeasonProgList.Add(season.Obis_Id, season);

                            ChartRow chartRow;
                            // A bar is drawn only when the rule set has a row in the chart.
                            if (chartRows.TryGetValue(ruleParChartRow, out chartRow))
                            {
                                if (season.Einzelaktion)
                                {
                                    chartBar = new ChartBar(lang_seasonText_part1 + " " + season.index.ToString() + " *", Converter.UintUTCToDateTime(season.Startzeitpunkt), null, chartRows[chartRow.rowIndex].nextColor(), Color.Blue, chartRow.rowIndex);
                                }
                                else
                                {
                                    chartBar = new ChartBar(lang_seasonText_part1 + " " + season.index.ToString(), Converter.UintUTCToDateTime(season.Startzeitpunkt), null, chartRows[chartRow.rowIndex].nextColor(), Color.Blue, chartRow.rowIndex);
                                }
                                chartBar.objectStubRef = season;
                                this.ganttChartSeasonPrg.AddChartBar(chartBar);
                                chartBar.GanttChartRef.Refresh();
                            }

                            // Raised also when no row existed for the rule set and no bar was drawn.
                            if (OnSeasonPrgAdded != null)
                            {
                                OnSeasonPrgAdded(season, ruleParIndex);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A right click opens the bar menu at the cursor; a left click reports a row change and
        /// updates the selection text, but only while OnRowIndexChanged has a subscriber.
        /// </summary>
        private void ganttChartSeasonPrg_MouseClick(object sender, MouseEventArgs e)
        {
            ChartBar _selectedBar = ganttChartSeasonPrg.selectedBar;

            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip_ganttChart.Show(Cursor.Position);
            }
            else if (e.Button == MouseButtons.Left && OnRowIndexChanged != null)
            {
                mouseOverVIndex_current = ganttChartSeasonPrg.MouseOverVIndex_current;
                if (mouseOverVIndex_current >= 0)
                {
                    // The row event fires only when the row differs from the last one reported, so
                    // repeated clicks in one row raise it once.
                    if (mouseOverVIndex_prev != mouseOverVIndex_current && OnRowIndexChanged != null)
                    {
                        OnRowIndexChanged(mouseOverVIndex_current + 1);
                        mouseOverVIndex_prev = mouseOverVIndex_current;
                    }
                }
                else
                {
                    mouseOverVIndex_prev = -1;
                }

                if (_selectedBar != null && _selectedBar.objectStubRef != null && _selectedBar.objectStubRef is SeasonProgramm)
                {
                    SeasonProgramm season = (SeasonProgramm)_selectedBar.objectStubRef;
                    // A new bar fills the info label and raises the selection event; clicking the
                    // same bar again instead resets the reported row, so the next click in that
                    // row raises the row event again.
                    if (selectedBar_prev != _selectedBar)
                    {
                        this.labelInfoHeader.Visible = true;
                        this.labelInfoBody.Text = lang_rowText_part1 + " " + (_selectedBar.RowIndex+1) + " -> " + lang_seasonText + " " + season.index + "\n" + _selectedBar.StartTime.ToString(lang_toolTipTextBody_partA1) + "\n" + lang_toolTipTextBody_partA2 + " " + (season.Einzelaktion ? "\"TRUE\"" : "\"FALSE\"");
                        if (OnSelectedSeasonPrgChanged != null)
                        {
                            OnSelectedSeasonPrgChanged(season);
                        }
                        this.selectedBar_prev = _selectedBar;
                    }
                    else
                    {
                        mouseOverVIndex_prev = -1;
                    }
                }
                else
                {
                    this.labelInfoHeader.Visible = false;
                    this.labelInfoBody.Text = "";
                    if (OnSelectedSeasonPrgChanged != null)
                    {
                        OnSelectedSeasonPrgChanged(null);
                    }
                    selectedBar_prev = null;
                    mouseOverVIndex_prev = -1;
                }
            }
            // Takes focus so that key events reach this control after a click on the chart.
            this.Focus();
        }
        /// <summary>
        /// After a left-button drag, writes the bar's new start back into its season as a UTC
        /// value, but only while start-date editing is ticked and the date actually changed.
        /// </summary>
        private void ganttChartSeasonPrg_MouseUp(object sender, MouseEventArgs e)
        {
            ChartBar selectedBar = ganttChartSeasonPrg.selectedBar;
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            else if (e.Button == MouseButtons.Left && selectedBar != null)
            {
                if (selectedBar.objectStubRef != null && selectedBar.objectStubRef is SeasonProgramm)
                {
                    SeasonProgramm seasonPrg = (SeasonProgramm)selectedBar.objectStubRef;
                    if (checkBoxStartDateEdit.Checked && Converter.UintUTCToDateTime(seasonPrg.Startzeitpunkt) != selectedBar.StartTime)
                    {
                        seasonPrg.Startzeitpunkt = Converter.DateTimeUintUTC(selectedBar.StartTime);
                        seasonPrg.Status.Edited = true;
                    }
                }
            }
        }
        /// <summary>
        /// Asks the chart to capture positions whenever the menu closes, whichever item was chosen.
        /// </summary>
        private void contextMenuStrip_ganttChart_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            GanttChart _ganttChart = this.ganttChartSeasonPrg;
            _ganttChart.CapturePositions();
        }

        /// <summary>
        /// Works out which menu items apply to the spot that was right-clicked and saves the row
        /// and bar that the item handlers then use.
        /// </summary>
        private void contextMenuStrip_ganttChart_Opening(object sender, CancelEventArgs e)
        {
            GanttChart _ganttChart = this.ganttChartSeasonPrg;
            ChartBar _focusBar = _ganttChart.focusedBar;
            ChartBar chartBar;

            RuleParameters ruleParameters = null;
            mouseOverVIndex_current = ganttChartSeasonPrg.MouseOverVIndex_current;
            // A negative row, meaning the mouse is above no row, is treated as row 0, so Add then
            // targets rule set 1.
            if (mouseOverVIndex_current < 0)
            {
                mouseOverVIndex_current = 0;
            }
            if (_listOfRulesSets != null)
            {
                foreach (RuleParameters ruleParameters_Iter in _listOfRulesSets.Values)
                {
                    if (!ruleParameters_Iter.Status.ToBeRemoved && (ruleParameters_Iter.index == mouseOverVIndex_current + 1))
                    {
                        ruleParameters = ruleParameters_Iter;
                        break;
                    }
                }
            }
            if (ruleParameters != null)
            {
                int seasonProgs_Count = 0;
                foreach (SeasonProgramm seasonProgramm in ruleParameters.SeasonProgList.Values)
                {
                    if(!seasonProgramm.Status.ToBeRemoved)
                    {
                        seasonProgs_Count++;
                    }
                }
                // Add stays enabled only while the rule set holds fewer than 85 season programs
                // not flagged ToBeRemoved; at 85 or more it is disabled.
                if (seasonProgs_Count < 85)
                {
                    toolStripMenuItem_cBarAdd.Enabled = true;
                }
                else
                {
                    toolStripMenuItem_cBarAdd.Enabled = false;
                }
            }
            else
            {
                toolStripMenuItem_cBarAdd.Enabled = false;
            }

            // Cleared first so that Edit and Remove never act on a bar left over from an earlier
            // opening.
            selectedBar = null;
            toolStripMenuItem_cBarRemove.Enabled = false;
            toolStripMenuItem_cBarEdit.Enabled = false;
            if (_focusBar != null && _focusBar.BarText != null ||  _ganttChart.MouseOverBarText.Length > 0)
            {
                chartBar = (ChartBar)_ganttChart.MouseOverRowValue;
                // Edit and Remove are offered only when the focused bar is also the bar under the
                // mouse.
                if (chartBar != null && _focusBar != null && _focusBar == chartBar)
                {
                    selectedBar = chartBar;
                    toolStripMenuItem_cBarRemove.Enabled = true;
                    toolStripMenuItem_cBarEdit.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Opens the dialog without a season and with the row saved at menu opening; Show does not
        /// block, so the season is only added when addSeasonPrg_OnOk runs.
        /// </summary>
        private void toolStripMenuItem_cBarAdd_Click(object sender, EventArgs e)
        {
            EditSeasonPrg addSeasonPrg = new EditSeasonPrg();
            addSeasonPrg.Parent = this;
            addSeasonPrg.SeasonPrg = null;
            addSeasonPrg.RowIndex = this.mouseOverVIndex_current;
            addSeasonPrg.OnOK += new EditSeasonPrg.OnOKDelegate(addSeasonPrg_OnOk);
            addSeasonPrg.Show();
        }
        /// <summary>
        /// Hands the dialog the bar itself, so editSeasonPrg_OnOk can tell edit from add mode by a
        /// non-null ChartBar.
        /// </summary>
        private void toolStripMenuItem_cBarEdit_Click(object sender, EventArgs e)
        {
            if (selectedBar != null)
            {
                EditSeasonPrg editSeasonPrg = new EditSeasonPrg();
                editSeasonPrg.Parent = this;
                editSeasonPrg.ChartBar = selectedBar;
                editSeasonPrg.OnOK += new EditSeasonPrg.OnOKDelegate(editSeasonPrg_OnOk);
                editSeasonPrg.Show();
            }
        }
        /// <summary>
        /// Asks for confirmation, takes the bar off the chart, and only if that succeeds updates
        /// the rule set found from the row saved when the menu opened.
        /// </summary>
        private void toolStripMenuItem_cBarRemove_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this.messageBox_Info, this.messageBox_Title, MessageBoxButtons.OKCancel);
            if (result != DialogResult.OK)
            {
                return;
            }

            if (selectedBar != null)
            {
                if(ganttChartSeasonPrg.RemoveChartBar(selectedBar))
                {
                    if (selectedBar.objectStubRef != null && selectedBar.objectStubRef is SeasonProgramm)
                    {
                        SeasonProgramm seasonPrg = (SeasonProgramm)selectedBar.objectStubRef;
                        if (_listOfRulesSets != null)
                        {
                            foreach (RuleParameters rulePar in _listOfRulesSets.Values)
                            {
                                if (rulePar.index == mouseOverVIndex_current + 1)
                                {
                                    // A season that is still new is simply removed from the
                                    // dictionary; an existing one stays there but is flagged
                                    // ToBeRemoved, so it is deleted only on Apply.
                                    if (seasonPrg.Status.IsNew)
                                    {
                                        rulePar.SeasonProgList.Remove(seasonPrg.Obis_Id);
                                    }
                                    else
                                    {
                                        seasonPrg.Status.ToBeRemoved = true;
                                    }
                                    if (OnSeasonPrgRemoved != null)
                                    {
                                        OnSeasonPrgRemoved(seasonPrg, rulePar.index);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    ganttChartSeasonPrg.Refresh();
                }
            }
        }
        /// <summary>
        /// The zoom buttons step one level; the Max variants pass true to go to the limit in one
        /// step.
        /// </summary>
        private void buttonZoomIn_Click(object sender, EventArgs e)
        {
            ganttChartSeasonPrg.ZoomIn(false);
        }
        private void buttonZoomInMax_Click(object sender, EventArgs e)
        {
            ganttChartSeasonPrg.ZoomIn(true);
        }
        private void buttonZoomOut_Click(object sender, EventArgs e)
        {
            ganttChartSeasonPrg.ZoomOut(false);
        }
        private void buttonZoomOutMax_Click(object sender, EventArgs e)
        {
            ganttChartSeasonPrg.ZoomOut(true);
        }
        /// <summary>
        /// Lets bars be dragged only while the box is ticked; ganttChartSeasonPrg_MouseUp then
        /// writes a changed date back to the season.
        /// </summary>
        private void checkBoxStartDateEdit_CheckedChanged(object sender, EventArgs e)
        {
            ganttChartSeasonPrg.AllowManualEditBar = checkBoxStartDateEdit.Checked;
        }
        /// <summary>
        /// Turning the tooltip off and on again makes it show anew each time the mouse enters the
        /// icon.
        /// </summary>
        private void pictureBoxInfo_MouseEnter(object sender, EventArgs e)
        {
            toolTipInfo.Active = false;
            toolTipInfo.Active = true;
        }

        /// <summary>
        /// Opens the scaling dialog modally with the current range; the lower limits come from the
        /// earliest bar start and end, or from the chart's own limits when there are no bars.
        /// </summary>
        private void buttonScaling_Click(object sender, EventArgs e)
        {
            EditScaling editScalingDlg = new EditScaling();
            editScalingDlg.StartTime = ganttChartSeasonPrg.StartTimeInit;
            editScalingDlg.EndTime = ganttChartSeasonPrg.EndTimeInit;

            DateTime? startTimeMinValue = ganttChartSeasonPrg.GetStartTimeMinValueOfChartBars();
            if (!startTimeMinValue.HasValue)
            {
                startTimeMinValue = ganttChartSeasonPrg.startTimeMinValue;
            }
            DateTime? endTimeMinValue = ganttChartSeasonPrg.GetEndTimeMinValueOfChartBars();
            if (!endTimeMinValue.HasValue)
            {
                endTimeMinValue = ganttChartSeasonPrg.endTimeMinValue;
            }

            editScalingDlg.StartTimeMinValue = startTimeMinValue;
            editScalingDlg.EndTimeMinValue = endTimeMinValue;
            editScalingDlg.OnOK += new EditScaling.OnOKDelegate(editScaling_OnOK);
            editScalingDlg.ShowDialog();
        }
        /// <summary>
        /// Applies the new range only when both start and end are set; a half-filled dialog changes
        /// nothing.
        /// </summary>
        private void editScaling_OnOK(EditScaling caller)
        {
            if (caller != null)
            {
                DateTime? startTime = caller.StartTime;
                if (startTime != null)
                {
                    DateTime? endTime = caller.EndTime;
                    if (endTime != null)
                    {
                        ganttChartSeasonPrg.StartTimeInit = caller.StartTime;
                        ganttChartSeasonPrg.EndTimeInit = caller.EndTime;
                        ganttChartSeasonPrg.Refresh();
                    }
                }
            }
        }
    }
}
