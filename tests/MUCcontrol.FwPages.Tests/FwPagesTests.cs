using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using Microsoft.Win32;
using Xunit;

// The main window, the connection and the pages' static events are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MUCcontrol.FwPages.Tests
{
    /// <summary>
    /// The main window connected over LAN to the stand-in MUC on loopback, with the start values of
    /// its data file and the upload node a firmware upload writes to. The window is of the edition
    /// MetPhaseAdjustment (the registry value Behaviour, in a registry of this run); a second
    /// stand-in with the same values is a data concentrator (device class MUC-DC). Runs under Xvfb.
    /// </summary>
    public class ConnectedProgram : IDisposable
    {
        public readonly FormMSCfg Form;
        public readonly MUC_Device Muc;
        public readonly MucDevice.Device Device, DcDevice;
        public readonly int Port, DcPort;
        private readonly MucDevice.Server server, dcServer;
        // Mono keeps the LocalMachine registry in the folder MONO_REGISTRY_PATH names
        private readonly string registry = Path.Combine(Path.GetTempPath(), "registry" + Guid.NewGuid().ToString("N"));

        public ConnectedProgram()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            Edition("MetPhaseAdjustment");
            string data = Path.GetTempFileName();
            File.WriteAllText(data, File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ConnectedProgram).Assembly.Location), "device.txt")) +
                "\npar 818100030001/818100030002 text OLD" +
                "\npar 81811006FFFF/8181100601FF/818110060102/8181C78204FF hex 01A815743145040103" +
                "\npar 81811006FFFF/8181100601FF/818110060102/8181C78214FF hex 0500153B01EC46" +
                "\npar 81811006FFFF/8181100601FF/818110060103/8181C78204FF hex 01A815743145040104" +
                "\npar 81811106FBFF/81811106FB01/8181C78204FF hex 00\n");
            Device = MucDevice.Device.Load(data);
            File.AppendAllText(data, "par 8181C78201FF/8181C78202FF text MUC-DC\n");
            DcDevice = MucDevice.Device.Load(data);
            File.Delete(data);
            server = new MucDevice.Server(Device, Port = FreePort(), null);
            server.Start();
            dcServer = new MucDevice.Server(DcDevice, DcPort = FreePort(), null);
            dcServer.Start();

            Form = new FormMSCfg();
            Form.Show();
            Application.DoEvents();
            Muc = (MUC_Device)typeof(FormMSCfg).GetField("MUC", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            Connect(Port, "treeView_DSL");
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// The edition of the tool, as an installation sets it: the registry value Behaviour.
        /// </summary>
        public static void Edition(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Dr. Privolix Telekommunikation\MUCset\Version"))
                key.SetValue("Behaviour", name);
        }

        public T Field<T>(string name)
        {
            return (T)typeof(FormMSCfg).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>
        /// Connects the window over LAN (its connection form; the menu's disconnect first) to the
        /// stand-in at the port, and waits for the tree of the device's type.
        /// </summary>
        public void Connect(int port, string tree)
        {
            if (CommonResources.Device_Connected)
            {
                Field<ToolStripMenuItem>("toolStripMenuItem12").PerformClick();
                Assert.True(Pump(() => !CommonResources.Device_Connected), "not disconnected");
            }
            Connection connection = Field<Connection>("Verbindung");
            connection.SwitchToConnectionSource(eConnectionSource.LAN);
            connection.textBoxAddress.Text = "127.0.0.1";
            connection.textBoxPort.Text = port.ToString();
            connection.textBoxUser.Text = "operator";
            connection.textBoxPassword.Text = "operator";
            connection.DoConnect();
            Assert.True(Pump(() => Muc.ServerID != "" && Field<object>("CurrentActiveTree") == Field<object>(tree)), "the program did not connect to the stand-in");
        }

        /// <summary>
        /// Lets the main window handle its messages until done (at most 20 s).
        /// </summary>
        public static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Creates and starts the wizard as the function tree does.
        /// </summary>
        public Wizard Start(string wizardName)
        {
            Wizard wizard = (Wizard)Activator.CreateInstance(typeof(FormMSCfg).Assembly.GetType("MUCcontrol.Wizards." + wizardName), Muc);
            wizard.Start();
            return wizard;
        }

        public void Dispose()
        {
            Form.Hide();
            server.Stop();
            dcServer.Stop();
            Directory.Delete(registry, true);
        }
    }

    /// <summary>
    /// The test classes of this assembly share one connected main window: the program's
    /// events are static, so a second window would take the first one's jobs.
    /// </summary>
    [CollectionDefinition("Connected")]
    public class ConnectedCollection : ICollectionFixture<ConnectedProgram> { }

    [Collection("Connected")]
    public class FwPagesTests
    {
        private readonly ConnectedProgram program;

        public FwPagesTests(ConnectedProgram program)
        {
            this.program = program;
        }

        internal static T Find<T>(Control page, string name) where T : Control
        {
            return (T)page.Controls.Find(name, true).Single();
        }

        private static string Row(DataGridViewRow row)
        {
            return string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)));
        }

        /// <summary>
        /// Types the keys into the main window as the keyboard would (its hidden command sequences).
        /// </summary>
        private void Type(string keys)
        {
            MethodInfo process = typeof(FormMSCfg).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char c in keys)
            {
                System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(program.Form.Handle, 0x100, (IntPtr)c, IntPtr.Zero);
                process.Invoke(program.Form, new object[] { m, (Keys)c });
            }
        }

        [Fact]
        public void DebugWindow_ShowsTheRequestsAndAnswers_AndItsSearchFindsInThem()
        {
            Type("SMDEBUG");
            Assert.True(VersionInfo.DEBUG_MODE);
            try
            {
                Find<Button>(program.Form, "buttonSnifferMsgs").PerformClick();
                DebugWindow debug = (DebugWindow)typeof(FormMSCfg).GetField("debugWindow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Form);
                Assert.True(debug.Visible);
                SearchableControls.SearchableRichTextBox req = Find<SearchableControls.SearchableRichTextBox>(debug, "richTextBoxReq");
                SearchableControls.SearchableRichTextBox res = Find<SearchableControls.SearchableRichTextBox>(debug, "richTextBoxResp");

                UCtrlPage status = program.Start("Wizard_Status").CurrentPage;
                Assert.True(ConnectedProgram.Pump(() => req.Text.Contains("SmlGetProcParReq") && res.Text.Contains("SmlGetProcParRes")), "nothing shown");

                // Ctrl+F with a word selected: Find next selects its next place
                res.Select(0, 0);
                res.FindDialog.FindWhat = "SmlGetProcParRes";
                res.FindDialog.FindNext();
                Assert.Equal("SmlGetProcParRes", res.SelectedText);
                int first = res.SelectionStart;
                res.FindDialog.FindWhat = "no such text";
                res.FindDialog.FindNext();
                Assert.Equal(first, res.SelectionStart);
            }
            finally
            {
                Type("SMCLEAR");
            }
        }

        internal static string Hex(string text)
        {
            return "0x" + BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(text)).Replace("-", "");
        }

        static string Message(string body, string tid)
        {
            return "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + tid + "\"/><groupNo Type=\"uint\" Value=\"0\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader>" + body + "</SmlMessage>";
        }

        static string Server()
        {
            return "<serverId Type=\"data\" Value=\"0x0500153B01EC46\"/><username Type=\"data\" Value=\"" + Hex("operator") + "\"/><password Type=\"data\" Value=\"" + Hex("operator") + "\"/>";
        }

        /// <summary>
        /// A firmware file as the update handler reads it (SML messages without transport frame):
        /// open, the upload-init request naming the file and its block count, one request per block
        /// with its data, close.
        /// </summary>
        internal static byte[] FirmwareFile(string[] blocks, string name = "MUC-LAN_2.320.sml")
        {
            string path = "<parTreePath Type=\"record\"><path_Entry Type=\"uint64\" Value=\"0x818100020001\"/></parTreePath>";
            string xml = "<SmlFile>" + Message("<SmlOpenReq Type=\"record\"><clientId Type=\"data\" Value=\"0x010203040506\"/><reqFileId Type=\"data\" Value=\"0x3031\"/>" + Server() + "</SmlOpenReq>", "0x4630");
            xml += Message("<SmlSetProcParReq Type=\"record\">" + Server() + path +
                   "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020001\"/><child_List Type=\"record\">" +
                   "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020002\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" Value=\"" + Hex(name) + "\"/></procParVal></parTree>" +
                   "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020003\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"uint\" Value=\"" + blocks.Length + "\"/></procParVal></parTree>" +
                   "</child_List></parTree></SmlSetProcParReq>", "0x4631");
            for (int block = 1; block <= blocks.Length; block++)
                xml += Message("<SmlSetProcParReq Type=\"record\">" + Server() + path +
                       "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020001\"/><child_List Type=\"record\">" +
                       "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020005\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"uint\" Value=\"" + block + "\"/></procParVal></parTree>" +
                       "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x818100020006\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\"/><value Type=\"data\" Value=\"" + blocks[block - 1] + "\"/></procParVal></parTree>" +
                       "</child_List></parTree></SmlSetProcParReq>", "0x46" + (0x31 + block).ToString("X2"));
            xml += Message("<SmlCloseReq Type=\"record\"/>", "0x4639") + "</SmlFile>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            byte[] framed;
            System.Collections.ArrayList messages;
            Assert.True(new SMLInteropt.SML().XMLToSML(doc.DocumentElement, out framed, out messages));
            // the message bytes of the transport file: escape sequences undone, fill bytes dropped
            List<byte> data = new List<byte>();
            int i = 8;
            for (; ; i += 4)
            {
                bool escape = framed[i] == 0x1B && framed[i + 1] == 0x1B && framed[i + 2] == 0x1B && framed[i + 3] == 0x1B;
                if (escape && framed[i + 4] != 0x1B)
                    break;
                if (escape)
                    i += 4;
                for (int k = 0; k < 4; k++)
                    data.Add(framed[i + k]);
            }
            data.RemoveRange(data.Count - framed[i + 5], framed[i + 5]);
            return data.ToArray();
        }

        /// <summary>The data the stand-in (or the one given) holds at the path (OBIS codes joined by '/').</summary>
        internal static string Held(ConnectedProgram program, string path, MucDevice.Device device = null)
        {
            string entries = string.Join("", path.Split('/').Select(o => "<path_Entry Type=\"uint64\" Value=\"0x" + o + "\"/>"));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Message("<SmlGetProcParReq Type=\"record\">" + Server() + "<parTreePath Type=\"record\">" + entries + "</parTreePath></SmlGetProcParReq>", "0x01"));
            XmlElement answer = (device ?? program.Device).Answer(new List<XmlElement> { doc.DocumentElement }).Single();
            XmlElement value = (XmlElement)answer.SelectSingleNode("SmlGetProcParRes/parTree/procParVal/value");
            return value == null ? null : value.GetAttribute("Value");
        }

        private static object Field(object page, string name)
        {
            return page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        [Fact]
        public void FirmwareUpload_ListIsRead_TheFileReachesTheDeviceBlockByBlock()
        {
            UCtrlPage page = program.Start("Wizard_FW_Upload").CurrentPage;
            DataGridView grid = Find<DataGridView>(page, "dataGridViewFirmwarList");
            Assert.True(ConnectedProgram.Pump(() => grid.Rows.Count > 0 && grid.Rows[0].Cells[0].Value != null), "no firmware list");
            Assert.Equal("MUC-LAN|2.310|active", Row(grid.Rows[0]));

            string[] blocks = { "0xA0B0C0D0E0F001", "0xA0B0C0D0E0F002", "0xA0B0C0D0E0F003" };
            string file = Path.Combine(Path.GetTempPath(), "MUC-LAN_2.320.sml");
            File.WriteAllBytes(file, FirmwareFile(blocks));
            try
            {
                // the file chosen as the remote control chooses it: checked at once, and sent once
                // its first window is prepared (the update handler reports it ready)
                page.OnARCCtrlToUCtrlPage(new object[] { "UPLOAD_FIRMWARE", file });
                Assert.True(ConnectedProgram.Pump(() => Field(page, "status").ToString() == "Finished"), "upload not finished: " + Field(page, "status"));
                Assert.Contains("Update candidate|MUC-LAN_2.320|ok", grid.Rows.Cast<DataGridViewRow>().Select(Row));
                // the MUC's own firmware: its upload node 818100020001 as the file names it
                Assert.Equal(Hex("MUC-LAN_2.320.sml"), Held(program, "818100020001/818100020002"));
                Assert.Equal("0xA0B0C0D0E0F001A0B0C0D0E0F002A0B0C0D0E0F003", Held(program, "818100020001/818100020006"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // the page in view starts an upload: its page stays in view and its job's row in the job
        // grid while the file is checked and sent, up to its end
        [Fact]
        public void FirmwareUpload_PageAndJobRowStayInViewToTheEnd()
        {
            UCtrlPage page = program.Start("Wizard_FW_Upload").CurrentPage;
            DataGridView list = Find<DataGridView>(page, "dataGridViewFirmwarList");
            Assert.True(ConnectedProgram.Pump(() => list.Rows.Count > 0 && list.Rows[0].Cells[0].Value != null), "no firmware list");
            typeof(FormMSCfg).GetMethod("showWizard", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program.Form, new object[] { page.getWizardRef(), true });
            DataGridView jobs = Find<DataGridView>(program.Form, "dataGridViewJobs");
            Func<bool> inView = () => program.Field<UCtrlPage>("CurrentUCtrlPage") == page &&
                jobs.Rows.Contains((DataGridViewRow)((MUCcontrol_DeviceHandler.DeviceJob)Field(page, "dj")).GridReference);
            string file = Path.Combine(Path.GetTempPath(), "MUC-LAN_2.330.sml");
            File.WriteAllBytes(file, FirmwareFile(new[] { "0xB1B2", "0xB3B4" }, "MUC-LAN_2.330.sml"));
            try
            {
                page.OnARCCtrlToUCtrlPage(new object[] { "UPLOAD_FIRMWARE", file });
                Assert.True(ConnectedProgram.Pump(() => !inView() || Field(page, "status").ToString() == "Finished"));
                Assert.True(inView(), "the page or its job's row left the view");
                Assert.Equal("Finished", Field(page, "status").ToString());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PlcDistributionUpload_TheFileGoesToTheDistributionNode()
        {
            UCtrlPage page = program.Start("Wizard_FW_Plc_Dist_Upload").CurrentPage;
            Assert.True(ConnectedProgram.Pump(() => Field(page, "status").ToString() == "Idle"), "distribution state not read");
            string file = Path.Combine(Path.GetTempPath(), "DC-PLC_1.400.sml");
            File.WriteAllBytes(file, FirmwareFile(new[] { "0xC1C2", "0xC3C4" }, "DC-PLC_1.400.sml"));
            try
            {
                page.OnARCCtrlToUCtrlPage(new object[] { "UPLOAD_FIRMWARE", file });
                Assert.True(ConnectedProgram.Pump(() => Field(page, "status").ToString() == "Finished"), "upload not finished: " + Field(page, "status"));
                // the file's MUC firmware node moved to the distribution node 818100030001
                Assert.Equal(Hex("DC-PLC_1.400.sml"), Held(program, "818100030001/818100030002"));
                Assert.Equal("0xC1C2C3C4", Held(program, "818100030001/818100020006"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
