using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MUCcontrol.DataPages.Tests
{
    [Collection("Connected")]
    public class EdlMeterTests
    {
        private readonly ConnectedProgram program;

        public EdlMeterTests(ConnectedProgram program)
        {
            this.program = program;
        }

        /// <summary>
        /// The page the main window shows.
        /// </summary>
        private UCtrlPage Shown()
        {
            return (UCtrlPage)typeof(FormMSCfg).GetField("CurrentUCtrlPage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Form);
        }

        /// <summary>
        /// In the meter list read from the device, the user right-clicks the meter's row and
        /// chooses an item of its menu (status, settings, security).
        /// </summary>
        private UCtrlPage ChooseMeter(string menuItem)
        {
            UCtrlPage list = program.Start<UCtrlPage>("Wizard_EDLMeterList");
            DataGridView grid = DataPagesTests.Find<DataGridView>(list, "dataGridView1");
            Assert.True(ConnectedProgram.Pump(() => list.Status == UCtrlPage.eState.RECEIVED && grid.Rows.Count > 0));
            typeof(UC_EDLMeterList).GetMethod("dataGridView1_CellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(list, new object[] { grid, new DataGridViewCellMouseEventArgs(1, 0, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)) });
            ((ToolStripItem)typeof(UC_EDLMeterList).GetField(menuItem, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list)).PerformClick();
            return list;
        }

        /// <summary>
        /// Does what the user does; the page of type T the main window shows then in place of the
        /// one it showed.
        /// </summary>
        private UCtrlPage Opens<T>(Action user) where T : UCtrlPage
        {
            UCtrlPage before = Shown();
            user();
            Assert.True(ConnectedProgram.Pump(() => Shown() is T && Shown() != before), typeof(T).Name + " is not shown");
            return Shown();
        }

        // list -> meter -> status: the meter's status values are read from the meter and shown;
        // its settings button shows the settings read from the same meter
        [Fact]
        public void MeterStatus_IsShownFromTheMeter_AndLeadsToItsSettings()
        {
            UCtrlPage page = Opens<UC_EDLMeter_Status>(() => ChooseMeter("eDL2140MeterStatusToolStripMenuItem"));
            TextBox count = DataPagesTests.Find<TextBox>(page, "tb_EDLMeter_EreigniszaehlerManipuVersuche");
            Assert.True(ConnectedProgram.Pump(() => count.Text != ""), "no status read");
            Assert.Equal("0x" + ConnectedProgram.MeterId, DataPagesTests.Find<TextBox>(page, "tb_ServerId").Text);
            Assert.Equal(ConnectedProgram.Maker, DataPagesTests.Find<TextBox>(page, "tb_GeraeteIdentifikation_EDLMeterHersteller").Text);
            Assert.Equal("7", DataPagesTests.Find<TextBox>(page, "tb_EDLMeter_SchaltprgNummer").Text);
            Assert.True(DataPagesTests.Find<CheckBox>(page, "cb_EDLMeter_BetriebsartIsEDL40").Checked);
            Assert.Equal("2", count.Text);

            UCtrlPage settings = Opens<UC_EDLMeter_Settings>(() => DataPagesTests.Find<Button>(page, "buttonSettings").PerformClick());
            string[] combos = { "comboBox1", "comboBox2", "comboBox3", "comboBox4" };
            Assert.True(ConnectedProgram.Pump(() => combos.All(n => DataPagesTests.Find<ComboBox>(settings, n).SelectedIndex >= 0)), "no settings read");
        }

        // list -> meter -> security: the meter's PIN protection is read; switched off with a new
        // PIN, both reach the meter; its status button shows the meter's status
        [Fact]
        public void MeterSecurity_IsRead_AndAChangedProtectionAndPinAreWritten()
        {
            UCtrlPage page = Opens<UC_EDLMeter_Security>(() => ChooseMeter("eDL2140MeterSecurityToolStripMenuItem"));
            ComboBox protection = DataPagesTests.Find<ComboBox>(page, "comboBox1");
            Assert.True(ConnectedProgram.Pump(() => page.Status == UCtrlPage.eState.Finish), "no security read");
            Assert.Equal("0x" + ConnectedProgram.MeterId, DataPagesTests.Find<TextBox>(page, "textBoxServerId").Text);
            Assert.Equal(0, protection.SelectedIndex); // on

            protection.SelectedIndex = 1;
            DataPagesTests.Find<MaskedTextBox>(page, "maskedTextBox1").Text = "4711";
            DataPagesTests.Find<Button>(page, "button1").PerformClick();
            Assert.Equal(UCtrlPage.eState.CmdSended, page.Status);
            Assert.True(ConnectedProgram.Pump(() => page.Status == UCtrlPage.eState.Finish), "the write got no answer");
            Assert.Equal("False", program.Meter("8181C78C0AFF"));
            Assert.Equal("0x34373131", program.Meter("8181C78C0BFF")); // the PIN's digits as text

            UCtrlPage status = Opens<UC_EDLMeter_Status>(() => DataPagesTests.Find<Button>(page, "buttonStatus").PerformClick());
            TextBox count = DataPagesTests.Find<TextBox>(status, "tb_EDLMeter_EreigniszaehlerManipuVersuche");
            Assert.True(ConnectedProgram.Pump(() => count.Text == "2"), "no status read");
        }

        // a meter of another maker needs the EDL meter licence, which the program has not: the list
        // warns and opens none of the meter's pages
        [Fact]
        public void OtherMakersMeter_IsNotOpenedWithoutTheLicence()
        {
            Assert.Equal("0x8181C7C7FD00", program.Meter("8181C78203FF", "data", "0x4F54484552")); // "OTHER"
            try
            {
                bool warned = false;
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Controls.OfType<Button>().Any(b => b.Text == "OK"));
                    if (box == null) return;
                    timer.Dispose();
                    warned = true;
                    box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                };
                timer.Start();
                UCtrlPage list = ChooseMeter("eDL2140MeterStatusToolStripMenuItem");
                Assert.True(ConnectedProgram.Pump(() => warned), "no warning");
                Assert.Null(typeof(Wizards.Wizard_EDLMeterList).GetField("wizard_EDLMeter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list.getWizardRef()));
            }
            finally
            {
                program.Meter("8181C78203FF", "data", "0x" + BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(ConnectedProgram.Maker)).Replace("-", ""));
            }
        }

        // a PIN is a number 1..9999: the page offers no write for another
        [Fact]
        public void MeterSecurity_PinMustBeANumberUpTo9999()
        {
            UC_EDLMeter_Security page = new UC_EDLMeter_Security("uc_EDLMeter_Security", program.Muc);
            MaskedTextBox pin = DataPagesTests.Find<MaskedTextBox>(page, "maskedTextBox1");
            Button write = DataPagesTests.Find<Button>(page, "button1");
            foreach (string refused in new[] { "0", "10000", "12a" })
            {
                pin.Text = refused;
                Assert.False(write.Enabled, refused);
            }
            pin.Text = "9999";
            Assert.True(write.Enabled);
        }

        // a setting chosen before the meter's settings were read (the read timed out): the write
        // button sends nothing
        [Fact]
        public void MeterSettings_ChosenBeforeARead_WriteSendsNothing()
        {
            UC_EDLMeter_Settings page = new UC_EDLMeter_Settings("uc_EDLMeter_Settings", program.Muc);
            UCtrlPage.eState before = page.Status;
            DataPagesTests.Find<ComboBox>(page, "comboBox1").SelectedIndex = 1;
            DataPagesTests.Find<Button>(page, "button1").PerformClick();
            Assert.Equal(before, page.Status);
        }
    }
}
