/*
 * Handles each decoded inbound message type for one TscDevice TCP client by writing an optional
 * debug log line and then raising the matching public event. Each typed handler follows one
 * pattern: when a log subscriber exists and the trace mask has the IM_DEBUG bit, it logs "IN:"
 * plus the message text past its first 25 characters, appending the header sequence only while
 * device_status.Protocol is IP, and then raises its event if anyone subscribed. The login request
 * handlers also record on device_status which protocol (IP or E1) and which login variant the peer
 * used. Later log lines therefore show or omit "seq:" according to the last login that had a
 * subscriber. Raw data has its own trace bit, and the overrides at the end tie the socket
 * lifecycle to the OnConnected and OnClosed events.
 */
using System.Net;
using xSocket;
using TSC3.Device;

namespace TSC3
{
	public partial class TscDevice : xClientTCP
	{

		void MsgDispatcher_OnIptDeviceFirmwareRequest(TscDeviceMsg_IptDeviceFirmwareRequest msg)
		{
			// The trace field is a bit mask, so any other bits set beside IM_DEBUG do not matter.
			// With trace equal to 0, or with no OnTscDeviceLog subscriber, nothing is built or
			// logged, and the Substring call below never runs.
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          // Substring(25) drops the first 25 characters of the message's ToString() text. This
          // requires that text to be at least 25 characters long, because a shorter string makes
          // Substring throw before the event below is raised.
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          // In non-IP mode the log line leaves out the sequence entirely; the header is still read
          // for the IP branch only.
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }

			}

