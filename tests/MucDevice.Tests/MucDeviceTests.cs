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
using SMLInteropt;
using Xunit;

namespace MucDevice.Tests
{
    /// <summary>
    /// Requests in the XML form RequestGenerator writes, turned into bytes by SMLInteropt as
    /// MsgJob.getSMLReqData does, sent over the program's LAN connection (MessageHandler) to the
    /// stand-in device listening on loopback; the answer is decoded by SMLInteropt's SmlFileParser
    /// as DeviceHandler does.
    /// </summary>
    public class MucDeviceTests : IDisposable
    {
        const string Root = "0x8181C78201FF";
        readonly Server server;
        readonly int port;

        public MucDeviceTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new Server(Device.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt")), port, null);
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }

        static string Head(string password)
        {
            return "<SmlFile><SmlMessage><SmlMsgHeader Type=\"record\"><groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlOpenReq Type=\"record\"><clientId Type=\"data\" Value=\"0x0102\"/>" +
                "<reqFileId Type=\"data\" Value=\"00000001\"/><serverId Type=\"data\" Value=\"0x\"/><username Type=\"data\" Value=\"operator\"/><password Type=\"data\" Value=\"" + password + "\"/></SmlOpenReq></SmlMessage>";
        }

        const string Tail = "<SmlMessage><SmlMsgHeader Type=\"record\"><groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader><SmlCloseReq  Type=\"record\"/>\t</SmlMessage></SmlFile>";

        static string Request(string body, string tid, string password, string content)
        {
            return "<SmlMessage><SmlMsgHeader Type=\"record\"><transactionId Type=\"data\" Value=\"" + tid + "\" /><groupNo Type=\"uint\" Value=\"1\"/><abortOnError Type=\"uint\" Value=\"0\"/></SmlMsgHeader>" +
                "<" + body + " Type=\"record\"><serverId Type=\"data\" Value=\"0x\"/><username Type=\"data\" Value=\"operator\"/><password Type=\"data\" Value=\"" + password + "\"/>" + content + "</" + body + "></SmlMessage>";
        }

        static string TreePath(params string[] entries)
        {
            string s = "<parTreePath Type=\"record\">";
            foreach (string e in entries) s += "<path_Entry Type=\"uint64\" Value=\"" + e + "\"/>";
            return s + "</parTreePath>";
        }

        class Owner : MsgNode
        {
            public readonly BlockingCollection<Msg> Received = new BlockingCollection<Msg>();
            public Owner() : base("Owner") { }
            public override void OnRecvMsg(Msg msg) { Received.Add(msg); }

            public Msg Next(eCommandID cmd)
            {
                Msg msg;
                while (Received.TryTake(out msg, 5000))
                    if (msg.CommandID == cmd) return msg;
                return null;
            }
        }

        /// <summary>
        /// Sends one request file over the program's LAN connection (MessageHandler) and returns
        /// the SmlMessage elements of the answer.
        /// </summary>
        List<XmlNode> Exchange(string xml)
        {
            XmlDocument req = new XmlDocument();
            req.LoadXml(xml);
            byte[] whole;
            ArrayList blocks;
            byte[] openId = { 1, (byte)';', 1, (byte)';', (byte)'O', (byte)';', 5 };
            byte[] closeId = { 1, (byte)';', 1, (byte)';', (byte)'C', (byte)';', 5 };
            Assert.True(new SML().XMLToSML(req.DocumentElement, out whole, out blocks, openId, closeId));

            MsgController ctrl = new MsgController();
            Owner owner = new Owner();
            // the handler's send queues are BackgroundWorkers that never end; made without xunit's
            // synchronization context, the test does not wait for them
            SynchronizationContext testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            DrateNex.MessageHandler handler = new DrateNex.MessageHandler("MsgHandler", "Owner", ctrl);
            SynchronizationContext.SetSynchronizationContext(testContext);
            ctrl.RegisterMsgNode(owner);
            ctrl.RegisterMsgNode(handler);
            owner.Start();
            handler.Start();
            List<XmlNode> messages = new List<XmlNode>();
            try
            {
                Msg connect = new Msg(eCommandID.Cmd_ConnectToLan);
                connect.IP = "127.0.0.1";
                connect.Port = port;
                owner.PostMsg(connect, "MsgHandler");
                Msg connected = owner.Next(eCommandID.Rsp_ConnectToLan);
                Assert.True(connected != null && connected.bData, "LAN connection refused");

                Msg send = new Msg(eCommandID.Cmd_LANSendData);
                send.IP = "127.0.0.1";
                send.JobId = "job";
                send.dataBlock = whole;
                send.dataBlocks = blocks;
                owner.PostMsg(send, "MsgHandler");

                SML parser = new SML();
                while (!messages.Exists(m => m.SelectSingleNode("SmlCloseRes") != null))
                {
                    Msg data = owner.Next(eCommandID.CMD_MSGS_IN_SET_SML_REQ);
                    Assert.NotNull(data);
                    List<XmlDocument> docs;
                    if (parser.SmlFileParser(data.dataBlock, data.iData, out docs))
                        foreach (XmlDocument d in docs)
                            foreach (XmlNode m in d.DocumentElement.ChildNodes) messages.Add(m);
                }

                Msg disconnect = new Msg(eCommandID.Cmd_DisconnectTCP);
                disconnect.IP = "127.0.0.1";
                disconnect.Port = port;
                owner.PostMsg(disconnect, "MsgHandler");
                Assert.NotNull(owner.Next(eCommandID.CONNECTION_LOST));
            }
            finally
            {
                handler.Stop();
                owner.Stop();
            }
            return messages;
        }

