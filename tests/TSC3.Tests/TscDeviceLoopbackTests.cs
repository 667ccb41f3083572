/*
 * Runs TSC3 IPT devices against each other over loopback. An xServerTCP<TscDevice> accepts a
 * client TscDevice; handlers on the accepted device answer requests, and events on the client
 * record the answers. Every wait is bounded by a five-second limit. Two tests create internal job
 * classes by reflection and feed them messages directly, and one of them redirects Console.Out to
 * run a lock probe at a logged moment. The last test runs a full TscDeviceController with a stub
 * database node, and every socket test closes its client and server in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Configuration;
using TSC3.Device;
using TSC3.lib.io;
using TscTypes;
using xSocket;
using Xunit;

namespace TSC3.Tests
{
    /// <summary>IPT devices talking over 127.0.0.1.</summary>
    public class TscDeviceLoopbackTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

        /// <summary>
        /// Binds port 0 so the system picks a free port, reads that port, and releases it for the
        /// server to bind.
        /// </summary>
        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static TscDevice ConnectedIptClient(int port)
        {
            TscDevice client = new TscDevice();
            // The protocol is set before connecting, so the client connects as an IPT device.
            client.device_status.Protocol = eGateProtocol.IPT;
            ManualResetEvent connected = new ManualResetEvent(false);
            // Only a successful connect sets the event; a failed connect leaves it unset, and the
            // assertion below fails.
            client.OnConnected += (d, ok) => { if (ok) connected.Set(); };
            client.BeginConnect(IPAddress.Loopback, port);
            Assert.True(connected.WaitOne(Wait), "no connection");
            return client;
        }

        [Fact]
        public void ScrambledLogin_ThenConnectionOpenRequest_GetsItsResponse()
        {
            int port = FreePort();
            xServerTCP<TscDevice> server = new xServerTCP<TscDevice>(IPAddress.Loopback, port);
            string loginUser = null, loginPwd = null, openNumber = null;
            byte openSeq = 0;
            // Handlers are attached to each accepted device, so it is the server side of that
            // connection that answers the client.
            server.OnClientConnect += dev =>
            {
                dev.OnLogin += (d, user, pwd, ip, seq) =>
                {
                    loginUser = user; loginPwd = pwd;
                    // The response carries the request's sequence number, which the client uses to
                    // pair it with its request.
                    TscDeviceMsg_IptScrambledLoginResponse rsp = new TscDeviceMsg_IptScrambledLoginResponse(seq);
                    rsp.SuccessFlag.val = (int)eRspMsgConstants.IPT_RSP_OK;
                    // WDT and newAddress are given values that the client-side asserts below
                    // check.
                    rsp.WDT.val = 7;
                    rsp.newAddress = "next";
                    d.SendLoginRspMsg(rsp);
                };
                dev.OnIptConnectionOpenRequest += (d, number, seq) =>
                {
                    openNumber = number; openSeq = seq;
                    TscDeviceMsg_IptConnectionOpenResponse rsp = new TscDeviceMsg_IptConnectionOpenResponse(seq);
                    rsp.response.val = IPT_Value.Connection_Open_Response.Verbindungsaufbau_erfolgreich;
                    d.SendMsg(rsp);
                };
            };
            server.Start(true);
            TscDevice client = ConnectedIptClient(port);
            try
            {
                int loginResponse = -1, wdt = -1, openResponse = -1;
                string newAddress = null;
                byte openRspSeq = 0;
                ManualResetEvent loggedIn = new ManualResetEvent(false), opened = new ManualResetEvent(false);
                client.OnIptScrambledLoginResponse += (d, response, watchdog, address) =>
                {
                    loginResponse = response; wdt = watchdog; newAddress = address; loggedIn.Set();
                };
                client.OnIptConnectionOpenResponse += (d, response, seq) => { openResponse = response; openRspSeq = seq; opened.Set(); };

                TscDeviceMsg_IptScrambledLoginRequest login = new TscDeviceMsg_IptScrambledLoginRequest();
                login.User = "gate1";
                login.Password = "secret";
                client.SendLoginRequestMsg(login);
                Assert.True(loggedIn.WaitOne(Wait), "no login response");
                Assert.Equal("gate1", loginUser);
                Assert.Equal("secret", loginPwd);
                Assert.Equal((int)eRspMsgConstants.IPT_RSP_OK, loginResponse);
                Assert.Equal(7, wdt);
                Assert.Equal("next", newAddress);

                // The sequence comes from the client's counter, and the server echoes it, so both
                // sides must agree on it.
                TscDeviceMsg_IptConnectionOpenRequest open = new TscDeviceMsg_IptConnectionOpenRequest(client.getNextSeqNo());
                open.number = "0815";
                client.SendMsg(open);
                Assert.True(opened.WaitOne(Wait), "no connection open response");
                Assert.Equal("0815", openNumber);
                Assert.Equal(open.Header.Sequence, openSeq);
                Assert.Equal(open.Header.Sequence, openRspSeq);
                Assert.Equal(IPT_Value.Connection_Open_Response.Verbindungsaufbau_erfolgreich, openResponse);
            }
            finally
            {
                client.Close();
                server.Stop();
            }
        }

        [Fact]
        public void PushTargetDeregistration_OfATargetBeforeOthers_IsReportedAsSuccess()
        {
            int port = FreePort();
            xServerTCP<TscDevice> server = new xServerTCP<TscDevice>(IPAddress.Loopback, port);
            TscDevice gate = null;
            ManualResetEvent accepted = new ManualResetEvent(false);
            server.OnClientConnect += dev =>
            {
                // The accepted device is kept so that the push job can be built for it below.
                gate = dev;
                dev.OnLogin += (d, user, pwd, ip, seq) =>
                {
                    TscDeviceMsg_IptScrambledLoginResponse rsp = new TscDeviceMsg_IptScrambledLoginResponse(seq);
                    rsp.SuccessFlag.val = (int)eRspMsgConstants.IPT_RSP_OK;
                    d.SendLoginRspMsg(rsp);
                };
                // Set only after the login handler is attached, so once it fires, gate is assigned
                // and answers logins.
                accepted.Set();
            };
            server.Start(true);
            TscDevice client = ConnectedIptClient(port);
            try
            {
                ManualResetEvent loggedIn = new ManualResetEvent(false), answered = new ManualResetEvent(false);
                client.OnIptScrambledLoginResponse += (d, response, watchdog, address) => loggedIn.Set();
                int deregResponse = -1;
                string deregTarget = null;
                client.OnIptPushTargetDeregisterResponse += (d, response, targetName, seq) =>
                {
                    deregResponse = response; deregTarget = targetName; answered.Set();
                };
                TscDeviceMsg_IptScrambledLoginRequest login = new TscDeviceMsg_IptScrambledLoginRequest();
                login.User = "gate1";
                login.Password = "secret";
                client.SendLoginRequestMsg(login);
                Assert.True(accepted.WaitOne(Wait) && loggedIn.WaitOne(Wait), "no login response");

                // the push job the controller makes for the gate (an internal class), the device
                // asking to deregister the first of its two targets
                IDeviceJob job = (IDeviceJob)Activator.CreateInstance(typeof(TscDeviceController).Assembly.GetType("TSC3.DeviceJob_Push"),
                    (ulong)1, new TscDeviceController("DEVCTRL"), gate, new NodeConfiguration());
                // The job must be started before it takes a deregister request.
                job.ProcessMsg(new Msg(eCommandID.Cmd_PushJob_JobStart));
                Msg request = new Msg(eCommandID.Cmd_Push_TargetDeRegister_Request);
                request.sData = "target1";
                // A fixed sequence number sent with the deregister request to the job.
                request.seq = 9;
                job.ProcessMsg(request);

                // the database's list of the gate's targets, the asked one first
                Dictionary<string, PushTargetEntry> targets = new Dictionary<string, PushTargetEntry>();
                foreach (string name in new[] { "target1", "target2" })
                {
                    PushTargetEntry entry = new PushTargetEntry();
                    entry.PushTargetName = name;
                    entry.PushTargetGateName = "gate1";
                    targets.Add(name, entry);
                }
                // The database's answer lists two targets with the requested one first, which is
                // the case in the test's name.
                job.ProcessMsg(new Msg(eCommandID.Rsp_DB_GetAllPushTargetList, targets));

                Assert.True(answered.WaitOne(Wait), "no deregister response");
                Assert.Equal("target1", deregTarget);
                // A response of 1 is what this test names success.
                Assert.Equal(1, deregResponse);
            }
            finally
            {
                client.Close();
                server.Stop();
            }
        }

        /// <summary>Console sink that runs a check on the writing thread when a line holds the text.</summary>
        private class ProbeWriter : StringWriter
        {
            private readonly string text;
            private readonly Action probe;
            public ProbeWriter(string text, Action probe) { this.text = text; this.probe = probe; }
            /// <summary>
            /// Only WriteLine(string) is overridden; other writes go to the underlying
            /// StringWriter, and the probe runs on whichever thread logs the line.
            /// </summary>
            public override void WriteLine(string value) { if (value != null && value.Contains(text)) probe(); }
        }

        [Fact]
        public void LinkJob_ReplayingAQueuedCommand_KeepsOtherThreadsOut()
        {
            TscDeviceController ctrl = new TscDeviceController("DEVCTRL");
            TscDevice gate = new TscDevice();
            gate.device_properties.devicename = "gate1";
            IDeviceJob job = (IDeviceJob)Activator.CreateInstance(typeof(TscDeviceController).Assembly.GetType("TSC3.DeviceJob_LL"),
                (ulong)1, ctrl, gate);
            // The lock that ProcessMsg uses, read by reflection so the probe can try to take it.
            object jobLock = job.GetType().GetField("ProcessMsgLock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(job);
            // while the queued command is replayed, the node timer's thread tries to get in
            bool? timerGotIn = null;
            // Turns on console logging, so the job's log lines reach the ProbeWriter installed
            // below.
            ctrl.DevCntrLog.LOG_ENABLE_CONSOLE_OUTPUT = 1;
            TextWriter console = Console.Out;
            Console.SetOut(new ProbeWriter("from Queue", () =>
            {
                // Monitor is reentrant, so the lock must be tried from a separate thread: the
                // logging thread may already hold it. Join makes the result ready before logging
                // continues.
                Thread timer = new Thread(() =>
                {
                    timerGotIn = Monitor.TryEnter(jobLock);
                    // Releases the lock at once if it was taken, so that the job is not blocked.
                    if (timerGotIn == true) Monitor.Exit(jobLock);
                });
                timer.Start();
                timer.Join();
            }));
            // a link connect the database refuses, with a trace level change queued while it waits
            try
            {
                job.ProcessMsg(new Msg(eCommandID.CMDS_Cmd_StartLLGate));
                job.ProcessMsg(new Msg(eCommandID.CMDS_Cmd_SetTraceLevel, (object)0));
                conresult refused = new conresult();
                // A nonzero status is the database refusing the link.
                refused.status = 1;
                refused.obj = new DeviceInformation();
                job.ProcessMsg(new Msg(eCommandID.DBCTRL_Rsp_Gate_Disc_And_Check_LL, refused));
            }
            finally
            {
                // Console.Out is restored even if processing throws, so other tests' output is not
                // captured.
                Console.SetOut(console);
            }
            // Null fails this assert as well, so the test also fails if the probe's log line was
            // never written.
            Assert.Equal(false, timerGotIn);
        }

        /// <summary>Stands in for the database node: accepts every login.</summary>
        private class AcceptingDb : MsgNode
        {
            /// <summary>
            /// Registered as "DBCTRL", so the controller's database messages are routed to this
            /// node.
            /// </summary>
            public AcceptingDb() : base("DBCTRL") { }

            public override void OnRecvMsg(Msg msg)
            {
                if (msg.CommandID != eCommandID.CMD_DB_CHECKLOGIN)
                    return;
                result r = (result)msg.obj;
                DeviceInformation info = (DeviceInformation)r.obj;
                // A watchdog of 5 and status 0 mark the login as accepted; the reply goes back to
                // the node that asked.
                info.watchdog = 5;
                r.status = 0;
                PostMsg(new Msg(eCommandID.CMD_DB_CHECKLOGIN_RSP, r), msg.SourceAddr);
            }
        }

        [Fact]
        public void Device_LogsInToTheController()
        {
            int port = FreePort();
            MsgController mc = new MsgController();
            TscDeviceController ctrl = new TscDeviceController("DEVCTRL");
            AcceptingDb db = new AcceptingDb();
            mc.RegisterMsgNode(ctrl);
            mc.RegisterMsgNode(db);
            ctrl.Start();
            db.Start();
            // The server's address and port come from the controller's private configuration, so
            // they are set by reflection before StartServer.
            NodeConfiguration cfg = (NodeConfiguration)typeof(TscDeviceController)
                .GetField("myConfiguration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctrl);
            cfg.Node_IP = "127.0.0.1";
            cfg.ITP_Port = (uint)port;
            cfg.DeviceIDTimeout = 30;
            // Must follow the configuration changes, since the server binds to Node_IP and
            // ITP_Port.
            ctrl.StartServer();
            TscDevice client = ConnectedIptClient(port);
            try
            {
                int response = -1;
                ManualResetEvent loggedIn = new ManualResetEvent(false);
                client.OnIptPublicLoginResponse += (d, r, wdt, address) => { response = r; loggedIn.Set(); };

                TscDeviceMsg_IptPublicLoginRequest login = new TscDeviceMsg_IptPublicLoginRequest();
                login.User = "gate7";
                login.Password = "pw";
                client.SendLoginRequestMsg(login);

                Assert.True(loggedIn.WaitOne(Wait), "no login response");
                Assert.Equal((int)eRspMsgConstants.IPT_RSP_OK, response);
                // After the login, exactly one device is listed, under the user name it logged in
                // with.
                Assert.Equal(1, ctrl.getDeviceCount());
                Assert.True(ctrl.getDeviceListReference()["gate7"].device_status.LoggedIn);
            }
            finally
            {
                client.Close();
                // Both nodes are stopped, since each was started with Start above.
                ctrl.Stop();
                db.Stop();
            }
        }
    }
}
