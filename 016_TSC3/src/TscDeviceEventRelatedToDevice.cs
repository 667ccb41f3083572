/*
 * Connects a TscDevice to its message parser and timers, then passes each incoming protocol
 * message on to the device's own events after optional tracing. SetupTscDevice names the device,
 * subscribes handlers to MsgDispatcher and to the base class's write-queue callback, and creates
 * the watchdog, data-received and device-id timers. Each timer's elapsed handler disables the
 * timer and raises a timeout event, so a timer fires once per start. Every packet the base class
 * sends from its write queue restarts the watchdog. The message handlers follow one pattern: if
 * the COMMUNICATION trace bit is set, log the message text, adding the sequence number under UMTS.
 * Then, if there is a subscriber, raise the matching event with fields taken from the message.
 */
using System;
using System.Linq;
using System.Timers;
using System.Net.Sockets;

using xSocket;
using TSC3.Device;
using TscTypes;

namespace TSC3
{
    public partial class TscDevice : xClientTCP
    {
        /// <summary>
        /// Call this once per device. Every subscription below uses +=, so a second call would
        /// register each handler twice and every message would raise its event twice.
        /// </summary>
        private void SetupTscDevice(bool needs_parser)
        {
            // ParserEnabled is set on both paths, so a device without a parser still records that
            // it has none.
            ParserEnabled = needs_parser;

            // The name is built from the numeric id, so id 42 gives "TscDevice-42". This name goes
            // into every trace entry as the source.
            device_properties.devicename = "TscDevice-" + id.ToString();

            // Without a parser, setup stops here. No handlers are subscribed and no timers are
            // created on this path, yet the start and stop methods below use the timers directly.
            if (!needs_parser)
                return;

            // Every packet sent from the write queue restarts the watchdog through
            // TscDevice_OnDataSentFromWriteQueue, so the watchdog measures idle time since the
            // last send.
            base.OnDataSentFromWriteQueue += new xClientTCP.OnDataSentFromWriteQueueDelegate(TscDevice_OnDataSentFromWriteQueue);

            // Handlers for both request and response messages are registered, so this device can
            // act on either side of each exchange.
            MsgDispatcher.OnDATA += MsgDispatcher_OnDATA;
            MsgDispatcher.OnUNKNOWN += MsgDispatcher_OnUNKNOWN;
            MsgDispatcher.OnWDT += MsgDispatcher_OnWDT;
            MsgDispatcher.OnLOGINRQU += MsgDispatcher_OnLOGINRQU;
            MsgDispatcher.OnLOGINRQU_CPS += MsgDispatcher_OnLOGINRQU_CPS;
            MsgDispatcher.OnLOGOUTRQU += MsgDispatcher_OnLOGOUTRQU;
            MsgDispatcher.OnCONNRQU += MsgDispatcher_OnCONNRQU;
            MsgDispatcher.OnCONNRSP += MsgDispatcher_OnCONNRSP;
            MsgDispatcher.OnTERMRSP += MsgDispatcher_OnTERMRSP;
            MsgDispatcher.OnDEVIDRSP += MsgDispatcher_OnDEVIDRSP;
            MsgDispatcher.OnFWVERRSP += MsgDispatcher_OnFWVERRSP;
            MsgDispatcher.OnPVERRSP += MsgDispatcher_OnPVERRSP;
            MsgDispatcher.OnIPSTATRSP += MsgDispatcher_OnIPSTATRSP;
            MsgDispatcher.OnIptPublicLoginRequest += MsgDispatcher_OnIptPublicLoginRequest;
            MsgDispatcher.OnIptScrambledLoginRequest += MsgDispatcher_OnIptScrambledLoginRequest;
            MsgDispatcher.OnIptWtgResponse += MsgDispatcher_OnIptWtgResponse;
            MsgDispatcher.OnIptDeviceIdentifierResponse += MsgDispatcher_OnIptDeviceIdentifierResponse;
            MsgDispatcher.OnIptDeviceFirmwareResponse += MsgDispatcher_OnIptDeviceFirmwareResponse;
            MsgDispatcher.OnIptProtocolVersionResponse += MsgDispatcher_OnIptProtocolVersionResponse;
            MsgDispatcher.OnIptIPStatisticResponse += MsgDispatcher_OnIptIPStatisticResponse;
            MsgDispatcher.OnIptPushTargetRegisterRequest += MsgDispatcher_OnIptPushTargetRegisterRequest;
            MsgDispatcher.OnIptPushTargetRegisterResponse += MsgDispatcher_OnIptPushTargetRegisterResponse;
            MsgDispatcher.OnIptPushTargetDeregisterRequest += MsgDispatcher_OnIptPushTargetDeregisterRequest;
            MsgDispatcher.OnIptPushTargetDeregisterResponse += MsgDispatcher_OnIptPushTargetDeregisterResponse;
            MsgDispatcher.OnIptPushChannelOpenRequest += MsgDispatcher_OnIptPushChannelOpenRequest;
            MsgDispatcher.OnIptPushChannelOpenResponse += MsgDispatcher_OnIptPushChannelOpenResponse;
            MsgDispatcher.OnIptPushChannelCloseRequest += MsgDispatcher_OnIptPushChannelCloseRequest;
            MsgDispatcher.OnIptPushChannelCloseResponse += MsgDispatcher_OnIptPushChannelCloseResponse;
            MsgDispatcher.OnIptPushDataTransferRequest += MsgDispatcher_OnIptPushDataTransferRequest;
            MsgDispatcher.OnIptPushTargetNamelistRequest += MsgDispatcher_OnIptPushTargetNameListRequest;
            MsgDispatcher.OnIptPushTargetNamelistResponse += MsgDispatcher_OnIptPushTargetNameListResponse;
            MsgDispatcher.OnIptPushDataTransferResponse += MsgDispatcher_OnIptPushDataTransferResponse;
            MsgDispatcher.OnIptMaintenanceResponse += MsgDispatcher_OnIptMaintenanceResponse;
            MsgDispatcher.OnIptLogoutResponse += MsgDispatcher_OnIptLogoutResponse;
            MsgDispatcher.OnIptConnectionOpenRequest += MsgDispatcher_OnIptConnectionOpenRequest;
            MsgDispatcher.OnIptConnectionOpenResponse += MsgDispatcher_OnIptConnectionOpenResponse;
            MsgDispatcher.OnIptConnectionCloseRequest += MsgDispatcher_OnIptConnectionCloseRequest;
            MsgDispatcher.OnIptConnectionCloseResponse += MsgDispatcher_OnIptConnectionCloseResponse;
            MsgDispatcher.OnIptWtgRequest += MsgDispatcher_OnIptWtgRequest;
            MsgDispatcher.OnIptUnknownCommandResponse += MsgDispatcher_OnIptUnknownCommandResponse;
            MsgDispatcher.OnIptNetworkStatusRequest += MsgDispatcher_OnIptNetworkStatusRequest;
            MsgDispatcher.OnIptDeviceAuthenticationRequest += MsgDispatcher_OnIptDeviceAuthenticationRequest;
            MsgDispatcher.OnIptDeviceTimeRequest += MsgDispatcher_OnIptDeviceTimeRequest;
            MsgDispatcher.OnIptTracerouteRequest += MsgDispatcher_OnIptTracerouteRequest;
            MsgDispatcher.OnIptTracerouteResponse += MsgDispatcher_OnIptTracerouteResponse;
            MsgDispatcher.OnDEVIDRQU += MsgDispatcher_OnDEVIDRQU;
            MsgDispatcher.OnLOGINRSP += MsgDispatcher_OnLOGINRSP;
            MsgDispatcher.OnFWVERRQU += MsgDispatcher_OnFWVERRQU;
            MsgDispatcher.OnPVERRQU += MsgDispatcher_OnPVERRQU;
            MsgDispatcher.OnIPSTATRQU += MsgDispatcher_OnIPSTATRQU;
            MsgDispatcher.OnTERMRQU += MsgDispatcher_OnTERMRQU;
            MsgDispatcher.OnIptPublicLoginResponse += MsgDispatcher_OnIptPublicLoginResponse;
            MsgDispatcher.OnIptScrambledLoginResponse += MsgDispatcher_OnIptScrambledLoginResponse;
            MsgDispatcher.OnIptDeviceIdentifierRequest += MsgDispatcher_OnIptDeviceIdentifierRequest;
            MsgDispatcher.OnIptDeviceFirmwareRequest += MsgDispatcher_OnIptDeviceFirmwareRequest;
            MsgDispatcher.OnIptProtocolVersionRequest += MsgDispatcher_OnIptProtocolVersionRequest;
            MsgDispatcher.OnIptIPStatisticRequest += MsgDispatcher_OnIptIPStatisticRequest;
            MsgDispatcher.OnIptMaintenanceRequest += MsgDispatcher_OnIptMaintenanceRequest;

            // These are System.Timers.Timer instances. Their Elapsed handlers run on thread-pool
            // threads, which can overlap with the dispatcher handlers. Their intervals are set
            // only when they are started.
            DevIdTimer = new Timer();
            DevIdTimer.Elapsed += new ElapsedEventHandler(DevIdTimer_Elapsed);

            WDT_Timer = new Timer();
            WDT_Timer.Elapsed += new ElapsedEventHandler(WDT_Timer_Elapsed);

            LastDataReceivedTimer = new Timer();
            LastDataReceivedTimer.Elapsed += new ElapsedEventHandler(LastDataReceivedTimer_Elapsed);
        }

//-------
// nicht Eventrelatiert
//----------------------
        private void TscDevice_OnDataSentFromWriteQueue()
        {
            // ein Paket ist versendet, ref CR8271 restarte watchdog
            startWDT_Timer();
        }
//-------
// EventRelatiert
//----------------------
        private void WDT_Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Disable first. Timer.AutoReset defaults to true, so without this the watchdog would
            // keep firing every interval until it is restarted.
            WDT_Timer.Enabled = false;

