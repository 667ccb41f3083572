/*
 * Each handler here takes one kind of telegram that the message dispatcher has already decoded and
 * passes its contents on to the matching public event of TscDevice. Every handler runs the same
 * two steps in a fixed order. First, if a log subscriber exists and the msg bit is set in
 * device_properties.trace, it writes an "IN:" trace line. Then, if the matching event has a
 * subscriber, it raises that event with this device as sender and chosen telegram fields, most of
 * them unwrapped through .val. The trace shows the header sequence only when
 * device_status.Protocol is cmd, but every event except OnTERMRQU receives Header.Sequence
 * whatever the protocol. None of the handlers change device_status or device_properties.
 */
using System.Net.Sockets;

using TscTypes;

using TSC3.Device;

using TSC3;

namespace TSC3
{
    public partial class TscDevice : xSocket.xClientTCP
    {
		/// <summary>
		/// Handles a decoded connection-open response. It traces the response code and passes
		/// response.val with the header sequence to OnIptConnectionOpenResponse.
		/// </summary>
		private void MsgDispatcher_OnIptConnectionOpenResponse(TscDeviceMsg_IptConnectionOpenResponse msg)
        {
            // Two conditions guard tracing. The null check skips building the string when nobody
            // listens, and the AND tests only the msg bit of trace. For example, if trace has the
            // msg bit plus other bits set, the result is nonzero and the line is written; if only
            // other bits are set, the result is 0 and nothing is logged.
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // Only cmd protocol appends " seq:" to the trace; any other Protocol value takes
                // the else branch, which leaves it out. Substring(25) drops the first 25
                // characters of msg.ToString(), so that string must be at least 25 characters long
                // or Substring throws ArgumentOutOfRangeException before the event is raised.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " resp:" + msg.response.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " resp:" + msg.response.val, device_properties.devicename, -1, 0);
            }
            // The event is raised after the trace step, and tracing does not gate it, so
            // subscribers get the telegram even with logging switched off.
            if (OnIptConnectionOpenResponse != null)
            {
                OnIptConnectionOpenResponse(this, msg.response.val, msg.Header.Sequence);
            }
        }

