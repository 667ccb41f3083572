/*
 * Declares the events through which TscDevice reports IPT protocol messages to outside code. For
 * each kind of message, a delegate type fixes the handler's signature and a public event of that
 * type lets callers subscribe. Requests and responses get separate pairs. Most handlers receive
 * the message object, but the device identifier and firmware requests pass no argument. Because
 * this is one part of a partial class deriving from xClientTCP, these events belong to the same
 * instance as the other parts of TscDevice.
 */
using LocalConfiguration;
using TSC3.Events;
using TSC3.Messages;
using System.Timers;
using xSocket;

namespace TSC3
{
    public partial class TscDevice : xClientTCP
    {
        /// <summary>
        /// These are field-like events, so each one's backing delegate is null until a handler is
        /// attached with +=, and code that raises it must check for null or use ?.Invoke. When
        /// several handlers are attached, they run in the order they were added, and an exception
        /// thrown by one stops the handlers after it.
        /// </summary>
        public delegate void OnIptScrambledLoginResponseDelegate(IptScrambledLoginResponse response);
        public event OnIptScrambledLoginResponseDelegate OnIptScrambledLoginResponse;

        /// <summary>
        /// The delegate takes no parameters, so a subscriber learns only that an identifier request
        /// occurred and has no message object to inspect.
        /// </summary>
        public delegate void OnIptDeviceIdentifierRequestDelegate();
        public event OnIptDeviceIdentifierRequestDelegate OnIptDeviceIdentifierRequest;

        public delegate void OnIptDeviceIdentifierResponseDelegate(IptDeviceIdentifierResponse response);
        public event OnIptDeviceIdentifierResponseDelegate OnIptDeviceIdentifierResponse;

        /// <summary>
        /// Like the identifier request, the firmware request carries no payload, while its response
        /// passes an IptDeviceFirmwareResponse.
        /// </summary>
        public delegate void OnIptDeviceFirmwareRequestDelegate();
        public event OnIptDeviceFirmwareRequestDelegate OnIptDeviceFirmwareRequest;

        public delegate void OnIptDeviceFirmwareResponseDelegate(IptDeviceFirmwareResponse response);
        public event OnIptDeviceFirmwareResponseDelegate OnIptDeviceFirmwareResponse;

        /// <summary>
        /// protocoVersionRequest is only the delegate's parameter name, and a handler may name its
        /// own parameter freely, since only the type must match.
        /// </summary>
        public delegate void OnIptProtocolVersionRequestDelegate(IptProtocolVersionRequest protocoVersionRequest);
        public event OnIptProtocolVersionRequestDelegate OnIptProtocolVersionRequest;

        public delegate void OnIptProtocolVersionResponseDelegate(IptProtocolVersionResponse protocolVersionResponse);
        public event OnIptProtocolVersionResponseDelegate OnIptProtocolVersionResponse;

        public delegate void OnIptIPStatisticRequestDelegate(IptIPStatisticRequest ipStatisticRequest);
        public event OnIptIPStatisticRequestDelegate OnIptIPStatisticRequest;

        public delegate void OnIptIPStatisticResponseDelegate(IptIPStatisticResponse ipStatisticResponse);
        public event OnIptIPStatisticResponseDelegate OnIptIPStatisticResponse;

        public delegate void OnIptMaintenanceResponseDelegate(IptMaintenanceResponse maintenanceResponse);
        public event OnIptMaintenanceResponseDelegate OnIptMaintenanceResponse;

        public delegate void OnIptMaintenanceRequestDelegate(IptMaintenanceRequest maintenanceRequest);
        public event OnIptMaintenanceRequestDelegate OnIptMaintenanceRequest;

        /// <summary>
        /// The delegate type names end in an underscore but the event names do not, so subscribers
        /// attach to OnIptConnectionOpenRequest itself.
        /// </summary>
        public delegate void OnIptConnectionOpenRequest_Delegate(IptConnectionOpenRequest connectionOpenRequest);
        public event OnIptConnectionOpenRequest_Delegate OnIptConnectionOpenRequest;

        public delegate void OnIptConnectionOpenResponse_Delegate(IptConnectionOpenResponse connectionOpenResponse);
        public event OnIptConnectionOpenResponse_Delegate OnIptConnectionOpenResponse;

        public delegate void OnIptConnectionCloseRequest_Delegate(IptConnectionCloseRequest connectionCloseRequest);
        public event OnIptConnectionCloseRequest_Delegate OnIptConnectionCloseRequest;

        public delegate void OnIptConnectionCloseResponse_Delegate(IptConnectionCloseResponse connectionCloseResponse);
        public event OnIptConnectionCloseResponse_Delegate OnIptConnectionCloseResponse;

        /// <summary>
        /// The event name ends in Requested rather than matching its delegate's stem, so
        /// subscribing code must use this exact spelling.
        /// </summary>
        public delegate void OnIptPushTargetNameListRequestDelegate(IptPushTargetNameListRequest targetNameListRequest);
        public event OnIptPushTargetNameListRequestDelegate OnIptPushTargetNameListRequested;

        /// <summary>
        /// Likewise, this event is named OnIptPushTargetNameListResponsed, and handlers must take
        /// an IptPushTargetNameListResponse.
        /// </summary>
        public delegate void OnIptPushTargetNameListResponseDelegate(IptPushTargetNameListResponse targetNameListResponse);
        public event OnIptPushTargetNameListResponseDelegate OnIptPushTargetNameListResponsed;

        public delegate void OnIptPushDataTransferRequestDelegate(IptPushDataTransferRequest dataTransferRequest);
        public event OnIptPushDataTransferRequestDelegate OnIptPushDataTransferRequest;

        public delegate void OnIptPushDataTransferResponseDelegate(IptPushDataTransferResponse dataTransferResponse);
        public event OnIptPushDataTransferResponseDelegate OnIptPushDataTransferResponse;

        public delegate void OnIptPushChannelCloseRequestDelegate(IptPushChannelCloseRequest channelCloseRequest);
        public event OnIptPushChannelCloseRequestDelegate OnIptPushChannelCloseRequest;

        public delegate void OnIptPushChannelCloseResponseDelegate(IptPushChannelCloseResponse channelCloseResponse);
        public event OnIptPushChannelCloseResponseDelegate OnIptPushChannelCloseResponse;

        public delegate void OnIptPushTargetDeregisterRequestDelegate(IptPushTargetDeregisterRequest targetDeregisterRequest);
        public event OnIptPushTargetDeregisterRequestDelegate OnIptPushTargetDeregisterRequest;

        public delegate void OnIptPushTargetDeregisterResponseDelegate(IptPushTargetDeregisterResponse targetDeregisterResponse);
        public event OnIptPushTargetDeregisterResponseDelegate OnIptPushTargetDeregisterResponse;

        /// <summary>
        /// Each delegate here is its own type, so a method with a matching signature, such as one
        /// taking an IptPushTargetRegisterRequest, can be attached to this event and to no event
        /// whose parameter type differs.
        /// </summary>
        public delegate void OnIptPushTargetRegisterRequestDelegate(IptPushTargetRegisterRequest targetRegisterRequest);
        public event OnIptPushTargetRegisterRequestDelegate OnIptPushTargetRegisterRequest;

    }
}
