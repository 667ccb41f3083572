/*
 * Received bytes flow through Dispatch, which first XORs each byte with the receive key when one
 * is set. A state machine then splits the plain bytes into unescaped data, passed to OnDATA once
 * per call, and length-framed telegrams. Each telegram goes to Deliver, which builds and decodes
 * the matching message object, switches the key when it is a login request, and raises that kind's
 * event. Outgoing bytes are framed by the Encode* methods (no scrambling) or the Scramble* methods
 * (XOR with the send key) into a caller's queue. The keys and their positions are shared between
 * both directions under txLock. Reset or Reset_and_Set_to_IPT puts the parser back to the first
 * telegram of a new connection.
 */
using System;
using System.Collections.Generic;

namespace TSC3.Device
{
    /// <summary>
    /// Cuts the byte stream of one device connection into telegrams and data and raises one event
    /// per telegram kind. On the wire a telegram is ESC (0x1B) followed by header and body; every
    /// other byte is data, a data byte 0x1B being doubled. The first telegram of a connection (the
    /// login request, or the login response the device receives) comes without ESC. Under IPT the
    /// whole stream after the login request is scrambled: XOR with a 32-byte key, running over all
    /// bytes of one direction. A scrambled login request carries the key; a public login uses the
    /// zero key (so nothing changes on the wire).
    /// </summary>
    public class TscMsgDispatcher
    {
        /// <summary>
        /// Outside a telegram, this byte marks a telegram start unless it is doubled. Inside a
        /// telegram it is an ordinary byte, because telegrams are framed by their length field, not
        /// by markers.
        /// </summary>
        public const byte ESC = 0x1B;
        /// <summary>
        /// Key length and the period of the key position: rxPos and txPos wrap back to 0 after 31.
        /// Shorter keys are zero-padded to this size and longer ones are cut.
        /// </summary>
        public const int KeySize = 32;

