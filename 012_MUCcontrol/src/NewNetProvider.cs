/*
 * Implements a Windows Forms dialog for choosing a UMTS provider and, with the edit box checked,
 * adding or deleting providers in the static ProviderList. The numeric ID control drives the
 * per-ID list, and picking an entry in either list fills the edit text boxes or switches the shown
 * ID. Add and Remove build a ProviderInfo from the text boxes, store it in lastPI and call
 * ProviderList. When ProviderList raises OnRefreshed, FillProviders rebuilds both lists and uses
 * lastPI to restore the ID and selection. OK raises OnOK with the selected entry and closes the
 * dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MUCcontrol {
	/// <summary>
	/// Dialog to select a predefined UMTS provider or to define a new
	/// provider.
	/// </summary>
	public class NewNetProvider:Form {
		/// <summary>
		/// Event to notify that OK button has been pushed with a
		/// item in the list of defined providers selected. 
		/// </summary>
		public delegate void OnOKDelegate(ProviderInfo pi);

		private OnOKDelegate onOK;

		/// <summary>
		/// Handlers are kept in onOK, which the OK handler checks for null before raising.
		/// </summary>
		public event OnOKDelegate OnOK {
			add { this.onOK += value; }
			remove { this.onOK -= value; }
		}


		/// <summary>
		/// Height in default mode in pixel
		/// </summary>
		int HeightDefaultMode = 398;

		/// <summary>
		/// Width in default mode in pixel
		/// </summary>
		int WidthDefaultMode = 468;


		/// <summary>
		/// Height in edit mode in pixel
		/// </summary>
		const int HeightEditMode = 398;

		/// <summary>
		/// Widht in edit mode in pixel
		/// </summary>
		const int WidthEditMode = 691;


		/// <summary>
		/// Provider info of the last add or remove action
		/// </summary>
		private ProviderInfo lastPI;

		private IContainer components;
		private Button buttonOK;
		private Button buttonAbort;
		private NumericUpDown numericUpDownProviderId;
		private Label labelProviderName;
		private Label labelProvoderId;
		private TextBox textBoxAPNChange;
		private Label labelAPNChange;
		private Label labelPasswordChange;
		private Label labelUserChange;
		private Label labelDNS2Change;
		private Label labelDNS1Change;
		private TextBox textBoxDNS2Change;
		private TextBox textBoxDNS1Change;
		private TextBox textBoxPasswordChange;
		private TextBox textBoxUserChange;
		private ListBox listBoxProviderNames;
		private GroupBox groupBoxChange;
		private Button buttonAdd;
		private TextBox textBoxProviderNameChange;
		private Label labelProviderNameChange;
		private TextBox textBoxProviderIdChange;
		private Label labelProviderIdChange;
		private GroupBox groupBoxChoice;
		private Button buttonRemove;
		private Label labelDialStr;
		private TextBox textBoxDialStr;
		private CheckBox checkBoxEdit;
		private Label labelAllProviderName;
		private ListBox listBoxAllProviderNames;


		/// <summary>
		/// Dialog constructor
		/// </summary>
		public NewNetProvider () {
			// Must run first: the Size assignment and FillProviders below use controls created
			// here.
			InitializeComponent ();
			this.Size = new Size (this.WidthDefaultMode, this.HeightDefaultMode);
			// Fills both lists at construction. With lastPI still null, this shows the first
			// provider's ID.
			FillProviders ();

			// Add Listener for refresehd Provider List
			ProviderList.OnRefreshed += new ProviderList.OnRefreshedDelegate (this.OnProviderListRefreshed);
        }


		/// <summary>
		///  Fill the dialog with the default provider id and the provider names assigned to that id
		///  If a provider name and id of the last showwin dialog is available, it is preferred
		///  
		/// </summary>
		private void FillProviders() {
			try {
				bool providerIdSet = false;
				// NumericUpDown raises ValueChanged only when the value actually changes, so the
				// old value is kept to detect the no-change case below.
				decimal oldValue = this.numericUpDownProviderId.Value;
				if (this.lastPI != null) {
                    // Parse throws on a non-numeric ID, and Value throws above Maximum (999999).
                    // The catch then skips the rest, including showAllProviderNames.
                    this.numericUpDownProviderId.Value = UInt32.Parse(this.lastPI.ID);
					providerIdSet = true;
				} else {
					// Takes only the first provider in the dictionary's enumeration order; the
					// break stops after one.
					foreach (ProviderInfo pi in ProviderList.Providers.Values) {
                        this.numericUpDownProviderId.Value = UInt32.Parse(pi.ID);
						providerIdSet = true;
						break;
					}
				}

				if (!providerIdSet) {
					// No providers
					this.numericUpDownProviderId.Value = 0;
				}


				// For example, if lastPI.ID is "262" and the control already shows 262, no
				// ValueChanged fires, so the per-ID list is rebuilt explicitly here.
				if (this.numericUpDownProviderId.Value == oldValue) {
					this.showProviderNames ();
				}


				this.showAllProviderNames ();
			} catch {
				// Nothing to do
			}
		}


		/// <summary>
		/// Event handler for Ok button: throw event to notify that a provider has been chosen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button1_Click(object sender, System.EventArgs e) {
			try {
				if (this.onOK != null) {
					// SelectedItem is null when no entry is picked; then no event is raised.
					ProviderInfo pi = (ProviderInfo)this.listBoxProviderNames.SelectedItem;
					if (pi != null) {
						onOK (pi);
					}
				}
			} catch {
				// Nothing to do
			}
			// Runs even if no entry was selected or a handler threw, because the catch above
			// swallows the exception.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}


		/// <summary>
		/// Event handler for Abort button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button2_Click(object sender, System.EventArgs e) {
			this.DialogResult = DialogResult.Abort;
			this.Close();
		}


		/// <summary>
		/// Fill all providers in one list without regarding their id
		/// </summary>
		private void showAllProviderNames () {
            this.listBoxAllProviderNames.Items.Clear();
			foreach (ProviderInfo pi in ProviderList.Providers.Values) {
                this.listBoxAllProviderNames.Items.Add (pi);
			}
            // Setting Sorted after filling reorders the items by their display text.
            this.listBoxAllProviderNames.Sorted = true;
		}


		/// <summary>
		/// Fill all providrs to the list with the chosen id
		/// </summary>
		private void showProviderNames () {
			// Matching is by string equality. For example, a value of 262 gives "262", which does
			// not match an ID stored as "0262".
			string searchId = this.numericUpDownProviderId.Value.ToString ();
			this.listBoxProviderNames.Items.Clear ();
			int saveIndex = -1;
			ProviderInfo saveItem = null;
			foreach (ProviderInfo p in ProviderList.Providers.Values) {
				if (p.ID == searchId) {
					this.listBoxProviderNames.Items.Add (p);
					// Preselects the entry matching the last add or remove. It must have the same
					// ID and the same APN, or, if that APN was empty, the same name.
					if (this.lastPI != null && this.lastPI.ID == p.ID) {
						if (this.lastPI.APN == p.APN || (this.lastPI.APN.Length == 0 && this.lastPI.Name == p.Name)) {
							saveItem = p;
						}
					}
				}
			}
			this.listBoxProviderNames.Sorted = true;
			if (saveItem != null) {
				// The index is looked up only after sorting, because Sorted reorders the items
				// added above.
				saveIndex = this.listBoxProviderNames.Items.IndexOf (saveItem);
			}
			if (saveIndex >= 0) {
				this.listBoxProviderNames.SetSelected (saveIndex, true);
			} else {
				// With no match nothing stays selected. The edit boxes keep their text because the
				// selection handler fills them only for a non-null item.
				this.listBoxProviderNames.ClearSelected ();
			}
		}


		/// <summary>
		/// Event handler for a selected id in the ComboBox: Just change the displayed provider names accordingly.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e) {
			this.showProviderNames();
		}


		/// <summary>
		/// When user selects one entry in the list of providers, all data fields are automatically filled with that
		/// provider's data
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listBoxProviderNames_SelectedIndexChanged(object sender, System.EventArgs e) {
			string providerId = this.numericUpDownProviderId.Value.ToString ();
			// ClearSelected also raises this event, with a null SelectedItem; the guard leaves the
			// boxes untouched then.
			if (this.listBoxProviderNames.SelectedItem != null) {
				this.clearTextBoxes ();
				ProviderInfo pi = (ProviderInfo)this.listBoxProviderNames.SelectedItem;
				if (pi != null) {
					this.textBoxProviderIdChange.Text = pi.ID;
					this.textBoxProviderNameChange.Text = pi.Name;
					this.textBoxAPNChange.Text = pi.APN;
					this.textBoxUserChange.Text = pi.User;
					this.textBoxPasswordChange.Text = pi.Password;
					this.textBoxDNS1Change.Text = pi.DNS1;
					this.textBoxDNS2Change.Text = pi.DNS2;
					this.textBoxDialStr.Text = pi.DialStr;
				}
			}
		}


		/// <summary>
		/// Event handler for notification that the provider list has changed; the dialogs just refreshes by 
		/// calling FillProviders ().
		/// </summary>
		private void OnProviderListRefreshed () {
			this.FillProviders ();
		}


		/// <summary>
		/// Empty all change textboxes
		/// </summary>
		private void clearTextBoxes () {
			this.textBoxProviderIdChange.Text = "";
			this.textBoxProviderNameChange.Text = "";
			this.textBoxAPNChange.Text = "";
			this.textBoxUserChange.Text = "";
			this.textBoxPasswordChange.Text = "";
			this.textBoxDNS1Change.Text = "";
			this.textBoxDNS2Change.Text = "";
			this.textBoxDialStr.Text = "";
		}


		/// <summary>
		/// Event handler: Fill all textboxes form the changes panel into a provider info object and call
		/// the provider list removeProviderInfo method.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonRemove_Click(object sender, System.EventArgs e) {
			ProviderInfo newPi = new ProviderInfo ();
			newPi.ID = this.textBoxProviderIdChange.Text;
			newPi.Name = this.textBoxProviderNameChange.Text;
			newPi.APN = this.textBoxAPNChange.Text;
			newPi.User = this.textBoxUserChange.Text;
			newPi.Password = this.textBoxPasswordChange.Text;
			newPi.DNS1 = this.textBoxDNS1Change.Text;
			newPi.DNS2 = this.textBoxDNS2Change.Text;
			newPi.DialStr = this.textBoxDialStr.Text;
			// lastPI is replaced even when the ID is empty, so the next FillProviders uses this
			// entry.
			this.lastPI = newPi;
			// An empty ID text box makes the click do nothing beyond updating lastPI.
			if (newPi.ID.Length > 0) {
				this.buttonAdd.Enabled = false;
				this.buttonRemove.Enabled = false; // To avoid a notification loop we disable both buttons while list is beeing refreshed
				bool ok = ProviderList.deleteProviderInfo (newPi);
				if (ok) {
					// The text boxes are cleared only when the deletion succeeded; otherwise the
					// entered data stays for correction.
					this.clearTextBoxes ();
				}
				// Rebuilds the all-providers list directly after the delete.
				this.showAllProviderNames ();
				this.buttonAdd.Enabled = true;
				this.buttonRemove.Enabled = true;
			}
		}


		/// <summary>
		/// Event handler: Fill all textboxes form the changes panel into a provider info object and call
		/// the provider list addProviderInfo method.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonAdd_Click(object sender, System.EventArgs e) {
			ProviderInfo newPi = new ProviderInfo ();
			newPi.ID = this.textBoxProviderIdChange.Text;
			newPi.Name = this.textBoxProviderNameChange.Text;
			newPi.APN = this.textBoxAPNChange.Text;
			newPi.User = this.textBoxUserChange.Text;
			newPi.Password = this.textBoxPasswordChange.Text;
			newPi.DNS1 = this.textBoxDNS1Change.Text;
			newPi.DNS2 = this.textBoxDNS2Change.Text;
			newPi.DialStr = this.textBoxDialStr.Text;
			this.lastPI = newPi;
			if (newPi.ID.Length > 0) {
				this.buttonAdd.Enabled = false;
				this.buttonRemove.Enabled = false; // To avoid a notification loop we disable both buttons while list is beeing refreshed
				// The result is not used. This handler does not redraw the lists; they change only
				// through OnProviderListRefreshed calling FillProviders.
				bool ok = ProviderList.addProviderInfo (newPi);
				this.buttonAdd.Enabled = true;
				this.buttonRemove.Enabled = true;
			}
		}


		/// <summary>
		/// Event handler for change in edit checkBox: Enlarges or shrinks the dialog accordingly,
		/// making editing providers possible in the enlargened dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBoxEdit_CheckStateChanged(object sender, System.EventArgs e) {
			// Both modes are 398 pixels high; edit mode widens the form from 468 to 691 pixels.
			if (this.checkBoxEdit.Checked) {
				this.Size = new Size (NewNetProvider.WidthEditMode, NewNetProvider.HeightEditMode);
			} else {
				this.Size = new Size (this.WidthDefaultMode, this.HeightDefaultMode);
			}
		}


		/// <summary>
		/// Event handler for change in list of all providers: Updates the default list accordingly
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listBoxAllProviderNames_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (listBoxAllProviderNames.SelectedItem != null) {
				ProviderInfo pi = (ProviderInfo)listBoxAllProviderNames.SelectedItem;
				if (pi != null) {
					// Setting Value raises ValueChanged, so the per-ID list switches to this
					// entry's ID. A non-numeric ID or one above 999999 throws here; the catch
					// leaves the shown ID and its list as they were.
					try {
						this.numericUpDownProviderId.Value = Convert.ToInt32 (pi.ID);
					} catch {
						// Nothing to do
					}
				}
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing) {
			// components is disposed only when disposing is true and it is not null; base.Dispose
			// then releases the form itself.
			if (disposing && this.components != null) {
				this.components.Dispose ();
			}
			base.Dispose (disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Creates the controls and applies their localized properties from the form's resources.
		/// It caps the ID control at 999999 and wires every event handler used above.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager (typeof (NewNetProvider));
			this.buttonOK = new Button ();
			this.buttonAbort = new Button ();
			this.numericUpDownProviderId = new NumericUpDown ();
			this.labelProviderName = new Label ();
			this.labelProvoderId = new Label ();
			this.textBoxAPNChange = new TextBox ();
			this.labelAPNChange = new Label ();
			this.labelPasswordChange = new Label ();
			this.labelUserChange = new Label ();
			this.labelDNS2Change = new Label ();
			this.labelDNS1Change = new Label ();
			this.textBoxDNS2Change = new TextBox ();
			this.textBoxDNS1Change = new TextBox ();
			this.textBoxPasswordChange = new TextBox ();
			this.textBoxUserChange = new TextBox ();
			this.listBoxProviderNames = new ListBox ();
			this.groupBoxChange = new GroupBox ();
			this.labelDialStr = new Label ();
			this.textBoxDialStr = new TextBox ();
			this.buttonRemove = new Button ();
			this.textBoxProviderIdChange = new TextBox ();
			this.labelProviderIdChange = new Label ();
			this.textBoxProviderNameChange = new TextBox ();
			this.labelProviderNameChange = new Label ();
			this.buttonAdd = new Button ();
			this.groupBoxChoice = new GroupBox ();
			this.labelAllProviderName = new Label ();
			this.listBoxAllProviderNames = new ListBox ();
			this.checkBoxEdit = new CheckBox ();
			((ISupportInitialize)(this.numericUpDownProviderId)).BeginInit ();
			this.groupBoxChange.SuspendLayout ();
			this.groupBoxChoice.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = null;
			this.buttonOK.AccessibleName = null;
			resources.ApplyResources (this.buttonOK, "buttonOK");
			this.buttonOK.BackgroundImage = null;
			this.buttonOK.Font = null;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler (this.button1_Click);
			// 
			// buttonAbort
			// 
			this.buttonAbort.AccessibleDescription = null;
			this.buttonAbort.AccessibleName = null;
			resources.ApplyResources (this.buttonAbort, "buttonAbort");
			this.buttonAbort.BackgroundImage = null;
			this.buttonAbort.Font = null;
			this.buttonAbort.Name = "buttonAbort";
			this.buttonAbort.UseVisualStyleBackColor = true;
			this.buttonAbort.Click += new EventHandler (this.button2_Click);
			// 
			// numericUpDownProviderId
			// 
			this.numericUpDownProviderId.AccessibleDescription = null;
			this.numericUpDownProviderId.AccessibleName = null;
			resources.ApplyResources (this.numericUpDownProviderId, "numericUpDownProviderId");
			this.numericUpDownProviderId.Font = null;
			this.numericUpDownProviderId.Maximum = new decimal (new int[] { 999999, 0, 0, 0 });
			this.numericUpDownProviderId.Name = "numericUpDownProviderId";
			this.numericUpDownProviderId.ValueChanged += new EventHandler (this.numericUpDown1_ValueChanged);
			// 
			// labelProviderName
			// 
			this.labelProviderName.AccessibleDescription = null;
			this.labelProviderName.AccessibleName = null;
			resources.ApplyResources (this.labelProviderName, "labelProviderName");
			this.labelProviderName.Font = null;
			this.labelProviderName.Name = "labelProviderName";
			// 
			// labelProvoderId
			// 
			this.labelProvoderId.AccessibleDescription = null;
			this.labelProvoderId.AccessibleName = null;
			resources.ApplyResources (this.labelProvoderId, "labelProvoderId");
			this.labelProvoderId.Font = null;
			this.labelProvoderId.Name = "labelProvoderId";
			// 
			// textBoxAPNChange
			// 
			this.textBoxAPNChange.AccessibleDescription = null;
			this.textBoxAPNChange.AccessibleName = null;
			resources.ApplyResources (this.textBoxAPNChange, "textBoxAPNChange");
			this.textBoxAPNChange.BackgroundImage = null;
			this.textBoxAPNChange.Font = null;
			this.textBoxAPNChange.Name = "textBoxAPNChange";
			// 
			// labelAPNChange
			// 
			this.labelAPNChange.AccessibleDescription = null;
			this.labelAPNChange.AccessibleName = null;
			resources.ApplyResources (this.labelAPNChange, "labelAPNChange");
			this.labelAPNChange.Font = null;
			this.labelAPNChange.Name = "labelAPNChange";
			// 
			// labelPasswordChange
			// 
			this.labelPasswordChange.AccessibleDescription = null;
			this.labelPasswordChange.AccessibleName = null;
			resources.ApplyResources (this.labelPasswordChange, "labelPasswordChange");
			this.labelPasswordChange.Font = null;
			this.labelPasswordChange.Name = "labelPasswordChange";
			// 
			// labelUserChange
			// 
			this.labelUserChange.AccessibleDescription = null;
			this.labelUserChange.AccessibleName = null;
			resources.ApplyResources (this.labelUserChange, "labelUserChange");
			this.labelUserChange.Font = null;
			this.labelUserChange.Name = "labelUserChange";
			// 
			// labelDNS2Change
			// 
			this.labelDNS2Change.AccessibleDescription = null;
			this.labelDNS2Change.AccessibleName = null;
			resources.ApplyResources (this.labelDNS2Change, "labelDNS2Change");
			this.labelDNS2Change.Font = null;
			this.labelDNS2Change.Name = "labelDNS2Change";
			// 
			// labelDNS1Change
			// 
			this.labelDNS1Change.AccessibleDescription = null;
			this.labelDNS1Change.AccessibleName = null;
			resources.ApplyResources (this.labelDNS1Change, "labelDNS1Change");
			this.labelDNS1Change.Font = null;
			this.labelDNS1Change.Name = "labelDNS1Change";
			// 
			// textBoxDNS2Change
			// 
			this.textBoxDNS2Change.AccessibleDescription = null;
			this.textBoxDNS2Change.AccessibleName = null;
			resources.ApplyResources (this.textBoxDNS2Change, "textBoxDNS2Change");
			this.textBoxDNS2Change.BackgroundImage = null;
			this.textBoxDNS2Change.Font = null;
			this.textBoxDNS2Change.Name = "textBoxDNS2Change";
			// 
			// textBoxDNS1Change
			// 
			this.textBoxDNS1Change.AccessibleDescription = null;
			this.textBoxDNS1Change.AccessibleName = null;
			resources.ApplyResources (this.textBoxDNS1Change, "textBoxDNS1Change");
			this.textBoxDNS1Change.BackgroundImage = null;
			this.textBoxDNS1Change.Font = null;
			this.textBoxDNS1Change.Name = "textBoxDNS1Change";
			// 
			// textBoxPasswordChange
			// 
			this.textBoxPasswordChange.AccessibleDescription = null;
			this.textBoxPasswordChange.AccessibleName = null;
			resources.ApplyResources (this.textBoxPasswordChange, "textBoxPasswordChange");
			this.textBoxPasswordChange.BackgroundImage = null;
			this.textBoxPasswordChange.Font = null;
			this.textBoxPasswordChange.Name = "textBoxPasswordChange";
			// 
			// textBoxUserChange
			// 
			this.textBoxUserChange.AccessibleDescription = null;
			this.textBoxUserChange.AccessibleName = null;
			resources.ApplyResources (this.textBoxUserChange, "textBoxUserChange");
			this.textBoxUserChange.BackgroundImage = null;
			this.textBoxUserChange.Font = null;
			this.textBoxUserChange.Name = "textBoxUserChange";
			// 
			// listBoxProviderNames
			// 
			this.listBoxProviderNames.AccessibleDescription = null;
			this.listBoxProviderNames.AccessibleName = null;
			resources.ApplyResources (this.listBoxProviderNames, "listBoxProviderNames");
			this.listBoxProviderNames.BackgroundImage = null;
			this.listBoxProviderNames.Font = null;
			this.listBoxProviderNames.FormattingEnabled = true;
			this.listBoxProviderNames.Name = "listBoxProviderNames";
			this.listBoxProviderNames.SelectedIndexChanged += new EventHandler (this.listBoxProviderNames_SelectedIndexChanged);
			// 
			// groupBoxChange
			// 
			this.groupBoxChange.AccessibleDescription = null;
			this.groupBoxChange.AccessibleName = null;
			resources.ApplyResources (this.groupBoxChange, "groupBoxChange");
			this.groupBoxChange.BackgroundImage = null;
			this.groupBoxChange.Controls.Add (this.labelDialStr);
			this.groupBoxChange.Controls.Add (this.textBoxDialStr);
			this.groupBoxChange.Controls.Add (this.buttonRemove);
			this.groupBoxChange.Controls.Add (this.textBoxProviderIdChange);
			this.groupBoxChange.Controls.Add (this.textBoxDNS1Change);
			this.groupBoxChange.Controls.Add (this.labelProviderIdChange);
			this.groupBoxChange.Controls.Add (this.labelPasswordChange);
			this.groupBoxChange.Controls.Add (this.textBoxProviderNameChange);
			this.groupBoxChange.Controls.Add (this.labelAPNChange);
			this.groupBoxChange.Controls.Add (this.labelProviderNameChange);
			this.groupBoxChange.Controls.Add (this.textBoxDNS2Change);
			this.groupBoxChange.Controls.Add (this.buttonAdd);
			this.groupBoxChange.Controls.Add (this.labelUserChange);
			this.groupBoxChange.Controls.Add (this.labelDNS1Change);
			this.groupBoxChange.Controls.Add (this.textBoxAPNChange);
			this.groupBoxChange.Controls.Add (this.labelDNS2Change);
			this.groupBoxChange.Controls.Add (this.textBoxPasswordChange);
			this.groupBoxChange.Controls.Add (this.textBoxUserChange);
			this.groupBoxChange.Font = null;
			this.groupBoxChange.Name = "groupBoxChange";
			this.groupBoxChange.TabStop = false;
			// 
			// labelDialStr
			// 
			this.labelDialStr.AccessibleDescription = null;
			this.labelDialStr.AccessibleName = null;
			resources.ApplyResources (this.labelDialStr, "labelDialStr");
			this.labelDialStr.Font = null;
			this.labelDialStr.Name = "labelDialStr";
			// 
			// textBoxDialStr
			// 
			this.textBoxDialStr.AccessibleDescription = null;
			this.textBoxDialStr.AccessibleName = null;
			resources.ApplyResources (this.textBoxDialStr, "textBoxDialStr");
			this.textBoxDialStr.BackgroundImage = null;
			this.textBoxDialStr.Font = null;
			this.textBoxDialStr.Name = "textBoxDialStr";
			// 
			// buttonRemove
			// 
			this.buttonRemove.AccessibleDescription = null;
			this.buttonRemove.AccessibleName = null;
			resources.ApplyResources (this.buttonRemove, "buttonRemove");
			this.buttonRemove.BackgroundImage = null;
			this.buttonRemove.Font = null;
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new EventHandler (this.buttonRemove_Click);
			// 
			// textBoxProviderIdChange
			// 
			this.textBoxProviderIdChange.AccessibleDescription = null;
			this.textBoxProviderIdChange.AccessibleName = null;
			resources.ApplyResources (this.textBoxProviderIdChange, "textBoxProviderIdChange");
			this.textBoxProviderIdChange.BackgroundImage = null;
			this.textBoxProviderIdChange.Font = null;
			this.textBoxProviderIdChange.Name = "textBoxProviderIdChange";
			// 
			// labelProviderIdChange
			// 
			this.labelProviderIdChange.AccessibleDescription = null;
			this.labelProviderIdChange.AccessibleName = null;
			resources.ApplyResources (this.labelProviderIdChange, "labelProviderIdChange");
			this.labelProviderIdChange.Font = null;
			this.labelProviderIdChange.Name = "labelProviderIdChange";
			// 
			// textBoxProviderNameChange
			// 
			this.textBoxProviderNameChange.AccessibleDescription = null;
			this.textBoxProviderNameChange.AccessibleName = null;
			resources.ApplyResources (this.textBoxProviderNameChange, "textBoxProviderNameChange");
			this.textBoxProviderNameChange.BackgroundImage = null;
			this.textBoxProviderNameChange.Font = null;
			this.textBoxProviderNameChange.Name = "textBoxProviderNameChange";
			// 
			// labelProviderNameChange
			// 
			this.labelProviderNameChange.AccessibleDescription = null;
			this.labelProviderNameChange.AccessibleName = null;
			resources.ApplyResources (this.labelProviderNameChange, "labelProviderNameChange");
			this.labelProviderNameChange.Font = null;
			this.labelProviderNameChange.Name = "labelProviderNameChange";
			// 
			// buttonAdd
			// 
			this.buttonAdd.AccessibleDescription = null;
			this.buttonAdd.AccessibleName = null;
			resources.ApplyResources (this.buttonAdd, "buttonAdd");
			this.buttonAdd.BackgroundImage = null;
			this.buttonAdd.Font = null;
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new EventHandler (this.buttonAdd_Click);
			// 
			// groupBoxChoice
			// 
			this.groupBoxChoice.AccessibleDescription = null;
			this.groupBoxChoice.AccessibleName = null;
			resources.ApplyResources (this.groupBoxChoice, "groupBoxChoice");
			this.groupBoxChoice.BackgroundImage = null;
			this.groupBoxChoice.Controls.Add (this.labelAllProviderName);
			this.groupBoxChoice.Controls.Add (this.listBoxAllProviderNames);
			this.groupBoxChoice.Controls.Add (this.checkBoxEdit);
			this.groupBoxChoice.Controls.Add (this.numericUpDownProviderId);
			this.groupBoxChoice.Controls.Add (this.labelProviderName);
			this.groupBoxChoice.Controls.Add (this.listBoxProviderNames);
			this.groupBoxChoice.Controls.Add (this.labelProvoderId);
			this.groupBoxChoice.Font = null;
			this.groupBoxChoice.Name = "groupBoxChoice";
			this.groupBoxChoice.TabStop = false;
			// 
			// labelAllProviderName
			// 
			this.labelAllProviderName.AccessibleDescription = null;
			this.labelAllProviderName.AccessibleName = null;
			resources.ApplyResources (this.labelAllProviderName, "labelAllProviderName");
			this.labelAllProviderName.Font = null;
			this.labelAllProviderName.Name = "labelAllProviderName";
			// 
			// listBoxAllProviderNames
			// 
			this.listBoxAllProviderNames.AccessibleDescription = null;
			this.listBoxAllProviderNames.AccessibleName = null;
			resources.ApplyResources (this.listBoxAllProviderNames, "listBoxAllProviderNames");
			this.listBoxAllProviderNames.BackgroundImage = null;
			this.listBoxAllProviderNames.Font = null;
			this.listBoxAllProviderNames.FormattingEnabled = true;
			this.listBoxAllProviderNames.Name = "listBoxAllProviderNames";
			this.listBoxAllProviderNames.SelectedIndexChanged += new EventHandler (this.listBoxAllProviderNames_SelectedIndexChanged);
			// 
			// checkBoxEdit
			// 
			this.checkBoxEdit.AccessibleDescription = null;
			this.checkBoxEdit.AccessibleName = null;
			resources.ApplyResources (this.checkBoxEdit, "checkBoxEdit");
			this.checkBoxEdit.BackgroundImage = null;
			this.checkBoxEdit.Font = null;
			this.checkBoxEdit.Name = "checkBoxEdit";
			this.checkBoxEdit.UseVisualStyleBackColor = true;
			this.checkBoxEdit.CheckStateChanged += new EventHandler (this.checkBoxEdit_CheckStateChanged);
			// 
			// NewNetProvider
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources (this, "$this");
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.BackgroundImage = null;
			this.Controls.Add (this.groupBoxChoice);
			this.Controls.Add (this.groupBoxChange);
			this.Controls.Add (this.buttonAbort);
			this.Controls.Add (this.buttonOK);
			this.Font = null;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.Name = "NewNetProvider";
			this.ShowIcon = false;
			((ISupportInitialize)(this.numericUpDownProviderId)).EndInit ();
			this.groupBoxChange.ResumeLayout (false);
			this.groupBoxChange.PerformLayout ();
			this.groupBoxChoice.ResumeLayout (false);
			this.groupBoxChoice.PerformLayout ();
			this.ResumeLayout (false);
		}
		#endregion
	}
}
