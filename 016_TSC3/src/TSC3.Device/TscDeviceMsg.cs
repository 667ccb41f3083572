using System;
using System.Collections.Generic;
using System.Text;

namespace TSC3.Device
{
    /// <summary>
    /// Header of every telegram: command code (2 bytes), sequence (1 byte), total length of the
    /// telegram with this header (4 bytes), all little endian.
    /// </summary>
    public class TscMsgHeader
    {
        public const int Size = 7;
        public int Command;
        public byte Sequence;
        public int Length;
    }

    /// <summary>
    /// A numeric field of a telegram, Size bytes wide on the wire (little endian).
    /// </summary>
    public class TscMsgValue
    {
        public int val;
        public readonly int Size;
        public TscMsgValue(int size) { Size = size; }
    }

    public class TscMsgLongValue
    {
        public long val;
        public readonly int Size;
        public TscMsgLongValue(int size) { Size = size; }
    }

    /// <summary>
    /// Writes the fields of a telegram to a buffer or reads them back in the same order, so each
    /// telegram lists its fields once (TscDeviceMsg.Body) for both directions.
    /// </summary>
    public class TscMsgCodec
    {
        public readonly bool Reading;
        private readonly List<byte> outBuf;
        private readonly byte[] inBuf;
        private int pos;
        private readonly int end;

        public TscMsgCodec(List<byte> buf) { outBuf = buf; }

        public TscMsgCodec(byte[] buf, int offset, int count)
        {
            Reading = true; inBuf = buf; pos = offset; end = offset + count;
        }

        private long Num(long v, int size)
        {
            if (!Reading)
            {
                for (int i = 0; i < size; i++)
                    outBuf.Add((byte)(v >> (8 * i)));
                return v;
            }
            long r = 0;
            for (int i = 0; i < size; i++)
                r |= (long)(pos < end ? inBuf[pos++] : 0) << (8 * i);
            return r;
        }

        public void Val(TscMsgValue v) { v.val = (int)Num(v.val, v.Size); }

        public void Val(TscMsgLongValue v) { v.val = Num(v.val, v.Size); }

        /// <summary>Zero-terminated text (Latin-1).</summary>
        public void Str(ref string s)
        {
            if (!Reading)
            {
                foreach (char c in s ?? "")
                    outBuf.Add((byte)c);
                outBuf.Add(0);
                return;
            }
            StringBuilder sb = new StringBuilder();
            while (pos < end && inBuf[pos] != 0)
                sb.Append((char)inBuf[pos++]);
            pos++;
            s = sb.ToString();
        }

        /// <summary>A block of count bytes (count taken from a length field read before).</summary>
        public void Bytes(ref byte[] b, int count)
        {
            if (!Reading)
            {
                for (int i = 0; i < count; i++)
                    outBuf.Add(b != null && i < b.Length ? b[i] : (byte)0);
                return;
            }
            int n = Math.Max(0, Math.Min(count, end - pos));
            b = new byte[n];
            Array.Copy(inBuf, pos, b, 0, n);
            pos += n;
        }
    }

    /// <summary>
    /// Base of all telegrams exchanged with a device. The text form is the type name, so
    /// ToString().Substring(25) is the kind ("IptWtgRequest", "LOGINRQU", ...).
    /// </summary>
    public abstract class TscDeviceMsg
    {
        public TscMsgHeader Header = new TscMsgHeader();

        protected TscDeviceMsg(eMsgConstants command, byte seq) : this((int)command, seq) { }

        protected TscDeviceMsg(int command, byte seq)
        {
            Header.Command = command;
            Header.Sequence = seq;
        }

        /// <summary>Lists the fields after the header, in wire order.</summary>
        protected virtual void Body(TscMsgCodec c) { }

