using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MUCcontrol.FwPages.Tests
{
    /// <summary>
    /// The meter template wizard (Wizard_Template2: start, meter selection, working page) against
    /// the stand-in MUC. Other tests of the collection may have activated meters already: the
    /// template run activates only those not yet active.
    /// </summary>
    [Collection("Connected")]
    public class Template2Tests
    {
        private readonly ConnectedProgram program;

        public Template2Tests(ConnectedProgram program)
        {
            this.program = program;
        }

        private void MainWindow(string method, params object[] args)
        {
            typeof(FormMSCfg).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program.Form, args);
        }

        /// <summary>
        /// Starts Wizard_Template2, presses Start, waits for the meter list and names the template
        /// folder; returns the meter selection page.
        /// </summary>
        private UCtrlPage Selection(Wizard wizard, string dir)
        {
            MainWindow("showWizard", wizard, false);
            UCtrlPage start = wizard.CurrentPage;
            FwPagesTests.Find<Button>(start, "button1").PerformClick();
            UCtrlPage selection = start.getNextPage(true);
            DataGridView meters = FwPagesTests.Find<DataGridView>(selection, "dataGridView1");
            FwPagesTests.Find<TextBox>(selection, "textBoxSourceDir").Text = dir;
            Assert.True(ConnectedProgram.Pump(() => meters.Rows.Count == 3), "meters not read: " + meters.Rows.Count);
            return selection;
        }

        /// <summary>
        /// Pauses the run and lets its next step (queued 100 ms after a meter is done) see the
        /// pause, so the run ends without its closing message box before another run starts (a new
        /// run clears the pause flag all runs share).
        /// </summary>
        private static void Pause(UCtrlPage working)
        {
            FwPagesTests.Find<Button>(working, "buttonPause").PerformClick();
            System.Threading.Thread.Sleep(500);
        }

        [Fact]
        public void Template2_AppliedToSelectedMeters_ReachesTheDevice()
        {
            string dir = Path.Combine(Path.GetTempPath(), "template2" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "access.csv"),
                "FILEID;meteraccess-file\nServer_ID;User_Name;User_Password;AES_Key;Meter_Type;Push_Target;Status\n" +
                "01A815743145040102;m1;p1;;Electric;;\n01A815743145040103;m2;p2;;Electric;;\n01A815743145040104;m3;p3;;Electric;;\n");
            // the rights the template grants the logged-in user on each meter it is applied to
            File.WriteAllText(Path.Combine(dir, "electric.xml"), "<Template Type=\"ELECTRIC_METER\">\n<Access><Role index=\"mucoperators\"><User>" +
                "<UserAccess><Name>PLACEHOLDER_RIGHTS_USERACCESS_NAME</Name><Password>PLACEHOLDER_RIGHTS_USERACCESS_PASS</Password></UserAccess>" +
                "<SIdGroup serverId=\"PLACEHOLDER_METER_SERVERID\"><Grant obis=\"0x0100010800FF\">read</Grant></SIdGroup>" +
                "</User></Role></Access>\n</Template>\n");
            try
            {
                Wizard wizard = program.Start("Wizard_Template2");
                UCtrlPage selection = Selection(wizard, dir);
                DataGridView meters = FwPagesTests.Find<DataGridView>(selection, "dataGridView1");
                Assert.True(FwPagesTests.Find<Button>(selection, "button1").Enabled, "template files refused");
                foreach (DataGridViewRow row in meters.Rows)
                    row.Cells[6].Value = Convert.ToString(row.Cells[1].Value).Contains("0103");
                FwPagesTests.Find<Button>(selection, "button1").PerformClick();

                UCtrlPage working = selection.getNextPage(true);
                Assert.IsType<UC_Template2_Working>(working);
                DataGridView all = FwPagesTests.Find<DataGridView>(working, "dataGridViewAll");
                Assert.Equal(1, all.Rows.Count);
                // the operator (role 03, user 01) given a server ID group for the meter
                Func<string> status = () => Convert.ToString(all.Rows[0].Cells[3].Value);
                Func<string[]> groups = () => Enumerable.Range(1, 6).Select(i => FwPagesTests.Held(program, "81818160FFFF/8181816003FF/818181600301/8181816401" + i.ToString("X2"))).ToArray();
                Assert.True(ConnectedProgram.Pump(() => groups().Contains("0x01A815743145040103") && status() == "Komplett fertig;)"),
                    "rights not written: " + string.Join(",", groups()) + " / " + status());
                Pause(working);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Template2_TemplateFileNotReadable_MeterIsSkippedAndMarked_TheNextIsRun()
        {
            string dir = Path.Combine(Path.GetTempPath(), "template2" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string access = Path.Combine(dir, "access.csv");
            File.WriteAllText(access,
                "FILEID;meteraccess-file\nServer_ID;User_Name;User_Password;AES_Key;Meter_Type;Push_Target;Status\n" +
                "01A815743145040102;m1;p1;;Electric;;\n01A815743145040103;m2;p2;;Gas;;\n01A815743145040104;m3;p3;;Electric;;\n");
            // the gas template names its type but is no well-formed XML
            File.WriteAllText(Path.Combine(dir, "gas.xml"), "<Template Type=\"GAS_METER\">\n<Access>\n</Template>\n");
            File.WriteAllText(Path.Combine(dir, "electric.xml"), "<Template Type=\"ELECTRIC_METER\">\n</Template>\n");
            try
            {
                Wizard wizard = program.Start("Wizard_Template2");
                UCtrlPage selection = Selection(wizard, dir);
                foreach (DataGridViewRow row in FwPagesTests.Find<DataGridView>(selection, "dataGridView1").Rows)
                    row.Cells[6].Value = !Convert.ToString(row.Cells[1].Value).Contains("0102");
                FwPagesTests.Find<Button>(selection, "button1").PerformClick();

                UCtrlPage working = selection.getNextPage(true);
                DataGridView all = FwPagesTests.Find<DataGridView>(working, "dataGridViewAll");
                Func<string, string> status = id => all.Rows.Cast<DataGridViewRow>().Where(r => Convert.ToString(r.Cells[1].Value).Contains(id)).Select(r => Convert.ToString(r.Cells[3].Value)).Single();
                Assert.True(ConnectedProgram.Pump(() => status("0104") == "Komplett fertig;)"), "the next meter was not run: " + status("0104"));
                Pause(working);
                Assert.Equal("Templatedatei defekt!", status("0103"));
                Assert.Contains("01A815743145040103;m2;p2;;Gas;;TEMPLATE FILE ERROR", File.ReadAllLines(access));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
}
}
