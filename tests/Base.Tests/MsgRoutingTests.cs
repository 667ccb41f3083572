/*
 * Exercises routing through a MsgController: nodes registered with it post messages to each other
 * by address string, and a started node hands each delivered message to OnRecvMsg. RecordingNode
 * puts every received message into a blocking collection, so a test can wait for delivery with a
 * timeout. Each test makes its own controller and stops any started node in finally, so it is
 * stopped even when an assertion fails.
 */
using System.Collections.Concurrent;
using CommonData;
using Xunit;

namespace Base.Tests
{
    public class MsgRoutingTests
    {
        class RecordingNode : MsgNode
        {
            /// <summary>
            /// TryTake on this collection blocks the test until OnRecvMsg adds a message or the
            /// timeout runs out.
            /// </summary>
            public readonly BlockingCollection<Msg> Received = new BlockingCollection<Msg>();
            public RecordingNode(string addr) : base(addr) { }
            public override void OnRecvMsg(Msg msg) { Received.Add(msg); }
        }

        [Fact]
        public void PostMsg_DeliversToTheAddressedNode()
        {
            var ctrl = new MsgController();
            var gui = new RecordingNode(CommonResources.GUIAdress);
            var dev = new RecordingNode(CommonResources.DevHandlerAdress);
            ctrl.RegisterMsgNode(gui);
            ctrl.RegisterMsgNode(dev);
            // Only the receiver is started; gui only posts, and the test later checks that its own
            // queue stays empty.
            dev.Start();
            try
            {
                var msg = new Msg(eCommandID.Cmd_Ping);
                Assert.True(gui.PostMsg(msg, CommonResources.DevHandlerAdress));

                Msg got;
                Assert.True(dev.Received.TryTake(out got, 5000));
                Assert.Same(msg, got);
                Assert.Equal(CommonResources.GUIAdress, got.SourceAddr);
                Assert.Equal(CommonResources.DevHandlerAdress, got.DestinationAddr);
                // The received Msg is the very object posted, now stamped with both addresses, and
                // nothing was queued at the sender.
                Assert.Equal(0, gui.recvQ.Count());
            }
            finally { dev.Stop(); }
        }

        [Fact]
        public void PostMsg_UnknownOrDeregisteredAddress_ReturnsFalse()
        {
            var ctrl = new MsgController();
            var a = new RecordingNode("A");
            var b = new RecordingNode("B");
            ctrl.RegisterMsgNode(a);
            ctrl.RegisterMsgNode(b);

            Assert.False(a.PostMsg(new Msg(eCommandID.Cmd_Ping), "Nobody"));
            // Once deregistered, B fails both as a target and as a sender.
            ctrl.DeregisterMsgNode(b);
            Assert.False(a.PostMsg(new Msg(eCommandID.Cmd_Ping), "B"));
            Assert.False(b.PostMsg(new Msg(eCommandID.Cmd_Ping), "A"));
            Assert.Equal(0, a.recvQ.Count() + b.recvQ.Count());
        }

        [Fact]
        public void DelayedPostMsg_DeliversEachMessageInTurn()
        {
            var ctrl = new MsgController();
            var ctl = new RecordingNode(CommonResources.CtrHandlerAdress);
            ctrl.RegisterMsgNode(ctl);
            ctl.Start();
            try
            {
                var first = new Msg(eCommandID.Cmd_Ping);
                var second = new Msg(eCommandID.Cmd_Ping);
                // The third argument delays delivery; two posts with equal delays must still
                // arrive first, then second.
                ctrl.PostMsg(first, CommonResources.CtrHandlerAdress, 30);
                ctrl.PostMsg(second, CommonResources.CtrHandlerAdress, 30);

                Msg got;
                Assert.True(ctl.Received.TryTake(out got, 5000));
                Assert.Same(first, got);
                Assert.True(ctl.Received.TryTake(out got, 5000));
                Assert.Same(second, got);
            }
            finally { ctl.Stop(); }
        }
    }
}