        public void Encode(Queue<byte> Qdata)
        {
            List<byte> body = new List<byte>();
            Body(new TscMsgCodec(body));
            Header.Length = TscMsgHeader.Size + body.Count;
            Qdata.Enqueue((byte)Header.Command);
            Qdata.Enqueue((byte)(Header.Command >> 8));
            Qdata.Enqueue(Header.Sequence);
            for (int i = 0; i < 4; i++)
                Qdata.Enqueue((byte)(Header.Length >> (8 * i)));
            foreach (byte b in body)
                Qdata.Enqueue(b);
        }

        /// <summary>Reads the fields of one telegram whose header is already in Header.</summary>
        public void Decode(byte[] frame, int offset, int count)
        {
            Body(new TscMsgCodec(frame, offset, count));
        }
    }

    /// <summary>
    /// Command codes of the telegrams (Header.Command). No low byte is 0x1B (ESC), so ESC ESC
    /// always means a data byte.
    /// </summary>
    public enum eMsgConstants
    {
        // TSC2 / E1 protocol
        LOGINRQU = 0x0001, LOGINRQU_CPS = 0x0002, LOGINRSP = 0x0003, LOGOUTRQU = 0x0004,
        CONNRQU = 0x0005, CONNRSP = 0x0006, TERMRQU = 0x0007, TERMRSP = 0x0008,
        DEVIDRQU = 0x0009, DEVIDRSP = 0x000A, FWVERRQU = 0x000B, FWVERRSP = 0x000C,
        PVERRQU = 0x000D, PVERRSP = 0x000E, IPSTATRQU = 0x000F, IPSTATRSP = 0x0010,
        WDT = 0x0011,

