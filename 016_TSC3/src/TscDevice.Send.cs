/*
 * Turns outgoing device messages and raw data into bytes for the TCP link and passes received
 * bytes on to the parser, following whichever gateway protocol device_status.Protocol names: MPT
 * or IPT. Each send method fills a fresh Queue<byte>, through msg.Encode or MsgDispatcher (ESC
 * marking for MPT, scrambling for IPT), may write a trace line, and then hands the array to
 * WriteQueued. SendLoginRequestMsg resets MsgDispatcher and sets the key that the later scramble
 * and escape calls rely on, so it is meant to run before the other senders. Sends and receives
 * also restart the watchdog timers, and IPT sequence numbers come from a counter guarded by
 * SequenceLock.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using TscTypes;
using xSocket;
using TSC3.Device;

namespace TSC3
{
    public partial class TscDevice : xSocket.xClientTCP
    {
        /// <summary>
        /// Writes the login request and switches MsgDispatcher into the mode for the active
        /// protocol. The request itself goes through msg.Encode only, before the dispatcher is
        /// reset, so it is not passed through MsgDispatcher's escaping or scrambling.
        /// </summary>
        public void SendLoginRequestMsg(TscDeviceMsg msg)
        {
            Queue<byte> Qdata = new Queue<byte>();
            // For MPT the message must be a TscDeviceMsg_LOGINRQU, because its SKey is read
            // through a cast below. Any other type throws InvalidCastException after the bytes are
            // already encoded but before anything is written.
            if (device_status.Protocol == eGateProtocol.MPT)
            {
                msg.Encode(Qdata);
                // after this point all outgoing messages must filtered for ESCs
                MsgDispatcher.Reset();
                MsgDispatcher.SetTSC_SKey(((TscDeviceMsg_LOGINRQU)msg).SKey);
            }
            else if (device_status.Protocol == eGateProtocol.IPT)
            {
                // Encoding happens before Reset_and_Set_to_IPT, so this request is unaffected by
                // the IPT mode that every later ScrambleIPT call uses.
                msg.Encode(Qdata);
                MsgDispatcher.Reset_and_Set_to_IPT();
                // after this point all outgoing messages must scrambled in IPT style
                if (msg.Header.Command == 49154)
                {
                    MsgDispatcher.SetIPT_Key(((TscDeviceMsg_IptScrambledLoginRequest)msg).SKey);
                }
                else if (msg.Header.Command == 49153)
                {
                    // dummy login request is encrypted with zero key
                    byte[] zero_key = new byte[32];
                    // The new byte array already holds zeros, so this loop leaves it unchanged.
                    for (int i = 0; i < 32; ++i)
                    {
                        zero_key[i] = 0;
                    }
                    MsgDispatcher.SetIPT_Key(zero_key);
                }
            }

            // If the protocol is neither MPT nor IPT, nothing was encoded and an empty array is
            // queued.
            WriteQueued(Qdata.ToArray());
        }//SendLoginRequestMsg

        /// <summary>
        /// Sends a login response. Unlike SendMsg it adds no leading ESC sequence and does not
        /// restart the watchdog.
        /// </summary>
        public void SendLoginRspMsg(TscDeviceMsg msg)
        {
            Queue<byte> Qdata = new Queue<byte>();
            if (device_status.Protocol == eGateProtocol.MPT)
            {
                msg.Encode(Qdata);
            }
            else if (device_status.Protocol == eGateProtocol.IPT)
            {
                // For IPT the plain encoding goes into a temporary queue first, because
                // ScrambleIPT reads an array and a count and appends its output to Qdata.
                Queue<byte> Qtmp = new Queue<byte>();
                msg.Encode(Qtmp);
                // after this point all outgoing messages must be scrambled in IPT style
                MsgDispatcher.ScrambleIPT(Qtmp.ToArray(), Qtmp.Count, Qdata);
            }

            // Tracing runs only when a log handler is attached and the trace bit is set in
            // device_properties.trace. The first 25 characters of msg.ToString() are dropped, so
            // that text must be at least 25 characters long or Substring throws.
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (uint)eTLevel.trace) > 0))
            {
                if (device_status.Protocol != eGateProtocol.IPT)
                {
                    OnTscDeviceLog(this, eTLevel.trace, eEventID.GS_TscOutTrc, "OUT:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
                }
                else
                {
                    // Only IPT traces include the header sequence number.
                    OnTscDeviceLog(this, eTLevel.trace, eEventID.GS_TscOutTrc, "OUT:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
                }
            }

            WriteQueued(Qdata.ToArray());
        }//SendLoginRspMsg

        /// <summary>
        /// Sends one message as ESC marker plus encoded body in a single WriteQueued call.
        /// </summary>
        public void SendMsg(TscDeviceMsg msg)
        {
            Queue<byte> Qdata = new Queue<byte>();
            // data is prepended with ESCs to mark beginning of connection
            EncodeESC(Qdata);

            // Only the MPT branch restarts the watchdog timer here.
            if (device_status.Protocol == eGateProtocol.MPT)
            {
                msg.Encode(Qdata);
                startWDT_Timer();
            }
            else if (device_status.Protocol == eGateProtocol.IPT)
            {
                Queue<byte> Qtmp = new Queue<byte>();
                msg.Encode(Qtmp);
                // In IPT mode the marker from EncodeESC is already in Qdata, and the scrambled
                // body is appended after it, so the marker always comes first.
                MsgDispatcher.ScrambleIPT(Qtmp.ToArray(), Qtmp.Count, Qdata);
            }

            if ((OnTscDeviceLog != null) && ((device_properties.trace & (uint)eTLevel.trace) > 0))
            {
                if (device_status.Protocol != eGateProtocol.IPT)
                {
                    OnTscDeviceLog(this, eTLevel.trace, eEventID.GS_TscOutTrc, "OUT:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
                }
                else
                {
                    OnTscDeviceLog(this, eTLevel.trace, eEventID.GS_TscOutTrc, "OUT:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
                }
            }

            WriteQueued(Qdata.ToArray());
        }//SendMsg

        /// <summary>
        /// Packs several messages into one buffer and one write. Each message gets its own leading
        /// ESC marker, so a list of three gives marker, body, marker, body, marker, body. An empty
        /// list writes an empty array. No watchdog timer is restarted here.
        /// </summary>
        public void SendMultipleMsg(List<TscDeviceMsg> msgList)
        {
            Queue<byte> Qdata = new Queue<byte>();
            foreach (TscDeviceMsg msg in msgList)
            {
                // data is prepended with ESCs to mark beginning of connection
                EncodeESC(Qdata);

                if (device_status.Protocol == eGateProtocol.MPT)
                {
                    msg.Encode(Qdata);
                }
                else if (device_status.Protocol == eGateProtocol.IPT)
                {
                    Queue<byte> Qtmp = new Queue<byte>();
                    msg.Encode(Qtmp);
                    MsgDispatcher.ScrambleIPT(Qtmp.ToArray(), Qtmp.Count, Qdata);
                }

                // The trace check runs once for each message, so every message in the list gets
                // its own log line.
                if ((OnTscDeviceLog != null) && ((device_properties.trace & (uint)eTLevel.trace) > 0))
                {
                    if (device_status.Protocol != eGateProtocol.IPT)
                    {
                        OnTscDeviceLog(this, eTLevel.trace, eEventID.GS_TscOutTrc, "OUT:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
                    }
                    else
                    {
                        OnTscDeviceLog(this, eTLevel.trace, eEventID.GS_TscOutTrc, "OUT:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
                    }
                }
            }
            WriteQueued(Qdata.ToArray());
        }

        /// <summary>
        /// Appends the connection-start marker in the form the active protocol uses. For any other
        /// protocol value, Qdata is left untouched.
        /// </summary>
        public void EncodeESC(Queue<byte> Qdata)
        {
            if (device_status.Protocol == eGateProtocol.MPT)
            {
                MsgDispatcher.EncodeESC(Qdata);
            }
            else if (device_status.Protocol == eGateProtocol.IPT)
            {
                MsgDispatcher.ScrambleIPT_ESC(Qdata);
            }
        }

        /// <summary>
        /// Sends raw payload bytes rather than a message object. Only the first count bytes of buff
        /// are passed to the dispatcher, and the caller gets back the QueueState from WriteQueued.
        /// </summary>
        public QueueState SendData(byte[] buff, int count)
        {
            Queue<byte> Qdata = new Queue<byte>();

            if (device_status.Protocol == eGateProtocol.MPT)
            {
                MsgDispatcher.EncodeData(buff, count, Qdata);
            }
            else if (device_status.Protocol == eGateProtocol.IPT)
            {
                MsgDispatcher.ScrambleIPTData(buff, count, Qdata);
            }

            // Outgoing data clears the data-watchdog flag and stops its timer. The regular
            // watchdog restarts only after login.
            device_status.DataWdtStarted = false;
            stopDataTimer();
            if (device_status.LoggedIn)
            {
                startWDT_Timer();
            }

            // Data traces use the separate trace_data bit and log only the byte count, not the
            // contents.
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (uint)eTLevel.trace_data) > 0))
            {
                OnTscDeviceLog(this, eTLevel.trace_data, eEventID.GS_TscOutTrc, "DATA snd count=" + count, device_properties.devicename, -1, 0);
            }

            return WriteQueued(Qdata.ToArray());
        }//SendData

        // sequence number handling for ipt
        public byte getNextSeqNo()
        {
            // The lock makes the increment and the read one step, so concurrent callers never get
            // the same number from a single increment.
            byte seq;
            lock (SequenceLock)
            {
                // starting with 1 always
                if (device_status.IPT_send_sequence_number == 255)
                {
                    device_status.IPT_send_sequence_number = 1;
                }
                else
                {
                    ++device_status.IPT_send_sequence_number;
                }

                seq = device_status.IPT_send_sequence_number;
            }

            return seq;
        }

        /// <summary>
        /// The delegate types below are the signatures for the callbacks this device raises: a
        /// raw-bytes hook, then MPT-style request and response events.
        /// </summary>
        public delegate void OnRawDataReceiveDelegate(TscDevice device, byte[] buff, int count);

        public delegate void OnDataDelegate(TscDevice device, byte[] buff, int count);
        public delegate void OnLoginDelegate(TscDevice device, string user, string passwd, string ip, byte sequence);
        public delegate void OnWatchdogDelegate(TscDevice device);
        public delegate void OnLOGOUTRQUDelegate(TscDevice device, int Reason);
        public delegate void OnTERMRQU_Delegate(TscDevice device);
        public delegate void OnPVERRQU_Delegate(TscDevice device);
        public delegate void OnFWVERRQU_Delegate(TscDevice device);
        public delegate void OnDEVIDRQU_Delegate(TscDevice device);
        public delegate void OnIPSTATRQU_Delegate(TscDevice device);
        public delegate void OnCONNRQU_Delegate(TscDevice device, string PhoneNumber);
        public delegate void OnCloseDelegate(TscDevice device);
        public delegate void OnConnectDelegate(TscDevice device, bool success);
        public delegate void OnTscDeviceLog_Delegate(TscDevice device, eTLevel Level, eEventID EventID, String sMessage, String DeviceName, int iGateStatus, int iCode1);
        public delegate void OnDataWdtTimeoutDelegate(TscDevice device);
        public delegate void OnDevIdTimeoutDelegate(TscDevice device);
        public delegate void OnWatchdogTimeoutDelegate(TscDevice device);
        public delegate void OnLoginRSPDelegate(TscDevice device, int SuccessFlag, int wdt);
        public delegate void OnTERMRSP_Delegate(TscDevice device, int response);
        public delegate void OnPVERRSP_Delegate(TscDevice device, int version);
        public delegate void OnFWVERRSP_Delegate(TscDevice device, string version);
        public delegate void OnDEVIDRSP_Delegate(TscDevice device, string DeviceID);
        public delegate void OnIPSTATRSP_Delegate(TscDevice device, int IP_RX_HB, int IP_RX_LB, int IP_TX_HB, int IP_TX_LB);
        public delegate void OnCONNRSP_Delegate(TscDevice device, int response);

        /// <summary>
        /// IPT callbacks also pass the byte sequence number of the message they report. The login
        /// responses at 247 and 267 are the exceptions.
        /// </summary>
        public delegate void OnIptDeviceFirmwareRequestDelegate(TscDevice device, byte seq);
        public delegate void OnIptDeviceFirmwareResponseDelegate(TscDevice device, string version, byte seq);
        public delegate void OnIptDeviceIdentifierRequestDelegate(TscDevice device, byte seq);
        public delegate void OnIptDeviceIdentifierResponseDelegate(TscDevice device, string deviceID, byte seq);
        public delegate void OnIptIPStatisticRequestDelegate(TscDevice device, int cmd, byte seq);
        public delegate void OnIptIPStatisticResponseDelegate(TscDevice device, int response, Int64 IP_RX, Int64 IP_TX, byte seq);
        public delegate void OnIptPushChannelOpenRequestDelegate(TscDevice device, PushTargetNameReq target, int ackTimeout, byte seq);
        public delegate void OnIptPushChannelOpenResponseDelegate(TscDevice device, int response, int targetCount, int status, int maxPacketSize, int maxWindowSize, int dataSourceId, Int64 channelNumber, byte seq);
        public delegate void OnIptPushChannelCloseRequestDelegate(TscDevice device, Int64 PushChannelNumber, byte seq);
        public delegate void OnIptPushChannelCloseResponseDelegate(TscDevice device, int response, Int64 PushChannelNumber, byte seq);
        public delegate void OnIptMaintenanceRequestDelegate(TscDevice device, int idleTime, string newAddress, byte seq);
        public delegate void OnIptMaintenanceResponseDelegate(TscDevice device, int response, byte seq);
        public delegate void OnIptProtocolVersionRequestDelegate(TscDevice device, byte seq);
        public delegate void OnIptProtocolVersionResponseDelegate(TscDevice device, int response, byte seq);
        public delegate void OnIptPublicLoginResponseDelegate(TscDevice device, int response, int watchdogTime, string newAddress);
        public delegate void OnIptPushTargetDeregisterRequestDelegate(TscDevice device, string targetName, byte seq);
        public delegate void OnIptPushTargetDeregisterResponseDelegate(TscDevice device, int response, string targetName, byte seq);
        public delegate void OnIptPushTargetNameListRequestDelegate(TscDevice device, string sTargetName, string sAccount, string sNumber, string sVersion, string sDeviceID, byte seq);
        public delegate void OnIptPushTargetNameListResponseDelegate(TscDevice device, TscDeviceMsg_IptPushTargetNamelistResponse msg, byte seq);
        public delegate void OnIptPushTargetRegisterRequestDelegate(TscDevice device, string targetName, int maxPacketSize, int maxWindowSize, byte seq);
        public delegate void OnIptPushTargetRegisterResponseDelegate(TscDevice device, int response, Int64 channelNumber, byte seq);
        public delegate void OnIptConnectionOpenRequest_Delegate(TscDevice device, string number, byte seq);
        public delegate void OnIptConnectionOpenResponse_Delegate(TscDevice device, int response, byte seq);
        public delegate void OnIptConnectionCloseRequest_Delegate(TscDevice device, byte seq);
        public delegate void OnIptConnectionCloseResponse_Delegate(TscDevice device, int response, byte seq);

        public delegate void OnIptNetworkStatusRequest_Delegate(TscDevice device, int cmd, byte seq);
        public delegate void OnIptLogoutResponse_Delegate(TscDevice device, int response, byte seq);
        public delegate void OnIptTracerouteRequest_Delegate(TscDevice device, int IPTLink, int TracerouteIndex, int HopCounter, int PushChannelNumber, byte seq);
        public delegate void OnIptTracerouteResponse_Delegate(TscDevice device, int TracerouteIndex, int HopCounter, byte seq);
        public delegate void OnIptUnknownCommandResponse_Delegate(TscDevice device, int unknownRequestCommand, byte seq);
        public delegate void OnIptWtgRequest_Delegate(TscDevice device, byte seq);
        public delegate void OnIptDeviceTimeRequest_Delegate(TscDevice device, byte seq);
        public delegate void OnIptDeviceAuthenticationRequest_Delegate(TscDevice device, int cmd, byte seq);
        public delegate void OnIptScrambledLoginResponseDelegate(TscDevice device, int response, int watchdogTime, string newAddress);
        public delegate void OnIptPushDataTransferResponseDelegate(TscDevice device, int response, int status, int blockNumber, Int64 channelNumber, int dataSourceId, byte seq);
        /// <summary>
        /// dataBlock is passed with a separate ArraySize, so handlers should use that size rather
        /// than assume the whole array is payload.
        /// </summary>
        public delegate void OnIptPushDataTransferRequestDelegate(TscDevice device, int status, int blockNumber, Int64 channelNumber, int dataSourceId, int ArraySize, byte[] dataBlock, byte seq);

        /// <summary>
        /// Entry point for bytes received from the socket. It first gives them to the raw handler,
        /// then restarts the watchdog, then parses.
        /// </summary>
        public override void OnReceive(byte[] buff, int count)
        {
            // The raw hook sees every received chunk, even when ParserEnabled is false.
            if (OnRawDataReceive != null)
            {
                OnRawDataReceive(this, buff, count);
            }

            // Any incoming bytes after login count as activity and restart the watchdog, whether
            // or not they parse as a message.
            if (device_status.LoggedIn)
            {
                startWDT_Timer();
            }

            if (ParserEnabled)
            {
                // MsgDispatcher decodes the bytes using the mode and key set during login.
                MsgDispatcher.Dispatch(buff, count);
            }
        }//OnReceive
    }//class TscDevice
}//namespace TSC3