        /// <summary>
        /// Gets a fresh array holding the unescaped data bytes, with count always equal to its
        /// length. It is never raised with zero bytes.
        /// </summary>
        public delegate void OnDATA_Delegate(byte[] buff, int count);
        public event OnDATA_Delegate OnDATA;
        /// <summary>
        /// Raised for any command that has no entry in Kinds; the message carries the command and
        /// the sequence byte.
        /// </summary>
        public delegate void OnUNKNOWN_Delegate(TscDeviceMsg_UNKNOWN msg);
        public event OnUNKNOWN_Delegate OnUNKNOWN;
        public delegate void OnWDT_Delegate(TscDeviceMsg_WDT msg);
        public event OnWDT_Delegate OnWDT;
        public delegate void OnLOGINRQU_Delegate(TscDeviceMsg_LOGINRQU msg);
        public event OnLOGINRQU_Delegate OnLOGINRQU;
        public delegate void OnLOGINRQU_CPS_Delegate(TscDeviceMsg_LOGINRQU_CPS msg);
        public event OnLOGINRQU_CPS_Delegate OnLOGINRQU_CPS;
        public delegate void OnLOGOUTRQU_Delegate(TscDeviceMsg_LOGOUTRQU msg);
        public event OnLOGOUTRQU_Delegate OnLOGOUTRQU;
        public delegate void OnCONNRQU_Delegate(TscDeviceMsg_CONNRQU msg);
        public event OnCONNRQU_Delegate OnCONNRQU;
        public delegate void OnCONNRSP_Delegate(TscDeviceMsg_CONNRSP msg);
        public event OnCONNRSP_Delegate OnCONNRSP;
        public delegate void OnTERMRQU_Delegate(TscDeviceMsg_TERMRQU msg);
        public event OnTERMRQU_Delegate OnTERMRQU;
        public delegate void OnTERMRSP_Delegate(TscDeviceMsg_TERMRSP msg);
        public event OnTERMRSP_Delegate OnTERMRSP;
        public delegate void OnDEVIDRQU_Delegate(TscDeviceMsg_DEVIDRQU msg);
        public event OnDEVIDRQU_Delegate OnDEVIDRQU;
        public delegate void OnDEVIDRSP_Delegate(TscDeviceMsg_DEVIDRSP msg);
        public event OnDEVIDRSP_Delegate OnDEVIDRSP;
        public delegate void OnFWVERRQU_Delegate(TscDeviceMsg_FWVERRQU msg);
        public event OnFWVERRQU_Delegate OnFWVERRQU;
        public delegate void OnFWVERRSP_Delegate(TscDeviceMsg_FWVERRSP msg);
        public event OnFWVERRSP_Delegate OnFWVERRSP;
        public delegate void OnPVERRQU_Delegate(TscDeviceMsg_PVERRQU msg);
        public event OnPVERRQU_Delegate OnPVERRQU;
        public delegate void OnPVERRSP_Delegate(TscDeviceMsg_PVERRSP msg);
        public event OnPVERRSP_Delegate OnPVERRSP;
        public delegate void OnIPSTATRQU_Delegate(TscDeviceMsg_IPSTATRQU msg);
        public event OnIPSTATRQU_Delegate OnIPSTATRQU;
        public delegate void OnIPSTATRSP_Delegate(TscDeviceMsg_IPSTATRSP msg);
        public event OnIPSTATRSP_Delegate OnIPSTATRSP;
        public delegate void OnLOGINRSP_Delegate(TscDeviceMsg_LOGINRSP msg);
        public event OnLOGINRSP_Delegate OnLOGINRSP;
        /// <summary>
        /// Like OnIptScrambledLoginRequest, this event is raised only after the dispatcher has
        /// switched both keys, so a reply sent from the handler uses the new key.
        /// </summary>
        public delegate void OnIptPublicLoginRequest_Delegate(TscDeviceMsg_IptPublicLoginRequest msg);
        public event OnIptPublicLoginRequest_Delegate OnIptPublicLoginRequest;
        public delegate void OnIptScrambledLoginRequest_Delegate(TscDeviceMsg_IptScrambledLoginRequest msg);
        public event OnIptScrambledLoginRequest_Delegate OnIptScrambledLoginRequest;
        public delegate void OnIptPublicLoginResponse_Delegate(TscDeviceMsg_IptPublicLoginResponse msg);
        public event OnIptPublicLoginResponse_Delegate OnIptPublicLoginResponse;
        public delegate void OnIptScrambledLoginResponse_Delegate(TscDeviceMsg_IptScrambledLoginResponse msg);
        public event OnIptScrambledLoginResponse_Delegate OnIptScrambledLoginResponse;
        public delegate void OnIptMaintenanceRequest_Delegate(TscDeviceMsg_IptMaintenanceRequest msg);
        public event OnIptMaintenanceRequest_Delegate OnIptMaintenanceRequest;
        public delegate void OnIptMaintenanceResponse_Delegate(TscDeviceMsg_IptMaintenanceResponse msg);
        public event OnIptMaintenanceResponse_Delegate OnIptMaintenanceResponse;
        public delegate void OnIptLogoutResponse_Delegate(TscDeviceMsg_IptLogoutResponse msg);
        public event OnIptLogoutResponse_Delegate OnIptLogoutResponse;
        public delegate void OnIptWtgRequest_Delegate(TscDeviceMsg_IptWtgRequest msg);
        public event OnIptWtgRequest_Delegate OnIptWtgRequest;
        public delegate void OnIptWtgResponse_Delegate(TscDeviceMsg_IptWtgResponse msg);
        public event OnIptWtgResponse_Delegate OnIptWtgResponse;
        public delegate void OnIptConnectionOpenRequest_Delegate(TscDeviceMsg_IptConnectionOpenRequest msg);
        public event OnIptConnectionOpenRequest_Delegate OnIptConnectionOpenRequest;
        public delegate void OnIptConnectionOpenResponse_Delegate(TscDeviceMsg_IptConnectionOpenResponse msg);
        public event OnIptConnectionOpenResponse_Delegate OnIptConnectionOpenResponse;
        public delegate void OnIptConnectionCloseRequest_Delegate(TscDeviceMsg_IptConnectionCloseRequest msg);
        public event OnIptConnectionCloseRequest_Delegate OnIptConnectionCloseRequest;
        public delegate void OnIptConnectionCloseResponse_Delegate(TscDeviceMsg_IptConnectionCloseResponse msg);
        public event OnIptConnectionCloseResponse_Delegate OnIptConnectionCloseResponse;
        public delegate void OnIptPushTargetRegisterRequest_Delegate(TscDeviceMsg_IptPushTargetRegisterRequest msg);
        public event OnIptPushTargetRegisterRequest_Delegate OnIptPushTargetRegisterRequest;
        public delegate void OnIptPushTargetRegisterResponse_Delegate(TscDeviceMsg_IptPushTargetRegisterResponse msg);
        public event OnIptPushTargetRegisterResponse_Delegate OnIptPushTargetRegisterResponse;
        public delegate void OnIptPushTargetDeregisterRequest_Delegate(TscDeviceMsg_IptPushTargetDeregisterRequest msg);
        public event OnIptPushTargetDeregisterRequest_Delegate OnIptPushTargetDeregisterRequest;
        public delegate void OnIptPushTargetDeregisterResponse_Delegate(TscDeviceMsg_IptPushTargetDeregisterResponse msg);
        public event OnIptPushTargetDeregisterResponse_Delegate OnIptPushTargetDeregisterResponse;
        public delegate void OnIptPushChannelOpenRequest_Delegate(TscDeviceMsg_IptPushChannelOpenRequest msg);
        public event OnIptPushChannelOpenRequest_Delegate OnIptPushChannelOpenRequest;
        public delegate void OnIptPushChannelOpenResponse_Delegate(TscDeviceMsg_IptPushChannelOpenResponse msg);
        public event OnIptPushChannelOpenResponse_Delegate OnIptPushChannelOpenResponse;
        public delegate void OnIptPushChannelCloseRequest_Delegate(TscDeviceMsg_IptPushChannelCloseRequest msg);
        public event OnIptPushChannelCloseRequest_Delegate OnIptPushChannelCloseRequest;
        public delegate void OnIptPushChannelCloseResponse_Delegate(TscDeviceMsg_IptPushChannelCloseResponse msg);
        public event OnIptPushChannelCloseResponse_Delegate OnIptPushChannelCloseResponse;
        public delegate void OnIptPushDataTransferRequest_Delegate(TscDeviceMsg_IptPushDataTransferRequest msg);
        public event OnIptPushDataTransferRequest_Delegate OnIptPushDataTransferRequest;
        public delegate void OnIptPushDataTransferResponse_Delegate(TscDeviceMsg_IptPushDataTransferResponse msg);
        public event OnIptPushDataTransferResponse_Delegate OnIptPushDataTransferResponse;
        public delegate void OnIptPushTargetNameListRequest_Delegate(TscDeviceMsg_IptPushTargetNamelistRequest msg);
        public event OnIptPushTargetNameListRequest_Delegate OnIptPushTargetNamelistRequest;
        public delegate void OnIptPushTargetNamelistResponse_Delegate(TscDeviceMsg_IptPushTargetNamelistResponse msg);
        public event OnIptPushTargetNamelistResponse_Delegate OnIptPushTargetNamelistResponse;
        public delegate void OnIptDeviceIdentifierRequest_Delegate(TscDeviceMsg_IptDeviceIdentifierRequest msg);
        public event OnIptDeviceIdentifierRequest_Delegate OnIptDeviceIdentifierRequest;
        public delegate void OnIptDeviceIdentifierResponse_Delegate(TscDeviceMsg_IptDeviceIdentifierResponse msg);
        public event OnIptDeviceIdentifierResponse_Delegate OnIptDeviceIdentifierResponse;
        public delegate void OnIptDeviceFirmwareRequest_Delegate(TscDeviceMsg_IptDeviceFirmwareRequest msg);
        public event OnIptDeviceFirmwareRequest_Delegate OnIptDeviceFirmwareRequest;
        public delegate void OnIptDeviceFirmwareResponse_Delegate(TscDeviceMsg_IptDeviceFirmwareResponse msg);
        public event OnIptDeviceFirmwareResponse_Delegate OnIptDeviceFirmwareResponse;
        public delegate void OnIptDeviceTimeRequest_Delegate(TscDeviceMsg_IptDeviceTimeRequest msg);
        public event OnIptDeviceTimeRequest_Delegate OnIptDeviceTimeRequest;
        public delegate void OnIptIPStatisticRequest_Delegate(TscDeviceMsg_IptIPStatisticRequest msg);
        public event OnIptIPStatisticRequest_Delegate OnIptIPStatisticRequest;
        public delegate void OnIptIPStatisticResponse_Delegate(TscDeviceMsg_IptIPStatisticResponse msg);
        public event OnIptIPStatisticResponse_Delegate OnIptIPStatisticResponse;
        public delegate void OnIptProtocolVersionRequest_Delegate(TscDeviceMsg_IptProtocolVersionRequest msg);
        public event OnIptProtocolVersionRequest_Delegate OnIptProtocolVersionRequest;
        public delegate void OnIptProtocolVersionResponse_Delegate(TscDeviceMsg_IptProtocolVersionResponse msg);
        public event OnIptProtocolVersionResponse_Delegate OnIptProtocolVersionResponse;
        public delegate void OnIptTracerouteRequest_Delegate(TscDeviceMsg_IptTracerouteRequest msg);
        public event OnIptTracerouteRequest_Delegate OnIptTracerouteRequest;
        public delegate void OnIptTracerouteResponse_Delegate(TscDeviceMsg_IptTracerouteResponse msg);
        public event OnIptTracerouteResponse_Delegate OnIptTracerouteResponse;
        public delegate void OnIptDeviceAuthenticationRequest_Delegate(TscDeviceMsg_IptDeviceAuthenticationRequest msg);
        public event OnIptDeviceAuthenticationRequest_Delegate OnIptDeviceAuthenticationRequest;
        public delegate void OnIptNetworkStatusRequest_Delegate(TscDeviceMsg_IptNetworkStatusRequest msg);
        public event OnIptNetworkStatusRequest_Delegate OnIptNetworkStatusRequest;
        public delegate void OnIptUnknownCommandResponse_Delegate(TscDeviceMsg_IptUnknownCommandResponse msg);
        public event OnIptUnknownCommandResponse_Delegate OnIptUnknownCommandResponse;

