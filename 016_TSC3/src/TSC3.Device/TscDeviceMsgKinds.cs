/*
 * Gives each telegram kind of the TSC2/E1 and IPT protocols its body layout as a Body override
 * that lists the fields in wire order through the shared codec, so one method serves both Encode
 * and Decode. Most kinds fix their command code in the base constructor call; the IPT kinds also
 * take an optional sequence byte that defaults to 0. Kinds derived from TscDeviceMsg_IptResponse
 * call base.Body first, so a 1-byte response code leads their body. The five push target strings
 * are grouped in PushTargetNameReq, whose Body is embedded by the telegrams that carry a target.
 * Kinds without a Body override are the 7-byte header alone. No field value is checked here:
 * numbers are cut to their field width when written, and missing bytes read back as zero or as
 * empty text.
 */
using System;
using System.Collections.Generic;

namespace TSC3.Device
{
    using C = eMsgConstants;

    /// <summary>Push target as named in a channel open request and a name list filter.</summary>
    public class PushTargetNameReq
    {
        /// <summary>
        /// Each of the five strings goes on the wire as the low bytes of its chars plus a 0
        /// terminator, so an empty value still takes one byte and the five together take at least
        /// five.
        /// </summary>
        public string targetName = "";
        public string account = "";
        public string number = "";
        public string version = "";
        public string deviceId = "";

        /// <summary>
        /// Internal and not an override: the telegrams that carry a target call it from their own
        /// Body where the five strings belong. The call order here is the wire order for both
        /// writing and reading.
        /// </summary>
        internal void Body(TscMsgCodec c)
        {
            c.Str(ref targetName); c.Str(ref account); c.Str(ref number); c.Str(ref version); c.Str(ref deviceId);
        }
    }

    public class PushTargetNameListEntry : PushTargetNameReq
    {
        /// <summary>
        /// The inherited Body does not code this field; the name list response codes this 1-byte
        /// value right after the five strings of each entry.
        /// </summary>
        public TscMsgValue transferStatus = new TscMsgValue(1);
    }

    public class PushTargetNames
    {
        /// <summary>
        /// When a name list response is read, this list is cleared and rebuilt with as many entries
        /// as its count field says.
        /// </summary>
        public List<PushTargetNameListEntry> TargetList = new List<PushTargetNameListEntry>();
    }

    // ---------------- TSC2 / E1 protocol ----------------

