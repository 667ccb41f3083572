using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonData;
using Xunit;

namespace MUCcontrol.FwPages.Tests
{
    /// <summary>
    /// The functions the tree lists only for some editions of the tool, each opened from its tree
    /// item as a click does, with the licence level licensed-start gives (Service). The window's
    /// edition MetPhaseAdjustment lists the BJ functions for the LAN/DSL device; GenericAlmelix
    /// lists its functions for a data concentrator, so those tests set that edition and connect to
    /// the stand-in that is one, then back.
    /// </summary>
    [Collection("Connected")]
    public class EditionTests
    {
        /// <summary>
        /// The fixture xUnit injects for the Connected collection; every test in that collection
        /// shares it, so each test must leave the edition and connection as it found them.
        /// </summary>
        private readonly ConnectedProgram program;

        public EditionTests(ConnectedProgram program)
        {
            this.program = program;
        }

        /// <summary>
        /// Selects the function's item in the shown tree; returns its page (its wizard started).
        /// </summary>
        private UCtrlPage Open(string item)
        {
            // Set on every open, so the Service level holds whatever an earlier test left; the
            // tree lists some functions only at certain licence levels.
            ToolLicense.CurrentLicenseLevel = dntlic.Licence.Level.Service;
            UCtrlTreeView tree = program.Field<UCtrlTreeView>("CurrentActiveTree");
            // Fails with the item's name when the current tree does not list it, for example under
            // the wrong edition.
            Assert.True(tree.selectListViewItem(item, false), item + " is not in the tree");
            // The wizard the selection started; its current page is the one the function opens on.
            return tree.SelectedWizard.CurrentPage;
        }

        /// <summary>
        /// Runs the steps with the window of edition GenericAlmelix connected to the data
        /// concentrator.
        /// </summary>
        private void AtDataConcentrator(Action steps)
        {
            // The edition is switched before connecting, so the data concentrator's tree is built
            // for GenericAlmelix.
            ConnectedProgram.Edition("GenericAlmelix");
            try
            {
                program.Connect(program.DcPort, "treeView_DC_DSL");
                steps();
            }
            finally
            {
                ConnectedProgram.Edition("MetPhaseAdjustment");
                program.Connect(program.Port, "treeView_DSL");
            }
        }

        private string Held(string path)
        {
            return FwPagesTests.Held(program, path, program.DcDevice);
        }

        [Fact]
        public void ToolType_IsTheEditionTheRegistryValueNames()
        {
            try
            {
                // A lower-case edition name still yields CMi2110.
                ConnectedProgram.Edition("cmi2110");
                Assert.Equal(eToolType.CMi2110, VersionInfo.ToolType);
                // JALBETIX as ASCII hex
                ConnectedProgram.Edition("4A414C4245544958");
                Assert.Equal(eToolType.JALBETIX, VersionInfo.ToolType);
            }
            finally
            {
                // Puts back the edition the rest of the collection expects.
                ConnectedProgram.Edition("MetPhaseAdjustment");
            }
        }