        // IPT protocol: the request codes of IPT_Value; a response is its request without bit 15
        IPT_PUBLIC_LOGIN_REQUEST = IPT_Value.IptPublicLogin, IPT_PUBLIC_LOGIN_RESPONSE = IPT_PUBLIC_LOGIN_REQUEST & 0x7FFF,
        IPT_SCRAMBLED_LOGIN_REQUEST = IPT_Value.IptScrambledLogin, IPT_SCRAMBLED_LOGIN_RESPONSE = IPT_SCRAMBLED_LOGIN_REQUEST & 0x7FFF,
        IPT_MAINTENANCE_REQUEST = IPT_Value.IptMaintenanceRequest, IPT_MAINTENANCE_RESPONSE = IPT_MAINTENANCE_REQUEST & 0x7FFF,
        IPT_LOGOUT_REQUEST = 0xC004, IPT_LOGOUT_RESPONSE = IPT_LOGOUT_REQUEST & 0x7FFF,
        IPT_NEW_MAINTENANCE_WINDOW = 0xC009, IPT_NEW_MAINTENANCE_WINDOW_RESPONSE = IPT_NEW_MAINTENANCE_WINDOW & 0x7FFF,
        IPT_WATCHDOG_REQUEST = IPT_Value.IptWtgRequest, IPT_WATCHDOG_RESPONSE = IPT_WATCHDOG_REQUEST & 0x7FFF,
        IPT_CONNECTION_OPEN_REQUEST = IPT_Value.IptConnectionOpenRequest, IPT_CONNECTION_OPEN_RESPONSE = IPT_CONNECTION_OPEN_REQUEST & 0x7FFF,
        IPT_CONNECTION_CLOSE_REQUEST = IPT_Value.IptConnectionCloseRequest, IPT_CONNECTION_CLOSE_RESPONSE = IPT_CONNECTION_CLOSE_REQUEST & 0x7FFF,
        IPT_PUSH_TARGET_REGISTER_REQUEST = IPT_Value.IptPushTargetRegisterRequest, IPT_PUSH_TARGET_REGISTER_RESPONSE = IPT_PUSH_TARGET_REGISTER_REQUEST & 0x7FFF,
        IPT_PUSH_TARGET_DEREGISTER_REQUEST = IPT_Value.IptPushTargetDeregisterRequest, IPT_PUSH_TARGET_DEREGISTER_RESPONSE = IPT_PUSH_TARGET_DEREGISTER_REQUEST & 0x7FFF,
        IPT_PUSH_CHANNEL_OPEN_REQUEST = IPT_Value.IptPushChannelOpenRequest, IPT_PUSH_CHANNEL_OPEN_RESPONSE = IPT_PUSH_CHANNEL_OPEN_REQUEST & 0x7FFF,
        IPT_PUSH_CHANNEL_CLOSE_REQUEST = IPT_Value.IptPushChannelCloseRequest, IPT_PUSH_CHANNEL_CLOSE_RESPONSE = IPT_PUSH_CHANNEL_CLOSE_REQUEST & 0x7FFF,
        IPT_PUSH_DATA_TRANSFER_REQUEST = IPT_Value.IptPushDataTransferRequest, IPT_PUSH_DATA_TRANSFER_RESPONSE = IPT_PUSH_DATA_TRANSFER_REQUEST & 0x7FFF,
        IPT_PUSH_TARGET_NAMELIST_REQUEST = IPT_Value.IptPushTargetNamelistRequest, IPT_PUSH_TARGET_NAMELIST_RESPONSE = IPT_PUSH_TARGET_NAMELIST_REQUEST & 0x7FFF,
        IPT_DEVICE_IDENTIFIER_REQUEST = IPT_Value.IptDeviceIdentifierRequest, IPT_DEVICE_IDENTIFIER_RESPONSE = IPT_DEVICE_IDENTIFIER_REQUEST & 0x7FFF,
        IPT_DEVICE_FIRMWARE_REQUEST = IPT_Value.IptDeviceFirmwareRequest, IPT_DEVICE_FIRMWARE_RESPONSE = IPT_DEVICE_FIRMWARE_REQUEST & 0x7FFF,
        IPT_DEVICE_TIME_REQUEST = IPT_Value.IptDeviceTimeRequest, IPT_DEVICE_TIME_RESPONSE = IPT_DEVICE_TIME_REQUEST & 0x7FFF,
        IPT_IP_STATISTIC_REQUEST = IPT_Value.IptIPStatisticRequest, IPT_IP_STATISTIC_RESPONSE = IPT_IP_STATISTIC_REQUEST & 0x7FFF,
        IPT_PROTOCOL_VERSION_REQUEST = IPT_Value.IptProtocolVersionRequest, IPT_PROTOCOL_VERSION_RESPONSE = IPT_PROTOCOL_VERSION_REQUEST & 0x7FFF,
        IPT_TRACEROUTE_REQUEST = IPT_Value.IptTracerouteRequest, IPT_TRACEROUTE_RESPONSE = IPT_TRACEROUTE_REQUEST & 0x7FFF,
        IPT_LOST_MESSAGE_RECOVERY = 0xC00A,
        IPT_DEVICE_AUTHENTICATION_REQUEST = IPT_Value.IptDeviceAuthenticationRequest, IPT_NETWORK_STATUS_REQUEST = IPT_Value.IptNetworkStatusRequest,
        IPT_UNKNOWN_COMMAND_RESPONSE = 0x7FFF
    }

    /// <summary>Response codes the controller sends and checks (values of IPT_Value).</summary>
    public enum eRspMsgConstants
    {
        IPT_RSP_OK = IPT_Value.IP_Response.OK,
        IPT_RSP_LOGIN_NOT_ACCEPTED = IPT_Value.Login_Response.Nicht_zuzuordnender_Anmeldefehler,
        LDR_NOT_ACCEPT = 0
    }

    /// <summary>Status of a login while the controller checks it.</summary>
    public enum eGateLoginStatus { OK }

    /// <summary>Line mode of a device (DeviceInformation.mode).</summary>
    public enum nLineModes { UNKNOWN, UNI }

    /// <summary>Gate settings a line job checks: the mode of a client gate
    /// (DeviceInformation.mode) and the protocol of broadcast gates, which get TSC2 CONNRSPs.</summary>
    public static class Gate_Types
    {
        public const int GATE_MODE_CLIENT = 2;
        public const TscTypes.eGateProtocol GATE_PROT_BROADCAST = TscTypes.eGateProtocol.TSC2;
    }
}
