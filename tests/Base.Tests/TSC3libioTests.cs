/*
 * Tests the TSC3.lib.io message classes. A MsgController routes a Msg between registered nodes by
 * address and stamps the source and destination on it. Msg.ToString describes a message by its
 * command, adding fields that depend on that command.
 */
using System.Collections.Concurrent;
using TSC3.lib.io;
using TscTypes;
using Xunit;

namespace Base.Tests
{
    public class TSC3libioTests
    {
        class RecordingNode : MsgNode
        {
            public readonly BlockingCollection<Msg> Received = new BlockingCollection<Msg>();
            public RecordingNode(string addr) : base(addr) { }
            public override void OnRecvMsg(Msg msg) { Received.Add(msg); }
        }

        [Fact]
        public void PostMsg_DeliversToTheAddressedNode()
        {
            var ctrl = new MsgController();
            var ctl = new RecordingNode("DevCntr");
            var dev = new RecordingNode("Dev");
            ctrl.RegisterMsgNode(ctl);
            ctrl.RegisterMsgNode(dev);
            dev.Start();
            try
            {
                var msg = new Msg(eCommandID.EV_INITIALIZEGATE_REQUEST, "Gate1", "");
                Assert.True(ctl.PostMsg(msg, "Dev"));
                // An unregistered address makes PostMsg return false, so dev must receive only the
                // first message.
                Assert.False(ctl.PostMsg(new Msg(eCommandID.Cmd_Ping), "Nobody"));

                Msg got;
                Assert.True(dev.Received.TryTake(out got, 5000));
                Assert.Same(msg, got);
                Assert.Equal("DevCntr", got.SourceAddr);
                Assert.Equal("Dev", got.DestinationAddr);
            }
            finally { dev.Stop(); }
        }

        [Fact]
        public void ToString_DescribesTheMessageByCommand()
        {
            // A login request shows the devicename of the DeviceInformation held in result.obj. A
            // channel-info request shows its number as Chn, and the response shows its two strings
            // as G1 and G2. A bare command shows only cmd.
            var login = new Msg(eCommandID.EV_QUERY_LOGIN_REQUEST,
                new result { obj = new DeviceInformation { devicename = "MUC-07" } });
            Assert.Equal("cmd=EV_QUERY_LOGIN_REQUEST, user=MUC-07", login.ToString());

            // The cast to object selects the constructor overload that takes an object, so 3L
            // arrives as a boxed long.
            Assert.Equal("cmd=EV_GETCHANNELINFO_REQUEST, Chn=3",
                new Msg(eCommandID.EV_GETCHANNELINFO_REQUEST, (object)3L).ToString());
            Assert.Equal("cmd=EV_GETCHANNELINFO_RESPONSE, G1=a G2=b",
                new Msg(eCommandID.EV_GETCHANNELINFO_RESPONSE, "a", "b").ToString());
            Assert.Equal("cmd=Cmd_Ping", new Msg(eCommandID.Cmd_Ping).ToString());
        }
    }
}