        /// <summary>
        /// Maps the 16-bit command taken from the first two telegram bytes to a factory, so each
        /// telegram gets its own new message object. The initializer adds entries through
        /// Dictionary.Add, so a duplicate command makes the type initializer throw and leaves the
        /// class unusable. A kind with no case in Deliver's switch is still created and decoded,
        /// but raises no event.
        /// </summary>
        private static readonly Dictionary<int, Func<TscDeviceMsg>> Kinds = new Dictionary<int, Func<TscDeviceMsg>>
        {
            { (int)eMsgConstants.WDT, () => new TscDeviceMsg_WDT() },
            { (int)eMsgConstants.LOGINRQU, () => new TscDeviceMsg_LOGINRQU() },
            { (int)eMsgConstants.LOGINRQU_CPS, () => new TscDeviceMsg_LOGINRQU_CPS() },
            { (int)eMsgConstants.LOGOUTRQU, () => new TscDeviceMsg_LOGOUTRQU() },
            { (int)eMsgConstants.CONNRQU, () => new TscDeviceMsg_CONNRQU() },
            { (int)eMsgConstants.CONNRSP, () => new TscDeviceMsg_CONNRSP() },
            { (int)eMsgConstants.TERMRQU, () => new TscDeviceMsg_TERMRQU() },
            { (int)eMsgConstants.TERMRSP, () => new TscDeviceMsg_TERMRSP() },
            { (int)eMsgConstants.DEVIDRQU, () => new TscDeviceMsg_DEVIDRQU() },
            { (int)eMsgConstants.DEVIDRSP, () => new TscDeviceMsg_DEVIDRSP() },
            { (int)eMsgConstants.FWVERRQU, () => new TscDeviceMsg_FWVERRQU() },
            { (int)eMsgConstants.FWVERRSP, () => new TscDeviceMsg_FWVERRSP() },
            { (int)eMsgConstants.PVERRQU, () => new TscDeviceMsg_PVERRQU() },
            { (int)eMsgConstants.PVERRSP, () => new TscDeviceMsg_PVERRSP() },
            { (int)eMsgConstants.IPSTATRQU, () => new TscDeviceMsg_IPSTATRQU() },
            { (int)eMsgConstants.IPSTATRSP, () => new TscDeviceMsg_IPSTATRSP() },
            { (int)eMsgConstants.LOGINRSP, () => new TscDeviceMsg_LOGINRSP() },
            { (int)eMsgConstants.IPT_PUBLIC_LOGIN_REQUEST, () => new TscDeviceMsg_IptPublicLoginRequest() },
            { (int)eMsgConstants.IPT_SCRAMBLED_LOGIN_REQUEST, () => new TscDeviceMsg_IptScrambledLoginRequest() },
            { (int)eMsgConstants.IPT_PUBLIC_LOGIN_RESPONSE, () => new TscDeviceMsg_IptPublicLoginResponse() },
            { (int)eMsgConstants.IPT_SCRAMBLED_LOGIN_RESPONSE, () => new TscDeviceMsg_IptScrambledLoginResponse() },
            { (int)eMsgConstants.IPT_MAINTENANCE_REQUEST, () => new TscDeviceMsg_IptMaintenanceRequest() },
            { (int)eMsgConstants.IPT_MAINTENANCE_RESPONSE, () => new TscDeviceMsg_IptMaintenanceResponse() },
            { (int)eMsgConstants.IPT_LOGOUT_RESPONSE, () => new TscDeviceMsg_IptLogoutResponse() },
            { (int)eMsgConstants.IPT_WATCHDOG_REQUEST, () => new TscDeviceMsg_IptWtgRequest() },
            { (int)eMsgConstants.IPT_WATCHDOG_RESPONSE, () => new TscDeviceMsg_IptWtgResponse() },
            { (int)eMsgConstants.IPT_CONNECTION_OPEN_REQUEST, () => new TscDeviceMsg_IptConnectionOpenRequest() },
            { (int)eMsgConstants.IPT_CONNECTION_OPEN_RESPONSE, () => new TscDeviceMsg_IptConnectionOpenResponse() },
            { (int)eMsgConstants.IPT_CONNECTION_CLOSE_REQUEST, () => new TscDeviceMsg_IptConnectionCloseRequest() },
            { (int)eMsgConstants.IPT_CONNECTION_CLOSE_RESPONSE, () => new TscDeviceMsg_IptConnectionCloseResponse() },
            { (int)eMsgConstants.IPT_PUSH_TARGET_REGISTER_REQUEST, () => new TscDeviceMsg_IptPushTargetRegisterRequest() },
            { (int)eMsgConstants.IPT_PUSH_TARGET_REGISTER_RESPONSE, () => new TscDeviceMsg_IptPushTargetRegisterResponse() },
            { (int)eMsgConstants.IPT_PUSH_TARGET_DEREGISTER_REQUEST, () => new TscDeviceMsg_IptPushTargetDeregisterRequest() },
            { (int)eMsgConstants.IPT_PUSH_TARGET_DEREGISTER_RESPONSE, () => new TscDeviceMsg_IptPushTargetDeregisterResponse() },
            { (int)eMsgConstants.IPT_PUSH_CHANNEL_OPEN_REQUEST, () => new TscDeviceMsg_IptPushChannelOpenRequest() },
            { (int)eMsgConstants.IPT_PUSH_CHANNEL_OPEN_RESPONSE, () => new TscDeviceMsg_IptPushChannelOpenResponse() },
            { (int)eMsgConstants.IPT_PUSH_CHANNEL_CLOSE_REQUEST, () => new TscDeviceMsg_IptPushChannelCloseRequest() },
            { (int)eMsgConstants.IPT_PUSH_CHANNEL_CLOSE_RESPONSE, () => new TscDeviceMsg_IptPushChannelCloseResponse() },
            { (int)eMsgConstants.IPT_PUSH_DATA_TRANSFER_REQUEST, () => new TscDeviceMsg_IptPushDataTransferRequest() },
            { (int)eMsgConstants.IPT_PUSH_DATA_TRANSFER_RESPONSE, () => new TscDeviceMsg_IptPushDataTransferResponse() },
            { (int)eMsgConstants.IPT_PUSH_TARGET_NAMELIST_REQUEST, () => new TscDeviceMsg_IptPushTargetNamelistRequest() },
            { (int)eMsgConstants.IPT_PUSH_TARGET_NAMELIST_RESPONSE, () => new TscDeviceMsg_IptPushTargetNamelistResponse() },
            { (int)eMsgConstants.IPT_DEVICE_IDENTIFIER_REQUEST, () => new TscDeviceMsg_IptDeviceIdentifierRequest() },
            { (int)eMsgConstants.IPT_DEVICE_IDENTIFIER_RESPONSE, () => new TscDeviceMsg_IptDeviceIdentifierResponse() },
            { (int)eMsgConstants.IPT_DEVICE_FIRMWARE_REQUEST, () => new TscDeviceMsg_IptDeviceFirmwareRequest() },
            { (int)eMsgConstants.IPT_DEVICE_FIRMWARE_RESPONSE, () => new TscDeviceMsg_IptDeviceFirmwareResponse() },
            { (int)eMsgConstants.IPT_DEVICE_TIME_REQUEST, () => new TscDeviceMsg_IptDeviceTimeRequest() },
            { (int)eMsgConstants.IPT_IP_STATISTIC_REQUEST, () => new TscDeviceMsg_IptIPStatisticRequest() },
            { (int)eMsgConstants.IPT_IP_STATISTIC_RESPONSE, () => new TscDeviceMsg_IptIPStatisticResponse() },
            { (int)eMsgConstants.IPT_PROTOCOL_VERSION_REQUEST, () => new TscDeviceMsg_IptProtocolVersionRequest() },
            { (int)eMsgConstants.IPT_PROTOCOL_VERSION_RESPONSE, () => new TscDeviceMsg_IptProtocolVersionResponse() },
            { (int)eMsgConstants.IPT_TRACEROUTE_REQUEST, () => new TscDeviceMsg_IptTracerouteRequest() },
            { (int)eMsgConstants.IPT_TRACEROUTE_RESPONSE, () => new TscDeviceMsg_IptTracerouteResponse() },
            { (int)eMsgConstants.IPT_DEVICE_AUTHENTICATION_REQUEST, () => new TscDeviceMsg_IptDeviceAuthenticationRequest() },
            { (int)eMsgConstants.IPT_NETWORK_STATUS_REQUEST, () => new TscDeviceMsg_IptNetworkStatusRequest() },
            { (int)eMsgConstants.IPT_UNKNOWN_COMMAND_RESPONSE, () => new TscDeviceMsg_IptUnknownCommandResponse() },
            { (int)eMsgConstants.IPT_DEVICE_TIME_RESPONSE, () => new TscDeviceMsg_IptDeviceTimeResponse() },
        };

