using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Asks for the OBIS number of a meter value to add to a push profile: one of the known meter
    /// values (PathList) or one typed in (12 hex digits, "0x" in front optional). OK raises OnOK
    /// with the number in the "0x..." form.
    /// </summary>
    public class AddObisMetervalue : Form
    {
        public delegate void OnOKDelegate(string ObisId);
        public event OnOKDelegate OnOK;

        private static readonly Regex regexObis = new Regex(@"^(0x)?[0-9A-Fa-f]{12}$");
        private readonly ComboBox comboBoxObis = new ComboBox();

        public AddObisMetervalue()
        {
            bool de = CommonResources.CurrentLanguageID != Languages.EN;
            Text = de ? "Zählerwert hinzufügen" : "Add meter value";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 90);

            Label label = new Label() { Text = "OBIS", Location = new Point(12, 15), Width = 60 };
            comboBoxObis.SetBounds(80, 12, 268, 21);
            foreach (MeterValueText value in PathList.CollectorValueDict.Values)
                comboBoxObis.Items.Add(value.Obis_Id);

            Button buttonOk = new Button() { Text = "OK", Location = new Point(192, 52), Width = 75 };
            Button buttonCancel = new Button() { Text = de ? "Abbrechen" : "Cancel", Location = new Point(273, 52), Width = 75, DialogResult = DialogResult.Cancel };
            buttonOk.Click += buttonOk_Click;
            Controls.AddRange(new Control[] { label, comboBoxObis, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string obis = comboBoxObis.Text.Trim();
            if (!regexObis.IsMatch(obis))
            {
                comboBoxObis.BackColor = Color.Orange;
                return;
            }
            if (!obis.StartsWith("0x")) obis = "0x" + obis;
            if (OnOK != null) OnOK(obis.Substring(0, 2) + obis.Substring(2).ToUpper());
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