    public class TscDeviceMsg_LOGINRQU : TscDeviceMsg
    {
        /// <summary>
        /// User, then Password, each zero-terminated with no length field, so a reader finds the
        /// split at the first 0 byte; a char above 255 keeps only its low byte when written.
        /// </summary>
        public string User = "", Password = "";
        /// <summary>
        /// Always coded as exactly 32 bytes: a shorter array is padded with zeros and extra bytes
        /// are dropped. Reading replaces the array with the bytes found, fewer than 32 if the
        /// telegram ends early. Example: User "ab" and Password "x" give a body of 3 + 2 + 32 = 37
        /// bytes and a Length of 44.
        /// </summary>
        public byte[] SKey = new byte[32];
        public TscDeviceMsg_LOGINRQU() : base(C.LOGINRQU, 0) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref User); c.Str(ref Password); c.Bytes(ref SKey, 32); }
    }

    public class TscDeviceMsg_LOGINRQU_CPS : TscDeviceMsg
    {
        public string User = "", Password = "";
        public TscDeviceMsg_LOGINRQU_CPS() : base(C.LOGINRQU_CPS, 0) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref User); c.Str(ref Password); }
    }

    public class TscDeviceMsg_LOGINRSP : TscDeviceMsg
    {
        /// <summary>
        /// The body is 1 + 2 = 3 bytes, so Encode sets Length to 10; WDT is written as its low 16
        /// bits and reads back in 0..65535.
        /// </summary>
        public TscMsgValue SuccessFlag = new TscMsgValue(1), WDT = new TscMsgValue(2);
        public TscDeviceMsg_LOGINRSP() : base(C.LOGINRSP, 0) { }
        protected override void Body(TscMsgCodec c) { c.Val(SuccessFlag); c.Val(WDT); }
    }

    public class TscDeviceMsg_LOGOUTRQU : TscDeviceMsg
    {
        /// <summary>
        /// One byte: a value above 255 keeps only its low byte on the wire, e.g. 300 goes out as
        /// 44.
        /// </summary>
        public TscMsgValue Reason = new TscMsgValue(1);
        public TscDeviceMsg_LOGOUTRQU() : base(C.LOGOUTRQU, 0) { }
        protected override void Body(TscMsgCodec c) { c.Val(Reason); }
    }

    public class TscDeviceMsg_CONNRQU : TscDeviceMsg
    {
        public string PhoneNumber = "";
        public TscDeviceMsg_CONNRQU() : base(C.CONNRQU, 0) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref PhoneNumber); }
    }

    public class TscDeviceMsg_CONNRSP : TscDeviceMsg
    {
        public TscMsgValue response = new TscMsgValue(1);
        public TscDeviceMsg_CONNRSP() : base(C.CONNRSP, 0) { }
        protected override void Body(TscMsgCodec c) { c.Val(response); }
    }

    /// <summary>
    /// With no Body override this telegram is the 7-byte header alone, and decoding it reads
    /// nothing.
    /// </summary>
    public class TscDeviceMsg_TERMRQU : TscDeviceMsg { public TscDeviceMsg_TERMRQU() : base(C.TERMRQU, 0) { } }

    public class TscDeviceMsg_TERMRSP : TscDeviceMsg
    {
        public TscMsgValue response = new TscMsgValue(1);
        public TscDeviceMsg_TERMRSP() : base(C.TERMRSP, 0) { }
        protected override void Body(TscMsgCodec c) { c.Val(response); }
    }

    public class TscDeviceMsg_DEVIDRQU : TscDeviceMsg { public TscDeviceMsg_DEVIDRQU() : base(C.DEVIDRQU, 0) { } }

    public class TscDeviceMsg_DEVIDRSP : TscDeviceMsg
    {
        public string DeviceID = "";
        public TscDeviceMsg_DEVIDRSP() : base(C.DEVIDRSP, 0) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref DeviceID); }
    }

    public class TscDeviceMsg_FWVERRQU : TscDeviceMsg { public TscDeviceMsg_FWVERRQU() : base(C.FWVERRQU, 0) { } }

    public class TscDeviceMsg_FWVERRSP : TscDeviceMsg
    {
        public string version = "";
        public TscDeviceMsg_FWVERRSP() : base(C.FWVERRSP, 0) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref version); }
    }

    public class TscDeviceMsg_PVERRQU : TscDeviceMsg { public TscDeviceMsg_PVERRQU() : base(C.PVERRQU, 0) { } }

    public class TscDeviceMsg_PVERRSP : TscDeviceMsg
    {
        /// <summary>
        /// Two bytes, which read back in 0..65535.
        /// </summary>
        public TscMsgValue version = new TscMsgValue(2);
        public TscDeviceMsg_PVERRSP() : base(C.PVERRSP, 0) { }
        protected override void Body(TscMsgCodec c) { c.Val(version); }
    }

    public class TscDeviceMsg_IPSTATRQU : TscDeviceMsg { public TscDeviceMsg_IPSTATRQU() : base(C.IPSTATRQU, 0) { } }

    public class TscDeviceMsg_IPSTATRSP : TscDeviceMsg
    {
        /// <summary>
        /// Four 2-byte fields in the order listed, 8 body bytes in all, each of which reads back in
        /// 0..65535.
        /// </summary>
        public TscMsgValue IP_RX_HB = new TscMsgValue(2), IP_RX_LB = new TscMsgValue(2), IP_TX_HB = new TscMsgValue(2), IP_TX_LB = new TscMsgValue(2);
        public TscDeviceMsg_IPSTATRSP() : base(C.IPSTATRSP, 0) { }
        protected override void Body(TscMsgCodec c) { c.Val(IP_RX_HB); c.Val(IP_RX_LB); c.Val(IP_TX_HB); c.Val(IP_TX_LB); }
    }

    public class TscDeviceMsg_WDT : TscDeviceMsg { public TscDeviceMsg_WDT() : base(C.WDT, 0) { } }

    /// <summary>A telegram whose command code no kind has; its body is skipped.</summary>
    public class TscDeviceMsg_UNKNOWN : TscDeviceMsg { public TscDeviceMsg_UNKNOWN(int command, byte seq) : base(command, seq) { } }

    // ---------------- IPT protocol ----------------

    public class TscDeviceMsg_IptPublicLoginRequest : TscDeviceMsg
    {
        /// <summary>
        /// The same two text fields as LOGINRQU_CPS; only the command code differs.
        /// </summary>
        public string User = "", Password = "";
        public TscDeviceMsg_IptPublicLoginRequest() : base(C.IPT_PUBLIC_LOGIN_REQUEST, 0) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref User); c.Str(ref Password); }
    }

    /// <summary>Carries the 32-byte key both sides scramble the rest of the connection with; a
    /// new request draws a random one.</summary>
    public class TscDeviceMsg_IptScrambledLoginRequest : TscDeviceMsg
    {
        /// <summary>
        /// Shared by all instances and locked around NextBytes, because Random is not safe for
        /// calls from several threads at once.
        /// </summary>
        private static readonly Random rnd = new Random();
        public string User = "", Password = "";
        public byte[] SKey = new byte[32];
        /// <summary>
        /// The key is drawn even for an instance built to receive a telegram. Decode then replaces
        /// SKey with the bytes read, so a decoded instance holds the sender's key and not the drawn
        /// one.
        /// </summary>
        public TscDeviceMsg_IptScrambledLoginRequest() : base(C.IPT_SCRAMBLED_LOGIN_REQUEST, 0) { lock (rnd) rnd.NextBytes(SKey); }
        protected override void Body(TscMsgCodec c) { c.Str(ref User); c.Str(ref Password); c.Bytes(ref SKey, 32); }
    }

    public abstract class TscDeviceMsg_IptLoginResponse : TscDeviceMsg
    {
        /// <summary>
        /// The layout both login responses share is the flag, the 2-byte WDT, then newAddress. With
        /// an empty address the body is 1 + 2 + 1 = 4 bytes and Length is 11.
        /// </summary>
        public TscMsgValue SuccessFlag = new TscMsgValue(1), WDT = new TscMsgValue(2);
        public string newAddress = "";
        /// <summary>
        /// Protected, so only the two kinds below choose the command code this shared layout goes
        /// out under.
        /// </summary>
        protected TscDeviceMsg_IptLoginResponse(eMsgConstants cmd, byte seq) : base(cmd, seq) { }
        protected override void Body(TscMsgCodec c) { c.Val(SuccessFlag); c.Val(WDT); c.Str(ref newAddress); }
    }

    public class TscDeviceMsg_IptPublicLoginResponse : TscDeviceMsg_IptLoginResponse
    {
        /// <summary>
        /// The parameterless constructor leaves Header.Sequence at 0; the byte overload sets it
        /// when the telegram is built.
        /// </summary>
        public TscDeviceMsg_IptPublicLoginResponse() : this(0) { }
        public TscDeviceMsg_IptPublicLoginResponse(byte seq) : base(C.IPT_PUBLIC_LOGIN_RESPONSE, seq) { }
    }

    public class TscDeviceMsg_IptScrambledLoginResponse : TscDeviceMsg_IptLoginResponse
    {
        public TscDeviceMsg_IptScrambledLoginResponse() : this(0) { }
        public TscDeviceMsg_IptScrambledLoginResponse(byte seq) : base(C.IPT_SCRAMBLED_LOGIN_RESPONSE, seq) { }
    }

    /// <summary>A telegram that carries nothing but a response code.</summary>
    public abstract class TscDeviceMsg_IptResponse : TscDeviceMsg
    {
        /// <summary>
        /// Every subclass that adds fields calls base.Body(c) before them, so this byte comes first
        /// in its body; its values are 0..255.
        /// </summary>
        public TscMsgValue response = new TscMsgValue(1);
        protected TscDeviceMsg_IptResponse(eMsgConstants cmd, byte seq) : base(cmd, seq) { }
        protected override void Body(TscMsgCodec c) { c.Val(response); }
    }

    public class TscDeviceMsg_IptMaintenanceRequest : TscDeviceMsg
    {
        /// <summary>
        /// idleTime is a single byte written before newAddress, so the body is 1 byte plus the
        /// address and its terminator.
        /// </summary>
        public TscMsgValue idleTime = new TscMsgValue(1);
        public string newAddress = "";
        public TscDeviceMsg_IptMaintenanceRequest() : this(0) { }
        public TscDeviceMsg_IptMaintenanceRequest(byte seq) : base(C.IPT_MAINTENANCE_REQUEST, seq) { }
        protected override void Body(TscMsgCodec c) { c.Val(idleTime); c.Str(ref newAddress); }
    }

    public class TscDeviceMsg_IptMaintenanceResponse : TscDeviceMsg_IptResponse
    {
        public TscDeviceMsg_IptMaintenanceResponse() : this(0) { }
        public TscDeviceMsg_IptMaintenanceResponse(byte seq) : base(C.IPT_MAINTENANCE_RESPONSE, seq) { }
    }

    public class TscDeviceMsg_IptLogoutResponse : TscDeviceMsg_IptResponse
    {
        public TscDeviceMsg_IptLogoutResponse() : this(0) { }
        public TscDeviceMsg_IptLogoutResponse(byte seq) : base(C.IPT_LOGOUT_RESPONSE, seq) { }
    }

    public class TscDeviceMsg_IptWtgRequest : TscDeviceMsg
    {
        /// <summary>
        /// Header only, so both watchdog telegrams are 7 bytes and differ only in command code and
        /// sequence.
        /// </summary>
        public TscDeviceMsg_IptWtgRequest() : this(0) { }
        public TscDeviceMsg_IptWtgRequest(byte seq) : base(C.IPT_WATCHDOG_REQUEST, seq) { }
    }

    public class TscDeviceMsg_IptWtgResponse : TscDeviceMsg
    {
        public TscDeviceMsg_IptWtgResponse() : this(0) { }
        public TscDeviceMsg_IptWtgResponse(byte seq) : base(C.IPT_WATCHDOG_RESPONSE, seq) { }
    }

    public class TscDeviceMsg_IptConnectionOpenRequest : TscDeviceMsg
    {
        /// <summary>
        /// The only field, so the body is the text plus its terminator byte.
        /// </summary>
        public string number = "";
        public TscDeviceMsg_IptConnectionOpenRequest() : this(0) { }
        public TscDeviceMsg_IptConnectionOpenRequest(byte seq) : base(C.IPT_CONNECTION_OPEN_REQUEST, seq) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref number); }
    }

    public class TscDeviceMsg_IptConnectionOpenResponse : TscDeviceMsg_IptResponse
    {
        public TscDeviceMsg_IptConnectionOpenResponse() : this(0) { }
        public TscDeviceMsg_IptConnectionOpenResponse(byte seq) : base(C.IPT_CONNECTION_OPEN_RESPONSE, seq) { }
    }

    public class TscDeviceMsg_IptConnectionCloseRequest : TscDeviceMsg
    {
        public TscDeviceMsg_IptConnectionCloseRequest() : this(0) { }
        public TscDeviceMsg_IptConnectionCloseRequest(byte seq) : base(C.IPT_CONNECTION_CLOSE_REQUEST, seq) { }
    }

    public class TscDeviceMsg_IptConnectionCloseResponse : TscDeviceMsg_IptResponse
    {
        public TscDeviceMsg_IptConnectionCloseResponse() : this(0) { }
        public TscDeviceMsg_IptConnectionCloseResponse(byte seq) : base(C.IPT_CONNECTION_CLOSE_RESPONSE, seq) { }
    }

    // ---- push ----

    public class TscDeviceMsg_IptPushTargetRegisterRequest : TscDeviceMsg
    {
        public string targetName = "";
        /// <summary>
        /// maxPacketSize goes out as its low 16 bits and maxWindowSize as its low byte, so 70000 is
        /// sent as 4464; reads give 0..65535 and 0..255.
        /// </summary>
        public TscMsgValue maxPacketSize = new TscMsgValue(2), maxWindowSize = new TscMsgValue(1);
        public TscDeviceMsg_IptPushTargetRegisterRequest() : this(0) { }
        public TscDeviceMsg_IptPushTargetRegisterRequest(byte seq) : base(C.IPT_PUSH_TARGET_REGISTER_REQUEST, seq) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref targetName); c.Val(maxPacketSize); c.Val(maxWindowSize); }
    }

    public class TscDeviceMsg_IptPushTargetRegisterResponse : TscDeviceMsg_IptResponse
    {
        /// <summary>
        /// Held as int, so four wire bytes with bit 31 set read back negative (FF FF FF FF gives
        /// -1). The TscMsgLongValue channel numbers below keep 0..4294967295.
        /// </summary>
        public TscMsgValue channelNumber = new TscMsgValue(4);
        public TscDeviceMsg_IptPushTargetRegisterResponse() : this(0) { }
        public TscDeviceMsg_IptPushTargetRegisterResponse(byte seq) : base(C.IPT_PUSH_TARGET_REGISTER_RESPONSE, seq) { }
        /// <summary>
        /// base.Body puts the response code ahead of the channel number, 5 body bytes in all.
        /// </summary>
        protected override void Body(TscMsgCodec c) { base.Body(c); c.Val(channelNumber); }
    }

    public class TscDeviceMsg_IptPushTargetDeregisterRequest : TscDeviceMsg
    {
        public string targetName = "";
        public TscDeviceMsg_IptPushTargetDeregisterRequest() : this(0) { }
        public TscDeviceMsg_IptPushTargetDeregisterRequest(byte seq) : base(C.IPT_PUSH_TARGET_DEREGISTER_REQUEST, seq) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref targetName); }
    }

    public class TscDeviceMsg_IptPushTargetDeregisterResponse : TscDeviceMsg_IptResponse
    {
        public string targetName = "";
        public TscDeviceMsg_IptPushTargetDeregisterResponse() : this(0) { }
        public TscDeviceMsg_IptPushTargetDeregisterResponse(byte seq) : base(C.IPT_PUSH_TARGET_DEREGISTER_RESPONSE, seq) { }
        /// <summary>
        /// Response code first, then the name as zero-terminated text.
        /// </summary>
        protected override void Body(TscMsgCodec c) { base.Body(c); c.Str(ref targetName); }
    }

    public class TscDeviceMsg_IptPushChannelOpenRequest : TscDeviceMsg
    {
        /// <summary>
        /// The target's five strings come before ackTimeout, in the order PushTargetNameReq.Body
        /// codes them.
        /// </summary>
        public PushTargetNameReq target = new PushTargetNameReq();
        public TscMsgValue ackTimeout = new TscMsgValue(2);
        public TscDeviceMsg_IptPushChannelOpenRequest() : this(0) { }
        public TscDeviceMsg_IptPushChannelOpenRequest(byte seq) : base(C.IPT_PUSH_CHANNEL_OPEN_REQUEST, seq) { }
        protected override void Body(TscMsgCodec c) { target.Body(c); c.Val(ackTimeout); }
    }

    public class TscDeviceMsg_IptPushChannelOpenResponse : TscDeviceMsg_IptResponse
    {
        /// <summary>
        /// A TscMsgLongValue of width 4, so channel numbers read back unsigned in 0..4294967295.
        /// </summary>
        public TscMsgLongValue channelNumber = new TscMsgLongValue(4);
        public TscMsgValue dataSourceId = new TscMsgValue(4), targetCount = new TscMsgValue(2), status = new TscMsgValue(1),
            maxPacketSize = new TscMsgValue(2), maxWindowSize = new TscMsgValue(1);
        public TscDeviceMsg_IptPushChannelOpenResponse() : this(0) { }
        public TscDeviceMsg_IptPushChannelOpenResponse(byte seq) : base(C.IPT_PUSH_CHANNEL_OPEN_RESPONSE, seq) { }
        protected override void Body(TscMsgCodec c)
        {
            // The body is 1 + 4 + 4 + 2 + 1 + 2 + 1 = 15 bytes after the header, so Length is 22.
            base.Body(c); c.Val(channelNumber); c.Val(dataSourceId); c.Val(targetCount); c.Val(status); c.Val(maxPacketSize); c.Val(maxWindowSize);
        }
    }

    public class TscDeviceMsg_IptPushChannelCloseRequest : TscDeviceMsg
    {
        /// <summary>
        /// The same 4-byte unsigned channel number as in the open response, and the only field of
        /// this request.
        /// </summary>
        public TscMsgLongValue PushChannelNumber = new TscMsgLongValue(4);
        public TscDeviceMsg_IptPushChannelCloseRequest() : this(0) { }
        public TscDeviceMsg_IptPushChannelCloseRequest(byte seq) : base(C.IPT_PUSH_CHANNEL_CLOSE_REQUEST, seq) { }
        protected override void Body(TscMsgCodec c) { c.Val(PushChannelNumber); }
    }

    public class TscDeviceMsg_IptPushChannelCloseResponse : TscDeviceMsg_IptResponse
    {
        public TscMsgLongValue PushChannelNumber = new TscMsgLongValue(4);
        public TscDeviceMsg_IptPushChannelCloseResponse() : this(0) { }
        public TscDeviceMsg_IptPushChannelCloseResponse(byte seq) : base(C.IPT_PUSH_CHANNEL_CLOSE_RESPONSE, seq) { }
        protected override void Body(TscMsgCodec c) { base.Body(c); c.Val(PushChannelNumber); }
    }

    /// <summary>ArraySize is sent as the length of the data block that follows it.</summary>
    public class TscDeviceMsg_IptPushDataTransferRequest : TscDeviceMsg
    {
        public TscMsgLongValue channelNumber = new TscMsgLongValue(4);
        /// <summary>
        /// ArraySize is not taken from dataBlock.Length; it has to be set before Encode to the
        /// number of bytes to send.
        /// </summary>
        public TscMsgValue dataSourceId = new TscMsgValue(4), status = new TscMsgValue(1), blockNumber = new TscMsgValue(2), ArraySize = new TscMsgValue(2);
        public byte[] dataBlock = new byte[0];
        public TscDeviceMsg_IptPushDataTransferRequest() : this(0) { }
        public TscDeviceMsg_IptPushDataTransferRequest(byte seq) : base(C.IPT_PUSH_DATA_TRANSFER_REQUEST, seq) { }
        protected override void Body(TscMsgCodec c)
        {
            // ArraySize is coded before the block, so on reading its value is known when Bytes
            // needs it. Writing sends exactly ArraySize.val bytes: with ArraySize 3 and dataBlock
            // {1,2,3,4,5}, only 1, 2, 3 go out, the body is 4 + 4 + 1 + 2 + 2 + 3 = 16 bytes and
            // Length is 23. A shorter block is padded with zeros, and reading stops at the end of
            // the telegram.
            c.Val(channelNumber); c.Val(dataSourceId); c.Val(status); c.Val(blockNumber); c.Val(ArraySize); c.Bytes(ref dataBlock, ArraySize.val);
        }
    }

    public class TscDeviceMsg_IptPushDataTransferResponse : TscDeviceMsg_IptResponse
    {
        public TscMsgLongValue channelNumber = new TscMsgLongValue(4);
        public TscMsgValue dataSourceId = new TscMsgValue(4), status = new TscMsgValue(1), blockNumber = new TscMsgValue(2);
        public TscDeviceMsg_IptPushDataTransferResponse() : this(0) { }
        public TscDeviceMsg_IptPushDataTransferResponse(byte seq) : base(C.IPT_PUSH_DATA_TRANSFER_RESPONSE, seq) { }
        /// <summary>
        /// Response code, then channel, source, status and block number: 1 + 4 + 4 + 1 + 2 = 12
        /// body bytes.
        /// </summary>
        protected override void Body(TscMsgCodec c) { base.Body(c); c.Val(channelNumber); c.Val(dataSourceId); c.Val(status); c.Val(blockNumber); }
    }

    public class TscDeviceMsg_IptPushTargetNamelistRequest : TscDeviceMsg
    {
        public PushTargetNameReq pushTargetNameListFilter = new PushTargetNameReq();
        public TscDeviceMsg_IptPushTargetNamelistRequest() : this(0) { }
        public TscDeviceMsg_IptPushTargetNamelistRequest(byte seq) : base(C.IPT_PUSH_TARGET_NAMELIST_REQUEST, seq) { }
        /// <summary>
        /// The filter's five strings make up the whole body.
        /// </summary>
        protected override void Body(TscMsgCodec c) { pushTargetNameListFilter.Body(c); }
    }

    /// <summary>The response code, the number of entries, then each entry.</summary>
    public class TscDeviceMsg_IptPushTargetNamelistResponse : TscDeviceMsg_IptResponse
    {
        public PushTargetNames nameList = new PushTargetNames();
        public TscDeviceMsg_IptPushTargetNamelistResponse() : this(0) { }
        public TscDeviceMsg_IptPushTargetNamelistResponse(byte seq) : base(C.IPT_PUSH_TARGET_NAMELIST_RESPONSE, seq) { }
        protected override void Body(TscMsgCodec c)
        {
            base.Body(c);
            // Seeded from the list, so writing sends the current number of entries; on reading,
            // c.Val overwrites it with the received count before the list is rebuilt.
            TscMsgValue count = new TscMsgValue(2);
            count.val = nameList.TargetList.Count;
            c.Val(count);
            // When reading, the old entries are dropped and count fresh ones are added, so the
            // loop below fills them in the same way it writes them.
            if (c.Reading)
            {
                nameList.TargetList.Clear();
                for (int i = 0; i < count.val; i++)
                    nameList.TargetList.Add(new PushTargetNameListEntry());
            }
            // Each entry is coded as its five strings, then its transferStatus byte. Two entries
            // with empty strings give a body of 1 + 2 + 2 × (5 + 1) = 15 bytes and a Length of 22.
            // If the telegram ends early, the remaining entries get empty strings and a zero
            // status, since the codec reads past the end as zeros.
            foreach (PushTargetNameListEntry e in nameList.TargetList)
            {
                e.Body(c);
                c.Val(e.transferStatus);
            }
        }
    }

    // ---- information commands ----

    public class TscDeviceMsg_IptDeviceIdentifierRequest : TscDeviceMsg
    {
        public TscDeviceMsg_IptDeviceIdentifierRequest() : this(0) { }
        public TscDeviceMsg_IptDeviceIdentifierRequest(byte seq) : base(C.IPT_DEVICE_IDENTIFIER_REQUEST, seq) { }
    }

    public class TscDeviceMsg_IptDeviceIdentifierResponse : TscDeviceMsg
    {
        public string deviceID = "";
        public TscDeviceMsg_IptDeviceIdentifierResponse() : this(0) { }
        public TscDeviceMsg_IptDeviceIdentifierResponse(byte seq) : base(C.IPT_DEVICE_IDENTIFIER_RESPONSE, seq) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref deviceID); }
    }

    public class TscDeviceMsg_IptDeviceFirmwareRequest : TscDeviceMsg
    {
        public TscDeviceMsg_IptDeviceFirmwareRequest() : this(0) { }
        public TscDeviceMsg_IptDeviceFirmwareRequest(byte seq) : base(C.IPT_DEVICE_FIRMWARE_REQUEST, seq) { }
    }

    public class TscDeviceMsg_IptDeviceFirmwareResponse : TscDeviceMsg
    {
        public string version = "";
        public TscDeviceMsg_IptDeviceFirmwareResponse() : this(0) { }
        public TscDeviceMsg_IptDeviceFirmwareResponse(byte seq) : base(C.IPT_DEVICE_FIRMWARE_RESPONSE, seq) { }
        protected override void Body(TscMsgCodec c) { c.Str(ref version); }
    }

    public class TscDeviceMsg_IptDeviceTimeRequest : TscDeviceMsg
    {
        public TscDeviceMsg_IptDeviceTimeRequest() : this(0) { }
        public TscDeviceMsg_IptDeviceTimeRequest(byte seq) : base(C.IPT_DEVICE_TIME_REQUEST, seq) { }
    }

    /// <summary>time: seconds, as the sender computes them.</summary>
    public class TscDeviceMsg_IptDeviceTimeResponse : TscDeviceMsg
    {
        /// <summary>
        /// Four bytes read back into an int, so a value with bit 31 set comes back negative.
        /// </summary>
        public TscMsgValue time = new TscMsgValue(4);
        public TscDeviceMsg_IptDeviceTimeResponse() : this(0) { }
        public TscDeviceMsg_IptDeviceTimeResponse(byte seq) : base(C.IPT_DEVICE_TIME_RESPONSE, seq) { }
        protected override void Body(TscMsgCodec c) { c.Val(time); }
    }

    public class TscDeviceMsg_IptIPStatisticRequest : TscDeviceMsg
    {
        public TscDeviceMsg_IptIPStatisticRequest() : this(0) { }
        public TscDeviceMsg_IptIPStatisticRequest(byte seq) : base(C.IPT_IP_STATISTIC_REQUEST, seq) { }
    }

    public class TscDeviceMsg_IptIPStatisticResponse : TscDeviceMsg_IptResponse
    {
        /// <summary>
        /// Eight bytes each fill the whole long, so a value with bit 63 set reads back negative;
        /// the body is 1 + 8 + 8 = 17 bytes.
        /// </summary>
        public TscMsgLongValue IP_RX = new TscMsgLongValue(8), IP_TX = new TscMsgLongValue(8);
        public TscDeviceMsg_IptIPStatisticResponse() : this(0) { }
        public TscDeviceMsg_IptIPStatisticResponse(byte seq) : base(C.IPT_IP_STATISTIC_RESPONSE, seq) { }
        protected override void Body(TscMsgCodec c) { base.Body(c); c.Val(IP_RX); c.Val(IP_TX); }
    }

    public class TscDeviceMsg_IptProtocolVersionRequest : TscDeviceMsg
    {
        public TscDeviceMsg_IptProtocolVersionRequest() : this(0) { }
        public TscDeviceMsg_IptProtocolVersionRequest(byte seq) : base(C.IPT_PROTOCOL_VERSION_REQUEST, seq) { }
    }

    public class TscDeviceMsg_IptProtocolVersionResponse : TscDeviceMsg_IptResponse
    {
        public TscDeviceMsg_IptProtocolVersionResponse() : this(0) { }
        public TscDeviceMsg_IptProtocolVersionResponse(byte seq) : base(C.IPT_PROTOCOL_VERSION_RESPONSE, seq) { }
    }

    public class TscDeviceMsg_IptTracerouteRequest : TscDeviceMsg
    {
        /// <summary>
        /// Three single bytes, then a 4-byte PushChannelNumber held as int: 7 body bytes.
        /// </summary>
        public TscMsgValue IPTLink = new TscMsgValue(1), TracerouteIndex = new TscMsgValue(1), HopCounter = new TscMsgValue(1), PushChannelNumber = new TscMsgValue(4);
        public TscDeviceMsg_IptTracerouteRequest() : this(0) { }
        public TscDeviceMsg_IptTracerouteRequest(byte seq) : base(C.IPT_TRACEROUTE_REQUEST, seq) { }
        protected override void Body(TscMsgCodec c) { c.Val(IPTLink); c.Val(TracerouteIndex); c.Val(HopCounter); c.Val(PushChannelNumber); }
    }

    public class TscDeviceMsg_IptTracerouteResponse : TscDeviceMsg
    {
        /// <summary>
        /// Two single bytes; unlike the request, the response carries no link or channel number.
        /// </summary>
        public TscMsgValue TracerouteIndex = new TscMsgValue(1), HopCounter = new TscMsgValue(1);
        public TscDeviceMsg_IptTracerouteResponse() : this(0) { }
        public TscDeviceMsg_IptTracerouteResponse(byte seq) : base(C.IPT_TRACEROUTE_RESPONSE, seq) { }
        protected override void Body(TscMsgCodec c) { c.Val(TracerouteIndex); c.Val(HopCounter); }
    }

    public class TscDeviceMsg_IptDeviceAuthenticationRequest : TscDeviceMsg
    {
        /// <summary>
        /// Header only, like the network status request below.
        /// </summary>
        public TscDeviceMsg_IptDeviceAuthenticationRequest() : this(0) { }
        public TscDeviceMsg_IptDeviceAuthenticationRequest(byte seq) : base(C.IPT_DEVICE_AUTHENTICATION_REQUEST, seq) { }
    }

    public class TscDeviceMsg_IptNetworkStatusRequest : TscDeviceMsg
    {
        public TscDeviceMsg_IptNetworkStatusRequest() : this(0) { }
        public TscDeviceMsg_IptNetworkStatusRequest(byte seq) : base(C.IPT_NETWORK_STATUS_REQUEST, seq) { }
    }

    /// <summary>Answers a request whose command the receiver does not serve.</summary>
    public class TscDeviceMsg_IptUnknownCommandResponse : TscDeviceMsg
    {
        /// <summary>
        /// Two bytes, the width Encode gives Header.Command, so a command code taken from a header
        /// fits unchanged.
        /// </summary>
        public TscMsgValue unknownRequestCommand = new TscMsgValue(2);
        public TscDeviceMsg_IptUnknownCommandResponse() : this(0) { }
        public TscDeviceMsg_IptUnknownCommandResponse(byte seq) : base(C.IPT_UNKNOWN_COMMAND_RESPONSE, seq) { }
        protected override void Body(TscMsgCodec c) { c.Val(unknownRequestCommand); }
    }
}