        /// <summary>
        /// Dispatch handles FirstTelegram and Telegram in the same branch: every byte goes into the
        /// telegram. FirstTelegram only means that no ESC came before it. Escape means one ESC was
        /// seen in data, and the next byte decides between a doubled data ESC and the first byte of
        /// a telegram.
        /// </summary>
        private enum eState { FirstTelegram, Data, Escape, Telegram }

        /// <summary>
        /// A new dispatcher expects the connection's first telegram, so it behaves as if Reset had
        /// been called.
        /// </summary>
        private eState state = eState.FirstTelegram;
        /// <summary>
        /// Raw bytes of the telegram being collected. They are kept across Dispatch calls until the
        /// length in the header is reached.
        /// </summary>
        private readonly List<byte> telegram = new List<byte>();
        /// <summary>
        /// Unescaped data bytes gathered since the last flush. They are emptied at least at the end
        /// of every Dispatch call.
        /// </summary>
        private readonly List<byte> data = new List<byte>();
        /// <summary>
        /// A null rxKey or txKey means bytes pass unchanged. SetIPT_Key makes both fields refer to
        /// one shared array, while each direction keeps its own position. tscKey is only stored
        /// here.
        /// </summary>
        private byte[] rxKey, txKey, tscKey;
        /// <summary>
        /// Each lies in 0..31 and advances by one for every byte on the wire in its direction,
        /// doubled ESC bytes included.
        /// </summary>
        private int rxPos, txPos;
        /// <summary>
        /// Held by every send-side scramble call and by every key change. The order of key
        /// positions then matches the order of bytes enqueued, and keys and positions change
        /// together.
        /// </summary>
        private readonly object txLock = new object();

