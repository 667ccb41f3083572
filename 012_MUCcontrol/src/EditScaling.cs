/*
 * Dialog that lets the user pick a start and end time for a scaling range on its single tab, then
 * hands the result back through the OnOK event. Callers set StartTime and EndTime, which also load
 * the pickers, and may set StartTimeMinValue and EndTimeMinValue. Each picker's ValueChanged
 * handler enforces its minimum by snapping back up to it. The default-scaling checkbox swaps the
 * pickers between the minimum values and the stored times. On OK the picker values are copied into
 * the stored times before OnOK fires, and the form follows the global language switch while it is
 * visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol
{
    public partial class EditScaling : Form
    {
        #region Events and delegates

        /// <summary>
        /// Subscribers receive the dialog itself and read the chosen range from StartTime and
        /// EndTime, which are updated just before the event fires.
        /// </summary>
        public delegate void OnOKDelegate(EditScaling caller);
        public event OnOKDelegate OnOK;

        #endregion

        #region Internal fields and properties

        /// <summary>
        /// Last confirmed range, held apart from the pickers so that unchecking the default-scaling
        /// box can restore it.
        /// </summary>
        DateTime? _startTime;
        DateTime? _endTime;

        /// <summary>
        /// Language the texts were last rendered in; it is compared on each show so that a switch
        /// made while the form was hidden is still applied.
        /// </summary>
        string CurrentLanguageID = CommonData.CommonResources.CurrentLanguageID;
        public enum eStates { Idle };
        public eStates State = eStates.Idle;

        private DateTime? _startTimeMinValue = null;  //< may be used to limit the date time selector on client side
        private DateTime? _endTimeMinValue = null;

        Color ColorDefault = Color.White;
        Color ColorError = Color.Orange;

        #endregion

        #region Constructors, home-made Dispose

        public EditScaling()
        {
            InitializeComponent();
            Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            VisibleChanged += new EventHandler(EditScaling_VisibleChanged);
            Disposed += new EventHandler(EditScaling_Disposed);

            // Lays Cover_Panel over the top of the tab control at the same width and in front of
            // it; its height comes from the resources.
            Cover_Panel.Size = new System.Drawing.Size(tabControlChoice.Size.Width, Cover_Panel.Size.Height);
            Cover_Panel.Location = tabControlChoice.Location;
            Cover_Panel.BringToFront();

            // Runs the validation once so the OK button state is set before the first show.
            tabPageChanged(tabControlChoice.SelectedTab);
        }

        ~EditScaling()
        {
            Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        private void EditScaling_VisibleChanged(object sender, EventArgs e)
        {
            // Removing first and adding back only when visible keeps at most one subscription, and
            // none while hidden; removing with a new delegate works because delegates compare by
            // target and method.
            Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            if (!Visible) return;
            Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            if (CurrentLanguageID != CommonData.CommonResources.CurrentLanguageID)
                switchToLanguage(CommonData.CommonResources.CurrentLanguageID);
        }

        private void EditScaling_Disposed(object sender, EventArgs e)
        {
            Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        #endregion

        #region Methods

        public void switchToLanguage(string lanId)
        {
            CurrentLanguageID = lanId;

            //< Update all controls
            CommonData.CommonResources.refreshComponentLanguages(this, null);
        }

        #endregion

        #region Properties

        public DateTime? StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                // A null value keeps the stored time null but leaves the picker showing its
                // previous value.
                if (_startTime.HasValue) dateTimePickerStartTime.Value = _startTime.Value;
            }
        }

        public DateTime? EndTime
        {
            get { return _endTime; }
            set
            {
                _endTime = value;
                if (_endTime.HasValue) dateTimePickerEndTime.Value = _endTime.Value;
            }
        }

        public DateTime? StartTimeMinValue
        {
            get { return _startTimeMinValue; }
            set { _startTimeMinValue = value; }
        }
        public DateTime? EndTimeMinValue
        {
            get { return _endTimeMinValue; }
            set { _endTimeMinValue = value; }
        }

        #endregion

        #region GUI response methods

        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                if (tabControlChoice.SelectedTab == tabPageRS1)
                {
                    // Copying here, before OnOK, is what lets handlers see the picked range; with
                    // any other tab selected the stored times stay as they were.
                    _startTime = dateTimePickerStartTime.Value;
                    _endTime = dateTimePickerEndTime.Value;
                }

                // Exceptions from the handler are swallowed, so the dialog closes with
                // DialogResult.OK either way.
                if (OnOK != null) OnOK(this);
            }
            catch { }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            Close();
        }

        //< to check the controls for inconsitencies between them
        private void inputValidation()
        {
            bool bInvalid = false;
            // With only this tab, bInvalid stays false and OK ends up enabled.
            if (tabControlChoice.SelectedTab == tabPageRS1)
            {
                bInvalid = false;
            }

            if (!bInvalid)
                buttonOk.Enabled = true;
            else
                buttonOk.Enabled = false;
        }

        private void tabPageChanged(TabPage tabPage)
        {
            if (tabPage != null)
            {
                if (tabPage == tabPageRS1)
                    inputValidation();
            }
        }
        #endregion

        private void tabControlChoice_Selected(object sender, TabControlEventArgs e)
        {
            tabPageChanged(tabControlChoice.SelectedTab);
        }

        private void dateTimePickerStartTime_ValueChanged(object sender, EventArgs e)
        {
            // Example: a minimum of 08:00 and a pick of 07:30 snap back to 08:00; that assignment
            // raises ValueChanged again, which now finds no violation and stops.
            if (_startTimeMinValue.HasValue && _startTimeMinValue > dateTimePickerStartTime.Value)
            {
                dateTimePickerStartTime.Value = _startTimeMinValue.Value;
            }
        }

        private void dateTimePickerEndTime_ValueChanged(object sender, EventArgs e)
        {
            if (_endTimeMinValue.HasValue && _endTimeMinValue > dateTimePickerEndTime.Value)
            {
                dateTimePickerEndTime.Value = _endTimeMinValue.Value;
            }
        }

        private void checkBoxDefaultScaling_CheckedChanged(object sender, EventArgs e)
        {
            // Checked shows the minimum values as the default range; unchecked restores the stored
            // times, and each picker changes only if its value is set.
            if (checkBoxDefaultScaling.Checked)
            {
                if (_startTimeMinValue.HasValue) dateTimePickerStartTime.Value = _startTimeMinValue.Value;
                if (_endTimeMinValue.HasValue) dateTimePickerEndTime.Value = _endTimeMinValue.Value;
            }
            else
            {
                if (_startTime.HasValue) dateTimePickerStartTime.Value = _startTime.Value;
                if (_endTime.HasValue) dateTimePickerEndTime.Value = _endTime.Value;
            }
        }
    }
}