            string devType = device_properties.ServingNode;

            // Nothing is raised unless OnWatchdogTimeout has a subscriber. That holds for the
            // OnDataWdtTimeout branch too.
            if(OnWatchdogTimeout != null)
            {
                // send a special event if en error happened while sending msg
                QueueState qState = base.getQueueState();
                // When the base write queue reports full, the timeout is raised as a data-watchdog
                // timeout instead of a plain watchdog timeout. Listeners get one of the two, never
                // both.
                if(qState == QueueState.full)
                {
                    if (OnDataWdtTimeout != null)
                        OnDataWdtTimeout(this);
                }
                else
                {
                    OnWatchdogTimeout(this);
                }
            }
        }

        /// <summary>
        /// Fires when startDataTimer's interval passes without the timer being stopped or
        /// restarted.
        /// </summary>
        private void LastDataReceivedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            LastDataReceivedTimer.Enabled = false;

            // Clears the started flag in device_status before raising the event, so a handler that
            // checks the flag sees the data watchdog as stopped.
            device_status.DataWdtStarted = false;

            if (OnDataWdtTimeout != null)
            {
                OnDataWdtTimeout(this);
            }
        }

        /// <summary>
        /// Raised once per startDevIdTimer call, because the handler disables the timer before
        /// raising OnDevIdTimeout.
        /// </summary>
        private void DevIdTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            DevIdTimer.Enabled = false;

               if(OnDevIdTimeout != null)
               {
                    OnDevIdTimeout(this);
               }
        }

        /// <summary>
        /// Plain accessors for two string fields. They add no checks, so null or empty values pass
        /// through unchanged.
        /// </summary>
        public string getClientConnectTo()
        {
            return clientConnectTo;
        }

        public void setClientConnectTo(string clientConnectTo)
        {
            this.clientConnectTo = clientConnectTo;
        }

        public string getClientsServerID()
        {
            return clientsServerID;
        }

        public void setClientsServerID(string clientsServerID)
        {
            this.clientsServerID = clientsServerID;
        }

        /// <summary>
        /// The interval is given in seconds. For example, 30 becomes 30000 ms. A value of 0 or less
        /// gives an interval the Timer rejects with an exception, which is not caught here.
        /// </summary>
        public void startDevIdTimer(int interval)
        {
            DevIdTimer.Interval = interval * 1000;
            // Calling this again while the timer runs sets a new interval and restarts the
            // countdown, so the timeout is measured from the latest call.
            DevIdTimer.Enabled = true;
        }

        public void stopDevIdTimer()
        {
            DevIdTimer.Enabled = false;
        }

        /// <summary>
        /// This can run from the write-queue callback and from outside callers at the same time.
        /// WdtLock keeps one interval computation and enable step together.
        /// </summary>
        public void startWDT_Timer()
        {

            lock(WdtLock)
            {
                // A device watchdog of 0 means the device has no value of its own, and the
                // TimingClass value in device_status is used. Both values are in minutes.
                if(device_properties.watchdog == 0)
                {
                    // use WDT from TimingClass
                    long wdt = device_status.WDT_from_TimingClass * 60L * 1000;
                 
                    // Berechnung gem. AV-01710-002-1.5-(EN)    [CR8271]
                    // Dialogue_Protocol_V1.5                       [CR8268]
                    // add WDT-Window
                    wdt = wdt + (wdt * device_status.WDT_Window / 100);
                    // Worked example: 5 minutes with a WDT_Window of 20 gives 300000 +
                    // 300000*20/100 = 360000 ms. The percentage uses integer division, so
                    // fractions of a millisecond are dropped. A result of 0 gives an interval the
                    // Timer rejects, and nothing here catches that exception.
                    WDT_Timer.Interval = (int)wdt;
                    WDT_Timer.Enabled = true;
                }
                else
                {
                    // use WDT from device-settings
                    long wdt = device_properties.watchdog * 60L * 1000;

                    // Berechnung gem. AV-01710-002-1.5-(EN)    [CR8271]
                    // Dialogue_Protocol_V1.5                       [CR8268]
                    // add WDT-Window
                    wdt = wdt + (wdt * device_status.WDT_Window / 100);

                    // Same computation as the TimingClass branch, using the device's own minute
                    // setting. For example, 2 minutes with a window of 10 gives 120000 + 12000 =
                    // 132000 ms.
                    WDT_Timer.Interval = (int)wdt;
                    WDT_Timer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Stops the watchdog without raising any event. startWDT_Timer, or the next packet sent
        /// from the write queue, starts it again.
        /// </summary>
        public void stopWDT_Timer()
        {
            WDT_Timer.Enabled = false;
        }
        
        /// <summary>
        /// Uses the same minute-plus-window computation as startWDT_Timer, but drives
        /// LastDataReceivedTimer. It takes no lock, and a failed interval is caught instead of
        /// thrown.
        /// </summary>
        public void startDataTimer()
        {
            // A device watchdog of 0 again selects the TimingClass value, so both timers follow
            // the same source for a given device.
            if (device_properties.watchdog == 0)
            {
                // use WDT from TimingClass
                long wdt = device_status.WDT_from_TimingClass * 60L * 1000;

                // Berechnung gem. AV-01710-002-1.5-(EN)    [CR8271]
                // Dialogue_Protocol_V1.5                       [CR8268]
                // add WDT-Window
                wdt = wdt + (wdt * device_status.WDT_Window / 100);
                
                // If the computed interval is 0 (for example, TimingClass minutes of 0), setting
                // Interval throws. The catch writes a console line, and the timer keeps its
                // previous state.
                try
                {
                    LastDataReceivedTimer.Interval = (int)wdt;
                    LastDataReceivedTimer.Enabled = true;
                }
                catch
                {
                    System.Console.WriteLine(" ! EXCEPTION in startDataTimer wdt=0");
                }
            }
            else
            {
                // use WDT from device-settings
                long wdt = device_properties.watchdog * 60L * 1000;

                // Berechnung gem. AV-01710-002-1.5-(EN)    [CR8271]
                // Dialogue_Protocol_V1.5                       [CR8268]
                // add WDT-Window
                wdt = wdt + (wdt * device_status.WDT_Window / 100);
                
                // Same guard for the device-setting branch. The console text differs only so the
                // two branches can be told apart.
                try
                {
                    LastDataReceivedTimer.Interval = (int)wdt;
                    LastDataReceivedTimer.Enabled = true;
                }
                catch
                {
                    System.Console.WriteLine(" ! EXCEPTION in startDataTimer");
                }
            }
        }

        /// <summary>
        /// Stopping here leaves device_status.DataWdtStarted unchanged. Only the elapsed handler
        /// clears that flag.
        /// </summary>
        public void stopDataTimer()
        {
            LastDataReceivedTimer.Enabled = false;
        }

      /// <summary>
      /// Substring(25) drops the first 25 characters of the message's text form before logging. A
      /// ToString result shorter than 25 characters would make Substring throw inside this handler.
      /// </summary>
      private void MsgDispatcher_OnIptTracerouteResponse(TscDeviceMsg_IptTracerouteResponse msg)
      {
        // trace is a bit mask. Logging happens only when the COMMUNICATION bit is set and someone
        // listens on OnTscDeviceLog.
        if (OnTscDeviceLog != null && (device_properties.trace & (int)eTLevel.COMMUNICATION) > 0)
        {
          // Only under UMTS is the header sequence number added to the log line. Other protocols
          // log the message text alone.
          if (device_status.Protocol == eGateProtocol.UMTS)
            OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
              "IN:" + msg.ToString().Substring(25) + 
              " seq:" + msg.Header.Sequence, 
              device_properties.devicename, -1, 0);
          else
            OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
              "IN:" + msg.ToString().Substring(25), 
              device_properties.devicename, -1, 0);
        }

        // Passes the traceroute index, hop counter and header sequence to subscribers, after any
        // logging.
        if (OnIptTracerouteResponse != null)
          OnIptTracerouteResponse(this, msg.TracerouteIndex.val, msg.HopCounter.val, msg.Header.Sequence);
      }

        /// <summary>
        /// Differs from the response handler only in the fields it forwards: the link, index, hop
        /// counter and push channel number.
        /// </summary>
        private void MsgDispatcher_OnIptTracerouteRequest(TscDeviceMsg_IptTracerouteRequest msg)
        {
          if (OnTscDeviceLog != null && (device_properties.trace & (int)eTLevel.COMMUNICATION) > 0)
          {
            if (device_status.Protocol == eGateProtocol.UMTS)
              OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
                "IN:" + msg.ToString().Substring(25) + 
                " seq:" + msg.Header.Sequence, 
                device_properties.devicename, -1, 0);
            else
              OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
                "IN:" + msg.ToString().Substring(25), 
                device_properties.devicename, -1, 0);
          }

          // The request event carries more fields than the response event: the link and push
          // channel number come first, then the index and hop counter.
          if (OnIptTracerouteRequest != null)
            OnIptTracerouteRequest(this, msg.IPTLink.val, msg.TracerouteIndex.val, msg.HopCounter.val, msg.PushChannelNumber.val, msg.Header.Sequence);
        }

      /// <summary>
      /// Carries no payload fields. Only the header sequence is forwarded, so a subscriber can
      /// match its reply to the request.
      /// </summary>
      private void MsgDispatcher_OnIptDeviceTimeRequest(TscDeviceMsg_IptDeviceTimeRequest msg)
      {
        if (OnTscDeviceLog != null && (device_properties.trace & (int)eTLevel.COMMUNICATION) > 0)
        {
          if (device_status.Protocol == eGateProtocol.UMTS)
            OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG,
              "IN:" + msg.ToString().Substring(25) +
              " seq:" + msg.Header.Sequence,
              device_properties.devicename, -1, 0);
          else
            OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG,
              "IN:" + msg.ToString().Substring(25),
              device_properties.devicename, -1, 0);
        }

        // Raised after logging, so the trace line appears before any work done by subscribers.
        if (OnIptDeviceTimeRequest != null)
          OnIptDeviceTimeRequest(this, msg.Header.Sequence);
      }

        /// <summary>
        /// The header command is forwarded along with the sequence, so one subscriber can tell
        /// which request kind arrived.
        /// </summary>
        private void MsgDispatcher_OnIptDeviceAuthenticationRequest(TscDeviceMsg_IptDeviceAuthenticationRequest msg)
        {
            if (OnTscDeviceLog != null && (device_properties.trace & (int)eTLevel.COMMUNICATION) > 0)
            {
                if (device_status.Protocol == eGateProtocol.UMTS)
                    OnTscDeviceLog(
                        this,
                        eTLevel.COMMUNICATION,
                        eEventID.COMMUNICATION_MSG,
                        "IN:" +
                        msg.ToString().Substring(25) +
                        " seq:" +
                        msg.Header.Sequence,
                        device_properties.devicename,
                        -1,
                        0);
                else
                    OnTscDeviceLog(
                        this,
                        eTLevel.COMMUNICATION,
                        eEventID.COMMUNICATION_MSG,
                        "IN:" + msg.ToString().Substring(25),
                        device_properties.devicename,
                        -1,
                        0);
            }

      // The event gets the raw header command value. This handler does not check it.
      if (OnIptDeviceAuthenticationRequest != null)
        OnIptDeviceAuthenticationRequest(this, msg.Header.Command, msg.Header.Sequence);
        }

    /// <summary>
    /// Same pattern as the authentication handler: the header command and sequence are forwarded,
    /// and nothing else is taken from the message.
    /// </summary>
    private void MsgDispatcher_OnIptNetworkStatusRequest(TscDeviceMsg_IptNetworkStatusRequest msg)
    {
      if (OnTscDeviceLog != null && (device_properties.trace & (int) eTLevel.COMMUNICATION) > 0)
      {
        if (device_status.Protocol == eGateProtocol.UMTS)
            OnTscDeviceLog(
                this,
                eTLevel.COMMUNICATION,
                eEventID.COMMUNICATION_MSG,
                "IN:" +
                msg.ToString().Substring(25) +
                " seq:" +
                msg.Header.Sequence,
                device_properties.devicename,
                -1,
                0);
        else
            OnTscDeviceLog(
                this,
                eTLevel.COMMUNICATION,
                eEventID.COMMUNICATION_MSG,
                "IN:" + msg.ToString().Substring(25),
                device_properties.devicename,
                -1,
                0);
      }

      // Forwarded after the trace step. The log call and the event are independent, so either can
      // be missing.
      if (OnIptNetworkStatusRequest != null)
        OnIptNetworkStatusRequest(this, msg.Header.Command, msg.Header.Sequence);
    }

    /// <summary>
    /// The only handler here that logs the same way under every protocol. It always appends the
    /// sequence, plus the rejected command.
    /// </summary>
    private void MsgDispatcher_OnIptUnknownCommandResponse(TscDeviceMsg_IptUnknownCommandResponse msg)
    {
      // The command is written in hexadecimal through ToString("X"). For example, a value of 255
      // appears as "cmd:FF".
      if (OnTscDeviceLog != null && (device_properties.trace & (int)eTLevel.COMMUNICATION) > 0)
        OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
                       "IN:" + msg.ToString().Substring(25) + 
                        " cmd:" + msg.unknownRequestCommand.val.ToString("X") +
                        " seq:" + msg.Header.Sequence, 
                        device_properties.devicename, -1, 0 );

      // Subscribers get the rejected command as a number, not the hexadecimal text used in the
      // log.
      if (OnIptUnknownCommandResponse != null)
        OnIptUnknownCommandResponse(this, msg.unknownRequestCommand.val, msg.Header.Sequence);
    }

    /// <summary>
    /// Only the sequence is forwarded. The message's own fields are not read here.
    /// </summary>
    private void MsgDispatcher_OnIptWtgRequest(TscDeviceMsg_IptWtgRequest msg)
    {
      if (OnTscDeviceLog != null && (device_properties.trace & (int)eTLevel.COMMUNICATION) > 0)
      {
        if (device_status.Protocol == eGateProtocol.UMTS)
          OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
            "IN:" + msg.ToString().Substring(25) + 
            " seq:" + msg.Header.Sequence, 
            device_properties.devicename, -1, 0);
        else
          OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
            "IN:" + msg.ToString().Substring(25), 
            device_properties.devicename, -1, 0);
      }

      // A subscriber must answer using the sequence passed here to match this request.
      if (OnIptWtgRequest != null)
        OnIptWtgRequest(this, msg.Header.Sequence);
    }

    /// <summary>
    /// The response value is logged on both branches. Only the sequence depends on UMTS.
    /// </summary>
    private void MsgDispatcher_OnIptLogoutResponse(TscDeviceMsg_IptLogoutResponse msg)
    {
      if (OnTscDeviceLog != null && (device_properties.trace & (int)eTLevel.COMMUNICATION) > 0)
      {
        if (device_status.Protocol == eGateProtocol.UMTS)
          OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
            "IN:" + msg.ToString().Substring(25) + 
            " seq:" + msg.Header.Sequence + 
            " resp:" + msg.response.val, 
            device_properties.devicename, -1, 0);
        else
          OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
            "IN:" + msg.ToString().Substring(25) + 
            " resp:" + msg.response.val, 
            device_properties.devicename, -1, 0);
      }

      // Passes the response value and sequence. This handler does not interpret the response
      // value.
      if (OnIptLogoutResponse != null)
        OnIptLogoutResponse(this, msg.response.val, msg.Header.Sequence);
    }

    /// <summary>
    /// The log line shows only the message text, while the event carries the idle time and new
    /// address from the message body.
    /// </summary>
    private void MsgDispatcher_OnIptMaintenanceRequest(TscDeviceMsg_IptMaintenanceRequest msg)
    {
      if (OnTscDeviceLog != null && (device_properties.trace & (int)eTLevel.COMMUNICATION) > 0)
      {
        if (device_status.Protocol == eGateProtocol.UMTS)
          OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
            "IN:" + msg.ToString().Substring(25) + 
            " seq:" + msg.Header.Sequence, 
            device_properties.devicename, -1, 0);
        else
          OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
            "IN:" + msg.ToString().Substring(25), 
            device_properties.devicename, -1, 0);
      }

      // newAddress is passed as the message holds it. The idle time is unwrapped through .val like
      // the other fields.
      if (OnIptMaintenanceRequest != null)
        OnIptMaintenanceRequest(this, msg.idleTime.val, msg.newAddress, msg.Header.Sequence);
    }

    /// <summary>
    /// Matches the maintenance request: the response value goes to subscribers, but the trace line
    /// does not include it.
    /// </summary>
    private void MsgDispatcher_OnIptMaintenanceResponse(TscDeviceMsg_IptMaintenanceResponse msg)
    {
      if (OnTscDeviceLog != null && (device_properties.trace & (int)eTLevel.COMMUNICATION) > 0)
      {
        if (device_status.Protocol == eGateProtocol.UMTS)
          OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
            "IN:" + msg.ToString().Substring(25) + 
            " seq:" + msg.Header.Sequence, 
            device_properties.devicename, -1, 0);
        else
          OnTscDeviceLog(this, eTLevel.COMMUNICATION, eEventID.COMMUNICATION_MSG, 
            "IN:" + msg.ToString().Substring(25), 
            device_properties.devicename, -1, 0);
      }

      // Forwards the response value and sequence unchanged.
      if (OnIptMaintenanceResponse != null)
        OnIptMaintenanceResponse(this, msg.response.val, msg.Header.Sequence);
    }

        /// <summary>
        /// The close request carries no body fields. Subscribers get only the sequence.
        /// </summary>
        private void MsgDispatcher_OnIptConnectionCloseRequest(TscDeviceMsg_IptConnectionCloseRequest msg)
        {
            if (OnTscDeviceLog != null && (device_properties.trace & (int)eTLevel.COMMUNICATION) > 0)
            {
                if (device_status.Protocol == eGateProtocol.UMTS)
                    OnTscDeviceLog(
                        this,
                        eTLevel.COMMUNICATION,
                        eEventID.COMMUNICATION_MSG,
                        "IN:" +
                        msg.ToString().Substring(25) +
                        " seq:" +
                        msg.Header.Sequence,
                        device_properties.devicename,
                        -1,
                        0);
                else
                    OnTscDeviceLog(
                        this,
                        eTLevel.COMMUNICATION,
                        eEventID.COMMUNICATION_MSG,
                        "IN:" + msg.ToString().Substring(25),
                        device_properties.devicename,
                        -1,
                        0);
            }

            // Raised after the trace step, with the sequence only.
            if (OnIptConnectionCloseRequest != null)
                OnIptConnectionCloseRequest(this, msg.Header.Sequence);
        }

        /// <summary>
        /// Logs the response value on both branches, like the logout response. Under UMTS the
        /// sequence is also included.
        /// </summary>
        private void MsgDispatcher_OnIptConnectionCloseResponse(TscDeviceMsg_IptConnectionCloseResponse msg)
        {
            if (OnTscDeviceLog != null && (device_properties.trace & (int) eTLevel.COMMUNICATION) > 0)
            {
                if (device_status.Protocol == eGateProtocol.UMTS)
                    OnTscDeviceLog(
                        this,
                        eTLevel.COMMUNICATION,
                        eEventID.COMMUNICATION_MSG,
                        "IN:" +
                        msg.ToString().Substring(25) +
                        " seq:" +
                        msg.Header.Sequence + 
                        " resp:" + 
                        msg.response.val,
                        device_properties.devicename,
                        -1,
                        0);
                else
                    OnTscDeviceLog(
                        this,
                        eTLevel.COMMUNICATION,
                        eEventID.COMMUNICATION_MSG,
                        "IN:" + 
                        msg.ToString().Substring(25) + 
                        " resp:" + 
                        msg.response.val,
                        device_properties.devicename,
                        -1,
                        0);
            }

            // The last of the handlers shown here. It forwards the response value, then the
            // sequence, in the same order as the other response events.
            if(OnIptConnectionCloseResponse != null)
                OnIptConnectionCloseResponse(
                    this,
                    msg.response.val,
                    msg.Header.Sequence);
        }

    }

}
