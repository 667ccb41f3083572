/*
 * Declares the state and public event surface of a partial TCP client class derived from
 * xClientTCP. The state is a counter shared across instances, three System.Timers timers, two
 * flags and two connection strings. The events let outside code attach handlers to many named
 * notifications.
 */
using System.Timers;
using xSocket;
using TscTypes;

namespace TSC3
{
  public partial class TscDevice : xClientTCP
  {
    /// <summary>
    /// Static, so one counter is shared by every TscDevice instance. It starts at 0, and updating
    /// it from several threads would need synchronization.
    /// </summary>
    private static int id;
    /// <summary>
    /// A System.Timers.Timer raises Elapsed on a thread-pool thread unless a SynchronizingObject is
    /// set. Handlers for these three timers can therefore run at the same time as other code of
    /// this class.
    /// </summary>
    private Timer DevIdTimer;
    private Timer WDT_Timer;
    private Timer LastDataReceivedTimer;

    /// <summary>
    /// Both flags start false until assigned, so a new instance reads as neither closed nor raised.
    /// </summary>
    private bool closed;
    private bool raised;
    /// <summary>
    /// Both strings are null until assigned, so code reading them must handle null.
    /// </summary>
    private string clientConnectTo;
    private string clientsServerID;

    #region [delegates]
    /// <summary>
    /// Each field-like event is null until a handler is attached, so raising it needs a null check
    /// or ?.Invoke. Copying the delegate to a local first avoids a race with a handler removed on
    /// another thread, such as a timer thread.
    /// </summary>
    public event OnCloseDelegate OnClosed;
    public event OnConnectDelegate OnConnected;
    public event OnRawDataReceiveDelegate OnRawDataReceive;
    public event OnDataDelegate OnData;
    public event OnLoginDelegate OnLogin;
    public event OnLoginRSPDelegate OnLoginRSP;
    public event OnLOGOUTRQUDelegate OnLOGOUTRQU;
    public event OnCONNRQU_Delegate OnCONNRQU;
    public event OnCONNRSP_Delegate OnCONNRSP;
    public event OnTERMRQU_Delegate OnTERMRQU;
    public event OnTERMRSP_Delegate OnTERMRSP;
    public event OnDEVIDRQU_Delegate OnDEVIDRQU;
    public event OnDEVIDRSP_Delegate OnDEVIDRSP;
    public event OnFWVERRQU_Delegate OnFWVERRQU;
    public event OnFWVERRSP_Delegate OnFWVERRSP;
    public event OnPVERRQU_Delegate OnPVERRQU;
    public event OnPVERRSP_Delegate OnPVERRSP;
    public event OnIPSTATRQU_Delegate OnIPSTATRQU;
    public event OnIPSTATRSP_Delegate OnIPSTATRSP;
    public event OnWatchdogDelegate OnWatchdog;
    public event OnWatchdogTimeoutDelegate OnWatchdogTimeout;
    public event OnDataWdtTimeoutDelegate OnDataWdtTimeout;
    public event OnDevIdTimeoutDelegate OnDevIdTimeout;
    public event OnIptPublicLoginResponseDelegate OnIptPublicLoginResponse;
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
    public event OnIptConnectionOpenRequest_Delegate OnIptConnectionOpenRequest;
    public event OnIptConnectionOpenResponse_Delegate OnIptConnectionOpenResponse;
    public event OnIptConnectionCloseRequest_Delegate OnIptConnectionCloseRequest;
    public event OnIptConnectionCloseResponse_Delegate OnIptConnectionCloseResponse;
    public event OnIptPushTargetNameListRequestDelegate OnIptPushTargetNameListRequested;
    public event OnIptPushTargetNameListResponseDelegate OnIptPushTargetNameListResponsed;
    public event OnIptPushDataTransferRequestDelegate OnIptPushDataTransferRequest;
    public event OnIptPushDataTransferResponseDelegate OnIptPushDataTransferResponse;
    public event OnIptPushChannelCloseRequestDelegate OnIptPushChannelCloseRequest;
    public event OnIptPushChannelCloseResponseDelegate OnIptPushChannelCloseResponse;
    public event OnIptPushTargetDeregisterRequestDelegate OnIptPushTargetDeregisterRequest;
    public event OnIptPushTargetDeregisterResponseDelegate OnIptPushTargetDeregisterResponse;
    public event OnIptPushTargetRegisterRequestDelegate OnIptPushTargetRegisterRequest;
    public event OnIptPushTargetRegisterResponseDelegate OnIptPushTargetRegisterResponse;
    public event OnIptPushChannelOpenRequestDelegate OnIptPushChannelOpenRequest;
    public event OnIptPushChannelOpenResponseDelegate OnIptPushChannelOpenResponse;
    public event OnIptLogoutResponse_Delegate OnIptLogoutResponse;
    public event OnIptWtgRequest_Delegate OnIptWtgRequest;
    public event OnTscDeviceLog_Delegate OnTscDeviceLog;
    public event OnIptUnknownCommandResponse_Delegate OnIptUnknownCommandResponse;
    public event OnIptNetworkStatusRequest_Delegate OnIptNetworkStatusRequest;
    public event OnIptDeviceAuthenticationRequest_Delegate OnIptDeviceAuthenticationRequest;
    public event OnIptDeviceTimeRequest_Delegate OnIptDeviceTimeRequest;
    public event OnIptTracerouteRequest_Delegate OnIptTracerouteRequest;
    /// <summary>
    /// Code in any part of this partial class can invoke these events, because they are field-like
    /// events of the single TscDevice type. Code outside the class can only add or remove handlers.
    /// </summary>
    public event OnIptTracerouteResponse_Delegate OnIptTracerouteResponse;
    #endregion
  }
}
