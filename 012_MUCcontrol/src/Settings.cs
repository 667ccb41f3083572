/*
 * Builds the whole form in code, with a General tab at index 0 and a Connection tab at index 1.
 * The constructor leaves every input empty, so Init has to be called before the form is shown. OK
 * first checks both IP address boxes. It then writes every field back to CommonResources, saves,
 * and switches the global language only after saving. Cancel closes the form through its
 * DialogResult and changes no setting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The program's settings dialog (menu "Einstellungen"): language, the IPT master (address,
    /// port, gate name), the device's LAN address and port, the modem port and whether only one
    /// instance may run. OK takes them into CommonResources, saves them (Configuration.saveConfig)
    /// and switches the language when it changed.
    /// </summary>
    public class Settings : Form
    {
        /// <summary>
        /// Holds the two pages, and their order fixes the tab indices that Init accepts.
        /// </summary>
        private readonly TabControl tabs = new TabControl();
        private readonly ComboBox comboLanguage = new ComboBox();
        private readonly CheckBox checkSingleInstance = new CheckBox();
        private readonly TextBox textIptIP = new TextBox();
        private readonly NumericUpDown numericIptPort = new NumericUpDown();
        private readonly TextBox textIptGate = new TextBox();
        private readonly TextBox textTcpIP = new TextBox();
        private readonly NumericUpDown numericTcpPort = new NumericUpDown();
        private readonly TextBox textModemPort = new TextBox();

        public Settings()
        {
            // Any current language other than EN gives German captions. This matches Init, which
            // selects DE in the combo for every language except EN.
            bool de = CommonResources.CurrentLanguageID != Languages.EN;
            Text = de ? "Einstellungen" : "Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 230);

            tabs.SetBounds(8, 8, 384, 176);
            TabPage general = new TabPage(de ? "Allgemein" : "General");
            TabPage connection = new TabPage(de ? "Verbindung" : "Connection");
            tabs.TabPages.Add(general);
            tabs.TabPages.Add(connection);
            Controls.Add(tabs);

            comboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            comboLanguage.Items.AddRange(new object[] { Languages.DE, Languages.EN });
            checkSingleInstance.Text = de ? "Nur eine Instanz starten" : "Start one instance only";
            // NumericUpDown keeps its default Minimum of 0, so both port fields accept 0 to 65535.
            numericIptPort.Maximum = numericTcpPort.Maximum = 65535;
            // Rows stack from y = 10 in steps of 24, so the check box below the single language
            // row lands at y = 34.
            int y = 10;
            addRow(general, de ? "Sprache" : "Language", comboLanguage, ref y);
            checkSingleInstance.SetBounds(10, y, 300, 20);
            general.Controls.Add(checkSingleInstance);

            // Restarts at 10 for the second page, where the six rows take y from 10 up to 154.
            y = 10;
            addRow(connection, "IPT-Master IP", textIptIP, ref y);
            addRow(connection, "IPT-Master Port", numericIptPort, ref y);
            addRow(connection, "IPT Gate", textIptGate, ref y);
            addRow(connection, de ? "MUC IP (LAN)" : "MUC IP (LAN)", textTcpIP, ref y);
            addRow(connection, "MUC Port (LAN)", numericTcpPort, ref y);
            addRow(connection, de ? "Modem-Port" : "Modem port", textModemPort, ref y);

            Button buttonOk = new Button() { Text = "OK", Location = new Point(236, 196), Width = 75 };
            // Only Cancel carries a DialogResult, so it closes the form by itself; OK closes from
            // its handler, and only after the checks pass.
            Button buttonCancel = new Button() { Text = de ? "Abbrechen" : "Cancel", Location = new Point(317, 196), Width = 75, DialogResult = DialogResult.Cancel };
            buttonOk.Click += buttonOk_Click;
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Places a label at x 10 and its input at x 160 on row y. The label sits 3 pixels lower so
        /// its text lines up with the input. y then advances by 24 for the next row.
        /// </summary>
        private static void addRow(Control page, string label, Control input, ref int y)
        {
            Label l = new Label() { Text = label };
            l.SetBounds(10, y + 3, 140, 20);
            input.SetBounds(160, y, 200, 20);
            page.Controls.Add(l);
            page.Controls.Add(input);
            y += 24;
        }

        /// <summary>
        /// Shows the current settings, on the tab with that index, for the main window.
        /// </summary>
        public void Init(int tabIndex, Form mainWindow)
        {
            // An index outside the tab range leaves the selection as it is, which is the first tab
            // on a new form.
            if (tabIndex >= 0 && tabIndex < tabs.TabCount) tabs.SelectedIndex = tabIndex;
            comboLanguage.SelectedItem = CommonResources.CurrentLanguageID == Languages.EN ? Languages.EN : Languages.DE;
            checkSingleInstance.Checked = CommonResources.IsSingleInstance_MUCcontrol;
            textIptIP.Text = CommonResources.iptMaster_IP;
            // A Value outside Minimum to Maximum would throw ArgumentOutOfRangeException. So a
            // stored port such as 70000 is shown as 65535, and a negative one as 0.
            numericIptPort.Value = Math.Max(0, Math.Min(65535, CommonResources.iptMaster_Port));
            textIptGate.Text = CommonResources.iptMaster_Gatename;
            textTcpIP.Text = CommonResources.tcpServerIP;
            numericTcpPort.Value = Math.Max(0, Math.Min(65535, CommonResources.tcpServerPort));
            textModemPort.Text = CommonResources.modemComPort;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            System.Net.IPAddress ip;
            bool ok = true;
            // Both boxes are always checked because &= does not short-circuit. Each invalid box
            // turns orange, and a corrected one gets the window colour back.
            foreach (TextBox box in new[] { textIptIP, textTcpIP })
            {
                bool valid = System.Net.IPAddress.TryParse(box.Text.Trim(), out ip);
                box.BackColor = valid ? SystemColors.Window : Color.Orange;
                ok &= valid;
            }
            // With an invalid address nothing is stored and the dialog stays open for correction.
            if (!ok) return;

            string language = (string)comboLanguage.SelectedItem;
            CommonResources.IsSingleInstance_MUCcontrol = checkSingleInstance.Checked;
            CommonResources.iptMaster_IP = textIptIP.Text.Trim();
            CommonResources.iptMaster_Port = (int)numericIptPort.Value;
            CommonResources.iptMaster_Gatename = textIptGate.Text.Trim();
            CommonResources.tcpServerIP = textTcpIP.Text.Trim();
            CommonResources.tcpServerPort = (int)numericTcpPort.Value;
            CommonResources.modemComPort = textModemPort.Text.Trim();
            // Compared before CurrentLanguageID is overwritten, since afterwards the two would
            // always be equal.
            bool languageChanged = language != CommonResources.CurrentLanguageID;
            CommonResources.CurrentLanguageID = language;
            try
            {
                CommonData.Configuration.saveConfig();
            }
            catch (Exception ex)
            {
                // A failed save is only reported; the new values stay in CommonResources and the
                // dialog still closes with OK.
                MessageBox.Show(this, ex.Message, Text);
            }
            if (languageChanged) Languages.SwitchGlobalLanguage(language);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
