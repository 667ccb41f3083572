/*
 * Drives the client Controller only through messages posted on a MsgController, and collects what
 * it reports to the GUI in a blocking queue. It reads the controller's private state context
 * through reflection so that tests can check or force the current state. One controller is shared
 * by all tests. Each test's constructor drains leftover GUI messages and resets the state to idle,
 * so tests do not see each other's traffic. LAN tests use a loopback listener on a system-chosen
 * port, either accepting or already stopped so the connect is refused; the other tests set a state
 * directly and post the message it handles.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using CommonData;
using MUCCfgController;
using Xunit;

namespace SimSClient.Tests
{
    public class ControllerFixture
    {
        public readonly MsgController msgCtrl = new MsgController();
        public readonly BlockingCollection<Msg> gui = new BlockingCollection<Msg>();
        public readonly Controller controller;

        // One controller for all tests: every message node and send queue holds a pool thread for
        // good, and under Mono the pool grows by one thread each half second. Built outside the
        // test methods, whose synchronization context would wait for those workers to end.
        public ControllerFixture()
        {
            controller = new Controller(Controller.ID, msgCtrl);
            // Attached before the node is registered and started, so no GUI message from the
            // controller is missed.
            controller.delOnCtrlToDelegate += (msg, context) => gui.Add(msg);
            msgCtrl.RegisterMsgNode(controller);
            controller.Start();
        }
    }

    public class ControllerTests : IClassFixture<ControllerFixture>
    {
        readonly MsgController msgCtrl;
        readonly BlockingCollection<Msg> gui;
        readonly Controller controller;

        public ControllerTests(ControllerFixture fixture)
        {
            msgCtrl = fixture.msgCtrl;
            gui = fixture.gui;
            controller = fixture.controller;
            Msg stale;
            // Messages left over from an earlier test would otherwise be taken by NextToGui as
            // this test's answers.
            while (gui.TryTake(out stale)) { }
            Context.CurrentState = new CtrlStateIdle();
        }

        CtrlStateContext Context
        {
            // Reads the private field on every access, so an assignment through Context replaces
            // the controller's live state.
            get { return (CtrlStateContext)typeof(Controller).GetField("context", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller); }
        }

        /// <summary>
        /// Discards messages with other command ids. Each TryTake waits up to 15 s, and the method
        /// returns null once a wait passes with nothing arriving.
        /// </summary>
        Msg NextToGui(eCommandID cmd)
        {
            Msg msg;
            while (gui.TryTake(out msg, 15000))
            {
                if (msg.CommandID == cmd) return msg;
            }
            return null;
        }

        void ConnectToLan(int port)
        {
            Msg msg = new Msg(eCommandID.Cmd_ConnectToLan);
            msg.IP = "127.0.0.1";
            msg.Port = port;
            Assert.True(msgCtrl.PostMsg(msg, Controller.ID));
        }

        [Fact]
        public void ConnectToLan_MovesIdleConnectingConnected_AndBackToIdleWhenTheLinkDrops()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // Accepting starts before the connect is posted, so the controller's connection
                // has a pending accept waiting for it.
                var accept = listener.AcceptTcpClientAsync();

                ConnectToLan(((IPEndPoint)listener.LocalEndpoint).Port);

                Assert.True(accept.Wait(15000));
                Msg response = NextToGui(eCommandID.Rsp_ConnectToLan);
                Assert.NotNull(response);
                Assert.True(response.bData);
                Assert.IsType<CtrlStateConnected>(Context.CurrentState);
                Assert.IsType<CtrlStateConnectingToLan>(Context.PreviousState);

                // Closing the server side of the socket is what makes the controller see the link
                // drop.
                accept.Result.Close();

                Msg lost = NextToGui(eCommandID.CONNECTION_LOST);
                Assert.NotNull(lost);
                Assert.True(lost.bData1);
                Assert.IsType<CtrlStateIdle>(Context.CurrentState);
            }
            finally { listener.Stop(); }
        }

        [Fact]
        public void ConnectToLan_Refused_ReturnsToIdle()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping the listener leaves a port that nothing listens on, so the connect is
            // refused.
            listener.Stop();

            ConnectToLan(port);

            Msg response = NextToGui(eCommandID.Rsp_ConnectToLan);
            Assert.NotNull(response);
            Assert.False(response.bData);
            Assert.IsType<CtrlStateIdle>(Context.CurrentState);
            Assert.IsType<CtrlStateConnectingToLan>(Context.PreviousState);
        }

        /// <summary>
        /// No port opens here: the modem's port is registered by a failed connect, then the
        /// controller is put back into dialling as a modem still being dialled leaves it.
        /// </summary>
        [Fact]
        public void DisconnectSerialModem_WhileDialling_ReachesTheMessageHandler()
        {
            Msg connect = new Msg(eCommandID.Cmd_ConnectToSerialModem);
            // The device path does not exist, so the connect fails, but per the summary it still
            // registers the port.
            connect.sData = "/dev/no-modem";
            connect.sData1 = "0891234567";
            connect.sData2 = "None";
            connect.sData3 = "One";
            connect.sData4 = "None";
            connect.iData = 9600;
            connect.iData1 = 8;
            Assert.True(msgCtrl.PostMsg(connect, Controller.ID));
            // The response must arrive before the state is forced, or it could overwrite the
            // dialling state.
            Assert.NotNull(NextToGui(eCommandID.Rsp_ConnectToSerialModem));

            ManualResetEventSlim closed = new ManualResetEventSlim();
            DrateNex.MessageHandler.MODEMDisconnectedDelegate onClosed = closed.Set;
            Context.msgHandler.MODEMDisconnected += onClosed;
            try
            {
                // Forces the dialling state, because the failed connect did not leave the
                // controller there.
                Context.CurrentState = new CtrlStateConnectingToSerialModem();
                Msg stop = new Msg(eCommandID.Cmd_DisconnectSerialModem);
                stop.sData = "/dev/no-modem";
                Assert.True(msgCtrl.PostMsg(stop, Controller.ID));

                Assert.True(closed.Wait(10000), "the modem's port was not closed");
            }
            finally { Context.msgHandler.MODEMDisconnected -= onClosed; }
        }

        [Fact]
        public void LostIptMasterConnection_MovesToConnectionLost()
        {
            CtrlStateIPTMasterConnected connected = new CtrlStateIPTMasterConnected();
            // The flag is set before the state is installed, so the state is in place before
            // CONNECTION_LOST is posted.
            connected.initialisedByTSC = true;
            Context.CurrentState = connected;

            Assert.True(msgCtrl.PostMsg(new Msg(eCommandID.CONNECTION_LOST), Controller.ID));

            Msg lost = NextToGui(eCommandID.CONNECTION_LOST);
            Assert.NotNull(lost);
            Assert.True(lost.bData1);
            Assert.IsType<CtrlStateConnectionLost>(Context.CurrentState);
        }

        [Fact]
        public void ConnectToIptMaster_AfterTheLinkWasLost_ReachesTheMasterOnce()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Context.CurrentState = new CtrlStateConnectionLost();
                Msg login = new Msg(eCommandID.Cmd_ConnectToIPTMaster);
                login.IP = IPAddress.Loopback.ToString();
                login.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                login.sData = "muc01";
                login.sData1 = "muc01";
                Assert.True(msgCtrl.PostMsg(login, Controller.ID));

                var first = listener.AcceptTcpClientAsync();
                Assert.True(first.Wait(15000));
                // A second accept within 3 s would mean the controller opened a second connection
                // to the master.
                Assert.False(listener.AcceptTcpClientAsync().Wait(3000), "the connect request reached the message handler twice");
                first.Result.Close();
                // Takes the response so that it is not left in the queue; its value is not
                // checked.
                NextToGui(eCommandID.AVAILABLE_COMPORTS_RESPONSE);
            }
            finally { listener.Stop(); }
        }
    }
}
