/*
 * A process-wide static relay that lets components call each other without direct references: one
 * side subscribes a handler to a static event, and another side calls the matching static method
 * to invoke it. Most events keep their handlers in a private static delegate field through
 * explicit add/remove accessors, while OnIPTPushData is a field-like event that the class reads
 * directly. Every raising method checks for null first, so a call with no subscribers does
 * nothing. The bool query properties return the subscribed handler's answer, or false when nobody
 * has subscribed. Handlers run synchronously on the caller's thread, and subscriptions last until
 * they are removed, because all state is static.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace CommonData
{
	/// <summary>
	/// The class holds no instance state, so all callers in the process share the same subscriber
	/// lists.
	/// </summary>
	public class CommonInterface
	{
		//DEBUG 모드 설정
		public delegate void DebugDelegate(bool onOff);
		/// <summary>
		/// Holds the combined invocation list for OnDebug. Adding the same handler twice makes it
		/// run twice, and removing it takes out one occurrence.
		/// </summary>
		private static DebugDelegate OnDebugDelegate;
		public static event DebugDelegate OnDebug
		{
			add
			{
				OnDebugDelegate += value;
			}
			remove
			{
				OnDebugDelegate -= value;
			}
		}
		/// <summary>
		/// Calls each debug subscriber in the order it was added. If one handler throws, the later
		/// ones do not run and the exception reaches the caller.
		/// </summary>
		public static void Debugmode(bool onOff)
		{
			if (OnDebugDelegate != null)
				OnDebugDelegate(onOff);
		}
		/// <summary>
		/// MainForm Delegate
		/// </summary>
		public delegate void MainMouseUpDelegate(object sender, DragEventArgs e);
		/// <summary>
		/// The main form's mouse-up subscribers are stored here. Their handlers take DragEventArgs,
		/// so the raiser must supply that type.
		/// </summary>
		private static MainMouseUpDelegate OnMainMouseUpDelegate;
		public static event MainMouseUpDelegate OnMainMouseUp
		{
			add
			{
				OnMainMouseUpDelegate += value;
			}
			remove
			{
				OnMainMouseUpDelegate -= value;
			}
		}
		/// <summary>
		/// Passes the caller's sender and event args through to subscribers unchanged.
		/// </summary>
		public static void MainMouseUp(object sender, DragEventArgs e)
		{
			if(OnMainMouseUpDelegate != null)
				OnMainMouseUpDelegate(sender, e);
		}

		public delegate void MainActivatedDelegate(object sender, EventArgs e);
		private static MainActivatedDelegate OnMainActivatedDelegate;
		public static event MainActivatedDelegate OnMainActivated
		{
			add
			{
				OnMainActivatedDelegate += value;
			}
			remove
			{
				OnMainActivatedDelegate -= value;
			}
		}
		/// <summary>
		/// Raises OnMainActivated with the given sender and args, and does nothing if no handler is
		/// attached.
		/// </summary>
		public static void MainActivated(object sender, EventArgs e)
		{
			if(OnMainActivatedDelegate != null)
				OnMainActivatedDelegate(sender, e);
		}

		public delegate void MainDeactivatedDelegate(object sender, EventArgs e);
		private static MainDeactivatedDelegate OnMainDeactivatedDelegate;
		public static event MainDeactivatedDelegate OnMainDeactivated
		{
			add
			{
				OnMainDeactivatedDelegate += value;
			}
			remove
			{
				OnMainDeactivatedDelegate -= value;
			}
		}
		/// <summary>
		/// Raises OnMainDeactivated with the arguments unchanged.
		/// </summary>
		public static void MainDeactivated(object sender, EventArgs e)
		{
			if(OnMainDeactivatedDelegate != null)
				OnMainDeactivatedDelegate(sender, e);
		}

		public delegate void MainLocationChangedDelegate(object sender, EventArgs e);
		private static MainLocationChangedDelegate OnMainLocationChangedDelegate;
		public static event MainLocationChangedDelegate OnMainLocationChanged
		{
			add
			{
				OnMainLocationChangedDelegate += value;
			}
			remove
			{
				OnMainLocationChangedDelegate -= value;
			}
		}
		/// <summary>
		/// Raises OnMainLocationChanged, so subscribers can react when the main window moves.
		/// </summary>
		public static void MainLocationChanged(object sender, EventArgs e)
		{
			if(OnMainLocationChangedDelegate != null)
				OnMainLocationChangedDelegate(sender, e);
		}

		public delegate void MainVisibleChangedDelegate(object sender, EventArgs e);
		private static MainVisibleChangedDelegate OnMainVisibleChangedDelegate;
		public static event MainVisibleChangedDelegate OnMainVisibleChanged
		{
			add
			{
				OnMainVisibleChangedDelegate += value;
			}
			remove
			{
				OnMainVisibleChangedDelegate -= value;
			}
		}
		/// <summary>
		/// Raises OnMainVisibleChanged with the caller's arguments.
		/// </summary>
		public static void MainVisibleChanged(object sender, EventArgs e)
		{
			if(OnMainVisibleChangedDelegate != null)
				OnMainVisibleChangedDelegate(sender, e);
		}
        
		/// <summary>
		/// 현재 연결이 닫혔는지 체크
		/// </summary>
		public delegate void DiconnectDelegate();
		/// <summary>
		/// Subscribers to OnDiconnect take no arguments, so handlers must get any connection
		/// details elsewhere.
		/// </summary>
		private static DiconnectDelegate OnDiconnectDelegate;
		public static event DiconnectDelegate OnDiconnect
		{
			add
			{
				OnDiconnectDelegate += value;
			}
			remove
			{
				OnDiconnectDelegate -= value;
			}
		}
		/// <summary>
		/// Raises OnDiconnect, and does nothing when no handler is attached.
		/// </summary>
		public static void Diconnect()
		{
			if(OnDiconnectDelegate != null)
				OnDiconnectDelegate();
		}

		/// <summary>
		/// DataSend Notify from CommBase
		/// </summary>
		public delegate void DataSendNotifyDelegate();
		private static DataSendNotifyDelegate OnDataSendNotifyDelegate;
		public static event DataSendNotifyDelegate OnDataSendNotify
		{
			add
			{
				OnDataSendNotifyDelegate += value;
			}
			remove
			{
				OnDataSendNotifyDelegate -= value;
			}
		}
		/// <summary>
		/// Raises OnDataSendNotify without any payload.
		/// </summary>
		public static void DataSendNotify()
		{
			if(OnDataSendNotifyDelegate != null)
				OnDataSendNotifyDelegate();
		}

		/// <summary>
		/// DataReceive Notify from CommBase
		/// </summary>
		public delegate void DataReceiveNotifyDelegate();
		private static DataReceiveNotifyDelegate OnDataReceiveNotifyDelegate;
		public static event DataReceiveNotifyDelegate OnDataReceiveNotify
		{
			add
			{
				OnDataReceiveNotifyDelegate += value;
			}
			remove
			{
				OnDataReceiveNotifyDelegate -= value;
			}
		}
		/// <summary>
		/// Raises OnDataReceiveNotify without any payload.
		/// </summary>
		public static void DataReceiveNotify()
		{
			if(OnDataReceiveNotifyDelegate != null)
				OnDataReceiveNotifyDelegate();
		}

		/// <summary>
		/// Register Sniffer Message 
		/// </summary>
		public delegate void OnRegisterSnifferReqMsgDelegate(XmlDocument xmlMsgDoc);
		private static OnRegisterSnifferReqMsgDelegate delOnRegisterSnifferReqMsgDelegate;
		public static event OnRegisterSnifferReqMsgDelegate delOnRegisterSnifferReqMsg
		{
			add
			{
				delOnRegisterSnifferReqMsgDelegate += value;
			}
			remove
			{
				delOnRegisterSnifferReqMsgDelegate -= value;
			}
		}
		/// <summary>
		/// Raises delOnRegisterSnifferReqMsg. Every handler gets the same XmlDocument instance, so
		/// a change one handler makes is seen by the handlers after it.
		/// </summary>
		public static void AppendSnifferReqMsgs(XmlDocument xmlMsgDoc)
		{
			if (delOnRegisterSnifferReqMsgDelegate != null)
				delOnRegisterSnifferReqMsgDelegate(xmlMsgDoc);
		}

		/// <summary>
		/// Register Sniffer Message 
		/// </summary>
		public delegate void OnRegisterSnifferRespMsgDelegate(XmlDocument xmlMsgDoc);
		private static OnRegisterSnifferRespMsgDelegate delOnRegisterSnifferRespMsgDelegate;
		public static event OnRegisterSnifferRespMsgDelegate delOnRegisterSnifferRespMsg
		{
			add
			{
				delOnRegisterSnifferRespMsgDelegate += value;
			}
			remove
			{
				delOnRegisterSnifferRespMsgDelegate -= value;
			}
		}
		/// <summary>
		/// Raises delOnRegisterSnifferRespMsg and shares one XmlDocument instance among all
		/// handlers.
		/// </summary>
		public static void AppendSnifferRespMsgs(XmlDocument xmlMsgDoc)
		{
			if (delOnRegisterSnifferRespMsgDelegate != null)
				delOnRegisterSnifferRespMsgDelegate(xmlMsgDoc);
		}

		/// <summary>
		/// Register MsgCenter OutcomeMsg 
		/// </summary>
		public delegate void OnRegisterMsgCenterOutcomeMsgDelegate(object data);
		private static OnRegisterMsgCenterOutcomeMsgDelegate delOnRegisterMsgCenterOutcomeMsgDelegate;
		public static event OnRegisterMsgCenterOutcomeMsgDelegate delOnRegisterMsgCenter_OutcomeMsg
		{
			add
			{
				delOnRegisterMsgCenterOutcomeMsgDelegate += value;
			}
			remove
			{
				delOnRegisterMsgCenterOutcomeMsgDelegate -= value;
			}
		}
		/// <summary>
		/// Raises delOnRegisterMsgCenter_OutcomeMsg. The payload is typed only as object, so each
		/// handler has to cast it to the type it expects.
		/// </summary>
		public static void AppendMsgCenterOutcomeMsgs(object data)
		{
			if (delOnRegisterMsgCenterOutcomeMsgDelegate != null)
				delOnRegisterMsgCenterOutcomeMsgDelegate(data);
		}

		/// <summary>
		/// Register MsgCenter IncomeMsg 
		/// </summary>
		public delegate void OnRegisterMsgCenterIncomeMsgDelegate(object data);
		private static OnRegisterMsgCenterIncomeMsgDelegate delOnRegisterMsgCenterIncomeMsgDelegate;
		public static event OnRegisterMsgCenterIncomeMsgDelegate delOnRegisterMsgCenter_IncomeMsg
		{
			add
			{
				delOnRegisterMsgCenterIncomeMsgDelegate += value;
			}
			remove
			{
				delOnRegisterMsgCenterIncomeMsgDelegate -= value;
			}
		}
		/// <summary>
		/// Raises delOnRegisterMsgCenter_IncomeMsg with an untyped object payload, which handlers
		/// must cast.
		/// </summary>
		public static void AppendMsgCenterIncomeMsgs(object data)
		{
			if (delOnRegisterMsgCenterIncomeMsgDelegate != null)
				delOnRegisterMsgCenterIncomeMsgDelegate(data);
		}

		//IPTMaster Event & Event Hanlder
		//IPTMasterConnectedDelegate
		public delegate void IPTMasterConnectedDelegate(bool connected);
		private static IPTMasterConnectedDelegate IPTMasterConnectedDelegateEvent;
		public static event IPTMasterConnectedDelegate OnIPTMasterConnected
		{
			add {
				IPTMasterConnectedDelegateEvent += value;
			}
			remove {
				IPTMasterConnectedDelegateEvent -= value;
			}
		}
		/// <summary>
		/// Passes the connection state to every OnIPTMasterConnected subscriber.
		/// </summary>
		public static void IPTMasterConnected(bool connected)
		{
			if (IPTMasterConnectedDelegateEvent != null)
				IPTMasterConnectedDelegateEvent(connected);
		}

		public delegate bool Is_IPTMasterConnectedDelegate();
		private static Is_IPTMasterConnectedDelegate Is_IPTMasterConnectedDelegateEvent;
		public static event Is_IPTMasterConnectedDelegate On_Is_IPTMasterConnected
		{
			add {
				Is_IPTMasterConnectedDelegateEvent += value;
			}
			remove {
				Is_IPTMasterConnectedDelegateEvent -= value;
			}
		}
		/// <summary>
		/// Calls the registered query handler. When several handlers are attached, a multicast
		/// delegate returns only the last one's result: with two handlers returning true then
		/// false, the property returns false. With no handler it returns false.
		/// </summary>
		public static bool Is_IPTMasterConnected
		{
			get {
				if (Is_IPTMasterConnectedDelegateEvent != null)
					return Is_IPTMasterConnectedDelegateEvent();
				else
					return false;
			}
		}

		//IPTMasterClosedDelegate
		public delegate bool IPTMasterClosedDelegate();
		private static IPTMasterClosedDelegate IPTMasterClosedDelegateEvent;
		public static event IPTMasterClosedDelegate OnIPTMasterClosed
		{
			add {
				IPTMasterClosedDelegateEvent += value;
			}
			remove {
				IPTMasterClosedDelegateEvent -= value;
			}
		}
		/// <summary>
		/// Works the same way as Is_IPTMasterConnected: it returns the last subscriber's answer, or
		/// false when no handler is attached.
		/// </summary>
		public static bool Is_IPTMasterClosed
		{
			get
			{
				if (IPTMasterClosedDelegateEvent != null)
					return IPTMasterClosedDelegateEvent();
				else
					return false;

			}
		}


		//Is_IPTPushTargetRegisteredDelegate
		public delegate bool Is_IPTPushTargetRegisteredDelegate();
		private static Is_IPTPushTargetRegisteredDelegate Is_IPTPushTargetRegisteredDelegateEvent;
		public static event Is_IPTPushTargetRegisteredDelegate On_Is_IPTPushTargetRegistered
		{
			add {
				Is_IPTPushTargetRegisteredDelegateEvent += value;
			}
			remove {
				Is_IPTPushTargetRegisteredDelegateEvent -= value;
			}
		}
		/// <summary>
		/// Returns the last registered handler's result, or false when no handler exists.
		/// </summary>
		public static bool Is_IPTPushTargetRegistered
		{
			get {
				if (Is_IPTPushTargetRegisteredDelegateEvent != null)
					return Is_IPTPushTargetRegisteredDelegateEvent();
				else
					return false;
			}
		}




		

		//Is_IPTPushTChannelOpenedDelegate
		public delegate bool Is_IPTPushTChannelOpenedDelegate();
		private static Is_IPTPushTChannelOpenedDelegate Is_IPTPushTChannelOpenedDelegateEvent;
		public static event Is_IPTPushTChannelOpenedDelegate On_Is_IPTPushTChannelOpened
		{
			add {
				Is_IPTPushTChannelOpenedDelegateEvent += value;
			}
			remove {
				Is_IPTPushTChannelOpenedDelegateEvent -= value;
			}
		}
		/// <summary>
		/// Returns the last registered handler's result, or false when no handler exists.
		/// </summary>
		public static bool Is_IPTPushChannelOpened
		{
			get {
				if (Is_IPTPushTChannelOpenedDelegateEvent != null)
					return Is_IPTPushTChannelOpenedDelegateEvent();
				else
					return false;
			}
		}

		//IPTOnPushDataDelegate
		public delegate void IPTOnPushDataDelegate(string sDeviceName, long puschChannelNo, object data, int delay);
		/// <summary>
		/// As a field-like event, OnIPTPushData can be checked for null and invoked directly inside
		/// this class.
		/// </summary>
		public static event IPTOnPushDataDelegate OnIPTPushData;
		/// <summary>
		/// Forwards the device name, channel number, payload and delay unchanged to every
		/// OnIPTPushData handler.
		/// </summary>
		public static void IPTPushData(string sDeviceName, long puschChannelNo, Object data, int delay)
		{
			if (OnIPTPushData != null)
				OnIPTPushData(sDeviceName, puschChannelNo, data, delay);
		}


		//IPTPushChannelOpenRequestDelegate
		public delegate void IPTPushChannelOpenRequestDelegate(string sDeviceName, string sPushTargetName, out byte seq);
		private static IPTPushChannelOpenRequestDelegate IPTPushChannelOpenRequestDelegateEvent;
		public static event IPTPushChannelOpenRequestDelegate OnIPTPushChannelOpenRequest
		{
			add {
				IPTPushChannelOpenRequestDelegateEvent += value;
			}
			remove {
				IPTPushChannelOpenRequestDelegateEvent -= value;
			}
		}
		/// <summary>
		/// seq is set to 0 first because an out parameter must be assigned even when nobody has
		/// subscribed. With several handlers, each one overwrites seq, so the caller sees the value
		/// from the last handler. For example, if handlers set 3 and then 7, the caller gets 7.
		/// </summary>
		public static void IPTPushChannelOpenRequest(string sDeviceName, string sPushTargetName, out byte seq)
		{
			seq = 0;
			if (IPTPushChannelOpenRequestDelegateEvent != null)
				IPTPushChannelOpenRequestDelegateEvent(sDeviceName, sPushTargetName, out seq);
		}

		//IPTPushChannelCloseRequestDelegate
		public delegate void IPTPushChannelCloseRequestDelegate(string sDeviceName);
		private static IPTPushChannelCloseRequestDelegate IPTPushChannelCloseRequestDelegateEvent;
		public static event IPTPushChannelCloseRequestDelegate OnIPTPushChannelCloseRequest
		{
			add {
				IPTPushChannelCloseRequestDelegateEvent += value;
			}
			remove {
				IPTPushChannelCloseRequestDelegateEvent -= value;
			}
		}
		/// <summary>
		/// Raises OnIPTPushChannelCloseRequest with only the device name.
		/// </summary>
		public static void IPTPushChannelCloseRequest(string sDeviceName)
		{
			if (IPTPushChannelCloseRequestDelegateEvent != null)
				IPTPushChannelCloseRequestDelegateEvent(sDeviceName);
		}

		//IPTOnPushChannelOpenResponseDelegate
		public delegate void IPTOnPushChannelOpenResponseDelegate(string sDeviceName, int response, int targetCount, int status, int dataSourceId, long channelNumber, byte seq);
		private static IPTOnPushChannelOpenResponseDelegate IPTOnPushChannelOpenResponseDelegateEvent;
		public static event IPTOnPushChannelOpenResponseDelegate OnIPTPushChannelOpenResponse
		{
			add {
				IPTOnPushChannelOpenResponseDelegateEvent += value;
			}
			remove {
				IPTOnPushChannelOpenResponseDelegateEvent -= value;
			}
		}
		/// <summary>
		/// Passes every response field through to OnIPTPushChannelOpenResponse subscribers,
		/// including the seq byte that IPTPushChannelOpenRequest handed back, so they can match the
		/// response to its request.
		/// </summary>
		public static void IPTPushChannelOpenResponse(string sDeviceName, int response, int targetCount, int status, int dataSourceId, long channelNumber, byte seq)
		{
			if (IPTOnPushChannelOpenResponseDelegateEvent != null)
				IPTOnPushChannelOpenResponseDelegateEvent(sDeviceName, response, targetCount, status, dataSourceId, channelNumber, seq);
		}

		//IPTOnPushChannelCloseResponseDelegate
		public delegate void IPTOnPushChannelCloseResponseDelegate(string sDeviceName, int response, long pushChannelNumber);
		private static IPTOnPushChannelCloseResponseDelegate IPTOnPushChannelCloseResponseDelegateEvent;
		public static event IPTOnPushChannelCloseResponseDelegate OnIPTPushChannelCloseResponse
		{
			add {
				IPTOnPushChannelCloseResponseDelegateEvent += value;
			}
			remove {
				IPTOnPushChannelCloseResponseDelegateEvent -= value;
			}
		}
		/// <summary>
		/// Raises OnIPTPushChannelCloseResponse with the device, the response code and the channel
		/// number.
		/// </summary>
		public static void IPTPushChannelCloseResponse(string sDeviceName, int response, long pushChannelNumber)
		{
			if (IPTOnPushChannelCloseResponseDelegateEvent != null)
				IPTOnPushChannelCloseResponseDelegateEvent(sDeviceName, response, pushChannelNumber);
		}

		//IPTOnPushChannelDevCloseRequestDelegate
		public delegate void IPTOnPushChannelDevCloseRequestDelegate(string sDeviceName, long pushChannelNumber);
		private static IPTOnPushChannelDevCloseRequestDelegate IPTOnPushChannelDevCloseRequestDelegateEvent;
		public static event IPTOnPushChannelDevCloseRequestDelegate OnIPTPushChannelDevCloseRequest
		{
			add {
				IPTOnPushChannelDevCloseRequestDelegateEvent += value;
			}
			remove {
				IPTOnPushChannelDevCloseRequestDelegateEvent -= value;
			}
		}
		/// <summary>
		/// Raises OnIPTPushChannelDevCloseRequest, naming both the device and the push channel
		/// number.
		/// </summary>
		public static void IPTPushChannelDevCloseRequest(string sDeviceName, long pushChannelNumber)
		{
			if (IPTOnPushChannelDevCloseRequestDelegateEvent != null)
				IPTOnPushChannelDevCloseRequestDelegateEvent(sDeviceName, pushChannelNumber);
		}
	}
}