        /// <summary>Starts anew for a TSC2 (MPT) login: the next telegram comes without ESC, nothing is scrambled.</summary>
        public void Reset()
        {
            // The parser state and buffers are reset outside the lock. The receive side is driven
            // only by Dispatch.
            state = eState.FirstTelegram;
            telegram.Clear();
            data.Clear();
            // With both keys null, Dispatch and the Scramble* methods pass bytes unchanged. tscKey
            // is left as it is.
            lock (txLock) { rxKey = null; txKey = null; rxPos = 0; txPos = 0; }
        }

        /// <summary>Starts anew for an IPT login; SetIPT_Key then sets the key of the connection.</summary>
        public void Reset_and_Set_to_IPT()
        {
            // Reset runs first, so the parser expects the login telegram without an ESC.
            Reset();
            // The all-zero key makes rxKey non-null, so positions advance, but every XOR leaves
            // the byte as it was. Deliver then sets the real key, from position 0, when the login
            // request arrives.
            SetIPT_Key(new byte[KeySize]);
        }

        /// <summary>
        /// Sets the same key for both directions and restarts both positions at 0, so the next byte
        /// in each direction uses key byte 0. A null key throws on key.Length before any field
        /// changes.
        /// </summary>
        public void SetIPT_Key(byte[] key)
        {
            // A private copy means later changes to the caller's array cannot alter the key
            // stream. A 16-byte key, for example, gives key bytes 16..31 equal to zero.
            byte[] k = new byte[KeySize];
            Array.Copy(key, k, Math.Min(key.Length, KeySize));
            // Key and position are set together under the lock, so a concurrent scramble call sees
            // either the old key with its old position or the new key at 0.
            lock (txLock) { rxKey = k; txKey = k; rxPos = 0; txPos = 0; }
        }

