/*
 * Runs the program's admin wizards end to end against a MucDevice.Server on a loopback port. The
 * ConnectedProgram fixture writes a temporary device file with one extra parameter, starts the
 * server and opens the main window. It then logs in through the window's connection form, reaching
 * private fields by reflection. Each test creates a wizard by its type name, pumps the window's
 * messages until the page leaves WAITING, and reads or edits controls found by name. The fixture
 * and its server are shared by all tests of the class, so values one test writes to the device can
 * be seen by the others.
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

namespace MUCcontrol.AdminPages.Tests
{
    /// <summary>
    /// The main window, started from its folder, connected over LAN to the stand-in MUC on loopback,
    /// with the start values of its data file and a status word. Runs under Xvfb.
    /// </summary>
    public class ConnectedProgram : IDisposable
    {
        public readonly FormMSCfg Form;
        public readonly MUC_Device Muc;
        private readonly MucDevice.Server server;
        private readonly int port;

        public ConnectedProgram()
        {
            string data = Path.GetTempFileName(), dir = Path.GetDirectoryName(typeof(ConnectedProgram).Assembly.Location);
            // The appended parameter line gives the value 4660 that Status_IsRead expects in the
            // status word box.
            File.WriteAllText(data, File.ReadAllText(Path.Combine(dir, "device.txt")) +
                "\npar 810060050000 uint 4660\n");
            // Binding to port 0 lets the system pick a free port; the listener is stopped again so
            // the server can bind that port itself.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Device.Load reads the temporary file here, so it may only be deleted on the next
            // line, after loading.
            server = new MucDevice.Server(MucDevice.Device.Load(data), port, null);
            File.Delete(data);
            server.Start();

            Environment.CurrentDirectory = dir; // the program reads its events.csv there
            Form = new FormMSCfg();
            Form.Show();
            // Handles the messages raised by Show before reflection reads the window's fields.
            Application.DoEvents();
            // This is the device object that Start later passes to every wizard it creates.
            Muc = (MUC_Device)typeof(FormMSCfg).GetField("MUC", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            Connect();
            // A non-empty firmware string is taken as the sign that the device information was
            // read; otherwise the fixture fails after 15 s.
            Assert.True(Pump(() => Muc.CurrentFirmware != ""), "the program did not connect to the stand-in");
        }

        /// <summary>
        /// Connects over the main window's connection form, as a user does.
        /// </summary>
        public void Connect()
        {
            Connection connection = (Connection)typeof(FormMSCfg).GetField("Verbindung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            connection.SwitchToConnectionSource(eConnectionSource.LAN);
            connection.textBoxAddress.Text = "127.0.0.1";
            connection.textBoxPort.Text = port.ToString();
            connection.textBoxUser.Text = "operator";
            connection.textBoxPassword.Text = "operator";
            // DoConnect is called directly instead of clicking the form's connect button.
            connection.DoConnect();
        }

        /// <summary>
        /// Lets the main window handle its messages until done (at most 15 s).
        /// </summary>
        public static bool Pump(Func<bool> done)
        {
            // The deadline uses the wall clock, polling every 10 ms while Application.DoEvents
            // handles the window's messages.
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // done() is checked once more after the loop, so a condition that became true on the
            // last pass still returns true.
            return done();
        }

        /// <summary>
        /// Creates and starts the wizard as the function tree does; its page once it is done.
        /// </summary>
        public UCtrlPage Start(string wizardName)
        {
            // The type is looked up by name in the main window's assembly under
            // MUCcontrol.Wizards, with Muc as the only constructor argument; an unknown name gives
            // a null type, and Activator then throws.
            Wizard wizard = (Wizard)Activator.CreateInstance(typeof(FormMSCfg).Assembly.GetType("MUCcontrol.Wizards." + wizardName), Muc);
            wizard.Start();
            Assert.True(Done(wizard.CurrentPage), wizardName + ": no answer");
            return wizard.CurrentPage;
        }

        /// <summary>
        /// The main window's device jobs, one row of its job grid each.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, MUCcontrol_DeviceHandler.DeviceJob> Jobs
        {
            // Returns the window's own dictionary, not a copy, so a caller that holds it sees jobs
            // added or removed later.
            get { return (System.Collections.Generic.Dictionary<string, MUCcontrol_DeviceHandler.DeviceJob>)typeof(FormMSCfg).GetField("deviceJobs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form); }
        }

        /// <summary>
        /// Any status other than WAITING ends the wait, so a page that ends in an error also counts
        /// as done.
        /// </summary>
        public static bool Done(UCtrlPage page)
        {
            return Pump(() => page.Status != UCtrlPage.eState.WAITING);
        }

        public void Dispose()
        {
            // The window is only hidden, not closed, before the server stops.
            Form.Hide();
            server.Stop();
        }
    }

    /// <summary>
    /// With IClassFixture, xUnit builds one ConnectedProgram and hands it to every test of this
    /// class.
    /// </summary>
    public class AdminPagesTests : IClassFixture<ConnectedProgram>
    {
        private readonly ConnectedProgram program;

        public AdminPagesTests(ConnectedProgram program)
        {
            this.program = program;
        }

        private static T Find<T>(Control page, string name) where T : Control
        {
            // Searches all nested controls; Single throws if no control or more than one control
            // has that name.
            return (T)page.Controls.Find(name, true).Single();
        }

        private static string Row(DataGridViewRow row)
        {
            // Joins the cell values with "|", and Convert.ToString turns a null value into "", so
            // a row reads like "MUC-LAN|2.310|active".
            return string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)));
        }

        private static void Click(UCtrlPage page, string button)
        {
            // Waits for the page after the click, so the device's answer has arrived before the
            // test goes on.
            Find<Button>(page, button).PerformClick();
            Assert.True(ConnectedProgram.Done(page));
        }

        [Fact]
        public void Status_IsRead_AndTheResetReachesTheDevice()
        {
            UCtrlPage status = program.Start("Wizard_Status");
            Assert.Equal("4660", Find<TextBox>(status, "textBoxStatusWord").Text);
            Assert.Equal("86400", Find<TextBox>(status, "textBoxSeconds").Text);

            // A new status page is opened after the reset, so the 0 it shows is read from the
            // device, not left over from the first page.
            Click(program.Start("Wizard_Status_reset"), "buttonReset");
            Assert.Equal("0", Find<TextBox>(program.Start("Wizard_Status"), "textBoxStatusWord").Text);
        }

        // the restart ends the program's link; the device stays reachable: connected again (the
        // device identified), it is read
        [Fact]
        public void Reset_RestartsTheDevice_WhichStaysReachable()
        {
            Click(program.Start("Wizard_MUC_reset"), "buttonReset");
            // The restart ends the link, which shows as Device_Connected turning false.
            Assert.True(ConnectedProgram.Pump(() => !CommonResources.Device_Connected), "the link did not end");
            program.Connect();
            // Here a non-empty ServerID is the sign that the connection is back.
            Assert.True(ConnectedProgram.Pump(() => program.Muc.ServerID != ""), "not connected again");
            Assert.Equal("86400", Find<TextBox>(program.Start("Wizard_Status"), "textBoxSeconds").Text);
        }

        // the logbook's entries of the last day are listed with their events' texts, each answer
        // taken once (the read ends and can be started again); erased, the logbook holds none
        [Fact]
        public void Logbook_IsRead_AndErased()
        {
            // The variable is captured by both lambdas, so text reads the grid of the page from
            // the latest read.
            UCtrlPage log = null;
            Func<string> read = () =>
            {
                log = program.Start("Wizard_Log");
                Label result = Find<Label>(log, "labelResult");
                // The logbook read is complete once its result label gets text; the page status is
                // not used for this.
                Assert.True(ConnectedProgram.Pump(() => result.Text != ""), "logbook: no answer");
                // An enabled read button shows the read has ended and can be started again.
                Assert.True(Find<Button>(log, "buttonRead").Enabled);
                return result.Text;
            };
            // Column 2 holds the event's text.
            Func<int, string> text = row => Convert.ToString(Find<DataGridView>(log, "dataGridViewLog").Rows[row].Cells[2].Value);
            Assert.Equal("2 Einträge gelesen.", read());
            Assert.Equal("Spannungsausfall", text(0));
            try
            {
                Languages.SwitchGlobalLanguage(Languages.EN);
                Assert.Equal("2 entries read.", read());
                Assert.Equal("IP-T access established", text(1));
            }
            finally { Languages.SwitchGlobalLanguage(Languages.DE); }
            Label erased = Find<Label>(program.Start("Wizard_Log_erase"), "labelResult");
            // The erase button is looked up from the label's parent control, searching all nested
            // controls.
            Find<Button>(erased.Parent, "buttonErase").PerformClick();
            Assert.True(ConnectedProgram.Pump(() => erased.Text != ""), "erase: no answer");
            Assert.Equal("Logbuch gelöscht.", erased.Text);
            Assert.Equal("0 Einträge gelesen.", read());
        }

        // opened after the status reset, the set-time page keeps the reset's job (and its row)
        [Fact]
        public void SetTime_WritesThePcTime()
        {
            UCtrlPage reset = program.Start("Wizard_Status_reset");
            UCtrlPage setTime = program.Start("Wizard_SetTime");
            // The reset page's job is still in the window's jobs after the set-time page has been
            // opened.
            Assert.Contains(program.Jobs.Values, j => j.PageReference == reset);
            Click(setTime, "buttonSet");
            // The time is parsed as "dd.MM.yyyy HH:mm:ss" with the current culture.
            DateTime shown = DateTime.ParseExact(Find<TextBox>(program.Start("Wizard_Status"), "textBoxUtcTime").Text, "dd.MM.yyyy HH:mm:ss", null);
            // The shown time is compared with the local clock: for example, shown 12:00:05 and now
            // 12:00:10 gives 5 s, inside -2 to 60.
            Assert.InRange((DateTime.Now - shown).TotalSeconds, -2, 60);
        }

        [Fact]
        public void Rights_AreRead_AndAChangedRightIsWritten()
        {
            UCtrlPage rights = program.Start("Wizard_Rights");
            DataGridView grid = Find<DataGridView>(rights, "dataGridViewRights");
            Assert.Equal("3|operator|0x0500153B01EC46|0x8181C78201FF|GeraeteIdentifikation_Root|True|False|False", Row(grid.Rows.Cast<DataGridViewRow>().Single()));
            // Cell 6 is the seventh value of the row, the middle one of "True|False|False", which
            // the re-read row must show as True.
            grid.Rows[0].Cells[6].Value = true;
            Click(rights, "buttonApply");
            grid = Find<DataGridView>(program.Start("Wizard_Rights"), "dataGridViewRights");
            Assert.Equal("3|operator|0x0500153B01EC46|0x8181C78201FF|GeraeteIdentifikation_Root|True|True|False", Row(grid.Rows.Cast<DataGridViewRow>().Single()));
        }

        [Fact]
        public void FirmwareList_IsRead_TheChosenFirmwareIsActivated()
        {
            UCtrlPage fw = program.Start("Wizard_FW_Management");
            DataGridView grid = Find<DataGridView>(fw, "dataGridViewFw");
            Assert.Equal("MUC-LAN|2.310|active", Row(grid.Rows.Cast<DataGridViewRow>().Single()));
            // Setting the current cell chooses the row that the activate button acts on.
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Click(fw, "buttonActivate");
            Assert.Equal("Aktivierung übernommen.", Find<Label>(fw, "labelResult").Text);
        }

        // a job cancelled in the job grid ("Abbrechen") ends in the device handler too: it leaves
        // the program's jobs, and its row the grid
        [Fact]
        public void CancelledJob_LeavesTheJobGrid()
        {
            UCtrlPage status = program.Start("Wizard_Status");
            // The status page's wizard is shown in the main window, with true as its second
            // argument, which gives it a job and a row in the job grid.
            typeof(FormMSCfg).GetMethod("showWizard", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program.Form, new object[] { status.getWizardRef(), true });
            var jobs = program.Jobs;
            MUCcontrol_DeviceHandler.DeviceJob job = jobs.Values.Single(j => j.PageReference == status);
            DataGridView grid = Find<DataGridView>(program.Form, "dataGridViewJobs");
            // The job holds its own grid row, which is selected alone so the cancel menu item acts
            // on it.
            DataGridViewRow row = (DataGridViewRow)job.GridReference;
            grid.ClearSelection();
            row.Selected = true;
            ((ToolStripMenuItem)typeof(FormMSCfg).GetField("toolStripMenuItemCancel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Form)).PerformClick();
            Assert.True(ConnectedProgram.Pump(() => !grid.Rows.Contains(row)), "the row stays");
            // jobs is the window's live dictionary, so removing the job shows here without reading
            // it again.
            Assert.DoesNotContain(job, jobs.Values);
        }

        [Fact]
        public void SummerWinter_IsWrittenAndReadBack_AnOutOfRangeValueIsRefused()
        {
            UC_ParamPage sw = (UC_ParamPage)program.Start("Wizard_SummerWinterTime");
            DataGridView grid = Find<DataGridView>(sw, "dataGridViewSW");
            // Cell 2 of the first row is the value this test changes, from 3 to 4.
            Assert.Equal("0x810000090B11|60|3|0|0|120", Row(grid.Rows[0]));
            grid.Rows[0].Cells[2].Value = "4";
            Assert.True(sw.Apply());
            Assert.True(ConnectedProgram.Done(sw));
            // A new page re-reads the device, so the 4 it shows was written by the previous Apply.
            Assert.Equal("4", Convert.ToString(Find<DataGridView>(program.Start("Wizard_SummerWinterTime"), "dataGridViewSW").Rows[0].Cells[2].Value));

            // The earlier page's grid is reused; 13 falls outside 1 to 12, so Apply returns false
            // and the page records an English message.
            grid.Rows[0].Cells[2].Value = "13";
            Assert.False(sw.Apply());
            Assert.Contains("only 1 to 12 allowed", sw.getUCtrlInfoRef().getLanguageItem("EN").msg);
        }
    }
}