			if (OnIptDeviceFirmwareRequest != null) 
			{
				// Only the header sequence is forwarded; nothing else from the request body
				// reaches the subscriber.
				OnIptDeviceFirmwareRequest(this, msg.Header.Sequence);
			}
		}

		void MsgDispatcher_OnIptDeviceIdentifierResponse(TscDeviceMsg_IptDeviceIdentifierResponse msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          // The device id is appended after the sequence in IP mode and is the only extra field in
          // the other mode.
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence + " id:" + msg.deviceID, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) + " id:" + msg.deviceID, device_properties.devicename, -1, 0);
        }
			}

			if (OnIptDeviceIdentifierResponse != null) 
			{
				// The argument order is the device id first and the sequence second, which is the
				// reverse of how it is logged.
				OnIptDeviceIdentifierResponse(this, msg.deviceID, msg.Header.Sequence);
			}
		}

		void MsgDispatcher_OnIptDeviceIdentifierRequest(TscDeviceMsg_IptDeviceIdentifierRequest msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			if (OnIptDeviceIdentifierRequest != null) 
			{
				OnIptDeviceIdentifierRequest(this, msg.Header.Sequence);
			}
		}

		void MsgDispatcher_OnIptPublicLoginResponse(TscDeviceMsg_IptPublicLoginResponse msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			if (OnIptPublicLoginResponse != null) 
			{
				// The success flag, WDT value and newAddress are forwarded as they stand; the
				// scrambled response below passes the same three values to its own event.
				OnIptPublicLoginResponse(this, msg.SuccessFlag.val, msg.WDT.val, msg.newAddress);
			}
		}

		void MsgDispatcher_OnIptScrambledLoginResponse(TscDeviceMsg_IptScrambledLoginResponse msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			if (OnIptScrambledLoginResponse != null) 
			{
				OnIptScrambledLoginResponse(this, msg.SuccessFlag.val, msg.WDT.val, msg.newAddress);
			}
		}

    void MsgDispatcher_OnIPSTATRQU(TscDeviceMsg_IPSTATRQU msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			if (OnIPSTATRQU != null) 
			{
        // Only the sender is passed, because this request carries no fields that the handler
        // reads.
        OnIPSTATRQU(this);
			}
		}

		void MsgDispatcher_OnIPSTATRSP(TscDeviceMsg_IPSTATRSP msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			if (OnIPSTATRSP != null) 
			{
				// The four .val fields are passed in the order IP_RX_HB, IP_RX_LB, IP_TX_HB,
				// IP_TX_LB, and this handler does not combine them.
				OnIPSTATRSP(this, msg.IP_RX_HB.val, msg.IP_RX_LB.val, msg.IP_TX_HB.val, msg.IP_TX_LB.val);
			}
		}

    void MsgDispatcher_OnPVERRSP(TscDeviceMsg_PVERRSP msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          // Both branches log version.val, and that same value is what OnPVERRSP receives.
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence + " ver:" + msg.version.val, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " ver:" + msg.version.val, device_properties.devicename, -1, 0);
        }
			}

			if (OnPVERRSP != null) 
			{
				OnPVERRSP(this, msg.version.val);
			}
		}

    void MsgDispatcher_OnPVERRQU(TscDeviceMsg_PVERRQU msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			if (OnPVERRQU != null) 
			{
				OnPVERRQU(this);
			}
		}

    void MsgDispatcher_OnFWVERRSP(TscDeviceMsg_FWVERRSP msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          // Unlike the protocol version handler, msg.version is appended without .val, so its own
          // ToString() text appears in the log.
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence + " ver:" + msg.version, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " ver:" + msg.version, device_properties.devicename, -1, 0);
        }
			}

			if (OnFWVERRSP != null) 
			{
				// msg.version is forwarded as the object itself, not a .val field.
				OnFWVERRSP(this, msg.version);
			}
		}

    void MsgDispatcher_OnFWVERRQU(TscDeviceMsg_FWVERRQU msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
				if (device_status.Protocol == TscTypes.eGateProtocol.IP)
				{
					OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) + " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
				}
				else
				{
					OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
				}
			}

			if (OnFWVERRQU != null) 
			{
				OnFWVERRQU(this);
			}
		}

    void MsgDispatcher_OnLOGINRSP(TscDeviceMsg_LOGINRSP msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			if (OnLoginRSP != null) 
			{
				// The plain login response carries only the success flag and WDT value, with no
				// newAddress as the Ipt login responses have.
				OnLoginRSP(this, msg.SuccessFlag.val, msg.WDT.val);
			}
		}

    void MsgDispatcher_OnDEVIDRQU(TscDeviceMsg_DEVIDRQU msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			if (OnDEVIDRQU != null) 
			{
				OnDEVIDRQU(this);
			}
		}

    void MsgDispatcher_OnDEVIDRSP(TscDeviceMsg_DEVIDRSP msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence + " id:" + msg.DeviceID, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " id:" + msg.DeviceID, device_properties.devicename, -1, 0);
        }
			}

			if (OnDEVIDRSP != null) 
			{
				// The DeviceID property is spelled differently from the Ipt identifier response's
				// deviceID field, and each handler reads its own message type's member.
				OnDEVIDRSP(this, msg.DeviceID);
			}
		}

    void MsgDispatcher_OnTERMRSP(TscDeviceMsg_TERMRSP msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence + " resp:" + msg.response.val, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " resp:" + msg.response.val, device_properties.devicename, -1, 0);
        }
			}

			if (OnTERMRSP != null) 
			{
				// The response .val is forwarded as it stands; the connect response below has the
				// same shape but raises its own event.
				OnTERMRSP(this, msg.response.val);
			}
		}

    void MsgDispatcher_OnIptScrambledLoginRequest(TscDeviceMsg_IptScrambledLoginRequest msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			// Every step in this block depends on OnLogin having a subscriber. With none, the
			// remote address is not read and device_status is left unchanged.
			if (OnLogin != null) 
			{
        // RemoteEndPoint is cast to IPEndPoint, and its address is turned into its textual form
        // for the subscriber.
        string s = ((IPEndPoint)socket.Client.RemoteEndPoint).Address.ToString();
        // Protocol is switched after the log line above, so this request's own log line still
        // follows the protocol set by the previous login.
        device_status.Protocol = TscTypes.eGateProtocol.IP;
        // The scrambled request sets the flag to true, and the public request sets it to false, so
        // the last Ipt login on this device decides its value.
        device_status.IPT_is_scambled = true;
				// The header sequence is forwarded so the subscriber receives it together with the
				// user, password and remote address.
				OnLogin(this, msg.User, msg.Password, s, msg.Header.Sequence);
			}
		}

    void MsgDispatcher_OnIptPublicLoginRequest(TscDeviceMsg_IptPublicLoginRequest msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			if (OnLogin != null) 
			{
        string s = ((IPEndPoint)socket.Client.RemoteEndPoint).Address.ToString();
        device_status.Protocol = TscTypes.eGateProtocol.IP;
        // The public login variant leaves the same protocol setting as the scrambled one and
        // differs only in this flag.
        device_status.IPT_is_scambled = false;
				OnLogin(this, msg.User, msg.Password, s, msg.Header.Sequence);
			}
		}

    void MsgDispatcher_OnCONNRSP(TscDeviceMsg_CONNRSP msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence + " resp:" + msg.response.val, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) + 
            " resp:" + msg.response.val, device_properties.devicename, -1, 0);
        }
			}

			if (OnCONNRSP != null) 
			{
				OnCONNRSP(this, msg.response.val);
			}
		}

    void MsgDispatcher_OnCONNRQU(TscDeviceMsg_CONNRQU msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence + " num:" + msg.PhoneNumber, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) + 
            " num:" + msg.PhoneNumber, device_properties.devicename, -1, 0);
        }
			}

			if (OnCONNRQU != null) 
			{
				// PhoneNumber is forwarded as it stands, the same value that is logged after
				// "num:".
				OnCONNRQU(this, msg.PhoneNumber);
			}
		}

    void MsgDispatcher_OnLOGOUTRQU(TscDeviceMsg_LOGOUTRQU msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence + " reas:" + msg.Reason.val, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " reas:" + msg.Reason.val, device_properties.devicename, -1, 0);
        }
			}

			if (OnLOGOUTRQU != null) 
			{
				// Reason.val is forwarded as it stands, the same value that is logged after
				// "reas:".
				OnLOGOUTRQU(this, msg.Reason.val);
			}
		}

    void MsgDispatcher_OnUNKNOWN(TscDeviceMsg_UNKNOWN msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          // The command is formatted in upper-case hex, so a command value of 26 logs as "cmd:1A".
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence + " cmd:" + msg.Header.Command.ToString("X"), device_properties.devicename, -1, 0);
        }
        else
        {
          // No event follows, so a message of unknown type is visible only through this debug line
          // and produces no further effect here.
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " cmd:" + msg.Header.Command.ToString("X"), device_properties.devicename, -1, 0);
        }
			}
		}

    void MsgDispatcher_OnDATA(byte[] buff, int count)
		{
			// Raw data uses the IM_DATA trace bit, not IM_DEBUG, so it can be traced on its own.
			// Only the count is logged, never the bytes.
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DATA) > 0)
			{
        OnTscDeviceLog(this, TscTypes.eTLevel.IM_DATA, TscTypes.eEventID.MSG_DEBUG, "DATA rec count=" + count, device_properties.devicename, -1, 0);
			}

			if (OnData != null)
			{
				// buff and count are passed along unchanged, because this handler neither slices
				// nor copies the buffer.
				OnData(this, buff, count);
			}
		}

    void MsgDispatcher_OnLOGINRQU(TscDeviceMsg_LOGINRQU msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			// As with the Ipt logins, the remote address and protocol are touched only when
			// OnLogin has a subscriber.
			if (OnLogin != null) 
			{
        string s = ((IPEndPoint)socket.Client.RemoteEndPoint).Address.ToString();
        // This login marks the device as E1. It leaves IPT_is_scambled and CPS_Mode unchanged, and
        // any value set by an earlier login stays.
        device_status.Protocol = TscTypes.eGateProtocol.E1;
				// The sequence is passed as 0 here instead of a header value, unlike the Ipt login
				// requests.
				OnLogin(this, msg.User, msg.Password, s, 0);
			}
		}

    void MsgDispatcher_OnLOGINRQU_CPS(TscDeviceMsg_LOGINRQU_CPS msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        // This handler never appends "seq:", whatever the current protocol is.
        OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
			}

			if (OnLogin != null) 
			{
        string s = ((IPEndPoint)socket.Client.RemoteEndPoint).Address.ToString();
        device_status.Protocol = TscTypes.eGateProtocol.E1;
        // CPS_Mode is set to true here, and none of the handlers in this class part resets it to
        // false.
        device_status.CPS_Mode = true;
				// The sequence argument is 0, as for the plain login request.
				OnLogin(this, msg.User, msg.Password, s, 0);
			}
		}

    void MsgDispatcher_OnWDT(TscDeviceMsg_WDT msg)
		{
			if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0) 
			{
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
			}

			if (OnWatchdog != null) 
			{
        // The legacy WDT message and the Ipt watchdog response below both raise OnWatchdog with
        // only the sender, so a subscriber cannot tell which of the two arrived.
        OnWatchdog(this);
			}
		}

    void MsgDispatcher_OnIptWtgResponse(TscDeviceMsg_IptWtgResponse msg)
    {
      if (OnTscDeviceLog != null && (device_properties.trace & (int)TscTypes.eTLevel.IM_DEBUG) > 0)
      {
        if (device_status.Protocol == TscTypes.eGateProtocol.IP)
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25) +
            " seq:" + msg.Header.Sequence, device_properties.devicename, -1, 0);
        }
        else
        {
          OnTscDeviceLog(this, TscTypes.eTLevel.IM_DEBUG, TscTypes.eEventID.MSG_DEBUG, "IN:" + msg.ToString().Substring(25), device_properties.devicename, -1, 0);
        }
      }

      if (OnWatchdog != null)
      {
        OnWatchdog(this);
      }
    }

    public override string ToString()
    {
      // The device's string form is its configured devicename, and the logging calls above also
      // pass that name.
      return device_properties.devicename;
    }

    public override bool OnInit()
    {
      // No setup is done here, and the method always reports success.
      return true;
    }

    public override void OnConnect(bool success)
    {
      if (OnConnected != null)
      {
        // OnConnected is raised for both outcomes, and the flag tells the subscriber whether the
        // connect worked.
        OnConnected(this, success);
      }

      // Reading starts only on success, and only after OnConnected has returned.
      if (success)
      {
        BeginRead();
      }
    }

    public override void OnClose()
    {
      // base.OnClose runs first. Closed is set before OnClosed is raised, so OnClosed already sees
      // the device as closed.
      base.OnClose();
      Closed = true;
      if (OnClosed != null)
      {
        OnClosed(this);
      }
    }

	}
}
