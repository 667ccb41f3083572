/*
 * Declares public events on the TCP client device class, one per protocol message kind and mostly
 * paired as request and response, so subscribers can attach handlers for login, identification,
 * firmware, protocol version, IP statistics, maintenance, connection and push-channel traffic.
 */
using xSocket;
using TscTypes;

namespace TSC3
{
    public partial class TscDevice : xClientTCP
    {
        /// <summary>
        /// Each field-like event holds null until a handler is added, so code that raises it needs
        /// a null check or the ?. operator to avoid a NullReferenceException.
        /// </summary>
        public event OnIptScrambledLoginResponseDelegate OnIptScrambledLoginResponse;
        public event OnIptDeviceIdentifierRequestDelegate OnIptDeviceIdentifierRequest;
        public event OnIptDeviceIdentifierResponseDelegate OnIptDeviceIdentifierResponse;
        public event OnIptDeviceFirmwareRequestDelegate OnIptDeviceFirmwareRequest;
        public event OnIptDeviceFirmwareResponseDelegate OnIptDeviceFirmwareResponse;
        public event OnIptProtocolVersionRequestDelegate OnIptProtocolVersionRequest;
        public event OnIptProtocolVersionResponseDelegate OnIptProtocolVersionResponse;

        public event OnIptIPStatisticRequestDelegate OnIptIPStatisticRequest;
        public event OnIptIPStatisticResponseDelegate OnIptIPStatisticResponse;

        public event OnIptMaintenanceResponseDelegate OnIptMaintenanceResponse;
        public event OnIptMaintenanceRequestDelegate OnIptMaintenanceRequest;

        /// <summary>
        /// Connection open and close events come as request and response pairs, with delegate types
        /// named with a trailing underscore.
        /// </summary>
        public event OnIptConnectionOpenRequest_Delegate OnIptConnectionOpenRequest;
        public event OnIptConnectionOpenResponse_Delegate OnIptConnectionOpenResponse;
        public event OnIptConnectionCloseRequest_Delegate OnIptConnectionCloseRequest;
        public event OnIptConnectionCloseResponse_Delegate OnIptConnectionCloseResponse;

        /// <summary>
        /// Push-channel events cover target name lists, data transfer, channel close and target
        /// registration.
        /// </summary>
        public event OnIptPushTargetNameListRequestDelegate OnIptPushTargetNameListRequested;
        public event OnIptPushTargetNameListResponseDelegate OnIptPushTargetNameListResponsed;
        public event OnIptPushDataTransferRequestDelegate OnIptPushDataTransferRequest;
        public event OnIptPushDataTransferResponseDelegate OnIptPushDataTransferResponse;
        public event OnIptPushChannelCloseRequestDelegate OnIptPushChannelCloseRequest;
        public event OnIptPushChannelCloseResponseDelegate OnIptPushChannelCloseResponse;
        public event OnIptPushTargetDeregisterRequestDelegate OnIptPushTargetDeregisterRequest;
        public event OnIptPushTargetDeregisterResponseDelegate OnIptPushTargetDeregisterResponse;
        public event OnIptPushTargetRegisterRequestDelegate OnIptPushTargetRegisterRequest;
    }    
}
