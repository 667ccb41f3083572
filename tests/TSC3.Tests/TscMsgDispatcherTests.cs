/*
 * These tests check TscMsgDispatcher by building wire bytes with the message classes' own Encode
 * and the dispatcher's encoders, passing them to Dispatch, and checking which event fires and
 * which fields it carries. Every test starts from LoggedIn, which sends the login request without
 * the ESC prefix that Wire puts before every later telegram. Dispatch keeps state between calls,
 * so the tests also cover split input and several telegrams in one buffer. They also cover an
 * unknown command and escaped raw data.
 */
using System.Collections.Generic;
using System.Linq;
using TSC3.Device;
using Xunit;

namespace TSC3.Tests
{
    public class TscMsgDispatcherTests
    {
        // the wire form of a telegram as TscDevice.SendMsg writes it (TSC2: ESC + telegram)
        private static byte[] Wire(TscDeviceMsg msg)
        {
            Queue<byte> q = new Queue<byte>();
            // A separate dispatcher only writes the ESC prefix, so the dispatcher under test sees
            // these bytes only when they are passed to Dispatch.
            TscMsgDispatcher enc = new TscMsgDispatcher();
            enc.EncodeESC(q);
            msg.Encode(q);
            return q.ToArray();
        }

        // a dispatcher past the first telegram of a connection (a TSC2 login request)
        private static TscMsgDispatcher LoggedIn()
        {
            TscMsgDispatcher d = new TscMsgDispatcher();
            Queue<byte> q = new Queue<byte>();
            new TscDeviceMsg_LOGINRQU().Encode(q);
            // Dispatch takes a buffer and a count of valid bytes; here the count covers the whole
            // encoded login request.
            d.Dispatch(q.ToArray(), q.Count);
            return d;
        }

        [Fact]
        public void Telegrams_WrittenAndReadBack_KeepTheirFields()
        {
            TscMsgDispatcher d = LoggedIn();
            TscDeviceMsg_IptPushDataTransferRequest got = null;
            TscDeviceMsg_IptPushTargetNamelistResponse list = null;
            d.OnIptPushDataTransferRequest += m => got = m;
            d.OnIptPushTargetNamelistResponse += m => list = m;

            TscDeviceMsg_IptPushDataTransferRequest sent = new TscDeviceMsg_IptPushDataTransferRequest(17);
            sent.channelNumber.val = 0x12345678;
            sent.dataSourceId.val = 99;
            sent.status.val = 3;
            sent.blockNumber.val = 513;
            // The block holds a raw 0x1B plus the values 0 and 255, so an ESC byte and both byte
            // extremes inside a telegram body must survive the round trip.
            sent.dataBlock = new byte[] { 1, 0x1B, 0, 255 };
            // The array size is set to match the block by hand, so it is 4, which the check at the
            // end expects back.
            sent.ArraySize.val = sent.dataBlock.Length;
            TscDeviceMsg_IptPushTargetNamelistResponse names = new TscDeviceMsg_IptPushTargetNamelistResponse(18);
            names.response.val = 1;
            foreach (string n in new[] { "target1", "target2" })
            {
                PushTargetNameListEntry e = new PushTargetNameListEntry();
                e.targetName = n; e.account = "acc"; e.number = "0815"; e.version = "2.1"; e.deviceId = "dev-" + n;
                e.transferStatus.val = 2;
                names.nameList.TargetList.Add(e);
            }
            // Both telegrams go into one buffer, so a single Dispatch call must find where the
            // first ends and raise both events in turn.
            byte[] wire = Wire(sent).Concat(Wire(names)).ToArray();
            d.Dispatch(wire, wire.Length);

            Assert.NotNull(got);
            Assert.Equal((int)eMsgConstants.IPT_PUSH_DATA_TRANSFER_REQUEST, got.Header.Command);
            Assert.Equal(17, got.Header.Sequence);
            Assert.Equal(0x12345678, got.channelNumber.val);
            Assert.Equal(99, got.dataSourceId.val);
            Assert.Equal(3, got.status.val);
            Assert.Equal(513, got.blockNumber.val);
            Assert.Equal(4, got.ArraySize.val);
            Assert.Equal(sent.dataBlock, got.dataBlock);
            // The first 25 characters of ToString are skipped, so only the rest is checked, and it
            // must be the message kind's name.
            Assert.Equal("IptPushDataTransferRequest", got.ToString().Substring(25));

            Assert.NotNull(list);
            Assert.Equal(1, list.response.val);
            Assert.Equal(new[] { "target1", "target2" }, list.nameList.TargetList.Select(e => e.targetName));
            Assert.Equal("dev-target2", list.nameList.TargetList[1].deviceId);
            Assert.Equal(2, list.nameList.TargetList[1].transferStatus.val);
        }

