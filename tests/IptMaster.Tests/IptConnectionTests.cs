/*
 * Runs an IPT connection end to end on loopback. A Master loaded from accounts.txt listens on a
 * free port, and an IptClient answering from device.txt logs in as muc01. A
 * DrateNex.MessageHandler registered as MsgHandler is driven by commands posted from the Owner
 * node, and its responses come back to Owner. Login and Call each post one command and wait for
 * its response; the first test then sends SML built from XML and parses the answers forwarded to
 * Owner.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using CommonData;
using MucDevice;
using SMLInteropt;
using Xunit;

namespace IptMaster.Tests
{
    /// <summary>
    /// The program's IPT connection (MessageHandler with SimSClientDevIPT) logs in to the stand-in
    /// master on loopback, calls the stand-in MUC logged in there and exchanges SML with it.
    /// </summary>
    public class IptConnectionTests : IDisposable
    {
        readonly Master master;
        readonly IptClient muc;
        readonly int port;
        readonly MsgController ctrl = new MsgController();
        readonly Owner owner = new Owner();
        readonly DrateNex.MessageHandler handler;

        class Owner : MsgNode
        {
            public readonly BlockingCollection<Msg> Received = new BlockingCollection<Msg>();
            public Owner() : base("Owner") { }
            public override void OnRecvMsg(Msg msg) { Received.Add(msg); }

            /// <summary>
            /// Discards messages with other commands and returns the first one that matches. It
            /// returns null when no message arrives for five seconds.
            /// </summary>
            public Msg Next(eCommandID cmd)
            {
                Msg msg;
                while (Received.TryTake(out msg, 5000))
                    if (msg.CommandID == cmd) return msg;
                return null;
            }
        }

        public IptConnectionTests()
        {
            // Port 0 makes the system choose an unused port; the probe is stopped so that the
            // Master can bind the port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The accounts and device files are looked up beside the test assembly, not in the
            // current directory.
            string dir = Path.GetDirectoryName(typeof(IptConnectionTests).Assembly.Location);
            master = new Master(Master.LoadAccounts(Path.Combine(dir, "accounts.txt")), port);
            master.Start();

            muc = new IptClient(MucDevice.Device.Load(Path.Combine(dir, "device.txt")), "muc01", "muc01");
            ManualResetEvent loggedIn = new ManualResetEvent(false);
            // Only a login answer of 1 counts as success. The constructor waits up to five seconds
            // for it before building the handler.
            muc.LoginAnswered += r => { if (r == 1) loggedIn.Set(); };
            muc.Start(IPAddress.Loopback, port);
            Assert.True(loggedIn.WaitOne(5000), "the MUC stand-in did not log in");

            // the handler's send queues are BackgroundWorkers that never end; made without xunit's
            // synchronization context, the test does not wait for them
            SynchronizationContext testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            handler = new DrateNex.MessageHandler("MsgHandler", "Owner", ctrl);
            SynchronizationContext.SetSynchronizationContext(testContext);
            ctrl.RegisterMsgNode(owner);
            ctrl.RegisterMsgNode(handler);
            owner.Start();
            handler.Start();
        }

        /// <summary>
        /// Stops the parts in the reverse of their start order: handler, owner, MUC, master.
        /// </summary>
        public void Dispose()
        {
            handler.Stop();
            owner.Stop();
            muc.Stop();
            master.Stop();
        }

        Msg Login(string name, string password)
        {
            // IP and Port point at the master, and sData and sData1 carry the account name and
            // password.
            Msg login = new Msg(eCommandID.Cmd_ConnectToIPTMaster);
            login.IP = "127.0.0.1";
            login.Port = port;
            login.sData = name;
            login.sData1 = password;
            owner.PostMsg(login, "MsgHandler");
            return owner.Next(eCommandID.Rsp_ConnectToIPTMaster);
        }

        Msg Call(string number)
        {
            // sData is the calling account, as in the send and hang-up commands, and sData2 is the
            // number to call.
            Msg call = new Msg(eCommandID.Cmd_ConnectToIPTClient);
            call.sData = "muccontrol";
            call.sData1 = "MUC";
            call.sData2 = number;
            owner.PostMsg(call, "MsgHandler");
            return owner.Next(eCommandID.Rsp_ConnectToIPTClient);
        }

        /// <summary>
        /// One SML file with three messages: an open request, a GetProcPar request for two
        /// parameter paths with transaction id 2001, and a close request.
        /// </summary>
        const string DeviceInfoRequest =
            "<SmlFile><SmlMessage><SmlMsgHeader Type=\"record\"><groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlOpenReq Type=\"record\"><clientId Type=\"data\" Value=\"0x0102\"/>" +
            "<reqFileId Type=\"data\" Value=\"00000001\"/><serverId Type=\"data\" Value=\"0x\"/><username Type=\"data\" Value=\"operator\"/><password Type=\"data\" Value=\"operator\"/></SmlOpenReq></SmlMessage>" +
            "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"2001\" /><groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader>" +
            "<SmlGetProcParReq Type=\"record\"><serverId Type=\"data\" Value=\"0x\"/><username Type=\"data\" Value=\"operator\"/><password Type=\"data\" Value=\"operator\"/>" +
            "<parTreePath Type=\"record\"><path_Entry Type=\"uint64\" Value=\"0x8181C78201FF\"/><path_Entry Type=\"uint64\" Value=\"0x8181C78202FF\"/></parTreePath></SmlGetProcParReq></SmlMessage>" +
            "<SmlMessage><SmlMsgHeader Type=\"record\"><groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlCloseReq  Type=\"record\"/></SmlMessage></SmlFile>";

        [Fact]
        public void DeviceInfo_IsAnsweredByTheMucThroughTheMaster()
        {
            Msg loggedIn = Login("muccontrol", "muccontrol");
            Assert.True(loggedIn != null && loggedIn.bData, "login at the master refused");
            Msg called = Call("muc01");
            Assert.True(called != null && called.bData, "the call to the MUC was refused");

            XmlDocument req = new XmlDocument();
            req.LoadXml(DeviceInfoRequest);
            byte[] whole;
            ArrayList blocks;
            // These arrays are passed to XMLToSML as the ids for the open and close messages.
            byte[] openId = { 1, (byte)';', 1, (byte)';', (byte)'O', (byte)';', 5 };
            byte[] closeId = { 1, (byte)';', 1, (byte)';', (byte)'C', (byte)';', 5 };
            // XMLToSML yields the whole encoded file and a list of blocks, and both travel in the
            // send message.
            Assert.True(new SML().XMLToSML(req.DocumentElement, out whole, out blocks, openId, closeId));
            Msg send = new Msg(eCommandID.Cmd_IPTSendData);
            send.sData = "muccontrol";
            send.JobId = "job";
            send.dataBlock = whole;
            send.dataBlocks = blocks;
            owner.PostMsg(send, "MsgHandler");

            List<XmlNode> messages = new List<XmlNode>();
            SML parser = new SML();
            // The answers may come in several incoming-data messages, so reading continues until a
            // close response has been parsed. A null from Next fails the test rather than looping
            // forever.
            while (!messages.Exists(m => m.SelectSingleNode("SmlCloseRes") != null))
            {
                Msg data = owner.Next(eCommandID.CMD_MSGS_IN_SET_SML_REQ);
                Assert.NotNull(data);
                List<XmlDocument> docs;
                // Only data that parses as SML adds messages; otherwise the loop reads the next
                // incoming message.
                if (parser.SmlFileParser(data.dataBlock, data.iData, out docs))
                    foreach (XmlDocument d in docs)
                        foreach (XmlNode m in d.DocumentElement.ChildNodes) messages.Add(m);
            }
            // Expects the open, GetProcPar and close responses. The value in the second response
            // is hex, converted back to text for comparison.
            Assert.Equal(3, messages.Count);
            XmlElement type = (XmlElement)messages[1].SelectSingleNode("SmlGetProcParRes/parTree/procParVal/value");
            Assert.Equal("MUC-LAN-DSL", Converter.HexStr2OctetStr(type.GetAttribute("Value")));

            // Hanging up must succeed and free the MUC, so a second call to the same number is
            // accepted.
            Msg hangup = new Msg(eCommandID.Cmd_DisconnectFromIPTClient);
            hangup.sData = "muccontrol";
            owner.PostMsg(hangup, "MsgHandler");
            Msg closed = owner.Next(eCommandID.Rsp_DisconnectFromIPTClient);
            Assert.True(closed != null && closed.bData, "the call was not closed");
            // the MUC takes the next call
            Assert.True(Call("muc01").bData, "the MUC did not take a second call");
        }

        [Fact]
        public void WrongPassword_AndUnknownNumber_AreRefused()
        {
            // A wrong password still produces a response, with bData false.
            Msg refused = Login("muccontrol", "wrong");
            Assert.NotNull(refused);
            Assert.False(refused.bData);

            Assert.True(Login("muccontrol", "muccontrol").bData);
            Msg called = Call("muc99");
            Assert.NotNull(called);
            Assert.False(called.bData);
            // Calling an unknown number is refused with iData 4.
            Assert.Equal(4, called.iData);
        }
    }
}
