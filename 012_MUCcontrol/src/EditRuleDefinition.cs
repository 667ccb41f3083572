/*
 * Edits one rule of four kinds (static result, timed, signal input, threshold), each kept on its
 * own tab page of tabControlChoice, while comboBoxRuleChoice lists the tab texts and picks the
 * page by matching text. Setting RuleDefinition copies the rule's values into that page's controls
 * and selects its tab. Every edit event runs inputValidation, which checks only the selected page
 * and enables OK only when all of its fields pass. buttonOk_Click writes the selected page back
 * into the same rule object, or a new one, raises OnOK and closes with DialogResult.OK; any
 * exception shows a message and keeps the form open. A handler on the static language switch event
 * is added at construction and on each show, and removed on close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonData;
using System.Text.RegularExpressions;

namespace MUCcontrol
{
    public partial class EditRuleDefinition : Form
    {
        /// <summary>
        /// Raised from buttonOk_Click after the rule object has been filled and before the form
        /// closes; handlers get the form and can read RuleDefinition. An exception thrown by a
        /// handler lands in the click's catch, so its message is shown and the form stays open.
        /// </summary>
        public delegate void OnOKDelegate(EditRuleDefinition caller);
        public event OnOKDelegate OnOK;
        /// <summary>
        /// Backing field for RuleDefinition. Null means a new rule: buttonOk_Click then creates one
        /// and flags it IsNew. Otherwise the object handed in is changed in place.
        /// </summary>
        private CommonData.RuleDefinition _ruleDefinition = null;
        /// <summary>
        /// Read only in tabPageChanged, where its ServerID prefills an empty server ID box on the
        /// signal and threshold pages; null skips that prefill.
        /// </summary>
        public MUC_Device MUC_ref = null;
        /// <summary>
        /// Starts from the global language and is updated by switchToLanguage.
        /// </summary>
        private string CurrentLanguageID = CommonResources.CurrentLanguageID;
        /// <summary>
        /// Matches HH:mm:ss with hours 00–23 and minutes and seconds 00–59, e.g. "23:59:59" matches
        /// and "24:00:00" does not. The pattern has no anchors, so IsMatch looks for it anywhere in
        /// the text.
        /// </summary>
        private Regex regexTime = new Regex(@"([0-1][0-9]|2[0-3]):[0-5][0-9]:[0-5][0-9]");
        /// <summary>
        /// Restores text boxes on the signal and threshold pages that pass their check; the masked
        /// time boxes restore the colour kept in their Tag instead.
        /// </summary>
        private Color ColorDefault = Color.White;
        /// <summary>
        /// Marks a field that holds text but fails its check.
        /// </summary>
        private Color ColorError = Color.Orange;

        /// <summary>
        /// Builds the controls, hooks the language switch, mirrors the tab texts into the combo box
        /// and sets the OK state for the first page.
        /// </summary>
        public EditRuleDefinition()
        {            
            InitializeComponent();

            // The event is static, so it keeps a reference to this form until the handler is
            // removed again.
            CommonData.Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            // Removing a new delegate for the same method and target removes the earlier one,
            // because delegates compare by target and method.
            this.FormClosed += delegate { CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage); };
            // Showing the form again after a close, which removed the handler, needs it back.
            this.VisibleChanged += delegate
            {
                if (this.Visible)
                {
                    // Removing before adding leaves exactly one subscription, whether or not the
                    // handler was still registered, so a language switch never runs
                    // switchToLanguage twice.
                    CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
                    CommonData.Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
                }
            };

            // Lay the cover panel over the tab headers
            Cover_Panel.Size = new Size(tabControlChoice.Size.Width, Cover_Panel.Size.Height);
            // Same left edge and width as the tab control, with the designer's height, and brought
            // to the front so it is drawn above the tab control.
            Cover_Panel.Location = tabControlChoice.Location;
            Cover_Panel.BringToFront();

            // Items are added in tab order, so each combo index equals its tab index, and both
            // directions of syncing can match by text.
            foreach (TabPage curTap in tabControlChoice.TabPages)
            {
                comboBoxRuleChoice.Items.Add(curTap.Text);
            }
            // Raises SelectedIndexChanged, which selects the tab with the first item's text, i.e.
            // the first tab, already selected.
            comboBoxRuleChoice.SelectedIndex = 0;

            // inputValidation casts Tag back to Color to undo the error colour, so both masked
            // boxes must hold their original colour here.
            maskedTextBox1.Tag = maskedTextBox1.BackColor;
            maskedTextBox2.Tag = maskedTextBox2.BackColor;

            // First tab has default settings, state regrading that
            tabPageChanged(tabControlChoice.SelectedTab);
        }

        /// <summary>
        /// Repeats the removal done on FormClosed; removing a handler that is not registered leaves
        /// the event unchanged.
        /// </summary>
        ~EditRuleDefinition()
        {
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        /// <summary>
        /// Refreshes all control texts for the new language, then rebuilds the combo from the tab
        /// texts, which may now be translated, so matching by text keeps working.
        /// </summary>
        public void switchToLanguage(string lanId)
        {
            CurrentLanguageID = lanId;

            CommonResources.refreshComponentLanguages(this, null);

            comboBoxRuleChoice.Items.Clear();
            foreach (TabPage curTap in tabControlChoice.TabPages)
            {
                comboBoxRuleChoice.Items.Add(curTap.Text);
            }

        }

        /// <summary>
        /// Reading returns the stored object. Setting stores the reference, copies the fields of
        /// its type into the matching page, selects that tab and syncs the combo; null loads
        /// nothing and only refreshes the OK state.
        /// </summary>
        public CommonData.RuleDefinition RuleDefinition
        {
            get { return _ruleDefinition; }
            set
            {
                _ruleDefinition = value;

                if (_ruleDefinition != null)
                {
                    switch (_ruleDefinition.RuleType)
                    {
                        case RuleDefinition.eRuleType.Static: {
                            // Only one of the two radio buttons is checked; they share the tab
                            // page as their group.
                            if (_ruleDefinition.rDef_Static.StatisticResult == true)
                            {
                                radioButtonStaticResultTRUE.Checked= true;
                            }
                            else
                            {
                                radioButtonStaticResultFALSE.Checked = true;
                            }
                            tabControlChoice.SelectedTab = tabPageStaticResult;
                            // Called directly as well, so the combo and OK state follow even when
                            // this tab was already the selected one.
                            tabPageToComboBox();
                        } break;

                        case RuleDefinition.eRuleType.Timed: {
                            // Shown as a time of day only. buttonOk_Click stores seconds since
                            // midnight, e.g. "01:02:03" becomes 3723.
                            DateTime dtTrigger = CommonData.Converter.UintUTCToDateTime(_ruleDefinition.rDef_Timed.TriggerTimeValue);
                            maskedTextBox1.Text = dtTrigger.ToString("HH:mm:ss");

                            DateTime dtReset = CommonData.Converter.UintUTCToDateTime(_ruleDefinition.rDef_Timed.ResetTimeValue);
                            maskedTextBox2.Text = dtReset.ToString("HH:mm:ss");
                            
                            tabControlChoice.SelectedTab = tabPageTimeRef;
                            tabPageToComboBox();
                        } break;

                        case RuleDefinition.eRuleType.Signalinput: {
                            textBoxSInput_ServerId.Text = _ruleDefinition.rDef_SignalInput.ServerId;
                            textBoxSInput_ObjName.Text = _ruleDefinition.rDef_SignalInput.ObjName;
                            // Codes 1 to 4 map to combo indices 0 to 3. Any other code leaves the
                            // combo as it was; with no selection inputValidation keeps OK
                            // disabled.
                            if (_ruleDefinition.rDef_SignalInput.Flank_StateOfArt == 0x01)
                            {
                                comboBoxSInput_Flanks.SelectedIndex = 0;
                            }
                            else if (_ruleDefinition.rDef_SignalInput.Flank_StateOfArt == 0x02)
                            {
                                comboBoxSInput_Flanks.SelectedIndex = 1;
                            }
                            else if (_ruleDefinition.rDef_SignalInput.Flank_StateOfArt == 0x03)
                            {
                                comboBoxSInput_Flanks.SelectedIndex = 2;
                            }
                            else if (_ruleDefinition.rDef_SignalInput.Flank_StateOfArt == 0x04)
                            {
                                comboBoxSInput_Flanks.SelectedIndex = 3;
                            }
                            tabControlChoice.SelectedTab = tabPageSignalInput;
                            tabPageToComboBox();
                        } break;

                        case RuleDefinition.eRuleType.Threshold: {
                            textBoxThreshold_ServerId.Text = _ruleDefinition.rDef_Threashold.ServerId;
                            textBoxThreshold_ObjName.Text = _ruleDefinition.rDef_Threashold.ObjName;

                            // Values are shown with ToString, so the current culture decides the
                            // decimal separator.
                            textBoxThreshold_UpperThreshold.Text = _ruleDefinition.rDef_Threashold.UpperThreshold.getDecimalValue().ToString();
                            textBoxThreshold_LowerThreshold.Text = _ruleDefinition.rDef_Threashold.LowerThreshold.getDecimalValue().ToString();

                            // Condition codes 0 to 4 map to the same combo index; any other code
                            // leaves the selection unchanged.
                            if (_ruleDefinition.rDef_Threashold.Condition == 0)
                            {
                                comboBoxThreshold_Condition.SelectedIndex = 0;
                            }
                            else if (_ruleDefinition.rDef_Threashold.Condition == 1)
                            {
                                comboBoxThreshold_Condition.SelectedIndex = 1;
                            }
                            else if (_ruleDefinition.rDef_Threashold.Condition == 2)
                            {
                                comboBoxThreshold_Condition.SelectedIndex = 2;
                            }
                            else if (_ruleDefinition.rDef_Threashold.Condition == 3)
                            {
                                comboBoxThreshold_Condition.SelectedIndex = 3;
                            }
                            else if (_ruleDefinition.rDef_Threashold.Condition == 4)
                            {
                                comboBoxThreshold_Condition.SelectedIndex = 4;
                            }

                            tabControlChoice.SelectedTab = tabPageThreshold;
                            tabPageToComboBox();
                        } break;
                    }
                    // The tabPageChanged call below recomputes this for the timed, signal and
                    // threshold pages through inputValidation.
                    buttonOk.Enabled = true;
                }
                // Runs for null as well, so OK matches the currently selected page.
                tabPageChanged(tabControlChoice.SelectedTab);
            }
        }

        /// <summary>
        /// Writes the selected page's values into the rule, raises OnOK and closes. Any failure
        /// while parsing or filling is shown and the form stays open.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                // A new object is flagged IsNew; an existing one is marked Edited and keeps its
                // identity, so the caller's reference sees the change.
                if (_ruleDefinition == null)
                {
                    _ruleDefinition = new RuleDefinition();
                    _ruleDefinition.Status.IsNew = true;
                }
                else
                {
                    _ruleDefinition.Status.Edited = true; // Per default the rule is edited!
                }
                _ruleDefinition.Status.ToBeRemoved = false;

                // Static and timed fields are zeroed on every save, so a rule switched to another
                // type keeps no old values there; signal and threshold fields change only when
                // their own page is saved.
                _ruleDefinition.rDef_Static.StatisticResult = false;
                _ruleDefinition.rDef_Timed.TriggerTimeValue = 0;
                _ruleDefinition.rDef_Timed.ResetTimeValue = 0;

                TabPage selectedTab = tabControlChoice.SelectedTab;
                if (selectedTab == tabPageStaticResult)
                {
                    _ruleDefinition.RuleType = RuleDefinition.eRuleType.Static;

                    _ruleDefinition.rDef_Static.StatisticResult = radioButtonStaticResultTRUE.Checked;
                }
                else if (selectedTab == tabPageTimeRef)
                {
                    _ruleDefinition.RuleType = RuleDefinition.eRuleType.Timed;

                    // Convert.ToUInt32 throws on an empty or non-numeric part, which ends in the
                    // catch below. Example: "07:30:15" gives 7*3600 + 30*60 + 15 = 27015.
                    string[] timeValue = this.maskedTextBox1.Text.Split(':');
                    uint h = Convert.ToUInt32(timeValue[0]);
                    uint m = Convert.ToUInt32(timeValue[1]);
                    uint s = Convert.ToUInt32(timeValue[2]);
                    uint utcTime = (h * 3600 + m * 60 + s);
                    _ruleDefinition.rDef_Timed.TriggerTimeValue = utcTime;

                    timeValue = this.maskedTextBox2.Text.Split(':');
                    h = Convert.ToUInt32(timeValue[0]);
                    m = Convert.ToUInt32(timeValue[1]);
                    s = Convert.ToUInt32(timeValue[2]);
                    utcTime = (h * 3600 + m * 60 + s);
                    _ruleDefinition.rDef_Timed.ResetTimeValue = utcTime;

                }
                else if (selectedTab == tabPageThreshold)
                {
                    _ruleDefinition.RuleType = RuleDefinition.eRuleType.Threshold;

                    // 0x81 81 C7 A0 38 03 00 Server-ID 0x81 81 C7 A0 38 03
                    _ruleDefinition.rDef_Threashold.ServerId = CommonResources.get0xHexNumber(textBoxThreshold_ServerId.Text);
                    // Converted with the same get0xHexNumber helper that tabPageChanged uses for
                    // the MUC server ID.
                    _ruleDefinition.rDef_Threashold.ObjName = CommonResources.get0xHexNumber(textBoxThreshold_ObjName.Text);

                    // Each threshold is built from the box text with a fixed identifier, length
                    // "4" and type "uint"; if the PeriodEntry constructor throws, the catch shows
                    // its message.
                    _ruleDefinition.rDef_Threashold.UpperThreshold = new PeriodEntry(textBoxThreshold_UpperThreshold.Text, "0x8181C7A03803", "4", "uint");
                    _ruleDefinition.rDef_Threashold.LowerThreshold = new PeriodEntry(textBoxThreshold_LowerThreshold.Text, "0x8181C7A03804", "4", "uint");
                    // Combo index 0 to 4 becomes condition 0 to 4; with no selection the condition
                    // falls back to 0.
                    if (comboBoxThreshold_Condition.SelectedIndex == 0)
                    {
                        _ruleDefinition.rDef_Threashold.Condition = 0x00;
                    }
                    else if (comboBoxThreshold_Condition.SelectedIndex == 1)
                    {
                        _ruleDefinition.rDef_Threashold.Condition = 0x01;
                    }
                    else if (comboBoxThreshold_Condition.SelectedIndex == 2)
                    {
                        _ruleDefinition.rDef_Threashold.Condition = 0x02;
                    }
                    else if (comboBoxThreshold_Condition.SelectedIndex == 3)
                    {
                        _ruleDefinition.rDef_Threashold.Condition = 0x03;
                    }
                    else if (comboBoxThreshold_Condition.SelectedIndex == 4)
                    {
                        _ruleDefinition.rDef_Threashold.Condition = 0x04;
                    }
                    else
                    {
                        _ruleDefinition.rDef_Threashold.Condition = 0x00;
                    }


                }
                else if (selectedTab == tabPageSignalInput)
                {
                    _ruleDefinition.RuleType = RuleDefinition.eRuleType.Signalinput;

                    // 0x81 81 C7 A0 38 03 00 Server-ID 0x81 81 C7 A0 38 03
                    _ruleDefinition.rDef_SignalInput.ServerId = CommonResources.get0xHexNumber(textBoxSInput_ServerId.Text);
                    _ruleDefinition.rDef_SignalInput.ObjName  = CommonResources.get0xHexNumber(textBoxSInput_ObjName.Text);
                    //Zustand der Digitaleingangs (STATE OF INPUT) [81 48 31 72 02 01 Status]
                    if (comboBoxSInput_Flanks.SelectedIndex == 0)
                    {
                        _ruleDefinition.rDef_SignalInput.Flank_StateOfArt = 0x01; // Steigend
                    }
                    else if (comboBoxSInput_Flanks.SelectedIndex == 1)
                    {
                        _ruleDefinition.rDef_SignalInput.Flank_StateOfArt = 0x02; // Fallend
                    }
                    else if (comboBoxSInput_Flanks.SelectedIndex == 2)
                    {
                        _ruleDefinition.rDef_SignalInput.Flank_StateOfArt = 0x03; // Änderung
                    }
                    else if (comboBoxSInput_Flanks.SelectedIndex == 3)
                    {
                        _ruleDefinition.rDef_SignalInput.Flank_StateOfArt = 0x04; // Aktuell
                    }
                    else
                    {
                        // With no selection the code falls back to 3, the same as index 2.
                        _ruleDefinition.rDef_SignalInput.Flank_StateOfArt = (uint)0x03; // Änderung
                    }
                }


                // Raised only after every field of the selected type has been written.
                if (OnOK != null)
                {
                    this.OnOK(this);
                }
            }
            catch (Exception ex)
            {
                // The return skips DialogResult and Close, so the form stays open, while the rule
                // object may already hold some of the new values.
                MessageBox.Show(ex.Message);
                return;
            }

            // Setting DialogResult before Close lets a caller using ShowDialog see OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Leaves the rule object as it was, since only buttonOk_Click writes to it.
        /// </summary>
        private void buttonAbort_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }


        /// <summary>
        /// Checks only the fields of the selected page, colours failing fields and sets
        /// buttonOk.Enabled to the result; the static page always passes.
        /// </summary>
        private void inputValidation()
        {
            // Default is ok!
            Boolean error = false;

            TabPage selectedTab = tabControlChoice.SelectedTab;
            if (selectedTab == tabPageStaticResult)
            {
                // Es muss nichts geprüft werden, ist ja nur noch TRUE oder FALSE!
            }
            else if (selectedTab == tabPageTimeRef)
            {
                // Eingabeparameter der einzelnen Felder auf Gültigkeit prüfen....
                if (regexTime.IsMatch(maskedTextBox1.Text) == false)
                {
                    // A partly typed time is not coloured, but it still counts as an error and
                    // keeps OK disabled.
                    if (maskedTextBox1.MaskCompleted == true)
                    {
                        maskedTextBox1.BackColor = ColorError;
                    }
                    error = true;
                }
                else
                {
                    // Restores the colour stored in Tag by the constructor.
                    maskedTextBox1.BackColor = (Color)maskedTextBox1.Tag;
                }
                if (regexTime.IsMatch(maskedTextBox2.Text) == false)
                {
                    if (maskedTextBox2.MaskCompleted == true)
                    {
                        maskedTextBox2.BackColor = ColorError;
                    }
                    error = true;
                }
                else
                {
                    maskedTextBox2.BackColor = (Color)maskedTextBox2.Tag;
                }

            }
            else if (selectedTab == tabPageThreshold)
            {
                // An empty field disables OK without colouring it. The following else-if is always
                // true once the length is not zero.
                if (textBoxThreshold_ServerId.Text.Length == 0)
                {
                    error = true;
                }
                else if (textBoxThreshold_ServerId.Text.Length > 0)
                {
                    // The second argument is true here, as in the signal input check, where the
                    // comment says the server ID starts with 81xx.
                    if (CommonResources.isAHexNumber(textBoxThreshold_ServerId.Text, true) == false)
                    {
                        textBoxThreshold_ServerId.BackColor = ColorError;
                        error = true;
                    }
                    else
                    {
                        textBoxThreshold_ServerId.BackColor = ColorDefault;
                    }
                }

                if (textBoxThreshold_ObjName.Text.Length == 0)
                {
                    error = true;
                }
                else if (textBoxThreshold_ObjName.Text.Length > 0)
                {
                    // The object name must pass isAObisNumber, and both thresholds must pass
                    // isADecimalNumber.
                    if (CommonResources.isAObisNumber(textBoxThreshold_ObjName.Text) == false)
                    {
                        textBoxThreshold_ObjName.BackColor = ColorError;
                        error = true;
                    }
                    else
                    {
                        textBoxThreshold_ObjName.BackColor = ColorDefault;
                    }
                }

                if (textBoxThreshold_UpperThreshold.Text.Length == 0)
                {
                    error = true;
                }
                else if (textBoxThreshold_UpperThreshold.Text.Length > 0)
                {
                    if (CommonResources.isADecimalNumber(textBoxThreshold_UpperThreshold.Text) == false)
                    {
                        textBoxThreshold_UpperThreshold.BackColor = ColorError;
                        error = true;
                    }
                    else
                    {
                        textBoxThreshold_UpperThreshold.BackColor = ColorDefault;
                    }
                }

                if (textBoxThreshold_LowerThreshold.Text.Length == 0)
                {
                    error = true;
                }
                else if (textBoxThreshold_LowerThreshold.Text.Length > 0)
                {
                    if (CommonResources.isADecimalNumber(textBoxThreshold_LowerThreshold.Text) == false)
                    {
                        textBoxThreshold_LowerThreshold.BackColor = ColorError;
                        error = true;
                    }
                    else
                    {
                        textBoxThreshold_LowerThreshold.BackColor = ColorDefault;
                    }
                }

                // -1 means no condition has been chosen yet.
                if (comboBoxThreshold_Condition.SelectedIndex < 0)
                {
                    error = true;
                }

            }
            else if (selectedTab == tabPageSignalInput)
            {
                // Eingabeparameter der einzelnen Felder auf Gültigkeit prüfen....
                if (textBoxSInput_ServerId.Text.Length == 0)
                {
                    error = true;
                }
                else if (textBoxSInput_ServerId.Text.Length > 0)
                {
                    if (CommonResources.isAHexNumber(textBoxSInput_ServerId.Text, true) == false)  // true -> Mit 81хх in der serverID!!!
                    {
                        textBoxSInput_ServerId.BackColor = ColorError;
                        error = true;
                    }
                    else
                    {
                        textBoxSInput_ServerId.BackColor = ColorDefault;
                    }
                }

                if (textBoxSInput_ObjName.Text.Length == 0)
                {
                    error = true;
                }
                else if (textBoxSInput_ObjName.Text.Length > 0)
                {
                    if (CommonResources.isAObisNumber(textBoxSInput_ObjName.Text) == false)
                    {
                        textBoxSInput_ObjName.BackColor = ColorError;
                        error = true;
                    }
                    else
                    {
                        textBoxSInput_ObjName.BackColor = ColorDefault;
                    }
                }

                // -1 means no edge type has been chosen yet.
                if (comboBoxSInput_Flanks.SelectedIndex < 0)
                {
                    error = true;
                }
            }

            // OK is enabled only if every check on the selected page passed.
            if (error == false)
            {
                buttonOk.Enabled = true;
            }
            else
            {
                buttonOk.Enabled = false;
            }

        }

        /// <summary>
        /// Each edit event on any page reruns the full check for the selected page.
        /// </summary>
        private void maskedTextBox1_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        private void maskedTextBox2_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        /// <summary>
        /// Sets a starting OK state for the given page, then lets inputValidation decide for pages
        /// with input; null changes nothing.
        /// </summary>
        private void tabPageChanged(TabPage tabPage)
        {
            if (tabPage != null)
            {
                if (tabPage == tabPageStaticResult)
                {
                    // Es muss nichts geprüft werden, ist ja nur noch TRUE oder FALSE!
                    this.buttonOk.Enabled = true;
                }
                else if (tabPage == tabPageTimeRef)
                {
                    this.buttonOk.Enabled = false;
                    inputValidation();
                }
                else if (tabPage == tabPageSignalInput)
                {
                    if ((this.textBoxSInput_ServerId.Text.Length == 0) && (this.MUC_ref != null))  // Server ID per default from MUC ....
                    {
                        // Setting Text raises TextChanged, which already runs inputValidation
                        // before the explicit call below.
                        this.textBoxSInput_ServerId.Text = CommonResources.get0xHexNumber(this.MUC_ref.ServerID);
                    }
                    this.buttonOk.Enabled = false;
                    inputValidation();
                }
                else if (tabPage == tabPageThreshold)
                {
                    if ((this.textBoxThreshold_ServerId.Text.Length == 0) && (this.MUC_ref != null))  // Server ID per default from MUC ....
                    {
                        this.textBoxThreshold_ServerId.Text = CommonResources.get0xHexNumber(this.MUC_ref.ServerID);
                    }
                    this.buttonOk.Enabled = false;
                    inputValidation();
                }
                else
                {
                    // Any other page keeps OK disabled.
                    this.buttonOk.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Selects the combo item whose text equals the selected tab's text, then updates the OK
        /// state. Setting SelectedIndex runs comboBoxRuleChoice_SelectedIndexChanged, which finds
        /// that tab already selected and does nothing, so the two handlers do not loop.
        /// </summary>
        private void tabPageToComboBox()
        {
            int index = 0;
            string tabPageChoiceText = tabControlChoice.SelectedTab.Text;
            foreach (object comboBoxText in comboBoxRuleChoice.Items)
            {
                if (comboBoxText.ToString() == tabPageChoiceText)
                {
                    comboBoxRuleChoice.SelectedIndex = index;
                    break;
                }
                index++;
            }

            tabPageChanged(tabControlChoice.SelectedTab);
        }

        /// <summary>
        /// Runs for clicks and for changes of SelectedTab made in code.
        /// </summary>
        private void tabControlChoice_Selected(object sender, TabControlEventArgs e)
        {
            tabPageToComboBox();
        }

        /// <summary>
        /// Selects the tab whose text equals the chosen item. The inequality check skips
        /// reselecting the current tab; a real change raises Selected, which syncs the combo back
        /// to the same index.
        /// </summary>
        private void comboBoxRuleChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            string comboBoxRuleChoiceText = comboBoxRuleChoice.SelectedItem.ToString();
            foreach (TabPage curTab in tabControlChoice.TabPages)
            {
                if (curTab.Text == comboBoxRuleChoiceText)
                {
                    if (curTab != tabControlChoice.SelectedTab)
                    {
                        tabControlChoice.SelectedTab = curTab;
                    }
                }
            }
        }

        /// <summary>
        /// The text and selection handlers on the signal and threshold pages only rerun
        /// inputValidation, so OK and the error colours follow every keystroke.
        /// </summary>
        private void textBoxSInput_ServerId_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        private void textBoxSInput_ObjName_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        private void comboBoxSInput_Flanks_SelectedIndexChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        private void textBoxThreshold_ServerId_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        private void textBoxThreshold_ObjName_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        private void textBoxThreshold_UpperThreshold_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        private void textBoxThreshold_LowerThreshold_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        private void comboBoxThreshold_Condition_SelectedIndexChanged(object sender, EventArgs e)
        {
            inputValidation();
        }
    }
}
