/*
 * A dialog for creating or editing one of two kinds of entry: a free-text rule parameter on the
 * first tab, or a server ID on the second. Assigning RuleParameter or RuleSetServerId loads that
 * object into its text box, switches to Edit state and selects the matching tab. Otherwise the
 * dialog stays in Add state and builds a new object when OK is pressed. Every text change and tab
 * switch runs inputValidation, which enables OK only for valid, non-duplicate input. OK writes the
 * text back into the object for the selected tab, sets its status flags and notifies OnOK
 * subscribers with the dialog itself before closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol
{
    public partial class EditRuleSet : Form
    {
        /// <summary>
        /// Starts from the global language at construction time and is replaced by switchToLanguage
        /// whenever the global language changes.
        /// </summary>
        private string CurrentLanguageID = CommonData.CommonResources.CurrentLanguageID;
        
        /// <summary>
        /// Owner collection used only for the duplicate server ID check; when it is null, that
        /// check is skipped.
        /// </summary>
        public CommonData.RuleParameters _ruleParameter_ref;

        /// <summary>
        /// A null value here or in the next field means "add": buttonOk_Click then creates the
        /// object and flags it IsNew.
        /// </summary>
        private CommonData.RuleParameters _ruleParameter;
        private CommonData.RuleSetServerId _ruleSetServerId;
        private Color ColorDefault = Color.White;
        private Color ColorError = Color.Orange;
        /// <summary>
        /// The dialog passes itself, so handlers can read the edited RuleParameter or
        /// RuleSetServerId from it.
        /// </summary>
        public delegate void OnOKDelegate(EditRuleSet caller);
        private OnOKDelegate onOK;

        public event OnOKDelegate OnOK
        {
            // Lock-free subscribe: if another thread replaced onOK between the read and the swap,
            // CompareExchange returns that newer value and the loop combines again from it, so no
            // handler is lost.
            add
            {
                OnOKDelegate prev;
                OnOKDelegate curr = this.onOK;
                do
                {
                    prev = curr;
                    OnOKDelegate next = (OnOKDelegate)System.Delegate.Combine(prev, value);
                    curr = System.Threading.Interlocked.CompareExchange<OnOKDelegate>(ref this.onOK, next, prev);
                } while ((object)curr != (object)prev);
            }
            remove
            {
                OnOKDelegate prev;
                OnOKDelegate curr = this.onOK;
                do
                {
                    prev = curr;
                    OnOKDelegate next = (OnOKDelegate)System.Delegate.Remove(prev, value);
                    curr = System.Threading.Interlocked.CompareExchange<OnOKDelegate>(ref this.onOK, next, prev);
                } while ((object)curr != (object)prev);
            }
        }
        /// <summary>
        /// The constructor sets Add; a non-null RuleParameter or RuleSetServerId assignment changes
        /// it to Edit.
        /// </summary>
        public enum eStates
        {
            Idle,
            Edit,
            Add
        }

        public eStates State = eStates.Idle;

        /// <summary>
        /// Subscribes to global language switches and unsubscribes when the form is disposed.
        /// </summary>
        public EditRuleSet()
        {
            InitializeComponent();
            CommonData.Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            this.Disposed += delegate { CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage); };

            // Gives the cover panel the tab control's width and position, and the height from the
            // resources, so it lies over the top band of the tab control.
            this.Cover_Panel.Size = new System.Drawing.Size(this.tabControlChoice.Size.Width, this.Cover_Panel.Size.Height);
            this.Cover_Panel.Location = this.tabControlChoice.Location;
            this.Cover_Panel.BringToFront();

            this.State = eStates.Add;
            // Validating the initial tab leaves OK disabled while its text box is empty.
            this.tabPageChanged(this.tabControlChoice.SelectedTab);
        }

        ~EditRuleSet()
        {
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
        }

        /// <summary>
        /// Removing before adding keeps a single subscription even if the window handle is created
        /// more than once.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            CommonData.Languages.onSwitchGlobalLanguageDelegate += new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            CommonData.Languages.onSwitchGlobalLanguageDelegate -= new CommonData.Languages.OnSwitchGlobalLanguageDelegate(switchToLanguage);
            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// The switch has no effect; the actual relabelling comes from refreshComponentLanguages on
        /// this form.
        /// </summary>
        public void switchToLanguage(string lanId)
        {
            CurrentLanguageID = lanId;

            switch (lanId)
            {
                case "DE": break;
                case "EN": break;
                default: break;
            }
            
            //Sprache in allen Komponenten umschalten
            CommonResources.refreshComponentLanguages(this, null);
        }

        public CommonData.RuleParameters RuleParameter_Ref
        {
            get
            {
                return _ruleParameter_ref;
            }
            set
            {
                this._ruleParameter_ref = value;
            }
        }

        public CommonData.RuleParameters RuleParameter
        {
            get
            {
                return _ruleParameter;
            }
            // A null value only clears the field; State and the text box keep their values, but
            // tab one is still selected and revalidated. The stored Freitext is hex and is shown
            // as octet text; OK converts it back and prefixes "0x".
            set
            {
                this._ruleParameter = value;
                if (this._ruleParameter != null)
                {
                    this.State = eStates.Edit;
                    this.textBoxFreitext.Text = CommonData.Converter.HexStr2OctetStr(this._ruleParameter.Freitext);
                    this.buttonOk.Enabled = true;
                }
                this.tabControlChoice.SelectedTab = this.tabPageRS1;
                this.tabPageChanged(tabPageRS1);
            }
        }

        public CommonData.RuleSetServerId RuleSetServerId
        {
            get
            {
                return _ruleSetServerId;
            }
            // As with RuleParameter, but the server ID is shown exactly as stored, and OK
            // normalizes it through get0xHexNumber.
            set
            {
                this._ruleSetServerId = value;
                if (this._ruleSetServerId != null)
                {
                    this.State = eStates.Edit;
                    this.textBoxServerId.Text = this._ruleSetServerId.ServerId;
                    this.buttonOk.Enabled = true;
                }
                this.tabControlChoice.SelectedTab = this.tabPageRS2;
                this.tabPageChanged(this.tabPageRS2);
            }
        }


        /// <summary>
        /// Only the object belonging to the selected tab is created or updated; the other one is
        /// left as it was.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                TabPage selectedTP = this.tabControlChoice.SelectedTab;
                if (selectedTP == this.tabPageRS1)
                {
                    if (this._ruleParameter == null)
                    {
                        this._ruleParameter = new RuleParameters();
                        this._ruleParameter.Status.IsNew = true;
                    }
                    else
                    {
                        this._ruleParameter.Status.Edited = true;
                    }
                    // Clearing ToBeRemoved lets an entry that was marked for removal become active
                    // again once it is confirmed here.
                    this._ruleParameter.Status.ToBeRemoved = false;
                    this._ruleParameter.Freitext = "0x" + CommonData.Converter.OctetStr2HexStr(this.textBoxFreitext.Text);
                }
                else if (selectedTP == this.tabPageRS2)
                {
                    if (this._ruleSetServerId == null)
                    {
                        this._ruleSetServerId = new RuleSetServerId();
                        this._ruleSetServerId.Status.IsNew = true;
                    }
                    else
                    {
                        this._ruleSetServerId.Status.Edited = true;
                    }
                    this._ruleSetServerId.Status.ToBeRemoved = false;
                    this._ruleSetServerId.ServerId = CommonResources.get0xHexNumber(this.textBoxServerId.Text);
                }

                // Handlers run before Close, so they can still read the dialog's fields.
                if (onOK != null)
                {
                    onOK(this);
                }
            }
            catch
            {
                // zu fruehe Ereignisse
            }
            // Reached even when the try block threw, so the dialog still closes with OK in that
            // case.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        /// <summary>
        /// Recomputes from scratch whether OK may be pressed for the current tab; the first tab
        /// only requires non-empty text.
        /// </summary>
        private void inputValidation()
        {
            bool inputError = false;
            if (this.tabControlChoice.SelectedTab == this.tabPageRS1)
            {
                if (this.textBoxFreitext.Text.Length == 0)
                {
                    inputError = true;
                }
            }
            else if (this.tabControlChoice.SelectedTab == this.tabPageRS2)
            {
                // Only non-empty text that is not a hex number is colored orange; empty text
                // disables OK but keeps the default background.
                if (this.textBoxServerId.Text.Length > 0 && false == CommonResources.isAHexNumber(this.textBoxServerId.Text, true))
                {
                    textBoxServerId.BackColor = this.ColorError;
                    inputError = true;
                }
                else
                {
                    textBoxServerId.BackColor = this.ColorDefault;
                }
                if (this.textBoxServerId.Text.Length == 0)
                {
                    inputError = true;
                }

                //Duplikate Server-IDs abweisen
                if (inputError == false)
                {
                    // Example: while editing an entry whose ID is unchanged, ReferenceEquals skips
                    // that same entry, so OK stays enabled; another entry with the same normalized
                    // ID turns the box orange.
                    if (_ruleParameter_ref != null)
                    {
                        foreach (RuleSetServerId ServerIdEntity in this.RuleParameter_Ref.ServerIdList.Values)
                        {
                            // The typed text goes through the same get0xHexNumber normalization as
                            // the save at 176, so a stored ID and its retyped form compare equal.
                            // Any matching entry in the list counts, except the entry being
                            // edited.
                            if (!object.ReferenceEquals(ServerIdEntity, this._ruleSetServerId) && ServerIdEntity.ServerId == CommonResources.get0xHexNumber(this.textBoxServerId.Text))
                            {
                                inputError = true;
                                this.textBoxServerId.BackColor = this.ColorError;
                                break;
                            }
                        }
                    }
                }
            }


            if (inputError == false)
            {
                this.buttonOk.Enabled =  true;
            }
            else
            {
                this.buttonOk.Enabled = false;
            }
        }

        /// <summary>
        /// A null tab does nothing; both known tabs run the same validation, which branches on the
        /// selected tab itself.
        /// </summary>
        private void tabPageChanged(TabPage tabPage)
        {
            if (tabPage != null)
            {
                switch (CurrentLanguageID)
                {
                    case "DE": break;
                    case "EN": break;
                    default: break;
                }
 
                if (tabPage == this.tabPageRS1)
                {
                    inputValidation();
                }
                else if (tabPage == this.tabPageRS2)
                {
                    inputValidation();
                }
            }
        }

        /// <summary>
        /// Keeps validation in step when the user switches tabs by hand.
        /// </summary>
        private void tabControlChoice_Selected(object sender, TabControlEventArgs e)
        {
            this.tabPageChanged(this.tabControlChoice.SelectedTab);
        }

        /// <summary>
        /// Revalidates on each keystroke, so OK's enabled state always matches the current text.
        /// </summary>
        private void textBoxFreitext_TextChanged(object sender, EventArgs e)
        {
            this.inputValidation();
        }

        private void textBoxServerId_TextChanged(object sender, EventArgs e)
        {
            this.inputValidation();
        }

    }

}
