/*
 * Lets the user pick either a rule definition on the first tab or an action definition on the
 * second tab, and stores the chosen item's Obis_Id, formatted by get0xHexNumber, into a
 * RegelUndAktionslisten or a RegelAktion. Callers set RuleDefineList and ActionDefinitionList
 * first, because the RuleNActionList and RuleAction setters look up their current ids among the
 * combo items those setters fill, then switch to the matching tab. inputValidation recomputes the
 * OK button's state from the selected tab's combo, and OK raises OnOK so subscribers can read the
 * updated object before the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol
{
    public partial class EditRuleNActionList : Form
    {
        /// <summary>
        /// Dictionaries supplying the combo entries; their Values are read for the Tag text and the
        /// Obis_Id.
        /// </summary>
        private RuleDefineList _ruleDefinitionList;
        private ActionList _actionDefinition;
        /// <summary>
        /// Objects being edited; each is null until passed in, or until OK creates one for its tab.
        /// </summary>
        private RegelUndAktionslisten _ruleNActionList;
        private RegelAktion _ruleAction;
        /// <summary>
        /// State is set to Add in the constructor and to Edit when a non-null object is passed to
        /// either setter.
        /// </summary>
        public enum eStates
        {
            Idle,
            Edit,
            Add
        }
        public eStates State;

        public delegate void OnOKDelegate(EditRuleNActionList caller);
        /// <summary>
        /// Backing field for OnOK, so buttonOk_Click can test for subscribers and invoke them
        /// directly.
        /// </summary>
        private OnOKDelegate onOK = null;
        public event OnOKDelegate OnOK {
            add {
                onOK = (OnOKDelegate)Delegate.Combine(onOK, value);
            }
            remove {
                onOK = (OnOKDelegate)Delegate.Remove(onOK, value);
            }
        }

        /// <summary>
        /// Replaced by each global language switch before the component texts are refreshed.
        /// </summary>
        private string CurrentLanguageID = CommonResources.CurrentLanguageID;
        private Color ColorDefault = Color.White;
        private Color ColorError = Color.Orange;

        public EditRuleNActionList()
        {
            InitializeComponent();

            // globale Funktion zur letzt verwendeten Sprachumschaltung hinzufügen
            Languages.onSwitchGlobalLanguageDelegate += new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            // Unhooks on close so the global delegate stops calling this form; removing a new
            // delegate instance works because delegate equality compares target and method.
            this.FormClosed += delegate { Languages.onSwitchGlobalLanguageDelegate -= new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage); };
            this.VisibleChanged += delegate
            {
                if (this.Visible)
                {
                    // Remove-then-add keeps exactly one registration each time the form is shown
                    // again, whether or not it was removed on an earlier close.
                    Languages.onSwitchGlobalLanguageDelegate -= new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
                    Languages.onSwitchGlobalLanguageDelegate += new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
                }
            };

            // Cover_Panel takes the tab control's width and position while keeping its designer
            // height, and is brought to the front so it lies over the top strip of the tab
            // control.
            Cover_Panel.Size = new Size(tabControlChoice.Size.Width, Cover_Panel.Size.Height);
            Cover_Panel.Location = tabControlChoice.Location;
            Cover_Panel.BringToFront();

            State = eStates.Add;

            // Both combos are empty here, so SelectedIndex is -1 and OK starts disabled.
            tabPageChanged(tabControlChoice.SelectedTab);
        }

        ~EditRuleNActionList()
        {
            // Repeats the unhook from the global delegate when the object is finalized.
            Languages.onSwitchGlobalLanguageDelegate -= new Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        public void switchToLanguage(String lanId)
        {
            this.CurrentLanguageID = lanId;

            // refresh all UI components with respect to the new current language
            CommonResources.refreshComponentLanguages(this, null);
        }

        // Properties
        public RuleDefineList RuleDefineList
        {
            get { return _ruleDefinitionList; }
            set
            {
                _ruleDefinitionList = value;
                // Clearing also drops any selection, so a later RuleNActionList assignment must
                // come after this setter to find its entry; a null list leaves the combo empty.
                comboBoxRuleDefines.Items.Clear();
                if (_ruleDefinitionList != null)
                {
                    foreach (RuleDefinition r in _ruleDefinitionList.Values)
                    {
                        // Item positions follow the order of Values, and buttonOk_Click maps an
                        // index back to a definition by comparing this same Tag text.
                        comboBoxRuleDefines.Items.Add(r.Tag.ToString());
                    }
                }
            }
        }

        public RegelUndAktionslisten RuleNActionList
        {
            get { return _ruleNActionList; }
            set
            {
                _ruleNActionList = value;
                if (_ruleNActionList != null)
                {
                    State = eStates.Edit;
                    if (_ruleNActionList.Regel != null && _ruleDefinitionList != null)
                    {
                        foreach (RuleDefinition rd in _ruleDefinitionList.Values)
                        {
                            // Match chain: Regel equals a definition's Obis_Id, then that
                            // definition's Tag text is searched in the combo. Example: Regel equal
                            // to the Obis_Id of a definition tagged "R1" found at item 2 sets
                            // SelectedIndex to 2. The outer loop does not stop, so if several
                            // definitions match, the last match wins.
                            if (_ruleNActionList.Regel == rd.Obis_Id)
                            {
                                int i = 0;
                                foreach (string s in comboBoxRuleDefines.Items)
                                {
                                    if (s.ToString() == rd.Tag.ToString())
                                    {
                                        // Setting SelectedIndex raises SelectedIndexChanged, which
                                        // runs inputValidation.
                                        comboBoxRuleDefines.SelectedIndex = i;
                                        break;
                                    }
                                    i++;
                                }
                            }
                        }
                    }
                    buttonOk.Enabled = true;
                }
                // Runs even for null, so the dialog always shows the rule tab, and the OK state is
                // recomputed from that tab's combo.
                tabControlChoice.SelectedTab = tabPageRS1;
                tabPageChanged(tabPageRS1);
            }
        }

        public ActionList ActionDefinitionList
        {
            get { return _actionDefinition; }
            set
            {
                _actionDefinition = value;
                comboBoxActionDefines.Items.Clear();
                if (_actionDefinition != null)
                {
                    foreach (ActionProperty a in _actionDefinition.Values)
                    {
                        comboBoxActionDefines.Items.Add(a.Tag.ToString());
                    }
                }
            }
        }

        public RegelAktion RuleAction
        {
            get { return _ruleAction; }
            set
            {
                _ruleAction = value;
                if (_ruleAction != null)
                {
                    State = eStates.Edit;
                    // Same lookup as the rule setter, but on AktionId against the action
                    // definitions and the action combo.
                    if (_ruleAction.AktionId != null && _actionDefinition != null)
                    {
                        foreach (ActionProperty a in _actionDefinition.Values)
                        {
                            if (_ruleAction.AktionId == a.Obis_Id)
                            {
                                int i = 0;
                                foreach (string s in comboBoxActionDefines.Items)
                                {
                                    if (s.ToString() == a.Tag.ToString())
                                    {
                                        comboBoxActionDefines.SelectedIndex = i;
                                        break;
                                    }
                                    i++;
                                }
                            }
                        }
                    }
                    buttonOk.Enabled = true;
                }
                // Runs even for null, so the dialog always shows the action tab.
                tabControlChoice.SelectedTab = tabPageRS2;
                tabPageChanged(tabPageRS2);
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                TabPage tp = tabControlChoice.SelectedTab;
                // Only the object belonging to the visible tab is written; the other one is left
                // as it was.
                if (tp == tabPageRS1)
                {
                    int i = comboBoxRuleDefines.SelectedIndex;
                    if (i >= 0)
                    {
                        // A freshly created object is flagged IsNew; an existing one is flagged
                        // Edited. Either way ToBeRemoved is cleared, so an item previously marked
                        // for removal is kept.
                        if (_ruleNActionList == null)
                        {
                            _ruleNActionList = new RegelUndAktionslisten();
                            _ruleNActionList.Status.IsNew = true;
                        }
                        else
                        {
                            _ruleNActionList.Status.Edited = true;
                        }
                        _ruleNActionList.Status.ToBeRemoved = false;
                        foreach (RuleDefinition r in _ruleDefinitionList.Values)
                        {
                            // Takes the first definition whose Tag text equals the selected item;
                            // with duplicate tags the earlier one in Values order is used.
                            if (r.Tag.ToString() == comboBoxRuleDefines.Items[i].ToString())
                            {
                                _ruleNActionList.Regel = CommonResources.get0xHexNumber(r.Obis_Id);
                                break;
                            }
                        }
                    }
                }
                else if (tp == tabPageRS2)
                {
                    int i = comboBoxActionDefines.SelectedIndex;
                    if (i >= 0)
                    {
                        if (_ruleAction == null)
                        {
                            _ruleAction = new RegelAktion();
                            _ruleAction.Status.IsNew = true;
                        }
                        else
                        {
                            _ruleAction.Status.Edited = true;
                        }
                        _ruleAction.Status.ToBeRemoved = false;
                        foreach (ActionProperty a in _actionDefinition.Values)
                        {
                            if (a.Tag.ToString() == comboBoxActionDefines.Items[i].ToString())
                            {
                                _ruleAction.AktionId = CommonResources.get0xHexNumber(a.Obis_Id);
                                break;
                            }
                        }
                    }
                }

                // Subscribers run before Close while the objects are updated, so they can read
                // RuleNActionList or RuleAction. With no selection nothing is written, yet OnOK is
                // still raised.
                if (onOK != null) onOK(this);
            }
            catch
            {
            }
            // Exceptions from the lookup or from OnOK handlers are caught and ignored, and the
            // dialog still closes with OK.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            // Closes without touching either object or raising OnOK.
            DialogResult = DialogResult.Abort;
            this.Close();
        }

        /// <summary>
        /// The local flag is true when the selected tab's combo has no selection, and OK is enabled
        /// only when it is false. Example: rule tab with SelectedIndex 2 enables OK, and -1
        /// disables it. If neither tab is selected, the flag stays false and OK is enabled.
        /// </summary>
        private void inputValidation()
        {
            // prüfen ob alle Eingabefelder ausgefüllt sind
            bool ok = false;

            if (tabControlChoice.SelectedTab == tabPageRS1)
            {
                if (comboBoxRuleDefines.SelectedIndex < 0) ok = true;
            }
            else if (tabControlChoice.SelectedTab == tabPageRS2)
            {
                if (comboBoxActionDefines.SelectedIndex < 0) ok = true;
            }

            if (!ok)
            {
                buttonOk.Enabled = true;
            }
            else
            {
                buttonOk.Enabled = false;
            }
        }

        private void tabPageChanged(TabPage tabPage)
        {
            // A null tab leaves the OK state unchanged; both known tabs run the same check against
            // whichever tab is now selected.
            if (tabPage != null)
            {
                // Felderüberprüfung zum Enablen der OK-Schaltfläche
                if (tabPage == tabPageRS1)
                {
                    inputValidation();
                }
                else if (tabPage == tabPageRS2)
                {
                    inputValidation();
                }
            }
        }

        private void tabControlChoice_Selected(object sender, TabControlEventArgs e)
        {
            // Selected fires after the switch, so the check reads the newly shown tab's combo.
            tabPageChanged(tabControlChoice.SelectedTab);
        }

        private void textBoxServerId_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        private void comboBoxRuleDefines_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each selection change re-evaluates the OK button for the current tab.
            inputValidation();
        }

        private void comboBoxActionDefines_SelectedIndexChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

    }
}