        /// <summary>Keeps the session key of a TSC2 login (TSC2 telegrams go unscrambled).</summary>
        public void SetTSC_SKey(byte[] key)
        {
            // Holds the caller's array itself, not a copy. Reset does not clear it.
            tscKey = key;
        }

        /// <summary>
        /// Callers must hold txLock. Each call consumes one key position; with txPos 31, the byte
        /// uses key byte 31 and txPos wraps to 0.
        /// </summary>
        private byte Tx(byte b)
        {
            if (txKey == null)
                return b;
            b = (byte)(b ^ txKey[txPos]);
            txPos = (txPos + 1) % KeySize;
            return b;
        }

        /// <summary>
        /// Writes the plain telegram marker for unscrambled connections. The telegram bytes that
        /// follow are enqueued by the caller without doubling.
        /// </summary>
        public void EncodeESC(Queue<byte> Qdata)
        {
            Qdata.Enqueue(ESC);
        }

        /// <summary>
        /// Doubles every ESC so the receiver's Escape state reads it back as one data byte. For
        /// example, {0x41, 0x1B} becomes 0x41, 0x1B, 0x1B. Only the first count bytes of buff are
        /// used.
        /// </summary>
        public void EncodeData(byte[] buff, int count, Queue<byte> Qdata)
        {
            for (int i = 0; i < count; i++)
            {
                Qdata.Enqueue(buff[i]);
                if (buff[i] == ESC)
                    Qdata.Enqueue(ESC);
            }
        }

        /// <summary>
        /// Scrambled telegram marker; it consumes one send key position like any other byte.
        /// </summary>
        public void ScrambleIPT_ESC(Queue<byte> Qdata)
        {
            lock (txLock) Qdata.Enqueue(Tx(ESC));
        }

        /// <summary>
        /// Used for telegram bytes, which need no doubling because the receiver reads telegrams by
        /// their length. Holding the lock for the whole loop keeps these bytes contiguous in the
        /// key stream.
        /// </summary>
        public void ScrambleIPT(byte[] buff, int count, Queue<byte> Qdata)
        {
            lock (txLock)
                for (int i = 0; i < count; i++)
                    Qdata.Enqueue(Tx(buff[i]));
        }

        /// <summary>
        /// Scrambled counterpart of EncodeData. The ESC test is made on the plain byte, before XOR.
        /// </summary>
        public void ScrambleIPTData(byte[] buff, int count, Queue<byte> Qdata)
        {
            lock (txLock)
                for (int i = 0; i < count; i++)
                {
                    // With send key bytes k0 and k1 at the current position, a plain 0x1B goes out
                    // as 0x1B^k0 and then 0x1B^k1. The doubled ESC takes its own key position,
                    // just as the receiver consumes one for each wire byte.
                    Qdata.Enqueue(Tx(buff[i]));
                    if (buff[i] == ESC)
                        Qdata.Enqueue(Tx(ESC));
                }
        }

        /// <summary>
        /// Takes the next received bytes. A telegram cut between two calls is completed by the
        /// next; the data bytes of each call are raised at once (OnDATA).
        /// </summary>
        public void Dispatch(byte[] buff, int count)
        {
            // Bytes are processed one at a time. Deliver runs inside this loop, so a key change
            // made on a login request applies from the very next byte of the same buffer.
            for (int i = 0; i < count; i++)
            {
                byte b = buff[i];
                // Descrambling comes before the state machine, so ESC detection and length parsing
                // work on plain bytes. This holds for data and telegram bytes alike.
                if (rxKey != null)
                {
                    b = (byte)(b ^ rxKey[rxPos]);
                    rxPos = (rxPos + 1) % KeySize;
                }

                // An exception from Decode or from a handler leaves Dispatch with the rest of the
                // buffer unread. By then the telegram buffer is cleared and the state is Data.
                switch (state)
                {
                    // A single ESC in data is held back until the next byte, which may arrive in a
                    // later call.
                    case eState.Data:
                        if (b == ESC)
                            state = eState.Escape;
                        else
                            data.Add(b);
                        break;

                    // A second ESC is a doubled data byte. Any other byte ends the data run and is
                    // the first byte of a telegram.
                    case eState.Escape:
                        if (b == ESC)
                        {
                            data.Add(ESC);
                            state = eState.Data;
                            break;
                        }
                        // Pending data is raised before the telegram is collected, so subscribers
                        // see data and telegrams in wire order. For example, 0x41 0x1B 0x1B 0x42
                        // 0x1B 0x34 raises data 0x41 0x1B 0x42, then starts a telegram with 0x34.
                        FlushData();
                        telegram.Add(b);
                        state = eState.Telegram;
                        break;

                    // Covers FirstTelegram and Telegram. The first telegram of a connection starts
                    // directly with its header byte.
                    default:
                        telegram.Add(b);
                        // Bytes 3..6 are read as an Int32 in the machine's byte order
                        // (little-endian on common platforms), and they count the whole telegram,
                        // header included. Length bytes 20 00 00 00 complete the telegram at 32
                        // bytes. A stated length below the header size completes it at the header
                        // size instead.
                        if (telegram.Count >= TscMsgHeader.Size
                            && telegram.Count >= BitConverter.ToInt32(new byte[] { telegram[3], telegram[4], telegram[5], telegram[6] }, 0))
                        {
                            // The buffer is cleared and the state set to Data before Deliver, so
                            // the handlers run with the parser ready for the next telegram. A
                            // handler that calls Reset overrides this state.
                            byte[] t = telegram.ToArray();
                            telegram.Clear();
                            state = eState.Data;
                            Deliver(t);
                        }
                        break;
                }
            }
            // Data gathered in this call is raised even if it may continue in the next one. A lone
            // trailing ESC stays pending in the Escape state.
            FlushData();
        }

