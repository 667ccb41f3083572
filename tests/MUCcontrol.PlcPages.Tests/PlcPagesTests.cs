/*
 * Runs a MucDevice server on a free loopback port with the values of device.txt, connects one real
 * main window to it over LAN, and lets every test class of the "Connected" collection share that
 * window. Each test opens a wizard by its type name, as the function tree would, then polls with
 * Pump while the window handles its messages until a control shows the expected value. A write is
 * checked by opening a fresh wizard, whose start reads the device again. Values written stay in
 * the device for later tests; the WAN interface test sets its value back at its end.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using CommonData;
using Xunit;

// The main window, the connection and the pages' static events are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MUCcontrol.PlcPages.Tests
{
    /// <summary>
    /// The main window connected over LAN to the stand-in MUC on loopback with the start values of
    /// its data file. Runs under Xvfb.
    /// </summary>
    public class ConnectedProgram : IDisposable
    {
        public readonly FormMSCfg Form;
        public readonly MUC_Device Muc;
        private readonly MucDevice.Server server;

        public ConnectedProgram()
        {
            // Port 0 lets the system pick a free port; the listener is stopped again at once so
            // the server can bind that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // device.txt is looked for next to the test assembly, so it must be copied to the
            // build output.
            server = new MucDevice.Server(MucDevice.Device.Load(Path.Combine(Path.GetDirectoryName(typeof(ConnectedProgram).Assembly.Location), "device.txt")), port, null);
            server.Start();

            Form = new FormMSCfg();
            Form.Show();
            // Lets the window finish showing before the connection form is filled in and used.
            Application.DoEvents();
            Connection connection = (Connection)typeof(FormMSCfg).GetField("Verbindung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            connection.SwitchToConnectionSource(eConnectionSource.LAN);
            connection.textBoxAddress.Text = "127.0.0.1";
            connection.textBoxPort.Text = port.ToString();
            connection.textBoxUser.Text = "operator";
            connection.textBoxPassword.Text = "operator";
            connection.DoConnect();
            Muc = (MUC_Device)typeof(FormMSCfg).GetField("MUC", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            // CurrentFirmware turns non-empty only once the device has answered, so it marks a
            // finished connect; after 15 s without it the whole collection fails.
            Assert.True(Pump(() => Muc.CurrentFirmware != ""), "the program did not connect to the stand-in");
        }

        /// <summary>
        /// Lets the main window handle its messages until done (at most 15 s).
        /// </summary>
        public static bool Pump(Func<bool> done)
        {
            // The deadline is wall-clock time, so a slow machine gets fewer checks but the same 15
            // s.
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                // The short sleep keeps the loop from spinning a core while the answer travels
                // over the socket.
                System.Threading.Thread.Sleep(10);
            }
            // Checked once more after the loop, so a condition that turns true in the last round
            // still counts; it returns false only when it never held.
            return done();
        }

        /// <summary>
        /// xUnit calls this once, after the last test class of the collection has run; the window
        /// is hidden, not closed.
        /// </summary>
        public void Dispose()
        {
            Form.Hide();
            server.Stop();
        }
    }

    /// <summary>
    /// The test classes of this assembly share one connected main window: the program's
    /// events are static, so a second window would take the first one's jobs.
    /// </summary>
    [CollectionDefinition("Connected")]
    public class ConnectedCollection : ICollectionFixture<ConnectedProgram> { }

    [Collection("Connected")]
    public class PlcPagesTests
    {
        private readonly ConnectedProgram program;

        public PlcPagesTests(ConnectedProgram program)
        {
            this.program = program;
        }

        internal static T Find<T>(Control page, string name) where T : Control
        {
            // Searches nested controls too; Single throws when the name matches no control or more
            // than one, so a typo fails loudly.
            return (T)page.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Creates and starts the wizard as the function tree does (its start reads the device).
        /// </summary>
        internal static UCtrlPage Open(ConnectedProgram program, string wizardName)
        {
            // The wizard type is looked up in the program's assembly under MUCcontrol.Wizards and
            // built with the connected MUC_Device; an unknown name makes GetType return null and
            // CreateInstance throw.
            Wizard wizard = (Wizard)Activator.CreateInstance(typeof(FormMSCfg).Assembly.GetType("MUCcontrol.Wizards." + wizardName), program.Muc);
            wizard.Start();
            // Returns while the read is still under way: callers must poll before relying on any
            // value.
            return wizard.CurrentPage;
        }

        /// <summary>
        /// Waits until the control of that name on a page of a newly started wizard shows value.
        /// </summary>
        private void Shows(string wizardName, string control, string value)
        {
            UCtrlPage page = Open(program, wizardName);
            Control c = Find<Control>(page, control);
            // The failure message quotes what the control showed at the end, which tells a wrong
            // value from no answer.
            Assert.True(ConnectedProgram.Pump(() => c.Text == value), wizardName + ": " + control + " shows \"" + c.Text + "\", not " + value);
        }

        private static void Click(UCtrlPage page, string button)
        {
            Button b = Find<Button>(page, button);
            // The button must first be enabled, which happens once the page's read is in.
            Assert.True(ConnectedProgram.Pump(() => b.Enabled), button + " stays off");
            b.PerformClick();
            // Turning enabled again is taken as the device's answer to the write.
            Assert.True(ConnectedProgram.Pump(() => b.Enabled), button + ": no answer");
        }

        [Fact]
        public void Plc_IsRead_AndAChangedTransmitPowerIsWritten()
        {
            Shows("Wizard_PLC", "textBoxPLCStatus_Dyn_SigQ", "80");
            Shows("Wizard_PLC", "textBoxPLC_UtilityID", "0x4711");
            UCtrlPage plc = Open(program, "Wizard_PLC");
            ComboBox power = Find<ComboBox>(plc, "comboBoxPLC_Sendeleistung");
            // 3 is the start value from device.txt; 5 is then written and read back by a fresh
            // wizard.
            Assert.True(ConnectedProgram.Pump(() => power.Text == "3"));
            power.Text = "5";
            Click(plc, "button1");
            Shows("Wizard_PLC", "comboBoxPLC_Sendeleistung", "5");
        }

        [Fact]
        public void PlcNetwork_IsRead_AndAChangedValueIsWritten()
        {
            UCtrlPage net = Open(program, "Wizard_DC_PLC");
            NumericUpDown size = Find<NumericUpDown>(net, "numericUpDownPLC_networkSizeMax");
            Assert.True(ConnectedProgram.Pump(() => size.Value == 250));
            Assert.True(Find<CheckBox>(net, "checkBoxPLC_compression").Checked);
            size.Value = 300;
            Click(net, "button1");
            // A NumericUpDown's Text shows its value, so 300 is compared as the string "300".
            Shows("Wizard_DC_PLC", "numericUpDownPLC_networkSizeMax", "300");
        }

        [Fact]
        public void PlcStatus_ShowsTheRemainingConnectsAndTheEndOfSynchronisation()
        {
            Shows("Wizard_DC_PLC_Status", "textBox1", "3");
            Shows("Wizard_DC_PLC_Status", "textBox2", "240");
        }

        [Fact]
        public void PlcTopology_IsReadAndShownByLevel()
        {
            UCtrlPage topo = Open(program, "Wizard_PLC_Topo");
            Click(topo, "buttonRead");
            Form shown = null;
            // The topology opens in its own DisplayPlcTopo window, found among the open forms; the
            // lambda stores it in shown for the checks below.
            Assert.True(ConnectedProgram.Pump(() => (shown = Application.OpenForms.OfType<DisplayPlcTopo>().FirstOrDefault()) != null), "no topology shown");
            DataGridView grid = Find<DataGridView>(shown, "dataGridView1");
            // Rows whose first cell is empty are skipped; each remaining row gives its first two
            // cells joined by "|", for example "02|1".
            string[] levels = grid.Rows.Cast<DataGridViewRow>().Where(r => Convert.ToString(r.Cells[0].Value) != "").Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value).ToArray();
            Assert.Equal(new[] { "01|1", "02|1", "03|0" }, levels.Take(3));
            // Closed so a later search of the open forms finds no leftover window.
            shown.Close();
        }

        // the time offset it also shows has no OBIS number in the program: it is neither read nor written
        [Fact]
        public void NtpForPlc_ShowsTheDeviceTime()
        {
            // The expected text is the device's seconds value converted from UTC to local time in
            // the page's format, so the test holds in any time zone.
            string utc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(1781000000).ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss");
            Shows("Wizard_NTP_PLC", "textBox6", utc);
        }

        [Fact]
        public void WanInterface_IsRead_AndTheMobileInterfaceIsWritten()
        {
            UCtrlPage wan = Open(program, "Wizard_WAN_IF");
            ComboBox wanIf = Find<ComboBox>(wan, "comboBox1");
            // Index 0 is LAN/DSL and index 1 the mobile interface, as the failure messages name
            // them.
            Assert.True(ConnectedProgram.Pump(() => wanIf.SelectedIndex == 0), "LAN/DSL not shown");
            wanIf.SelectedIndex = 1;
            Click(wan, "button1");
            Shows("Wizard_WAN_IF", "comboBox1", wanIf.Items[1].ToString());
            // and back: the device turns the mobile interface off again
            UCtrlPage back = Open(program, "Wizard_WAN_IF");
            ComboBox backIf = Find<ComboBox>(back, "comboBox1");
            Assert.True(ConnectedProgram.Pump(() => backIf.SelectedIndex == 1), "GSM/GPRS not shown");
            // Setting index 0 back leaves the device as later tests expect it.
            backIf.SelectedIndex = 0;
            Click(back, "button1");
            Shows("Wizard_WAN_IF", "comboBox1", wanIf.Items[0].ToString());
        }

        [Fact]
        public void PlcFirmware_ReadoutIsStarted_AndTheNextPageShowsTheDevicesFirmware()
        {
            UCtrlPage trigger = Open(program, "Wizard_DC_PLCFw");
            Label state = Find<Label>(trigger, "label_Status");
            Assert.True(ConnectedProgram.Pump(() => state.Text == "inaktiv"), "readout state not shown");
            Find<Button>(trigger, "button_start").PerformClick();
            Assert.True(ConnectedProgram.Pump(() => state.Text == "aktiv"), "the start of the readout was not taken");
            Wizard wizard = trigger.getWizardRef();
            // The firmware list is on the wizard's next page, which fills once the readout is
            // active.
            DataGridView grid = Find<DataGridView>(wizard.getNextPage(), "dataGridView1");
            Assert.True(ConnectedProgram.Pump(() => grid.Rows.Count > 0), "no firmware list");
            // Empty cells are dropped before joining, so only the filled cells of the first row
            // are compared, in order.
            Assert.StartsWith("1|0x0A01A815743145040101|PLC-FW 1.20|kernel 3.1|", string.Join("|", grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).Where(v => v != "")));
        }
    }
}