        #region receive decoded telegrams
        /// <summary>
        /// Handles a connection-open request. msg.number is read directly, with no .val as on the
        /// response fields, and is both traced as "num:" and forwarded with the sequence.
        /// </summary>
        private void MsgDispatcher_OnIptConnectionOpenRequest(TscDeviceMsg_IptConnectionOpenRequest msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " num:" + msg.number, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " num:" + msg.number, device_properties.devicename, -1, 0);
            }
            if (OnIptConnectionOpenRequest != null)
            {
                OnIptConnectionOpenRequest(this, msg.number, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// OnTERMRQU receives only the sender. The telegram's sequence appears only in the
        /// cmd-protocol trace line, and no field of msg reaches subscribers.
        /// </summary>
        private void MsgDispatcher_OnTERMRQU(TscDeviceMsg_TERMRQU msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
            }
            if (OnTERMRQU != null)
            {
                OnTERMRQU(this);
            }
        }


        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgrufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushDataTransferResponse(TscDeviceMsg_IptPushDataTransferResponse msg)
        {
            // Only the response and channel number are traced here; status, blockNumber and
            // dataSourceId reach subscribers through the event but never appear in the log.
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " resp:" + msg.response.val + " chn:" + msg.channelNumber.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " resp:" + msg.response.val + " chn:" + msg.channelNumber.val, device_properties.devicename, -1, 0);
            }
            if (OnIptPushDataTransferResponse != null)
            {
                // Arguments go by position in this order: response, status, block number, channel
                // number, data source id, sequence. If neighbouring parameters share a type,
                // swapping them here would still compile but hand subscribers the wrong values.
                OnIptPushDataTransferResponse(this, msg.response.val, msg.status.val, msg.blockNumber.val, msg.channelNumber.val, msg.dataSourceId.val, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgrufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushTargetNameListResponse(TscDeviceMsg_IptPushTargetNamelistResponse msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // This handler traces only the response value, never the name list the telegram
                // carries.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " resp:" + msg.response.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " resp:" + msg.response.val, device_properties.devicename, -1, 0);
            }
            // The event name OnIptPushTargetNameListResponsed differs from this handler's name.
            // Use it as it stands when subscribing.
            if (OnIptPushTargetNameListResponsed != null)
            {
                // The whole decoded message is passed rather than separate fields, so subscribers
                // read response and list contents from msg themselves; the sequence is still given
                // separately.
                OnIptPushTargetNameListResponsed(this, msg, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushTargetNameListRequest(TscDeviceMsg_IptPushTargetNamelistRequest msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // The trace holds only the message text and, in cmd protocol, the sequence.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
            }
            if (OnIptPushTargetNameListRequested != null)
            {
                // The five filter values are read from pushTargetNameListFilter only when
                // OnIptPushTargetNameListRequested is set. None of them are traced.
                OnIptPushTargetNameListRequested(this, msg.pushTargetNameListFilter.targetName, msg.pushTargetNameListFilter.account, msg.pushTargetNameListFilter.number, msg.pushTargetNameListFilter.version, msg.pushTargetNameListFilter.deviceId, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushDataTransferRequest(TscDeviceMsg_IptPushDataTransferRequest msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // The data block is never written to the trace; whatever its size, the line
                // carries just the channel number and the optional sequence.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " chn:" + msg.channelNumber.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " chn:" + msg.channelNumber.val, device_properties.devicename, -1, 0);
            }
            if (OnIptPushDataTransferRequest != null)
            {
                // dataBlock is handed over as the object held by msg, next to ArraySize.val. This
                // handler does not compare the two, so any check of block length against the
                // announced size has to happen in the subscriber.
                OnIptPushDataTransferRequest(this, msg.status.val, msg.blockNumber.val, msg.channelNumber.val, msg.dataSourceId.val, msg.ArraySize.val, msg.dataBlock, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// Handles a push-channel close response. Here the channel field is named PushChannelNumber
        /// rather than channelNumber as in the data transfer and register telegrams.
        /// </summary>
        private void MsgDispatcher_OnIptPushChannelCloseResponse(TscDeviceMsg_IptPushChannelCloseResponse msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // Response and channel are traced in both protocol branches; the two branches
                // differ only in the " seq:" part.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " resp:" + msg.response.val + " chn:" + msg.PushChannelNumber.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " resp:" + msg.response.val + " chn:" + msg.PushChannelNumber.val, device_properties.devicename, -1, 0);
            }
            if (OnIptPushChannelCloseResponse != null)
            {
                // Passes the response value, the closed channel number and the sequence, in that
                // order.
                OnIptPushChannelCloseResponse(this, msg.response.val, msg.PushChannelNumber.val, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushChannelCloseRequest(TscDeviceMsg_IptPushChannelCloseRequest msg)
        {
            // Close request: the only payload field, PushChannelNumber, is both traced and
            // forwarded.
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " chn:" + msg.PushChannelNumber.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " chn:" + msg.PushChannelNumber.val, device_properties.devicename, -1, 0);
            }
            if (OnIptPushChannelCloseRequest != null)
            {
                // Subscribers get the channel to close and the sequence.
                OnIptPushChannelCloseRequest(this, msg.PushChannelNumber.val, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushTargetDeregisterResponse(TscDeviceMsg_IptPushTargetDeregisterResponse msg)
        {
            // targetName is used without .val, both in the " tn:" trace part and as an event
            // argument, unlike the response code beside it.
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " resp:" + msg.response.val + " tn:" + msg.targetName, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " resp:" + msg.response.val + " tn:" + msg.targetName, device_properties.devicename, -1, 0);
            }
            if (OnIptPushTargetDeregisterResponse != null)
            {
                // The response code and target name go out together, so a subscriber sees which
                // target the deregister result refers to.
                OnIptPushTargetDeregisterResponse(this, msg.response.val, msg.targetName, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushTargetDeregisterRequest(TscDeviceMsg_IptPushTargetDeregisterRequest msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // Deregister request: the target name is the only payload field, and it is traced
                // in both branches.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " tn:" + msg.targetName, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " tn:" + msg.targetName, device_properties.devicename, -1, 0);
            }
            if (OnIptPushTargetDeregisterRequest != null)
            {
                OnIptPushTargetDeregisterRequest(this, msg.targetName, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgrufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushTargetRegisterResponse(TscDeviceMsg_IptPushTargetRegisterResponse msg)
        {
            // Register response: the trace shows the response and the channel number, and the
            // event passes the same two values.
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " resp:" + msg.response.val + " chn:" + msg.channelNumber.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " resp:" + msg.response.val + " chn:" + msg.channelNumber.val, device_properties.devicename, -1, 0);
            }
            if (OnIptPushTargetRegisterResponse != null)
            {
                // Arguments are response, channel number, then sequence.
                OnIptPushTargetRegisterResponse(this, msg.response.val, msg.channelNumber.val, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von dee Gegenstelle die Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushTargetRegisterRequest(TscDeviceMsg_IptPushTargetRegisterRequest msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // Of all these handlers, only the register request traces every payload field it
                // forwards: the target name, maxPacketSize as " mps:" and maxWindowSize as "
                // mws:".
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " tn:" + msg.targetName + " mps:" + msg.maxPacketSize.val + " mws:" + msg.maxWindowSize.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " tn:" + msg.targetName + " mps:" + msg.maxPacketSize.val + " mws:" + msg.maxWindowSize.val, device_properties.devicename, -1, 0);
            }
            if (OnIptPushTargetRegisterRequest != null)
            {
                // The event receives the same three values in the traced order, then the sequence.
                OnIptPushTargetRegisterRequest(this, msg.targetName, msg.maxPacketSize.val, msg.maxWindowSize.val, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgrufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushChannelOpenResponse(TscDeviceMsg_IptPushChannelOpenResponse msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // The trace shows response, channel and data source id (" sid:"); targetCount,
                // status, maxPacketSize and maxWindowSize are forwarded but not logged.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " resp:" + msg.response.val + " chn:" + msg.channelNumber.val + " sid:" + msg.dataSourceId.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " resp:" + msg.response.val + " chn:" + msg.channelNumber.val + " sid:" + msg.dataSourceId.val, device_properties.devicename, -1, 0);
            }
            if (OnIptPushChannelOpenResponse != null)
            {
                // Eight arguments in this order: response, target count, status, max packet size,
                // max window size, data source id, channel number, sequence. Note that the channel
                // number comes after the data source id here, while in the data transfer response
                // it comes before it.
                OnIptPushChannelOpenResponse(this, msg.response.val, msg.targetCount.val, msg.status.val, msg.maxPacketSize.val, msg.maxWindowSize.val, msg.dataSourceId.val, msg.channelNumber.val, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptPushChannelOpenRequest(TscDeviceMsg_IptPushChannelOpenRequest msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // Only msg.target.targetName is traced. Reading it needs msg.target to be non-null
                // whenever tracing is active, even though no event subscriber may exist.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " tn:" + msg.target.targetName, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " tn:" + msg.target.targetName, device_properties.devicename, -1, 0);
            }
            if (OnIptPushChannelOpenRequest != null)
            {
                // The whole target object is passed, not just its name, together with
                // ackTimeout.val and the sequence.
                OnIptPushChannelOpenRequest(this, msg.target, msg.ackTimeout.val, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptIPStatisticResponse(TscDeviceMsg_IptIPStatisticResponse msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // Only the response code is traced; the IP_RX and IP_TX values appear only in the
                // event.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " resp:" + msg.response.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " resp:" + msg.response.val, device_properties.devicename, -1, 0);
            }
            if (OnIptIPStatisticResponse != null)
            {
                // Passes the response, IP_RX.val, IP_TX.val and the sequence in that order.
                OnIptIPStatisticResponse(this, msg.response.val, msg.IP_RX.val, msg.IP_TX.val, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptProtocolVersionResponse(TscDeviceMsg_IptProtocolVersionResponse msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // Protocol version response: the trace and the event both carry just the response
                // value, plus the sequence.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " resp:" + msg.response.val, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " resp:" + msg.response.val, device_properties.devicename, -1, 0);
            }
            if (OnIptProtocolVersionResponse != null)
            {
                // No version payload is forwarded; subscribers receive only the response code and
                // the sequence.
                OnIptProtocolVersionResponse(this, msg.response.val, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptDeviceFirmwareResponse(TscDeviceMsg_IptDeviceFirmwareResponse msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // version is used directly, with no .val. It is appended to the trace as " ver:"
                // and forwarded unchanged.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " ver:" + msg.version, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " ver:" + msg.version, device_properties.devicename, -1, 0);
            }
            if (OnIptDeviceFirmwareResponse != null)
            {
                // Passes the firmware version and the sequence.
                OnIptDeviceFirmwareResponse(this, msg.version, msg.Header.Sequence);
            }
        }


        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle eine Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptIPStatisticRequest(TscDeviceMsg_IptIPStatisticRequest msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // This request carries no payload field that is traced; only the cmd branch adds
                // the sequence.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
            }
            if (OnIptIPStatisticRequest != null)
            {
                // Unlike every other handler, this one forwards Header.Command, the header's
                // command value, instead of a payload field, next to the sequence.
                OnIptIPStatisticRequest(this, msg.Header.Command, msg.Header.Sequence);
            }
        }

        /// <summary>
        /// diese Methode wird vom MessageDispatcher aufgerufen, wenn von der Gegenstelle die Meldung empfangen wurde
        /// </summary>
        /// <param name="msg"></param>
        private void MsgDispatcher_OnIptProtocolVersionRequest(TscDeviceMsg_IptProtocolVersionRequest msg)
        {
            if ((OnTscDeviceLog != null) && ((device_properties.trace & (int)eTLevel.msg) > 0))
            {
                // Protocol version request: as with the IP statistic request, the trace holds only
                // the message text and, in cmd protocol, the sequence.
                if (device_status.Protocol == eGateProtocol.cmd)
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
                else
                    OnTscDeviceLog(this, eTLevel.msg, eEventID.Tsc_General_Info, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
            }
            if (OnIptProtocolVersionRequest != null)
            {
                // The event gets only the sender and the sequence; no header command and no
                // payload is passed.
                OnIptProtocolVersionRequest(this, msg.Header.Sequence);
            }
        }

        #endregion

    }
}
