/*
 * Edits one season program: its single-action flag, its start time and its list of tariff/price
 * combinations. The first tab shows the program fields and a grid of combinations, and the second
 * tab is an entry form for one combination's tariff number and price. The State field tells the
 * second tab whether its OK adds a new combination or changes the one picked from the grid.
 * Assigning ChartBar or SeasonPrg loads the controls. Combination changes go straight into the
 * program's TarifPreisListe as Status flags, while the main OK writes the remaining fields, raises
 * OnOK and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CommonData;
using System.Globalization;

namespace MUCcontrol
{
    public partial class EditSeasonPrg : Form
    {
        /// <summary>
        /// Raised by buttonOk_Click after the first-tab values are written back, and before the
        /// dialog closes, so a handler can read SeasonPrg from the passed form.
        /// </summary>
        public delegate void OnOKDelegate(EditSeasonPrg caller);
        public event OnOKDelegate OnOK;

        /// <summary>
        /// Set just before the second tab is selected. AddTarifPrice makes tabPageChanged clear the
        /// entry fields, while EditTarifPrice keeps the values CellClick copied in. The Ok and
        /// Abort handlers of that tab set it back to Idle.
        /// </summary>
        private enum eStates { Idle, EditTarifPrice, AddTarifPrice, RemoveTarifPrice }
        private eStates State;

        /// <summary>
        /// Read by fillTarifPriceCombos to pick the Edit button caption and updated by
        /// switchToLanguage.
        /// </summary>
        private string CurrentLanguageID = CommonResources.CurrentLanguageID;
        /// <summary>
        /// Holds the program object itself, so the combination edits made on the second tab change
        /// it even if the dialog is later aborted.
        /// </summary>
        private CommonData.SeasonProgramm _seasonPrg = null;
        private ChartBar _chartBar = null;
        /// <summary>
        /// Set by the grid's Edit cell and changed in place by buttonTap2_Ok_Click while State is
        /// EditTarifPrice.
        /// </summary>
        private TarifPreisKombination currentTPCombo = null;
        public string SeasonPrgName = null;
        public int RowIndex = -1; //not setting = undefined index
        public DateTime? SeasonPrgStartTime = null;

        /// <summary>
        /// Hides the inherited Control.Parent; if set, the grid's KeyDown handler casts it to
        /// SeasonPrgChart, so it must be that type.
        /// </summary>
        public System.Windows.Forms.Control Parent = null;

        /// <summary>
        /// Background colors inputValidation gives the second-tab text boxes for valid and invalid
        /// input.
        /// </summary>
        Color ColorDefault = Color.White;
        Color ColorError = Color.Orange;

        /// <summary>
        /// Caption and text of the removal confirmation box, filled by switchToLanguage for "DE"
        /// and "EN" only.
        /// </summary>
        String messageBox_Title = "";
        String messageBox_Info = "";


        public EditSeasonPrg()
        {
            InitializeComponent();
            // The handler is removed again when the form closes, so a closed dialog stops
            // following global language switches.
            CommonData.Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(this.switchToLanguage);
            this.FormClosed += delegate { CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(this.switchToLanguage); };
            // Removing before adding leaves exactly one subscription when the form is shown again
            // after a close had dropped it, and never a duplicate while it is still registered.
            this.VisibleChanged += delegate
            {
                if (this.Visible)
                {
                    CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(this.switchToLanguage);
                    CommonData.Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(this.switchToLanguage);
                }
            };

            // Places Cover_Panel at the tab control's position with the same width and puts it
            // above the tabs in z-order.
            Cover_Panel.Size = new Size(tabControlChoice.Size.Width, Cover_Panel.Size.Height);
            Cover_Panel.Location = tabControlChoice.Location;
            Cover_Panel.BringToFront();

            // Runs the per-tab setup once for the designer's initially selected tab, since the
            // Selected event does not fire for it.
            this.tabPageChanged(tabControlChoice.SelectedTab);

            switchToLanguage(CurrentLanguageID);
        }
        /// <summary>
        /// Drops the language subscription as well if the object is finalized.
        /// </summary>
        ~EditSeasonPrg()
        {
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(this.switchToLanguage);
        }

        public void switchToLanguage(string lanId)
        {
            CurrentLanguageID = lanId;

            // Any other id keeps the previous message texts, which stay empty if neither known id
            // was ever seen; the component texts are still refreshed below.
            switch( lanId )
            {
                case "DE":
                    messageBox_Title = "Sind Sie sich sicher?";
                    messageBox_Info = "Wollen Sie den ausgewählten Datensatz aus dieser Ansicht entfernen?\n\nHinweis:\nDer Datensatz wird erst mit \"Übernehmen\" endgültig gelöscht.\n";
                    break;

                case "EN":
                    messageBox_Title = "Are you sure?";
                    messageBox_Info = "Do you want to remove the selected record from this view?\n\nNote:\nThe record will be deleted, after you have pressed Apply.\n";
                    break;
            }
            CommonData.CommonResources.refreshComponentLanguages(this, null);
        }

        public SeasonProgramm SeasonPrg
        {
            get
            {
                return _seasonPrg;
            }

            set
            {
                // A non-null program is copied into the controls; the combination grid is rebuilt
                // from its TarifPreisListe.
                _seasonPrg = value;
                if (_seasonPrg != null)
                {
                    textBoxIndex.Text = _seasonPrg.index.ToString();
                    if (_seasonPrg.Einzelaktion == true)
                    {
                        radioButtonSingelActionTRUE.Checked = true;
                    }
                    else
                    {
                        radioButtonSingelActionFALSE.Checked = true;
                    }
                    // Startzeitpunkt is kept as an unsigned UTC value; buttonOk_Click converts the
                    // picker value back with DateTimeUintUTC.
                    DateTime dt = CommonData.Converter.UintUTCToDateTime(_seasonPrg.Startzeitpunkt);
                    dateTimePickerStartTime.Value = dt;

                    fillTarifPriceCombos();
                }
                else
                {
                    // A null assignment leaves a fresh program marked IsNew, so the getter never
                    // returns null afterwards; the controls keep what they showed before.
                    _seasonPrg = new CommonData.SeasonProgramm();
                    _seasonPrg.Status.IsNew = true;
                }
            }
        }

        private void fillTarifPriceCombos()
        {
            fillTarifPriceCombos(null);
        }
        /// <summary>
        /// Rebuilds the grid from TarifPreisListe and selects the row of tpComboFocus if it is
        /// shown. rowIndex keeps the last added row, so for a focus entry marked ToBeRemoved the
        /// row added just before it is selected instead, or none if it came first.
        /// </summary>
        private void fillTarifPriceCombos(TarifPreisKombination tpComboFocus)
        {
            DataGridView myView = dataGridViewTarifPriceCombo;
            myView.Rows.Clear();
            int focusIndex = -1, rowIndex = -1;

            // Both buttons start disabled; Remove is re-enabled only for a found focus row, Add by
            // the row-count check at the end.
            buttonAddTarifPriceCombo.Enabled = false;
            buttonRemoveTarifPriceCombo.Enabled = false;

            PeriodEntry pe;
            decimal value;
            // Each entry is wrapped in its own try so one failing entry is skipped and the rest
            // are still listed.
            foreach (TarifPreisKombination tpCombo in _seasonPrg.TarifPreisListe.Values)
            {
                try
                {
                    if (tpCombo.Status.ToBeRemoved == false)
                    {
                        try
                        {
                            pe = tpCombo.Preis;
                            value = pe.getDecimalValue();

                            // "EN" and any unknown language id use the caption "Edit"; only "DE"
                            // uses "Bearbeiten".
                            switch (CurrentLanguageID)
                            {
                                case "EN":
                                default:
                                    rowIndex = myView.Rows.Add(new object[] {
												tpCombo.index.ToString(),
												tpCombo.Tarifnummer,
												value.ToString(),
												"Edit"
											});
                                    break;
                                case "DE":
                                    rowIndex = myView.Rows.Add(new object[] {
												tpCombo.index.ToString(),
												tpCombo.Tarifnummer,
												value.ToString(),
												"Bearbeiten"
											});
                                    break;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Compared after the add so rowIndex already refers to this entry's row when
                    // it was shown.
                    if (tpCombo == tpComboFocus)
                    {
                        focusIndex = rowIndex;
                    }
                }
                catch
                {
                }
            }
            // Clearing first leaves at most the focus row selected; the grid is then sorted
            // ascending by its index column through the custom SortCompare handler.
            myView.ClearSelection();
            if (focusIndex >= 0)
            {
                myView.Rows[focusIndex].Selected = true;
                myView.FirstDisplayedScrollingRowIndex = focusIndex;
                buttonRemoveTarifPriceCombo.Enabled = true;
            }

            ///set sort order
            myView.Sort(myView.Columns[0], ListSortDirection.Ascending);

            //An OBIS AA (A) has been reserved for TariffCombination programming concerning a particular season.
            //The AA can take a value from 1 to FE.
            if (myView.RowCount < 254)
            {
                // RowCount counts only the rows shown, so entries marked ToBeRemoved do not count
                // toward the 254 limit.
                buttonAddTarifPriceCombo.Enabled = true;
            }
            else
            {
                buttonAddTarifPriceCombo.Enabled = false;
            }
        }

        /// <summary>
        /// A bar whose objectStubRef is a SeasonProgramm loads it through the SeasonPrg setter; any
        /// other bar closes the form, and a null bar changes nothing else.
        /// </summary>
        public ChartBar ChartBar
        {
            get
            {
                return _chartBar;
            }

            set
            {
                _chartBar = value;
                if (_chartBar != null)
                {
                    if (_chartBar.objectStubRef != null && _chartBar.objectStubRef is CommonData.SeasonProgramm)
                    {
                        SeasonPrg = (CommonData.SeasonProgramm)_chartBar.objectStubRef;
                    }
                    else
                    {
                        this.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the first-tab values into the program, calls OnOK and closes with
        /// DialogResult.OK. Any exception in these steps is swallowed and the dialog still closes
        /// with OK.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                var tabPage = tabControlChoice.SelectedTab;
                // The main OK is hidden while the second tab is shown, so this branch normally
                // runs.
                if (tabPage == tabPageRS1)
                {
                    // An existing program is marked Edited even when nothing changed; one created
                    // by a null SeasonPrg assignment already has IsNew and gets Edited too.
                    if (_seasonPrg == null)
                    {
                        _seasonPrg = new CommonData.SeasonProgramm();
                        _seasonPrg.Status.IsNew = true;
                    }
                    else
                    {
                        _seasonPrg.Status.Edited = true;
                    }
                    _seasonPrg.Status.ToBeRemoved = false;

                    //set SeasonPrg-Chart data
                    if (_chartBar != null)
                    {
                        // The chart bar gets the picker's local value, while the program stores it
                        // converted to UTC.
                        _chartBar.StartTime = dateTimePickerStartTime.Value;
                    }
                    _seasonPrg.Einzelaktion = radioButtonSingelActionTRUE.Checked;
                    _seasonPrg.Startzeitpunkt = Converter.DateTimeUintUTC(dateTimePickerStartTime.Value);
                }

                if (OnOK != null)
                {
                    /// Aufruf der von einem anderen Dialog angeforderten Methode
                    this.OnOK(this);
                }
            }
            catch
            {
            }

            // Set after OnOK, so a handler still sees the earlier DialogResult.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closes with Abort but does not undo combination changes already applied to the program.
        /// </summary>
        private void buttonAbort_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            this.Close();
        }

        /// <summary>
        /// Enables or disables both OK buttons together. The first tab has no checks, so both
        /// become enabled there.
        /// </summary>
        private void inputValidation()
        {
            Boolean error = false;

            // On the second tab an empty field blocks OK but keeps the default color; only
            // non-empty text failing isAObisNumber or isADecimalNumber is colored ColorError.
            if (tabControlChoice.SelectedTab == tabPageRS1)
            {
                ;
            }
            else if (tabControlChoice.SelectedTab == tabPageRS2)
            {
                ///input field for CommonData.CommonResources.get0xHexNumber(textBoxTarifNo.Text)
                if ((textBoxTarifNo.Text.Length > 0) && (CommonResources.isAObisNumber(textBoxTarifNo.Text) == false))
                {
                    textBoxTarifNo.BackColor = ColorError;
                    error = true;
                }
                else
                {
                    textBoxTarifNo.BackColor = ColorDefault;
                }
                ///input field for writing
                if (textBoxTarifNo.Text.Length == 0)
                {
                    error = true;
                }

                if ((textBoxPrice.Text.Length > 0) && (CommonResources.isADecimalNumber(textBoxPrice.Text) == false))
                {
                    textBoxPrice.BackColor = ColorError;
                    error = true;
                }
                else
                {
                    textBoxPrice.BackColor = ColorDefault;
                }
                ///input field for writing
                if (textBoxPrice.Text.Length == 0)
                {
                    error = true;
                }
            }


            if (!error)
            {
                buttonOk.Enabled = true;
                buttonTap2_Ok.Enabled = true;
            }
            else
            {
                buttonOk.Enabled = false;
                buttonTap2_Ok.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the main OK/Abort only on the first tab, so the dialog cannot be confirmed while a
        /// combination is being entered on the second.
        /// </summary>
        private void tabPageChanged(TabPage tabPage)
        {
            if (tabPage != null)
            {
                if (tabPage == tabPageRS1)
                {
                    buttonOk.Visible = true;
                    buttonAbort.Visible = true;

                    checkTPComboCount();
                    inputValidation();
                }
                else if (tabPage == tabPageRS2)
                {
                    // Clearing the fields fires their TextChanged handlers, so validation leaves
                    // the second-tab OK disabled until both are filled.
                    switch (State)
                    {
                        case eStates.AddTarifPrice:
                            textBoxTarifNo.Text = "";
                            textBoxPrice.Text = "";
                            break;
                        case eStates.EditTarifPrice:
                            break;
                    }

                    buttonOk.Visible = false;
                    buttonAbort.Visible = false;

                    inputValidation();
                }
            }
        }

        /// <summary>
        /// Applies the same 254-row limit as fillTarifPriceCombos.
        /// </summary>
        private void checkTPComboCount()
        {
            //An OBIS AA (A) has been reserved for TariffCombination programming concerning a particular season.
            //The AA can take a value from 1 to FE.
            if (dataGridViewTarifPriceCombo.RowCount < 254)
            {
                buttonAddTarifPriceCombo.Enabled = true;
            }
            else
            {
                buttonAddTarifPriceCombo.Enabled = false;
            }
        }

        /// <summary>
        /// Code that sets SelectedTab relies on this event to run tabPageChanged, which clears
        /// fields and toggles buttons.
        /// </summary>
        private void tabControlChoice_Selected(object sender, TabControlEventArgs e)
        {
            this.tabPageChanged(tabControlChoice.SelectedTab);
        }

        private void textBoxServerId_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        /// <summary>
        /// A click in the Edit column finds the combination whose index matches the row's first
        /// cell and opens it on the second tab. Header clicks are ignored, and if no index matches,
        /// currentTPCombo stays null and the tab does not change.
        /// </summary>
        private void dataGridViewTarifPriceCombo_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView myView = dataGridViewTarifPriceCombo;

            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == myView.Columns["ColumnTarifPriceEdit"].Index)
            {
                var cell = myView.CurrentCell;
                int columnIndex = cell.ColumnIndex, rowIndex = cell.RowIndex;
                var row = myView.Rows[rowIndex];
                int index = Convert.ToInt32(row.Cells[0].Value);

                //This call focus current TariffCombination
                if (index >= 0)
                {
                    PeriodEntry pe;
                    decimal value;

                    this.currentTPCombo = null;
                    foreach (TarifPreisKombination tpCombo in _seasonPrg.TarifPreisListe.Values)
                    {
                        if (tpCombo.index == index)
                        {
                            pe = tpCombo.Preis;
                            value = pe.getDecimalValue();
                            textBoxTarifNo.Text = tpCombo.Tarifnummer;
                            textBoxPrice.Text = value.ToString();

                            this.currentTPCombo = tpCombo;

                            // State is set before the tab switch so tabPageChanged sees
                            // EditTarifPrice and keeps the fields just filled.
                            this.State = eStates.EditTarifPrice;
                            this.tabControlChoice.SelectedTab = tabPageRS2;
                            break;
                        }
                    }
                }
            }
        }

        private void dataGridViewTarifPriceCombo_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Remove is enabled only while a row is selected; the Add limit is checked again because
        /// the row count may have changed.
        /// </summary>
        private void dataGridViewTarifPriceCombo_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridViewTarifPriceCombo.SelectedRows.Count > 0)
            {
                buttonRemoveTarifPriceCombo.Enabled = true;
            }
            else
            {
                buttonRemoveTarifPriceCombo.Enabled = false;
            }

            checkTPComboCount();
        }

        /// <summary>
        /// Parses the price into an integer value and a power-of-ten scaler, then adds or changes a
        /// combination depending on State. Any exception is swallowed before State is reset, so the
        /// second tab stays open.
        /// </summary>
        private void buttonTap2_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                if (textBoxTarifNo.Text.Length == 0)
                {
                    return;
                }
                if (textBoxPrice.Text.Length == 0)
                {
                    return;
                }

                //In the UI both "." and "," are accepted as decimal separator.
                NumberFormatInfo nfinfo = new NumberFormatInfo();
                nfinfo.NumberDecimalSeparator = ",";

                // For "12.50" this gives "12,50", split into "12" and "50", scaler -2, and 12.50 ×
                // 10^2 = 1250 is stored. For "7", split returns one part, so scaler stays 0 and
                // the value is 7.
                string priceStr = textBoxPrice.Text.Replace(".", ",");
                string[] split = priceStr.Split(new Char[] { ',' });
                int scaler = 0;
                if (split.Length == 2)
                {
                    //error not possible!
                    scaler = -Convert.ToInt32(split[1].Length);
                }

                //Maybe huge numbers are not possible, because they exceed the internal type int.
                decimal priceInDecimal = Convert.ToDecimal(priceStr, nfinfo);
                // The explicit cast to int throws for results outside the int range, and the catch
                // below swallows it.
                int priceTimesScaler = (int)((decimal)priceInDecimal * (decimal)Math.Pow(10, (double)-scaler));

                switch (State)
                {
                    case eStates.AddTarifPrice:
                        {
                            //1. create a new TariffCombination
                            TarifPreisKombination tpCombo = new TarifPreisKombination();
                            // The tariff number is stored in the form get0xHexNumber returns; the
                            // PeriodEntry uses fixed ObjName, UnitVal and ValueType constants.
                            tpCombo.Tarifnummer = CommonResources.get0xHexNumber(textBoxTarifNo.Text);
                            PeriodEntry pe = new PeriodEntry();
                            pe.ObjName = "0x8181C7A009FF";
                            pe.Scaler = scaler.ToString();
                            pe.UnitVal = "10";
                            pe.Value = priceTimesScaler.ToString();
                            pe.ValueType = "uint";
                            tpCombo.Preis = pe;

                            int nextIndex = _seasonPrg.getNextFreeTarifPreisKombination_NN("0x8181C7A007");
                            if (nextIndex >= 0)
                            {
                                //2. index to TariffCombination index
                                tpCombo.index = nextIndex;
                                // The key is the prefix followed by the index as two upper-case
                                // hex digits, for example index 10 gives the suffix "0A".
                                tpCombo.Obis_Id = "0x8181C7A007" + nextIndex.ToString("X2");

                                EditStatus oldStatus = null;
                                TarifPreisKombination oldTPCombo;
                                // If the key is already in the list, the old entry's status is
                                // read before it is removed.
                                if (_seasonPrg.TarifPreisListe.TryGetValue(tpCombo.Obis_Id, out oldTPCombo))
                                {
                                    oldStatus = oldTPCombo.Status;
                                }

                                // Removing first means the following Add never meets a duplicate
                                // key. A replaced entry keeps its IsNew flag and is marked Edited,
                                // while a fresh key is marked IsNew.
                                if (_seasonPrg.TarifPreisListe.Remove(tpCombo.Obis_Id) == true)
                                {
                                    tpCombo.Status.IsNew = (oldStatus != null ? oldStatus.IsNew : false);
                                    tpCombo.Status.Edited = true;
                                }
                                else
                                {
                                    tpCombo.Status.IsNew = true;
                                }
                                tpCombo.Status.ToBeRemoved = false;

                                //3. new element insert into list
                                _seasonPrg.TarifPreisListe.Add(tpCombo.Obis_Id, tpCombo);
                                _seasonPrg.countTarifPreisListe();
                                _seasonPrg.Status.Edited = true;
                            }

                            //4. to view
                            fillTarifPriceCombos(tpCombo);
                        }
                        break;
                    case eStates.EditTarifPrice:
                        {
                            // The selected combination is changed in place; its index and Obis_Id
                            // stay the same and a new PeriodEntry replaces its price.
                            if (currentTPCombo != null)
                            {
                                //1. edited TariffCombination
                                TarifPreisKombination tpCombo = currentTPCombo;
                                tpCombo.Tarifnummer = CommonResources.get0xHexNumber(textBoxTarifNo.Text);
                                PeriodEntry pe = new PeriodEntry();
                                pe.ObjName = "0x8181C7A009FF";
                                pe.Scaler = scaler.ToString();
                                pe.UnitVal = "10";
                                pe.Value = priceTimesScaler.ToString();
                                pe.ValueType = "uint";
                                tpCombo.Preis = pe;

                                tpCombo.Status.Edited = true;
                                _seasonPrg.Status.Edited = true;
                            }

                            //2. to view
                            fillTarifPriceCombos(currentTPCombo);
                        }
                        break;
                }

                // Reached only when parsing and saving succeeded; returning to the first tab runs
                // tabPageChanged through the Selected event.
                this.State = eStates.Idle;
                this.tabControlChoice.SelectedTab = tabPageRS1;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Leaves the list unchanged; the entry fields keep their text until the next add clears
        /// them.
        /// </summary>
        private void buttonTap2_Abort_Click(object sender, EventArgs e)
        {
            this.State = eStates.Idle;
            this.tabControlChoice.SelectedTab = tabPageRS1;
        }

        /// <summary>
        /// Methode der Schalflaeche "Neu"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddTarifPriceCombo_Click(object sender, EventArgs e)
        {
            // State must be set before the tab switch so tabPageChanged clears the entry fields.
            this.State = eStates.AddTarifPrice;
            this.tabControlChoice.SelectedTab = tabPageRS2;
        }

        /// <summary>
        /// After confirmation, the selected row's combination is only marked ToBeRemoved. It stays
        /// in TarifPreisListe and fillTarifPriceCombos hides it.
        /// </summary>
        private void buttonRemoveTarifPriceCombo_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show(this.messageBox_Info, this.messageBox_Title, MessageBoxButtons.OKCancel);
            if (dr != DialogResult.OK)
                return;

            // The second tab's OK has no case for this state.
            this.State = eStates.RemoveTarifPrice;

            try
            {
                DataGridView myView = dataGridViewTarifPriceCombo;

                if (myView.SelectedRows.Count > 0)
                {
                    int index = Convert.ToInt32(myView.SelectedRows[0].Cells[0].Value);
                    //This call focus current TariffCombination
                    if (index >= 0)
                    {
                        foreach (TarifPreisKombination tpCombo in new List<TarifPreisKombination>(_seasonPrg.TarifPreisListe.Values))
                        {
                            if (tpCombo.index == index)
                            {
                                tpCombo.Status.ToBeRemoved = true;
                                fillTarifPriceCombos(tpCombo);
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

        private void textBoxTarifNo_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        private void textBoxPrice_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        /// <summary>
        /// Forwards key presses to the owning SeasonPrgChart when Parent has been set.
        /// </summary>
        private void dataGridViewTarifPriceCombo_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.Parent != null)
            {
                ((SeasonPrgChart)this.Parent).onForwardingKeyEvents(sender, e);
            }
        }

        /// <summary>
        /// Compares the cells' string forms with CommonResources.CompareObjects, and Handled keeps
        /// the grid's default comparison from running.
        /// </summary>
        private void dataGridViewTarifPriceCombo_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            e.SortResult = CommonResources.CompareObjects(e.CellValue1.ToString(), e.CellValue2.ToString()); ;
            e.Handled = true;
        }

        /// <summary>
        /// Calls the shared scroll bar helper each time the grid's visibility changes.
        /// </summary>
        private void dataGridViewTarifPriceCombo_VisibleChanged(object sender, EventArgs e)
        {
            CommonResources.DataGridView_ScrollBarForceEnable((DataGridView)sender);
        }
	}
}
