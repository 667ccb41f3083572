/*
 * Implements an editor window for a nested rule-set structure, shown as five linked grids plus a
 * season-program chart, where every change stays in memory until the host writes it. The host
 * fills ListOfRulesSets, ruleDefineList, actionDefineList and Parent. fillRuleSets then lists the
 * rule sets and hands the same list to the chart. Selecting a rule set fills its server ids; the
 * chart reports the chosen season program, which fills the day programs; a day program fills its
 * rule/action lists, and one of those fills its actions. The selected* properties hold each
 * level's current choice, pass null down to the levels below and toggle the add buttons. Edit
 * dialogs report back through OnOK callbacks that insert new entries under the next free index and
 * Obis_Id; removals either drop new entries or set ToBeRemoved, which every fill method skips.
 */
using CommonData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MUCcontrol
{
    /// <summary>
    /// Dies ist nicht mehr als Standalone-Anwendung lauffähig.
    /// Es wird innerhalb der Saison- und Regelverwaltung als Fenster verwendet (siehe “UC_SaisonRules”).
    /// Das Öffnende Programm/Usercontrol muss für folgendes sorgen:
    /// - Anzeigen (Show)
    /// - die Werte ListOfRulesSets, ruleDefineList und actionDefineList besetzen
    /// - Knopf zum Schreiben der Übergebenenen Werte
    /// - Events zum Weiterleiten von keyDown-Events (Funktion/Methode “onForwardingKeyEvents” im Hauptfenster aufrufen)
    /// </summary>
    /// 
    public partial class RuleSets : Form
    {
        /// <summary>
        /// Signature for a callback that receives the calling RuleSets form as its only argument.
        /// </summary>
        public delegate void OnOKDelegate(RuleSets caller);

        // per Delegate-Funktion von außen zu setzende Variable
        private RuleList _listOfRulesSets;
        /// <summary>
        /// Looked up by rule key in fillRuleNActionList to build the tooltip of the rule cell, and
        /// handed to every EditRuleNActionList opened for a rule/action list; it has to be set
        /// before those grids are filled.
        /// </summary>
        public RuleDefineList ruleDefineList;
        /// <summary>
        /// Looked up by action id in fillActions to build the tooltip of the action cell, and
        /// handed to EditRuleNActionList as ActionDefinitionList when an action is added or edited.
        /// </summary>
        public ActionList actionDefineList;
        /// <summary>
        /// Public field that hides the inherited Control.Parent inside this class, so every use of
        /// Parent below reads this field. The OK button and all key forwarding reach the host only
        /// through it, and they expect a UC_SaisonRules.
        /// </summary>
        public UserControl Parent;

        // Felder zum Sammeln und Anzeigen der Informationen
        private RuleParameters _selectedRulePar;
        /// <summary>
        /// Backing fields of the selected* properties further down. Each one holds the entry picked
        /// at one level of the hierarchy. The handlers find it by matching the index in column 0 of
        /// a grid row against the entries of the level above it.
        /// </summary>
        private RuleSetServerId _selectedServerId;
        /// <summary>
        /// Set only through selectedSeasonPrgChanged, seasonPrgRemoved and the rule-set removal.
        /// The grids themselves never choose a season program; the chart does.
        /// </summary>
        private SeasonProgramm _selectedSeasonPrg;
        private Tagesprogramm _selectedTagesPrg;
        private RegelUndAktionslisten _selectedRuleNActionList;
        private RegelAktion _selectedRegelAktionsList;

        /// <summary>
        /// Holds the id of the active language. The fill methods and info-text builders check only
        /// for "DE"; any other id takes their English branch.
        /// </summary>
        private string CurrentLanguageID = CommonResources.CurrentLanguageID;
        /// <summary>
        /// True only while fillRuleSets clears and rebuilds the rule-set rows. During that time
        /// dataGridViewRuleSets_SelectionChanged returns at once, so the intermediate selections do
        /// not clear selectedRulePar or refill the server-id grid row by row.
        /// </summary>
        private bool blockDataGridViewRuleSetsEvent;
        /// <summary>
        /// Title and body of the confirmation box shown by all four remove buttons. They stay empty
        /// until switchToLanguage runs with "DE" or "EN".
        /// </summary>
        private string messageBox_Title = "";
        private string messageBox_Info = "";

        #region Initialisierung

        /// <summary>
        /// Builds the controls, joins the global language switch, connects the chart's callbacks to
        /// the handlers below and applies the current language once.
        /// </summary>
        public RuleSets()
        {
            // Must come first, because every later line uses seasonPrgChart or a control that this
            // call creates.
            InitializeComponent();

            // Event-Handler zuweisen, um bei einem Sprachwechsel nachziehen zu können
            Languages.onSwitchGlobalLanguageDelegate += new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);

            // The chart is initialised before its events are wired, so none of the handlers below
            // run against a chart that is only half set up.
            seasonPrgChart.init();
            seasonPrgChart.Parent = this;
            // The chart reports which rule-set row it points at, which season program is selected,
            // and added, edited or removed season programs. Each report leads to a refill of the
            // matching grids here.
            seasonPrgChart.OnRowIndexChanged += new SeasonPrgChart.OnRowIndexChangedDelegate(rowChartIndexChanged);
            seasonPrgChart.OnSelectedSeasonPrgChanged += new SeasonPrgChart.OnSelectedSeasonPrgChangedDelegate(selectedSeasonPrgChanged);
            seasonPrgChart.OnSeasonPrgAdded += new SeasonPrgChart.OnSeasonPrgAddedDelegate(seasonPrgAdded);
            seasonPrgChart.OnSeasonPrgEdited += new SeasonPrgChart.OnSeasonPrgEditedDelegate(seasonPrgEdited);
            seasonPrgChart.OnSeasonPrgRemoved += new SeasonPrgChart.OnSeasonPrgRemovedDelegate(seasonPrgRemoved);

            // mouse-wheel-event im chart einschieben...
            this.MouseWheel += new MouseEventHandler(OnMouseWheel);
            
            // Called last, once all controls exist, so the language refresh can reach every
            // component.
            switchToLanguage(CurrentLanguageID);
        }

        /// <summary>
        /// Delegate removal matches by target and method. The new delegate built here therefore
        /// removes the instance added in the constructor.
        /// </summary>
        ~RuleSets()
        {
            Languages.onSwitchGlobalLanguageDelegate -= new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        /// <summary>
        /// Text der Controls einsetzen und andere, sprachabhängige Werte (Collections) besetzen.
        /// Wird am Anfang und beim Sprachwechsel aufgerufen.
        /// </summary>
        public void switchToLanguage(string lanId)
        {
            // Stored before the switch, so the next grid fill uses the new language even for an id
            // that the switch does not handle.
            CurrentLanguageID = lanId;
            // Only "DE" and "EN" change the confirmation texts. Any other id leaves the previous
            // texts in place.
            switch (lanId)
            {
                case "DE":
                    messageBox_Title = "Sind Sie sich sicher?";
                    messageBox_Info = "Wollen Sie den ausgewählten Datensatz aus dieser Ansicht entfernen?" + "\n\n" + "Hinweis:" + "\n" + "Der Datensatz wird erst mit \"Übernehmen\" endgültig gelöscht." + "\n";
                    break;
                case "EN":
                    messageBox_Title = "Are you sure?";
                    messageBox_Info = "Do you want to remove the selected record from this view?" + "\n\n" + "Note:" + "\n" + "The record will be deleted, after you have pressed Apply." + "\n";
                    break;
                default:
                    break;
            }

            // Rows already in the grids keep the "Bearbeiten"/"Edit" labels and category texts
            // they were built with. Only the next fill uses the new language.
            CommonResources.refreshComponentLanguages(this, null);
        }

        #endregion

        #region Show, Hide, Key-Events

        /// <summary>
        /// Tarnungsversuch, das dieser void sich unsichtbar machen kann. Begründung:
        /// Im Saison_und_Regeln-Usercontrol wird beim wechselnden Fokus immer die 
        /// Funktion WriteButtonEnableVisible() aufgerufen. Würde das RuleSets aber
        /// über Hide() versteckt, kann aber trotzdem diese Funktion ausgeführt werden. 
        /// So gesehen ein Bug...
        /// Also werden die beiden Properties Opacity und ShowInTaskbar ebenfalls von
        /// Show() und Hide() leicht modifiziert...        
        /// </summary>
        public new void Hide() 
        {
            // Any exception from the property changes or from base.Hide is swallowed, so callers
            // such as buttonBack_Click never see one.
            try
            {
                // Opacity and ShowInTaskbar are changed before hiding, so the form stays invisible
                // and out of the taskbar even while the host still treats it as open.
                this.Opacity = 0;
                this.ShowInTaskbar = false;
                base.Hide(); 
            }
            catch { }
        }

        /// <summary>
        /// Counterpart of the Hide above. It restores full opacity and the taskbar entry, shows the
        /// form and brings it in front of the other windows, and it swallows any exception.
        /// </summary>
        public new void Show() 
        {
            try
            {
                this.Opacity = 1;
                this.ShowInTaskbar = true; 
                base.Show();
                this.BringToFront();
            }
            catch { }
        }

        /// <summary>
        /// DataGridView und Children-Controls haben größtenteils die KeyPreview-Property nicht, 
        /// deshalb muss das AufrufEvent hier untergebracht und an den Parent weitergegeben werden.
        /// </summary>
        public void onForwardingKeyEvents(object sender, KeyEventArgs e)
        {
            // The type test also rejects null. A host of any other type therefore does not receive
            // the key event.
            if (this.Parent != null && this.Parent is UC_SaisonRules)
            {
                ((UC_SaisonRules)this.Parent).onForwardingKeyEvents(sender, e);
            }
        }

        #endregion

        #region var-Getter/Setter

        /// <summary>
        /// Entry point for the host. Setting a list rebuilds the rule-set grid and gives the same
        /// reference to the chart.
        /// </summary>
        public RuleList ListOfRulesSets
        {
            get { return _listOfRulesSets; }
            set
            {
                // The field is stored even when the value is null.
                _listOfRulesSets = value;

                // With null nothing is refreshed: the grids keep their old rows and the chart
                // keeps its previous list.
                if (_listOfRulesSets != null)
                {
                    // Rebuilt without a focus entry, so no rule set is selected afterwards and the
                    // server-id grid stays empty.
                    fillRuleSets();

                    // In diese wird zwar nur gelesen, aber im dazu 
                    // muss immer die die Referenz der listOfRulesSets aktualisisert werden,
                    // sie kann nach dem Lese-Vorgang auch null werden...
                    seasonPrgChart.ListOfRulesSets = _listOfRulesSets;
                }
            }
        }

        /// <summary>
        /// Current rule set, set by dataGridViewRuleSets_SelectionChanged.
        /// </summary>
        public RuleParameters selectedRulePar
        {
            get { return _selectedRulePar; }
            set 
            {
                _selectedRulePar = value;

                // Null passes down to selectedServerId, which disables the add-server-id button. A
                // rule set that is set again only re-checks the row limit of the rule-set grid.
                if (_selectedRulePar == null)
                {
                    selectedServerId = null;
                }
                else
                {
                    checkRuleSetsCount();
                }
            }
        }

        /// <summary>
        /// Current server id inside selectedRulePar.
        /// </summary>
        public RuleSetServerId selectedServerId
        {
            get { return _selectedServerId; }
            set 
            {
                _selectedServerId = value;

                // Null disables adding server ids. A non-null value re-enables it while the
                // server-id grid has fewer than 32 rows.
                if (_selectedServerId == null)
                {
                    buttonAddServerId.Enabled = false;
                }
                else
                {
                    checkServerIdCount();
                }
            }
        }

        /// <summary>
        /// Current season program, as reported by the chart.
        /// </summary>
        public SeasonProgramm selectedSeasonPrg
        {
            get { return _selectedSeasonPrg; }
            set
            {
                _selectedSeasonPrg = value;

                // Only null passes down here. A non-null value leaves the lower levels alone;
                // fillTagesPrgs decides the day-program button.
                if (_selectedSeasonPrg == null)
                {
                    selectedTagesPrg = null;
                }
            }
        }

        /// <summary>
        /// Current day program inside selectedSeasonPrg.
        /// </summary>
        public Tagesprogramm selectedTagesPrg
        {
            get { return _selectedTagesPrg; }
            set
            {
                _selectedTagesPrg = value;

                // Null disables adding day programs and passes down, clearing the rule/action list
                // selection and through it the action selection.
                if (_selectedTagesPrg == null)
                {
                    buttonAddTP.Enabled = false;
                    selectedRuleNActionList = null;
                }
                else
                {
                    checkTPCount();
                }
            }
        }

        /// <summary>
        /// Current rule/action list inside selectedTagesPrg.
        /// </summary>
        public RegelUndAktionslisten selectedRuleNActionList
        {
            get { return _selectedRuleNActionList; }
            set
            {
                _selectedRuleNActionList = value;

                // Null disables adding rule/action lists and clears the selected action. A
                // non-null value re-checks the 254-row limit of the rule-list grid.
                if (_selectedRuleNActionList == null)
                {
                    buttonAddRuleList.Enabled = false;
                    selectedRegelAktionsList = null;
                }
                else
                {
                    checkRuleListCount();
                }
            }
        }

        /// <summary>
        /// Current action inside selectedRuleNActionList.
        /// </summary>
        public RegelAktion selectedRegelAktionsList
        {
            get { return _selectedRegelAktionsList; }
            set
            {
                _selectedRegelAktionsList = value;

                // Null disables adding actions. A non-null value re-enables it while the action
                // grid has fewer than 16 rows.
                if (_selectedRegelAktionsList == null)
                {
                    buttonAddActionList.Enabled = false;
                }
                else
                {
                    checkActionListCount();
                }
            }
        }

        #endregion

        #region Save, Button-Visible

        /// <summary>
        /// Used by the host to control the OK button. Visibility and enabled state are set
        /// separately, so the button can be shown but disabled.
        /// </summary>
        public void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            this.buttonOk.Visible = visible;
            this.buttonOk.Enabled = enabled;
        }

        /// <summary>
        /// Counts grid rows, not day programs. A day program with several weekday bits fills
        /// several rows, so 31 rows enables the add button and 32 disables it, even if fewer
        /// programs exist.
        /// </summary>
        private void checkTPCount()
        {
            if (dataGridViewTP.RowCount < 32)
            {
                buttonAddTP.Enabled = true;
            }
            else
            {
                buttonAddTP.Enabled = false;
            }
        }
         
        /// <summary>
        /// Grid rows exist only for entries not flagged ToBeRemoved, so flagged rule sets do not
        /// count. With 253 rows adding is still possible; with 254 it is not.
        /// </summary>
        private void checkRuleSetsCount()
        {
            if (dataGridViewRuleSets.RowCount < 254)
            {
                buttonAddRuleSet.Enabled = true;
            }
            else
            {
                buttonAddRuleSet.Enabled = false;
            }
        }

        /// <summary>
        /// Adding server ids stays possible while the grid shows fewer than 32 entries that are not
        /// flagged.
        /// </summary>
        private void checkServerIdCount()
        {
            if (dataGridViewServerId.RowCount < 32)
            {
                buttonAddServerId.Enabled = true;
            }
            else
            {
                buttonAddServerId.Enabled = false;
            }
        }

        /// <summary>
        /// Adding actions stays possible while the grid shows fewer than 16 entries; for example,
        /// 15 rows keeps the button enabled.
        /// </summary>
        private void checkActionListCount()
        {
            if (dataGridViewActionList.RowCount < 16)
            {
                buttonAddActionList.Enabled = true;
            }
            else
            {
                buttonAddActionList.Enabled = false;
            }
        }

        /// <summary>
        /// Same 254-row cut-off as for rule sets, applied to the rule/action lists of the current
        /// day program.
        /// </summary>
        private void checkRuleListCount()
        {
            if (dataGridViewRuleList.RowCount < 254)
            {
                buttonAddRuleList.Enabled = true;
            }
            else
            {
                buttonAddRuleList.Enabled = false;
            }
        }

        #endregion

        #region m-w-event

        /// <summary>
        /// Wired to the form's own MouseWheel event in the constructor, so wheel input the form
        /// receives is handed to the chart.
        /// </summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (seasonPrgChart != null)
            {
                seasonPrgChart.OnMouseWheel(sender, e);
            }
        }

        #endregion

        #region seasonPrgChart-Event-Handler

        /// <summary>
        /// Called by the chart with the index of a rule set. The matching entry is found by a
        /// linear scan over ListOfRulesSets.
        /// </summary>
        public void rowChartIndexChanged(int ruleParIndex)
        {
            foreach (RuleParameters ruleParameter in ListOfRulesSets.Values)
            {
                if (ruleParameter.index == ruleParIndex)
                {
                    // Refilling rebuilds the grid and selects that row, which then fills the
                    // server ids and highlights the chart row. It is skipped when that rule set is
                    // already selected, so the current selections stay in place.
                    if (this.selectedRulePar != ruleParameter) fillRuleSets(ruleParameter);
                    break;
                }
            }
        }

        /// <summary>
        /// Does nothing for a null or empty grid, so callers can clear without checking first.
        /// </summary>
        private void clearDataGridView(DataGridView dgv)
        {
            if (dgv != null && dgv.Rows.Count > 0)
            {
                dgv.Rows.Clear();
            }
        }

        /// <summary>
        /// Called by the chart when the selected season program changes or is cleared.
        /// </summary>
        public void selectedSeasonPrgChanged(SeasonProgramm seasonPrg)
        {
            if (seasonPrg != null)
            {
                // The same program reported again causes no refill, so the selected day program
                // and the grids below it stay as they are.
                if (this.selectedSeasonPrg != seasonPrg)
                {
                    this.selectedSeasonPrg = seasonPrg;
                    // The day-program grid is built from the new program's TagesprogrammListe.
                    // fillTagesPrgs also empties the rule-list grid.
                    fillTagesPrgs(seasonPrg.TagesprogrammListe);
                }
            }
            else
            {
                // With null, the property setter clears the day-program, rule-list and action
                // selections one after another.
                if (this.selectedSeasonPrg != seasonPrg)
                {
                    this.selectedSeasonPrg = seasonPrg;
                }

                // The three dependent grids are emptied even if the selection was already null, so
                // no rows of an earlier program remain.
                clearDataGridView(dataGridViewTP);
                clearDataGridView(dataGridViewActionList);
                clearDataGridView(dataGridViewRuleList);
            }
        }

        /// <summary>
        /// The counts in the rule-set grid depend on the season programs, so the grid is rebuilt.
        /// No focus is passed, so the rule-set selection is lost.
        /// </summary>
        public void seasonPrgAdded(SeasonProgramm seasonPrg, int ruleParIndex)
        {
            // reset und neu
            fillRuleSets();
        }

        /// <summary>
        /// Same rebuild as for an added program, because an edit may change what the count column
        /// shows.
        /// </summary>
        public void seasonPrgEdited(SeasonProgramm seasonPrg, int ruleParIndex)
        {
            // reset und neu
            fillRuleSets();
        }

        /// <summary>
        /// Removal may change the count column and may take away the program the lower grids are
        /// showing.
        /// </summary>
        public void seasonPrgRemoved(SeasonProgramm seasonPrg, int ruleParIndex)
        {
            // When the removed program is the selected one, the setter clears the day-program,
            // rule-list and action selections, so no grid keeps working on a removed program.
            if (this.selectedSeasonPrg != null && this.selectedSeasonPrg == seasonPrg)
            {
                this.selectedSeasonPrg = null;
            }

            // reset und neu
            fillRuleSets();
        }

        #endregion

        #region dataGridView-Fill

        /// <summary>
        /// Rebuild without a focus entry.
        /// </summary>
        private void fillRuleSets()
        {
            fillRuleSets(null);
        }

        /// <summary>
        /// Befüllt das Grid mit allen Einträgen die nicht "gelöscht" sind.
        /// </summary>
        private void fillRuleSets(RuleParameters rpFocus)
        {
            // Set before the first row change and reset before the selection is set. See the field
            // comment.
            this.blockDataGridViewRuleSetsEvent = true;
            // Server ids belong to the selected rule set, so they are cleared with it. They are
            // filled again only when a focus row gets selected below.
            clearDataGridView(dataGridViewRuleSets);
            clearDataGridView(dataGridViewServerId);

            // rowFocus stays -1 unless the focus entry gets a row. rowIndex always holds the index
            // of the last added row.
            int rowFocus = -1;
            int rowIndex = -1;

            // Both buttons start disabled. checkRuleSetsCount at the end enables adding, and
            // removing is enabled only when a focus row is selected.
            this.buttonAddRuleSet.Enabled = false;
            this.buttonRemoveRuleSet.Enabled = false;
            
            foreach (RuleParameters rpValue in ListOfRulesSets.Values)
            {
                // An exception from one entry, such as a missing child list, skips that entry and
                // the loop goes on with the next.
                try
                {
                    // A flagged rule set gets no row, and its children are not counted either.
                    if (!rpValue.Status.ToBeRemoved)
                    {
                        // Only children that are not flagged are counted. For example, a
                        // ServerIdList with three entries, one of them flagged, shows 2.
                        int serverIdCount = 0;
                        int saisonPrgCount = 0;

                        foreach (RuleSetServerId rssidValue in rpValue.ServerIdList.Values)
                        {
                            if (!rssidValue.Status.ToBeRemoved)
                            {
                                serverIdCount++;
                            }
                        }

                        foreach (SeasonProgramm sinnValue in rpValue.SeasonProgList.Values)
                        {
                            if (!sinnValue.Status.ToBeRemoved)
                            {
                                saisonPrgCount++;
                            }
                        }

                        // "DE" writes "Bearbeiten" into the button column; every other language id
                        // writes "Edit".
                        switch (CurrentLanguageID)
                        {
                            case "DE":
                                // The columns follow the designer order: index, free text
                                // (converted with Converter.HexStr2OctetStr), server-id count,
                                // season-program count and button text. Column 0 is what every
                                // lookup later uses.
                                rowIndex = dataGridViewRuleSets.Rows.Add(new object[] { rpValue.index, Converter.HexStr2OctetStr(rpValue.Freitext), serverIdCount, saisonPrgCount, "Bearbeiten" });
                                break;
                            default:
                                rowIndex = dataGridViewRuleSets.Rows.Add(new object[] { rpValue.index, Converter.HexStr2OctetStr(rpValue.Freitext), serverIdCount, saisonPrgCount, "Edit" });
                                break;
                        }

                    }

                    // rowIndex holds the row added last. This ties the focus entry to the row just
                    // built for it, if it got one.
                    if (rpValue == rpFocus && !rpValue.Status.ToBeRemoved) rowFocus = rowIndex;
                }
                catch { }
            }

            // Unblocked before ClearSelection and the focus selection, so both changes reach
            // SelectionChanged. That handler then sets selectedRulePar, fills the server ids and
            // highlights the chart row.
            this.blockDataGridViewRuleSetsEvent = false;

            // Fokus setzen...
            // rausfiltern
            dataGridViewRuleSets.ClearSelection();

            // scrollt automatisch mit...
            if (rowFocus >= 0)
            {
                // Selecting the row and then setting FirstDisplayedScrollingRowIndex scrolls it
                // into view. rowFocus comes from Rows.Add before sorting, so it is still a valid
                // index at this point.
                dataGridViewRuleSets.Rows[rowFocus].Selected = true;
                dataGridViewRuleSets.FirstDisplayedScrollingRowIndex = rowFocus;
                buttonRemoveRuleSet.Enabled = true;
            }

            // Orders rows by the index column through dataGridViewRuleSets_SortCompare. This
            // happens after the focus row was chosen by its insertion index.
            this.dataGridViewRuleSets.Sort(this.dataGridViewRuleSets.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            // Re-enables adding when fewer than 254 rows are shown.
            checkRuleSetsCount();
        }

        /// <summary>
        /// Rebuild of the server-id grid without a focus entry.
        /// </summary>
        private void fillServerIds(Dictionary<String, RuleSetServerId> serverIdList)
        {
            fillServerIds(serverIdList, null);
        }

        /// <summary>
        /// Unlike fillRuleSets, this has no blocking flag. Clearing and adding rows may raise
        /// dataGridViewServerId_SelectionChanged, which only resolves selectedServerId again.
        /// </summary>
        private void fillServerIds(Dictionary<String, RuleSetServerId> serverIdList, RuleSetServerId rssIdFocus)
        {
            // Old rows are removed first, so a rule set with no remaining server ids leaves an
            // empty grid.
            clearDataGridView(dataGridViewServerId);

            int rowFocus = -1;
            int rowIndex = -1;

            // Both buttons start disabled. checkServerIdCount at the end enables adding, and
            // removing is enabled only for a focus row.
            this.buttonAddServerId.Enabled = false;
            this.buttonRemoveServerId.Enabled = false;

            foreach (RuleSetServerId rssIdValue in serverIdList.Values)
            {
                try
                {
                    // Flagged server ids get no row, so they are hidden until the host writes the
                    // changes.
                    if (!rssIdValue.Status.ToBeRemoved)
                    {
                        switch (CurrentLanguageID)
                        {
                            case "DE":
                                rowIndex = dataGridViewServerId.Rows.Add(new object[] { rssIdValue.index, rssIdValue.ServerId, "Bearbeiten" });
                                break;
                            default:
                                rowIndex = dataGridViewServerId.Rows.Add(new object[] { rssIdValue.index, rssIdValue.ServerId, "Edit" });
                                break;
                        }

                    }

                    // The focus entry is mapped to the row just added for it; a flagged focus
                    // entry gets no row and no selection.
                    if (rssIdValue == rssIdFocus && !rssIdValue.Status.ToBeRemoved) rowFocus = rowIndex;
                }
                catch { }
            }

            // Fokus setzen...
            // rausfiltern
            dataGridViewServerId.ClearSelection();

            // scrollt automatisch mit...
            if (rowFocus >= 0)
            {
                // Selects the focus row and scrolls it into view before sorting.
                dataGridViewServerId.Rows[rowFocus].Selected = true;
                dataGridViewServerId.FirstDisplayedScrollingRowIndex = rowFocus;
                buttonRemoveServerId.Enabled = true;
            }

            // Orders the rows by index, then re-checks the 32-row limit for adding.
            this.dataGridViewServerId.Sort(this.dataGridViewServerId.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            checkServerIdCount();
        }

        /// <summary>
        /// Rebuild of the action grid without a focus entry.
        /// </summary>
        private void fillActions(Dictionary<string, RegelAktion> actions)
        {
            fillActions(actions, null);
        }

        /// <summary>
        /// Lists the actions of a rule/action list that are not flagged. Each row shows index,
        /// action id and the button text; a tooltip comes from actionDefineList.
        /// </summary>
        private void fillActions(Dictionary<string, RegelAktion> actions, RegelAktion actionFocus)
        {
            clearDataGridView(dataGridViewActionList);

            int rowFocus = -1;
            int rowIndex = -1;

            // Both buttons start disabled. checkActionListCount re-enables adding, and removing is
            // enabled only for a focus row.
            this.buttonAddActionList.Enabled = false;
            this.buttonRemoveActionList.Enabled = false;

            foreach (RegelAktion action in actions.Values)
            {
                try
                {
                    if (!action.Status.ToBeRemoved)
                    {
                        switch (CurrentLanguageID)
                        {
                            case "DE":
                                // Rows.Add returns the new row's index, which is needed at once to
                                // set that row's tooltip.
                                rowIndex = dataGridViewActionList.Rows.Add(new object[] { action.index, action.AktionId, "Bearbeiten" });

                                ActionProperty ap;
                                // Action ids without an entry in actionDefineList get a row
                                // without a tooltip.
                                if (actionDefineList.TryGetValue(action.AktionId, out ap))
                                {
                                    // The tooltip sits on column 1, the action id cell, and is the
                                    // ToString of the definition's Tag.
                                    dataGridViewActionList.Rows[rowIndex].Cells[1].ToolTipText = ap.Tag.ToString();
                                }

                                break;
                            default:
                                rowIndex = dataGridViewActionList.Rows.Add(new object[] { action.index, action.AktionId, "Edit" });

                                ActionProperty ap2;
                                if (actionDefineList.TryGetValue(action.AktionId, out ap2))
                                {
                                    dataGridViewActionList.Rows[rowIndex].Cells[1].ToolTipText = ap2.Tag.ToString();
                                }

                                break;
                        }

                    }

                    // Maps the focus action to its freshly added row.
                    if (action == actionFocus && !action.Status.ToBeRemoved) rowFocus = rowIndex;
                }
                catch { }
            }

            // Fokus setzen...
            // rausfiltern
            dataGridViewActionList.ClearSelection();

            // scrollt automatisch mit...
            if (rowFocus >= 0)
            {
                // Selects and scrolls to the focus row.
                dataGridViewActionList.Rows[rowFocus].Selected = true;
                dataGridViewActionList.FirstDisplayedScrollingRowIndex = rowFocus;
                buttonRemoveActionList.Enabled = true;
            }

            // Orders by index and re-checks the 16-row limit.
            this.dataGridViewActionList.Sort(this.dataGridViewActionList.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            checkActionListCount();
        }

        /// <summary>
        /// Rebuild of the rule-list grid without a focus entry.
        /// </summary>
        private void fillRuleNActionList(Dictionary<string, RegelUndAktionslisten> ruleLists)
        {
            fillRuleNActionList(ruleLists, null);
        }

        /// <summary>
        /// Lists the rule/action lists of a day program that are not flagged: index, rule key,
        /// number of actions and button text, with a tooltip from ruleDefineList.
        /// </summary>
        private void fillRuleNActionList(Dictionary<string, RegelUndAktionslisten> ruleLists, RegelUndAktionslisten ruleListFocus)
        {
            clearDataGridView(dataGridViewRuleList);

            int rowFocus = -1;
            int rowIndex = -1;

            // Both buttons start disabled. checkRuleListCount re-enables adding, and removing is
            // enabled only for a focus row.
            this.buttonAddRuleList.Enabled = false;
            this.buttonRemoveRuleList.Enabled = false;

            foreach (RegelUndAktionslisten rul in ruleLists.Values)
            {
                try
                {
                    if (!rul.Status.ToBeRemoved)
                    {
                        switch (CurrentLanguageID)
                        {
                            case "DE":
                                // Column 2 shows getListeAktionenCount(false).
                                rowIndex = dataGridViewRuleList.Rows.Add(new object[] { rul.index, rul.Regel, rul.getListeAktionenCount(false), "Bearbeiten" });

                                RuleDefinition rd;
                                // A rule key that ruleDefineList does not know still gets a row,
                                // just without a tooltip on column 1.
                                if (ruleDefineList.TryGetValue(rul.Regel, out rd))
                                {
                                    dataGridViewRuleList.Rows[rowIndex].Cells[1].ToolTipText = rd.Tag.ToString();
                                }

                                break;
                            default:
                                rowIndex = dataGridViewRuleList.Rows.Add(new object[] { rul.index, rul.Regel, rul.getListeAktionenCount(false), "Edit" });

                                RuleDefinition rd2;
                                if (ruleDefineList.TryGetValue(rul.Regel, out rd2))
                                {
                                    dataGridViewRuleList.Rows[rowIndex].Cells[1].ToolTipText = rd2.Tag.ToString();
                                }

                                break;
                        }

                    }

                    // Maps the focus entry to its row when it has one.
                    if (rul == ruleListFocus && !rul.Status.ToBeRemoved) rowFocus = rowIndex;
                }
                catch { }
            }

            // Fokus setzen...
            // rausfiltern
            dataGridViewRuleList.ClearSelection();

            // scrollt automatisch mit...
            if (rowFocus >= 0)
            {
                // Selects and scrolls to the focus row.
                dataGridViewRuleList.Rows[rowFocus].Selected = true;
                dataGridViewRuleList.FirstDisplayedScrollingRowIndex = rowFocus;
                buttonRemoveRuleList.Enabled = true;
            }

            // Orders by index and re-checks the 254-row limit.
            this.dataGridViewRuleList.Sort(this.dataGridViewRuleList.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            checkRuleListCount();
        }

        /// <summary>
        /// Rebuild of the day-program grid without a focus entry.
        /// </summary>
        private void fillTagesPrgs(Dictionary<string, Tagesprogramm> tagesPrgList)
        {
            fillTagesPrgs(tagesPrgList, null);
        }

        /// <summary>
        /// Mapping der Wochentage 
        /// 
        /// Wg. Java & PHP-Porting
        /// 
        /// </summary>
        private void fillTagesPrgs(Dictionary<string, Tagesprogramm> tagesPrgList, Tagesprogramm tagesPrgFocus)
        {
            // The rule-list grid is cleared too, because its rows belong to a day-program
            // selection that this rebuild discards. The action grid is not cleared here.
            clearDataGridView(dataGridViewTP);
            clearDataGridView(dataGridViewRuleList);

            // rowFocus stays -1 unless the focus program gets a row.
            int rowFocus = -1;
            int rowIndex = -1;
            
            // Both buttons start disabled. checkTPCount re-enables adding; removing is enabled
            // later only by the selection handlers.
            this.buttonAddTP.Enabled = false;
            this.buttonRemoveTP.Enabled = false;

            // Ten buckets decide the row order: all weekdays first, then Monday to Sunday, then
            // fixed dates, then date references. This grid is not sorted afterwards, so the order
            // stays.
            List<Tagesprogramm> tpsMontags = new List<Tagesprogramm>();
            List<Tagesprogramm> tpsDienstags = new List<Tagesprogramm>();
            List<Tagesprogramm> tpsMittwochs = new List<Tagesprogramm>();
            List<Tagesprogramm> tpsDonnerstags = new List<Tagesprogramm>();
            List<Tagesprogramm> tpsFreitags = new List<Tagesprogramm>();
            List<Tagesprogramm> tpsSamstags = new List<Tagesprogramm>();
            List<Tagesprogramm> tpsSonntags = new List<Tagesprogramm>();
            List<Tagesprogramm> tpsMontagBisSonntags = new List<Tagesprogramm>();
            List<Tagesprogramm> tpsDatum = new List<Tagesprogramm>();
            List<Tagesprogramm> tpsOffset = new List<Tagesprogramm>();

            // First pass: sort each program that is not flagged into one or more buckets.
            foreach (Tagesprogramm tp in tagesPrgList.Values)
            {
                // An exception while sorting one program, such as a missing WochenTag, skips that
                // program only.
                try
                {
                    if (!tp.Status.ToBeRemoved)
                    {
                        Tag_Wochentag wt_temp;

                        // DefinitionType is compared as an exact string against the three literals
                        // labelled below. A program of any other type gets no row.
                        switch (tp.DefinitionType)
                        {
                            case "0x8181C7A00DFF": // Wochentag-Zuordnung
                                wt_temp = tp.WochenTag;

                                // All seven low bits set means one "all weekdays" row and no
                                // per-day rows. The break leaves the switch. For example,
                                // Bitcoding 127 and Bitcoding 255 both land here, because 255 &
                                // 127 is 127.
                                if ((wt_temp.Bitcoding & 127) == 127)
                                {
                                    tpsMontagBisSonntags.Add(tp);
                                    break;
                                }

                                // Otherwise every set bit adds the same program to its day bucket.
                                // Bitcoding 5 (bits 1 and 4) gives a Monday row and a Wednesday
                                // row; Bitcoding 0 gives no row at all.
                                if ((wt_temp.Bitcoding & 1) == 1)
                                {
                                    tpsMontags.Add(tp);
                                }
                                if ((wt_temp.Bitcoding & 2) == 2)
                                {
                                    tpsDienstags.Add(tp);
                                }
                                if ((wt_temp.Bitcoding & 4) == 4)
                                {
                                    tpsMittwochs.Add(tp);
                                }
                                if ((wt_temp.Bitcoding & 8) == 8)
                                {
                                    tpsDonnerstags.Add(tp);
                                }
                                if ((wt_temp.Bitcoding & 16) == 16)
                                {
                                    tpsFreitags.Add(tp);
                                }
                                if ((wt_temp.Bitcoding & 32) == 32)
                                {
                                    tpsSamstags.Add(tp);
                                }
                                if ((wt_temp.Bitcoding & 64) == 64)
                                {
                                    tpsSonntags.Add(tp);
                                }
                                break;
                            case "0x8181C7A00EFF": // Festes Datum
                                // Programs with a fixed date get one row each, in the date bucket.
                                tpsDatum.Add(tp);
                                break;
                            case "0x8181C7A00FFF": // Referenz-Datum
                                // Date-reference programs get one row each; their text comes from
                                // getInfoText_TagRef.
                                tpsOffset.Add(tp);
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch { }
            }

            // Daten aufbereiten und für die Anzeige aufbereiten
            string strInfo = "";

            // Second pass: builds the rows bucket by bucket. "DE" uses the German labels, every
            // other id the English ones.
            switch (CurrentLanguageID)
            {
                case "DE":
                    // Column 1 holds the category label, column 2 the weekday summary, then
                    // priority, the number of rule/action lists and the button text.
                    foreach (Tagesprogramm tp in tpsMontagBisSonntags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp); 
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Alle Wochentage", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Bearbeiten" });

                        // rowFocus < 0 keeps the first row of a program that appears in several
                        // buckets. For Bitcoding 5 that is its Monday row.
                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsMontags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp);                        
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Montags", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Bearbeiten" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsDienstags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp); 
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Dienstags", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Bearbeiten" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsMittwochs)
                    {
                        strInfo = this.getInfoText_WochenTag(tp); 
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Mittwochs", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Bearbeiten" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsDonnerstags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp); 
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Donnerstags", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Bearbeiten" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsFreitags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp); 
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Freitags", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Bearbeiten" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsSamstags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp); 
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Samstags", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Bearbeiten" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsSonntags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp); 
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Sonntags", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Bearbeiten" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    // Fixed-date rows show the date in column 1 instead of a category label.
                    foreach (Tagesprogramm tp in tpsDatum)
                    {
                        strInfo = "Festes Datum";
                        // Datum.value is converted by Converter.UintUTCToDateTime. "ddd -
                        // dd.MM.yyyy" puts the abbreviated day name of the current culture before
                        // the day, month and year.
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, Converter.UintUTCToDateTime(tp.Datum.value).ToString("ddd - dd.MM.yyyy"), strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Bearbeiten" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsOffset)
                    {
                        // Reference rows describe offset, reference point and months in column 2.
                        strInfo = this.getInfoText_TagRef(tp);
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Tag-Referenz", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Bearbeiten" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    break;
                default:
                    // English branch. Same order and columns as above, with English labels and
                    // "Edit".
                    foreach (Tagesprogramm tp in tpsMontagBisSonntags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp);
                        // Weekday summary from getInfoText_WochenTag, here with English day
                        // abbreviations.
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "All week days", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Edit" });

                        // First matching row wins, as in the German branch.
                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsMontags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp);
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Mondays", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Edit" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsDienstags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp);
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Tuesdays", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Edit" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsMittwochs)
                    {
                        strInfo = this.getInfoText_WochenTag(tp);
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Wednesdays", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Edit" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsDonnerstags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp);
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Thursdays", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Edit" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsFreitags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp);
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Fridays", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Edit" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsSamstags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp);
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Saturdays", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Edit" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsSonntags)
                    {
                        strInfo = this.getInfoText_WochenTag(tp);
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Sundays", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Edit" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsDatum)
                    {
                        strInfo = "Fixed date";
                        // Same date format as the German branch; the day-name part still follows
                        // the current culture.
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, Converter.UintUTCToDateTime(tp.Datum.value).ToString("ddd - dd.MM.yyyy"), strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Edit" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    foreach (Tagesprogramm tp in tpsOffset)
                    {
                        strInfo = this.getInfoText_TagRef(tp);
                        rowIndex = dataGridViewTP.Rows.Add(new object[] { tp.index, "Day reference", strInfo, tp.TagesPrio.ToString(), tp.getRegelUndAktionslistenCount(false), "Edit" });

                        if (tp == tagesPrgFocus && rowFocus < 0) rowFocus = rowIndex;
                    }

                    break;
            }


            // Fokus setzen...
            // rausfiltern
            dataGridViewTP.ClearSelection();

            // scrollt automatisch mit...
            if (rowFocus >= 0)
            {
                // Selects the focus row and scrolls it into view; the SelectionChanged this raises
                // sets selectedTagesPrg and fills its rule/action lists.
                dataGridViewTP.Rows[rowFocus].Selected = true;
                dataGridViewTP.FirstDisplayedScrollingRowIndex = rowFocus;
                // Re-enables the grid whenever a focus row exists.
                dataGridViewTP.Enabled = true;
            }
  
            // Re-enables adding while fewer than 32 rows are shown. The grid keeps bucket order
            // because it is not sorted.
            checkTPCount();
        }

        /// <summary>
        /// Builds the info text of a date-reference day program: offset in days, the reference
        /// point and the months it applies to.
        /// </summary>
        private string getInfoText_TagRef(Tagesprogramm tagesPrg)
        {
            string infoText = "";
            // Referenz supplies Offset, the reference code Bedeutung and the month bit mask
            // Zeitpunkt.
            Tag_Referenz tr = tagesPrg.Referenz;

            switch (CurrentLanguageID)
            {
                case "DE":
                    // Plural only when the offset is above 1 or below -1. Offset 1 gives "Offset =
                    // 1 Tag, ", offset 0 is also singular, and offset -3 gives "Offset = -3 Tage,
                    // ".
                    infoText = "Offset = " + tr.Offset.ToString() + ((tr.Offset > 1 || tr.Offset < -1) ? " Tage, " : " Tag, ");

                    // Codes 1 to 8 each add one reference phrase. Any other code adds nothing
                    // after the offset part.
                    if (tr.Referenz.Bedeutung == 1)
                    {
                        infoText += "Monatsanfang";
                    }
                    else if (tr.Referenz.Bedeutung == 2)
                    {
                        infoText += "Monatsende";
                    }
                    else if (tr.Referenz.Bedeutung == 3)
                    {
                        infoText += "erster Sonntag im Monat";
                    }
                    else if (tr.Referenz.Bedeutung == 4)
                    {
                        infoText += "letzter Sonntag im Monat";
                    }
                    else if (tr.Referenz.Bedeutung == 5)
                    {
                        infoText += "Ostersonntag";
                    }
                    else if (tr.Referenz.Bedeutung == 6)
                    {
                        infoText += "erster Januar";
                    }
                    else if (tr.Referenz.Bedeutung == 7)
                    {
                        infoText += "erster Werktag im Monat";
                    }
                    else if (tr.Referenz.Bedeutung == 8)
                    {
                        infoText += "letzter Werktag im Monat";
                    }

                    // All twelve low bits set gives a single "Alle Monate". The break leaves the
                    // switch, so no single months are listed.
                    if ((tr.Referenz.Zeitpunkt & 4095) == 4095)
                    {
                        if (infoText.Length > 0) infoText += ", ";
                        infoText += "Alle Monate";
                        break;
                    }
                    else
                    {
                        // Otherwise each set bit adds its month with a comma. Zeitpunkt 5 (bits 1
                        // and 4) adds "Januar, März", so offset 2 with code 1 reads "Offset = 2
                        // Tage, Monatsanfang, Januar, März".
                        if ((tr.Referenz.Zeitpunkt & 1) == 1)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Januar";
                        }

                        if ((tr.Referenz.Zeitpunkt & 2) == 2)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Februar";
                        }

                        if ((tr.Referenz.Zeitpunkt & 4) == 4)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "März";
                        }

                        if ((tr.Referenz.Zeitpunkt & 8) == 8)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "April";
                        }

                        if ((tr.Referenz.Zeitpunkt & 16) == 16)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Mai";
                        }

                        if ((tr.Referenz.Zeitpunkt & 32) == 32)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Juni";
                        }

                        if ((tr.Referenz.Zeitpunkt & 64) == 64)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Juli";
                        }

                        if ((tr.Referenz.Zeitpunkt & 128) == 128)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "August";
                        }

                        if ((tr.Referenz.Zeitpunkt & 256) == 256)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "September";
                        }

                        if ((tr.Referenz.Zeitpunkt & 512) == 512)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Oktober";
                        }

                        if ((tr.Referenz.Zeitpunkt & 1024) == 1024)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "November";
                        }

                        if ((tr.Referenz.Zeitpunkt & 2048) == 2048)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Dezember";
                        }
                    }

                    break;
                default:
                    // The English prefix is written "Offset=" without spaces around the equals
                    // sign; the singular/plural rule is the same as above.
                    infoText = "Offset=" + tr.Offset.ToString() + ((tr.Offset > 1 || tr.Offset < -1) ? " days, " : " day, ");

                    // Same eight reference codes as the German branch; other codes add nothing.
                    if (tr.Referenz.Bedeutung == 1)
                    {
                        infoText += "beginning of month";
                    }
                    else if (tr.Referenz.Bedeutung == 2)
                    {
                        infoText += "end of month";
                    }
                    else if (tr.Referenz.Bedeutung == 3)
                    {
                        infoText += "first Sunday of the month";
                    }
                    else if (tr.Referenz.Bedeutung == 4)
                    {
                        infoText += "last Sunday of the month";
                    }
                    else if (tr.Referenz.Bedeutung == 5)
                    {
                        infoText += "Easter Sunday";
                    }
                    else if (tr.Referenz.Bedeutung == 6)
                    {
                        infoText += "January first";
                    }
                    else if (tr.Referenz.Bedeutung == 7)
                    {
                        infoText += "first working day of the month";
                    }
                    else if (tr.Referenz.Bedeutung == 8)
                    {
                        infoText += "last working day of the month";
                    }

                    // Same twelve-bit test as in German, written as if/else instead of break.
                    if ((tr.Referenz.Zeitpunkt & 4095) == 4095)
                    {
                        if (infoText.Length > 0) infoText += ", ";
                        infoText += "All months";
                    }
                    else
                    {
                        // One month name per set bit, separated by commas, in January-to-December
                        // order.
                        if ((tr.Referenz.Zeitpunkt & 1) == 1)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "January";
                        }

                        if ((tr.Referenz.Zeitpunkt & 2) == 2)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "February";
                        }

                        if ((tr.Referenz.Zeitpunkt & 4) == 4)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "March";
                        }

                        if ((tr.Referenz.Zeitpunkt & 8) == 8)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "April";
                        }

                        if ((tr.Referenz.Zeitpunkt & 16) == 16)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "May";
                        }

                        if ((tr.Referenz.Zeitpunkt & 32) == 32)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "June";
                        }

                        if ((tr.Referenz.Zeitpunkt & 64) == 64)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "July";
                        }

                        if ((tr.Referenz.Zeitpunkt & 128) == 128)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "August";
                        }

                        if ((tr.Referenz.Zeitpunkt & 256) == 256)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "September";
                        }

                        if ((tr.Referenz.Zeitpunkt & 512) == 512)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "October";
                        }

                        if ((tr.Referenz.Zeitpunkt & 1024) == 1024)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "November";
                        }

                        if ((tr.Referenz.Zeitpunkt & 2048) == 2048)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "December";
                        }
                    }

                    break;
            }

            return infoText;
        }

        /// <summary>
        /// Builds the weekday summary for column 2 from the low seven bits of Bitcoding, in
        /// Monday-to-Sunday bit order.
        /// </summary>
        private string getInfoText_WochenTag(Tagesprogramm tagesPrg)
        {
            string infoText = "";
            Tag_Wochentag wt_temp = tagesPrg.WochenTag;

            switch (CurrentLanguageID)
            {
                case "DE":
                    // All seven bits set gives one text for the whole week. The break leaves the
                    // switch, so the single days are skipped.
                    if ((wt_temp.Bitcoding & 127) == 127)
                    {
                        infoText += "Alle Wochentage";
                        break;
                    }
                    
                    // Each set bit adds a two-letter day with a comma. Bitcoding 5 gives "Mo, Mi",
                    // Bitcoding 96 gives "Sa, So", and Bitcoding 0 gives an empty string.
                    if ((wt_temp.Bitcoding & 1) == 1)
                    {
                        if (infoText.Length > 0) infoText += ", ";
                        infoText += "Mo";
                    }

                    if ((wt_temp.Bitcoding & 2) == 2)
                    {
                        if (infoText.Length > 0) infoText += ", ";
                        infoText += "Di";
                    }

                    if ((wt_temp.Bitcoding & 4) == 4)
                    {
                        if (infoText.Length > 0) infoText += ", ";
                        infoText += "Mi";
                    }

                    if ((wt_temp.Bitcoding & 8) == 8)
                    {
                        if (infoText.Length > 0) infoText += ", ";
                        infoText += "Do";
                    }

                    if ((wt_temp.Bitcoding & 16) == 16)
                    {
                        if (infoText.Length > 0) infoText += ", ";
                        infoText += "Fr";
                    }

                    if ((wt_temp.Bitcoding & 32) == 32)
                    {
                        if (infoText.Length > 0) infoText += ", ";
                        infoText += "Sa";
                    }

                    if ((wt_temp.Bitcoding & 64) == 64)
                    {
                        if (infoText.Length > 0) infoText += ", ";
                        infoText += "So";
                    }

                    break;
                default:
                    // English version of the same rules. Bitcoding 5 gives "Mo, We" here.
                    if ((wt_temp.Bitcoding & 127) == 127)
                    {
                        infoText += "All week days";
                    }
                    else
                    {
                        if ((wt_temp.Bitcoding & 1) == 1)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Mo";
                        }

                        if ((wt_temp.Bitcoding & 2) == 2)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Tu";
                        }

                        if ((wt_temp.Bitcoding & 4) == 4)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "We";
                        }

                        if ((wt_temp.Bitcoding & 8) == 8)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Th";
                        }

                        if ((wt_temp.Bitcoding & 16) == 16)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Fr";
                        }

                        if ((wt_temp.Bitcoding & 32) == 32)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Sa";
                        }

                        if ((wt_temp.Bitcoding & 64) == 64)
                        {
                            if (infoText.Length > 0) infoText += ", ";
                            infoText += "Su";
                        }
                    }

                    break;
            }

            return infoText;
        }

        #endregion

        #region dataGridViewRuleSets
        
        /// <summary>
        /// Callback of the rule-set dialog, for both new and edited rule sets.
        /// </summary>
        private void addEditRuleSet_OnOK(EditRuleSet caller)
        {
            if (caller != null && caller.RuleParameter != null)
            {
                // An object that is already in the list was edited in place, so it is only shown
                // again. Any other object is inserted as a new entry below.
                if (!ListOfRulesSets.ContainsValue(caller.RuleParameter)) // Hinzufügen
                {
                    // The next free number under the fixed prefix comes from the list. A negative
                    // result inserts nothing, but the grid and chart below are refreshed anyway.
                    int freeIndex = ListOfRulesSets.getNextFreeNN("0x8181C7A001");

                    if (freeIndex >= 0)
                    {
                        caller.RuleParameter.index = freeIndex;
                        // The key is the prefix followed by the number as two uppercase hex
                        // digits. Number 10 ends in "0A", number 26 in "1A".
                        caller.RuleParameter.Obis_Id = "0x8181C7A001" + freeIndex.ToString("X2");

                        // If an entry already holds that key, its status is kept so the
                        // replacement can take over its IsNew state.
                        EditStatus es = null;
                        RuleParameters rp;
                        if (ListOfRulesSets.TryGetValue(caller.RuleParameter.Obis_Id, out rp))
                        {
                            es = rp.Status;
                        }

                        // Remove returns true only when the key existed. The replacement then
                        // counts as edited and stays new only if the old entry was new.
                        if (ListOfRulesSets.Remove(caller.RuleParameter.Obis_Id)) // überschreiben
                        {
                            caller.RuleParameter.Status.IsNew = (es != null) ? es.IsNew : false;
                            caller.RuleParameter.Status.Edited = true;
                        }
                        else
                        {
                            // A key not in use yet means a new entry that has never been written.
                            caller.RuleParameter.Status.IsNew = true;
                        }

                        // Cleared in both cases, so the inserted entry is not hidden by the fill
                        // methods.
                        caller.RuleParameter.Status.ToBeRemoved = false;

                        // Add throws on a key that is already there; the Remove above makes the
                        // key free first.
                        ListOfRulesSets.Add(caller.RuleParameter.Obis_Id, caller.RuleParameter);
                    }
                }

                // Refilling with the entry as focus selects its row. That fills the server ids and
                // highlights the chart row.
                fillRuleSets(caller.RuleParameter);

                // und noch in den Chart zeichnen
                this.seasonPrgChart.ListOfRulesSets = _listOfRulesSets;
            }
        }

        /// <summary>
        /// Opens the edit dialog for the rule set whose button cell was clicked.
        /// </summary>
        private void dataGridViewRuleSets_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = dataGridViewRuleSets;

            // Header clicks (row -1) and clicks outside the button column are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex != dgv.Columns[ColumnRuleSetEdit.Name].Index)
            {
                return;
            }

            // The row is taken from CurrentCell, not from the event arguments.
            int rowIndex = dgv.CurrentCell.RowIndex;

            // Column 0 holds the index that links the row to its rule set.
            int index = Convert.ToInt32(dgv.Rows[rowIndex].Cells[0].Value);

            if (index >= 0)
            {
                // A copy of the values is iterated, so the loop does not depend on later changes
                // to the list.
                foreach (RuleParameters ruleParameters in new List<RuleParameters>(ListOfRulesSets.Values))
                {
                    if (ruleParameters.index == index)
                    {
                        EditRuleSet rs = new EditRuleSet();
                        rs.RuleParameter = ruleParameters;
                        rs.OnOK += new EditRuleSet.OnOKDelegate(addEditRuleSet_OnOK);
                        // The dialog is modal. Any change it confirms comes back through
                        // addEditRuleSet_OnOK.
                        rs.ShowDialog();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Selects the row under the mouse for left or right clicks and enables removal whenever
        /// any row is selected.
        /// </summary>
        private void dataGridViewRuleSets_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView dgv = dataGridViewRuleSets;

            bool cellSelect = false;

            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                // HitTest decides whether the press was on a cell. Presses on headers or empty
                // space select nothing new.
                DataGridView.HitTestInfo hitTestInfo = dgv.HitTest(e.X, e.Y);

                if (hitTestInfo.Type == DataGridViewHitTestType.Cell)
                {
                    // Selecting the row here also raises SelectionChanged, which updates
                    // selectedRulePar.
                    dgv.Rows[hitTestInfo.RowIndex].Selected = true;

                    if (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0)
                    {
                        DataGridViewCell dgvc = dgv.Rows[hitTestInfo.RowIndex].Cells[1];

                        cellSelect = true;
                    }
                }
            }

            // A row that was already selected also enables removal, even when the press hit no
            // cell.
            if (cellSelect || (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0))
            {
                int index = Convert.ToInt32(dgv.SelectedCells[0].Value);
                buttonRemoveRuleSet.Enabled = true;
            }
            else
            {
                buttonRemoveRuleSet.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps selectedRulePar, the server-id grid, the remove button and the chart highlight in
        /// step with the selected row.
        /// </summary>
        private void dataGridViewRuleSets_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Returns at once while fillRuleSets rebuilds the rows.
                if (this.blockDataGridViewRuleSetsEvent) return;

                DataGridView dgv = dataGridViewRuleSets;

                // Cleared first, so a row without a matching rule set leaves everything
                // deselected, and the setter also clears selectedServerId.
                this.selectedRulePar = null;

                if ((dgv.SelectedRows.Count > 0))
                {
                    // The selected row's column 0 gives the index that is searched for in
                    // ListOfRulesSets.
                    int index = Convert.ToInt32(dgv.SelectedRows[0].Cells[0].Value);

                    if (index >= 0)
                    {
                        foreach (RuleParameters rp in new List<RuleParameters>(ListOfRulesSets.Values))
                        {
                            if (rp.index == index)
                            {
                                this.selectedRulePar = rp;

                                // Chart rows are counted from zero while rule-set indexes are one
                                // higher, so index 3 belongs to chart row 2. A row already stored
                                // as the chart's last mouse-over row is not stored again.
                                if (rp.index - 1 == seasonPrgChart.mouseOverVIndex_prev) break;

                                seasonPrgChart.mouseOverVIndex_prev = rp.index - 1;
                                // Records the row in the chart and highlights it.
                                seasonPrgChart.highLightRow(rp.index - 1);
                                break;
                            }
                        }
                    }
                }

                if (selectedRulePar == null)
                {
                    buttonRemoveRuleSet.Enabled = false;
                    clearDataGridView(dataGridViewServerId);
                    // With nothing selected, -1 is passed to the chart and the server-id grid is
                    // emptied.
                    seasonPrgChart.highLightRow(-1);
                }
                else
                {
                    buttonRemoveRuleSet.Enabled = true;
                    // Fills the server ids of the selected rule set without focus, then highlights
                    // its chart row again.
                    fillServerIds(this.selectedRulePar.ServerIdList);
                    seasonPrgChart.highLightRow(selectedRulePar.index - 1);
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// A null RuleParameter opens the dialog for a new rule set. addEditRuleSet_OnOK then gives
        /// it the next free index.
        /// </summary>
        private void buttonAddRuleSet_Click(object sender, EventArgs e)
        {
            EditRuleSet rs = new EditRuleSet();
            rs.RuleParameter = null;
            rs.OnOK += new EditRuleSet.OnOKDelegate(addEditRuleSet_OnOK);
            rs.ShowDialog();
        }

        /// <summary>
        /// Removes the selected rule set after confirmation.
        /// </summary>
        private void buttonRemoveRuleSet_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this.messageBox_Info, this.messageBox_Title, MessageBoxButtons.OKCancel);

            // Anything but OK, including closing the box, cancels.
            if (result != DialogResult.OK) return;

            try
            {
                DataGridView dgv = dataGridViewRuleSets;

                if ((dgv.SelectedRows.Count > 0))
                {
                    int index = Convert.ToInt32(dgv.SelectedRows[0].Cells[0].Value);

                    if (index >= 0)
                    {
                        foreach (RuleParameters rp in new List<RuleParameters>(ListOfRulesSets.Values))
                        {
                            if (rp.index == index)
                            {
                                // An entry that was never written is dropped from the list. A
                                // stored entry is only flagged, so the host can delete it when
                                // writing.
                                if (rp.Status.IsNew)
                                {
                                    ListOfRulesSets.Remove(rp.Obis_Id);
                                }
                                else
                                {
                                    rp.Status.ToBeRemoved = true;
                                }

                                // The removed entry gets no row, so the refill selects nothing and
                                // the server-id grid stays empty.
                                fillRuleSets(rp);

                                // und noch in den Chart zeichnen
                                this.seasonPrgChart.ListOfRulesSets = _listOfRulesSets;
                                // Clears the season-program selection, which empties the
                                // day-program, rule-list and action levels.
                                this.selectedSeasonPrg = null;
                                break;
                            }
                        }
                    }
                }
            }
            catch 
            {
            }
        }

        #endregion

        #region dataGridViewServerId

        /// <summary>
        /// Callback of the server-id dialog. It follows the same insert-or-refresh rules as
        /// addEditRuleSet_OnOK, inside the ServerIdList of selectedRulePar.
        /// </summary>
        private void addEditServerId_OnOK(EditRuleSet caller)
        {
            // Nothing happens without a selected rule set, because the new entry would have no
            // owner.
            if (caller != null && caller.RuleSetServerId != null && selectedRulePar != null)
            {
                if (!selectedRulePar.ServerIdList.ContainsValue(caller.RuleSetServerId)) // Hinzufügen
                {
                    // The free number comes from the rule set's own server-id list, under its own
                    // prefix.
                    int freeIndex = selectedRulePar.getNextFreeServerId_NN("0x8181C7A002");

                    if (freeIndex >= 0)
                    {
                        caller.RuleSetServerId.index = freeIndex;
                        // Key built as prefix plus two uppercase hex digits, as for rule sets.
                        caller.RuleSetServerId.Obis_Id = "0x8181C7A002" + freeIndex.ToString("X2");

                        EditStatus es = null;
                        RuleSetServerId rssi;
                        if (selectedRulePar.ServerIdList.TryGetValue(caller.RuleSetServerId.Obis_Id, out rssi))
                        {
                            es = rssi.Status;
                        }

                        // A replaced key counts as edited and keeps the IsNew state of the entry
                        // it replaces.
                        if (selectedRulePar.ServerIdList.Remove(caller.RuleSetServerId.Obis_Id)) // überschreiben
                        {
                            caller.RuleSetServerId.Status.IsNew = (es != null) ? es.IsNew : false;
                            caller.RuleSetServerId.Status.Edited = true;
                        }
                        else
                        {
                            // A free key marks a brand-new server id.
                            caller.RuleSetServerId.Status.IsNew = true;
                        }

                        caller.RuleSetServerId.Status.ToBeRemoved = false;

                        // Added after the Remove above, so the key cannot be a duplicate.
                        selectedRulePar.ServerIdList.Add(caller.RuleSetServerId.Obis_Id, caller.RuleSetServerId);
                    }
                }

                // Refreshes the server-id count in the rule-set grid first. This clears
                // selectedRulePar and sets it again through SelectionChanged, and the next line
                // reads it again afterwards.
                fillRuleSets(selectedRulePar);
                // Rebuilt a second time with the edited server id as focus, so that row ends up
                // selected.
                fillServerIds(selectedRulePar.ServerIdList, caller.RuleSetServerId);
            }
        }

        /// <summary>
        /// Opens the edit dialog for the server id whose button cell was clicked.
        /// </summary>
        private void dataGridViewServerId_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = dataGridViewServerId;

            // Header clicks and clicks outside the button column are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex != dgv.Columns[ColumnServerIdEdit.Name].Index)
            {
                return;
            }

            int rowIndex = dgv.CurrentCell.RowIndex;

            int index = Convert.ToInt32(dgv.Rows[rowIndex].Cells[0].Value);

            // Server ids are searched only inside the selected rule set.
            if (index >= 0 && selectedRulePar != null)
            {
                foreach (RuleSetServerId rssId in new List<RuleSetServerId>(selectedRulePar.ServerIdList.Values))
                {
                    if (rssId.index == index)
                    {
                        EditRuleSet rs = new EditRuleSet();
                        rs.RuleSetServerId = rssId;
                        // The dialog also gets the owning rule set next to the server id.
                        rs.RuleParameter_Ref = selectedRulePar;
                        rs.OnOK += new EditRuleSet.OnOKDelegate(addEditServerId_OnOK);
                        rs.ShowDialog();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same row selection on mouse press as for rule sets, here controlling the
        /// remove-server-id button.
        /// </summary>
        private void dataGridViewServerId_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView dgv = dataGridViewServerId;

            bool cellSelect = false;

            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTestInfo = dgv.HitTest(e.X, e.Y);

                if (hitTestInfo.Type == DataGridViewHitTestType.Cell)
                {
                    // Selecting the row raises SelectionChanged, which sets selectedServerId.
                    dgv.Rows[hitTestInfo.RowIndex].Selected = true;

                    if (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0)
                    {
                        DataGridViewCell dgvc = dgv.Rows[hitTestInfo.RowIndex].Cells[1];

                        cellSelect = true;
                    }
                }
            }

            // An existing selection also enables removal.
            if (cellSelect || (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0))
            {
                buttonRemoveServerId.Enabled = true;
            }
            else
            {
                buttonRemoveServerId.Enabled = false;
            }
        }

        /// <summary>
        /// Resolves selectedServerId from the selected row and sets the remove button.
        /// </summary>
        private void dataGridViewServerId_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                DataGridView dgv = dataGridViewServerId;

                // Cleared first; the setter disables adding until a matching server id is found.
                this.selectedServerId = null;

                if ((dgv.SelectedRows.Count > 0))
                {
                    int index = Convert.ToInt32(dgv.SelectedRows[0].Cells[0].Value);

                    // Only the server ids of the current rule set are searched.
                    if (index >= 0 && selectedRulePar != null)
                    {
                        foreach (RuleSetServerId rssi in new List<RuleSetServerId>(selectedRulePar.ServerIdList.Values))
                        {
                            if (rssi.index == index)
                            {
                                this.selectedServerId = rssi;
                                break;
                            }
                        }
                    }
                }

                if (selectedServerId == null)
                {
                    buttonRemoveServerId.Enabled = false;
                }
                else
                {
                    buttonRemoveServerId.Enabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the dialog for a new server id of the selected rule set. addEditServerId_OnOK
        /// discards the result when no rule set is selected by then.
        /// </summary>
        private void buttonAddServerId_Click(object sender, EventArgs e)
        {
            EditRuleSet rs = new EditRuleSet();
            rs.RuleSetServerId = null;
            rs.RuleParameter_Ref = selectedRulePar;
            rs.OnOK += new EditRuleSet.OnOKDelegate(addEditServerId_OnOK);
            rs.ShowDialog();
        }

        /// <summary>
        /// Removes the selected server id after confirmation, following the same drop-or-flag rule
        /// as rule sets.
        /// </summary>
        private void buttonRemoveServerId_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this.messageBox_Info, this.messageBox_Title, MessageBoxButtons.OKCancel);

            if (result != DialogResult.OK) return;

            try
            {
                DataGridView dgv = dataGridViewServerId;

                if ((dgv.SelectedRows.Count > 0))
                {
                    int index = Convert.ToInt32(dgv.SelectedRows[0].Cells[0].Value);

                    if (index >= 0 && selectedRulePar != null)
                    {
                        foreach (RuleSetServerId rssi in new List<RuleSetServerId>(selectedRulePar.ServerIdList.Values))
                        {
                            if (rssi.index == index)
                            {
                                // A server id that was never written is dropped; a stored one is
                                // flagged for deletion on write.
                                if (rssi.Status.IsNew)
                                {
                                    selectedRulePar.ServerIdList.Remove(rssi.Obis_Id);
                                }
                                else
                                {
                                    rssi.Status.ToBeRemoved = true;
                                }

                                // Refreshes the count column first, then lists the server ids
                                // again. The removed entry gets no row, so nothing is selected.
                                fillRuleSets(selectedRulePar);
                                fillServerIds(selectedRulePar.ServerIdList, rssi);
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region dataGridViewTP

        /// <summary>
        /// Callback of the day-program dialog. It follows the same insert-or-refresh rules, inside
        /// the TagesprogrammListe of the selected season program.
        /// </summary>
        private void addEditTagesPrg_OnOK(EditTagesPrg caller)
        {
            // Requires a season program reported by the chart; without one, the result is dropped.
            if (caller != null && caller.Tagesprogramm != null && selectedSeasonPrg != null)
            {
                if (!selectedSeasonPrg.TagesprogrammListe.ContainsValue(caller.Tagesprogramm)) // Hinzufügen
                {
                    // The free number comes from the season program's own day-program list.
                    int freeIndex = selectedSeasonPrg.getNextFreeTagesprogramm_NN("0x8181C7A006");

                    if (freeIndex >= 0)
                    {
                        caller.Tagesprogramm.index = freeIndex;
                        // Key built as prefix plus two uppercase hex digits.
                        caller.Tagesprogramm.Obis_Id = "0x8181C7A006" + freeIndex.ToString("X2");

                        EditStatus es = null;
                        Tagesprogramm tp;
                        if (selectedSeasonPrg.TagesprogrammListe.TryGetValue(caller.Tagesprogramm.Obis_Id, out tp))
                        {
                            es = tp.Status;
                        }

                        // A replaced key counts as edited and keeps the IsNew state of the old
                        // entry.
                        if (selectedSeasonPrg.TagesprogrammListe.Remove(caller.Tagesprogramm.Obis_Id)) // überschreiben
                        {
                            caller.Tagesprogramm.Status.IsNew = (es != null) ? es.IsNew : false;
                            caller.Tagesprogramm.Status.Edited = true;
                        }
                        else
                        {
                            caller.Tagesprogramm.Status.IsNew = true;
                        }

                        caller.Tagesprogramm.Status.ToBeRemoved = false;

                        selectedSeasonPrg.TagesprogrammListe.Add(caller.Tagesprogramm.Obis_Id, caller.Tagesprogramm);
                        // Called right after the insert, and only on that path, so the season
                        // program can count its day programs again.
                        selectedSeasonPrg.countTagesprogrammListe();
                    }

                    // The chart is redrawn only when something was inserted. Refresh is called
                    // even when no free number was found.
                    this.seasonPrgChart.Refresh();
                    // Rebuilt with the new program as focus; a program with several weekday bits
                    // gets its first row selected.
                    fillTagesPrgs(selectedSeasonPrg.TagesprogrammListe, caller.Tagesprogramm);
                }
                else 
                {
                    // An edit in place may have changed weekday bits, date or priority, so the
                    // rows are built again.
                    fillTagesPrgs(selectedSeasonPrg.TagesprogrammListe, caller.Tagesprogramm);
                }
            }
        }

        /// <summary>
        /// Opens the edit dialog for the day program whose button cell was clicked. Any exception
        /// is swallowed.
        /// </summary>
        private void dataGridViewTP_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = dataGridViewTP;

            try
            {
                // Header clicks and clicks outside the button column are ignored.
                if (e.RowIndex < 0 || e.ColumnIndex != dgv.Columns[dataGridViewButtonColumnTPAction.Name].Index)
                {
                    return;
                }

                int rowIndex = dgv.CurrentCell.RowIndex;

                int index = Convert.ToInt32(dgv.Rows[rowIndex].Cells[0].Value);

                // Day programs are searched only inside the selected season program.
                if (index >= 0 && selectedSeasonPrg != null)
                {
                    foreach (Tagesprogramm tp in new List<Tagesprogramm>(selectedSeasonPrg.TagesprogrammListe.Values))
                    {
                        if (tp.index == index)
                        {
                            EditTagesPrg ep = new EditTagesPrg();
                            ep.Tagesprogramm = tp;
                            ep.OnOK += new EditTagesPrg.OnOKDelegate(addEditTagesPrg_OnOK);
                            ep.ShowDialog();
                            break;
                        }
                    }
                } 
            }
            catch { }
        }

        /// <summary>
        /// Same row selection on mouse press, here controlling the remove-day-program button.
        /// </summary>
        private void dataGridViewTP_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView dgv = dataGridViewTP;

            bool cellSelect = false;

            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTestInfo = dgv.HitTest(e.X, e.Y);

                if (hitTestInfo.Type == DataGridViewHitTestType.Cell)
                {
                    // Selecting the row raises SelectionChanged, which sets selectedTagesPrg and
                    // fills its rule/action lists.
                    dgv.Rows[hitTestInfo.RowIndex].Selected = true;

                    if (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0)
                    {
                        DataGridViewCell dgvc = dgv.Rows[hitTestInfo.RowIndex].Cells[1];

                        cellSelect = true;
                    }
                }
            }

            // An existing selection also enables removal.
            if (cellSelect || (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0))
            {
                int index = Convert.ToInt32(dgv.SelectedCells[0].Value);
                if (index >= 0 && selectedSeasonPrg != null)
                {
                }
                buttonRemoveTP.Enabled = true;
            }
            else
            {
                buttonRemoveTP.Enabled = false;
            }
        }

        /// <summary>
        /// Resolves selectedTagesPrg from the selected row and fills or clears the rule-list grid.
        /// </summary>
        private void dataGridViewTP_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                DataGridView dgv = dataGridViewTP;

                // Cleared first; the setter also clears the rule/action-list and action
                // selections.
                this.selectedTagesPrg = null;

                if ((dgv.SelectedRows.Count > 0))
                {
                    // Several rows can share one index, because a weekday program can appear once
                    // per day; any of them leads to the same program.
                    int index = Convert.ToInt32(dgv.SelectedRows[0].Cells[0].Value);

                    if (index >= 0 && selectedSeasonPrg != null)
                    {
                        foreach (Tagesprogramm tp in new List<Tagesprogramm>(selectedSeasonPrg.TagesprogrammListe.Values))
                        {
                            if (tp.index == index)
                            {
                                this.selectedTagesPrg = tp;
                                break;
                            }
                        }
                    }
                }

                if (selectedTagesPrg == null)
                {
                    buttonRemoveTP.Enabled = false;
                    clearDataGridView(dataGridViewRuleList);
                }
                else
                {
                    buttonRemoveTP.Enabled = true;
                    // Fills the rule/action lists of the chosen day program without focus.
                    fillRuleNActionList(selectedTagesPrg.ListeRegelnAktionen);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the dialog for a new day program. It is inserted only if a season program is
        /// selected when the dialog confirms.
        /// </summary>
        private void buttonAddTP_Click(object sender, EventArgs e)
        {
            EditTagesPrg ep = new EditTagesPrg();
            ep.Tagesprogramm = null;
            ep.OnOK += new EditTagesPrg.OnOKDelegate(addEditTagesPrg_OnOK);
            ep.ShowDialog();
        }

        /// <summary>
        /// Removes the selected day program after confirmation, dropping never-written entries and
        /// flagging stored ones.
        /// </summary>
        private void buttonRemoveTP_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this.messageBox_Info, this.messageBox_Title, MessageBoxButtons.OKCancel);

            if (result != DialogResult.OK) return;

            try
            {
                DataGridView dgv = dataGridViewTP;

                if ((dgv.SelectedRows.Count > 0))
                {
                    int index = Convert.ToInt32(dgv.SelectedRows[0].Cells[0].Value);

                    if (index >= 0 && selectedSeasonPrg != null)
                    {
                        foreach (Tagesprogramm tp in new List<Tagesprogramm>(selectedSeasonPrg.TagesprogrammListe.Values))
                        {
                            if (tp.index == index)
                            {
                                // A day program that was never written leaves the list at once; a
                                // stored one is flagged.
                                if (tp.Status.IsNew)
                                {
                                    selectedSeasonPrg.TagesprogrammListe.Remove(tp.Obis_Id);
                                }
                                else
                                {
                                    tp.Status.ToBeRemoved = true;
                                }

                                // The removed program is passed as focus, but it gets no row, so
                                // the refill selects nothing.
                                fillTagesPrgs(selectedSeasonPrg.TagesprogrammListe, selectedTagesPrg);
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region dataGridViewRuleList

        /// <summary>
        /// Callback of the rule/action-list dialog. It follows the same insert-or-refresh rules,
        /// inside the ListeRegelnAktionen of the selected day program.
        /// </summary>
        private void addEditRuleNActionList_OnOK(EditRuleNActionList caller)
        {
            // Requires a selected day program as owner.
            if (caller != null && caller.RuleNActionList != null && selectedTagesPrg != null)
            {
                if (!selectedTagesPrg.ListeRegelnAktionen.ContainsValue(caller.RuleNActionList)) // Hinzufügen
                {
                    // The free number comes from the day program's own list.
                    int freeIndex = selectedTagesPrg.getNextFreeRegelAktion_NN("0x8181C7A00A");

                    if (freeIndex >= 0)
                    {
                        caller.RuleNActionList.index = freeIndex;
                        // Key built as prefix plus two uppercase hex digits.
                        caller.RuleNActionList.Obis_Id = "0x8181C7A00A" + freeIndex.ToString("X2");

                        EditStatus es = null;
                        RegelUndAktionslisten ruaa;
                        if (selectedTagesPrg.ListeRegelnAktionen.TryGetValue(caller.RuleNActionList.Obis_Id, out ruaa))
                        {
                            es = ruaa.Status;
                        }

                        // A replaced key counts as edited and keeps the IsNew state of the old
                        // entry.
                        if (selectedTagesPrg.ListeRegelnAktionen.Remove(caller.RuleNActionList.Obis_Id)) // überschreiben
                        {
                            caller.RuleNActionList.Status.IsNew = (es != null) ? es.IsNew : false;
                            caller.RuleNActionList.Status.Edited = true;
                        }
                        else
                        {
                            // A free key marks a brand-new rule/action list.
                            caller.RuleNActionList.Status.IsNew = true;
                        }

                        caller.RuleNActionList.Status.ToBeRemoved = false;

                        // Added after the Remove above, so the key cannot be a duplicate.
                        selectedTagesPrg.ListeRegelnAktionen.Add(caller.RuleNActionList.Obis_Id, caller.RuleNActionList);
                    }

                    // Refreshes the rule-list count in the day-program grid. This clears
                    // selectedTagesPrg and sets it again through SelectionChanged, and the next
                    // line reads it again afterwards.
                    fillTagesPrgs(selectedSeasonPrg.TagesprogrammListe, selectedTagesPrg);
                    // Rebuilds the rule/action lists with the new entry as focus.
                    fillRuleNActionList(selectedTagesPrg.ListeRegelnAktionen, caller.RuleNActionList);
                }
                else
                {
                    // An edit in place only needs the rule-list grid rebuilt, with the edited
                    // entry selected.
                    fillRuleNActionList(selectedTagesPrg.ListeRegelnAktionen, caller.RuleNActionList);
                }
            }
        }

        /// <summary>
        /// Opens the edit dialog for the rule/action list whose button cell was clicked, giving it
        /// the rule definitions.
        /// </summary>
        private void dataGridViewRuleList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = dataGridViewRuleList;

            try
            {
                // Header clicks and clicks outside the button column are ignored.
                if (e.RowIndex < 0 || e.ColumnIndex != dgv.Columns[dataGridViewButtonColumnRuleListAction.Name].Index)
                {
                    return;
                }

                int rowIndex = dgv.CurrentCell.RowIndex;

                int index = Convert.ToInt32(dgv.Rows[rowIndex].Cells[0].Value);

                // Rule/action lists are searched only inside the selected day program.
                if (index >= 0 && selectedTagesPrg != null)
                {
                    foreach (RegelUndAktionslisten rul in new List<RegelUndAktionslisten>(selectedTagesPrg.ListeRegelnAktionen.Values))
                    {
                        if (rul.index == index)
                        {
                            EditRuleNActionList er = new EditRuleNActionList();
                            er.RuleDefineList = this.ruleDefineList;
                            er.RuleNActionList = rul;
                            er.OnOK += new EditRuleNActionList.OnOKDelegate(addEditRuleNActionList_OnOK);
                            er.ShowDialog();
                            break;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// This grid reacts on mouse release instead of mouse press, with the same
        /// select-and-enable logic for the remove button.
        /// </summary>
        private void dataGridViewRuleList_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dgv = dataGridViewRuleList;

            bool cellSelect = false;

            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTestInfo = dgv.HitTest(e.X, e.Y);

                if (hitTestInfo.Type == DataGridViewHitTestType.Cell)
                {
                    // Selecting the row raises SelectionChanged, which sets
                    // selectedRuleNActionList and fills the actions.
                    dgv.Rows[hitTestInfo.RowIndex].Selected = true;

                    if (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0)
                    {
                        DataGridViewCell dgvc = dgv.Rows[hitTestInfo.RowIndex].Cells[1];

                        cellSelect = true;
                    }
                }
            }

            // An existing selection also enables removal.
            if (cellSelect || (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0))
            {
                int index = Convert.ToInt32(dgv.SelectedCells[0].Value);
                if (index >= 0 && selectedSeasonPrg != null)
                {
                }
                buttonRemoveRuleList.Enabled = true;
            }
            else
            {
                buttonRemoveRuleList.Enabled = false;
            }
        }

        /// <summary>
        /// Resolves selectedRuleNActionList from the selected row and fills or clears the action
        /// grid.
        /// </summary>
        private void dataGridViewRuleList_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                DataGridView dgv = dataGridViewRuleList;

                // Cleared first; the setter also clears the selected action.
                this.selectedRuleNActionList = null;

                if ((dgv.SelectedRows.Count > 0))
                {
                    int index = Convert.ToInt32(dgv.SelectedRows[0].Cells[0].Value);

                    if (index >= 0 && selectedTagesPrg != null)
                    {
                        foreach (RegelUndAktionslisten rul in new List<RegelUndAktionslisten>(selectedTagesPrg.ListeRegelnAktionen.Values))
                        {
                            if (rul.index == index)
                            {
                                this.selectedRuleNActionList = rul;
                                break;
                            }
                        }
                    }
                }

                if (selectedRuleNActionList == null)
                {
                    buttonRemoveRuleList.Enabled = false;
                    clearDataGridView(dataGridViewActionList);
                }
                else
                {
                    buttonRemoveRuleList.Enabled = true;
                    // Fills the actions of the chosen rule/action list without focus.
                    fillActions(selectedRuleNActionList.ListeAktionen);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the dialog for a new rule/action list with the rule definitions. The result needs
        /// a selected day program when it comes back.
        /// </summary>
        private void buttonAddRuleList_Click(object sender, EventArgs e)
        {
            EditRuleNActionList er = new EditRuleNActionList();
            er.RuleDefineList = this.ruleDefineList;
            er.RuleNActionList = null;
            er.OnOK += new EditRuleNActionList.OnOKDelegate(addEditRuleNActionList_OnOK);
            er.ShowDialog();
        }

        /// <summary>
        /// Removes the selected rule/action list after confirmation, following the drop-or-flag
        /// rule.
        /// </summary>
        private void buttonRemoveRuleList_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this.messageBox_Info, this.messageBox_Title, MessageBoxButtons.OKCancel);

            if (result != DialogResult.OK) return;

            try
            {
                DataGridView dgv = dataGridViewRuleList;

                if ((dgv.SelectedRows.Count > 0))
                {
                    int index = Convert.ToInt32(dgv.SelectedRows[0].Cells[0].Value);

                    if (index >= 0 && selectedTagesPrg != null)
                    {
                        foreach (RegelUndAktionslisten rul in new List<RegelUndAktionslisten>(selectedTagesPrg.ListeRegelnAktionen.Values))
                        {
                            if (rul.index == index)
                            {
                                // A never-written entry is dropped; a stored one is flagged for
                                // deletion on write.
                                if (rul.Status.IsNew)
                                {
                                    selectedTagesPrg.ListeRegelnAktionen.Remove(rul.Obis_Id);
                                }
                                else
                                {
                                    rul.Status.ToBeRemoved = true;
                                }

                                // Refreshes the count in the day-program grid first, then lists
                                // the rule/action lists again; the removed entry gets no row.
                                fillTagesPrgs(selectedSeasonPrg.TagesprogrammListe, selectedTagesPrg);
                                fillRuleNActionList(selectedTagesPrg.ListeRegelnAktionen, rul);
                                break;
                            }
                        }
                    }
                }
            }
            catch 
            {
            }
        }

        #endregion

        #region dataGridViewActionList

        /// <summary>
        /// Callback of the action dialog. It follows the same insert-or-refresh rules, inside the
        /// ListeAktionen of the selected rule/action list.
        /// </summary>
        private void addEditRuleAction_OnOK(EditRuleNActionList caller)
        {
            // Requires a selected rule/action list as owner.
            if (caller != null && caller.RuleAction != null && selectedRuleNActionList != null)
            {
                if (!selectedRuleNActionList.ListeAktionen.ContainsValue(caller.RuleAction)) // Hinzufügen
                {
                    // The free number comes from the rule/action list's own action list.
                    int freeIndex = selectedRuleNActionList.getNextFreeAktion_NN("0x8181C7A014");

                    if (freeIndex >= 0)
                    {
                        caller.RuleAction.index = freeIndex;
                        // Key built as prefix plus two uppercase hex digits.
                        caller.RuleAction.Obis_Id = "0x8181C7A014" + freeIndex.ToString("X2");

                        EditStatus es = null;
                        RegelAktion ra;
                        if (selectedRuleNActionList.ListeAktionen.TryGetValue(caller.RuleAction.Obis_Id, out ra))
                        {
                            es = ra.Status;
                        }

                        // A replaced key counts as edited and keeps the IsNew state of the old
                        // entry.
                        if (selectedRuleNActionList.ListeAktionen.Remove(caller.RuleAction.Obis_Id)) // überschreiben
                        {
                            caller.RuleAction.Status.IsNew = (es != null) ? es.IsNew : false;
                            caller.RuleAction.Status.Edited = true;
                        }
                        else
                        {
                            // A free key marks a brand-new action.
                            caller.RuleAction.Status.IsNew = true;
                        }

                        caller.RuleAction.Status.ToBeRemoved = false;

                        // Added after the Remove above, so the key cannot be a duplicate.
                        selectedRuleNActionList.ListeAktionen.Add(caller.RuleAction.Obis_Id, caller.RuleAction);
                    }

                    // Refreshes the action count in the rule-list grid, then rebuilds the actions
                    // with the new one as focus.
                    fillRuleNActionList(selectedTagesPrg.ListeRegelnAktionen, selectedRuleNActionList);
                    fillActions(selectedRuleNActionList.ListeAktionen, caller.RuleAction);
                }
                else
                {
                    // An edit in place only needs the action grid rebuilt.
                    fillActions(selectedRuleNActionList.ListeAktionen, caller.RuleAction);
                }

                // The owning rule/action list is marked edited after both inserts and in-place
                // edits.
                selectedRuleNActionList.Status.Edited = true;
            }
        }

        /// <summary>
        /// Opens the edit dialog for the action whose button cell was clicked, giving it the action
        /// definitions.
        /// </summary>
        private void dataGridViewActionList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = dataGridViewActionList;

            try
            {
                // Header clicks and clicks outside the button column are ignored.
                if (e.RowIndex < 0 || e.ColumnIndex != dgv.Columns[dataGridViewButtonColumnActionListAction.Name].Index)
                {
                    return;
                }

                int rowIndex = dgv.CurrentCell.RowIndex;

                int index = Convert.ToInt32(dgv.Rows[rowIndex].Cells[0].Value);

                // Actions are searched only inside the selected rule/action list.
                if (index >= 0 && selectedRuleNActionList != null)
                {
                    foreach (RegelAktion ra in new List<RegelAktion>(selectedRuleNActionList.ListeAktionen.Values))
                    {
                        if (ra.index == index)
                        {
                            EditRuleNActionList er = new EditRuleNActionList();
                            er.ActionDefinitionList = this.actionDefineList;
                            er.RuleAction = ra;
                            er.OnOK += new EditRuleNActionList.OnOKDelegate(addEditRuleAction_OnOK);
                            er.ShowDialog();
                            break;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Uses mouse release like the rule-list grid, controlling the remove-action button.
        /// </summary>
        private void dataGridViewActionList_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dgv = dataGridViewActionList;

            bool cellSelect = false;

            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTestInfo = dgv.HitTest(e.X, e.Y);

                if (hitTestInfo.Type == DataGridViewHitTestType.Cell)
                {
                    // Selecting the row raises SelectionChanged, which sets
                    // selectedRegelAktionsList.
                    dgv.Rows[hitTestInfo.RowIndex].Selected = true;

                    if (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0)
                    {
                        DataGridViewCell dgvc = dgv.Rows[hitTestInfo.RowIndex].Cells[1];

                        cellSelect = true;
                    }
                }
            }

            // An existing selection also enables removal.
            if (cellSelect || (dgv.SelectedRows != null && dgv.SelectedRows.Count > 0))
            {
                int index = Convert.ToInt32(dgv.SelectedCells[0].Value);
                if (index >= 0 && selectedSeasonPrg != null)
                {
                }
                buttonRemoveActionList.Enabled = true;
            }
            else
            {
                buttonRemoveActionList.Enabled = false;
            }
        }

        /// <summary>
        /// Resolves selectedRegelAktionsList from the selected row and sets the remove button.
        /// </summary>
        private void dataGridViewActionList_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                DataGridView dgv = dataGridViewActionList;

                // Cleared first; the setter disables adding until a matching action is found.
                this.selectedRegelAktionsList = null;

                if ((dgv.SelectedRows.Count > 0))
                {
                    int index = Convert.ToInt32(dgv.SelectedRows[0].Cells[0].Value);

                    if (index >= 0 && selectedRuleNActionList != null)
                    {
                        foreach (RegelAktion ra in new List<RegelAktion>(selectedRuleNActionList.ListeAktionen.Values))
                        {
                            if (ra.index == index)
                            {
                                this.selectedRegelAktionsList = ra;
                                break;
                            }
                        }
                    }
                }

                if (selectedRegelAktionsList == null)
                {
                    buttonRemoveActionList.Enabled = false;
                }
                else
                {
                    buttonRemoveActionList.Enabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the dialog for a new action with the action definitions. The result needs a
        /// selected rule/action list when it comes back.
        /// </summary>
        private void buttonAddActionList_Click(object sender, EventArgs e)
        {
            EditRuleNActionList er = new EditRuleNActionList();
            er.ActionDefinitionList = this.actionDefineList;
            er.RuleAction = null;
            er.OnOK += new EditRuleNActionList.OnOKDelegate(addEditRuleAction_OnOK);
            er.ShowDialog();
        }

        /// <summary>
        /// Removes the selected action after confirmation, following the drop-or-flag rule.
        /// </summary>
        private void buttonRemoveActionList_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(this.messageBox_Info, this.messageBox_Title, MessageBoxButtons.OKCancel);

            if (result != DialogResult.OK) return;

            try
            {
                DataGridView dgv = dataGridViewActionList;

                if ((dgv.SelectedRows.Count > 0))
                {
                    int index = Convert.ToInt32(dgv.SelectedRows[0].Cells[0].Value);

                    if (index >= 0 && selectedRuleNActionList != null)
                    {
                        foreach (RegelAktion ra in new List<RegelAktion>(selectedRuleNActionList.ListeAktionen.Values))
                        {
                            if (ra.index == index)
                            {
                                // A never-written action is dropped; a stored one is flagged for
                                // deletion on write.
                                if (ra.Status.IsNew)
                                {
                                    selectedRuleNActionList.ListeAktionen.Remove(ra.Obis_Id);
                                }
                                else
                                {
                                    ra.Status.ToBeRemoved = true;
                                }

                                // Refreshes the action count in the rule-list grid first, then
                                // lists the actions again; the removed action gets no row.
                                fillRuleNActionList(selectedTagesPrg.ListeRegelnAktionen, selectedRuleNActionList);
                                fillActions(selectedRuleNActionList.ListeAktionen, ra);
                                break;
                            }
                        }
                    }
                }
            }
            catch 
            {
            }
        }

        #endregion

        #region doControlDataWrite

        /// <summary>
        /// Only hides the window. The pending changes stay in the shared lists, and nothing is
        /// written.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            // The call goes to the Hide declared in this class, so opacity and the taskbar entry
            // are hidden as well.
            this.Hide();
        }

        /// <summary>
        /// Hands writing over to the host. This form changes nothing in the data itself.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Reads the Parent field declared in this class, not the window parent.
            if (Parent != null)
            {
                if (CommonData.CommonResources.MainForm != null)
                {
                    // The main form is restored from minimised and brought to the front before the
                    // host writes.
                    CommonData.CommonResources.MainForm.WindowState = FormWindowState.Normal;
                    CommonData.CommonResources.MainForm.BringToFront();
                }

                if (Parent is UC_SaisonRules)
                {
                    ((UC_SaisonRules)Parent).DoWrite();
                }
            }
        }

        #endregion

        #region key-forwarding

        /// <summary>
        /// Passes key presses of the rule-set grid to the host. The cast assumes Parent is a
        /// UC_SaisonRules.
        /// </summary>
        private void dataGridViewRuleSets_KeyDown(object sender, KeyEventArgs e)
        {
            if (Parent != null)
            {
                ((UC_SaisonRules)Parent).onForwardingKeyEvents(sender, e);
            }
        }

        /// <summary>
        /// Same forwarding for the server-id grid.
        /// </summary>
        private void dataGridViewServerId_KeyDown(object sender, KeyEventArgs e)
        {
            if (Parent != null)
            {
                ((UC_SaisonRules)Parent).onForwardingKeyEvents(sender, e);
            }
        }

        /// <summary>
        /// Same forwarding for the day-program grid.
        /// </summary>
        private void dataGridViewTP_KeyDown(object sender, KeyEventArgs e)
        {
            if (Parent != null)
            {
                ((UC_SaisonRules)Parent).onForwardingKeyEvents(sender, e);
            }
        }

        /// <summary>
        /// Same forwarding for the rule-list grid.
        /// </summary>
        private void dataGridViewRuleList_KeyDown(object sender, KeyEventArgs e)
        {
            if (Parent != null)
            {
                ((UC_SaisonRules)Parent).onForwardingKeyEvents(sender, e);
            }
        }

        /// <summary>
        /// Same forwarding for the action grid.
        /// </summary>
        private void dataGridViewActionList_KeyDown(object sender, KeyEventArgs e)
        {
            if (Parent != null)
            {
                ((UC_SaisonRules)Parent).onForwardingKeyEvents(sender, e);
            }
        }

        #endregion

        #region dataGridViews-Sort---

        /// <summary>
        /// Both cells are compared as strings with CommonResources.CompareObjects. The fill methods
        /// sort by column 0, the index, through this handler.
        /// </summary>
        private void dataGridViewRuleSets_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            // Handled = true makes the grid use SortResult instead of its own comparison.
            e.Handled = true;
        }

        /// <summary>
        /// Same string comparison for the server-id grid.
        /// </summary>
        private void dataGridViewServerId_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        /// <summary>
        /// Same comparison for the day-program grid. The fill method never sorts this grid, so it
        /// runs only for a sort started elsewhere.
        /// </summary>
        private void dataGridViewTP_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        /// <summary>
        /// Same string comparison for the rule-list grid.
        /// </summary>
        private void dataGridViewRuleList_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        /// <summary>
        /// Same string comparison for the action grid.
        /// </summary>
        private void dataGridViewActionList_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString());
            e.Handled = true;
        }

        #endregion

        #region dataGridViews-ScrollBar---

        /// <summary>
        /// On every visibility change, the grid is passed to
        /// CommonResources.DataGridView_ScrollBarForceEnable.
        /// </summary>
        private void dataGridViewRuleSets_VisibleChanged(object sender, EventArgs e)
        {
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }

        /// <summary>
        /// Same scroll-bar call for the server-id grid.
        /// </summary>
        private void dataGridViewServerId_VisibleChanged(object sender, EventArgs e)
        {
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }

        /// <summary>
        /// Same scroll-bar call for the day-program grid.
        /// </summary>
        private void dataGridViewTP_VisibleChanged(object sender, EventArgs e)
        {
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }

        /// <summary>
        /// Same scroll-bar call for the rule-list grid.
        /// </summary>
        private void dataGridViewRuleList_VisibleChanged(object sender, EventArgs e)
        {
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }

        /// <summary>
        /// Same scroll-bar call for the action grid.
        /// </summary>
        private void dataGridViewActionList_VisibleChanged(object sender, EventArgs e)
        {
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }

        #endregion
    }
}
