using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using CommonData;
using MUCcontrol.Remoting;
using Xunit;

// The main window, the connection and the controller's static events are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MUCcontrol.Arc.Tests
{
    /// <summary>
    /// The program as a user runs the remote controller: the main window (not connected), the
    /// stand-in MUC on loopback at the main window's LAN port, the ARC window opened from the main
    /// window's ARC button. Runs under Xvfb.
    /// </summary>
    public class ArcProgram : IDisposable
    {
        public readonly FormMSCfg Form;
        public readonly int Port;
        public System.Collections.Generic.Dictionary<string, Job> Jobs;
        private readonly MucDevice.Server server;

        public ArcProgram()
        {
            Port = FreePort();
            server = new MucDevice.Server(MucDevice.Device.Load(Path.Combine(Path.GetDirectoryName(typeof(ArcProgram).Assembly.Location), "device.txt")), Port, null);
            server.Start();
            CommonResources.tcpServerPort = Port;

            Form = new FormMSCfg();
            Form.Show();
            Application.DoEvents();
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static T Field<T>(object o, string name)
        {
            Type ty = o.GetType(); while (ty.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null) ty = ty.BaseType; return (T)ty.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static void Click(object o, string handler)
        {
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Opens the ARC window with the main window's ARC button, imports the job list of the
        /// folder, starts it and lets the windows work until the controller reports all done (at
        /// most 90 s). Returns the job grid.
        /// </summary>
        public DataGridView Run(string folder)
        {
            Click(Form, "buttonARC_Click");
            ARCWindow arc = Field<ARCWindow>(Form, "arcWindow");
            Field<TextBox>(arc, "textBoxSourceDir").Text = folder;
            Click(arc, "buttonImport_Click");
            Click(arc, "buttonStart_Click");
            Assert.True(CommonResources.ISCurrentlyARC_Scripting, "the job list was not imported");
            DateTime end = DateTime.Now.AddSeconds(90);
            while (CommonResources.ISCurrentlyARC_Scripting && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.False(CommonResources.ISCurrentlyARC_Scripting, "the run did not end");
            Jobs = Field<System.Collections.Generic.Dictionary<string, Job>>(arc, "jobs");
            // the last status changes reach the list after the run's end
            for (int i = 0; i < 50; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            return Field<DataGridView>(arc, "dataGridViewJobs");
        }

        // Closing the main window ends the process (FormMSCfg_FormClosing): it is only hidden.
        public void Dispose()
        {
            Form.Hide();
            server.Stop();
        }
    }

    public class ArcTests : IClassFixture<ArcProgram>
    {
        private readonly ArcProgram program;

        public ArcTests(ArcProgram program)
        {
            this.program = program;
        }

        private static string Status(DataGridView jobs, int row)
        {
            return Convert.ToString(jobs.Rows[row].Cells[3].Value);
        }

        // the example list: the entry with the right login is connected, its action's result
        // recorded and the entry done; the one with the wrong password fails; the run goes on to
        // the end
        [Fact]
        public void TwoEntryListRunsToTheEndWithOneDoneAndOneFailed()
        {
            DataGridView jobs = program.Run(Path.Combine(Path.GetDirectoryName(typeof(ArcProgram).Assembly.Location), "arc"));

            Assert.Equal(2, jobs.Rows.Count);
            Assert.Equal(ARCCommonData.StatusToPlaintext(Job.eStatus.Finished), Status(jobs, 0));
            Assert.NotEqual(ARCCommonData.StatusToPlaintext(Job.eStatus.Finished), Status(jobs, 1));
            Assert.NotEqual(ARCCommonData.StatusToPlaintext(Job.eStatus.Ready), Status(jobs, 1));
            // the action's own result (the function needs a licence, which the stand-in refuses:
            // its page can't be opened, "Init-Fehler")
            Job.Action misc = program.Jobs["1_0500153B01EC46"].actions["MISC"];
            Assert.Equal(Job.eStatus.ErrorByInit, misc.Status);
        }

        // a device that takes the connection and never answers: the job's watchdog (its TIMEOUT)
        // ends it
        [Fact]
        public void WatchdogEndsAJobThatGetsNoAnswer()
        {
            TcpListener silent = new TcpListener(IPAddress.Loopback, ArcProgram.FreePort());
            silent.Start();
            string folder = Path.Combine(Path.GetTempPath(), "arc-silent-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "jobs.csv"),
                "FILEID;task-file\nJOB\n{\n ID { 9 }\n SERVERID { 0500153B01EC46 }\n USERNAME { operator }\n PASSWORD { operator }\n" +
                " LAN\n {\n  IP { 127.0.0.1 }\n  TIMEOUT { 2 }\n }\n ACTION\n {\n  ID { MISC }\n  LOG_PERIOD_RECORD { 60 }\n }\n}\n");
            CommonResources.tcpServerPort = ((IPEndPoint)silent.LocalEndpoint).Port;
            try
            {
                DataGridView jobs = program.Run(folder);
                Assert.Equal(ARCCommonData.StatusToPlaintext(Job.eStatus.AbortedByTimeout), Status(jobs, 0));
            }
            finally
            {
                CommonResources.tcpServerPort = program.Port;
                silent.Stop();
                Directory.Delete(folder, true);
            }
        }

        // an action with its own TIMEOUT: the job's timeout (its LAN TIMEOUT) stays the one the
        // other actions get
        [Fact]
        public void ActionTimeoutIsNotTheOtherActionsTimeout()
        {
            string folder = Path.Combine(Path.GetTempPath(), "arc-timeout-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "jobs.csv"),
                "FILEID;task-file\nJOB\n{\n ID { 7 }\n SERVERID { 0500153B01EC46 }\n USERNAME { operator }\n PASSWORD { operator }\n" +
                " LAN\n {\n  IP { 127.0.0.1 }\n  TIMEOUT { 10 }\n }\n ACTION\n {\n  ID { MISC }\n  TIMEOUT { 3 }\n  LOG_PERIOD_RECORD { 60 }\n }\n" +
                " ACTION\n {\n  ID { DEVICELIST }\n  DIRECTORYPATH { " + Path.Combine(folder, "list") + " }\n }\n}\n");
            try
            {
                System.Collections.Generic.Dictionary<string, Job> jobs = new System.Collections.Generic.Dictionary<string, Job>();
                new MUCcontrol.Remoting.FileHandler.FileImport().createJobs(folder, jobs);
                Job job = jobs["7_0500153B01EC46"];
                Assert.Equal(3, job.actions["MISC"].timeout);
                Assert.Equal(10, job.actions["DEVICELIST"].timeout);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // a node's queue renewed while another thread pushes into it: every push ends cleanly
        [Fact]
        public void QueueRenewedWhilePushingKeepsEachPushToItself()
        {
            MUCcontrol.Remoting.MsgNodeHandler.SyncQueue<int> queue = new MUCcontrol.Remoting.MsgNodeHandler.SyncQueue<int>("test");
            Exception error = null;
            System.Threading.Thread pusher = new System.Threading.Thread(() =>
            {
                try { for (int i = 0; i < 100000; i++) queue.Push(i, false); }
                catch (Exception e) { error = e; }
            });
            pusher.Start();
            while (pusher.IsAlive) queue.Renew();
            Assert.Null(error);
        }

        // closing the ARC window: the settings are read and saved again
        [Fact]
        public void ClosingTheArcWindowLetsTheSettingsBeSavedAgain()
        {
            ArcProgram.Click(program.Form, "buttonARC_Click");
            ArcProgram.Field<ARCWindow>(program.Form, "arcWindow").Close();
            Application.DoEvents();
            Assert.False(CommonData.Configuration.DoNotSaveConfig);
            Assert.False(CommonData.Configuration.DoNotReadConfig);
        }
    }
}