        static string Value(XmlNode message, string path)
        {
            XmlElement e = (XmlElement)message.SelectSingleNode(path);
            return e == null ? null : e.GetAttribute("Value");
        }

        [Fact]
        public void DeviceInfo_IsAnsweredFromTheDataFile()
        {
            List<XmlNode> answer = Exchange(Head("operator") +
                Request("SmlGetProcParReq", "1001", "operator", TreePath(Root, "0x8181C78202FF")) +
                Request("SmlGetProcParReq", "1002", "operator", TreePath(Root, "0x8181C78206FF")) + Tail);

            Assert.Equal(4, answer.Count);
            Assert.True(SML.containsSmlMsg(answer[0], SML_MESSAGE_BODY_TYPE.SML_OPEN_RESP));
            Assert.Equal("MUC-LAN-DSL", Converter.HexStr2OctetStr(Value(answer[1], "SmlGetProcParRes/parTree/procParVal/value")));
            Assert.Equal("0x" + Converter.UnsignedByteArrayToHexString(Converter.StringToByteArray("1001")), Value(answer[1], "SmlMsgHeader/transactionId"));
            XmlNode fw = answer[2].SelectSingleNode("SmlGetProcParRes/parTree/child_List/parTree/child_List");
            Assert.Equal("MUC-LAN", Converter.HexStr2OctetStr(Value(fw, "parTree[parName/@Value='0x8181C78208FF']/procParVal/value")));
            Assert.Equal("2.310", Converter.HexStr2OctetStr(Value(fw, "parTree[parName/@Value='0x818100020000']/procParVal/value")));
            Assert.True(SML.containsSmlMsg(answer[3], SML_MESSAGE_BODY_TYPE.SML_CLOSE_RESP));
        }

        [Fact]
        public void WrongPassword_IsRefusedWithAttention()
        {
            List<XmlNode> answer = Exchange(Head("wrong") +
                Request("SmlGetProcParReq", "1003", "wrong", TreePath(Root, "0x8181C78202FF")) + Tail);

            Assert.Equal(3, answer.Count);
            Assert.Equal("0x8181C7C7FE02", Value(answer[0], "SmlAttentionRes/attentionNo"));
            Assert.Equal("0x8181C7C7FE02", Value(answer[1], "SmlAttentionRes/attentionNo"));
            Assert.Null(answer[1].SelectSingleNode("SmlGetProcParRes"));
        }

        [Fact]
        public void SetValue_IsReadBack_DeletedOrUnknownPathIsRefused()
        {
            string set = "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x8104613C03FF\"/><procParVal Type=\"record\"><type Type=\"uint\" Value=\"1\" /><value Type=\"data\" Value=\"apn.changed\" /></procParVal></parTree>";
            List<XmlNode> answer = Exchange(Head("operator") +
                Request("SmlSetProcParReq", "1004", "operator", TreePath("0x81040D0700FF", "0x81040D070001", "0x8104613C03FF") + set) +
                Request("SmlGetProcParReq", "1005", "operator", TreePath("0x81040D0700FF", "0x81040D070001", "0x8104613C03FF")) +
                Request("SmlGetProcParReq", "1006", "operator", TreePath("0x99990000FFFF")) +
                Request("SmlSetProcParReq", "1007", "operator", TreePath("0x81040D0700FF", "0x81040D070001") + "<parTree Type=\"record\"><parName Type=\"uint64\" Value=\"0x81040D070001\"/></parTree>") +
                Request("SmlGetProcParReq", "1008", "operator", TreePath("0x81040D0700FF", "0x81040D070001")) + Tail);

            Assert.Equal("0x8181C7C7FD00", Value(answer[1], "SmlAttentionRes/attentionNo"));
            Assert.Equal("apn.changed", Converter.HexStr2OctetStr(Value(answer[2], "SmlGetProcParRes/parTree/procParVal/value")));
            Assert.Equal("0x8181C7C7FE06", Value(answer[3], "SmlAttentionRes/attentionNo"));
            Assert.Equal("0x8181C7C7FD00", Value(answer[4], "SmlAttentionRes/attentionNo"));
            Assert.Equal("0x8181C7C7FE06", Value(answer[5], "SmlAttentionRes/attentionNo"));
        }

        [Fact]
        public void Logbook_GivesTheEntriesInTheTimeRange()
        {
            string range = "<beginTime Type=\"record\"><type Type=\"uint\" Value=\"2\" /><value Type=\"uint\" Value=\"1781000000\" /></beginTime>" +
                           "<endTime Type=\"record\"><type Type=\"uint\" Value=\"2\" /><value Type=\"uint\" Value=\"1781000001\" /></endTime>";
            List<XmlNode> answer = Exchange(Head("operator") +
                Request("SmlGetProfileReq", "1007", "operator", range + TreePath("0x8181C789E1FF")) + Tail);

            Assert.Equal(3, answer.Count);
            Assert.Equal("1781000000", Value(answer[1], "SmlGetProfListRes/valTime/value"));
            Assert.Equal("65537", Value(answer[1], "SmlGetProfListRes/period_List/SmlPeriodEntry[objName/@Value='0x8181C789E2FF']/value"));
        }
    }
}
