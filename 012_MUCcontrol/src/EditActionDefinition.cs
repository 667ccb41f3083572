/*
 * Dialog that edits one action. The constructor builds the rows and selects the first register
 * type last, which runs showRegType to label the rows and show the right ones. Setting
 * ActionProperty before ShowDialog loads a stored action into the fields. OK checks the hex fields
 * and prefixes them with "0x", then writes the chosen register branch into the action. It raises
 * OnOK before setting the dialog result and closing.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Edits an action definition of the switching programs: a "register on/off" action (type
    /// 0x8181C7A016FF) switching an external register (0x8181C7A01CFF: OBIS name, tariff
    /// information, retrigger period) or the total and tariff registers of an EDL40 meter
    /// (0x8181C7A01DFF), each with an optional target server ID. OK checks the fields, writes
    /// them into ActionProperty (a new one when none was given) and raises OnOK.
    /// </summary>
    public class EditActionDefinition : Form
    {
        /// <summary>
        /// Handlers of OnOK get the dialog itself and read the filled-in ActionProperty from it.
        /// </summary>
        public delegate void OnOKDelegate(EditActionDefinition caller);
        public event OnOKDelegate OnOK;

        public const string ACTION_REGISTER_ONOFF = "0x8181C7A016FF";
        public const string REGISTER_EXTERN = "0x8181C7A01CFF";
        public const string REGISTER_EDL40 = "0x8181C7A01DFF";

        // an OBIS number or server ID: hex digits, "0x" in front optional
        private static readonly Regex regexHex = new Regex(@"^(0x)?([0-9A-Fa-f]{2})+$");
        private readonly Color ColorError = Color.Orange;

        private ActionProperty _actionProperty;
        private readonly ComboBox comboBoxRegType = new ComboBox();
        private readonly TextBox textBoxServerId = new TextBox();
        private readonly TextBox textBoxName = new TextBox();
        private readonly TextBox textBoxTarifReg = new TextBox();
        private readonly NumericUpDown numericTarifInfo = new NumericUpDown();
        private readonly NumericUpDown numericRetrigger = new NumericUpDown();
        private readonly Label labelName = new Label();
        private readonly Label labelTarifReg = new Label();
        private readonly Label labelTarifInfo = new Label();
        private readonly Label labelRetrigger = new Label();

        public EditActionDefinition()
        {
            bool de = CommonResources.CurrentLanguageID != Languages.EN;
            Text = de ? "Aktionsdefinition" : "Action definition";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 250);

            comboBoxRegType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxRegType.Items.AddRange(new object[] { de ? "Register extern" : "External register", de ? "EDL40 Register" : "EDL40 registers" });
            comboBoxRegType.SelectedIndexChanged += delegate { showRegType(); };
            // Both maximums are set to the uint range, so the (uint) casts in buttonOk_Click
            // cannot overflow; the minimum stays at NumericUpDown's default of 0.
            numericTarifInfo.Maximum = uint.MaxValue;
            numericRetrigger.Maximum = uint.MaxValue;

            int y = 12;
            addRow(new Label() { Text = de ? "Registertyp" : "Register type" }, comboBoxRegType, ref y);
            addRow(new Label() { Text = de ? "Ziel-Server-ID" : "Target server ID" }, textBoxServerId, ref y);
            addRow(labelName, textBoxName, ref y);
            addRow(labelTarifReg, textBoxTarifReg, ref y);
            addRow(labelTarifInfo, numericTarifInfo, ref y);
            addRow(labelRetrigger, numericRetrigger, ref y);
            labelTarifInfo.Text = de ? "Tarifinformation" : "Tariff information";
            labelRetrigger.Text = de ? "Nachtriggerzeit (s)" : "Retrigger period (s)";

            Button buttonOk = new Button() { Text = "OK", Location = new Point(210, y + 8), Width = 75 };
            Button buttonCancel = new Button() { Text = de ? "Abbrechen" : "Cancel", Location = new Point(293, y + 8), Width = 75, DialogResult = DialogResult.Cancel };
            buttonOk.Click += buttonOk_Click;
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            // Set last so showRegType, run by SelectedIndexChanged, finds all labels and fields
            // already created and sets the name label's text.
            comboBoxRegType.SelectedIndex = 0;
        }

        private void addRow(Label label, Control input, ref int y)
        {
            label.SetBounds(12, y + 3, 140, 20);
            input.SetBounds(160, y, 208, 20);
            Controls.Add(label);
            Controls.Add(input);
            y += 30;
        }

        /// <summary>
        /// The action edited; set before ShowDialog to edit a stored one.
        /// </summary>
        public ActionProperty ActionProperty
        {
            get { return _actionProperty; }
            set
            {
                _actionProperty = value;
                if (value == null) return;
                // Both branches are loaded: server ID and name come from the chosen branch, while
                // the EDL40 tariff register and the external register's tariff information and
                // retrigger period are always filled, so switching the type shows stored values.
                ActionProperty.RegOnOff reg = value.RegisterOnOff;
                bool edl40 = reg.RegType == REGISTER_EDL40;
                // Changing the index runs showRegType, which shows the rows of the stored type.
                comboBoxRegType.SelectedIndex = edl40 ? 1 : 0;
                textBoxServerId.Text = edl40 ? reg.RegisterEDL40.ServerId : reg.RegisterExtern.ServerId;
                textBoxName.Text = edl40 ? reg.RegisterEDL40.NameTotalReg : reg.RegisterExtern.Name;
                textBoxTarifReg.Text = reg.RegisterEDL40.NameTarifReg;
                numericTarifInfo.Value = reg.RegisterExtern.TarifInformation;
                numericRetrigger.Value = reg.RegisterExtern.RetriggerPeriod;
            }
        }

        private void showRegType()
        {
            bool edl40 = comboBoxRegType.SelectedIndex == 1;
            bool de = CommonResources.CurrentLanguageID != Languages.EN;
            labelName.Text = edl40 ? (de ? "OBIS Summenregister" : "OBIS total register") : (de ? "OBIS Register" : "OBIS register");
            labelTarifReg.Text = de ? "OBIS Tarifregister" : "OBIS tariff register";
            labelTarifReg.Visible = textBoxTarifReg.Visible = edl40;
            // EDL40 uses the tariff register row; the external register uses the tariff
            // information and retrigger rows.
            labelTarifInfo.Visible = numericTarifInfo.Visible = !edl40;
            labelRetrigger.Visible = numericRetrigger.Visible = !edl40;
        }

        // an empty server ID is allowed (it is optional), the OBIS names are not
        private bool check(TextBox box, bool optional)
        {
            // An optional field may be blank; otherwise the trimmed text must be whole hex byte
            // pairs. For example, "1CFF" and "0x1CFF" pass, "1CF" (odd count) fails, and so does
            // "0X1C", since only a lowercase "0x" prefix is accepted.
            bool ok = (optional && box.Text.Trim() == "") || regexHex.IsMatch(box.Text.Trim());
            box.BackColor = ok ? SystemColors.Window : ColorError;
            return ok;
        }

        private static string hex(string text)
        {
            text = text.Trim();
            // "1CFF" becomes "0x1CFF"; "0x1CFF" and an empty server ID stay as they are.
            return text == "" || text.StartsWith("0x") ? text : "0x" + text;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            bool edl40 = comboBoxRegType.SelectedIndex == 1;
            // The non-short-circuit & runs every check, so each bad field is coloured at once
            // rather than only the first.
            bool ok = check(textBoxServerId, true) & check(textBoxName, false);
            if (edl40) ok &= check(textBoxTarifReg, false);
            if (!ok) return;

            // When no action was given, a new one is created; only an existing action is marked as
            // edited.
            bool isNew = _actionProperty == null;
            if (isNew) _actionProperty = new ActionProperty();
            ActionProperty.RegOnOff reg = _actionProperty.RegisterOnOff;
            _actionProperty.ActionType = ACTION_REGISTER_ONOFF;
            // Only the chosen branch is written, so the other branch keeps whatever values it had
            // before.
            if (edl40)
            {
                reg.RegType = REGISTER_EDL40;
                reg.RegisterEDL40.ServerId = hex(textBoxServerId.Text);
                reg.RegisterEDL40.NameTotalReg = hex(textBoxName.Text);
                reg.RegisterEDL40.NameTarifReg = hex(textBoxTarifReg.Text);
            }
            else
            {
                reg.RegType = REGISTER_EXTERN;
                reg.RegisterExtern.ServerId = hex(textBoxServerId.Text);
                reg.RegisterExtern.Name = hex(textBoxName.Text);
                reg.RegisterExtern.TarifInformation = (uint)numericTarifInfo.Value;
                reg.RegisterExtern.RetriggerPeriod = (uint)numericRetrigger.Value;
            }
            if (!isNew) _actionProperty.Status.Edited = true;

            // OnOK runs before the dialog result is set and the dialog closes.
            if (OnOK != null) OnOK(this);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