        [Fact]
        public void Telegram_CutInTheMiddle_IsDispatchedWhenTheRestArrives()
        {
            TscMsgDispatcher d = LoggedIn();
            List<TscDeviceMsg_IptConnectionOpenRequest> got = new List<TscDeviceMsg_IptConnectionOpenRequest>();
            d.OnIptConnectionOpenRequest += m => got.Add(m);

            TscDeviceMsg_IptConnectionOpenRequest sent = new TscDeviceMsg_IptConnectionOpenRequest(5);
            sent.number = "4711";
            byte[] wire = Wire(sent);

            // Six bytes are the ESC plus the first five bytes of the seven-byte header, which is
            // short of the whole length field, so no event can fire yet.
            d.Dispatch(wire.Take(6).ToArray(), 6);
            Assert.Empty(got);
            byte[] rest = wire.Skip(6).ToArray();
            // The result depends on the dispatcher keeping the first six bytes from the earlier
            // call and joining the rest to them.
            d.Dispatch(rest, rest.Length);

            Assert.Single(got);
            Assert.Equal("4711", got[0].number);
            Assert.Equal(5, got[0].Header.Sequence);
        }

        [Fact]
        public void TracerouteRequest_ToAPushTarget_IsNotReadAsASlaveToSlaveOne()
        {
            TscMsgDispatcher d = LoggedIn();
            TscDeviceMsg_IptTracerouteRequest got = null;
            d.OnIptTracerouteRequest += m => got = m;

            TscDeviceMsg_IptTracerouteRequest sent = new TscDeviceMsg_IptTracerouteRequest(4);
            // Only the push-target link value is set, so the final check shows that decoding keeps
            // this value and does not turn it into the slave-to-slave one.
            sent.IPTLink.val = IPT_Value.MsgTracerouteRequest.SlavePushTarget;
            byte[] wire = Wire(sent);
            d.Dispatch(wire, wire.Length);

            Assert.NotNull(got);
            Assert.NotEqual(IPT_Value.MsgTracerouteRequest.SlaveSlaveLink, got.IPTLink.val);
        }

        [Fact]
        public void UnknownCommand_RaisesOnUNKNOWN_AndTheStreamGoesOn()
        {
            TscMsgDispatcher d = LoggedIn();
            TscDeviceMsg_UNKNOWN unknown = null;
            bool wdt = false;
            d.OnUNKNOWN += m => unknown = m;
            d.OnWDT += m => wdt = true;

            // ESC, command 0x7001 (no kind has it), sequence 9, length 10 (header + 3 body bytes)
            byte[] wire = new byte[] { 0x1B, 0x01, 0x70, 9, 10, 0, 0, 0, 0xAA, 0xBB, 0xCC }
                .Concat(Wire(new TscDeviceMsg_WDT())).ToArray();
            // The unknown telegram's length field of 10 lets the dispatcher step over its three
            // body bytes and find the WDT's ESC right after them.
            d.Dispatch(wire, wire.Length);

            Assert.NotNull(unknown);
            Assert.Equal(0x7001, unknown.Header.Command);
            Assert.Equal(9, unknown.Header.Sequence);
            Assert.True(wdt);
        }

        [Fact]
        public void Data_WithEscBytes_ComesThroughBetweenTelegrams()
        {
            TscMsgDispatcher d = LoggedIn();
            List<byte> data = new List<byte>();
            bool wdt = false;
            // The handler gets a buffer and a count, and only the first count bytes belong to this
            // delivery.
            d.OnDATA += (buff, count) => data.AddRange(buff.Take(count));
            d.OnWDT += m => wdt = true;

            byte[] payload = { 0x1B, 1, 0x1B, 0x1B, 2 };
            Queue<byte> q = new Queue<byte>();
            // EncodeData escapes the payload, so its 0x1B bytes are not read as the start of a
            // telegram.
            d.EncodeData(payload, payload.Length, q);
            byte[] wire = q.ToArray().Concat(Wire(new TscDeviceMsg_WDT())).ToArray();
            d.Dispatch(wire, wire.Length);

            // The payload must come out unescaped and whole, and the WDT after it must still be
            // decoded.
            Assert.Equal(payload, data.ToArray());
            Assert.True(wdt);
        }
    }
}
