/*
 * Tests the main window's connection workflow against a MucDevice.Server on a loopback port. The
 * Program fixture runs one STA background thread that takes Actions from a BlockingCollection. The
 * window is created on that thread, and every test body goes through Run, which waits for the step
 * and rethrows its exception on the test thread. Private fields of FormMSCfg and the controller's
 * state context are reached by reflection. Until pumps the window's messages on that thread while
 * it polls a condition. Each test's constructor first runs Disconnect, bringing the program back
 * towards CtrlStateIdle with no device connected.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CommonData;
using MUCcontrol;
using Xunit;

// The main window and the connection state are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MUCcontrol.Connect.Tests
{
    /// <summary>
    /// The stand-in device on a free loopback port and the main window as the program starts it,
    /// shared by the tests (under Xvfb). The window lives on one thread of its own, which the tests'
    /// steps run on (Run): the controller's messages reach the window through Invoke on it.
    /// </summary>
    public class Program : IDisposable
    {
        public readonly MucDevice.Server Device;
        public readonly int Port;
        public FormMSCfg Form;
        /// <summary>
        /// Only the window thread takes steps from this queue, so they run one after another, in
        /// the order added.
        /// </summary>
        readonly BlockingCollection<Action> steps = new BlockingCollection<Action>();

        public Program()
        {
            // Port 0 lets the system pick a free port; the listener is stopped so the device
            // server can bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Device = new MucDevice.Server(MucDevice.Device.Load(Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "device.txt")), Port, null);
            Device.Start();
            // GetConsumingEnumerable blocks until a step is added, so the thread waits between
            // steps instead of ending.
            Thread ui = new Thread(() => { foreach (Action step in steps.GetConsumingEnumerable()) step(); });
            // A background thread does not keep the process alive when the tests end.
            ui.IsBackground = true;
            // Windows Forms needs an STA thread, and the apartment must be set before Start.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // The window is created on the window thread, so its handle and messages belong to
            // that thread.
            Run(() => { Form = new FormMSCfg(); Form.Show(); Application.DoEvents(); });
        }

        /// <summary>
        /// Runs the steps on the window's thread; their failure is the caller's.
        /// </summary>
        public void Run(Action step)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            // done is set in finally, so Wait returns whether the step succeeded or threw.
            steps.Add(() => { try { step(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            // After 60 s the caller gets a TimeoutException while the step may still be running on
            // the window thread.
            if (!done.Wait(60000)) throw new TimeoutException();
            // ExceptionDispatchInfo rethrows the step's own exception with its original stack, so
            // an assertion failure reports as itself.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public T Field<T>(string name)
        {
            // An unknown name gives a null FieldInfo, and GetValue on it then throws.
            return (T)typeof(FormMSCfg).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>
        /// These properties read the fields again on each use, so they follow objects the window
        /// replaces, such as the wizard's current page.
        /// </summary>
        public Connection Connection { get { return Field<Connection>("Verbindung"); } }
        public MUC_Device Muc { get { return Field<MUC_Device>("MUC"); } }
        public UC_Connect Page { get { return (UC_Connect)Field<Wizard>("ConnectWizard").CurrentPage; } }

        /// <summary>
        /// The name of the controller's state (CtrlStateIdle, CtrlStateConnected ...).
        /// </summary>
        public string ControllerState
        {
            get { return Context.CurrentState.GetType().Name; }
        }

        public MUCCfgController.CtrlStateContext Context
        {
            get
            {
                object controller = Field<object>("MUCCtrl");
                // The controller is read as object and its private field context is taken from its
                // runtime type.
                return (MUCCfgController.CtrlStateContext)controller.GetType().GetField("context", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
            }
        }

        /// <summary>
        /// Runs the window's messages until the condition holds (false after 10 s).
        /// </summary>
        public bool Until(Func<bool> condition, int ms = 10000)
        {
            // A Stopwatch measures the elapsed time, so clock changes do not affect the wait.
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                // The condition is checked after each pass of messages, every 20 ms; once ms runs
                // out the result is false with no last check.
                if (condition()) return true;
                Thread.Sleep(20);
            }
            return false;
        }

        /// <summary>
        /// The user's steps: the menu's connect opens the connection window; LAN, address, port,
        /// login, Connect.
        /// </summary>
        public void Connect(string address, string user, string password)
        {
            ((ToolStripMenuItem)Field<object>("verbindungToolStripMenuItem")).PerformClick();
            // Handles the menu click's messages so the connection window is open before its fields
            // are set.
            Application.DoEvents();
            Connection c = Connection;
            c.SwitchToConnectionSource(eConnectionSource.LAN);
            c.textBoxAddress.Text = address;
            c.textBoxPort.Text = Port.ToString();
            c.textBoxUser.Text = user;
            c.textBoxPassword.Text = password;
            c.buttonConnect.PerformClick();
        }

        /// <summary>
        /// Back to no connection (the menu's disconnect) before a test starts.
        /// </summary>
        public void Disconnect()
        {
            // The disconnect menu item is clicked only while connected.
            if (CommonResources.Device_Connected)
                ((ToolStripMenuItem)Field<object>("toolStripMenuItem12")).PerformClick();
            // The result is not checked: a program that does not reach idle within 10 s shows up
            // in the test's own assertions.
            Until(() => !CommonResources.Device_Connected && ControllerState == "CtrlStateIdle");
        }

        public void Dispose()
        {
            // Disconnect pumps the window's messages, so it has to run on the window thread
            // through Run.
            Run(Disconnect);
            Device.Stop();
        }
    }

    public class ConnectTests : IClassFixture<Program>
    {
        readonly Program program;

        public ConnectTests(Program program)
        {
            this.program = program;
            // xUnit builds a new test class object for each test, so this disconnect runs before
            // every test.
            program.Run(program.Disconnect);
        }

        [Fact]
        public void ConnectReadsTheDeviceInformationAndShowsTheTreeOfItsType()
        {
            program.Run(() =>
            {
                program.Connect("127.0.0.1", "operator", "operator");

                // the connection window's "reached" line: the type stays from an earlier connect
                Assert.True(program.Until(() => program.Connection.textBoxInfo.Text.Contains("0500153B01EC46")), "no device information");
                // These values come from the device file the server loaded.
                Assert.Equal("0500153B01EC46", program.Muc.ServerID);
                Assert.Equal("2.310", program.Muc.CurrentFirmware);
                // the stand-in's class "MUC-LAN-DSL": the LAN/DSL tree
                Assert.Equal(eDeviceType.ORIGA_DSL_ETHERNET, program.Muc.DeviceType);
                // Assert.Same requires the active tree to be the very treeView_DSL object, not
                // just an equal one.
                Assert.Same(program.Field<UCtrlTreeView>("treeView_DSL"), program.Field<UCtrlTreeView>("CurrentActiveTree"));
                Assert.True(CommonResources.Device_Connected);
                Assert.Equal("CtrlStateConnected", program.ControllerState);
            });
        }

        [Fact]
        public void DisconnectReturnsToIdle()
        {
            program.Run(() =>
            {
                program.Connect("127.0.0.1", "operator", "operator");
                // Waits until the device type is known and the controller is connected, so the
                // disconnect ends a finished connection.
                Assert.True(program.Until(() => program.Muc.DeviceType != eDeviceType.UNKNOWN && program.ControllerState == "CtrlStateConnected"));

                ((ToolStripMenuItem)program.Field<object>("toolStripMenuItem12")).PerformClick();

                // On failure the message is the state the controller is left in.
                Assert.True(program.Until(() => program.ControllerState == "CtrlStateIdle" && !CommonResources.Device_Connected), program.ControllerState);
            });
        }

        /// <summary>
        /// Under Mono a connect to 0.0.0.0 is never answered, as by a host that never answers.
        /// </summary>
        [Fact]
        public void AConnectThatHangsIsStopped_AndTheNextConnectReachesTheDevice()
        {
            program.Run(() =>
            {
                program.Connect("0.0.0.0", "operator", "operator");
                // The connect must reach the LAN connecting state before the stop is clicked, or
                // no hanging connect is being stopped.
                Assert.True(program.Until(() => program.ControllerState == "CtrlStateConnectingToLan"), program.ControllerState);
                TextBox info = program.Connection.textBoxInfo;
                // The text length at this point marks where new text starts, so the check below
                // looks only at lines added after the stop.
                int seen = info.TextLength;

                program.Connection.buttonStop.PerformClick();

                Assert.True(program.Until(() => program.ControllerState == "CtrlStateIdle"), program.ControllerState);
                // Either the German or the English text is accepted, whichever language is active.
                Assert.True(program.Until(() => info.Text.Substring(seen).Contains("Verbindung beendet") || info.Text.Substring(seen).Contains("Connection terminated")), info.Text);

                program.Connect("127.0.0.1", "operator", "operator");

                // The same info box is reused, and the device's ServerID in it shows the second
                // connect reached the device.
                Assert.True(program.Until(() => info.Text.Contains("0500153B01EC46")), info.Text);
                Assert.Equal("CtrlStateConnected", program.ControllerState);
            });
        }

        [Fact]
        public void AWrongPasswordIsReportedAndLeavesTheProgramUnconnected()
        {
            program.Run(() =>
            {
                // The expected text comes from the program's own language function, so it matches
                // the active language.
                string refusal = Languages.noticeDeviceJobAttentionResponseNo(0x8181C7C7FE02);

                program.Connect("127.0.0.1", "operator", "wrong");

                // The refusal shown on the connect page is compared first, then the return to idle
                // without a connection.
                Assert.True(program.Until(() => program.Page.Refusal() == refusal), "no refusal shown");
                Assert.True(program.Until(() => program.ControllerState == "CtrlStateIdle" && !CommonResources.Device_Connected), program.ControllerState);
                Assert.Contains(refusal, program.Page.Controls[0].Text);
            });
        }

        [Fact]
        public void AnEmptyAddressIsRefusedByThePage()
        {
            program.Run(() =>
            {
                program.Connect("", "operator", "operator");
                // A condition that is never true makes Until a 500 ms pause that still handles the
                // window's messages.
                program.Until(() => false, 500);

                Assert.Equal(Languages.noticeInputInvalidIPAdress(), program.Connection.textBoxInfo.Text.Trim());
                // The refused address never leaves the controller's idle state.
                Assert.Equal("CtrlStateIdle", program.ControllerState);
            });
        }

        /// <summary>
        /// No serial port opens here (Mono's SerialPort fails on a pseudo-terminal): the attempt
        /// fails once the window's modem fields have reached the program's serial connector.
        /// </summary>
        [Fact]
        public void TheModemSourceHandsItsFieldsToTheModemConnect()
        {
            program.Run(() =>
            {
                ((ToolStripMenuItem)program.Field<object>("verbindungToolStripMenuItem")).PerformClick();
                Connection c = program.Connection;
                // Every modem field is set to a value that can be told apart, so the check below
                // shows each one arrived in the right place.
                c.comboBoxType.SelectedItem = "Modem";
                c.textBoxDialNumber.Text = "0891234567";
                c.textBoxComPort.Text = "/dev/no-modem";
                c.comboBoxBaudrate.SelectedItem = "19200";
                c.comboBoxDatabits.SelectedItem = "7";
                c.comboBoxParity.SelectedItem = "Even";
                c.comboBoxStopbits.SelectedItem = "2";
                c.comboBoxFlowcontrol.SelectedItem = "Xon/Xoff";
                c.buttonConnect.PerformClick();

                // The connect fails because no serial port opens at that path, after the fields
                // have been handed on.
                Assert.True(program.Until(() => c.textBoxInfo.Text.Contains("Verbindung fehlgeschlagen")), c.textBoxInfo.Text);
                // comStructure is read from the controller context's message handler, where the
                // fields end up.
                SerialTemplate.ComStructure port = (SerialTemplate.ComStructure)typeof(DrateNex.MessageHandler)
                    .GetField("comStructure", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Context.msgHandler);
                // Both arrays are compared item by item, so one assertion checks all seven values
                // in order.
                Assert.Equal(new object[] { "/dev/no-modem", 19200, 7, Parity.Even, StopBits.Two, Handshake.XOnXOff, "0891234567" },
                             new object[] { port.PortName, port.BaudRate, port.DataBits, port.Parity, port.StopBits, port.Handshake, port.DialNumber });
                // After the failure the controller is back in idle.
                Assert.Equal("CtrlStateIdle", program.ControllerState);
            });
        }

        /// <summary>
        /// Datei > Einstellungen...: the connection window shows the new LAN port at once.
        /// </summary>
        [Fact]
        public void NewSettingsReachTheConnectionWindow()
        {
            program.Run(() =>
            {
                // The flag is set only while the settings dialog runs and is cleared right after
                // the menu click returns.
                CommonData.Configuration.DoNotSaveConfig = true;
                // The timer is started before the menu click, so it can act on the dialog while
                // the click is still being handled.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    Settings settings = Application.OpenForms.OfType<Settings>().FirstOrDefault(f => f.Visible);
                    // Until a visible Settings form exists, the tick does nothing and the timer
                    // tries again 50 ms later.
                    if (settings == null) return;
                    // The timer is disposed at once, so the dialog is handled only once.
                    timer.Dispose();
                    ((NumericUpDown)typeof(Settings).GetField("numericTcpPort", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(settings)).Value = 27299;
                    ((Button)settings.AcceptButton).PerformClick();
                };
                timer.Start();
                ((ToolStripMenuItem)program.Field<object>("einstellungenToolStripMenuItem")).PerformClick();
                CommonData.Configuration.DoNotSaveConfig = false;

                // The port text is checked right after the click returns, showing the new port
                // reached the connection window without any further step.
                Assert.Equal("27299", program.Connection.textBoxPort.Text);
            });
        }
    }
}