        /// <summary>
        /// Copies and clears the buffer before raising the event, so a handler that calls Dispatch
        /// again starts with an empty data buffer.
        /// </summary>
        private void FlushData()
        {
            if (data.Count == 0)
                return;
            byte[] d = data.ToArray();
            data.Clear();
            if (OnDATA != null)
                OnDATA(d, d.Length);
        }

        private void Deliver(byte[] t)
        {
            // The command is little-endian: bytes 0x34 0x12 give 0x1234.
            int command = t[0] | (t[1] << 8);
            Func<TscDeviceMsg> create;
            // Commands missing from Kinds become an UNKNOWN message carrying the command and
            // sequence byte, and they go through the same header filling and Decode.
            TscDeviceMsg msg = Kinds.TryGetValue(command, out create) ? create() : new TscDeviceMsg_UNKNOWN(command, t[2]);
            msg.Header.Command = command;
            msg.Header.Sequence = t[2];
            // This is the collected byte count: the stated length, or the header size when the
            // stated length is smaller.
            msg.Header.Length = t.Length;
            // The body starts right after the header. A header-only telegram decodes with a body
            // length of 0.
            msg.Decode(t, TscMsgHeader.Size, t.Length - TscMsgHeader.Size);

            // the answer to a login request already goes out scrambled
            if (msg is TscDeviceMsg_IptScrambledLoginRequest)
                SetIPT_Key(((TscDeviceMsg_IptScrambledLoginRequest)msg).SKey);
            else if (msg is TscDeviceMsg_IptPublicLoginRequest)
                SetIPT_Key(new byte[KeySize]);

            // Cases match by runtime type from the top, so the first matching case wins. Each
            // event is raised synchronously on the thread calling Dispatch, and only when it has
            // subscribers.
            switch (msg)
            {
                case TscDeviceMsg_UNKNOWN m: if (OnUNKNOWN != null) OnUNKNOWN(m); break;
                case TscDeviceMsg_WDT m: if (OnWDT != null) OnWDT(m); break;
                case TscDeviceMsg_LOGINRQU m: if (OnLOGINRQU != null) OnLOGINRQU(m); break;
                case TscDeviceMsg_LOGINRQU_CPS m: if (OnLOGINRQU_CPS != null) OnLOGINRQU_CPS(m); break;
                case TscDeviceMsg_LOGOUTRQU m: if (OnLOGOUTRQU != null) OnLOGOUTRQU(m); break;
                case TscDeviceMsg_CONNRQU m: if (OnCONNRQU != null) OnCONNRQU(m); break;
                case TscDeviceMsg_CONNRSP m: if (OnCONNRSP != null) OnCONNRSP(m); break;
                case TscDeviceMsg_TERMRQU m: if (OnTERMRQU != null) OnTERMRQU(m); break;
                case TscDeviceMsg_TERMRSP m: if (OnTERMRSP != null) OnTERMRSP(m); break;
                case TscDeviceMsg_DEVIDRQU m: if (OnDEVIDRQU != null) OnDEVIDRQU(m); break;
                case TscDeviceMsg_DEVIDRSP m: if (OnDEVIDRSP != null) OnDEVIDRSP(m); break;
                case TscDeviceMsg_FWVERRQU m: if (OnFWVERRQU != null) OnFWVERRQU(m); break;
                case TscDeviceMsg_FWVERRSP m: if (OnFWVERRSP != null) OnFWVERRSP(m); break;
                case TscDeviceMsg_PVERRQU m: if (OnPVERRQU != null) OnPVERRQU(m); break;
                case TscDeviceMsg_PVERRSP m: if (OnPVERRSP != null) OnPVERRSP(m); break;
                case TscDeviceMsg_IPSTATRQU m: if (OnIPSTATRQU != null) OnIPSTATRQU(m); break;
                case TscDeviceMsg_IPSTATRSP m: if (OnIPSTATRSP != null) OnIPSTATRSP(m); break;
                case TscDeviceMsg_LOGINRSP m: if (OnLOGINRSP != null) OnLOGINRSP(m); break;
                case TscDeviceMsg_IptPublicLoginRequest m: if (OnIptPublicLoginRequest != null) OnIptPublicLoginRequest(m); break;
                case TscDeviceMsg_IptScrambledLoginRequest m: if (OnIptScrambledLoginRequest != null) OnIptScrambledLoginRequest(m); break;
                case TscDeviceMsg_IptPublicLoginResponse m: if (OnIptPublicLoginResponse != null) OnIptPublicLoginResponse(m); break;
                case TscDeviceMsg_IptScrambledLoginResponse m: if (OnIptScrambledLoginResponse != null) OnIptScrambledLoginResponse(m); break;
                case TscDeviceMsg_IptMaintenanceRequest m: if (OnIptMaintenanceRequest != null) OnIptMaintenanceRequest(m); break;
                case TscDeviceMsg_IptMaintenanceResponse m: if (OnIptMaintenanceResponse != null) OnIptMaintenanceResponse(m); break;
                case TscDeviceMsg_IptLogoutResponse m: if (OnIptLogoutResponse != null) OnIptLogoutResponse(m); break;
                case TscDeviceMsg_IptWtgRequest m: if (OnIptWtgRequest != null) OnIptWtgRequest(m); break;
                case TscDeviceMsg_IptWtgResponse m: if (OnIptWtgResponse != null) OnIptWtgResponse(m); break;
                case TscDeviceMsg_IptConnectionOpenRequest m: if (OnIptConnectionOpenRequest != null) OnIptConnectionOpenRequest(m); break;
                case TscDeviceMsg_IptConnectionOpenResponse m: if (OnIptConnectionOpenResponse != null) OnIptConnectionOpenResponse(m); break;
                case TscDeviceMsg_IptConnectionCloseRequest m: if (OnIptConnectionCloseRequest != null) OnIptConnectionCloseRequest(m); break;
                case TscDeviceMsg_IptConnectionCloseResponse m: if (OnIptConnectionCloseResponse != null) OnIptConnectionCloseResponse(m); break;
                case TscDeviceMsg_IptPushTargetRegisterRequest m: if (OnIptPushTargetRegisterRequest != null) OnIptPushTargetRegisterRequest(m); break;
                case TscDeviceMsg_IptPushTargetRegisterResponse m: if (OnIptPushTargetRegisterResponse != null) OnIptPushTargetRegisterResponse(m); break;
                case TscDeviceMsg_IptPushTargetDeregisterRequest m: if (OnIptPushTargetDeregisterRequest != null) OnIptPushTargetDeregisterRequest(m); break;
                case TscDeviceMsg_IptPushTargetDeregisterResponse m: if (OnIptPushTargetDeregisterResponse != null) OnIptPushTargetDeregisterResponse(m); break;
                case TscDeviceMsg_IptPushChannelOpenRequest m: if (OnIptPushChannelOpenRequest != null) OnIptPushChannelOpenRequest(m); break;
                case TscDeviceMsg_IptPushChannelOpenResponse m: if (OnIptPushChannelOpenResponse != null) OnIptPushChannelOpenResponse(m); break;
                case TscDeviceMsg_IptPushChannelCloseRequest m: if (OnIptPushChannelCloseRequest != null) OnIptPushChannelCloseRequest(m); break;
                case TscDeviceMsg_IptPushChannelCloseResponse m: if (OnIptPushChannelCloseResponse != null) OnIptPushChannelCloseResponse(m); break;
                case TscDeviceMsg_IptPushDataTransferRequest m: if (OnIptPushDataTransferRequest != null) OnIptPushDataTransferRequest(m); break;
                case TscDeviceMsg_IptPushDataTransferResponse m: if (OnIptPushDataTransferResponse != null) OnIptPushDataTransferResponse(m); break;
                case TscDeviceMsg_IptPushTargetNamelistRequest m: if (OnIptPushTargetNamelistRequest != null) OnIptPushTargetNamelistRequest(m); break;
                case TscDeviceMsg_IptPushTargetNamelistResponse m: if (OnIptPushTargetNamelistResponse != null) OnIptPushTargetNamelistResponse(m); break;
                case TscDeviceMsg_IptDeviceIdentifierRequest m: if (OnIptDeviceIdentifierRequest != null) OnIptDeviceIdentifierRequest(m); break;
                case TscDeviceMsg_IptDeviceIdentifierResponse m: if (OnIptDeviceIdentifierResponse != null) OnIptDeviceIdentifierResponse(m); break;
                case TscDeviceMsg_IptDeviceFirmwareRequest m: if (OnIptDeviceFirmwareRequest != null) OnIptDeviceFirmwareRequest(m); break;
                case TscDeviceMsg_IptDeviceFirmwareResponse m: if (OnIptDeviceFirmwareResponse != null) OnIptDeviceFirmwareResponse(m); break;
                case TscDeviceMsg_IptDeviceTimeRequest m: if (OnIptDeviceTimeRequest != null) OnIptDeviceTimeRequest(m); break;
                case TscDeviceMsg_IptIPStatisticRequest m: if (OnIptIPStatisticRequest != null) OnIptIPStatisticRequest(m); break;
                case TscDeviceMsg_IptIPStatisticResponse m: if (OnIptIPStatisticResponse != null) OnIptIPStatisticResponse(m); break;
                case TscDeviceMsg_IptProtocolVersionRequest m: if (OnIptProtocolVersionRequest != null) OnIptProtocolVersionRequest(m); break;
                case TscDeviceMsg_IptProtocolVersionResponse m: if (OnIptProtocolVersionResponse != null) OnIptProtocolVersionResponse(m); break;
                case TscDeviceMsg_IptTracerouteRequest m: if (OnIptTracerouteRequest != null) OnIptTracerouteRequest(m); break;
                case TscDeviceMsg_IptTracerouteResponse m: if (OnIptTracerouteResponse != null) OnIptTracerouteResponse(m); break;
                case TscDeviceMsg_IptDeviceAuthenticationRequest m: if (OnIptDeviceAuthenticationRequest != null) OnIptDeviceAuthenticationRequest(m); break;
                case TscDeviceMsg_IptNetworkStatusRequest m: if (OnIptNetworkStatusRequest != null) OnIptNetworkStatusRequest(m); break;
                case TscDeviceMsg_IptUnknownCommandResponse m: if (OnIptUnknownCommandResponse != null) OnIptUnknownCommandResponse(m); break;
            }
        }
    }
}