        [Fact]
        public void MeterTemplate_FromItsItem_TheStartButtonsMoveOn_TheSelectedMetersAreActivated()
        {
            // A fresh directory for each run, removed with its contents in the finally block.
            string dir = Path.Combine(Path.GetTempPath(), "template" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A header row and three Electric meters whose server IDs end in 0102, 0103 and 0104;
            // the meter list page is expected to read all three.
            File.WriteAllText(Path.Combine(dir, "access.csv"),
                "FILEID;meteraccess-file\nServer_ID;User_Name;User_Password;AES_Key;Meter_Type;Push_Target;Status\n" +
                "01A815743145040102;m1;p1;;Electric;;\n01A815743145040103;m2;p2;;Electric;;\n01A815743145040104;m3;p3;;Electric;;\n");
            File.WriteAllText(Path.Combine(dir, "electric.xml"), "<Template Type=\"ELECTRIC_METER\">\n</Template>\n");
            try
            {
                AtDataConcentrator(() =>
                {
                    UCtrlPage start = Open("METERTEMPLATE");
                    // the start buttons move the wizard on, as "Vor -->" does
                    FwPagesTests.Find<Button>(start, "button1").PerformClick();
                    // The page now shown must be the one after the start page, which proves the
                    // start button moved the wizard on.
                    UCtrlPage selection = start.getNextPage(true);
                    Assert.Same(selection, program.Field<UCtrlPage>("CurrentUCtrlPage"));
                    DataGridView meters = FwPagesTests.Find<DataGridView>(selection, "dataGridView1");
                    // Pump only succeeds once the meter list has all three rows.
                    Assert.True(ConnectedProgram.Pump(() => meters.Rows.Count == 3), "meters not read: " + meters.Rows.Count);
                    FwPagesTests.Find<TextBox>(selection, "textBoxSourceDir").Text = dir;
                    // the two meters not yet active (the template activates them)
                    foreach (DataGridViewRow row in meters.Rows)
                        row.Cells[6].Value = !Convert.ToString(row.Cells[1].Value).Contains("0102");
                    // Only the two meters marked in column 6 go on to the working page, so it
                    // lists 2 rows.
                    FwPagesTests.Find<Button>(selection, "button1").PerformClick();
                    // the user looks at the screen a while
                    DateTime looked = DateTime.Now.AddSeconds(2.5);
                    // The wait has no condition to meet, so its result is not checked.
                    ConnectedProgram.Pump(() => DateTime.Now > looked);
                    UCtrlPage working = selection.getNextPage(true);
                    Assert.Same(working, program.Field<UCtrlPage>("CurrentUCtrlPage"));
                    DataGridView rows = FwPagesTests.Find<DataGridView>(working, "dataGridViewAll");
                    Assert.Equal(2, rows.Rows.Count);
                    // each meter is activated in turn: its server ID written to the device's activation list
                    System.Collections.Generic.HashSet<string> written = new System.Collections.Generic.HashSet<string>();
                    // The node is read on every pump pass and each value is kept in a set, so an
                    // ID later overwritten by the next meter's activation still counts; the wait
                    // ends once both 0103 and 0104 have been seen.
                    Assert.True(ConnectedProgram.Pump(() =>
                    {
                        written.Add(Held("81811106FBFF/81811106FB01/8181C78204FF"));
                        return written.Contains("0x01A815743145040103") && written.Contains("0x01A815743145040104");
                    }), "not both meters activated: " + string.Join(",", written));
                    Func<string> states = () => string.Join(",", rows.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[3].Value));
                    // Both rows must show the finished text in column 3 before the run counts as
                    // ended.
                    Assert.True(ConnectedProgram.Pump(() => states() == "Komplett fertig;),Komplett fertig;)"), "the run did not end: " + states());
                    // paused, the run ends without its closing message box
                    FwPagesTests.Find<Button>(working, "buttonPause").PerformClick();
                });
            }
            finally
            {
                // Recursive delete, because the directory holds both template files.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PlcFirmwareVersions_FromItsItem_TheReadoutIsStarted()
        {
            AtDataConcentrator(() =>
            {
                UCtrlPage trigger = Open("FWDCPLCFW");
                Label state = FwPagesTests.Find<Label>(trigger, "label_Status");
                Assert.True(ConnectedProgram.Pump(() => state.Text == "inaktiv"), "readout state not shown");
                FwPagesTests.Find<Button>(trigger, "button_start").PerformClick();
                Assert.True(ConnectedProgram.Pump(() => state.Text == "aktiv"), "the start of the readout was not taken");
            });
        }

        [Fact]
        public void FileTransfer_FromItsItem_TheFileReachesTheDeviceBlockByBlock()
        {
            // Seven two-byte blocks that FirmwareFile packs into one file named settings.sml.
            string[] blocks = { "0x0102", "0x0304", "0x0506", "0x0708", "0x090A", "0x0B0C", "0x0D0E" };
            string file = Path.Combine(Path.GetTempPath(), "transfer" + Guid.NewGuid().ToString("N") + ".sml");
            File.WriteAllBytes(file, FwPagesTests.FirmwareFile(blocks, "settings.sml"));
            try
            {
                AtDataConcentrator(() =>
                {
                    UCtrlPage page = Open("FILETRANSFER");
                    Button transfer = FwPagesTests.Find<Button>(page, "buttonTransfer");
                    // The Transfer button stays disabled until the page has finished its own first
                    // read.
                    Assert.True(ConnectedProgram.Pump(() => transfer.Enabled), "page not ready");
                    FwPagesTests.Find<TextBox>(page, "textBoxFile").Text = file;
                    transfer.PerformClick();
                    Label result = FwPagesTests.Find<Label>(page, "labelResult");
                    // An empty result label means the transfer is still running; text in dark
                    // green together with a full progress bar means success.
                    Assert.True(ConnectedProgram.Pump(() => result.Text != ""), "transfer not finished");
                    Assert.Equal(System.Drawing.Color.DarkGreen, result.ForeColor);
                    Assert.Equal(100, FwPagesTests.Find<ProgressBar>(page, "progressBarTransfer").Value);
                    // sent as the file names its nodes, in windows each answered before the next
                    Assert.Equal(FwPagesTests.Hex("settings.sml"), Held("818100020001/818100020002"));
                    // The blocks arrive in order and are joined without their prefixes: 0x0102
                    // then 0x0304 and so on through 0x0D0E give the value checked here.
                    Assert.Equal("0x0102030405060708090A0B0C0D0E", Held("818100020001/818100020006"));
                });
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PushSecurity_FromItsItem_AChangedKeyIsWritten()
        {
            AtDataConcentrator(() =>
            {
                UCtrlPage page = Open("PUSHSECURITY");
                DataGridView grid = FwPagesTests.Find<DataGridView>(page, "dataGridViewPS");
                // The push security table must show exactly one row, with push-target in column 1,
                // before the key can be edited.
                Assert.True(ConnectedProgram.Pump(() => grid.Rows.Count == 1 && "push-target".Equals(grid.Rows[0].Cells[1].Value)), "not read");
                // A 16-byte key typed into the key column.
                grid.Rows[0].Cells[2].Value = "0x0F0E0D0C0B0A09080706050403020100";
                FwPagesTests.Find<Button>(page, "button1").PerformClick();
                // The key node is polled until it holds the new value.
                Assert.True(ConnectedProgram.Pump(() => Held("818F810151FF/818F81015101/818F81015202") == "0x0F0E0D0C0B0A09080706050403020100"), "key not written");
            });
        }

        [Fact]
        public void AsciiI3_FromItsItem_IsRead_AChangedPortWritten_AndReadBack()
        {
            UCtrlPage page = Open("BJ_SQI");
            TextBox port = FwPagesTests.Find<TextBox>(page, "tb_BJSQI_Port");
            Assert.True(ConnectedProgram.Pump(() => port.Text == "5000"), "not read");
            port.Text = "5001";
            FwPagesTests.Find<Button>(page, "button1").PerformClick();
            // DATA_READY is the state that marks the device's answer to the write.
            Assert.True(ConnectedProgram.Pump(() => page.Status == UCtrlPage.eState.DATA_READY), "no answer to the write");
            Assert.Equal("5001", FwPagesTests.Held(program, "8181C79000FF/8181C79002FF"));
            // The box is cleared, so the check below passes only if refresh really reads the port
            // back from the device.
            port.Text = "";
            page.refresh();
            Assert.True(ConnectedProgram.Pump(() => port.Text == "5001"), "not read back: " + port.Text);
        }

        // BJXQI_* have no OBIS number in the code: the page reads the stand-in's refusal
        [Fact]
        public void HttpI3_FromItsItem_IsRead()
        {
            UCtrlPage page = Open("BJ_XQI");
            // The test passes on any answer that brings the page to FINISHED; no control on the
            // page is checked.
            Assert.True(ConnectedProgram.Pump(() => page.Status == UCtrlPage.eState.FINISHED), "no answer");
        }

        [Fact]
        public void KnxRadio_FromItsItem_TablesAndAllocationAreRead_AndWritten()
        {
            UCtrlPage page = Open("BJ_BSQI");
            DataGridView meters = FwPagesTests.Find<DataGridView>(page, "gridMeters");
            // Waits until the meter table holds more than one row.
            Assert.True(ConnectedProgram.Pump(() => meters.Rows.Count > 1), "not read");
            Assert.Equal("1.1.7", FwPagesTests.Find<DataGridView>(page, "gridDisplays").Rows[0].Cells[1].Value);
            Assert.Equal("kitchen", meters.Rows[0].Cells[3].Value);
            meters.Rows[0].Cells[3].Value = "hall";
            FwPagesTests.Find<Button>(page, "button1").PerformClick();
            // The meter's new name must land in this node, as the device holds it in hex form.
            Assert.True(ConnectedProgram.Pump(() => FwPagesTests.Held(program, "8181C79200FF/8181C79208FF/8181C7920801/8181C7920BFF") == "0x68616C6C"), "meter not written");

            FwPagesTests.Find<Button>(page, "buttonAllocation").PerformClick();
            // The allocation button moves the page's wizard on to the allocation table page, which
            // is taken from the wizard rather than from the first page.
            UCtrlPage table = page.getWizardRef().CurrentPage;
            DataGridView mapping = FwPagesTests.Find<DataGridView>(table, "gridMapping");
            Assert.True(ConnectedProgram.Pump(() => mapping.Rows.Count > 1), "allocation not read");
            // The first mapping row pairs a register in column 1 with the value in column 2; only
            // column 2 is changed below.
            Assert.Equal("0x8181C78A21FF|0x0100010800FF", mapping.Rows[0].Cells[1].Value + "|" + mapping.Rows[0].Cells[2].Value);
            mapping.Rows[0].Cells[2].Value = "0x0100020800FF";
            FwPagesTests.Find<Button>(table, "button1").PerformClick();
            // The changed mapping value is polled in the device's allocation node until it
            // appears.
            Assert.True(ConnectedProgram.Pump(() => FwPagesTests.Held(program, "8181C79200FF/8181C7920DFF/8181C7920D01") == "0x0100020800FF"), "allocation not written");
        }
    }
}
