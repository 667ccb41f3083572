using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using Xunit;

// The main window, the connection and the pages' static events are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MUCcontrol.Pages.Tests
{
    /// <summary>
    /// The program as a user runs it: the main window connected over LAN (its connection form) to
    /// the stand-in MUC listening on loopback with the start values of its data file. Runs under
    /// Xvfb.
    /// </summary>
    public class ConnectedProgram : IDisposable
    {
        public readonly FormMSCfg Form;
        public readonly MUC_Device Muc;
        private readonly MucDevice.Server server;

        public ConnectedProgram()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new MucDevice.Server(MucDevice.Device.Load(Path.Combine(Path.GetDirectoryName(typeof(ConnectedProgram).Assembly.Location), "device.txt")), port, null);
            server.Start();

            Form = new FormMSCfg();
            Form.Show();
            Application.DoEvents();
            Connection connection = Field<Connection>("Verbindung");
            connection.SwitchToConnectionSource(eConnectionSource.LAN);
            connection.textBoxAddress.Text = "127.0.0.1";
            connection.textBoxPort.Text = port.ToString();
            connection.textBoxUser.Text = "operator";
            connection.textBoxPassword.Text = "operator";
            connection.DoConnect();
            Muc = Field<MUC_Device>("MUC");
            Assert.True(Pump(() => Muc.CurrentFirmware != ""), "the program did not connect to the stand-in");
        }

        public T Field<T>(string name)
        {
            return (T)typeof(FormMSCfg).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>
        /// Lets the main window handle its messages until done (at most 15 s).
        /// </summary>
        public static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Creates and starts the wizard of that name as the function tree does (its start reads the
        /// device) and returns its page once the answer is in.
        /// </summary>
        public UC_ParamPage Start(string wizardName)
        {
            Wizard wizard = (Wizard)Activator.CreateInstance(typeof(FormMSCfg).Assembly.GetType("MUCcontrol.Wizards." + wizardName), Muc);
            UC_ParamPage page = (UC_ParamPage)wizard.CurrentPage;
            wizard.Start();
            Assert.True(WaitForAnswer(page), wizardName + ": no answer");
            return page;
        }

        public static bool WaitForAnswer(UCtrlPage page)
        {
            return Pump(() => page.Status != UCtrlPage.eState.WAITING);
        }

        // Closing the main window ends the process (FormMSCfg_FormClosing): it is only hidden.
        public void Dispose()
        {
            Form.Hide();
            server.Stop();
        }
    }

    public class PageTests : IClassFixture<ConnectedProgram>
    {
        private readonly ConnectedProgram program;

        public PageTests(ConnectedProgram program)
        {
            this.program = program;
        }

        private static Control Input(Control page, string name)
        {
            return page.Controls.Find(name, true)[0];
        }

        // the pages of the device's settings with a value the stand-in holds (the GSM settings,
        // the WAN parameters and some GPRS radio values have no OBIS number a public SML library
        // gives: the pages show the device's refusal for them)
        [Theory]
        [InlineData("Wizard_GSM", "tb_GPRS_allowedProviders_Root", "26201")]
        [InlineData("Wizard_GPRS", "tb_GPRS_PPP_Username", "gprs")]
        [InlineData("Wizard_IPT", "tb_IPT_Param_Primary_DstIP", "0x7F000001")]
        [InlineData("Wizard_DSL", "tb_LAN_DSL_DNS2", "dns2.example")]
        [InlineData("Wizard_EDL", "tb_IF_EDL_Baudrate", "9600")]
        [InlineData("Wizard_1107", "tb_IF_1107_Meter_Root", "1EMH0012345678, 9600, 12345678")]
        [InlineData("Wizard_NTP", "tb_NTP_Server1", "ntp1.example")]
        [InlineData("Wizard_IPT", "tb_IPT_Status_DstPort", "26862")]
        [InlineData("Wizard_DSL", "tb_LAN_DSL_Dyn_OwnIP", "192.168.1.10")]
        [InlineData("Wizard_User_IF", "tb_I3_IF_ownIP", "10.0.0.1")]
        [InlineData("Wizard_WMBUS", "tb_WMBUS_Status_Manufacturer", "STANDIN")]
        [InlineData("Wizard_NTP", "tb_MUC_Time_Offset", "60")]
        [InlineData("Wizard_Misc", "textBoxWanName", "LAN-DSL")]
        public void WizardShowsTheValueTheDeviceHolds(string wizard, string input, string value)
        {
            UC_ParamPage page = program.Start(wizard);
            Assert.Equal(value, Input(page, input).Text);
        }

        // a single value, a value in an entry of a list, a list written whole
        [Theory]
        [InlineData("Wizard_EDL", "tb_IF_EDL_ProtocolMode", "2")]
        [InlineData("Wizard_GPRS", "tb_GPRS_APN", "apn.example")]
        [InlineData("Wizard_NTP", "tb_NTP_Server3", "ntp3.example")]
        [InlineData("Wizard_IPT", "tb_IPT_Param_Primary_DstPort", "26870")]
        [InlineData("Wizard_DSL", "tb_LAN_DSL_OwnIP", "192.168.1.20")]
        [InlineData("Wizard_User_IF", "tb_User_IF_ManualIP", "10.0.0.2")]
        [InlineData("Wizard_1107", "tb_IF_1107_LoopTimeout", "90")]
        [InlineData("Wizard_WMBUS", "tb_WMBUS_Param_S_Mode_Duration", "45")]
        [InlineData("Wizard_NTP", "tb_NTP_ServerPort", "1123")]
        [InlineData("Wizard_Misc", "textBoxLogPeriod", "600")]
        public void ChangedValueIsWhatTheDeviceThenHolds(string wizard, string input, string value)
        {
            UC_ParamPage page = program.Start(wizard);
            Input(page, input).Text = value;
            Assert.True(page.Apply());
            Assert.True(ConnectedProgram.WaitForAnswer(page));

            UC_ParamPage again = program.Start(wizard);
            Assert.Equal(value, Input(again, input).Text);
        }

        // a value without an OBIS number (the WAN reboot period) is refused on the page, the
        // other is written, and the page stays usable
        [Fact]
        public void ValueWithoutNumberIsRefused_TheOtherIsWritten()
        {
            UC_ParamPage page = program.Start("Wizard_Misc");
            Input(page, "textBoxLogPeriod").Text = "1200";
            Input(page, "textBoxRebootPeriod").Text = "3600";
            Assert.True(page.Apply());
            Assert.True(ConnectedProgram.WaitForAnswer(page));
            Assert.True(Input(page, "panelInputs").Enabled);
            Assert.Contains(Input(page, "labelRebootPeriod").Text, Input(page.getUCtrlInfoRef(), "richTextBoxInfo").Text);
            Assert.Equal("1200", Input(program.Start("Wizard_Misc"), "textBoxLogPeriod").Text);
        }

        // Datei > Exportieren after connecting, then Importieren with the wizards closed (as after
        // a restart): the wizards of the file come back with their values; the Push wizard names
        // the MUC in the form the device gives it
        [Fact]
        public void ExportedWizardsComeBackByImport()
        {
            FunctionTreeView tree = program.Field<FunctionTreeView>("CurrentActiveTree");
            Wizard ntp = tree.getWizard("NTP", "NTP", true);
            Assert.True(ConnectedProgram.WaitForAnswer(ntp.CurrentPage));
            Input(ntp.CurrentPage, "tb_NTP_Server1").Text = "ntp9.example";
            UCtrlPage push = tree.getWizard("Push_DSL", "PUSH", true).CurrentPage;
            Assert.True(ConnectedProgram.Pump(() => push.Status == UCtrlPage.eState.STATE_OK));
            string file = Path.GetTempFileName();
            eDeviceType type = program.Muc.DeviceType;
            try
            {
                program.Field<SaveFileDialog>("saveDialog").FileName = file;
                typeof(FormMSCfg).GetMethod("saveDialog_FileOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program.Form, new object[] { null, null });
                Assert.Contains("<ServerId>0x0500153B01EC46</ServerId>", File.ReadAllText(file));
                tree.removeWizard(ntp);

                program.Field<OpenFileDialog>("openDialog").FileName = file;
                typeof(FormMSCfg).GetMethod("openDialog_FileOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program.Form, new object[] { null, null });
                Control server1 = Input(tree.getWizard("NTP", "NTP", false).CurrentPage, "tb_NTP_Server1");
                Assert.True(ConnectedProgram.Pump(() => server1.Text == "ntp9.example"), server1.Text);
            }
            finally
            {
                program.Muc.DeviceType = type;
                File.Delete(file);
            }
        }

        /// <summary>
        /// Sets a value in the stand-in device behind the program's back (the path and the tree
        /// of a SetProcParReq of the operator).
        /// </summary>
        private void SetInDevice(string pathAndTree)
        {
            XmlDocument set = new XmlDocument();
            set.LoadXml("<SmlMessage><SmlMsgHeader><transactionId Type=\"data\" Value=\"0x01\"/></SmlMsgHeader><SmlSetProcParReq>" +
                "<username Type=\"data\" Value=\"operator\"/><password Type=\"data\" Value=\"operator\"/><parTreePath>" + pathAndTree + "</SmlSetProcParReq></SmlMessage>");
            MucDevice.Server server = (MucDevice.Server)typeof(ConnectedProgram).GetField("server", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program);
            server.Device.Answer(new List<XmlElement> { set.DocumentElement });
        }

        // LAN/DSL opened from the tree has read: the job grid's "Aktualisieren" is offered; once the
        // device holds another value, a press reads the page again (refresh off meanwhile) and it
        // shows the new value
        [Fact]
        public void RefreshReadsTheShownPageAgain()
        {
            ToolLicense.CurrentLicenseLevel = dntlic.Licence.Level.Service;
            UCtrlTreeView tree = program.Field<UCtrlTreeView>("CurrentActiveTree");
            Assert.True(tree.selectListViewItem("DSL", false));
            Control dns1 = Input(tree.SelectedWizard.CurrentPage, "tb_LAN_DSL_DNS1");
            ToolStripMenuItem refresh = program.Field<ToolStripMenuItem>("toolStripMenuItemRefresh");
            Assert.True(ConnectedProgram.Pump(() => refresh.Enabled && dns1.Text == "dns1.example"), "no refresh offered");

            SetInDevice("<path_Entry Type=\"uint64\" Value=\"0x8148170700FF\"/><path_Entry Type=\"uint64\" Value=\"0x8148170704FF\"/></parTreePath>" +
                "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8148170704FF\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/>" +
                "<value Type=\"data\" Value=\"dns7.example\"/></procParVal></parTree>");

            refresh.PerformClick();
            Assert.False(refresh.Enabled);
            Assert.True(ConnectedProgram.Pump(() => dns1.Text == "dns7.example"), dns1.Text);
            Assert.True(refresh.Enabled);
        }

        // the logbook opened from the tree has read its 2 entries; once the device's logbook is
        // erased, a press of refresh reads it again (refresh off meanwhile) and it shows none
        [Fact]
        public void RefreshReadsTheLogbookAgain()
        {
            ToolLicense.CurrentLicenseLevel = dntlic.Licence.Level.Service;
            UCtrlTreeView tree = program.Field<UCtrlTreeView>("CurrentActiveTree");
            Assert.True(tree.selectListViewItem("LOGBOOK", false));
            DataGridView log = (DataGridView)Input(tree.SelectedWizard.CurrentPage, "dataGridViewLog");
            ToolStripMenuItem refresh = program.Field<ToolStripMenuItem>("toolStripMenuItemRefresh");
            Assert.True(ConnectedProgram.Pump(() => refresh.Enabled && log.Rows.Count == 2), "no refresh offered");

            SetInDevice("<path_Entry Type=\"uint64\" Value=\"0x8181C789E1FF\"/></parTreePath>");

            refresh.PerformClick();
            Assert.False(refresh.Enabled);
            Assert.True(ConnectedProgram.Pump(() => refresh.Enabled), "no read again");
            Assert.Equal(0, log.Rows.Count);
        }

        // the network provider dialog: a provider whose ID is no number, chosen in the list of
        // all providers, stays chosen and the dialog goes on
        [Fact]
        public void ProviderWithIdThatIsNoNumberIsChosenInTheListOfAll()
        {
            ProviderList.Providers["26201;apn.example"] = new ProviderInfo { ID = "26201", Name = "Provider 26201", APN = "apn.example" };
            ProviderInfo provider = new ProviderInfo { ID = "D1", Name = "Provider D1", APN = "apn.example" };
            ProviderList.Providers["D1;apn.example"] = provider;
            try
            {
                using (NewNetProvider dialog = new NewNetProvider())
                {
                    dialog.Show();
                    ListBox all = (ListBox)Input(dialog, "listBoxAllProviderNames");
                    all.SelectedItem = provider;
                    Assert.Same(provider, all.SelectedItem);
                }
            }
            finally
            {
                ProviderList.Providers.Remove("26201;apn.example");
                ProviderList.Providers.Remove("D1;apn.example");
            }
        }

        [Fact]
        public void PortOutOfRangeIsRefusedOnThePage()
        {
            UC_ParamPage page = program.Start("Wizard_IPT");
            Input(page, "tb_IPT_Param_Primary_DstPort").Text = "70000";
            Assert.False(page.Apply());
            Assert.Contains("only 0 to 65535 allowed", page.getUCtrlInfoRef().getLanguageItem("EN").msg);
            Assert.NotEqual(UCtrlPage.eState.WAITING, page.Status);
        }
    }
}
