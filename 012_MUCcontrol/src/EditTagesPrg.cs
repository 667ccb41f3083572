/*
 * Edits a CommonData.Tagesprogramm in a fixed dialog, in one of three forms, each on its own tab
 * page: a weekday bitmask, a fixed date, or a reference with an offset, a meaning index and a
 * month bitmask. Assigning the Tagesprogramm property fills the controls from an existing object
 * and selects the tab that matches its DefinitionType. buttonOk_Click writes the active tab's
 * controls back into that object, or into a new one. It then raises OnOK with the form and closes
 * with DialogResult.OK. The tab control and comboBoxTPrgChoice are kept in step by matching tab
 * text, and every checkbox, tab or combo change ends in inputValidation, which turns the OK button
 * on or off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace MUCcontrol
{
    /// <summary>
    /// To edit an existing object, assign Tagesprogramm before showing the form. If it is left
    /// null, OK creates a new object, and after OK the getter returns it.
    /// </summary>
    public class EditTagesPrg : Form
    {
        #region globaleVariablen
        /// <summary>
        /// Holds the object passed in through the property, or the one buttonOk_Click creates.
        /// Edits are written into it in place, so a caller holding the same reference sees the
        /// changes.
        /// </summary>
        private CommonData.Tagesprogramm _tagesPrg = null;
        public delegate void OnOKDelegate(EditTagesPrg caller);
        /// <summary>
        /// Backing store for the OnOK event. buttonOk_Click invokes it directly, passing this form,
        /// so a handler can read the Tagesprogramm property.
        /// </summary>
        private OnOKDelegate onOK = null;
        /// <summary>
        /// Starts from the shared current language and is overwritten in switchToLanguage; the code
        /// shown only writes it.
        /// </summary>
        private string CurrentLanguageID = CommonData.CommonResources.CurrentLanguageID;
        #endregion


        #region events

        /// <summary>
        /// Custom accessors that add and remove handlers without a lock. Each accessor keeps
        /// retrying the combine until no other thread has replaced onOK between the read and the
        /// swap.
        /// </summary>
        public event OnOKDelegate OnOK
        {
            add
            {
                OnOKDelegate oldEventHandler;
                OnOKDelegate newEventHandler = (OnOKDelegate)value;

                do
                {
                    oldEventHandler = onOK;
                    OnOKDelegate combinedEventHandler =
                        (OnOKDelegate)System.Delegate.Combine(oldEventHandler, newEventHandler);
                    // CompareExchange returns the value it found. If that is still the one read
                    // above, the combined delegate was stored. Otherwise another thread changed onOK
                    // in between, and the loop recombines from the newer value.
                    if (oldEventHandler == System.Threading.Interlocked.CompareExchange(ref onOK,
                        combinedEventHandler,
                        oldEventHandler))
                        break;
                }
                while (true);
            }
            // Mirrors add, using Delegate.Remove. If the handler is not in the list, Remove
            // returns the list unchanged, and the swap still succeeds with that same value.
            remove
            {
                OnOKDelegate oldEventHandler;
                OnOKDelegate newEventHandler = (OnOKDelegate)value;

                do
                {
                    oldEventHandler = onOK;
                    OnOKDelegate combinedEventHandler =
                        (OnOKDelegate)System.Delegate.Remove(oldEventHandler, newEventHandler);
                    if (oldEventHandler == System.Threading.Interlocked.CompareExchange(ref onOK,
                        combinedEventHandler,
                        oldEventHandler))
                        break;
                }
                while (true);
            }
        }

        #endregion

        #region methods          
        public EditTagesPrg()
        {
            InitializeComponent();

            // The static delegate keeps a reference to this form for as long as the handler is
            // registered. The FormClosed handler below removes it again.
            CommonData.Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            // Delegate equality compares target and method, so a freshly built delegate for
            // switchToLanguage removes the one added above.
            this.FormClosed += delegate { CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage); };
            this.VisibleChanged += delegate
            {
                if (this.Visible)
                {
                    // Removing before adding leaves exactly one registration each time the form
                    // becomes visible, even if it was closed and registered again in between.
                    CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
                    CommonData.Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
                }
            };

            // Cover_Panel is stretched to the tab control's width, moved to its top-left corner
            // and brought in front of it. Whatever part of the tab control its resource-set height
            // covers is hidden behind it.
            Cover_Panel.Size = new Size(tabControlChoice.Size.Width, Cover_Panel.Size.Height);
            Cover_Panel.Location = tabControlChoice.Location;
            Cover_Panel.BringToFront();

            // The combo lists the tab texts in tab order. The link between combo and tabs is made
            // by comparing texts, not by index.
            foreach (TabPage tabPage in tabControlChoice.TabPages)
            {
                comboBoxTPrgChoice.Items.Add(tabPage.Text);
            }
            // Needs at least one tab page. Setting the index raises
            // comboBoxRuleChoice_SelectedIndexChanged, which finds the first tab already selected
            // and leaves it.
            comboBoxTPrgChoice.SelectedIndex = 0;
            // Both combos get eight resource items in InitializeComponent, so index 0 is always
            // valid here.
            comboBoxPrior.SelectedIndex = 0;

            comboBoxReferenceTime_Defs.SelectedIndex = 0;
            // Sets the starting state of OK. The weekday tab is added first, and no day is checked
            // at start, so OK begins disabled until a day or the all box is checked.
            tabPageChanged(tabControlChoice.SelectedTab);
        }

        /// <summary>
        /// A second place that unregisters from the global language delegate, run when the
        /// finalizer executes.
        /// </summary>
        ~EditTagesPrg()
        {
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        /// <summary>
        /// Re-applies localized texts to the form's controls, then rebuilds the combo from the tab
        /// texts. The rebuild matters because tabs and combo are matched by text. Clearing the
        /// items leaves the combo with no selected item.
        /// </summary>
        public void switchToLanguage(String lanId)
        {
            CurrentLanguageID = lanId;

            CommonData.CommonResources.refreshComponentLanguages(this, null);

            comboBoxTPrgChoice.Items.Clear();
            foreach (TabPage tabPage in tabControlChoice.TabPages)
            {
                comboBoxTPrgChoice.Items.Add(tabPage.Text);
            }
        }

        public CommonData.Tagesprogramm Tagesprogramm
        {
            get { return _tagesPrg; }
            // Only sets controls to checked and selects values; it does not uncheck boxes that are
            // already checked. A null value skips filling and only reruns validation.
            set
            {
                _tagesPrg = value;
                if (_tagesPrg != null)
                {
                    try
                    {
                        // The priority is used directly as a combo index, so priorities 0 to 7
                        // select one of the eight entries. For a value outside that range the
                        // setter throws, the exception is swallowed here, and the previous
                        // selection stays, index 0 after construction.
                        comboBoxPrior.SelectedIndex = (int)_tagesPrg.TagesPrio;
                    }
                    catch
                    { }

                    // The DefinitionType string decides which tab is filled and selected. An
                    // unmatched string leaves the tab and the controls as they were, though OK is
                    // still enabled below.
                    switch(_tagesPrg.DefinitionType)
                    {
                        case "0x8181C7A00DFF":
                            {
                                CommonData.Tag_Wochentag myTag = _tagesPrg.WochenTag;
                                // Bits 0x01 to 0x40 map Monday to Sunday. All seven set (0x7f)
                                // checks only the all box. Otherwise each set bit checks its day;
                                // for example, 0x05 checks Monday and Wednesday, and each check
                                // clears the all box through its handler.
                                if ((myTag.Bitcoding & 0x7f) == 0x7f)
                                {
                                    checkBoxWeekDay_AllWeekDay.Checked = true;
                                }
                                else
                                {
                                    if ((myTag.Bitcoding & 0x01) == 0x01)
                                        checkBoxWeekDay_Mo.Checked = true;
                                    if ((myTag.Bitcoding & 0x02) == 0x02)
                                        checkBoxWeekDay_Tu.Checked = true;
                                    if ((myTag.Bitcoding & 0x04) == 0x04)
                                        checkBoxWeekDay_We.Checked = true;
                                    if ((myTag.Bitcoding & 0x08) == 0x08)
                                        checkBoxWeekDay_Th.Checked = true;
                                    if ((myTag.Bitcoding & 0x10) == 0x10)
                                        checkBoxWeekDay_Fr.Checked = true;
                                    if ((myTag.Bitcoding & 0x20) == 0x20)
                                        checkBoxWeekDay_Sa.Checked = true;
                                    if ((myTag.Bitcoding & 0x40) == 0x40)
                                        checkBoxWeekDay_Su.Checked = true;
                                }
                                // tabPageToComboBox moves the combo to the entry with this tab's
                                // text and reruns validation.
                                tabControlChoice.SelectedTab = tabPageWeekDay;
                                tabPageToComboBox();
                                break;
                            }                            
                        case "0x8181C7A00EFF":
                            {
                                // Converter.UintUTCToDateTime turns the stored value into a
                                // DateTime; buttonOk_Click uses Converter.DateTimeUintUTC for the
                                // way back.
                                dateTimePickerFixDate.Value = CommonData.Converter.UintUTCToDateTime(_tagesPrg.Datum.value);
                                tabControlChoice.SelectedTab = tabPageFixedDate;
                                tabPageToComboBox();
                                break;                                
                            }
                        case "0x8181C7A00FFF":  
                            {
                                CommonData.Tag_Referenz myTag = _tagesPrg.Referenz;

                                try
                                {
                                    // The NumericUpDown accepts -1,000,000 to 1,000,000, as set in
                                    // InitializeComponent. Assigning an offset outside that range
                                    // throws, the exception is swallowed, and the previous value
                                    // stays.
                                    numericUpDownReferenceTime_Offset.Value = myTag.Offset;
                                }
                                catch { }
                                                              

                                // Bedeutung 1 to 8 selects combo index 0 to 7, that is Bedeutung
                                // minus one; for example, 0x04 selects index 3. Any other value
                                // leaves the current selection unchanged.
                                if (myTag.Referenz.Bedeutung == (UInt32)0x01)
                                    comboBoxReferenceTime_Defs.SelectedIndex = 0;
                                else if (myTag.Referenz.Bedeutung == (UInt32)0x02)
                                    comboBoxReferenceTime_Defs.SelectedIndex = 1;
                                else if (myTag.Referenz.Bedeutung == (UInt32)0x03)
                                    comboBoxReferenceTime_Defs.SelectedIndex = 2;
                                else if (myTag.Referenz.Bedeutung == (UInt32)0x04)
                                    comboBoxReferenceTime_Defs.SelectedIndex = 3;
                                else if (myTag.Referenz.Bedeutung == (UInt32)0x05)
                                    comboBoxReferenceTime_Defs.SelectedIndex = 4;
                                else if (myTag.Referenz.Bedeutung == (UInt32)0x06)
                                    comboBoxReferenceTime_Defs.SelectedIndex = 5;
                                else if (myTag.Referenz.Bedeutung == (UInt32)0x07)
                                    comboBoxReferenceTime_Defs.SelectedIndex = 6;
                                else if (myTag.Referenz.Bedeutung == (UInt32)0x08)
                                    comboBoxReferenceTime_Defs.SelectedIndex = 7;

                                // The twelve low bits map January (0x0001) to December (0x0800).
                                // All twelve set (0x0fff) checks only the all-months box. For
                                // example, 0x0081 checks January and August.
                                if ((myTag.Referenz.Zeitpunkt & 0x0fff) == 0x0fff)
                                {
                                    checkBoxReferenceTime_AllMonths.Checked = true;
                                }
                                else
                                {
                                    if ((myTag.Referenz.Zeitpunkt & 0x0001) == 0x0001)
                                        checkBoxReferenceTime_January.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x0002) == 0x0002)
                                        checkBoxReferenceTime_Feburary.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x0004) == 0x0004)
                                        checkBoxReferenceTime_March.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x0008) == 0x0008)
                                        checkBoxReferenceTime_April.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x0010) == 0x0010)
                                        checkBoxReferenceTime_May.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x0020) == 0x0020)
                                        checkBoxReferenceTime_June.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x0040) == 0x40)
                                        checkBoxReferenceTime_July.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x0080) == 0x80)
                                        checkBoxReferenceTime_August.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x100) == 0x100)
                                        checkBoxReferenceTime_September.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x200) == 0x200)
                                        checkBoxReferenceTime_October.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x0400) == 0x0400)
                                        checkBoxReferenceTime_November.Checked = true;
                                    if ((myTag.Referenz.Zeitpunkt & 0x0800) == 0x0800)
                                        checkBoxReferenceTime_December.Checked = true;
                                }

                                tabControlChoice.SelectedTab = tabPageReferenceTime;
                                tabPageToComboBox();
                                break;
                            }                                                                                      
                    }
                    // Enabled optimistically, but the tabPageChanged call below reruns
                    // inputValidation and may switch it off again, for example when the stored
                    // weekday bitmask was 0.
                    buttonOk.Enabled = true;
                }
                tabPageChanged(tabControlChoice.SelectedTab);
            }
        }

        void buttonOk_Click(object sender, EventArgs e)
        {
            try {
                // A null object means the dialog is creating rather than editing. The Status flags
                // let later code tell the two cases apart.
                if (_tagesPrg == null)
                {                    
                    _tagesPrg = new CommonData.Tagesprogramm();
                    _tagesPrg.Status.IsNew = true;
                }
                else
                {
                    _tagesPrg.Status.Edited = true;
                }

                // Stores the combo index (0 to 7) as the priority. This is the reverse of the cast
                // in the property setter.
                _tagesPrg.TagesPrio = Convert.ToUInt32(comboBoxPrior.SelectedIndex);

                TabPage tmpTabPage = tabControlChoice.SelectedTab;
                // Only the fields of the selected tab's kind are written. The fields for the other
                // two kinds on an edited object keep their earlier values.
                if (tmpTabPage != null)
                {                    
                    if (tmpTabPage == tabPageWeekDay)
                    {                        
                        _tagesPrg.DefinitionType = "0x8181C7A00DFF";
                        // A fresh Tag_Wochentag is built, so unchecked days come out as cleared
                        // bits rather than inherited ones.
                        CommonData.Tag_Wochentag myTag = new CommonData.Tag_Wochentag();
                        if (checkBoxWeekDay_AllWeekDay.Checked)
                        {
                            // The all box writes all seven day bits at once. Otherwise bits are
                            // ORed per checked day; for example, Monday and Friday give 0x01 |
                            // 0x10 = 0x11.
                            myTag.Bitcoding = 0x7f;
                        }
                        else
                        {
                            if (checkBoxWeekDay_Mo.Checked)
                                myTag.Bitcoding |= 0x01;
                            if (checkBoxWeekDay_Tu.Checked)
                                myTag.Bitcoding |= 0x02;
                            if (checkBoxWeekDay_We.Checked)
                                myTag.Bitcoding |= 0x04;
                            if (checkBoxWeekDay_Th.Checked)
                                myTag.Bitcoding |= 0x08;
                            if (checkBoxWeekDay_Fr.Checked)
                                myTag.Bitcoding |= 0x10;
                            if (checkBoxWeekDay_Sa.Checked)
                                myTag.Bitcoding |= 0x20;
                            if (checkBoxWeekDay_Su.Checked)
                                myTag.Bitcoding |= 0x40;
                        }
                        _tagesPrg.WochenTag = myTag;
                    }
                    else if (tmpTabPage == tabPageFixedDate)
                    {
                        _tagesPrg.DefinitionType = "0x8181C7A00EFF"; 
                        // Datum is written in place on the existing object, with subtype "2" and
                        // the picker's value converted by DateTimeUintUTC.
                        _tagesPrg.Datum.subtype = "2";
                        _tagesPrg.Datum.value = CommonData.Converter.DateTimeUintUTC(dateTimePickerFixDate.Value);
                    }
                    else if (tmpTabPage == tabPageReferenceTime)
                    {
                        _tagesPrg.DefinitionType = "0x8181C7A00FFF";                        
                        CommonData.Tag_Referenz myTag = new CommonData.Tag_Referenz();
                        try
                        {
                            // The picker's decimal value lies within ±1,000,000, so the conversion
                            // to Int32 fits. A failure would leave Offset at its default from the
                            // new Tag_Referenz.
                            myTag.Offset = Convert.ToInt32(numericUpDownReferenceTime_Offset.Value);
                        }
                        catch
                        {
                        }

                        // Index 0 to 7 is stored as Bedeutung 1 to 8, the reverse of the setter's
                        // mapping. Index -1 leaves the default of the new Tag_Referenz.
                        if (comboBoxReferenceTime_Defs.SelectedIndex == 0)
                            myTag.Referenz.Bedeutung = (UInt32)0x01;
                        else if (comboBoxReferenceTime_Defs.SelectedIndex == 1)
                            myTag.Referenz.Bedeutung = (UInt32)0x02;
                        else if (comboBoxReferenceTime_Defs.SelectedIndex == 2)
                            myTag.Referenz.Bedeutung = (UInt32)0x03;
                        else if (comboBoxReferenceTime_Defs.SelectedIndex == 3)
                            myTag.Referenz.Bedeutung = (UInt32)0x04;
                        else if (comboBoxReferenceTime_Defs.SelectedIndex == 4)
                            myTag.Referenz.Bedeutung = (UInt32)0x05;
                        else if (comboBoxReferenceTime_Defs.SelectedIndex == 5)
                            myTag.Referenz.Bedeutung = (UInt32)0x06;
                        else if (comboBoxReferenceTime_Defs.SelectedIndex == 6)
                            myTag.Referenz.Bedeutung = (UInt32)0x07;
                        else if (comboBoxReferenceTime_Defs.SelectedIndex == 7)
                            myTag.Referenz.Bedeutung = (UInt32)0x08;

                        // Same scheme as the weekday bits. For example, March and December give
                        // 0x0004 | 0x0800 = 0x0804, and the all box gives 0x0fff.
                        if (checkBoxReferenceTime_AllMonths.Checked)
                        {
                            myTag.Referenz.Zeitpunkt = 0x0fff;
                        }
                        else
                        {
                            if (checkBoxReferenceTime_January.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0001;
                            if (checkBoxReferenceTime_Feburary.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0002;
                            if (checkBoxReferenceTime_March.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0004;
                            if (checkBoxReferenceTime_April.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0008;
                            if (checkBoxReferenceTime_May.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0010;
                            if (checkBoxReferenceTime_June.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0020;
                            if (checkBoxReferenceTime_July.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0040;
                            if (checkBoxReferenceTime_August.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0080;
                            if (checkBoxReferenceTime_September.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0100;
                            if (checkBoxReferenceTime_October.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0200;
                            if (checkBoxReferenceTime_November.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0400;
                            if (checkBoxReferenceTime_December.Checked)
                                myTag.Referenz.Zeitpunkt |= 0x0800;
                        }
                        _tagesPrg.Referenz = myTag;
                    }
                }

                // Handlers run after the object is fully updated, so they see the new values
                // through the Tagesprogramm property.
                if (onOK != null)
                {
                    onOK(this);
                }
            }
            catch
            {
            }
            // Reached whether or not the block above threw, because the catch is empty. The dialog
            // therefore closes with OK even if a conversion or an OnOK handler failed partway.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes without touching _tagesPrg and without raising OnOK.
        /// </summary>
        void buttonAbort_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            Close();
        }

        /// <summary>
        /// OK is enabled only when a priority is selected and the active tab has enough input.
        /// Weekday needs the all box or at least one day. Reference time needs a meaning selected
        /// and the all-months box or at least one month. Fixed date adds no condition.
        /// </summary>
        private void inputValidation()
        {
            bool inputMissing = false;

            if (comboBoxPrior.SelectedIndex < 0)
            {
                inputMissing = true;
            }
            
            
            if (tabControlChoice.SelectedTab == tabPageWeekDay)
            {                
                if ((!checkBoxWeekDay_AllWeekDay.Checked) &&
                    (!checkBoxWeekDay_Mo.Checked) &&
                    (!checkBoxWeekDay_Tu.Checked) &&
                    (!checkBoxWeekDay_We.Checked) &&
                    (!checkBoxWeekDay_Th.Checked) &&
                    (!checkBoxWeekDay_Fr.Checked) &&
                    (!checkBoxWeekDay_Sa.Checked) &&
                    (!checkBoxWeekDay_Su.Checked))
                {
                    inputMissing = true;                
                }
            }
            else if (tabControlChoice.SelectedTab == tabPageFixedDate)
            {
                //nothing to watch:
                //allways allowed for valid dates
            }
            else if (tabControlChoice.SelectedTab == tabPageReferenceTime)
            {
                if (comboBoxReferenceTime_Defs.SelectedIndex < 0)
                {
                    inputMissing = true;
                }
                if ((!checkBoxReferenceTime_AllMonths.Checked) &&
                    (!checkBoxReferenceTime_January.Checked) &&
                    (!checkBoxReferenceTime_Feburary.Checked) &&
                    (!checkBoxReferenceTime_March.Checked) &&
                    (!checkBoxReferenceTime_April.Checked) &&
                    (!checkBoxReferenceTime_May.Checked) &&
                    (!checkBoxReferenceTime_June.Checked) &&
                    (!checkBoxReferenceTime_July.Checked) &&
                    (!checkBoxReferenceTime_August.Checked) &&
                    (!checkBoxReferenceTime_September.Checked) &&
                    (!checkBoxReferenceTime_October.Checked) &&
                    (!checkBoxReferenceTime_November.Checked) &&
                    (!checkBoxReferenceTime_December.Checked))
                {
                    inputMissing = true;
                
                }
            }

            if (!inputMissing)
            {
                buttonOk.Enabled = true;
            }
            else
            {
                buttonOk.Enabled = false;
            }
        }


        void maskedTextBox1_TextChanged(object sender, EventArgs e)
        {
            inputValidation();            
        }

        void maskedTextBox2_TextChanged(object sender, EventArgs e)
        {
            inputValidation();
        }

        /// <summary>
        /// Only the three known pages trigger validation; a null tab or any other page leaves the
        /// OK button as it is.
        /// </summary>
        private void tabPageChanged(TabPage tabPage)
        {
            if (tabPage != null)
            {
                if (tabPage == tabPageWeekDay)
                {                    
                    inputValidation();
                }
                else if (tabPage == tabPageFixedDate)
                {                    
                    inputValidation();
                }
                else if (tabPage == tabPageReferenceTime)
                {                 
                    inputValidation();
                }
            }
        }

        /// <summary>
        /// Finds the combo entry whose text equals the selected tab's text and selects it. Needs a
        /// selected tab. If no text matches, for example right after a language switch changed
        /// texts, the combo is left as it is, and validation still runs.
        /// </summary>
        private void tabPageToComboBox()
        {
            int i=0;
            string tagesPrg = tabControlChoice.SelectedTab.Text;
            foreach(object txt in comboBoxTPrgChoice.Items)
            {
                if (txt.ToString() == tagesPrg)
                {
                    // Setting the index raises comboBoxRuleChoice_SelectedIndexChanged. That
                    // handler finds this tab already selected and does not select it again, which
                    // stops the two handlers from calling each other in a loop.
                    comboBoxTPrgChoice.SelectedIndex = i;
                    break;              
                }
                i++;
            }
            tabPageChanged(tabControlChoice.SelectedTab);
        }

        /// <summary>
        /// Runs when the user picks a tab, so the combo follows the tab.
        /// </summary>
        private void tabControlChoice_Selected(object sender, TabControlEventArgs e)
        {
            tabPageToComboBox();
        }
        
        /// <summary>
        /// Combo to tab direction. SelectedItem must be non-null here. Changing SelectedTab raises
        /// Selected, which runs tabPageToComboBox; that sets the same combo index again, so no
        /// further change event follows, and validation runs.
        /// </summary>
        private void comboBoxRuleChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            string tmpTop = comboBoxTPrgChoice.SelectedItem.ToString();

            foreach (TabPage tabPage in tabControlChoice.TabPages)
            {
                if (tabPage.Text == tmpTop)
                {
                    if (tabPage != tabControlChoice.SelectedTab)
                    {
                        tabControlChoice.SelectedTab = tabPage;
                    }
                }
            }
        }
                
        private void tabControlChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checking a single day clears the all box; unchecking a day leaves it alone. Clearing the
        /// all box raises its handler with Checked false, which only validates, so the handlers do
        /// not call each other in a loop. The other six day handlers below follow the same scheme.
        /// </summary>
        private void checkBoxWeekDay_Mo_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxWeekDay_AllWeekDay.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxWeekDay_Tu_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxWeekDay_AllWeekDay.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxWeekDay_We_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxWeekDay_AllWeekDay.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxWeekDay_Th_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxWeekDay_AllWeekDay.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxWeekDay_Fr_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxWeekDay_AllWeekDay.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxWeekDay_Sa_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxWeekDay_AllWeekDay.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxWeekDay_Su_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxWeekDay_AllWeekDay.Checked = false;
            }
            inputValidation();
        }

        /// <summary>
        /// Checking the all box unchecks the seven days. Each uncheck raises that day's handler
        /// with Checked false, which validates but does not touch the all box again.
        /// </summary>
        private void checkBoxWeekDay_AllWeekDay_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxWeekDay_Mo.Checked = false;
                checkBoxWeekDay_Tu.Checked = false;
                checkBoxWeekDay_We.Checked = false;
                checkBoxWeekDay_Th.Checked = false;
                checkBoxWeekDay_Fr.Checked = false;
                checkBoxWeekDay_Sa.Checked = false;
                checkBoxWeekDay_Su.Checked = false;
            }
            inputValidation();
        }

        /// <summary>
        /// Same scheme as the weekday boxes. Checking a month clears the all-months box, and the
        /// other eleven month handlers below do the same.
        /// </summary>
        private void checkBoxReferenceTime_January_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_Feburary_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_March_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_April_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_May_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_June_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_July_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_August_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_September_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_October_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_November_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        private void checkBoxReferenceTime_December_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_AllMonths.Checked = false;
            }
            inputValidation();
        }

        /// <summary>
        /// Unchecking the twelve months here triggers their handlers with Checked false, so the
        /// all-months box stays checked.
        /// </summary>
        private void checkBoxReferenceTime_AllMonths_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked)
            {
                checkBoxReferenceTime_January.Checked = false;
                checkBoxReferenceTime_Feburary.Checked = false;
                checkBoxReferenceTime_March.Checked = false;
                checkBoxReferenceTime_April.Checked = false;
                checkBoxReferenceTime_May.Checked = false;
                checkBoxReferenceTime_June.Checked = false;
                checkBoxReferenceTime_July.Checked = false;
                checkBoxReferenceTime_August.Checked = false;
                checkBoxReferenceTime_September.Checked = false;
                checkBoxReferenceTime_October.Checked = false;
                checkBoxReferenceTime_November.Checked = false;
                checkBoxReferenceTime_December.Checked = false;
            }
            inputValidation();
        }
#endregion

        #region designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.CheckBox checkBoxWeekDay_Mo;
        private System.Windows.Forms.TabControl tabControlChoice;
        private System.Windows.Forms.TabPage tabPageWeekDay;
        private System.Windows.Forms.TabPage tabPageFixedDate;
        private System.Windows.Forms.Label labelTap2_1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelTap2_3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label labelTap1_1;
        private System.Windows.Forms.ComboBox comboBoxTPrgChoice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel Cover_Panel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxPrior;
        private System.Windows.Forms.TabPage tabPageReferenceTime;
        private System.Windows.Forms.CheckBox checkBoxWeekDay_Fr;
        private System.Windows.Forms.CheckBox checkBoxWeekDay_Th;
        private System.Windows.Forms.CheckBox checkBoxWeekDay_Sa;
        private System.Windows.Forms.CheckBox checkBoxWeekDay_We;
        private System.Windows.Forms.CheckBox checkBoxWeekDay_Tu;
        private System.Windows.Forms.CheckBox checkBoxWeekDay_AllWeekDay;
        private System.Windows.Forms.CheckBox checkBoxWeekDay_Su;
        private System.Windows.Forms.DateTimePicker dateTimePickerFixDate;
        private System.Windows.Forms.NumericUpDown numericUpDownReferenceTime_Offset;
        private System.Windows.Forms.Label labelTap3_1;
        private System.Windows.Forms.Label labelTap3_2;
        private System.Windows.Forms.ComboBox comboBoxReferenceTime_Defs;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_August;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_September;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_May;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_April;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_July;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_March;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_Feburary;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_January;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_June;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_December;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_November;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_October;
        private System.Windows.Forms.CheckBox checkBoxReferenceTime_AllMonths;

        /// <summary>
        /// The container is disposed only when called from Dispose() and when it has been assigned.
        /// base.Dispose then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, applies localized texts and layout from the form's resources, and
        /// wires the event handlers. The two combos each receive eight resource items, which fixes
        /// the 0 to 7 index ranges used above. The NumericUpDown limits are built from decimal int
        /// arrays, where the sign bit in the fourth element makes the minimum -1,000,000.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTagesPrg));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.checkBoxWeekDay_Mo = new System.Windows.Forms.CheckBox();
            this.tabControlChoice = new System.Windows.Forms.TabControl();
            this.tabPageWeekDay = new System.Windows.Forms.TabPage();
            this.checkBoxWeekDay_Su = new System.Windows.Forms.CheckBox();
            this.checkBoxWeekDay_AllWeekDay = new System.Windows.Forms.CheckBox();
            this.checkBoxWeekDay_Fr = new System.Windows.Forms.CheckBox();
            this.checkBoxWeekDay_Th = new System.Windows.Forms.CheckBox();
            this.checkBoxWeekDay_Sa = new System.Windows.Forms.CheckBox();
            this.checkBoxWeekDay_We = new System.Windows.Forms.CheckBox();
            this.checkBoxWeekDay_Tu = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelTap1_1 = new System.Windows.Forms.Label();
            this.tabPageFixedDate = new System.Windows.Forms.TabPage();
            this.dateTimePickerFixDate = new System.Windows.Forms.DateTimePicker();
            this.labelTap2_1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTap2_3 = new System.Windows.Forms.Label();
            this.tabPageReferenceTime = new System.Windows.Forms.TabPage();
            this.checkBoxReferenceTime_AllMonths = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_December = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_November = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_October = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_June = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_August = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_September = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_May = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_April = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_July = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_March = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_Feburary = new System.Windows.Forms.CheckBox();
            this.checkBoxReferenceTime_January = new System.Windows.Forms.CheckBox();
            this.comboBoxReferenceTime_Defs = new System.Windows.Forms.ComboBox();
            this.labelTap3_2 = new System.Windows.Forms.Label();
            this.labelTap3_1 = new System.Windows.Forms.Label();
            this.numericUpDownReferenceTime_Offset = new System.Windows.Forms.NumericUpDown();
            this.comboBoxTPrgChoice = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Cover_Panel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxPrior = new System.Windows.Forms.ComboBox();
            this.tabControlChoice.SuspendLayout();
            this.tabPageWeekDay.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPageFixedDate.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPageReferenceTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownReferenceTime_Offset)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonAbort
            // 
            resources.ApplyResources(this.buttonAbort, "buttonAbort");
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.UseVisualStyleBackColor = true;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // checkBoxWeekDay_Mo
            // 
            resources.ApplyResources(this.checkBoxWeekDay_Mo, "checkBoxWeekDay_Mo");
            this.checkBoxWeekDay_Mo.Name = "checkBoxWeekDay_Mo";
            this.checkBoxWeekDay_Mo.UseVisualStyleBackColor = true;
            this.checkBoxWeekDay_Mo.CheckedChanged += new System.EventHandler(this.checkBoxWeekDay_Mo_CheckedChanged);
            // 
            // tabControlChoice
            // 
            resources.ApplyResources(this.tabControlChoice, "tabControlChoice");
            this.tabControlChoice.Controls.Add(this.tabPageWeekDay);
            this.tabControlChoice.Controls.Add(this.tabPageFixedDate);
            this.tabControlChoice.Controls.Add(this.tabPageReferenceTime);
            this.tabControlChoice.Name = "tabControlChoice";
            this.tabControlChoice.SelectedIndex = 0;
            this.tabControlChoice.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlChoice_Selected);
            this.tabControlChoice.SelectedIndexChanged += new System.EventHandler(this.tabControlChoice_SelectedIndexChanged);
            // 
            // tabPageWeekDay
            // 
            this.tabPageWeekDay.Controls.Add(this.checkBoxWeekDay_Su);
            this.tabPageWeekDay.Controls.Add(this.checkBoxWeekDay_AllWeekDay);
            this.tabPageWeekDay.Controls.Add(this.checkBoxWeekDay_Fr);
            this.tabPageWeekDay.Controls.Add(this.checkBoxWeekDay_Th);
            this.tabPageWeekDay.Controls.Add(this.checkBoxWeekDay_Sa);
            this.tabPageWeekDay.Controls.Add(this.checkBoxWeekDay_We);
            this.tabPageWeekDay.Controls.Add(this.checkBoxWeekDay_Tu);
            this.tabPageWeekDay.Controls.Add(this.panel3);
            this.tabPageWeekDay.Controls.Add(this.checkBoxWeekDay_Mo);
            resources.ApplyResources(this.tabPageWeekDay, "tabPageWeekDay");
            this.tabPageWeekDay.Name = "tabPageWeekDay";
            this.tabPageWeekDay.UseVisualStyleBackColor = true;
            // 
            // checkBoxWeekDay_Su
            // 
            resources.ApplyResources(this.checkBoxWeekDay_Su, "checkBoxWeekDay_Su");
            this.checkBoxWeekDay_Su.Name = "checkBoxWeekDay_Su";
            this.checkBoxWeekDay_Su.UseVisualStyleBackColor = true;
            this.checkBoxWeekDay_Su.CheckedChanged += new System.EventHandler(this.checkBoxWeekDay_Su_CheckedChanged);
            // 
            // checkBoxWeekDay_AllWeekDay
            // 
            resources.ApplyResources(this.checkBoxWeekDay_AllWeekDay, "checkBoxWeekDay_AllWeekDay");
            this.checkBoxWeekDay_AllWeekDay.Name = "checkBoxWeekDay_AllWeekDay";
            this.checkBoxWeekDay_AllWeekDay.UseVisualStyleBackColor = true;
            this.checkBoxWeekDay_AllWeekDay.CheckedChanged += new System.EventHandler(this.checkBoxWeekDay_AllWeekDay_CheckedChanged);
            // 
            // checkBoxWeekDay_Fr
            // 
            resources.ApplyResources(this.checkBoxWeekDay_Fr, "checkBoxWeekDay_Fr");
            this.checkBoxWeekDay_Fr.Name = "checkBoxWeekDay_Fr";
            this.checkBoxWeekDay_Fr.UseVisualStyleBackColor = true;
            this.checkBoxWeekDay_Fr.CheckedChanged += new System.EventHandler(this.checkBoxWeekDay_Fr_CheckedChanged);
            // 
            // checkBoxWeekDay_Th
            // 
            resources.ApplyResources(this.checkBoxWeekDay_Th, "checkBoxWeekDay_Th");
            this.checkBoxWeekDay_Th.Name = "checkBoxWeekDay_Th";
            this.checkBoxWeekDay_Th.UseVisualStyleBackColor = true;
            this.checkBoxWeekDay_Th.CheckedChanged += new System.EventHandler(this.checkBoxWeekDay_Th_CheckedChanged);
            // 
            // checkBoxWeekDay_Sa
            // 
            resources.ApplyResources(this.checkBoxWeekDay_Sa, "checkBoxWeekDay_Sa");
            this.checkBoxWeekDay_Sa.Name = "checkBoxWeekDay_Sa";
            this.checkBoxWeekDay_Sa.UseVisualStyleBackColor = true;
            this.checkBoxWeekDay_Sa.CheckedChanged += new System.EventHandler(this.checkBoxWeekDay_Sa_CheckedChanged);
            // 
            // checkBoxWeekDay_We
            // 
            resources.ApplyResources(this.checkBoxWeekDay_We, "checkBoxWeekDay_We");
            this.checkBoxWeekDay_We.Name = "checkBoxWeekDay_We";
            this.checkBoxWeekDay_We.UseVisualStyleBackColor = true;
            this.checkBoxWeekDay_We.CheckedChanged += new System.EventHandler(this.checkBoxWeekDay_We_CheckedChanged);
            // 
            // checkBoxWeekDay_Tu
            // 
            resources.ApplyResources(this.checkBoxWeekDay_Tu, "checkBoxWeekDay_Tu");
            this.checkBoxWeekDay_Tu.Name = "checkBoxWeekDay_Tu";
            this.checkBoxWeekDay_Tu.UseVisualStyleBackColor = true;
            this.checkBoxWeekDay_Tu.CheckedChanged += new System.EventHandler(this.checkBoxWeekDay_Tu_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.labelTap1_1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // labelTap1_1
            // 
            resources.ApplyResources(this.labelTap1_1, "labelTap1_1");
            this.labelTap1_1.Name = "labelTap1_1";
            // 
            // tabPageFixedDate
            // 
            this.tabPageFixedDate.Controls.Add(this.dateTimePickerFixDate);
            this.tabPageFixedDate.Controls.Add(this.labelTap2_1);
            this.tabPageFixedDate.Controls.Add(this.panel1);
            resources.ApplyResources(this.tabPageFixedDate, "tabPageFixedDate");
            this.tabPageFixedDate.Name = "tabPageFixedDate";
            this.tabPageFixedDate.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerFixDate
            // 
            resources.ApplyResources(this.dateTimePickerFixDate, "dateTimePickerFixDate");
            this.dateTimePickerFixDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFixDate.Name = "dateTimePickerFixDate";
            // 
            // labelTap2_1
            // 
            resources.ApplyResources(this.labelTap2_1, "labelTap2_1");
            this.labelTap2_1.Name = "labelTap2_1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.labelTap2_3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelTap2_3
            // 
            resources.ApplyResources(this.labelTap2_3, "labelTap2_3");
            this.labelTap2_3.Name = "labelTap2_3";
            // 
            // tabPageReferenceTime
            // 
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_AllMonths);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_December);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_November);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_October);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_June);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_August);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_September);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_May);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_April);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_July);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_March);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_Feburary);
            this.tabPageReferenceTime.Controls.Add(this.checkBoxReferenceTime_January);
            this.tabPageReferenceTime.Controls.Add(this.comboBoxReferenceTime_Defs);
            this.tabPageReferenceTime.Controls.Add(this.labelTap3_2);
            this.tabPageReferenceTime.Controls.Add(this.labelTap3_1);
            this.tabPageReferenceTime.Controls.Add(this.numericUpDownReferenceTime_Offset);
            resources.ApplyResources(this.tabPageReferenceTime, "tabPageReferenceTime");
            this.tabPageReferenceTime.Name = "tabPageReferenceTime";
            this.tabPageReferenceTime.UseVisualStyleBackColor = true;
            // 
            // checkBoxReferenceTime_AllMonths
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_AllMonths, "checkBoxReferenceTime_AllMonths");
            this.checkBoxReferenceTime_AllMonths.Name = "checkBoxReferenceTime_AllMonths";
            this.checkBoxReferenceTime_AllMonths.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_AllMonths.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_AllMonths_CheckedChanged);
            // 
            // checkBoxReferenceTime_December
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_December, "checkBoxReferenceTime_December");
            this.checkBoxReferenceTime_December.Name = "checkBoxReferenceTime_December";
            this.checkBoxReferenceTime_December.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_December.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_December_CheckedChanged);
            // 
            // checkBoxReferenceTime_November
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_November, "checkBoxReferenceTime_November");
            this.checkBoxReferenceTime_November.Name = "checkBoxReferenceTime_November";
            this.checkBoxReferenceTime_November.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_November.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_November_CheckedChanged);
            // 
            // checkBoxReferenceTime_October
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_October, "checkBoxReferenceTime_October");
            this.checkBoxReferenceTime_October.Name = "checkBoxReferenceTime_October";
            this.checkBoxReferenceTime_October.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_October.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_October_CheckedChanged);
            // 
            // checkBoxReferenceTime_June
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_June, "checkBoxReferenceTime_June");
            this.checkBoxReferenceTime_June.Name = "checkBoxReferenceTime_June";
            this.checkBoxReferenceTime_June.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_June.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_June_CheckedChanged);
            // 
            // checkBoxReferenceTime_August
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_August, "checkBoxReferenceTime_August");
            this.checkBoxReferenceTime_August.Name = "checkBoxReferenceTime_August";
            this.checkBoxReferenceTime_August.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_August.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_August_CheckedChanged);
            // 
            // checkBoxReferenceTime_September
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_September, "checkBoxReferenceTime_September");
            this.checkBoxReferenceTime_September.Name = "checkBoxReferenceTime_September";
            this.checkBoxReferenceTime_September.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_September.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_September_CheckedChanged);
            // 
            // checkBoxReferenceTime_May
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_May, "checkBoxReferenceTime_May");
            this.checkBoxReferenceTime_May.Name = "checkBoxReferenceTime_May";
            this.checkBoxReferenceTime_May.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_May.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_May_CheckedChanged);
            // 
            // checkBoxReferenceTime_April
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_April, "checkBoxReferenceTime_April");
            this.checkBoxReferenceTime_April.Name = "checkBoxReferenceTime_April";
            this.checkBoxReferenceTime_April.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_April.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_April_CheckedChanged);
            // 
            // checkBoxReferenceTime_July
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_July, "checkBoxReferenceTime_July");
            this.checkBoxReferenceTime_July.Name = "checkBoxReferenceTime_July";
            this.checkBoxReferenceTime_July.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_July.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_July_CheckedChanged);
            // 
            // checkBoxReferenceTime_March
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_March, "checkBoxReferenceTime_March");
            this.checkBoxReferenceTime_March.Name = "checkBoxReferenceTime_March";
            this.checkBoxReferenceTime_March.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_March.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_March_CheckedChanged);
            // 
            // checkBoxReferenceTime_Feburary
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_Feburary, "checkBoxReferenceTime_Feburary");
            this.checkBoxReferenceTime_Feburary.Name = "checkBoxReferenceTime_Feburary";
            this.checkBoxReferenceTime_Feburary.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_Feburary.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_Feburary_CheckedChanged);
            // 
            // checkBoxReferenceTime_January
            // 
            resources.ApplyResources(this.checkBoxReferenceTime_January, "checkBoxReferenceTime_January");
            this.checkBoxReferenceTime_January.Name = "checkBoxReferenceTime_January";
            this.checkBoxReferenceTime_January.UseVisualStyleBackColor = true;
            this.checkBoxReferenceTime_January.CheckedChanged += new System.EventHandler(this.checkBoxReferenceTime_January_CheckedChanged);
            // 
            // comboBoxReferenceTime_Defs
            // 
            this.comboBoxReferenceTime_Defs.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("comboBoxReferenceTime_Defs.AutoCompleteCustomSource"),
            resources.GetString("comboBoxReferenceTime_Defs.AutoCompleteCustomSource1"),
            resources.GetString("comboBoxReferenceTime_Defs.AutoCompleteCustomSource2"),
            resources.GetString("comboBoxReferenceTime_Defs.AutoCompleteCustomSource3"),
            resources.GetString("comboBoxReferenceTime_Defs.AutoCompleteCustomSource4"),
            resources.GetString("comboBoxReferenceTime_Defs.AutoCompleteCustomSource5"),
            resources.GetString("comboBoxReferenceTime_Defs.AutoCompleteCustomSource6"),
            resources.GetString("comboBoxReferenceTime_Defs.AutoCompleteCustomSource7")});
            this.comboBoxReferenceTime_Defs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReferenceTime_Defs.FormattingEnabled = true;
            this.comboBoxReferenceTime_Defs.Items.AddRange(new object[] {
            resources.GetString("comboBoxReferenceTime_Defs.Items"),
            resources.GetString("comboBoxReferenceTime_Defs.Items1"),
            resources.GetString("comboBoxReferenceTime_Defs.Items2"),
            resources.GetString("comboBoxReferenceTime_Defs.Items3"),
            resources.GetString("comboBoxReferenceTime_Defs.Items4"),
            resources.GetString("comboBoxReferenceTime_Defs.Items5"),
            resources.GetString("comboBoxReferenceTime_Defs.Items6"),
            resources.GetString("comboBoxReferenceTime_Defs.Items7")});
            resources.ApplyResources(this.comboBoxReferenceTime_Defs, "comboBoxReferenceTime_Defs");
            this.comboBoxReferenceTime_Defs.Name = "comboBoxReferenceTime_Defs";
            // 
            // labelTap3_2
            // 
            resources.ApplyResources(this.labelTap3_2, "labelTap3_2");
            this.labelTap3_2.Name = "labelTap3_2";
            // 
            // labelTap3_1
            // 
            resources.ApplyResources(this.labelTap3_1, "labelTap3_1");
            this.labelTap3_1.Name = "labelTap3_1";
            // 
            // numericUpDownReferenceTime_Offset
            // 
            resources.ApplyResources(this.numericUpDownReferenceTime_Offset, "numericUpDownReferenceTime_Offset");
            this.numericUpDownReferenceTime_Offset.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownReferenceTime_Offset.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.numericUpDownReferenceTime_Offset.Name = "numericUpDownReferenceTime_Offset";
            // 
            // comboBoxTPrgChoice
            // 
            this.comboBoxTPrgChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTPrgChoice.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxTPrgChoice, "comboBoxTPrgChoice");
            this.comboBoxTPrgChoice.Name = "comboBoxTPrgChoice";
            this.comboBoxTPrgChoice.SelectedIndexChanged += new System.EventHandler(this.comboBoxRuleChoice_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // Cover_Panel
            // 
            resources.ApplyResources(this.Cover_Panel, "Cover_Panel");
            this.Cover_Panel.Name = "Cover_Panel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBoxPrior
            // 
            this.comboBoxPrior.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("comboBoxPrior.AutoCompleteCustomSource"),
            resources.GetString("comboBoxPrior.AutoCompleteCustomSource1"),
            resources.GetString("comboBoxPrior.AutoCompleteCustomSource2"),
            resources.GetString("comboBoxPrior.AutoCompleteCustomSource3"),
            resources.GetString("comboBoxPrior.AutoCompleteCustomSource4"),
            resources.GetString("comboBoxPrior.AutoCompleteCustomSource5"),
            resources.GetString("comboBoxPrior.AutoCompleteCustomSource6"),
            resources.GetString("comboBoxPrior.AutoCompleteCustomSource7")});
            this.comboBoxPrior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrior.FormattingEnabled = true;
            this.comboBoxPrior.Items.AddRange(new object[] {
            resources.GetString("comboBoxPrior.Items"),
            resources.GetString("comboBoxPrior.Items1"),
            resources.GetString("comboBoxPrior.Items2"),
            resources.GetString("comboBoxPrior.Items3"),
            resources.GetString("comboBoxPrior.Items4"),
            resources.GetString("comboBoxPrior.Items5"),
            resources.GetString("comboBoxPrior.Items6"),
            resources.GetString("comboBoxPrior.Items7")});
            resources.ApplyResources(this.comboBoxPrior, "comboBoxPrior");
            this.comboBoxPrior.Name = "comboBoxPrior";
            // 
            // EditTagesPrg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxPrior);
            this.Controls.Add(this.Cover_Panel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.comboBoxTPrgChoice);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tabControlChoice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "EditTagesPrg";
            this.ShowIcon = false;
            this.tabControlChoice.ResumeLayout(false);
            this.tabPageWeekDay.ResumeLayout(false);
            this.tabPageWeekDay.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPageFixedDate.ResumeLayout(false);
            this.tabPageFixedDate.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPageReferenceTime.ResumeLayout(false);
            this.tabPageReferenceTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownReferenceTime_Offset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
