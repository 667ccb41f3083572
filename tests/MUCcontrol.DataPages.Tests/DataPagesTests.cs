using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using Xunit;

namespace MUCcontrol.DataPages.Tests
{
    /// <summary>
    /// The main window connected over LAN to the stand-in MUC on loopback, with the start values of
    /// its data file (among them the EDL meter of its meter list as a meter of its own behind it, a
    /// meter of the MUC's maker, whose meters the list opens without a licence) and what these
    /// pages address beyond it: a rule set (one server, a season program with a day program) and a
    /// static rule. Runs under Xvfb.
    /// </summary>
    public class ConnectedProgram : IDisposable
    {
        public const string MeterId = "01A815743145040102";
        /// <summary>The MUC's maker, as the meter list knows it.</summary>
        public const string Maker = "RENVOVEL";
        public readonly FormMSCfg Form;
        public readonly MUC_Device Muc;
        private readonly MucDevice.Device device;
        private readonly MucDevice.Server server;

        public ConnectedProgram()
        {
            string data = Path.GetTempFileName();
            File.WriteAllText(data, File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ConnectedProgram).Assembly.Location), "device.txt")) +
                "\npar 8181C7A001FF/8181C7A00101/8181C7A002FF/8181C7A00201 hex 01A815743145040102" +
                "\npar 8181C7A001FF/8181C7A00101/8181C7A003FF/8181C7A00301/8181C7A004FF uint 1781000000" +
                "\npar 8181C7A001FF/8181C7A00101/8181C7A003FF/8181C7A00301/8181C7A005FF bool False" +
                "\npar 8181C7A001FF/8181C7A00101/8181C7A003FF/8181C7A00301/8181C7A006FF/8181C7A00601/8181C7A00BFF/8181C7A00CFF uint 1" +
                "\npar 8181C7A001FF/8181C7A00101/8181C7A003FF/8181C7A00301/8181C7A006FF/8181C7A00601/8181C7A00BFF/8181C7A00DFF uint 127" +
                "\npar 8181C7A035FF/8181C7A03501/8181C7A03BFF bool True" +
                "\npar 8181C78620FF/8181C7862001/8181C78621FF bool True" +
                "\npar 8181C78620FF/8181C7862001/8181C78A83FF hex 8181C78611FF\n");
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            device = MucDevice.Device.Load(data);
            server = new MucDevice.Server(device, port, null);
            File.Delete(data);
            server.Start();

            Form = new FormMSCfg();
            Form.Show();
            Application.DoEvents();
            Connection connection = (Connection)typeof(FormMSCfg).GetField("Verbindung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            connection.SwitchToConnectionSource(eConnectionSource.LAN);
            connection.textBoxAddress.Text = "127.0.0.1";
            connection.textBoxPort.Text = port.ToString();
            connection.textBoxUser.Text = "operator";
            connection.textBoxPassword.Text = "operator";
            connection.DoConnect();
            Muc = (MUC_Device)typeof(FormMSCfg).GetField("MUC", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            Assert.True(Pump(() => Muc.CurrentFirmware != ""), "the program did not connect to the stand-in");
        }

        /// <summary>
        /// Lets the main window handle its messages until done (at most 10 s).
        /// </summary>
        public static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Creates and starts the wizard as the function tree does; its page.
        /// </summary>
        public T Start<T>(string wizardName) where T : UCtrlPage
        {
            Wizard wizard = (Wizard)Activator.CreateInstance(typeof(FormMSCfg).Assembly.GetType("MUCcontrol.Wizards." + wizardName), Muc);
            wizard.Start();
            return (T)wizard.CurrentPage;
        }

        /// <summary>
        /// The value the stand-in holds at path (OBIS numbers), as it answers a read of it.
        /// </summary>
        public string Held(params string[] path)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<SmlMessage><SmlMsgHeader><transactionId Type=\"data\" Value=\"0x01\"/></SmlMsgHeader><SmlGetProcParReq>" +
                "<username Type=\"data\" Value=\"operator\"/><password Type=\"data\" Value=\"operator\"/><parTreePath>" +
                string.Concat(path.Select(p => "<path_Entry Type=\"uint64\" Value=\"0x" + p + "\"/>")) + "</parTreePath></SmlGetProcParReq></SmlMessage>");
            XmlNode value = device.Answer(new System.Collections.Generic.List<XmlElement> { doc.DocumentElement })[0].SelectSingleNode("*/parTree/procParVal/value");
            if (value != null && value.SelectSingleNode(".//value") != null) value = value.SelectSingleNode(".//value"); // a time: its seconds
            return value == null ? null : ((XmlElement)value).GetAttribute("Value");
        }

        /// <summary>
        /// What the meter answers to a read (no login, as the program reads meters) or write of
        /// its value at obis: the value, or the attention number.
        /// </summary>
        public string Meter(string obis, string type = null, string value = null)
        {
            string body = type == null ? "SmlGetProcParReq" : "SmlSetProcParReq";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<SmlMessage><SmlMsgHeader><transactionId Type=\"data\" Value=\"0x01\"/></SmlMsgHeader><" + body + "><serverId Type=\"data\" Value=\"0x" + MeterId + "\"/>" +
                "<parTreePath><path_Entry Type=\"uint64\" Value=\"0x" + obis + "\"/></parTreePath>" +
                (type == null ? "" : "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x" + obis + "\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"" + type + "\" Value=\"" + value + "\"/></procParVal></parTree>") +
                "</" + body + "></SmlMessage>");
            XmlElement answer = device.Answer(new System.Collections.Generic.List<XmlElement> { doc.DocumentElement })[0];
            XmlElement v = (XmlElement)(answer.SelectSingleNode("*/parTree/procParVal/value") ?? answer.SelectSingleNode("*/attentionNo"));
            return v.GetAttribute("Value");
        }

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
    public class DataPagesTests
    {
        private readonly ConnectedProgram program;

        public DataPagesTests(ConnectedProgram program)
        {
            this.program = program;
        }

        internal static T Find<T>(Control page, string name) where T : Control
        {
            return (T)page.Controls.Find(name, true).Single();
        }

        internal static string Row(DataGridViewRow row)
        {
            return string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)));
        }

        private static bool Done(UCtrlPage page, params UCtrlPage.eState[] states)
        {
            return ConnectedProgram.Pump(() => states.Contains(page.Status));
        }

        [Fact]
        public void PushSecurity_IsRead_AndAChangedKeyIsWritten()
        {
            UCtrlPage page = program.Start<UCtrlPage>("Wizard_PushSecurity");
            Assert.True(Done(page, UCtrlPage.eState.FINISHED));
            DataGridView grid = Find<DataGridView>(page, "dataGridViewPS");
            Assert.Equal("1|push-target|0x000102030405060708090A0B0C0D0E0F", Row(grid.Rows.Cast<DataGridViewRow>().Single()));

            grid.Rows[0].Cells[2].Value = "0x0F0E0D0C0B0A09080706050403020100";
            Find<Button>(page, "button1").PerformClick();
            Assert.Equal(UCtrlPage.eState.EXECUTING, page.Status);
            Assert.True(Done(page, UCtrlPage.eState.FINISHED));

            page = program.Start<UCtrlPage>("Wizard_PushSecurity");
            Assert.True(Done(page, UCtrlPage.eState.FINISHED));
            Assert.Equal("1|push-target|0x0F0E0D0C0B0A09080706050403020100", Row(Find<DataGridView>(page, "dataGridViewPS").Rows[0]));
        }

        // a target's name with an ampersand: the page's saved data loads again with it
        [Fact]
        public void PushSecurity_ANameWithAnAmpersand_IsSavedAndLoadedAgain()
        {
            UCtrlPage page = program.Start<UCtrlPage>("Wizard_PushSecurity");
            Assert.True(Done(page, UCtrlPage.eState.FINISHED));
            DataGridView grid = Find<DataGridView>(page, "dataGridViewPS");
            grid.Rows[0].Cells[1].Value = "Mess & Service";

            StringWriter saved = new StringWriter();
            page.SaveData(saved);
            UC_PushSecurity loaded = new UC_PushSecurity("uc_PushSecurity", program.Muc);
            loaded.LoadData(saved.ToString());
            Assert.Equal("1|Mess & Service|0x000102030405060708090A0B0C0D0E0F", Row(Find<DataGridView>(loaded, "dataGridViewPS").Rows.Cast<DataGridViewRow>().Single()));
        }

        [Fact]
        public void EDLMeterList_ShowsTheMetersTheDeviceHolds()
        {
            UCtrlPage page = program.Start<UCtrlPage>("Wizard_EDLMeterList");
            Assert.True(Done(page, UCtrlPage.eState.RECEIVED));
            DataGridView grid = Find<DataGridView>(page, "dataGridView1");
            Assert.Equal("1|0x01A815743145040102||X|X|0x0500153B01EC46", Row(grid.Rows.Cast<DataGridViewRow>().Single()));
        }

        // the remote control's DEVICELIST (ARC): the list is read into the job's folder, as the
        // page's CSV export writes it, and the result reported
        [Fact]
        public void MeterList_IsReadIntoAFileForTheRemoteControl()
        {
            UCtrlPage page = program.Start<UCtrlPage>("Wizard_MeterList");
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            object[] report = null;
            page.onUCtrlPageToARCCtrlDelegate += cmds => report = cmds;
            try
            {
                page.sendARCCmdsToUsCtrl("READ_DEVLIST", dir);
                Assert.True(ConnectedProgram.Pump(() => report != null), "no report");
                Assert.Equal("OK", report[1]);
                Assert.Contains("'1',\t'0x01A815743145040102',", File.ReadAllText(Directory.GetFiles(dir).Single()));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Snapshot_IsCreated_AndReadIntoAFile()
        {
            UCtrlPage page = program.Start<UCtrlPage>("Wizard_Snapshot");
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                page.OnARCCtrlToUCtrlPage(new object[] { "SNAPSHOT_CREATE", dir });
                Assert.True(ConnectedProgram.Pump(() => Find<Label>(page, "labelStatus").Text != "Erzeuge Snapshot..."), "create: no answer");
                Assert.Equal("Snapshot erzeugt.", Find<Label>(page, "labelStatus").Text);

                page.OnARCCtrlToUCtrlPage(new object[] { "SNAPSHOT_READ", dir });
                Assert.True(ConnectedProgram.Pump(() => Directory.GetFiles(dir).Length > 0 || Find<Label>(page, "labelStatus").Text.StartsWith("Keine")), "read: " + Find<Label>(page, "labelStatus").Text);
                // the new snapshot: the device's data (its server ID among them) as one file in a .tgz
                string tar = new StreamReader(new GZipStream(new MemoryStream(File.ReadAllBytes(Directory.GetFiles(dir).Single())), CompressionMode.Decompress)).ReadToEnd();
                Assert.StartsWith("snapshot.xml\0", tar);
                Assert.Contains("0x0500153B01EC46", tar);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Answers the next message box with its OK button, as a user does (Mono's message box is
        /// one of the application's forms).
        /// </summary>
        internal static void ConfirmNextMessageBox()
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    Button ok = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                    if (f.Modal && ok != null)
                    {
                        timer.Dispose();
                        ok.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }

        [Fact]
        public void SweepMirror_ShowsTheDeviceTime_AndTheSweepReachesTheDevice()
        {
            UCtrlPage page = program.Start<UCtrlPage>("Wizard_DC_SweepMirror");
            typeof(FormMSCfg).GetMethod("showWizard", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program.Form, new object[] { page.getWizardRef(), false });
            DateTimePicker picker = Find<DateTimePicker>(page, "dateTimePicker1");
            Assert.True(ConnectedProgram.Pump(() => picker.Enabled));
            DateTime deviceTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(1781000000).ToLocalTime();
            Assert.Equal(deviceTime, picker.Value);
            Assert.Equal(deviceTime.ToString("ddd - dd.MM.yyyy HH:mm:ss"), picker.Text);

            // the mirrors inactive for the last two days: the device gets the seconds before its time
            picker.Value = deviceTime.AddDays(-2);
            ConfirmNextMessageBox();
            Find<Button>(page, "button1").PerformClick();
            Assert.False(picker.Enabled);
            Assert.True(ConnectedProgram.Pump(() => picker.Enabled));
            Assert.Equal("172800", program.Held("81811106FEFF"));
        }

        private UCtrlPage ReadPush()
        {
            UCtrlPage page = program.Start<UCtrlPage>("Wizard_Push");
            Assert.True(Done(page, UCtrlPage.eState.STATE_OK, UCtrlPage.eState.STATE_ERR, UCtrlPage.eState.STATE_NOTICE));
            Assert.Equal(UCtrlPage.eState.STATE_OK, page.Status);
            return page;
        }

        // the meter's jobs are shown first (the collectors are sorted by server ID)
        [Fact]
        public void Push_JobsAreRead_AndAChangedIntervalIsWritten()
        {
            UCtrlPage page = ReadPush();
            Assert.Equal("0x01A815743145040102", Find<ComboBox>(page, "comboBoxServerId").Text);
            DataGridView grid = Find<DataGridView>(page, "dataGridViewPush");
            Assert.Equal("1|900|0|Adressiertes Profil|push-target|IP-Telemetrie", Row(grid.Rows.Cast<DataGridViewRow>().Single()));

            grid.Rows[0].Cells[1].Value = "1800";
            Find<Button>(page, "button1").PerformClick();
            Assert.True(Done(page, UCtrlPage.eState.STATE_OK, UCtrlPage.eState.STATE_ERR, UCtrlPage.eState.STATE_NOTICE));

            page = ReadPush();
            Assert.Equal("1|1800|0|Adressiertes Profil|push-target|IP-Telemetrie", Row(Find<DataGridView>(page, "dataGridViewPush").Rows[0]));
            // the MUC's own job is kept apart from the meter's
            Find<ComboBox>(page, "comboBoxServerId").SelectedIndex = 1;
            Assert.Equal("1|3600|0|Liste der aktivierten Sensoren/Aktoren|push-target|IP-Telemetrie", Row(Find<DataGridView>(page, "dataGridViewPush").Rows.Cast<DataGridViewRow>().Single()));
        }

        // a click on a job's push type only selects it: the job keeps its type
        [Fact]
        public void Push_AClickOnAJobsType_KeepsIt()
        {
            UCtrlPage page = ReadPush();
            Find<ComboBox>(page, "comboBoxServerId").SelectedIndex = 1;
            DataGridView grid = Find<DataGridView>(page, "dataGridViewPush");
            typeof(UC_Push).GetMethod("dataGridViewPush_CellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(page, new object[] { grid, new DataGridViewCellEventArgs(3, 0) });
            Assert.Equal("1|3600|0|Liste der aktivierten Sensoren/Aktoren|push-target|IP-Telemetrie", Row(grid.Rows.Cast<DataGridViewRow>().Single()));
        }

        // meter -> collector wizard, as the main window shows it: its pages are read (the meter
        // list, the meter's rights, its collector), and a collector added on the last page is
        // written by the wizard's last step
        [Fact]
        public void CollectorWizard_ReadsItsPages_AndItsLastStepWritesAnAddedCollector()
        {
            UCtrlPage meters = program.Start<UCtrlPage>("Wizard_Datacol_Wiz");
            typeof(FormMSCfg).GetMethod("showWizard", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program.Form, new object[] { meters.getWizardRef(), false });
            Button next = Find<Button>(program.Form, "buttonGoNext");
            Assert.True(ConnectedProgram.Pump(() => next.Enabled), "the pages were not read");
            Assert.Equal("1|0x01A815743145040102||X|X|0x0500153B01EC46", Row(Find<DataGridView>(meters, "dataGridView1").Rows.Cast<DataGridViewRow>().Single()));

            next.PerformClick();
            UCtrlPage rights = meters.getNextPage(true);
            Assert.StartsWith("3|operator|0x01A815743145040102|", Row(Find<DataGridView>(rights, "dataGridViewRights").Rows[0]));
            Assert.Equal("Datenspiegel_lastStatus", Find<DataGridView>(rights, "dataGridViewRights").Rows.Cast<DataGridViewRow>().Single(r => r.Cells[3].Value.ToString().EndsWith("810060050000")).Cells[4].Value);
            next.PerformClick();
            UCtrlPage collectors = rights.getNextPage(true);
            DataGridView grid = Find<DataGridView>(collectors, "dataGridView1");
            Assert.Equal("0x01A815743145040102|1|True|0x8181C78611FF|0|1|", Row(grid.Rows[0]));
            Assert.True(collectors.Enabled);
            Assert.Equal("Übernehmen", next.Text);

            grid.Rows.Add("0x01A815743145040102", null, true, "0x8181C78612FF", "0", "1", "0x0100010800FF");
            next.PerformClick();
            Assert.True(ConnectedProgram.Pump(() => program.Held("8181C78620FF", "8181C7862002", "8181C78A83FF") == "0x8181C78612FF"), "the collector was not written");
        }

        // the meter's settings page, as the meter list opens it for a meter: the four options
        // (info interface, manufacturer data, historic values, erase by key) are read, and two
        // changed ones are written to the meter (one request each, their answers taken together)
        [Fact]
        public void EDLMeterSettings_AreRead_AndChangedOptionsAreWritten()
        {
            Wizard wizard = new MUCcontrol.Wizards.Wizard_EDLMeter(program.Muc, "01A815743145040102", true);
            wizard.InitPage(typeof(UC_EDLMeter_Settings));
            UCtrlPage page = wizard.CurrentPage;
            wizard.Start();
            Assert.True(Done(page, UCtrlPage.eState.READY));
            string[] combos = { "comboBox1", "comboBox2", "comboBox3", "comboBox4" };
            Assert.True(ConnectedProgram.Pump(() => combos.All(n => Find<ComboBox>(page, n).SelectedIndex >= 0)));
            Assert.Equal(new[] { 0, 0, 1, 1 }, combos.Select(n => Find<ComboBox>(page, n).SelectedIndex).ToArray());

            Find<ComboBox>(page, "comboBox1").SelectedIndex = 1;
            Find<ComboBox>(page, "comboBox3").SelectedIndex = 0;
            Find<Button>(page, "button1").PerformClick();
            Assert.Equal(UCtrlPage.eState.DEVICE_BUSY, page.Status);
            Assert.True(ConnectedProgram.Pump(() => page.Status != UCtrlPage.eState.DEVICE_BUSY));
            Assert.Equal("False", program.Meter("8181C78C01FF"));
            Assert.Equal("True", program.Meter("8181C78C04FF"));
        }

        // the rule sets the device holds, each with its servers and season programs, shown in
        // the rule set window (read in four stages, each addressing what the one before found)
        [Fact]
        public void SaisonRules_RuleSetsAreRead()
        {
            UCtrlPage page = program.Start<UCtrlPage>("Wizard_SaisonRules");
            Assert.True(Done(page, UCtrlPage.eState.LoadingFinishedSuccessfull));
            Find<Button>(page, "buttonRulesets").PerformClick();
            Form ruleSets = (Form)typeof(UC_SaisonRules).GetField("ruleSets", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            try
            {
                DataGridView servers = Find<DataGridView>(ruleSets, "dataGridViewServerId");
                Assert.True(ConnectedProgram.Pump(() => servers.Rows.Count > 0));
                Assert.Equal("1|0x01A815743145040102|Bearbeiten", Row(servers.Rows.Cast<DataGridViewRow>().Single()));
                Assert.Equal("1||1|1|Bearbeiten", Row(Find<DataGridView>(ruleSets, "dataGridViewRuleSets").Rows.Cast<DataGridViewRow>().Single()));
            }
            finally
            {
                ruleSets.Dispose();
            }
        }

        // a time rule added on the page (switch on 06:00, off 22:30) is written to the device
        [Fact]
        public void SaisonRules_AnAddedTimeRuleIsWritten()
        {
            UC_SaisonRules page = program.Start<UC_SaisonRules>("Wizard_SaisonRules");
            DataGridView rules = Find<DataGridView>(page, "dataGridViewRuleDefinitions");
            Assert.True(ConnectedProgram.Pump(() => rules.Rows.Count > 0 && page.Status == UCtrlPage.eState.LoadingFinishedSuccessfull));
            Assert.Equal("1|Statisches Ergebnis|Statisches Ergebnis der Regel: TRUE|...", Row(rules.Rows.Cast<DataGridViewRow>().Single()));

            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                EditRuleDefinition dialog = Application.OpenForms.OfType<EditRuleDefinition>().FirstOrDefault();
                if (dialog == null) return;
                timer.Dispose();
                Find<ComboBox>(dialog, "comboBoxRuleChoice").SelectedIndex = Find<TabControl>(dialog, "tabControlChoice").TabPages.IndexOf(Find<TabPage>(dialog, "tabPageTimeRef"));
                Find<MaskedTextBox>(dialog, "maskedTextBox1").Text = "06:00:00";
                Find<MaskedTextBox>(dialog, "maskedTextBox2").Text = "22:30:00";
                Find<Button>(dialog, "buttonOk").PerformClick();
            };
            timer.Start();
            Find<Button>(page, "buttonAddRule").PerformClick();
            Assert.Equal("2|Zeitbezug|06:00:00 bis 22:30:00|...", Row(rules.Rows[1]));

            Find<Button>(page, "button1").PerformClick();
            Assert.Equal(UCtrlPage.eState.clWarning, page.Status);
            Assert.True(ConnectedProgram.Pump(() => page.Status != UCtrlPage.eState.clWarning));
            Assert.Equal("21600", program.Held("8181C7A035FF", "8181C7A03502", "8181C7A037FF"));
            Assert.Equal("81000", program.Held("8181C7A035FF", "8181C7A03502", "8181C7A03DFF"));
        }

        // the switching times of a time rule (switch on, switch off) are times of day: OK waits
        // for two valid ones
        [Fact]
        public void RuleDefinition_SwitchTimesMustBeTimesOfDay()
        {
            using (EditRuleDefinition dialog = new EditRuleDefinition())
            {
                dialog.Show();
                Find<ComboBox>(dialog, "comboBoxRuleChoice").SelectedIndex = Find<TabControl>(dialog, "tabControlChoice").TabPages.IndexOf(Find<TabPage>(dialog, "tabPageTimeRef"));
                Button ok = Find<Button>(dialog, "buttonOk");
                MaskedTextBox on = Find<MaskedTextBox>(dialog, "maskedTextBox1"), off = Find<MaskedTextBox>(dialog, "maskedTextBox2");

                on.Text = "06:00:00";
                off.Text = "24:00:00";
                Assert.False(ok.Enabled);
                off.Text = "22:60:00";
                Assert.False(ok.Enabled);
                off.Text = "22:30:00";
                Assert.True(ok.Enabled);
            }
        }

        // a day program given by weekdays needs at least one of them
        [Fact]
        public void DayProgram_NeedsAWeekday()
        {
            using (EditTagesPrg dialog = new EditTagesPrg())
            {
                dialog.Show();
                Find<TabControl>(dialog, "tabControlChoice").SelectedTab = Find<TabPage>(dialog, "tabPageWeekDay");
                Button ok = Find<Button>(dialog, "buttonOk");
                CheckBox monday = Find<CheckBox>(dialog, "checkBoxWeekDay_Mo");
                monday.Checked = true;
                Assert.True(ok.Enabled);
                monday.Checked = false;
                Assert.False(ok.Enabled);
            }
        }

        // a tariff of a season program is an OBIS tariff number with a decimal price
        [Fact]
        public void SeasonProgramTariff_NeedsAnObisNumberAndAPrice()
        {
            using (EditSeasonPrg dialog = new EditSeasonPrg())
            {
                dialog.Show();
                Find<Button>(dialog, "buttonAddTarifPriceCombo").PerformClick();
                Assert.Equal(Find<TabPage>(dialog, "tabPageRS2"), Find<TabControl>(dialog, "tabControlChoice").SelectedTab);
                Button ok = Find<Button>(dialog, "buttonTap2_Ok");
                TextBox tariff = Find<TextBox>(dialog, "textBoxTarifNo"), price = Find<TextBox>(dialog, "textBoxPrice");

                tariff.Text = "0x0100010801FF";
                price.Text = "0.25";
                Assert.True(ok.Enabled);
                tariff.Text = "0x01000108";
                Assert.False(ok.Enabled);
                tariff.Text = "0x0100010801FF";
                price.Text = "cheap";
                Assert.False(ok.Enabled);
            }
        }

        // a server ID of a rule set that is edited keeps its own ID; another server's ID is refused
        [Fact]
        public void RuleSetServerId_EditedKeepsItsOwnId()
        {
            RuleParameters ruleSet = new RuleParameters();
            RuleSetServerId edited = new RuleSetServerId { ServerId = "0x0A01495452000012AB" };
            ruleSet.ServerIdList.Add("0x8181C7A00201", edited);
            ruleSet.ServerIdList.Add("0x8181C7A00202", new RuleSetServerId { ServerId = "0x0A01495452000012AC" });
            using (EditRuleSet dialog = new EditRuleSet())
            {
                dialog.RuleSetServerId = edited;
                dialog.RuleParameter_Ref = ruleSet;
                dialog.Show();
                Button ok = Find<Button>(dialog, "buttonOk");
                TextBox serverId = Find<TextBox>(dialog, "textBoxServerId");

                serverId.Text = "0x0A01495452000012AC";
                Assert.False(ok.Enabled);
                serverId.Text = "0x0A01495452000012AB";
                Assert.True(ok.Enabled);
            }
        }
    }
}
