/*
 * Accepts TCP connections from gateway devices, checks each login with the database controller and
 * then relays device protocol traffic to per-device jobs held in JobDirectory. Device events fire
 * on socket worker threads. Most device_* handlers only copy their arguments into a MsgParam
 * object and post it to this node's own address, and OnRecvMsg unpacks it and calls the matching
 * msg_* handler. A successful login creates a CS and an LL job, plus a Push job for IPT devices;
 * their IDs are stored on the device status and route later messages, and a job whose ProcessMsg
 * returns true is finished and removed. Most handlers that touch JobDirectory, TscDevices or
 * TcpConnections hold thisLock, and results for other controllers leave as Msg posts to DBCTRL,
 * NCTRL, DCTRL or DEVCTRL.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using xSocket;

using TscTypes;

using Configuration;
using TSC3.lib.io;
using TSC3.Device;
using System.Diagnostics;

namespace TSC3
{
    /// <summary>
    /// TservicesCore3 TscDeviceController msg, threaded class
    /// </summary>
    public class TscDeviceController : MsgNode
    {
        /// <summary>
        /// Device type codes. device_properties.type is a string, so the code compares it with an
        /// enum value converted by ToString; UNI, for example, becomes "12". FE and OEM are written
        /// as products and evaluate to 80000 and 90000.
        /// </summary>
        private enum eDeviceType
        {
            CPC = 10,
            DNT = 11,
            UNI = 12,
            FE = 80 * 1000,
            OEM = 90 * 1000
        }

        #region Declarations

        /// <summary>
        /// Node settings. The constructor builds a default NodeConfiguration, and CMD_NODE_STARTUP
        /// replaces it with the one the node sends. Anything read before startup, such as the
        /// logger's first trace level, therefore comes from the default object.
        /// </summary>
        private NodeConfiguration myConfiguration;

        /// <summary>
        /// Listening socket created by StartServer. It stays null until then, which the null check
        /// in CMD_NODE_SHUTDOWN allows for.
        /// </summary>
        private xSocket.xServerTCP<TscDevice> server;

        /// <summary>
        /// Every accepted connection, whether or not it has logged in. server_OnClientConnect adds
        /// entries and msg_OnClose removes them, both while holding thisLock.
        /// </summary>
        private List<TscDevice> TcpConnections = new List<TscDevice>();
        /// <summary>
        /// Logged-in devices keyed by device name. An entry is added only when the database answers
        /// a login with status 0, and removed only when CMD_DB_DEVICECLOSE_RSP arrives, so a closed
        /// device stays listed until the database confirms the close. A name can appear only once,
        /// since Dictionary.Add rejects duplicates.
        /// </summary>
        private Dictionary<string, TscDevice> TscDevices = new Dictionary<string, TscDevice>();
        
        /// <summary>
        /// Running jobs keyed by the ID drawn from IdGenerator. Every dispatch follows the same
        /// steps: look the job up, call ProcessMsg, and remove the entry when ProcessMsg returns
        /// true, which means the job has finished. A missing ID usually means the message is
        /// dropped or only logged.
        /// </summary>
        private Dictionary<UInt64, IDeviceJob> JobDirectory = new Dictionary<UInt64, IDeviceJob>();

        /// <summary>
        /// Timing classes keyed by class number. They are set either by the start job's
        /// OnSetTimingClasses event or by a successful CMD_DC_START_CNF, and login reads them when
        /// a device has no watchdog value of its own.
        /// </summary>
        private Dictionary<long, TimingClass> TimingClasses;
        /// <summary>
        /// ID of the start job created in CMD_NODE_STARTUP. It is reset to 0 once that job reports
        /// completion, and from then on CMD_DC_START_CNF messages with a non-zero job ID are not
        /// handed to any job.
        /// </summary>
        private ulong DeviceControllerStart_JobID;

        /// <summary>
        /// Source of the IDs for every job this controller creates: start, CS, LL and Push jobs.
        /// </summary>
        private JobIDgenerator IdGenerator = new JobIDgenerator();
        /// <summary>
        /// Keeps a reference to each running ResponseTimer until ClearResponseTimeoutTimer stops it
        /// and takes it out again.
        /// </summary>
        private List<ResponseTimer> ResponseTimerList = new List<ResponseTimer>();
        /// <summary>
        /// Cut-wait timers keyed by device name, at most one per name. Stop leaves the entry in
        /// place, so a new timer for the same name can only be set after
        /// ClearDevCutResponseTimeoutTimer has removed the old one.
        /// </summary>
        private Dictionary<string, DevCutResponseTimer> DevCutResponseTimerList = new Dictionary<string, DevCutResponseTimer>();

        /// <summary>
        /// Logger shared by all handlers. Its device log level is changed at construction, after
        /// each successful login and by the second DevLogWrite overload, so the level in force
        /// depends on which of these ran last.
        /// </summary>
        public Log DevCntrLog;

        /// <summary>
        /// Guards JobDirectory, TscDevices and TcpConnections in the handlers that take it. Every
        /// user enters it with Monitor.Enter and a lockTaken flag, so the finally block releases it
        /// only if it was really acquired.
        /// </summary>
        protected object thisLock = new object();
        /// <summary>
        /// Serializes the two DevLogWrite overloads only. It is separate from thisLock, so a socket
        /// thread that logs through DevLogWrite does not wait for a message handler that holds
        /// thisLock.
        /// </summary>
        protected object LogLock = new object();

        /// <summary>
        /// Name of the device whose event was handled most recently. Nearly every handler sets it
        /// before doing anything else, and Log() adds it to each line. It is written from socket
        /// threads and the message thread alike, so it names whichever device set it last.
        /// </summary>
        private string MyTSCDeviceName;

        #endregion

        #region Constructor

        /// <summary>
        /// TscDeviceController constructor - threaded class
        /// </summary>
        /// <param name="addr">MsgNode address</param>
        public TscDeviceController(string addr)
            : base(addr)
        {
            // Clients are accepted from construction on. msg_OnLogin and the login-response
            // handler both read this flag again and refuse the device when it is set.
            GlobalFlag.DoNotAcceptClients = false;

            myConfiguration = new NodeConfiguration();
            // The logger first uses the trace level of the default configuration. The two calls
            // below raise both the device level and the global level to VERBOSE, where they stay
            // until a successful login or the second DevLogWrite overload changes them.
            DevCntrLog = new Log((MsgNode)this, (eTLevel)myConfiguration.TraceLevel, eTLevel.NONE);
            DevCntrLog.UpdateDeviceLogLevel(eTLevel.VERBOSE);
            DevCntrLog.UpdateGlobalTraceLevel(eTLevel.VERBOSE);
        }

        /// <summary>
        /// Get List Reference for HouseKeeping
        /// </summary>
        public Dictionary<string, TscDevice> getDeviceListReference()
        {
            // Returns the controller's own dictionary, not a copy, so callers see every addition
            // and removal made by the message handlers.
            return TscDevices;
        }
        /// <summary>
        /// Get Device Count for HouseKeeping
        /// </summary>
        public int getDeviceCount()
        {
            return TscDevices.Count;
        }
        /// <summary>
        /// Get Job Count for HouseKeeping
        /// </summary>
        public int getJobCount()
        {
            // Counts all registered jobs, including the start job while it is still registered.
            return JobDirectory.Count;
        }
        
        /// <summary>
        /// thread start
        /// </summary>
        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// thread stop
        /// </summary>
        public override void Stop()
        {
            // base.Stop ends the message thread before the listener is stopped. If StartServer
            // never ran, server is null, server.Stop throws NullReferenceException and the empty
            // catch absorbs it, as it does any exception from either call.
            try
            {
                base.Stop();
                server.Stop();
            }
            catch (Exception)
            {
                 
            }
        }

        /// <summary>
        /// start Server
        /// </summary>
        public void StartServer()
        {
            //---------------------------------------------
            //-- Create Server
            //---------------------------------------------
            if (myConfiguration.Node_IP == "ANY" || myConfiguration.Node_IP == "")
            {
                // Node_IP "ANY" or an empty string binds all local interfaces. Any other value has
                // to be a valid IP address text; otherwise IPAddress.Parse throws a
                // FormatException and no server is created.
                server = new xServerTCP<TscDevice>(System.Net.IPAddress.Any, (int)myConfiguration.ITP_Port);
            }
            else
                server = new xServerTCP<TscDevice>(System.Net.IPAddress.Parse(myConfiguration.Node_IP), (int)myConfiguration.ITP_Port);
            // The connect handler is attached before Start(true) is called, so it is in place when
            // the listener begins accepting. Each accepted TscDevice gets its own event wiring
            // there.
            server.OnClientConnect += new xServerTCP<TscDevice>.OnClientConnectDelegate(server_OnClientConnect);
            server.Start(true);
            DevCntrLog.LogWrite(eTLevel.NORMAL, eEventID.Not_Defined, "TSC Server start", null, myConfiguration.NodeName, -1, 0);
        }

        /// <summary>
        /// Receives the timing class table from the start job. It overwrites whatever table was set
        /// before, and CMD_DC_START_CNF may overwrite it again.
        /// </summary>
        private void StartJob_OnSetTimingClasses(Dictionary<long, TimingClass> TimingClasses_)
        {
            TimingClasses = TimingClasses_;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Device Logging
        /// </summary>
        public void DevWriteLog(Int32 DeviceLogLevel, LogEntry loginfo)
        {
           // The entry passes only if every bit of its TraceLevel is also set in DeviceLogLevel.
           // With entry level 4 and device level 6, 4 & 6 gives 4 and the entry is posted; with
           // device level 2, 4 & 2 gives 0 and the entry is silently dropped. An entry level of 0
           // always passes.
           if ((loginfo.TraceLevel & DeviceLogLevel) == loginfo.TraceLevel)
            {
                // The entry is stamped with the Device module and handed to the database
                // controller as CMD_LOG_ENTRY, instead of being written through DevCntrLog.
                loginfo.Module = (int)eModuleID.Device;
                Msg msg = new Msg(eCommandID.CMD_LOG_ENTRY, loginfo);

                base.PostMsg(msg, "DBCTRL");
           }
        }

        /// <summary>
        /// TscDeviceController Logging
        /// </summary>
        public void Log(string txt)
        {
            // Always logs at NORMAL level. The device name comes from MyTSCDeviceName, so callers
            // set that field first when the line should name a device.
            DevCntrLog.LogWrite(eTLevel.NORMAL, eEventID.Not_Defined, txt, MyTSCDeviceName, myConfiguration.NodeName, -1, 0);
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// old concept: Send Close to DeviceList
        /// </summary>
        public void JobCancelDone(TscDevice device)
        {
            // Counts down NeedsJobCancel, which login raises by one for every job it creates: two
            // for SS2 devices, three for IPT devices. A value from 1 to 3 is decreased by one; any
            // other value, 0 or above 3, is forced to 0. For an IPT device the calls go 3 to 2 to
            // 1 to 0, and only the third call reports the close; with a value of 5, the first call
            // already reaches 0.
            MyTSCDeviceName = device.device_properties.devicename;
            if (device.device_status.NeedsJobCancel > 0 && device.device_status.NeedsJobCancel <= 3)
            {
                device.device_status.NeedsJobCancel--;
            }
            else
            {
                device.device_status.NeedsJobCancel = 0;
            }  
           
            // Once no job is left to cancel, the device is marked logged out and the database is
            // asked to close it. The database's CMD_DB_DEVICECLOSE_RSP then removes the name from
            // TscDevices.
            if (device.device_status.NeedsJobCancel == 0)
            {
                Log("JobCancelDone->snd close to DB: device=" + device.device_properties.devicename);

                device.device_status.LoggedIn = false;

                //---- update device table
                TscTypes.result R = new TscTypes.result();
                // The result object carries status 0, the device name and the device reference.
                // The CMD_DB_DEVICECLOSE_RSP handler here reads only the name back from obj.
                R.status = 0;
                R.obj = device.device_properties.devicename;
                R.device_ref = device;
                TSC3.lib.io.Msg m3 = new Msg(eCommandID.CMD_DB_DEVICECLOSE, R);
                base.PostMsg(m3, "DBCTRL");    
            }
        }

        /// <summary>
        /// Checks the identifier a device reports against what its configured type allows, and
        /// returns true when it fits. The identifier is stored on the device status before any
        /// check, so a rejected value is kept as well. It is called for the first identifier after
        /// login and again for every later one.
        /// </summary>
        private bool CheckDevId(TscDevice device, string DeviceID)
        {
            bool DeviceId_OK = false;
            device.device_status.DeviceID = DeviceID;
            MyTSCDeviceName = device.device_properties.devicename;
               
            // Types "10", "11" and "12" return from inside the switch. Every other type string,
            // including null, matches no case and falls through to the prefix rule below.
            switch (device.device_properties.type)
            {   //---- common SS2 ID
                case "10":
                    // Type 10 accepts this exact identifier and nothing else.
                    if (DeviceID == "DNT3128")
                        DeviceId_OK = true;
                    return DeviceId_OK;
                //---- any SS5 or OEM
                case "11":
                    // Type 11 accepts any identifier that starts with one of these two prefixes.
                    // StartsWith compares case-sensitively here, so a lower-case prefix is
                    // rejected.
                    if (DeviceID.StartsWith("DNT") || DeviceID.StartsWith("EMULTE"))
                        DeviceId_OK = true;
                    return DeviceId_OK;
                //---- any TE2-4nn
                case "12":
                    // Type 12 accepts every identifier, including an empty one.
                    DeviceId_OK = true;
                    return DeviceId_OK;
            }
            // DeviceId_OK is still false at this point, because every case that can set it
            // returns. The block therefore runs for every type outside the switch.
            if (!DeviceId_OK)
            {   //--- smart SS7 device ID check
                // A null type leaves DeviceId_OK false, so the device is rejected.
                if (device.device_properties.type != null)
                {
                    string ss7_id = "";
                    // The first character picks the prefix: '8' gives FE, '9' gives OEM, and any
                    // other character leaves the prefix empty. The remaining characters are
                    // appended unchanged, so type 85555 expects FE5555, type 91234 expects OEM1234
                    // and type 71234 expects just 1234.
                    if (device.device_properties.type[0] == '8')
                        ss7_id = "FE";
                    else if (device.device_properties.type[0] == '9')
                        ss7_id = "OEM";

                    ss7_id += device.device_properties.type.Substring(1);

                    if (DeviceID == ss7_id)
                        DeviceId_OK = true;

                    // eg mapping: 81024 -> FE1024
                    //             90051 -> OEM51
                }
            }
            return DeviceId_OK;
        }

        /// <summary>
        /// Called by the listener for each accepted connection. It records the connection and
        /// subscribes every device event this controller handles. No job or TscDevices entry exists
        /// for the device yet.
        /// </summary>
        private void server_OnClientConnect(TscDevice device)
        {
           // create personal queye and worker thread
           // and connects events
            MyTSCDeviceName = device.device_properties.devicename;
            // The remote end point is logged because the device name is only assigned later, from
            // the login user in msg_OnLogin.
            Log("server_OnClientConnect " + device.RemoteEndPoint.ToString());

            bool lockTaken = false;
            try
            {
                // Enter with a ref flag sets lockTaken only when the lock was acquired, so the
                // finally block never calls Exit on a lock this thread does not hold. Every
                // thisLock section in this class follows this pattern.
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                TcpConnections.Add(device);
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }

            //---- signals
            device.OnClosed += new TscDevice.OnCloseDelegate(device_OnClose);
            // The close event goes to device_OnClose, which queues CMD_ON_CLOSE so cleanup runs on
            // the message thread. The data event, in contrast, is handled straight away on the
            // socket thread by device_OnData.
            device.OnData += new TscDevice.OnDataDelegate(device_OnData);

            //---- messages  
            device.OnLogin += new TscDevice.OnLoginDelegate(device_OnLogin);
            // The protocol events below each map to a device_* handler, and most of those handlers
            // only queue a message for OnRecvMsg. All of them are attached here, right after the
            // connection is accepted.
            device.OnLOGOUTRQU += new TscDevice.OnLOGOUTRQUDelegate(device_OnLOGOUTRQU);  
          
            // Connect and terminate events from the device reach the CS and LL jobs through
            // msg_OnCONNRQU, msg_OnCONNRSP, msg_OnTERMRQU and msg_OnTERMRSP.
            device.OnCONNRQU += new TscDevice.OnCONNRQU_Delegate(device_OnCONNRQU);
            device.OnCONNRSP += new TscDevice.OnCONNRSP_Delegate(device_OnCONNRSP);

            device.OnTERMRQU += new TscDevice.OnTERMRQU_Delegate(device_OnTERMRQU);
            device.OnTERMRSP += new TscDevice.OnTERMRSP_Delegate(device_OnTERMRSP);

            // The identifier reply is checked by CheckDevId through msg_OnDEVIDRSP.
            device.OnDEVIDRSP += new TscDevice.OnDEVIDRSP_Delegate(device_OnDEVIDRSP);

            // Answers to the information requests sent after login. Their handlers stop the
            // response timers that would otherwise close the device.
            device.OnFWVERRSP += new TscDevice.OnFWVERRSP_Delegate(device_OnFWVERRSP);
            device.OnPVERRSP += new TscDevice.OnPVERRSP_Delegate(device_OnPVERRSP);
            device.OnIPSTATRSP += new TscDevice.OnIPSTATRSP_Delegate(device_OnIPSTATRSP);

            // Watchdog events: a received watchdog restarts supervision, and a missing one closes
            // the connection.
            device.OnWatchdog += new TscDevice.OnWatchdogDelegate(device_OnWatchdog);
            device.OnWatchdogTimeout += new TscDevice.OnWatchdogTimeoutDelegate(device_OnWatchdogTimeout);

            // Raised when no data has arrived in time. msg_OnDataWdtTimeout then probes the device
            // instead of closing it.
            device.OnDataWdtTimeout += new TscDevice.OnDataWdtTimeoutDelegate(device_OnDataWdtTimeout);

            // IPT message events. The push-channel group is served by the device's Push job and
            // the connection group by its CS and LL jobs; the remaining requests are answered or
            // logged by this controller directly.
            device.OnIptDeviceIdentifierResponse += new TscDevice.OnIptDeviceIdentifierResponseDelegate(device_OnIptDeviceIdentifierResponse);
            device.OnIptPushTargetRegisterRequest += new TscDevice.OnIptPushTargetRegisterRequestDelegate(device_OnIptPushTargetRegisterRequest);
            device.OnIptPushChannelOpenRequest += new TscDevice.OnIptPushChannelOpenRequestDelegate(device_OnIptPushChannelOpenRequest);
            device.OnIptPushDataTransferRequest += new TscDevice.OnIptPushDataTransferRequestDelegate(device_OnIptPushDataTransferRequest);
            device.OnIptPushDataTransferResponse += new TscDevice.OnIptPushDataTransferResponseDelegate(device_OnIptPushDataTransferResponse);
            device.OnIptPushChannelCloseRequest += new TscDevice.OnIptPushChannelCloseRequestDelegate(device_OnIptPushChannelCloseRequest);
            device.OnIptPushChannelCloseResponse += new TscDevice.OnIptPushChannelCloseResponseDelegate(device_OnIptPushChannelCloseResponse);
            device.OnIptPushTargetDeregisterRequest += new TscDevice.OnIptPushTargetDeregisterRequestDelegate(device_OnIptPushTargetDeregisterRequest);
            device.OnIptConnectionOpenRequest += new TscDevice.OnIptConnectionOpenRequest_Delegate(device_OnIptConnectionOpenRequest);
            device.OnIptConnectionOpenResponse += new TscDevice.OnIptConnectionOpenResponse_Delegate(device_OnIptConnectionOpenResponse);
            device.OnIptConnectionCloseRequest += new TscDevice.OnIptConnectionCloseRequest_Delegate(device_OnIptConnectionCloseRequest);
            device.OnIptConnectionCloseResponse += new TscDevice.OnIptConnectionCloseResponse_Delegate(device_OnIptConnectionCloseResponse);
            device.OnIptMaintenanceResponse += new TscDevice.OnIptMaintenanceResponseDelegate(device_OnIptMaintenanceResponse);
            device.OnIptLogoutResponse += new TscDevice.OnIptLogoutResponse_Delegate(device_OnIptLogoutResponse);
            device.OnIptDeviceFirmwareResponse += new TscDevice.OnIptDeviceFirmwareResponseDelegate(device_OnIptDeviceFirmwareResponse);
            device.OnIptProtocolVersionResponse += new TscDevice.OnIptProtocolVersionResponseDelegate(device_OnIptProtocolVersionResponse);
            device.OnIptIPStatisticResponse += new TscDevice.OnIptIPStatisticResponseDelegate(device_OnIptIPStatisticResponse);
            device.OnIptPushTargetNameListRequested += new TscDevice.OnIptPushTargetNameListRequestDelegate(device_OnPushTargetNamelistRequest);
            device.OnIptProtocolVersionRequest += new TscDevice.OnIptProtocolVersionRequestDelegate(device_OnIptProtocolVersionRequest);
            device.OnIptWtgRequest += new TscDevice.OnIptWtgRequest_Delegate(device_OnIptWtgRequest);
            // Raised when a requested identifier does not arrive before the timer runs out.
            // msg_OnDevIdTimeout then closes the connection.
            device.OnDevIdTimeout += new TscDevice.OnDevIdTimeoutDelegate(device_OnDevIdTimeout);
            device.OnIptNetworkStatusRequest += new TscDevice.OnIptNetworkStatusRequest_Delegate(device_OnIptNetworkStatusRequest);  
            device.OnIptDeviceAuthenticationRequest += new TscDevice.OnIptDeviceAuthenticationRequest_Delegate(device_OnIptDeviceAuthenticationRequest);
            device.OnIptTracerouteRequest += new TscDevice.OnIptTracerouteRequest_Delegate(device_OnIptTracerouteRequest);
            device.OnIptTracerouteResponse += new TscDevice.OnIptTracerouteResponse_Delegate(device_OnIptTracerouteResponse);
            device.OnIptDeviceTimeRequest += new TscDevice.OnIptDeviceTimeRequest_Delegate(device_OnIptDeviceTimeRequest);
            device.OnIptDeviceFirmwareRequest += new TscDevice.OnIptDeviceFirmwareRequestDelegate(device_OnIptDeviceFirmwareRequest);
            device.OnIptDeviceIdentifierRequest += new TscDevice.OnIptDeviceIdentifierRequestDelegate(device_OnIptDeviceIdentifierRequest);
            device.OnIptIPStatisticRequest += new TscDevice.OnIptIPStatisticRequestDelegate(device_OnIptIPStatisticRequest);
            // Tells the controller that the device rejected a command it was sent.
            // msg_OnIptUnknownCommandResponse decides whether that ends the connection.
            device.OnIptUnknownCommandResponse += new TscDevice.OnIptUnknownCommandResponse_Delegate(device_OnIptUnknownCommandResponse);

            // Device-side log lines are written through DevLogWrite, so the device's own trace
            // setting filters them.
            device.OnTscDeviceLog += new TscDevice.OnTscDeviceLog_Delegate(device_OnTscDeviceLog);
        }

        /// <summary>
        /// Runs on the device's socket thread. It copies every argument into a parameter object and
        /// queues it to this node, so msg_OnPushTargetNamelistRequest runs later from OnRecvMsg.
        /// Like all push events, it is queued whether or not the device has logged in.
        /// </summary>
        private void device_OnPushTargetNamelistRequest(TscDevice device, string sTargetName, string sAccount, string sNumber, string sVersion, string sDeviceID, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_IptPushTargetNameListRequest p = new MsgParam_IptPushTargetNameListRequest();
            p.device = device;
            p.sAccount = sAccount;
            p.sDeviceID = sDeviceID;
            p.sNumber = sNumber;
            p.sTargetName = sTargetName;
            p.sVersion = sVersion;
            p.seq = seq;

            Msg m = new Msg(eCommandID.CMD_IPT_PUSH_TARGET_LST_REQU, (object)p);
            // OnRecvMsg hands msg.seq to the handler, so the sequence number set on the message is
            // the one that counts.
            m.seq = seq;
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Forwards the name-list request to the device's Push job while holding thisLock. The
        /// forwarded message carries a new parameter object without the device reference, the
        /// original sequence number and the Push job's ID in JobId.
        /// </summary>
        private void msg_OnPushTargetNamelistRequest(TscDevice device, string sTargetName, string sAccount, string sNumber, string sVersion, string sDeviceID, byte seq)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                MyTSCDeviceName = device.device_properties.devicename;

                DevLogWrite(device, eTLevel.NORMAL, eEventID.Not_Defined, "msg_OnPushTargetNamelistRequest:");

                IDeviceJob IDeviceMsg;
                // The Push job is found through the ID stored on the device at login. If no job is
                // registered under that ID, for example after the job was removed, only an error
                // line is written and the request gets no answer here.
                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                if (result)
                {
                    Log("PushJob:Found");
                    Msg msg_ = new Msg(eCommandID.CMD_IPT_PUSH_TARGET_LST_REQU);
                    msg_.seq = seq;
                    msg_.JobId = device.device_status.Push.JobID;
                    MsgParam_IptPushTargetNameListRequest p = new MsgParam_IptPushTargetNameListRequest();
                    p.sAccount = sAccount;
                    p.sDeviceID = sDeviceID;
                    p.sNumber = sNumber;
                    p.sTargetName = sTargetName;
                    p.sVersion = sVersion;

                    msg_.obj = p;

                    // When ProcessMsg returns true the job is removed. Unlike the deregister path,
                    // Push.JobID keeps the old value, so later lookups with it find nothing.
                    bool b = IDeviceMsg.ProcessMsg(msg_);
                    if (b)
                    {
                        Log("Remove:PushJob");
                        JobDirectory.Remove(device.device_status.Push.JobID);
                    }
                }
                else
                {
                    Log("PushJob:NoFound:Error");
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }

        }

        /// <summary>
        /// Queues a push target registration. The sequence number goes only onto the message, not
        /// into the parameter object.
        /// </summary>
        private void device_OnIptPushTargetRegisterRequest(TscDevice device, string targetName, int maxPacketSize, int maxWindowSize, byte Seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_IptPushTargetRegisterRequest p = new MsgParam_IptPushTargetRegisterRequest();
            p.device = device;
            p.targetName = targetName;
            p.maxPacketSize = maxPacketSize;
            p.maxWindowSize = maxWindowSize;

            Msg m = new Msg(eCommandID.CMD_IPT_PUSH_TARGET_REGISTER_RQU, (object)p);
            m.seq = Seq;
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Tells the device's Push job that the device registered a push target. The job gets
        /// CMD_IPT_PUSH_TARGET_REGISTER_RSP with the maximum packet size in iData1, the maximum
        /// window size in iData2 and the target name in sData.
        /// </summary>
        private void msg_OnIptPushTargetRegisterRequest(TscDevice device, string targetName, int maxPacketSize, int maxWindowSize, byte Seq)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                
                MyTSCDeviceName = device.device_properties.devicename;

                DevLogWrite(device, eTLevel.NORMAL, eEventID.Not_Defined, "device_OnIptPushTargetRegisterRequest:" + device.device_properties.devicename + " TargetName:" + targetName +
                                                                    " maxPacketSize:" + maxPacketSize + " maxWindowSize:" + maxWindowSize);

                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                if (result)
                {
                    Log("PushJob:Found");
                    Msg msg_ = new Msg(eCommandID.CMD_IPT_PUSH_TARGET_REGISTER_RSP);
                    msg_.seq = Seq;
                    msg_.iData1 = maxPacketSize;
                    msg_.iData2 = maxWindowSize;
                    msg_.sData = targetName;
                    msg_.JobId = device.device_status.Push.JobID;
                    Log("Send:Message:To:PushJob:Name:" + msg_.sData +
                        ":PS:" + msg_.iData1 + ":WS:" + msg_.iData2);

                    bool b = IDeviceMsg.ProcessMsg(msg_);

                    if (b)
                    {
                        Log("Remove:PushJob");
                        JobDirectory.Remove(device.device_status.Push.JobID);
                    }
                }
                else
                {
                    Log("PushJob:NoFound:Error");
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }

        /// <summary>
        /// Queues a push target deregistration with the target name and sequence number.
        /// </summary>
        private void device_OnIptPushTargetDeregisterRequest(TscDevice device, string targetName, byte Seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_IptPushTargetDeregisterRequest p = new MsgParam_IptPushTargetDeregisterRequest();
            p.device = device;
            p.targetName = targetName;

            Msg m = new Msg(eCommandID.CMD_IPT_PUSH_TARGET_DEREG_RQU, (object)p);
            m.seq = Seq;
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Hands a deregistration to the Push job as CMD_IPT_PUSH_TARGET_DEREG_RSP, with iData1 and
        /// iData2 set to 0 and the target name in sData.
        /// </summary>
        private void msg_OnIptPushTargetDeregisterRequest(TscDevice device, string targetName, byte Seq)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                
                MyTSCDeviceName = device.device_properties.devicename;

                DevLogWrite(device, eTLevel.NORMAL, eEventID.Not_Defined, "device_OnIptPushTargetDeregisterRequest:" + device.device_properties.devicename + " TargetName:" + targetName);

                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                if (result)
                {
                    Log("PushJob:Found");
                    Msg msg_ = new Msg(eCommandID.CMD_IPT_PUSH_TARGET_DEREG_RSP);
                    msg_.seq = Seq;
                    msg_.iData1 = 0;
                    msg_.iData2 = 0;
                    msg_.sData = targetName;
                    msg_.JobId = device.device_status.Push.JobID;

                    Log("Send:Message:To:PushJob:Name:" + msg_.sData);

                    bool b = IDeviceMsg.ProcessMsg(msg_);

                    if (b)
                    {
                        Log("Remove:PushJob");
                        JobDirectory.Remove(device.device_status.Push.JobID);
                        // A finished deregistration also resets Push.JobID to 0, so later push
                        // messages for this device find no job until a new login creates one.
                        device.device_status.Push.JobID = 0;
                    }
                }
                else
                {
                    Log("PushJob:NoFound:Error");
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }

        /// <summary>
        /// Queues the device's answer to a push channel close. The channel number stays a long
        /// until the handler narrows it.
        /// </summary>
        private void device_OnIptPushChannelCloseResponse(TscDevice device, int response, long PushChannelNumber, byte Seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_IptPushChannelCloseResponse p = new MsgParam_IptPushChannelCloseResponse();
            p.device = device;
            p.response = response;
            p.PushChannelNumber = PushChannelNumber;

            Msg m = new Msg(eCommandID.CMD_IPT_PUSH_CHANNEL_CLOSE_RSP, (object)p);
            m.seq = Seq;
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Passes the channel close answer to the Push job as CMD_DB_PUSHCLOSE_RSP, with the
        /// response code in iData1 and the channel number in iData2.
        /// </summary>
        private void msg_OnIptPushChannelCloseResponse(TscDevice device, int response, long PushChannelNumber, byte Seq)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                
                MyTSCDeviceName = device.device_properties.devicename;

                DevLogWrite(device, eTLevel.NORMAL, eEventID.Not_Defined, "device_OnIptPushChannelCloseResponse:" + device.device_properties.devicename + " Channel-Number:" + PushChannelNumber);
                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                if (result)
                {
                    Log("PushJob:Found");
                    Msg msg_ = new Msg(eCommandID.CMD_DB_PUSHCLOSE_RSP);

                    msg_.seq = Seq;
                    msg_.iData1 = response;
                    // The long channel number is cast to int, which keeps only its low 32 bits:
                    // 4294967297 would arrive as 1, while any value inside the int range is
                    // unchanged.
                    msg_.iData2 = (int)PushChannelNumber;
                    msg_.JobId = device.device_status.Push.JobID;

                    bool b = IDeviceMsg.ProcessMsg(msg_);
                    if (b)
                    {
                        Log("Remove:PushJob");
                        JobDirectory.Remove(device.device_status.Push.JobID);
                        // As with deregistration, a finished job here also clears Push.JobID.
                        device.device_status.Push.JobID = 0;
                    }
                }
                else
                {
                    Log("PushJob:NoFound:Error");
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }

        /// <summary>
        /// Queues a channel close requested by the device.
        /// </summary>
        private void device_OnIptPushChannelCloseRequest(TscDevice device, long PushChannelNumber, byte Seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_IptPushChannelCloseRequest p = new MsgParam_IptPushChannelCloseRequest();
            p.device = device;
            p.PushChannelNumber = PushChannelNumber;

            Msg m = new Msg(eCommandID.CMD_IPT_PUSH_CHANNEL_CLOSE_RQU, (object)p);
            m.seq = Seq;
            base.PostMsg(m, base.Address);

        }
        /// <summary>
        /// Passes the device's channel close request to the Push job as CMD_PUSH_CHANNEL_CLOSE_REQ,
        /// with the channel number narrowed to int in iData1.
        /// </summary>
        private void msg_OnIptPushChannelCloseRequest(TscDevice device, long PushChannelNumber, byte Seq)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                
                MyTSCDeviceName = device.device_properties.devicename;

                DevLogWrite(device, eTLevel.NORMAL, eEventID.Not_Defined, "device_OnIptPushChannelCloseRequest:" + device.device_properties.devicename + " Channel-Number:" + PushChannelNumber);
                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                if (result)
                {
                    Log("PushJob:Found");
                    Msg msg_ = new Msg(eCommandID.CMD_PUSH_CHANNEL_CLOSE_REQ);

                    msg_.seq = Seq;
                    msg_.iData1 = (int)PushChannelNumber;

                    msg_.JobId = device.device_status.Push.JobID;

                    Log("Send:Message:Push_ChannelClose_Request:To:PushJob");

                    bool b = IDeviceMsg.ProcessMsg(msg_);

                    if (b)
                    {
                        Log("Remove:PushJob");
                        JobDirectory.Remove(device.device_status.Push.JobID);
                    }
                }
                else
                {
                    Log("PushJob:NoFound:Error");
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }

        /// <summary>
        /// Queues the device's acknowledgement of a pushed data block, keeping every field for
        /// msg_OnIptPushDataTransferResponse.
        /// </summary>
        private void device_OnIptPushDataTransferResponse(TscDevice device, int response, int status, int blockNumber, long channelNumber, int dataSourceId, byte Seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_OnIptPushDataTransferResponse p = new MsgParam_OnIptPushDataTransferResponse();
            p.device = device;
            p.response = response;
            p.status = status;
            p.blockNumber = blockNumber;
            p.channelNumber = channelNumber;
            p.dataSourceId = dataSourceId;

            Msg m = new Msg(eCommandID.CMD_IPT_PUSH_DATA_TRANSFER_RSP, (object)p);
            m.seq = Seq;
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Passes the acknowledgement to the Push job as CMD_DB_PUSHDATATRANSFER_RSP. Status, block
        /// number, channel number, data source ID and response code go into iData1 to iData5, in
        /// that order.
        /// </summary>
        private void msg_OnIptPushDataTransferResponse(TscDevice device, int response, int status, int blockNumber, long channelNumber, int dataSourceId,byte Seq)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                
                MyTSCDeviceName = device.device_properties.devicename;

                DevLogWrite(device, eTLevel.NORMAL, eEventID.Not_Defined, "device_OnIptPushDataTransferResponse:" +
                                            device.device_properties.devicename + " Channel-Number:" + channelNumber + " DataSrc-ID:" + dataSourceId + " Status:" + status +
                                            " BlockNumber:" + blockNumber);
                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                if (result)
                {
                    Log("PushJob:Found");
                    Msg msg_ = new Msg(eCommandID.CMD_DB_PUSHDATATRANSFER_RSP);
                    msg_.seq = Seq;
                    msg_.iData1 = status;
                    msg_.iData2 = blockNumber;
                    msg_.iData3 = (int)channelNumber;
                    msg_.iData4 = dataSourceId;
                    msg_.iData5 = response;
                    msg_.JobId = device.device_status.Push.JobID;

                    Log("Send:Message:msg_OnIptPushDataTransferResponse:To:PushJob");

                    bool b = IDeviceMsg.ProcessMsg(msg_);
                    if (b)
                    {
                        Log("Remove:PushJob");
                        JobDirectory.Remove(device.device_status.Push.JobID);
                    }                   
                }
                else
                {
                    Log("PushJob:NoFound:Error");
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }

        /// <summary>
        /// Queues a data block pushed by the device. The byte array is stored by reference, so the
        /// same array object reaches the Push job.
        /// </summary>
        private void device_OnIptPushDataTransferRequest(TscDevice device, int status, int blockNumber, long channelNumber, int dataSourceId, int ArraySize, byte[] dataBlock, byte Seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;
  
            MsgParam_OnIptPushDataTransferRequest p = new MsgParam_OnIptPushDataTransferRequest();
            p.device = device;
            p.status = status;
            p.blockNumber = blockNumber;
            p.channelNumber = channelNumber;
            p.dataSourceId = dataSourceId;
            p.ArraySize = ArraySize;
            p.dataBlock = dataBlock;

            Msg m = new Msg(eCommandID.CMD_IPT_PUSH_DATA_TRANSFER_RQU, (object)p);
            m.seq = Seq;
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Delivers the pushed block to the Push job as CMD_PUSH_DATA_REC_RSP. The numeric fields
        /// use the same slots as the acknowledgement, except that iData5 holds ArraySize instead of
        /// a response code; the block itself goes in dataBlock.
        /// </summary>
        private void msg_OnIptPushDataTransferRequest(TscDevice device, int status, int blockNumber, long channelNumber, int dataSourceId, int ArraySize, byte[] dataBlock, byte Seq)
        {
   
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                
                MyTSCDeviceName = device.device_properties.devicename;

                DevLogWrite(device, eTLevel.NORMAL, eEventID.Not_Defined, "device_OnIptPushDataTransferRequest:" +
                                            device.device_properties.devicename + " Channel-Number:" + channelNumber + " DataSrc-ID:" + dataSourceId + " Status:" + status +
                                            " ArraySize:" + ArraySize);

                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                if (result)
                {
                    Log("PushJob:Found");

                    Msg msg_ = new Msg(eCommandID.CMD_PUSH_DATA_REC_RSP);

                    msg_.seq = Seq;
                    msg_.iData1 = status;
                    msg_.iData2 = blockNumber;
                    msg_.iData3 = (int)channelNumber;
                    msg_.iData4 = dataSourceId;
                    msg_.iData5 = ArraySize;
                    msg_.dataBlock = dataBlock;

                    msg_.JobId = device.device_status.Push.JobID;

                    Log("Send:Message:msg_OnIptPushDataTransferRequest:To:PushJob");

                    bool b = IDeviceMsg.ProcessMsg(msg_);
                    if (b)
                    {
                        Log("Remove:PushJob");
                        JobDirectory.Remove(device.device_status.Push.JobID);
                    }

                }
                else
                {
                    Log("PushJob:NoFound:Error");
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }

        /// <summary>
        /// Queues a channel open request with the target description and the acknowledgement
        /// timeout.
        /// </summary>
        private void device_OnIptPushChannelOpenRequest(TscDevice device, PushTargetNameReq target, int ackTimeout, byte Seq)
        {

            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_IptPushChannelOpenRequest p = new MsgParam_IptPushChannelOpenRequest();
            p.device = device;
            p.ackTimeout = ackTimeout;
            p.target = target;

            Msg m = new Msg(eCommandID.CMD_IPT_PUSH_CHANNEL_OPEN_RQU, (object)p);
            m.seq = Seq;
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Passes a channel open request to the Push job. The debug line reads every target field,
        /// so target must not be null when this runs.
        /// </summary>
        private void msg_OnIptPushChannelOpenRequest(TscDevice device, PushTargetNameReq target, int ackTimeout, byte Seq)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                
                MyTSCDeviceName = device.device_properties.devicename;

                DevLogWrite(device, eTLevel.NORMAL, eEventID.Not_Defined, "device_OnIptPushChannelOpenRequest:" +
                                            device.device_properties.devicename + " ackTimeout:" + ackTimeout + " targetName:" + target.targetName +
                                            " version:" + target.version + " number:" + target.number + " account:" + target.account + " deviceId:" + target.deviceId);

                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                if (result)
                {

                    Log("PushJob:Found");

                    // The job gets the acknowledgement timeout in iData1, the target name in
                    // sData, and the version, number, account and device ID in sData1 to sData4.
                    Msg msg_ = new Msg(eCommandID.CMD_PUSH_CHANNEL_OPEN_REQ);

                    msg_.seq = Seq;
                    msg_.iData1 = ackTimeout;
                    msg_.sData = target.targetName;
                    msg_.sData1 = target.version;
                    msg_.sData2 = target.number;
                    msg_.sData3 = target.account;
                    msg_.sData4 = target.deviceId;

                    msg_.JobId = device.device_status.Push.JobID;

                    Log("Send:Message:Push_ChannelOpen_Request:To:PushJob");

                    bool b = IDeviceMsg.ProcessMsg(msg_);

                    if (b)
                    {
                        Log("Remove:PushJob");
                        JobDirectory.Remove(device.device_status.Push.JobID);
                    }
                }
                else
                {
                    Log("PushJob:NoFound:Error");
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }

        /// <summary>
        /// Unknown-command replies are queued only while the device is logged in. One arriving
        /// before login, or after the close cleared the flag, is dropped here.
        /// </summary>
        private void device_OnIptUnknownCommandResponse(TscDevice device, int unknownRequestCommand, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptUnknownCommandResponse p = new MsgParam_IptUnknownCommandResponse();
                p.device = device;
                p.ukncmd = unknownRequestCommand;
                p.seq = seq;
                
                Msg m = new Msg(eCommandID.CMD_ON_IPT_UNKNOWN_COMMAND_RESPONSE, (object)p);
                base.PostMsg(m, base.Address);
            }
 
        }
        /// <summary>
        /// Decides what to do when the device reports that it does not know a command this node
        /// sent it. Rejected identifier or firmware requests, traceroute, the listed unsupported
        /// commands and the version-downgrade group close the connection. Rejected maintenance,
        /// firmware-response and IP statistic exchanges only stop their response timers, whose
        /// timeout would otherwise close the device. Connection open and close messages and any
        /// unlisted code are ignored.
        /// </summary>
        private void msg_OnIptUnknownCommandResponse(TscDevice device, int unknownRequestCommand, byte seq)
        { 
            switch (unknownRequestCommand)
                {
                    case (int)eMsgConstants.IPT_DEVICE_IDENTIFIER_REQUEST:
                    case (int)eMsgConstants.IPT_DEVICE_FIRMWARE_REQUEST:
                    case (int)eMsgConstants.IPT_TRACEROUTE_REQUEST:
                        device.Close();
                        return;
                    case (int)eMsgConstants.IPT_MAINTENANCE_REQUEST:
                        // The maintenance timer is stopped here, so msg_ResponseTimer_OnTimeOut
                        // will not close the device for it. No CMD_GATEWAY_DEVICEMAINWIN reaches
                        // the database on this path either.
                        ClearResponseTimeoutTimer((ResponseTimer)device.device_status.IptMaintenanceStatus.ResponseTimer);
                        return;
                    case (int)eMsgConstants.IPT_DEVICE_FIRMWARE_RESPONSE:
                        ClearResponseTimeoutTimer((ResponseTimer)device.device_status.InfoCmdStatus.FW_ResponseTimer);
                        return;
                    case (int)eMsgConstants.IPT_DEVICE_IDENTIFIER_RESPONSE:
                        // A device of type "12" keeps its connection when it rejects the
                        // identifier response; every other type is closed.
                        if (device.device_properties.type == ((int)TscDeviceController.eDeviceType.UNI).ToString())
                            return;  //mature legacy HW
                        device.Close(); 
                        return;
                    case (int)eMsgConstants.IPT_IP_STATISTIC_RESPONSE:
                       ClearResponseTimeoutTimer((ResponseTimer)device.device_status.InfoCmdStatus.IP_ResponseTimer);
                        return;
                    //---- unsupported V20 commands
                    case (int)eMsgConstants.IPT_PUBLIC_LOGIN_REQUEST:                       
                    case (int)eMsgConstants.IPT_PUBLIC_LOGIN_RESPONSE:
                    case (int)eMsgConstants.IPT_SCRAMBLED_LOGIN_REQUEST:                   
                    case (int)eMsgConstants.IPT_SCRAMBLED_LOGIN_RESPONSE:
                    case (int)eMsgConstants.IPT_IP_STATISTIC_REQUEST:
                    case (int)eMsgConstants.IPT_NETWORK_STATUS_REQUEST:
                    case (int)eMsgConstants.IPT_PROTOCOL_VERSION_REQUEST:
                    case (int)eMsgConstants.IPT_DEVICE_AUTHENTICATION_REQUEST:                    
                        device.Close();
                        return;
                    //---- version downgrade    
                    case (int)eMsgConstants.IPT_NEW_MAINTENANCE_WINDOW:                     
                    case (int)eMsgConstants.IPT_NEW_MAINTENANCE_WINDOW_RESPONSE:
                    case (int)eMsgConstants.IPT_LOST_MESSAGE_RECOVERY:
                        device.Close(); return; 
                    //---- ignore    
                    case (int)eMsgConstants.IPT_CONNECTION_OPEN_REQUEST:
                    case (int)eMsgConstants.IPT_CONNECTION_OPEN_RESPONSE:
                    case (int)eMsgConstants.IPT_CONNECTION_CLOSE_REQUEST:
                    case (int)eMsgConstants.IPT_CONNECTION_CLOSE_RESPONSE:
                    // default shares this branch, so any command code not listed above leaves the
                    // connection as it is.
                    default:
                        return; 
                }
        }

        /// <summary>
        /// Queues a traceroute response, for logged-in devices only.
        /// </summary>
        private void device_OnIptTracerouteResponse(TscDevice device, int TracerouteIndex, int HopCounter, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptTracerouteResponse p = new MsgParam_IptTracerouteResponse();
                p.device = device;
                p.TracerouteIndex = TracerouteIndex;
                p.HopCounter = HopCounter;
                p.seq = seq;

                Msg m = new Msg(eCommandID.CMD_ON_IPT_TRACEROUTE_RESPONSE, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Traceroute responses are only logged at VERBOSE; nothing is sent back and no timer is
        /// touched.
        /// </summary>
        private void msg_OnIptTracerouteResponse(TscDevice device, int TracerouteIndex, int HopCounter, byte seq)
        {
            DevLogWrite(device, eTLevel.VERBOSE, eEventID.Not_Defined, "IptTracerouteResponse is not implemented", device.device_properties.devicename);
        }

        /// <summary>
        /// Queues a traceroute request with its link, index, hop counter and channel number, again
        /// only for logged-in devices.
        /// </summary>
        private void device_OnIptTracerouteRequest(TscDevice device, int IPTLink, int TracerouteIndex, int HopCounter, int PushChannelNumber, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptTracerouteRequest p = new MsgParam_IptTracerouteRequest();
                p.device = device;
                p.IPTLink = IPTLink;
                p.TracerouteIndex = TracerouteIndex;
                p.HopCounter = HopCounter;
                p.PushChannelNumber = PushChannelNumber;
                p.seq = seq;

                Msg m = new Msg(eCommandID.CMD_ON_IPT_TRACEROUTE_REQUEST, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// The request is logged and left unanswered. The IP statistic, authentication and network
        /// status requests, by contrast, are answered with an unknown-command response.
        /// </summary>
        private void msg_OnIptTracerouteRequest(TscDevice device, int IPTLink, int TracerouteIndex, int HopCounter, int PushChannelNumber, byte seq)
        {
            DevLogWrite(device, eTLevel.VERBOSE, eEventID.Not_Defined, "IptTracerouteRequest is not implemented", device.device_properties.devicename);
        }

        /// <summary>
        /// Queues an IP statistic request from a logged-in device.
        /// </summary>
        private void device_OnIptIPStatisticRequest(TscDevice device, int cmd, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptIPStatisticRequest p = new MsgParam_IptIPStatisticRequest();
                p.device = device;
                p.cmd = cmd;
                p.seq = seq;
                
                Msg m = new Msg(eCommandID.CMD_ON_IPT_IPSTATISTIC_REQUEST, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Answers with an unknown-command response that carries the request's sequence number and
        /// echoes its cmd value.
        /// </summary>
        private void msg_OnIptIPStatisticRequest(TscDevice device, int cmd, byte seq)
        {
            //not implemented
            TscDeviceMsg_IptUnknownCommandResponse Msg = new TscDeviceMsg_IptUnknownCommandResponse(seq);
            Msg.unknownRequestCommand.val = cmd;
            device.SendMsg(Msg);
        }

        /// <summary>
        /// Queues the device's request for this node's identifier.
        /// </summary>
        private void device_OnIptDeviceIdentifierRequest(TscDevice device, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptDeviceIdentifierRequest p = new MsgParam_IptDeviceIdentifierRequest();
                p.device = device;
                p.seq = seq;
                
                Msg m = new Msg(eCommandID.CMD_ON_IPT_DEV_IDENTIFIER_REQUEST, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Replies with this product's name from TSC_Version, using the request's sequence number.
        /// </summary>
        private void msg_OnIptDeviceIdentifierRequest(TscDevice device, byte seq)
        {
            TscTypes.TSC_Version Version = new TSC_Version();
            TscDeviceMsg_IptDeviceIdentifierResponse Msg = new TscDeviceMsg_IptDeviceIdentifierResponse(seq);
            Msg.deviceID = Version.getProductName();
            device.SendMsg(Msg);
        }

        /// <summary>
        /// Queues the device's time request.
        /// </summary>
        private void device_OnIptDeviceTimeRequest(TscDevice device, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptDeviceTimeRequest p = new MsgParam_IptDeviceTimeRequest();
                p.device = device;
                p.seq = seq;
                
                Msg m = new Msg(eCommandID.CMD_ON_IPT_DEV_TIME_REQUEST, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Replies with the current UTC time as whole seconds since the Unix epoch. The tick
        /// difference, in 100-nanosecond units, is wrapped in a TimeSpan so that TotalSeconds can
        /// be read from it.
        /// </summary>
        private void msg_OnIptDeviceTimeRequest(TscDevice device, byte seq)
        {
            DateTime RefTime = new DateTime(1970, 1, 1, 0, 0, 0);
            DateTime Time = DateTime.Now.ToUniversalTime();
            Int64 RetVal = Time.Ticks - RefTime.Ticks;
            TimeSpan ToBeReturned = new TimeSpan(RetVal);

            TscDeviceMsg_IptDeviceTimeResponse Msg = new TscDeviceMsg_IptDeviceTimeResponse(seq);
            // TotalSeconds is fractional and the int cast truncates it, so 59.9 seconds would be
            // sent as 59.
            Msg.time.val = (int)ToBeReturned.TotalSeconds;
            device.SendMsg(Msg);
        }

        /// <summary>
        /// Queues the device's firmware request.
        /// </summary>
        private void device_OnIptDeviceFirmwareRequest(TscDevice device, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptDeviceFirmwareRequest p = new MsgParam_IptDeviceFirmwareRequest();
                p.device = device;
                p.seq = seq;
                
                Msg m = new Msg(eCommandID.CMD_ON_IPT_DEV_FIRMWARE_REQUEST, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Replies with this product's version string from TSC_Version.
        /// </summary>
        private void msg_OnIptDeviceFirmwareRequest(TscDevice device, byte seq)
        {
            TscTypes.TSC_Version Version = new TSC_Version();
            TscDeviceMsg_IptDeviceFirmwareResponse Msg = new TscDeviceMsg_IptDeviceFirmwareResponse(seq);
            Msg.version = Version.getProductVersion();
            device.SendMsg(Msg);
        }

        /// <summary>
        /// Queues an authentication request from a logged-in device.
        /// </summary>
        private void device_OnIptDeviceAuthenticationRequest(TscDevice device, int cmd, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptDeviceAuthenticationRequest p = new MsgParam_IptDeviceAuthenticationRequest();
                p.device = device;
                p.cmd = cmd;
                p.seq = seq;
                
                Msg m = new Msg(eCommandID.CMD_ON_IPT_DEV_AUTHEN_REQUEST, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        private void msg_OnIptDeviceAuthenticationRequest(TscDevice device, int cmd, byte seq)
        {
            //not implemented
            TscDeviceMsg_IptUnknownCommandResponse Msg = new TscDeviceMsg_IptUnknownCommandResponse(seq);
            Msg.unknownRequestCommand.val = cmd;
            device.SendMsg(Msg);
        }

        /// <summary>
        /// Queues a network status request from a logged-in device.
        /// </summary>
        private void device_OnIptNetworkStatusRequest(TscDevice device, int cmd, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptNetworkStatusRequest p = new MsgParam_IptNetworkStatusRequest();
                p.device = device;
                p.cmd = cmd;
                p.seq = seq;
                
                Msg m = new Msg(eCommandID.CMD_ON_IPT_NETWORK_STATUS_REQUEST, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        private void msg_OnIptNetworkStatusRequest(TscDevice device, int cmd, byte seq)
        {
            //not implemented; return "unknown command"
            TscDeviceMsg_IptUnknownCommandResponse Msg = new TscDeviceMsg_IptUnknownCommandResponse(seq);
            Msg.unknownRequestCommand.val = cmd;
            device.SendMsg(Msg);
        }

        /// <summary>
        /// Writes one log line while holding LogLock. With a device, the device's own trace setting
        /// is passed as the filtering level; with null, the node's configured TraceLevel is used
        /// instead. DeviceName defaults to null, so callers that leave it out log without a gate
        /// name.
        /// </summary>
        public void DevLogWrite(TscDevice device, eTLevel Level, eEventID EventID, string sMessage, string DeviceName = null, int iGateStatus = -1, int iCode1 = 0)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(LogLock, ref lockTaken);

                if (device != null )
                {
                    // The device's trace value is passed first, so the logger filters this entry
                    // against the device's own setting.
                    DevCntrLog.LogWrite((eTLevel)device.device_properties.trace, Level, EventID, sMessage, DeviceName, myConfiguration.NodeName, iGateStatus, iCode1);
                }
                else
                {
                    DevCntrLog.LogWrite((eTLevel)myConfiguration.TraceLevel, Level, EventID, sMessage, DeviceName, myConfiguration.NodeName, iGateStatus, iCode1);
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(LogLock);
            }
        }

        /// <summary>
        /// Sets the logger's device level to DevTraceLevel and then writes. The level is not
        /// restored afterwards, so it stays in the logger for later writes.
        /// </summary>
        public void DevLogWrite(int DevTraceLevel, eTLevel Level, eEventID EventID, string sMessage, string DeviceName, int iGateStatus = -1, int iCode1 = 0)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(LogLock, ref lockTaken);

                DevCntrLog.UpdateDeviceLogLevel((eTLevel)DevTraceLevel);
                DevCntrLog.LogWrite(Level, EventID, sMessage, DeviceName, myConfiguration.NodeName, iGateStatus, iCode1);
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(LogLock);
            }
        }

        private void device_OnTscDeviceLog(TscDevice device, TscTypes.eTLevel Level, TscTypes.eEventID EventID, string sMessage, string DeviceName, int iGateStatus, int iCode1)
        {
            //--- use device log properties !
            DevLogWrite(device, Level, EventID, sMessage, DeviceName, iGateStatus, iCode1);
        }

        /// <summary>
        /// Queues a watchdog request from a logged-in device.
        /// </summary>
        private void device_OnIptWtgRequest(TscDevice device, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptWtgRequest p = new MsgParam_IptWtgRequest();
                p.device = device;
                p.seq = seq;

                Msg m = new Msg(eCommandID.CMD_ON_IPT_WTG_REQUEST, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// A watchdog request counts as a watchdog: msg_OnWatchdog restarts the timer and notifies
        /// the database before the response, with the same sequence number, goes back.
        /// </summary>
        private void msg_OnIptWtgRequest(TscDevice device, byte seq)
        {
            msg_OnWatchdog(device);

            TscDeviceMsg_IptWtgResponse Msg = new TscDeviceMsg_IptWtgResponse(seq);

            device.SendMsg(Msg);
        }

        /// <summary>
        /// Queues a protocol version request from a logged-in device.
        /// </summary>
        private void device_OnIptProtocolVersionRequest(TscDevice device, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MsgParam_IptProtocolVersionRequest p = new MsgParam_IptProtocolVersionRequest();
                p.device = device;
                p.seq = seq;

                Msg m = new Msg(eCommandID.CMD_ON_IPT_PROTOCOL_VERSION_REQUEST, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        private void msg_OnIptProtocolVersionRequest(TscDevice device, byte seq)
        {
            // LoggedIn is checked again because msg_OnClose may have cleared it between queuing
            // and handling. The reply carries response 0.
            if (device.device_status.LoggedIn)
            {
                TscDeviceMsg_IptProtocolVersionResponse Msg = new TscDeviceMsg_IptProtocolVersionResponse(seq);
                Msg.response.val = 0;

                device.SendMsg(Msg);
            }
        }

        /// <summary>
        /// Statistics reply with the receive and transmit counters each split into two parts. Like
        /// the other information responses below, it is queued only while the device is logged in.
        /// </summary>
        private void device_OnIPSTATRSP(TscDevice device, int IP_RX_HB, int IP_RX_LB, int IP_TX_HB, int IP_TX_LB)
        {
            if (device.device_status.LoggedIn)
            {
                MyTSCDeviceName = device.device_properties.devicename;

                MsgParam_IPSTATRSP p = new MsgParam_IPSTATRSP();
                p.device = device;
                p.IP_RX_HB = IP_RX_HB;
                p.IP_RX_LB = IP_RX_LB;
                p.IP_TX_HB = IP_TX_HB;
                p.IP_TX_LB = IP_TX_LB;

                Msg m = new Msg(eCommandID.CMD_ON_IPSTATRSP, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Stops the IP statistic response timer and records the counters as a VERBOSE
        /// Gateway_IP_Statistic entry in the database log; nothing else changes.
        /// </summary>
        private void msg_OnIPSTATRSP(TscDevice device, int IP_RX_HB, int IP_RX_LB, int IP_TX_HB, int IP_TX_LB)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            ClearResponseTimeoutTimer((ResponseTimer)device.device_status.InfoCmdStatus.IP_ResponseTimer);

                //--- write LogEntry (SQL LogEntry table )
                LogEntry logEntry = new LogEntry();
                logEntry.Module = (int)eModuleID.Device;
                logEntry.ConnectionStatus = -1;
                logEntry.EventID = (int)eEventID.Gateway_IP_Statistic;
                logEntry.GateName = device.device_properties.devicename;
                logEntry.GateStatus = -1;
                logEntry.GatewayStatus = -1;
                logEntry.Module = (int)eModuleID.Device;
                logEntry.TraceLevel = (int)eTLevel.VERBOSE;
                logEntry.Text = "IP Statistic: RX=" + ((UInt32)(IP_RX_HB * -1 + IP_RX_LB)).ToString() +
                                           " TX=" + ((UInt32)(IP_TX_HB * -1 + IP_TX_LB)).ToString();

                Msg dblog = new Msg(eCommandID.CMD_LOG_ENTRY, logEntry);
                base.PostMsg(dblog, "DBCTRL");
        }      

        /// <summary>
        /// Queues the protocol version reply of a logged-in device.
        /// </summary>
        private void device_OnPVERRSP(TscDevice device, int version)
        {
            if (device.device_status.LoggedIn)
            {
                MyTSCDeviceName = device.device_properties.devicename;

                MsgParam_PVERRSP p = new MsgParam_PVERRSP();
                p.device = device;
                p.version = version;

                Msg m = new Msg(eCommandID.CMD_ON_PVERRSP, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Stops the protocol version timer set at login, so its timeout no longer closes the
        /// device, and records the version in the database log.
        /// </summary>
        private void msg_OnPVERRSP(TscDevice device, int version)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            ClearResponseTimeoutTimer((ResponseTimer)device.device_status.InfoCmdStatus.PV_ResponseTimer);
            
                //--- write LogEntry (SQL LogEntry table )
                LogEntry logEntry = new LogEntry();
                logEntry.Module = (int)eModuleID.Device;
                logEntry.ConnectionStatus = -1;
                logEntry.EventID = (int)eEventID.Gateway_Protcolversion;
                logEntry.GateName = device.device_properties.devicename;
                logEntry.GateStatus = -1;
                logEntry.GatewayStatus = -1;
                logEntry.Module = (int)eModuleID.Device;
                logEntry.TraceLevel = (int)eTLevel.VERBOSE;
                logEntry.Text = "ProtocolVersion=" + version;

                Msg dblog = new Msg(eCommandID.CMD_LOG_ENTRY, logEntry);
                base.PostMsg(dblog, "DBCTRL");
        }

        /// <summary>
        /// Queues the firmware version reply of a logged-in device.
        /// </summary>
        private void device_OnFWVERRSP(TscDevice device, string version)
        {
            if (device.device_status.LoggedIn)
            {
                MyTSCDeviceName = device.device_properties.devicename;

                MsgParam_FWVERRSP p = new MsgParam_FWVERRSP();
                p.device = device;
                p.version = version;

                Msg m = new Msg(eCommandID.CMD_ON_FWVERRSP, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Stops the firmware timer and sends the version to the database twice: as
        /// CMD_NOTIFY_GATEWAY with name and version, and as a VERBOSE Gateway_Firmwareversion log
        /// entry.
        /// </summary>
        private void msg_OnFWVERRSP(TscDevice device, string version)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            ClearResponseTimeoutTimer((ResponseTimer)device.device_status.InfoCmdStatus.FW_ResponseTimer);
            
                Msg msg = new Msg(eCommandID.CMD_NOTIFY_GATEWAY, null);
                msg.data = device.device_properties.devicename;
                msg.data2 = version;
                base.PostMsg(msg, "DBCTRL");

                //--- write LogEntry (SQL LogEntry table )
                LogEntry logEntry = new LogEntry();
                logEntry.Module = (int)eModuleID.Device;
                logEntry.ConnectionStatus = -1;
                logEntry.EventID = (int)eEventID.Gateway_Firmwareversion;
                logEntry.GateName = device.device_properties.devicename;
                logEntry.GateStatus = -1;
                logEntry.GatewayStatus = -1;
                logEntry.Module = (int)eModuleID.Device;
                logEntry.TraceLevel = (int)eTLevel.VERBOSE;
                logEntry.Text = "FirmwareVersion=" + version;

                Msg dblog = new Msg(eCommandID.CMD_LOG_ENTRY, logEntry);
                base.PostMsg(dblog, "DBCTRL");
            
        }

        /// <summary>
        /// Queues the IPT statistics reply of a logged-in device.
        /// </summary>
        private void device_OnIptIPStatisticResponse(TscDevice device, int response, long IP_RX, long IP_TX, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MyTSCDeviceName = device.device_properties.devicename;

                MsgParam_IptIPStatisticResponse p = new MsgParam_IptIPStatisticResponse();
                p.device = device;
                p.response = response;
                p.IP_RX = IP_RX;
                p.IP_TX = IP_TX;
                p.seq = seq;

                Msg m = new Msg(eCommandID.CMD_ON_IPT_IPSTATISTIC_RESPONSE, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// IPT form of msg_OnIPSTATRSP. The response code is not logged, only the two counters.
        /// </summary>
        private void msg_OnIptIPStatisticResponse(TscDevice device, int response, long IP_RX, long IP_TX, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            ClearResponseTimeoutTimer((ResponseTimer)device.device_status.InfoCmdStatus.IP_ResponseTimer);

                //--- write LogEntry (SQL LogEntry table )
                LogEntry logEntry = new LogEntry();
                logEntry.Module = (int)eModuleID.Device;
                logEntry.ConnectionStatus = -1;
                logEntry.EventID = (int)eEventID.Gateway_IP_Statistic;
                logEntry.GateName = device.device_properties.devicename;
                logEntry.GateStatus = -1;
                logEntry.GatewayStatus = -1;
                logEntry.Module = (int)eModuleID.Device;
                logEntry.TraceLevel = (int)eTLevel.VERBOSE;
                // Each long counter is cast to UInt32, which keeps its low 32 bits. 4294967301 is
                // logged as 5, while values from 0 up to 4294967295 appear unchanged.
                logEntry.Text = "IP Statistic: RX=" + ((UInt32)IP_RX).ToString() +
                                           " TX=" + ((UInt32)IP_TX).ToString();

                Msg dblog = new Msg(eCommandID.CMD_LOG_ENTRY, logEntry);
                base.PostMsg(dblog, "DBCTRL");
           
        }

        /// <summary>
        /// Queues the IPT protocol version reply of a logged-in device.
        /// </summary>
        private void device_OnIptProtocolVersionResponse(TscDevice device, int response, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MyTSCDeviceName = device.device_properties.devicename;

                MsgParam_IptProtocolVersionResponse p = new MsgParam_IptProtocolVersionResponse();
                p.device = device;
                p.response = response;
                p.seq = seq;

                Msg m = new Msg(eCommandID.CMD_ON_IPT_PROTOCOL_VERSION_RESPONSE, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// OnRecvMsg passes the reply's response field into version, so the logged ProtocolVersion
        /// value is that field.
        /// </summary>
        private void msg_OnIptProtocolVersionResponse(TscDevice device, int version, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            ClearResponseTimeoutTimer((ResponseTimer)device.device_status.InfoCmdStatus.PV_ResponseTimer);
            
                //--- write LogEntry (SQL LogEntry table )
                LogEntry logEntry = new LogEntry();
                logEntry.Module = (int)eModuleID.Device;
                logEntry.ConnectionStatus = -1;
                logEntry.EventID = (int)eEventID.Gateway_Protcolversion;
                logEntry.GateName = device.device_properties.devicename;
                logEntry.GateStatus = -1;
                logEntry.GatewayStatus = -1;
                logEntry.Module = (int)eModuleID.Device;
                logEntry.TraceLevel = (int)eTLevel.VERBOSE;
                logEntry.Text = "ProtocolVersion=" + version;

                Msg dblog = new Msg(eCommandID.CMD_LOG_ENTRY, logEntry);
                base.PostMsg(dblog, "DBCTRL");
            
        }

        /// <summary>
        /// Queues the IPT firmware reply of a logged-in device.
        /// </summary>
        private void device_OnIptDeviceFirmwareResponse(TscDevice device, string version, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MyTSCDeviceName = device.device_properties.devicename;

                MsgParam_IptDeviceFirmwareResponse p = new MsgParam_IptDeviceFirmwareResponse();
                p.device = device;
                p.version = version;
                p.seq = seq;

                Msg m = new Msg(eCommandID.CMD_ON_IPT_DEV_FIRMWARE_RESPONSE, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Same handling as msg_OnFWVERRSP: the firmware timer stops, and the version goes to the
        /// database as a notification and as a log entry.
        /// </summary>
        private void msg_OnIptDeviceFirmwareResponse(TscDevice device, string version, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            ClearResponseTimeoutTimer((ResponseTimer)device.device_status.InfoCmdStatus.FW_ResponseTimer);
            
                Msg msg = new Msg(eCommandID.CMD_NOTIFY_GATEWAY, null);
                msg.data = device.device_properties.devicename;
                msg.data2 = version;
                base.PostMsg(msg, "DBCTRL");

                //--- write LogEntry (SQL LogEntry table )
                LogEntry logEntry = new LogEntry();
                logEntry.Module = (int)eModuleID.Device;
                logEntry.ConnectionStatus = -1;
                logEntry.EventID = (int)eEventID.Gateway_Firmwareversion;
                logEntry.GateName = device.device_properties.devicename;
                logEntry.GateStatus = -1;
                logEntry.GatewayStatus = -1;
                logEntry.Module = (int)eModuleID.Device;
                logEntry.TraceLevel = (int)eTLevel.VERBOSE;
                logEntry.Text = "FirmwareVersion=" + version;

                Msg dblog = new Msg(eCommandID.CMD_LOG_ENTRY, logEntry);
                base.PostMsg(dblog, "DBCTRL");
        }

        /// <summary>
        /// A logout response takes the logout request path. It is queued as CMD_ON_LOGOUTRQU with
        /// the response code as Reason, so msg_OnLOGOUTRQU closes the device whatever the code is.
        /// </summary>
        private void device_OnIptLogoutResponse(TscDevice device, int response, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_LOGOUTRQU p = new MsgParam_LOGOUTRQU();
            p.device = device;
            p.Reason = response;

            Msg m = new Msg(eCommandID.CMD_ON_LOGOUTRQU, (object)p);
            base.PostMsg(m, base.Address);
        }

        /// <summary>
        /// Queued under CMD_IPT_NEW_MAINTENANCE_WINDOW_RESPONSE, which OnRecvMsg maps to
        /// msg_OnIptMaintenanceResponse. Replies from devices that are not logged in are dropped.
        /// </summary>
        private void device_OnIptMaintenanceResponse(TscDevice device, int response, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MyTSCDeviceName = device.device_properties.devicename;

                MsgParam_IptMaintenanceResponse p = new MsgParam_IptMaintenanceResponse();
                p.device = device;
                p.response = response;
                p.seq = seq;

                Msg m = new Msg(eCommandID.CMD_IPT_NEW_MAINTENANCE_WINDOW_RESPONSE, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Ends a maintenance request sent by CMD_ON_SINGLE_MAINT_WINDOW.
        /// </summary>
        private void msg_OnIptMaintenanceResponse(TscDevice device, int response, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            // Any answer stops the maintenance timer. Only IPT_RSP_OK makes the database record
            // the interval that was stored on the device when the request was sent; any other code
            // is dropped without a log line.
            ClearResponseTimeoutTimer((ResponseTimer)device.device_status.IptMaintenanceStatus.ResponseTimer);
            
                if (response == (int)eRspMsgConstants.IPT_RSP_OK)
                {
                    Msg msg = new Msg(eCommandID.CMD_GATEWAY_DEVICEMAINWIN, device.device_status.IptMaintenanceStatus.interval);
                    msg.data = device.device_properties.devicename;

                    base.PostMsg(msg, "DBCTRL");
                }
        }

        /// <summary>
        /// Queues the device's answer to a connection close, whatever the login state.
        /// </summary>
        private void device_OnIptConnectionCloseResponse(TscDevice device, int response, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_IptConnectionCloseResponse p = new MsgParam_IptConnectionCloseResponse();
            p.device = device;
            p.response = response;
            p.seq = seq;

            Msg m = new Msg(eCommandID.CMD_ON_IPT_CONNECTION_CLOSE_RESPONSE, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Routes the answer to the side that is disconnecting: the CS job when only
        /// CS.disc_inProgress is set, the LL job when only LL.disc_inProgress is set. With both
        /// flags set neither job hears of it, and with neither set the answer is dropped.
        /// </summary>
        private void msg_OnIptConnectionCloseResponse(TscDevice device, int response, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            if (device.device_status.CS.disc_inProgress)
            {
                if (device.device_status.LL.disc_inProgress == false)
                {
                    IDeviceJob IDeviceMsg;
                    bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                    if (result)
                    {
                        // The response code travels as the message object of CMD_CS_CLOSERSP, for
                        // both sides.
                        Msg msg = new Msg(eCommandID.CMD_CS_CLOSERSP, response);
                        bool b = IDeviceMsg.ProcessMsg(msg);
                        if (b)
                        {
                            JobDirectory.Remove(IDeviceMsg.JobId);
                        }
                    }
                }
            }
            else
            {
                if (device.device_status.LL.disc_inProgress)
                {
                    IDeviceJob IDeviceMsg;
                    bool result = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsg);
                    if (result)
                    {
                        Msg msg = new Msg(eCommandID.CMD_CS_CLOSERSP, response);
                        bool b = IDeviceMsg.ProcessMsg(msg);
                        if (b)
                        {
                            JobDirectory.Remove(IDeviceMsg.JobId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queues a connection close requested by the device.
        /// </summary>
        private void device_OnIptConnectionCloseRequest(TscDevice device, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_IptConnectionCloseRequest p = new MsgParam_IptConnectionCloseRequest();
            p.device = device;
            p.seq = seq;

            Msg m = new Msg(eCommandID.CMD_ON_IPT_CONNECTION_CLOSE_REQUEST, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Passes a close request from the device as CMD_DISCONRQU, with its sequence number, to
        /// the CS job. It also goes to the LL job unless the device was disconnected because a node
        /// went down. Each job is removed if it reports completion.
        /// </summary>
        private void msg_OnIptConnectionCloseRequest(TscDevice device, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            IDeviceJob IDeviceMsg;
            bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
            if (result)
            {
                Msg msg = new Msg(eCommandID.CMD_DISCONRQU);
                msg.seq = seq;
                bool b = IDeviceMsg.ProcessMsg(msg);
                if (b)
                {
                    JobDirectory.Remove(IDeviceMsg.JobId);
                }
            }

            // DisconectByNodeDown is set by msg_OnCleanConnectionsByNodeDown, which may post its
            // own CMD_DEV_DEVALERT_LL alert for the LL side.
            if (device.device_status.DisconectByNodeDown == false)
            {
                result = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsg);
                if (result)
                {
                    Msg msg = new Msg(eCommandID.CMD_DISCONRQU);
                    msg.seq = seq;
                    bool b = IDeviceMsg.ProcessMsg(msg);
                    if (b)
                    {
                        JobDirectory.Remove(IDeviceMsg.JobId);
                    }
                }
            }
            
        }

        /// <summary>
        /// Queues the device's answer to a connection open.
        /// </summary>
        private void device_OnIptConnectionOpenResponse(TscDevice device, int response, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_IptConnectionOpenResponse p = new MsgParam_IptConnectionOpenResponse();
            p.device = device;
            p.response = response;
            p.seq = seq;

            Msg m = new Msg(eCommandID.CMD_ON_IPT_CONNECTION_OPEN_RESPONSE, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Routes the answer by the connect_inProgress flags. Only CS set, or both set, sends it to
        /// the CS job; only LL set sends it to the LL job; neither set drops it. In the CS
        /// branches, a CS job ID of 0 also drops it.
        /// </summary>
        private void msg_OnIptConnectionOpenResponse(TscDevice device, int response, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            if (device.device_status.CS.connect_inProgress && device.device_status.LL.connect_inProgress == false)
            {
                #region MyRegion
                if (device.device_status.CS.JobID == 0)
                {
                    return;
                }
                #endregion

                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                if (result)
                {
                    // The response code is the object of CMD_CS_ACKCONRQ, the same command the LL
                    // job receives in the next branch.
                    Msg msg = new Msg(eCommandID.CMD_CS_ACKCONRQ, response);
                    bool b = IDeviceMsg.ProcessMsg(msg);
                    if (b)
                    {
                        JobDirectory.Remove(IDeviceMsg.JobId);
                    }
                }
            }
            else if (device.device_status.LL.connect_inProgress && device.device_status.CS.connect_inProgress == false)
            {
                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsg);
                if (result)
                {
                    Msg msg = new Msg(eCommandID.CMD_CS_ACKCONRQ, response);
                    bool ok = IDeviceMsg.ProcessMsg(msg);
                    if (ok)
                    {
                        JobDirectory.Remove(IDeviceMsg.JobId);
                    }
                }
            }
            else if (device.device_status.CS.connect_inProgress && device.device_status.LL.connect_inProgress)
            {
                #region MyRegion
                if (device.device_status.CS.JobID == 0)
                {
                    return;
                }
                #endregion

                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                if (result)
                {
                    Msg msg = new Msg(eCommandID.CMD_CS_ACKCONRQ, response);
                    bool b = IDeviceMsg.ProcessMsg(msg);
                    if (b)
                    {
                        JobDirectory.Remove(IDeviceMsg.JobId);
                    }
                }
            }
        }

        /// <summary>
        /// Queues a connection open requested by the device, with the number it asks for.
        /// </summary>
        private void device_OnIptConnectionOpenRequest(TscDevice device, string number, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_IptConnectionOpenRequest p = new MsgParam_IptConnectionOpenRequest();
            p.device = device;
            p.number = number;
            p.seq = seq;

            Msg m = new Msg(eCommandID.CMD_ON_IPT_CONNECTION_OPEN_REQUEST, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Passes the request to the CS job as CMD_CONRQU, with the number in data and the sequence
        /// number on the message. Without a CS job it is dropped and the device gets no answer
        /// here.
        /// </summary>
        private void msg_OnIptConnectionOpenRequest(TscDevice device, string number, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            IDeviceJob IDeviceMsg;
            bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
            if (result)
            {
                Msg msg = new Msg(eCommandID.CMD_CONRQU, null);
                msg.data = number;
                msg.seq = seq;
                bool b = IDeviceMsg.ProcessMsg(msg);
                if (b)
                {
                    JobDirectory.Remove(IDeviceMsg.JobId);
                }
            }
        }

        /// <summary>
        /// Queues a logout request with its reason code.
        /// </summary>
        private void device_OnLOGOUTRQU(TscDevice device, int Reason)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_LOGOUTRQU p = new MsgParam_LOGOUTRQU();
            p.device = device;
            p.Reason = Reason;

            Msg m = new Msg(eCommandID.CMD_ON_LOGOUTRQU, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// The reason is not evaluated: every logout closes the connection, and the job cleanup is
        /// left to msg_OnClose.
        /// </summary>
        private void msg_OnLOGOUTRQU(TscDevice device, int Reason)
        {
           MyTSCDeviceName = device.device_properties.devicename;
           device.Close();
        }      

        /// <summary>
        /// Handles CMD_CLOSE, whose message object is the device itself.
        /// </summary>
        private void msg_Close(TscDevice device)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            device.Close();
        }

        /// <summary>
        /// Response Timeout Timer 
        /// </summary>
        public ResponseTimer SetUpResponseTimeoutTimer(TscDevice device, UInt64 JobId_, byte seq_, int interval)
        {
            // Starts a response timer that reports back through ResponseTimer_OnTimeOut with the
            // device, job ID and sequence number. interval is multiplied by 1000 before it reaches
            // Start, so the 30 used at login becomes 30000. A JobId_ of 0 marks a timer owned by
            // the controller, whose timeout closes the device; any other ID passes the timeout to
            // that job.
            MyTSCDeviceName = device.device_properties.devicename;

            ResponseTimer responseTimer = new ResponseTimer();
            ResponseTimerList.Add(responseTimer);
            responseTimer.OnTimeOut += new ResponseTimer.OnTimeOutDelegate(ResponseTimer_OnTimeOut);
            responseTimer.Start(device, JobId_, seq_, interval * 1000);
            return responseTimer;
        }

        /// <summary>
        /// Accepts null, so callers can pass a timer field that was never assigned. Otherwise it
        /// stops the timer, detaches the handler and drops the list reference. Detaching with a new
        /// delegate works because delegates for the same method and target compare equal. A second
        /// call for the same timer finds nothing left in the list.
        /// </summary>
        public void ClearResponseTimeoutTimer(ResponseTimer rspT)
        {
            if (rspT != null)
            {
                rspT.Stop();
                rspT.OnTimeOut -= new ResponseTimer.OnTimeOutDelegate(ResponseTimer_OnTimeOut);
                ResponseTimerList.Remove(rspT);
            }
        }

        /// <summary>
        /// Called by the timer. It only queues the timeout, so msg_ResponseTimer_OnTimeOut runs on
        /// the message thread under thisLock.
        /// </summary>
        private void ResponseTimer_OnTimeOut(TscDevice device, UInt64 JobId, byte SequenceNr, ResponseTimer TimerRef) 
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_ResponseTimerTimeOut p = new MsgParam_ResponseTimerTimeOut();
            p.device = device;
            p.JobId = JobId;
            p.SequenceNr = SequenceNr;
            p.TimerRef = TimerRef;

            Msg m = new Msg(eCommandID.CMD_ON_RSP_TIMEOUT, (object)p);
            base.PostMsg(m, base.Address);
        }
        private void msg_ResponseTimer_OnTimeOut(TscDevice device, UInt64 JobId, byte SequenceNr, ResponseTimer TimerRef)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                
                // A device that never logged in may have no name; an empty string keeps the log
                // text readable.
                if (device.device_properties.devicename != null)
                    MyTSCDeviceName = device.device_properties.devicename;
                else
                    MyTSCDeviceName = "";

                // JobId 0 marks the controller's own information or maintenance request. Its
                // timeout is logged, the timer is cleared, the device is closed and
                // CS.disc_inProgress is reset.
                if (JobId == 0)
                {
                    DevLogWrite(device, TscTypes.eTLevel.VERBOSE, TscTypes.eEventID.Not_Defined, "Device ResponseTimeout !!! Seq:" + SequenceNr + " Gate:" + MyTSCDeviceName, MyTSCDeviceName);

                    ClearResponseTimeoutTimer(TimerRef);
                    device.Close();
                    device.device_status.CS.disc_inProgress = false;
                }
                else
                {
                    // A job's timer is passed to that job as CMD_DEVRSPTIMEOUT with the sequence
                    // number. This branch leaves the timer in ResponseTimerList.
                    IDeviceJob IDeviceMsg;
                    bool result = JobDirectory.TryGetValue(JobId, out IDeviceMsg);
                    if (result)
                    {
                        Msg msg = new Msg(eCommandID.CMD_DEVRSPTIMEOUT, SequenceNr);
                        bool b = IDeviceMsg.ProcessMsg(msg);
                        if (b)
                        {
                            JobDirectory.Remove(IDeviceMsg.JobId);
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
           
        }

        /// <summary>
        /// Responsetimer for Dev_Cut wait response
        /// </summary>
        public DevCutResponseTimer SetUpDevCutResponseTimeoutTimer(string devicename, string OldNodename, int interval)
        {
            // Starts the wait for a cut confirmation from the node still serving the device. The
            // dictionary insert comes first: if a timer for this name exists, Add throws
            // ArgumentException before the new timer is wired or started, null is returned and the
            // existing entry stays as it was. interval is scaled by 1000, as for response timers.
            DevCutResponseTimer DevCutResponseTimer = new DevCutResponseTimer();
            try
            {
                DevCutResponseTimerList.Add(devicename, DevCutResponseTimer);
                DevCutResponseTimer.OnTimeOut += new DevCutResponseTimer.OnTimeOutDelegate(DevCutResponseTimer_OnTimeOut);
                DevCutResponseTimer.Start(devicename, OldNodename, (interval * 1000));
            }
            catch (ArgumentException)
            {
                DevCutResponseTimer = null;
            }
            return DevCutResponseTimer;
        }

        /// <summary>
        /// Stops, detaches and forgets the cut timer of a device; a name without a timer is
        /// ignored. It runs when the serving node confirms the cut and when the database asks for
        /// it.
        /// </summary>
        public void ClearDevCutResponseTimeoutTimer(string devicename)
        {
            DevCutResponseTimer tmpDevCutResponseTimer;
            bool result = false;

            result = DevCutResponseTimerList.TryGetValue(devicename, out tmpDevCutResponseTimer);
            if (result)
            {
                tmpDevCutResponseTimer.Stop();
                tmpDevCutResponseTimer.OnTimeOut -= new DevCutResponseTimer.OnTimeOutDelegate(DevCutResponseTimer_OnTimeOut);
                DevCutResponseTimerList.Remove(devicename);
            }
        }

        /// <summary>
        /// Only stops the timer. The entry stays in DevCutResponseTimerList, so a new cut timer for
        /// the same name cannot be set until Clear removes it.
        /// </summary>
        public void StopDevCutResponseTimeoutTimer(string devicename)
        {
            DevCutResponseTimer tmpDevCutResponseTimer;
            bool result = false;

            result = DevCutResponseTimerList.TryGetValue(devicename, out tmpDevCutResponseTimer);
            if (result)
            {
                tmpDevCutResponseTimer.Stop();
            }
        }

        /// <summary>
        /// Called by the cut timer; queues the timeout with the device name and the node that was
        /// asked.
        /// </summary>
        private void DevCutResponseTimer_OnTimeOut(string devicename, string OldNodename, DevCutResponseTimer TimerRef)
        {
            MsgParam_DevCutResponseTimerTimeOut p = new MsgParam_DevCutResponseTimerTimeOut();
            p.devicename = devicename;
            p.OldNodeName = OldNodename;
            p.TimerRef = TimerRef;

            Msg m = new Msg(eCommandID.CMD_ON_CUT_RSP_TIMEOUT, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Handles a cut that was not confirmed in time.
        /// </summary>
        private void msg_DevCutResponseTimer_OnTimeOut(string devicename, string OldNodename, DevCutResponseTimer TimerRef)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                // The timer is stopped but kept, and the event is logged. The database gets
                // CMD_CUT_CS_INCOMPLETE with the device name and the node that did not confirm.
                StopDevCutResponseTimeoutTimer(devicename);
                DevCntrLog.LogWrite(eTLevel.VERBOSE, eEventID.Not_Defined, "DevCutResponse  Timeout !!! Gate:" + devicename, 
                devicename, myConfiguration.NodeName, -1, 0);

                Msg msg = new Msg(eCommandID.CMD_CUT_CS_INCOMPLETE);
                msg.data = devicename;
                msg.data2 = OldNodename;
                base.PostMsg(msg, "DBCTRL");
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }

        /// <summary>
        /// Queues the data watchdog timeout of a device.
        /// </summary>
        private void device_OnDataWdtTimeout(TscDevice device)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_DataWdtTimeout p = new MsgParam_DataWdtTimeout();
            p.device = device;

            Msg m = new Msg(eCommandID.CMD_ON_DATAWDOGTIMEOUT, (object)p);
            base.PostMsg(m, base.Address);
        }

        /// <summary>
        /// Runs when no data arrived within the data watchdog period. The device is probed rather
        /// than closed; for protocols other than IPT and SS2, only the log line is written.
        /// </summary>
        private void msg_OnDataWdtTimeout(TscDevice device)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            DevLogWrite(device, TscTypes.eTLevel.NORMAL, TscTypes.eEventID.Gateway_DataWatchdogTimeout, "OnDataWdtTimeout Gate:" + device.device_properties.devicename, device.device_properties.devicename);
                
            // IPT devices get a watchdog request with a fresh sequence number, right after their
            // watchdog timer is restarted.
            if (device.device_status.Protocol == eGateProtocol.IPT)
            {
                //---- received no data -> query watchdog
                device.startWDT_Timer();
                TscDeviceMsg_IptWtgRequest Msg = new TscDeviceMsg_IptWtgRequest(device.getNextSeqNo());
                device.SendMsg(Msg);
            }
            else if (device.device_status.Protocol == eGateProtocol.SS2)
            {
                //---- query device ID
                device.startDevIdTimer(myConfiguration.DeviceIDTimeout);
                // SS2 devices are asked for their identifier while the identifier timer runs. A
                // missing reply closes the device through msg_OnDevIdTimeout, and a reply that
                // arrives after the first identifier was handled is checked again in
                // msg_OnDEVIDRSP.
                TscDeviceMsg_DEVIDRQU Msg = new TscDeviceMsg_DEVIDRQU();
                device.SendMsg(Msg);
            }
        }

        /// <summary>
        /// Queues a watchdog timeout.
        /// </summary>
        private void device_OnWatchdogTimeout(TscDevice device)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_WatchdogTimeout p = new MsgParam_WatchdogTimeout();
            p.device = device;

            Msg m = new Msg(eCommandID.CMD_ON_WATCHDOGTIMEOUT, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// A missing watchdog is logged as Gateway_WatchdogTimeout and the connection is closed;
        /// job cleanup is left to msg_OnClose.
        /// </summary>
        private void msg_OnWatchdogTimeout(TscDevice device)
        {  
            MyTSCDeviceName = device.device_properties.devicename;

            DevLogWrite(device, TscTypes.eTLevel.VERBOSE, TscTypes.eEventID.Gateway_WatchdogTimeout, "WatchdogTimeout Gate:" + device.device_properties.devicename, device.device_properties.devicename);
    
            device.Close();
        }

        /// <summary>
        /// Queues a watchdog received from a logged-in device.
        /// </summary>
        private void device_OnWatchdog(TscDevice device)
        {
            if (device.device_status.LoggedIn)
            {
                MyTSCDeviceName = device.device_properties.devicename;

                MsgParam_Watchdog p = new MsgParam_Watchdog();
                p.device = device;

                Msg m = new Msg(eCommandID.CMD_ON_WATCHDOG, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Each watchdog restarts supervision and is reported to the database as
        /// CMD_ON_WATCHDOGRECIVED with the device name.
        /// </summary>
        private void msg_OnWatchdog(TscDevice device)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            device.startWDT_Timer();

                Msg msg = new Msg(eCommandID.CMD_ON_WATCHDOGRECIVED, null);
                msg.data = device.device_properties.devicename;
                base.PostMsg(msg, "DBCTRL");   
      
        }

        /// <summary>
        /// Queues an identifier timeout.
        /// </summary>
        private void device_OnDevIdTimeout(TscDevice device)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_DevIdTimeout p = new MsgParam_DevIdTimeout();
            p.device = device;

            Msg m = new Msg(eCommandID.CMD_ON_DEVICEID_TIMEOUT, (object)p);
            base.PostMsg(m, base.Address);

        }
        /// <summary>
        /// No identifier arrived within the time given to startDevIdTimer. The event is logged as
        /// Gateway_DeviceIdentifierTimeout and the connection is closed.
        /// </summary>
        private void msg_OnDevIdTimeout(TscDevice device)
        {   
            MyTSCDeviceName = device.device_properties.devicename;

            DevLogWrite(device, TscTypes.eTLevel.VERBOSE, TscTypes.eEventID.Gateway_DeviceIdentifierTimeout, "DeviceIdentifier ResponseTimeout", device.device_properties.devicename);
                
            device.Close();
        }

        /// <summary>
        /// Identifier replies from devices that are not logged in are dropped.
        /// </summary>
        private void device_OnDEVIDRSP(TscDevice device, string DeviceID)
        {
            if (device.device_status.LoggedIn)
                {
                MyTSCDeviceName = device.device_properties.devicename;

                MsgParam_DEVIDRSP p = new MsgParam_DEVIDRSP();
                p.device = device;
                p.DeviceID = DeviceID;

                Msg m = new Msg(eCommandID.CMD_ON_DEVICEID, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// Handles an identifier reply. It is logged, passed to the database and then checked with
        /// CheckDevId; a mismatch closes the connection.
        /// </summary>
        private void msg_OnDEVIDRSP(TscDevice device, string DeviceID)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            // The identifier is logged twice, once as a plain NORMAL line and once as a
            // Gateway_DeviceIdentifier event with the login state as gate status. It is reported
            // to the database with CMD_NOTIFY_GATEWAY_DEVICEID before any check.
            DevLogWrite(device, eTLevel.NORMAL, eEventID.Not_Defined, "OnDEVIDRSP ID=" + DeviceID + "   " + device.device_properties.devicename);

            DevLogWrite(device, eTLevel.VERBOSE, eEventID.Gateway_DeviceIdentifier, "DeviceIdentifierResponse ID=" + DeviceID, device.device_properties.devicename, device.device_status.LoggedIn ? 1 : 0);

            Msg msgLog = new Msg(eCommandID.CMD_NOTIFY_GATEWAY_DEVICEID, null);
            msgLog.data = device.device_properties.devicename;
            msgLog.data2 = DeviceID;
            base.PostMsg(msgLog, "DBCTRL");

                //---- check new connection after login
                if (device.device_status.waiting_for_first_DevIdRsp)
                {
                    // First identifier after login: the timer stops and the flag is cleared, so
                    // every later reply takes the branch further down.
                    device.stopDevIdTimer();
                    device.device_status.waiting_for_first_DevIdRsp = false;

                    bool DeviceId_OK = true;
                    // The initial true is always replaced by the result of CheckDevId.
                    DeviceId_OK = CheckDevId(device, DeviceID);
                    //--- a new connection must start LL job: to avvoid an extra call "release-all" is improvde: only start LL job, if line is set
                    //---                                     line state is also transfered to the DB during "open"
                    if (DeviceId_OK)
                    {
                        // Only a UNI-mode device whose type is not "12" hands the accepted
                        // identifier to its LL job here. A type "12" device in UNI mode already
                        // gave its LL job the placeholder "unknown" during login, and other modes
                        // need no LL message.
                        if (device.device_properties.mode == (int)nLineModes.UNI
                            && device.device_properties.type != ((int)eDeviceType.UNI).ToString())
                        {
                            IDeviceJob IDeviceMsg;
                            bool result = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsg);
                            if (result)
                            {
                                Msg msg = new Msg(eCommandID.CMD_ON_DEVICEID);
                                msg.data = DeviceID;
                                bool b = IDeviceMsg.ProcessMsg(msg);
                                if (b)
                                {
                                    JobDirectory.Remove(IDeviceMsg.JobId);
                                    return;
                                }
                            }
                        }
                    }
                    else // fatal error -> close client
                    {
                        // A wrong identifier is logged as Gateway_WrongDeviceIdentifier with gate
                        // status 0, and the connection is closed.
                        DevLogWrite(device, TscTypes.eTLevel.VERBOSE, TscTypes.eEventID.Gateway_WrongDeviceIdentifier, "Wrong DeviceIdentifier ID=" + DeviceID, 
                                                       device.device_properties.devicename, 0, 0);
                        device.Close();
                        return;
                    }

                 }
                 else
                 {
                    // Later replies, such as answers to the probe sent by msg_OnDataWdtTimeout,
                    // stop the identifier timer and are checked again; a mismatch closes the
                    // device here too.
                    device.stopDevIdTimer();
                    bool DeviceId_OK = true;
                    DeviceId_OK = CheckDevId(device, DeviceID);

                    if (DeviceId_OK == false)
                    {
                        DevLogWrite(device, TscTypes.eTLevel.VERBOSE, TscTypes.eEventID.Gateway_WrongDeviceIdentifier, "Wrong DeviceIdentifier ID=" + DeviceID, 
                                            device.device_properties.devicename, 0, 0);
                        device.Close();
                    }
                }
        }

        /// <summary>
        /// Queues an IPT identifier reply of a logged-in device.
        /// </summary>
        private void device_OnIptDeviceIdentifierResponse(TscDevice device, string deviceID, byte seq)
        {
            if (device.device_status.LoggedIn)
            {
                MyTSCDeviceName = device.device_properties.devicename;

                MsgParam_IptDeviceIdentifierResponse p = new MsgParam_IptDeviceIdentifierResponse();
                p.device = device;
                p.deviceID = deviceID;
                p.seq = seq;

                Msg m = new Msg(eCommandID.CMD_ON_IPT_DEV_IDENTIFIER_RESPONSE, (object)p);
                base.PostMsg(m, base.Address);
            }
        }
        /// <summary>
        /// IPT form of msg_OnDEVIDRSP. It writes no extra NORMAL line and notifies the LL job with
        /// CMD_ON_IPT_DEV_IDENTIFIER_RESPONSE instead of CMD_ON_DEVICEID; the checks and outcomes
        /// are the same.
        /// </summary>
        private void msg_OnIptDeviceIdentifierResponse(TscDevice device, string deviceID, byte seq)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            DevLogWrite(device, eTLevel.VERBOSE, eEventID.Gateway_DeviceIdentifier, "DeviceIdentifierResponse ID=" + deviceID, device.device_properties.devicename, device.device_status.LoggedIn ? 1 : 0);

            Msg msgLog = new Msg(eCommandID.CMD_NOTIFY_GATEWAY_DEVICEID, null);
            msgLog.data = device.device_properties.devicename;
            msgLog.data2 = deviceID;
            base.PostMsg(msgLog, "DBCTRL");

            //---- check new connection after login
            if (device.device_status.waiting_for_first_DevIdRsp)
            {
                device.stopDevIdTimer();
                device.device_status.waiting_for_first_DevIdRsp = false;

                bool DeviceId_OK = true;
            DeviceId_OK = CheckDevId(device, deviceID);
                //--- a new connection must start LL job: to avvoid an extra call "release-all" is improvde: only start LL job, if line is set
                //---                                     line state is also transfered to the DB during "open"
                if (DeviceId_OK)
                {
                    if (device.device_properties.mode == (int)nLineModes.UNI 
                        && device.device_properties.type != ((int)eDeviceType.UNI).ToString())
                    {
                        IDeviceJob IDeviceMsg;
                        bool result = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsg);
                        if (result)
                        {
                        Msg msg = new Msg(eCommandID.CMD_ON_IPT_DEV_IDENTIFIER_RESPONSE);
                            msg.data = deviceID;
                            bool b = IDeviceMsg.ProcessMsg(msg);
                            if (b)
                            {
                                JobDirectory.Remove(IDeviceMsg.JobId);
                                return;
                            }
                        }
                    }
                }
                else // fatal error -> close client
                {
                    DevLogWrite(device, TscTypes.eTLevel.VERBOSE, TscTypes.eEventID.Gateway_WrongDeviceIdentifier, "Wrong DeviceIdentifier ID=" + deviceID, 
                                                   device.device_properties.devicename, 0, 0);
                    device.Close();
                    return;
                }

            }
            else
            {
                device.stopDevIdTimer();
                bool DeviceId_OK = true;
            DeviceId_OK = CheckDevId(device, deviceID);

                if (DeviceId_OK == false)
                {
                    DevLogWrite(device, TscTypes.eTLevel.VERBOSE, TscTypes.eEventID.Gateway_WrongDeviceIdentifier, "Wrong DeviceIdentifier ID=" + deviceID, 
                                        device.device_properties.devicename, 0, 0);
                    device.Close();
                }
            }
        }

        /// <summary>
        /// Queues a terminate request from the device.
        /// </summary>
        private void device_OnTERMRQU(TscDevice device)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_TERMRQU p = new MsgParam_TERMRQU();
            p.device = device;

            Msg m = new Msg(eCommandID.CMD_ON_TERMRQU, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Passes the terminate request as CMD_DISCONRQU to both the CS and the LL job. Unlike
        /// msg_OnIptConnectionCloseRequest, it makes no node-down exception for the LL job.
        /// </summary>
        private void msg_OnTERMRQU(TscDevice device)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            IDeviceJob IDeviceMsg;
            bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
            if (result)
            {  
                Msg msg = new Msg(eCommandID.CMD_DISCONRQU);
                bool b = IDeviceMsg.ProcessMsg(msg);
                if (b)
                {
                    JobDirectory.Remove(IDeviceMsg.JobId);
                }
            }

            result = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsg);
            if (result)
            {
                Msg msg = new Msg(eCommandID.CMD_DISCONRQU);
                bool b = IDeviceMsg.ProcessMsg(msg);
                if (b)
                {
                    JobDirectory.Remove(IDeviceMsg.JobId);
                }
            }
        }

        /// <summary>
        /// Queues the device's answer to a terminate.
        /// </summary>
        private void device_OnTERMRSP(TscDevice device, int response)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_TERMRSP p = new MsgParam_TERMRSP();
            p.device = device;
            p.response = response;

            Msg m = new Msg(eCommandID.CMD_ON_TERMRSP, (object)p);
            base.PostMsg(m, base.Address);
        }

        /// <summary>
        /// Same routing by disc_inProgress flags as msg_OnIptConnectionCloseResponse.
        /// </summary>
        private void msg_OnTERMRSP(TscDevice device, int response)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            if (device.device_status.CS.disc_inProgress)
            {
                if (device.device_status.LL.disc_inProgress == false)
                {
                    IDeviceJob IDeviceMsg;
                    bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                    if (result)
                    {
                        // The CS job's CMD_CS_CLOSERSP carries no response code, while the LL
                        // branch below includes it.
                        Msg msg = new Msg(eCommandID.CMD_CS_CLOSERSP);
                        bool b = IDeviceMsg.ProcessMsg(msg);
                        if (b)
                        {
                            JobDirectory.Remove(IDeviceMsg.JobId);
                        }
                    }
                }
            }
            else
            {
                if (device.device_status.LL.disc_inProgress)
                {
                    IDeviceJob IDeviceMsg;
                    bool result = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsg);
                    if (result)
                    {
                        Msg msg = new Msg(eCommandID.CMD_CS_CLOSERSP, response);
                        bool b = IDeviceMsg.ProcessMsg(msg);
                        if (b)
                        {
                            JobDirectory.Remove(IDeviceMsg.JobId);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Handled directly on the device's socket thread instead of being queued. A log line is
        /// written for every received buffer, subject to the device's trace setting.
        /// </summary>
        private void device_OnData(TscDevice device, byte[] buff, int count)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            DevLogWrite(device, eTLevel.NORMAL, eEventID.Not_Defined, "Data received from:" + device.device_properties.devicename);
            // The data watchdog starts on the first buffer only; DataWdtStarted keeps later
            // buffers from starting it again here.
            if (device.device_status.DataWdtStarted == false)
            {
                device.device_status.DataWdtStarted = true;
                device.startDataTimer();
            }

            // CS takes precedence over LL. The buffer is tagged with the connected side's channel
            // number and the source gate and posted to DCTRL. With neither side connected, the
            // data is dropped after the log line.
            if (device.device_status.CS.connected)
            {
                TscTypes.datamsg DataMsg = new TscTypes.datamsg();
                DataMsg.ChnNo = device.device_status.CS.ChnNo;
                DataMsg.SrcGateName = device.device_properties.devicename;
                DataMsg.buff = buff;
                DataMsg.count = count;
                Msg msg = new Msg(eCommandID.CMD_DEV_DATA_TO_SWITCH, DataMsg);
                base.PostMsg(msg, "DCTRL");
            }
            else if (device.device_status.LL.connected)
            {
                TscTypes.datamsg DataMsg = new TscTypes.datamsg();
                DataMsg.ChnNo = device.device_status.LL.ChnNo;
                DataMsg.SrcGateName = device.device_properties.devicename;
                DataMsg.buff = buff;
                DataMsg.count = count;
                Msg msg = new Msg(eCommandID.CMD_DEV_DATA_TO_SWITCH, DataMsg);
                base.PostMsg(msg, "DCTRL");
            }
        }

        /// <summary>
        /// Queues a connect answer from the device.
        /// </summary>
        private void device_OnCONNRSP(TscDevice device, int response)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_CONNRSP p = new MsgParam_CONNRSP();
            p.device = device;
            p.response = response;

            Msg m = new Msg(eCommandID.CMD_ON_CONNRSP, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Same routing as msg_OnIptConnectionOpenResponse, except that an answer while only LL is
        /// connecting is ignored instead of passed to the LL job.
        /// </summary>
        private void msg_OnCONNRSP(TscDevice device, int response)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            if (device.device_status.CS.connect_inProgress && device.device_status.LL.connect_inProgress == false)
            {
                #region MyRegion
                if (device.device_status.CS.JobID == 0)
                {
                    return;
                }
                #endregion

                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                if (result)
                {
                    Msg msg = new Msg(eCommandID.CMD_CS_ACKCONRQ, response);
                    bool b = IDeviceMsg.ProcessMsg(msg);
                    if (b)
                    {
                        JobDirectory.Remove(IDeviceMsg.JobId);
                    }
                }
            }
            else if (device.device_status.LL.connect_inProgress && device.device_status.CS.connect_inProgress == false)
            {
                return;
            }
            else if (device.device_status.CS.connect_inProgress && device.device_status.LL.connect_inProgress)
            {
                #region MyRegion
                if (device.device_status.CS.JobID == 0)
                {
                    return;
                }
                #endregion

                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                if (result)
                {
                    Msg msg = new Msg(eCommandID.CMD_CS_ACKCONRQ, response);
                    bool b = IDeviceMsg.ProcessMsg(msg);
                    if (b)
                    {
                        JobDirectory.Remove(IDeviceMsg.JobId);
                    }
                }
            }
        }

        /// <summary>
        /// Queues a connect request from the device, with the number it sends.
        /// </summary>
        private void device_OnCONNRQU(TscDevice device, string PhoneNumber)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_CONNRQU p = new MsgParam_CONNRQU();
            p.device = device;
            p.PhoneNumber = PhoneNumber;
            
            Msg m = new Msg(eCommandID.CMD_ON_CONNRQU, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Passes the request to the CS job as CMD_CONRQU with the number in data; without a CS job
        /// it is dropped.
        /// </summary>
        private void msg_OnCONNRQU(TscDevice device, string PhoneNumber)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            IDeviceJob IDeviceMsg;
            bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
            if (result)
            {
                Msg msg = new Msg(eCommandID.CMD_CONRQU, null);
                msg.data = PhoneNumber;
                bool b = IDeviceMsg.ProcessMsg(msg);
                if (b)
                {
                    JobDirectory.Remove(IDeviceMsg.JobId);
                }
            }
        }

        /// <summary>
        /// from TscDevice Class
        /// TscDevice raise event in Socket-HookOnClose Worker Thread
        /// </summary>
        private void device_OnClose(TscDevice device)
        {
            // Queues the close so cleanup runs in OnRecvMsg under thisLock rather than on the
            // socket thread.
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_Close p = new MsgParam_Close();
            p.device = device;

            Msg m = new Msg(eCommandID.CMD_ON_CLOSE, (object)p);
            base.PostMsg(m, base.Address);
        }

        /// <summary>
        /// Cleans up after a closed connection.
        /// </summary>
        private void msg_OnClose(TscDevice device)
        {
          bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                
                MyTSCDeviceName = device.device_properties.devicename;
                Log("device_OnClose: device=" + device.device_properties.devicename);

                // The device is marked logged out and all three of its timers are stopped before
                // anything else.
                device.device_status.LoggedIn = false;
                device.stopWDT_Timer();
                device.stopDataTimer();
                device.stopDevIdTimer();

                // Removal from TcpConnections happens on every close. TscDevices is left alone
                // here and is only cleared by CMD_DB_DEVICECLOSE_RSP.
                TcpConnections.Remove(device);

                if (device.device_properties.devicename != null)
                {
                    // Job cleanup runs only for a device that is registered (c1) or still logging
                    // in (c2), and only once Raised is set, which msg_OnLoginRecJobs does after
                    // the jobs exist. A device that never got a name skips the block entirely.
                    bool c1 = TscDevices.ContainsKey(device.device_properties.devicename);
                    bool c2 = device.device_status.login_inProgress;

                    if (c1 || c2)
                    {
                        if (device.Raised)
                        {
                            // The log line records which of the two conditions held, at VERBOSE
                            // and filtered by the device's trace setting.
                            DevCntrLog.LogWrite((eTLevel)device.device_properties.trace, eTLevel.VERBOSE, eEventID.Not_Defined, "device_OnClose->snd BeginClose c1=" + c1 + " c2=" + c2,
                            device.device_properties.devicename, myConfiguration.NodeName, -1, 0);


                            device.device_status.LoggedIn = false;
                            // NeedsJobCancel above 0 means jobs are still outstanding, and the
                            // database is told with CMD_IS_NODE_DOWN carrying the device name.
                            if (device.device_status.NeedsJobCancel > 0)
                            {
                                Msg logtodb = new Msg(eCommandID.CMD_IS_NODE_DOWN, null);
                                logtodb.data = device.device_properties.devicename;
                                base.PostMsg(logtodb, "DBCTRL");
                            }

                            //---- PUSH job
                            if (device.device_status.Protocol == eGateProtocol.IPT)
                            {
                                Log("IPT-Client:LogOut");
                                IDeviceJob IDeviceMsg;
                                // The Push job decides in Cancel whether it can stop now. true
                                // removes it and clears Push.JobID; false leaves it in
                                // JobDirectory to finish on its own.
                                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                                if (result)
                                {
                                    Log("PushJob:Found:Destroying...");
                                    bool b = IDeviceMsg.Cancel();
                                    if (b)
                                    {
                                        Log("PushJob:Cancel:DestroyIt");
                                        JobDirectory.Remove(device.device_status.Push.JobID);
                                        device.device_status.Push.JobID = 0;
                                    }
                                    else
                                    {
                                        Log("PushJob:Cancel:LetItRun...");
                                    }
                                }
                                else
                                {
                                    Log("PushJob:NoFound:Error");
                                }
                            }
                            else // legacy SS5/SS2 devices
                            {
                                Log("TSC-Client:Logout");
                            }
                 
                            IDeviceJob IDeviceMsgLayer;
                            // The LL job is not cancelled but told with CMD_DEVICE_CLOSED, and it
                            // is removed if it reports completion.
                            bool resultLayer = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsgLayer);
                            if (resultLayer)
                            {
                                Msg msg = new Msg(eCommandID.CMD_DEVICE_CLOSED);
                                bool b = IDeviceMsgLayer.ProcessMsg(msg);
                                if (b)
                                {
                                    JobDirectory.Remove(IDeviceMsgLayer.JobId);
                                }
                            }
   
                            // The CS job is cancelled like the Push job; a successful cancel also
                            // clears CS.JobID.
                            UInt64 JobCsId = (UInt64)device.device_status.CS.JobID;

                            IDeviceJob IDeviceMsgCS;
                            bool resultCS = JobDirectory.TryGetValue(JobCsId, out IDeviceMsgCS);
                            if (resultCS)
                            {
                                bool b = IDeviceMsgCS.Cancel();
                                if (b)
                                {
                                    JobDirectory.Remove(IDeviceMsgCS.JobId);
                                    device.device_status.CS.JobID = 0;
                                }
                            }
                       }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }
     

        /// <summary>
        /// Cuts the links of one local device that lead to a node that went down.
        /// </summary>
        private void msg_OnCleanConnectionsByNodeDown(TscDevice device, string remoteNodeName)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                
                // Called from the node-down handler, which already holds thisLock. Monitor is
                // re-entrant, so the nested Enter succeeds on the same thread. The flag is set
                // first so that a later connection close request from this device skips its LL
                // job.
                device.device_status.DisconectByNodeDown = true;

                IDeviceJob IDeviceMsgLayer;
                // If the LL side leads to the failed node, an alert with the device name and the
                // LL channel is posted to DEVCTRL, instead of acting on the job directly.
                bool resultLayer = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsgLayer);
                if (resultLayer)
                {
                    if (remoteNodeName != null)
                    {
                        if (device.device_status.LL.RemoteNodeName.Equals(remoteNodeName))
                        {
                            TscTypes.LL_CS_Info LL_CS_Info1 = new TscTypes.LL_CS_Info();
                            LL_CS_Info1.Destination_GateName = device.device_properties.devicename;
                            LL_CS_Info1.ChnNo = device.device_status.LL.ChnNo;
                            Msg msg = new Msg(eCommandID.CMD_DEV_DEVALERT_LL, LL_CS_Info1);
                            base.PostMsg(msg, "DEVCTRL");
                        }
                    }
                }

                // A CS side on the failed node is cut by queuing CMD_ON_CUT_SINGLE_CS to this
                // node.
                if (device.device_status.CS.RemoteNodeName.Equals(remoteNodeName))
                {
                    MsgParam_CUT_SingleCS p = new MsgParam_CUT_SingleCS();
                    p.device = device;

                    Msg msg = new Msg(eCommandID.CMD_ON_CUT_SINGLE_CS, (object)p);
                    base.PostMsg(msg, base.Address);
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }           
        }

        /// <summary>
        /// Queues the login credentials and sequence number; the password travels in the parameter
        /// object unchanged.
        /// </summary>
        private void device_OnLogin(TscDevice device, string user, string passwd, string ip, byte sequence)
        {
            MyTSCDeviceName = device.device_properties.devicename;

            MsgParam_Login p = new MsgParam_Login();
            p.device = device;
            p.user = user;
            p.passwd = passwd;
            p.ip = ip;
            p.sequence = sequence;

            Msg m = new Msg(eCommandID.CMD_ON_LOGIN, (object)p);
            base.PostMsg(m, base.Address);
        }
        /// <summary>
        /// Creates the per-device jobs after the database accepted the login.
        /// </summary>
        private void msg_OnLoginRecJobs(TscDevice device)
        {
            // A CS and an LL job of the SS2 or IPT kind are made, plus a Push job for IPT. Each
            // adds 1 to NeedsJobCancel, giving 2 for SS2 and 3 for IPT, the count JobCancelDone
            // later counts down. The CS and LL IDs are drawn even when the protocol matches
            // neither branch, in which case no job is added.
            UInt64 JobCs_Id = IdGenerator.getID();

            if (device.device_status.Protocol == eGateProtocol.SS2)
            {
                DeviceJob_CS job_cs = new DeviceJob_CS(JobCs_Id, this,device);
                JobDirectory.Add(JobCs_Id, job_cs);
                device.device_status.CS.JobID = JobCs_Id;
                device.device_status.NeedsJobCancel += 1;

            }
            else if (device.device_status.Protocol == eGateProtocol.IPT)
            {
                DeviceJob_CS_IPT job_cs = new DeviceJob_CS_IPT(JobCs_Id, this,device);
                JobDirectory.Add(JobCs_Id, job_cs);
                device.device_status.CS.JobID = JobCs_Id;
                device.device_status.NeedsJobCancel += 1;
            }

            UInt64 JobId_LL = IdGenerator.getID();
            if (device.device_status.Protocol == eGateProtocol.SS2)
            {
                DeviceJob_LL jobMsg_LL = new DeviceJob_LL(JobId_LL, this,device);
                JobDirectory.Add(JobId_LL, jobMsg_LL);
                device.device_status.LL.JobID = JobId_LL;
                device.device_status.NeedsJobCancel += 1;
            }
            else if (device.device_status.Protocol == eGateProtocol.IPT)
            {
                DeviceJob_LL_IPT jobMsg_LL = new DeviceJob_LL_IPT(JobId_LL, this, device);
                JobDirectory.Add(JobId_LL, jobMsg_LL);
                device.device_status.LL.JobID = JobId_LL;
                device.device_status.NeedsJobCancel += 1;
            }

            //----- Push job
            if (device.device_status.Protocol == eGateProtocol.IPT)
            {
                Log("IPT-Client:LogIn");

                // Only the Push job also receives the configuration. It gets
                // CMD_PUSH_DEVICELOGIN_REQ right after creation, and the lookup always finds it
                // because it was just added.
                UInt64 JobId_Push = IdGenerator.getID();
                DeviceJob_Push jobMsg_Push = new DeviceJob_Push(JobId_Push, this, device, myConfiguration);
                device.device_status.NeedsJobCancel++;
                JobDirectory.Add(JobId_Push, jobMsg_Push);
                device.device_status.Push.JobID = JobId_Push;

                IDeviceJob IDeviceMsg;
                bool result = JobDirectory.TryGetValue(JobId_Push, out IDeviceMsg);
                if (result)
                {
                    Log("PushJob:Found:JobID:" + JobId_Push);
                    Msg msg_ = new Msg(eCommandID.CMD_PUSH_DEVICELOGIN_REQ);
                    msg_.JobId = JobId_Push;

                    bool b = IDeviceMsg.ProcessMsg(msg_);
                    // If the job finishes at once it is removed, while Push.JobID still holds its
                    // ID.
                    if (b)
                    {
                        Log("Remove:PushJob");
                        JobDirectory.Remove(JobId_Push);
                    }
                    else
                    {
                        Log("PushJob:Created");
                    }
                }
                else
                {
                    Log("PushJob:NoFound:Error");
                }
            }
            else
            {
                Log("TSC-Client:LogIn");
            }
            // Raised is set before the closed check below, so from here on msg_OnClose's Raised
            // test passes for this device.
            device.Raised = true;

            // check legacy Login: xSocket.xClient - Close() can not call BeginClose() for  Clients that are already closed
            if (device.Closed)
            {
                ((xClient)device).OnClose();
            }

            return;
        }

        /// <summary>
        /// TscDevice raise event in Socket-HookOnRequest Worker Thread     
        /// </summary>
        private void msg_OnLogin(TscDevice device, string user, string passwd, string ip, byte sequence)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                // While the node accepts clients, the login is recorded and sent to the database.
                // The device gets no answer until CMD_DB_CHECKLOGIN_RSP comes back.
                if (!GlobalFlag.DoNotAcceptClients)
                {
                    // The login user becomes the device name, and NeedsJobCancel starts again from
                    // 0.
                    device.device_properties.devicename = user;
                    device.device_status.login_inProgress = true;
                    device.device_status.NeedsJobCancel = 0;          

                    MyTSCDeviceName = device.device_properties.devicename;
                    Log("device_OnLogin: device=" + device.device_properties.devicename + ", user=" + user);
                    
                    // The DeviceInformation sent to the database holds the name, password, IP
                    // address and a protocol code.
                    DeviceInformation DeviceInfo = new DeviceInformation();
                    DeviceInfo.devicename = user;
                    DeviceInfo.devicepwd = passwd;
                    DeviceInfo.deviceIP = ip;
                    // Protocol code sent to the database: SS2 in CPS mode gives 1, other SS2 gives
                    // 2 and IPT gives 4. Any other protocol leaves the field at its default.
                    if (device.device_status.Protocol == eGateProtocol.SS2)
                        {
                        if ( device.device_status.CPS_Mode == true )
                        {
                            DeviceInfo.Protocol = 1;
                        }
                        else
                        {
                        DeviceInfo.Protocol = 2;
                        }
                        }
                        else if (device.device_status.Protocol == eGateProtocol.IPT)
                        {
                    DeviceInfo.Protocol = 4;
                    }   
                     
                        TscTypes.result R = new TscTypes.result();
                    // The device reference and the sequence number travel with the request, so the
                    // response handler can find the device and answer with the same sequence
                    // number.
                    R.status = (int)eGateLoginStatus.OK;
                    R.obj = DeviceInfo;
                    R.device_ref = device;
                    R.sequence = sequence;
                        TSC3.lib.io.Msg msg = new Msg(eCommandID.CMD_DB_CHECKLOGIN, R);
                    base.PostMsg(msg, "DBCTRL");
                }
                else
                {
                    // When the node refuses clients, the device is marked INACTIVE and gets a
                    // not-accepted answer in its own protocol before the connection is closed.
                    DevLogWrite(device, TscTypes.eTLevel.SPECIAL, TscTypes.eEventID.Not_Defined, "Login : Node does NOT accept any client ", user, -1, 0);

                    device.device_properties.status = (int)TscTypes.eGateAdminStatus.INACTIVE;
                    device.device_status.login_inProgress = false;
                    if (device.device_status.Protocol == eGateProtocol.IPT)
                        {
                        // IPT devices are answered in the form of their login, scrambled or
                        // public, with no new address and watchdog 0.
                        if (device.device_status.IPT_is_scambled)
                        {
                            TscDeviceMsg_IptScrambledLoginResponse b = new TscDeviceMsg_IptScrambledLoginResponse(sequence);
                    b.SuccessFlag.val = (int)eRspMsgConstants.IPT_RSP_LOGIN_NOT_ACCEPTED;
                            b.newAddress = "";
                            b.WDT.val = 0;
                        device.SendLoginRspMsg(b);
                    }
                    else
                    {
                            TscDeviceMsg_IptPublicLoginResponse b = new TscDeviceMsg_IptPublicLoginResponse(sequence);
                        b.SuccessFlag.val = (int)eRspMsgConstants.IPT_RSP_LOGIN_NOT_ACCEPTED; ;
                        b.newAddress = "";
                        b.WDT.val = 0;
                        device.SendLoginRspMsg(b);
                    }
                    }

                    else if (device.device_status.Protocol == eGateProtocol.SS2)
                    {
                        // The SS2 refusal carries LDR_NOT_ACCEPT and watchdog value 1.
                        TscDeviceMsg_LOGINRSP b = new TscDeviceMsg_LOGINRSP();
                        b.SuccessFlag.val = (int)eRspMsgConstants.LDR_NOT_ACCEPT;
                        b.WDT.val = 1;
                        device.SendLoginRspMsg(b);
                    }

                    device.Close();
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(thisLock);
            }
        }

        /// <summary>
        /// sends a refused login response in the device's protocol
        /// </summary>
        private void SendLoginRejectRsp(TscDevice device, DeviceInformation DeviceInfo, byte sequence, int iptSuccessFlag, int ss2SuccessFlag)
        {
            // Sends a refusal in the device's protocol. IPT devices get a scrambled or public
            // login response with iptSuccessFlag, no new address and watchdog 0. SS2 devices get
            // LOGINRSP with ss2SuccessFlag and, as watchdog, the device's own value or else
            // WDT_from_TimingClass. A device of any other protocol gets nothing.
            if (device.device_status.Protocol == eGateProtocol.IPT)
            {
                if (device.device_status.IPT_is_scambled)
                {
                    TscDeviceMsg_IptScrambledLoginResponse b = new TscDeviceMsg_IptScrambledLoginResponse(sequence);
                    b.SuccessFlag.val = iptSuccessFlag;
                    b.newAddress = "";
                    b.WDT.val = 0;
                    device.SendLoginRspMsg(b);
                }
                else
                {
                    TscDeviceMsg_IptPublicLoginResponse b = new TscDeviceMsg_IptPublicLoginResponse(sequence);
                    b.SuccessFlag.val = iptSuccessFlag;
                    b.newAddress = "";
                    b.WDT.val = 0;
                    device.SendLoginRspMsg(b);
                }
            }
            else if (device.device_status.Protocol == eGateProtocol.SS2)
            {
                TscDeviceMsg_LOGINRSP b = new TscDeviceMsg_LOGINRSP();
                b.SuccessFlag.val = ss2SuccessFlag;
                // DeviceInfo.watchdog equals device_properties.watchdog here, since the login
                // response handler copies it first, so a device-specific watchdog wins over the
                // timing-class value.
                if (device.device_properties.watchdog != 0)
                    b.WDT.val = DeviceInfo.watchdog;
                else
                    b.WDT.val = device.device_status.WDT_from_TimingClass;
                device.SendLoginRspMsg(b);
            }
        }

        /// <summary>
        /// Reports the listener's Q_ReadResults as text. server must exist, so this only works
        /// after StartServer.
        /// </summary>
        public string getServerQueueLen()
        {
            return ((xServer)server).Q_ReadResults.ToString();
        }

        public void ThreadStopTest()
        {
            // Stops only the message thread; the listener keeps running.
            base.Stop();
        }

        // Msg Funktion ------------

        /// <summary>
        /// method is called in a own thread context
        /// </summary>
        public override void OnRecvMsg(TSC3.lib.io.Msg msg)
        {
            // Dispatches every message queued to this node: requests from other controllers,
            // database answers and the events the device_* handlers queued. Commands without a
            // case fall to default and are ignored.
            switch (msg.CommandID)
            {
                case eCommandID.CMD_INVALID:
                    // CMD_INVALID ends processing with an exception.
                    throw new SystemException("KMT");

                //---- login result from DB
                case eCommandID.CMD_DB_CHECKLOGIN_RSP:
                    #region CMD_DB_CHECKLOGIN_RSP
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            // The result carries the database status, the DeviceInformation read
                            // for the account, the device reference and the sequence number of the
                            // original login.
                            TscTypes.result R = (TscTypes.result)msg.obj;
                            DeviceInformation DeviceInfo = (DeviceInformation)R.obj;
                            TscDevice device = (TscDevice)R.device_ref;

                            // The database values overwrite the device's properties before the
                            // status is looked at, so refused devices carry them as well.
                            device.device_properties.devicename = DeviceInfo.devicename;
                            device.device_properties.mode = DeviceInfo.mode;
                            device.device_properties.active = DeviceInfo.active;
                            device.device_properties.deviceIP = DeviceInfo.deviceIP;
                            device.device_properties.TimingClass = DeviceInfo.TimingClass;
                            device.device_properties.watchdog = DeviceInfo.watchdog;
                            device.device_properties.type = DeviceInfo.type;
                            device.device_properties.ServingNode = DeviceInfo.ServingNode;
                            device.device_properties.trace = DeviceInfo.trace;

                            // If the node began refusing clients while the check was pending,
                            // status 255 is forced. That value lands in default, which refuses the
                            // device.
                            if (GlobalFlag.DoNotAcceptClients)
                            {
                                R.status = 255;
                                DevCntrLog.LogWrite((eTLevel)device.device_properties.trace, eTLevel.SPECIAL, eEventID.Not_Defined, "Warning: Rsp_DB_CheckLogin after Node DOWN !!!",
                                    device.device_properties.devicename, myConfiguration.NodeName, -1, 0);
                            }

                            switch (R.status)
                            {
                                case 0: //---- login OK
                                    {
                                        // Jobs are created before the device is marked logged in
                                        // and registered under its name.
                                        msg_OnLoginRecJobs(device);
                                        // Once the name is registered below, msg_OnClose finds the
                                        // device through c1 instead of c2.
                                        device.device_status.login_inProgress = false;
                                        device.device_status.LoggedIn = true;
                                        try
                                        {
                                            // A name already present makes Add throw
                                            // ArgumentException. It is logged and rethrown, so it
                                            // leaves OnRecvMsg after the finally block has
                                            // released thisLock.
                                            TscDevices.Add(device.device_properties.devicename, device);
                                        }
                                        catch (ArgumentException)
                                        {
                                            DevCntrLog.LogWrite((eTLevel)device.device_properties.trace, eTLevel.SPECIAL, eEventID.Not_Defined, "Warning: device is already in Dictionary !!!",
                                                device.device_properties.devicename, myConfiguration.NodeName, -1, 0);
                                            throw;
                                        }
                                        MyTSCDeviceName = device.device_properties.devicename;
                                        Log("Rsp_DB_CheckLogin: OK -> add TSC device=" + device.device_properties.devicename);
                                        // The logger levels move from VERBOSE to the device's
                                        // trace setting and the node's configured level.
                                        DevCntrLog.UpdateDeviceLogLevel((eTLevel)device.device_properties.trace);
                                        DevCntrLog.UpdateGlobalTraceLevel((eTLevel)myConfiguration.TraceLevel);

                                        //---- watchdog
                                        if (device.device_properties.watchdog == 0)
                                        {
                                            // With no device watchdog, the timing class supplies
                                            // the watchdog value and its window; an unknown class
                                            // falls back to 29 and 10.
                                            TimingClass timingClass;
                                            bool found = TimingClasses.TryGetValue((long)device.device_properties.TimingClass, out timingClass);
                                            if (found)
                                            {
                                                device.device_status.WDT_from_TimingClass = timingClass.TC_DefaultWatchdog;
                                                device.device_status.WDT_Window = timingClass.TC_WatchdogWindow;
                                            }
                                            else
                                            {
                                                device.device_status.WDT_from_TimingClass = 29;
                                                device.device_status.WDT_Window = 10;
                                            }
                                        }
                                        else
                                        {
                                            // A device-specific watchdog uses the node's
                                            // configured window instead.
                                            device.device_status.WDT_Window = myConfiguration.WatchdogWindow;
                                        }
                                        // The window is capped at 100: a configured 150 becomes
                                        // 100, while 80 is kept.
                                        if (device.device_status.WDT_Window > 100)
                                        {
                                            device.device_status.WDT_Window = 100;
                                        }
                                        // Supervision starts before the login response is sent.
                                        device.startWDT_Timer();

                                        if (device.device_status.Protocol == eGateProtocol.SS2)
                                        {
                                            // SS2 success carries flag 0 and the device's own
                                            // watchdog value, or the timing-class value when it
                                            // has none.
                                            TscDeviceMsg_LOGINRSP b = new TscDeviceMsg_LOGINRSP();
                                            b.SuccessFlag.val = 0;
                                            if (device.device_properties.watchdog != 0)
                                                b.WDT.val = DeviceInfo.watchdog;
                                            else
                                                b.WDT.val = device.device_status.WDT_from_TimingClass;
                                            device.SendLoginRspMsg(b);

                                            // Outside CPS mode, the device is asked for firmware,
                                            // identifier, protocol version and IP statistics in
                                            // one batch. Only firmware and protocol version get
                                            // response timers, with interval 30 and job ID 0, so a
                                            // missing answer to either closes the device. These
                                            // SS2 requests have no sequence number, so 0 is
                                            // stored.
                                            if (!device.device_status.CPS_Mode)
                                            {
                                                //---- query device information
                                                List<TscDeviceMsg> InfoMsgs = new List<TscDeviceMsg>();
                                                InfoMsgs.Add(new TscDeviceMsg_FWVERRQU());
                                                InfoMsgs.Add(new TscDeviceMsg_DEVIDRQU());
                                                InfoMsgs.Add(new TscDeviceMsg_PVERRQU());
                                                InfoMsgs.Add(new TscDeviceMsg_IPSTATRQU());
                                                device.SendMultipleMsg(InfoMsgs);
                                                // Each timer is stored on the device so the matching
                                                // response handler can stop it.
                                                device.device_status.InfoCmdStatus.FW_ResponseTimer = SetUpResponseTimeoutTimer(device, 0, 0, 30);
                                                device.device_status.InfoCmdStatus.PV_ResponseTimer = SetUpResponseTimeoutTimer(device, 0, 0, 30);
                                            }

                                            // A type other than "12" outside CPS mode has to send
                                            // its identifier within DeviceIDTimeout, and
                                            // msg_OnDEVIDRSP decides the rest. Otherwise a
                                            // UNI-mode device gives its LL job the identifier
                                            // "unknown" at once, and in any other mode no
                                            // identifier is awaited.
                                            if (device.device_properties.type != ((int)eDeviceType.UNI).ToString() && !device.device_status.CPS_Mode)
                                            {
                                                device.device_status.waiting_for_first_DevIdRsp = true;
                                                device.startDevIdTimer(myConfiguration.DeviceIDTimeout);
                                            }
                                            else if (device.device_properties.mode == (int)nLineModes.UNI)
                                            {
                                                IDeviceJob IDeviceMsg;
                                                bool result = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsg);
                                                if (result)
                                                {
                                                    // The flag is cleared so that no later reply is
                                                    // treated as the first one.
                                                    device.device_status.waiting_for_first_DevIdRsp = false;
                                                    Msg msgDevId = new Msg(eCommandID.CMD_ON_DEVICEID);
                                                    msgDevId.data = "unknown";
                                                    bool ok = IDeviceMsg.ProcessMsg(msgDevId);
                                                    if (ok)
                                                    {
                                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                                    }
                                                }
                                            }
                                        }
                                        else if (device.device_status.Protocol == eGateProtocol.IPT)
                                        {
                                            // IPT success is answered in the form the device used
                                            // to log in, scrambled or public. It carries the
                                            // login's sequence number and follows the same
                                            // watchdog rule as SS2.
                                            if (device.device_status.IPT_is_scambled)
                                            {
                                                TscDeviceMsg_IptScrambledLoginResponse b = new TscDeviceMsg_IptScrambledLoginResponse(R.sequence);
                                                b.SuccessFlag.val = (int)eRspMsgConstants.IPT_RSP_OK;
                                                if (device.device_properties.watchdog != 0)
                                                    b.WDT.val = DeviceInfo.watchdog;
                                                else
                                                    b.WDT.val = device.device_status.WDT_from_TimingClass;
                                                device.SendLoginRspMsg(b);
                                            }
                                            else
                                            {
                                                TscDeviceMsg_IptPublicLoginResponse b = new TscDeviceMsg_IptPublicLoginResponse(R.sequence);
                                                b.SuccessFlag.val = (int)eRspMsgConstants.IPT_RSP_OK;
                                                if (device.device_properties.watchdog != 0)
                                                    b.WDT.val = DeviceInfo.watchdog;
                                                else
                                                    b.WDT.val = device.device_status.WDT_from_TimingClass;
                                                device.SendLoginRspMsg(b);
                                            }

                                            //---- query device information
                                            List<TscDeviceMsg> InfoMsgs = new List<TscDeviceMsg>();
                                            // Each IPT information request draws its own sequence
                                            // number, and each timer is tied to the sequence of
                                            // the request it watches. Unlike SS2, the IP statistic
                                            // request gets a timer too.
                                            TscDeviceMsg_IptDeviceFirmwareRequest FwRequest = new TscDeviceMsg_IptDeviceFirmwareRequest(device.getNextSeqNo());
                                            InfoMsgs.Add(FwRequest);
                                            TscDeviceMsg_IptDeviceIdentifierRequest IdRequest = new TscDeviceMsg_IptDeviceIdentifierRequest(device.getNextSeqNo());
                                            InfoMsgs.Add(IdRequest);
                                            TscDeviceMsg_IptProtocolVersionRequest PvRequest = new TscDeviceMsg_IptProtocolVersionRequest(device.getNextSeqNo());
                                            InfoMsgs.Add(PvRequest);
                                            TscDeviceMsg_IptIPStatisticRequest IpRequest = new TscDeviceMsg_IptIPStatisticRequest(device.getNextSeqNo());
                                            InfoMsgs.Add(IpRequest);
                                            // All four requests are handed to SendMultipleMsg
                                            // together, before their timers are created.
                                            device.SendMultipleMsg(InfoMsgs);
                                            device.device_status.InfoCmdStatus.FW_ResponseTimer = SetUpResponseTimeoutTimer(device, 0, FwRequest.Header.Sequence, 30);
                                            device.device_status.InfoCmdStatus.PV_ResponseTimer = SetUpResponseTimeoutTimer(device, 0, PvRequest.Header.Sequence, 30);
                                            device.device_status.InfoCmdStatus.IP_ResponseTimer = SetUpResponseTimeoutTimer(device, 0, IpRequest.Header.Sequence, 30);

                                            // CPS mode plays no part here: every IPT device of a
                                            // type other than "12" waits for its identifier.
                                            if (device.device_properties.type != ((int)eDeviceType.UNI).ToString())
                                            {
                                                device.device_status.waiting_for_first_DevIdRsp = true;
                                                device.startDevIdTimer(myConfiguration.DeviceIDTimeout);
                                            }
                                            else if (device.device_properties.mode == (int)nLineModes.UNI)
                                            {
                                                IDeviceJob IDeviceMsg;
                                                bool result = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsg);
                                                if (result)
                                                {
                                                    device.device_status.waiting_for_first_DevIdRsp = false;
                                                    Msg msgDevId = new Msg(eCommandID.CMD_ON_IPT_DEV_IDENTIFIER_RESPONSE);
                                                    msgDevId.data = "unknown";
                                                    bool ok = IDeviceMsg.ProcessMsg(msgDevId);
                                                    if (ok)
                                                    {
                                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;

                                case 1: //---- no license
                                    // Refusals with status 1, 2, 3, 8 and the default share one
                                    // pattern: status 0 on the device, login_inProgress cleared, a
                                    // refusal with the status-specific flags, then the connection
                                    // is closed. Only the flag pairs differ.
                                    device.device_properties.status = 0;
                                    device.device_status.login_inProgress = false;
                                    MyTSCDeviceName = device.device_properties.devicename;
                                    Log("Rsp_DB_CheckLogin: NO License device=" + device.device_properties.devicename);
                                    SendLoginRejectRsp(device, DeviceInfo, R.sequence, 0, 5);
                                    device.Close();
                                    break;

                                case 2: //---- wrong password
                                    device.device_properties.status = 0;
                                    device.device_status.login_inProgress = false;
                                    MyTSCDeviceName = device.device_properties.devicename;
                                    Log("Rsp_DB_CheckLogin: Wrong Password device=" + device.device_properties.devicename);
                                    SendLoginRejectRsp(device, DeviceInfo, R.sequence, 3, 2);
                                    device.Close();
                                    break;

                                case 3: //---- account unknown
                                    device.device_properties.status = 0;
                                    device.device_status.login_inProgress = false;
                                    MyTSCDeviceName = device.device_properties.devicename;
                                    Log("Rsp_DB_CheckLogin: account unknown  device=" + device.device_properties.devicename);
                                    SendLoginRejectRsp(device, DeviceInfo, R.sequence, 2, 1);
                                    device.Close();
                                    break;

                                case 4: //---- already open
                                    {
                                        // The new connection is refused in every branch of this
                                        // case. If this node still holds a device with this name,
                                        // that older connection is closed too.
                                        device.device_status.login_inProgress = false;
                                        device.device_status.LoggedIn = false;
                                        if (TscDevices.ContainsKey(device.device_properties.devicename))
                                        {
                                            TscDevice openDevice = TscDevices[device.device_properties.devicename];
                                            MyTSCDeviceName = device.device_properties.devicename;
                                            Log("Rsp_DB_CheckLogin-04: already open -> remove TSC device=" + device.device_properties.devicename);
                                            openDevice.Close();
                                        }
                                        else if (DeviceInfo.newAddress != "")
                                        {
                                            // Otherwise the database named the node recorded for
                                            // the device. Another node is asked through NCTRL to
                                            // cut the device, and a cut timer with interval 30
                                            // waits for its confirmation.
                                            if (DeviceInfo.newAddress != myConfiguration.NodeName)
                                            {
                                                //---- device is still served by another node
                                                TscTypes.CutDeviceByNodeParam CutParam = new TscTypes.CutDeviceByNodeParam();
                                                CutParam.GateName = device.device_properties.devicename;
                                                CutParam.SrcNodeName = myConfiguration.NodeName;
                                                Msg msgCut = new Msg(eCommandID.CMD_CUT_DEVICE_BY_NODE_REQ, CutParam);
                                                msgCut.data = DeviceInfo.newAddress;
                                                base.PostMsg(msgCut, "NCTRL");
                                                // The timer is keyed by name, so a repeated
                                                // already-open login while a cut is pending sets no
                                                // second timer.
                                                SetUpDevCutResponseTimeoutTimer(device.device_properties.devicename, DeviceInfo.newAddress, 30);
                                            }
                                            else
                                            {
                                                // If the recorded node is this one, the device is
                                                // not registered here although the database sees it
                                                // as open. It is logged as lost, and the database is
                                                // told to mark it down and close it.
                                                DevLogWrite(device, eTLevel.SPECIAL, eEventID.Gateway_LostDevice, "WARNING: clean up lost device: " + device.device_properties.devicename,
                                                    device.device_properties.devicename, 1, 0);
                                                device.device_status.LoggedIn = false;

                                                // CMD_IS_NODE_DOWN goes first, then
                                                // CMD_DB_DEVICECLOSE, with the same result layout
                                                // that JobCancelDone uses.
                                                Msg logtodb = new Msg(eCommandID.CMD_IS_NODE_DOWN, null);
                                                logtodb.data = device.device_properties.devicename;
                                                base.PostMsg(logtodb, "DBCTRL");

                                                TscTypes.result CloseResult = new TscTypes.result();
                                                CloseResult.status = 0;
                                                CloseResult.obj = device.device_properties.devicename;
                                                CloseResult.device_ref = device;
                                                Msg msgClose = new Msg(eCommandID.CMD_DB_DEVICECLOSE, CloseResult);
                                                base.PostMsg(msgClose, "DBCTRL");
                                            }
                                        }
                                        // status 0 is set here for every branch of the case, after
                                        // the cleanup above.
                                        device.device_properties.status = 0;
                                        SendLoginRejectRsp(device, DeviceInfo, R.sequence, 4, 4);
                                        device.Close();
                                    }
                                    break;

                                case 5: //---- redirect
                                    // Redirect: an IPT device gets flag 5 with the new address
                                    // when the database supplied one, and flag 0 with no address
                                    // otherwise; an SS2 device gets flag 14. The watchdog is 0 and
                                    // the connection is closed in every case.
                                    device.device_properties.status = 0;
                                    device.device_status.login_inProgress = false;
                                    MyTSCDeviceName = device.device_properties.devicename;
                                    Log("Rsp_DB_CheckLogin: redirect to " + DeviceInfo.newAddress + " device=" + device.device_properties.devicename);
                                    if (device.device_status.Protocol == eGateProtocol.IPT)
                                    {
                                        device.device_properties.status = 0;
                                        if (device.device_status.IPT_is_scambled)
                                        {
                                            TscDeviceMsg_IptScrambledLoginResponse b = new TscDeviceMsg_IptScrambledLoginResponse(R.sequence);
                                            if (DeviceInfo.newAddress != "")
                                            {
                                                b.SuccessFlag.val = 5;
                                                b.newAddress = DeviceInfo.newAddress;
                                            }
                                            else
                                            {
                                                b.SuccessFlag.val = 0;
                                                b.newAddress = "";
                                            }
                                            b.WDT.val = 0;
                                            device.SendLoginRspMsg(b);
                                        }
                                        else
                                        {
                                            TscDeviceMsg_IptPublicLoginResponse b = new TscDeviceMsg_IptPublicLoginResponse(R.sequence);
                                            if (DeviceInfo.newAddress != "")
                                            {
                                                b.SuccessFlag.val = 5;
                                                b.newAddress = DeviceInfo.newAddress;
                                            }
                                            else
                                            {
                                                b.SuccessFlag.val = 0;
                                                b.newAddress = "";
                                            }
                                            b.WDT.val = 0;
                                            device.SendLoginRspMsg(b);
                                        }
                                    }
                                    else if (device.device_status.Protocol == eGateProtocol.SS2)
                                    {
                                        device.device_properties.status = 0;
                                        TscDeviceMsg_LOGINRSP b = new TscDeviceMsg_LOGINRSP();
                                        b.SuccessFlag.val = 14;
                                        b.WDT.val = 0;
                                        device.SendLoginRspMsg(b);
                                    }
                                    device.Close();
                                    break;

                                case 7:
                                    // Status 7 is refused with the same flag pair as an
                                    // already-open login, without a log line.
                                    device.device_status.login_inProgress = false;
                                    device.device_status.LoggedIn = false;
                                    device.device_properties.status = 0;
                                    SendLoginRejectRsp(device, DeviceInfo, R.sequence, 4, 4);
                                    device.Close();
                                    break;

                                case 8: //---- locked for edit
                                    device.device_properties.status = 0;
                                    device.device_status.login_inProgress = false;
                                    MyTSCDeviceName = device.device_properties.devicename;
                                    Log("Rsp_DB_CheckLogin: Locked for edit. device=" + device.device_properties.devicename);
                                    SendLoginRejectRsp(device, DeviceInfo, R.sequence, 4, 14);
                                    device.Close();
                                    break;

                                default:
                                    // Any other status, including the forced 255, is refused with
                                    // flags 0 and 14.
                                    device.device_properties.status = 0;
                                    device.device_status.login_inProgress = false;
                                    SendLoginRejectRsp(device, DeviceInfo, R.sequence, 0, 14);
                                    device.Close();
                                    break;
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;
                #endregion

                case eCommandID.CMD_DB_DEVICECLOSE_RSP:
                    #region CMD_DB_DEVICECLOSE_RSP
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            // The database answers a CMD_DB_DEVICECLOSE, such as those posted by
                            // JobCancelDone or the lost-device path. Only now is the name removed
                            // from TscDevices, and Remove simply returns false for a name that is
                            // not there.
                            TscTypes.result R = (TscTypes.result)msg.obj;
                            string DevName = (string)R.obj;
                            MyTSCDeviceName = DevName;
                            Log("Rsp_DB_DeviceClose: remove TSC device=" + DevName);
                            TscDevices.Remove(DevName);
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;
                #endregion

                //---- control messages
                case eCommandID.CMD_NODE_STARTUP:
                    #region CMD_NODE_STARTUP
                    {
                        //+++++ start internal start job
                        NodeConfiguration c = (NodeConfiguration)msg.obj;
                        // The configuration sent by the node replaces the default one built in the
                        // constructor. The start job is then created, registered and started.
                        myConfiguration = c;

                        DeviceControllerStart_JobID = IdGenerator.getID();
                        DeviceJob_StartCtrl jobMsg = new DeviceJob_StartCtrl(DeviceControllerStart_JobID, this);
                        // The start job can hand over timing classes through this event before its
                        // confirmation arrives.
                        jobMsg.OnSetTimingClasses += new DeviceJob_StartCtrl.OnSetTimingClassesDelegate(StartJob_OnSetTimingClasses);
                        JobDirectory.Add(DeviceControllerStart_JobID, jobMsg);

                        // The job is registered before Start, so a confirmation it triggers can
                        // already find it in JobDirectory.
                        jobMsg.Start();

                        DevCntrLog.LogWrite(eTLevel.NORMAL, eEventID.Not_Defined, "DevCntr:Start:Done", null, myConfiguration.NodeName, -1, 0);
                    }
                    break;
                #endregion

                case eCommandID.CMD_NODE_SHUTDOWN:
                    #region CMD_NODE_SHUTDOWN
                    {
                        // Shutdown first stops accepting connections, then closes every registered
                        // device. IPT devices are sent a maintenance request with idle time 1 and
                        // no new address just before their close.
                        if (server != null)
                            server.StopListener();

                        foreach (TscDevice device in TscDevices.Values)
                        {
                            if (device.device_status.Protocol == eGateProtocol.IPT)
                            {
                                TscDeviceMsg_IptMaintenanceRequest MsgMaint = new TscDeviceMsg_IptMaintenanceRequest(device.getNextSeqNo());
                                MsgMaint.newAddress = "";
                                MsgMaint.idleTime.val = 1;
                                device.SendMsg(MsgMaint);
                            }
                            device.Close();
                        }

                        // Stop ends the message thread and the listener; NCTRL is then told that
                        // the device controller is down.
                        Stop();  // base (msgNode) method stoppes thread

                        //--- informs Node_msgcentral that thread is down 
                        Msg msg2mc = new Msg(eCommandID.CMD_NODE_SHUTDOWN_CNF);
                        base.PostMsg(msg2mc, "NCTRL");
                    }
                    break;
                #endregion

                case eCommandID.CMD_DC_START_CNF:
                    #region CMD_DC_START_CNF
                    {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                            
                        // Job ID 0 in the confirmation means startup succeeded. The timing classes
                        // come from the result's obj, and obj2 is passed on to NCTRL with
                        // CMD_DEVICE_STARTUP_CNF.
                        if (msg.JobId == 0) //---- success
                        {
                            TimingClasses = (Dictionary<long, TimingClass>)((TscTypes.result)msg.obj).obj;
                                Msg msg2mc = new Msg(eCommandID.CMD_DEVICE_STARTUP_CNF, ((TscTypes.result)msg.obj).obj2);
                            base.PostMsg(msg2mc, "NCTRL");
                        }
                        else
                        {
                            // Any other ID is handed to the start job while it exists. When the
                            // job finishes, it is removed, its event is detached and the start ID
                            // is reset to 0.
                            if (DeviceControllerStart_JobID != 0)
                            {
                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                        bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                            ((DeviceJob_StartCtrl)IDeviceMsg).OnSetTimingClasses -= new DeviceJob_StartCtrl.OnSetTimingClassesDelegate(StartJob_OnSetTimingClasses);
                                            DeviceControllerStart_JobID = 0;
                                    }
                                }
                            }
                        }
                    }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                    }
                    break;
                #endregion

                #region Job
                case eCommandID.CMD_DC_ACTDEVICE_REQ:
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            // Job requests from other controllers carry their job ID. An ID of 0,
                            // or one with no running job, is ignored.
                            if (msg.JobId != 0)
                            {
                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;
                #endregion

                case eCommandID.CMD_DC_CHNTX_QRY:
                    #region CMD_DC_CHNTX_QRY
                    {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                            
                        if (msg.JobId != 0)
                        {
                            IDeviceJob IDeviceMsg;
                            bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                            if (result)
                            {
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                if (b)
                                {
                                    JobDirectory.Remove(IDeviceMsg.JobId);
                                }
                            }
                        }
                    }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                    }
                    break;
                #endregion

                case eCommandID.CMD_DC_DEACTDEVICE_REQ:
                case eCommandID.CMD_LL_CONNECT_REQ:
                case eCommandID.CMD_LL_RELEASE_REQ:
                case eCommandID.CMD_DC_CHNRX_QRY:
                case eCommandID.CMD_CS_OPEN_REQ:
                case eCommandID.CMD_DC_LINE_SET_REQ:
                case eCommandID.CMD_DC_LINE_RESET_REQ:
                    #region Job requests
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            // All seven commands share this dispatch by msg.JobId.
                            if (msg.JobId != 0)
                            {
                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;
                #endregion

                case eCommandID.CMD_DEV_DATA_TO_SWITCH:
                    #region CMD_DEV_DATA_TO_SWITCH
                    {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                            
                        // Data from the switch names its target gate in msg.data. It is sent only
                        // to a logged-in device, and only when the channel number matches the side
                        // that is connected, CS first; anything else is dropped silently.
                        if (TscDevices.TryGetValue(msg.data, out TscDevice device))
                        {
                            if (device.device_status.LoggedIn)
                            {
                                        Int64 ChnNo = ((datamsg)msg.obj).ChnNo;
                                if (device.device_status.CS.connected)
                                {
                                    if (ChnNo == device.device_status.CS.ChnNo)
                                    {
                                                device.SendData(((datamsg)msg.obj).buff, ((datamsg)msg.obj).count);
                                            }
                                        }
                                else if (device.device_status.LL.connected)
                                        {
                                            if (ChnNo == device.device_status.LL.ChnNo)
                                            {
                                                device.SendData(((datamsg)msg.obj).buff, ((datamsg)msg.obj).count);
                                            }
                                }
                            }
                        }
                        else
                        {
                            // Data for a gate that is not registered here is logged and discarded.
                            DevCntrLog.LogWrite(eTLevel.NORMAL, eEventID.Not_Defined, "Data received for unknown device : " + msg.data, null, myConfiguration.NodeName, -1, 0);
                        }                                                
                    }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                    }
                    break;
                #endregion

                #region Job
                case eCommandID.CMD_DEV_ALERT_LL:
                case eCommandID.CMD_DEV_DEVALERT_LL:
                    {
                        // Alerts name their destination gate and go to that device's LL job; an
                        // unknown gate is ignored without a log line.
                        LL_CS_Info LL_CS_Info = (LL_CS_Info)msg.obj;
                        string DevName = LL_CS_Info.Destination_GateName;

                        if (TscDevices.ContainsKey(DevName))
                        {
                            TscDevice device = TscDevices[DevName];
                            IDeviceJob IDeviceMsg;
                            bool result = JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceMsg);
                            if (result)
                            {
                                bool b = IDeviceMsg.ProcessMsg(msg);
                                if (b)
                                {
                                    JobDirectory.Remove(IDeviceMsg.JobId);
                                }
                            }
                        }
                    }
                    break;

                case eCommandID.CMD_DEV_ALERT_CS:
                    {
                        // CS alerts go to the device's CS job; an unknown gate is logged.
                        LL_CS_Info LL_CS_Info = (LL_CS_Info)msg.obj;
                        string DevName = LL_CS_Info.Destination_GateName;

                        if (TscDevices.ContainsKey(DevName))
                        {
                            TscDevice device = TscDevices[DevName];
                            IDeviceJob IDeviceMsg;
                            bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                            if (result)
                            {
                                bool b = IDeviceMsg.ProcessMsg(msg);
                                if (b)
                                {
                                    JobDirectory.Remove(IDeviceMsg.JobId);
                                }
                            }
                        }
                        else
                        {
                            DevCntrLog.LogWrite(eTLevel.NORMAL, eEventID.Not_Defined, "Cmd_Dev_Alert_CS device not served !!!:" + LL_CS_Info.Destination_GateName, null, myConfiguration.NodeName, -1, 0);
                        }
                    }
                    break;
                #endregion

                case eCommandID.CMD_CS_CLOSE_REQ:
                    #region CMD_CS_CLOSE_REQ
                    {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                            
                        if (msg.JobId != 0)
                        {
                            IDeviceJob IDeviceMsg;
                            bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                            if (result)
                            {
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                if (b)
                                {
                                    JobDirectory.Remove(IDeviceMsg.JobId);
                                }
                            }
                        }
                    }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                    }
                    break;
                #endregion

                #region Job
                case eCommandID.CMD_CS_CLOSE_DEV:
                    {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                            
                        // A CS close aimed at a device reaches its CS job only if CS.JobID is
                        // non-zero.
                        LL_CS_Info LL_CS_Info = (LL_CS_Info)msg.obj;
                        string DevName = LL_CS_Info.Destination_GateName;
                        if (TscDevices.ContainsKey(DevName))
                        {
                            TscDevice device = TscDevices[DevName];
                            if (device.device_status.CS.JobID != 0)
                            {
                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                                if (result)
                                {
                                        bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                    }
                                }
                            }
                        }
               }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                    }
                    break;
                #endregion

                #region Job
                case eCommandID.CMD_LL_ACKCONRQ_REQ:
                    {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            // An acknowledgement for a registered device goes to its CS job. When
                            // the device is not registered here, or has no CS job, a new CS job
                            // without a device is created, registered and given the message.
                            LL_CS_Info LL_CS_Info = (LL_CS_Info)msg.obj;
                            string DevName = LL_CS_Info.Destination_GateName;
                            if (TscDevices.ContainsKey(DevName))
                            {
                                TscDevice device = TscDevices[DevName];
                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                                if (result)
                                {
                                        bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                    }
                                }
                                else
                                {
                                    UInt64 Job_CS_id2 = IdGenerator.getID();
                                    DeviceJob_CS jobMsg_CS = new DeviceJob_CS(Job_CS_id2, this,null);
                                    JobDirectory.Add(Job_CS_id2, jobMsg_CS);
                                        bool b = jobMsg_CS.ProcessMsg(msg);
                                }
                            }
                            else
                            {
                                UInt64 Job_CS_id = IdGenerator.getID();

                                DeviceJob_CS jobMsg_CS = new DeviceJob_CS(Job_CS_id, this,null);
                                JobDirectory.Add(Job_CS_id, jobMsg_CS);

                                    bool b = jobMsg_CS.ProcessMsg(msg);
                            }

                        }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                    }
                    break;
                #endregion

                #region Job
                case eCommandID.CMD_DC_ACKCONRQ_REQ:
                    {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            // Unlike the LL variant above, nothing happens when the device or its
                            // CS job is missing.
                            LL_CS_Info LL_CS_Info = (LL_CS_Info)msg.obj;
                            string DevName = LL_CS_Info.Destination_GateName;
                            if (TscDevices.TryGetValue(DevName, out TscDevice device))
                            {
                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                                if (result)
                                {
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                    }
                                }
                            }
                        }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                    }
                    break;
                #endregion

                case eCommandID.CMD_CS_LOGIN_NEW_DEV_REQ:
                    #region CMD_CS_LOGIN_NEW_DEV_REQ
                    {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                            
                            // The request goes to the named device's LL job, while the matching
                            // response below goes to its CS job.
                            LL_CS_Info LL_CS_Info = (LL_CS_Info)msg.obj;
                            string DevName = LL_CS_Info.Destination_GateName;
                            if (TscDevices.TryGetValue(DevName, out TscDevice device))
                            {
                                if (JobDirectory.TryGetValue(device.device_status.LL.JobID, out IDeviceJob IDeviceMsg))
                                {
                                        bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                    }
                                }
                            }
                        }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                    }
                    break;
                #endregion

                case eCommandID.CMD_CS_LOGIN_NEW_DEV_RSP:
                    #region CMD_CS_LOGIN_NEW_DEV_RSP
                    {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                        LL_CS_Info LL_CS_Info = (LL_CS_Info)msg.obj;
                        string DevName = LL_CS_Info.Destination_GateName;
                        if (TscDevices.TryGetValue(DevName, out TscDevice device))
                        {
                            // The response is passed on only when CS.JobID is non-zero.
                            if (device.device_status.CS.JobID != 0)
                            {
                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(device.device_status.CS.JobID, out IDeviceMsg);
                                if (result)
                                {
                                        bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                    }
                                }
                            }
                        }
                    }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                    }
                    break;
                #endregion

                case eCommandID.CMD_CONNECT_LINE_COMMAND:
                case eCommandID.CMD_RELEASE_LINE_COMMAND:   
                case eCommandID.CMD_RELEASEALL_LINE_COMMAND:
                    #region CMD_DisConnect&Release
                    {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            // Line commands are routed by msg.JobId, like the job requests above.
                            if (msg.JobId != 0)
                            {
                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                        bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                    }
                                }
                            }
                    }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                }
                break;
                #endregion

                #region Cut & Maintenance
                case eCommandID.CMD_CUT_DEVICE:
                    {
                        // Every listed gate served here is closed. The reply to NCTRL echoes the
                        // requested count and web reference, however many gates were found.
                        TscTypes.CutDeviceParam CutParam = (TscTypes.CutDeviceParam)msg.obj;
                        foreach (string GateName in CutParam.GateList)
                        {
                            // ContainsKey keeps the indexer from throwing KeyNotFoundException for
                            // gates not served here.
                            if (TscDevices.ContainsKey(GateName))
                            {
                                TscDevice device = TscDevices[GateName];
                                device.Close();
                            }
                        }

                        TscTypes.CutDeviceRspParam CutRsp = new TscTypes.CutDeviceRspParam();
                        CutRsp.NumOfGates = CutParam.NumOfGates;
                        CutRsp.web_reference = CutParam.web_reference;
                        Msg msgRsp = new Msg(eCommandID.CMD_CUT_DEVICE_RSP, CutRsp);
                        base.PostMsg(msgRsp, "NCTRL");
                    }
                    break;

                case eCommandID.CMD_CUT_DEVICE_BY_NODE:
                    {
                        // Cut request from another node: the device is closed if served here, and
                        // the reply goes back to the requesting node named in SrcNodeName.
                        TscTypes.CutDeviceByNodeParam CutParam = (TscTypes.CutDeviceByNodeParam)msg.obj;
                        if (TscDevices.ContainsKey(CutParam.GateName))
                        {
                            TscDevice device = TscDevices[CutParam.GateName];
                            device.Close();
                        }

                        TscTypes.CutDeviceByNodeRspParam CutRsp = new TscTypes.CutDeviceByNodeRspParam();
                        CutRsp.GateName = CutParam.GateName;
                        Msg msgRsp = new Msg(eCommandID.CMD_CUT_DEVICE_BY_NODE_RSP, CutRsp);
                        msgRsp.data = CutParam.SrcNodeName;
                        base.PostMsg(msgRsp, "NCTRL");
                    }
                    break;

                case eCommandID.CMD_CUT_DEVICE_BY_NODE_RSP:
                    {
                        // The serving node confirmed the cut, so the wait timer set during login
                        // is removed.
                        TscTypes.CutDeviceByNodeRspParam CutRsp = (TscTypes.CutDeviceByNodeRspParam)msg.obj;
                        ClearDevCutResponseTimeoutTimer(CutRsp.GateName);
                    }
                    break;

                case eCommandID.CMD_CUT_CS:
                    {
                        // Each listed local gate gets its own CMD_ON_CUT_SINGLE_CS queued to this
                        // node, so the reply below is posted before those cuts are handled.
                        TscTypes.CutCSParam CutParam = (TscTypes.CutCSParam)msg.obj;
                        foreach (string GateName in CutParam.GateList)
                        {
                            if (TscDevices.ContainsKey(GateName))
                            {
                                MsgParam_CUT_SingleCS p = new MsgParam_CUT_SingleCS();
                                p.device = TscDevices[GateName];
                                Msg msgCut = new Msg(eCommandID.CMD_ON_CUT_SINGLE_CS, (object)p);
                                base.PostMsg(msgCut, base.Address);
                            }
                        }

                        TscTypes.CutCSRspParam CutRsp = new TscTypes.CutCSRspParam();
                        CutRsp.NumOfGates = CutParam.NumOfGates;
                        CutRsp.web_reference = CutParam.web_reference;
                        Msg msgRsp = new Msg(eCommandID.CMD_CUT_CS_RSP, CutRsp);
                        base.PostMsg(msgRsp, "NCTRL");
                    }
                    break;

                case eCommandID.CMD_ON_CUT_SINGLE_CS:
                    {
                        // The queued cut, with its device parameter, is passed unchanged to the
                        // device's CS job.
                        MsgParam_CUT_SingleCS p1 = (MsgParam_CUT_SingleCS)msg.obj;
                        if (p1.device != null)
                        {
                            IDeviceJob IDeviceMsg;
                            bool result = JobDirectory.TryGetValue(p1.device.device_status.CS.JobID, out IDeviceMsg);
                            if (result)
                            {
                                bool b = IDeviceMsg.ProcessMsg(msg);
                                if (b)
                                {
                                    JobDirectory.Remove(IDeviceMsg.JobId);
                                }
                            }
                        }
                    }
                    break;

                case eCommandID.CMD_SET_MAINT_WINDOW:
                    {
                        // Entries have the form gatename;nodename. Local IPT devices get a
                        // maintenance request queued. Entries for gates not served here are
                        // grouped by the node after the semicolon, skipping this node and empty
                        // names, and each group is forwarded once. With this node N1 and entries
                        // A;N2, B;N2 and C;N1, none of them local, N2 receives one request with
                        // two gates and C is dropped.
                        TscTypes.SetMWindowParam WinParam = (TscTypes.SetMWindowParam)msg.obj;
                        Dictionary<string, GatesOnNode> OtherNodes = new Dictionary<string, GatesOnNode>();

                        foreach (string GateEntry in WinParam.GateList)
                        {
                            //---- entry: "gatename;nodename"
                            string[] parts = GateEntry.Split(new char[] { ';' });
                            // An entry without a semicolon gives a single part. It is used only
                            // when the gate is local, since the forwarding branch requires a
                            // second part.
                            if (TscDevices.ContainsKey(parts[0]))
                            {
                                TscDevice device = TscDevices[parts[0]];
                                // Local devices of other protocols get no maintenance request.
                                if (device.device_status.Protocol == eGateProtocol.IPT)
                                {
                                    MsgParam_SingleMaintWindow p = new MsgParam_SingleMaintWindow();
                                    p.device = device;
                                    p.window = WinParam.window;
                                    p.newAddress = WinParam.newAddress;
                                    Msg msgWin = new Msg(eCommandID.CMD_ON_SINGLE_MAINT_WINDOW, (object)p);
                                    base.PostMsg(msgWin, base.Address);
                                }
                            }
                            else if (parts.Length > 1 && parts[1] != myConfiguration.NodeName && parts[1] != "")
                            {
                                // A node seen for the first time gets a new group before the entry
                                // is added to it.
                                if (!OtherNodes.ContainsKey(parts[1]))
                                {
                                    GatesOnNode node = new GatesOnNode();
                                    node.NodeName = parts[1];
                                    OtherNodes.Add(parts[1], node);
                                }

                                GatesOnNode gatesOnNode;
                                if (OtherNodes.TryGetValue(parts[1], out gatesOnNode))
                                {
                                    gatesOnNode.GateList.Add(GateEntry);
                                }
                            }
                        }

                        //---- forward to the serving nodes
                        foreach (GatesOnNode gatesOnNode in OtherNodes.Values)
                        {
                            // This repeats the filter above, so every group reaching here is for
                            // another node.
                            if (gatesOnNode.NodeName != myConfiguration.NodeName)
                            {
                                TscTypes.SetMWindowParam NodeParam = new TscTypes.SetMWindowParam();
                                NodeParam.GateList = gatesOnNode.GateList;
                                NodeParam.newAddress = WinParam.newAddress;
                                NodeParam.window = WinParam.window;
                                // Forwarded requests carry no web reference, and their gate count
                                // is the size of their own group.
                                NodeParam.web_reference = null;
                                NodeParam.NumOfGates = gatesOnNode.GateList.Count;
                                Msg msgNode = new Msg(eCommandID.CMD_SET_MAINT_WINDOW_NODE, NodeParam);
                                msgNode.data = gatesOnNode.NodeName;
                                base.PostMsg(msgNode, "NCTRL");
                            }
                        }

                        // The reply echoes the original gate count, including forwarded and
                        // skipped entries.
                        TscTypes.SetMWindowRspParam WinRsp = new TscTypes.SetMWindowRspParam();
                        WinRsp.NumOfGates = WinParam.NumOfGates;
                        WinRsp.web_reference = WinParam.web_reference;
                        Msg msgRsp = new Msg(eCommandID.CMD_SET_MAINT_WINDOW_RSP, WinRsp);
                        base.PostMsg(msgRsp, "NCTRL");
                    }
                    break;

                case eCommandID.CMD_ON_SINGLE_MAINT_WINDOW:
                    {
                        MsgParam_SingleMaintWindow p1 = (MsgParam_SingleMaintWindow)msg.obj;
                        if (p1.device != null)
                        {
                            // Sends the request with the window as idle time and starts a response
                            // timer with interval 30 and job ID 0, so a device that does not
                            // answer is closed. The window is stored for the database update that
                            // follows a positive answer.
                            TscDeviceMsg_IptMaintenanceRequest MsgMaint = new TscDeviceMsg_IptMaintenanceRequest(p1.device.getNextSeqNo());
                            MsgMaint.newAddress = p1.newAddress;
                            MsgMaint.idleTime.val = p1.window;
                            p1.device.SendMsg(MsgMaint);
                            p1.device.device_status.IptMaintenanceStatus.ResponseTimer = SetUpResponseTimeoutTimer(p1.device, 0, MsgMaint.Header.Sequence, 30);
                            p1.device.device_status.IptMaintenanceStatus.interval = p1.window;
                        }
                    }
                    break;

                case eCommandID.CMD_IPT_NEW_MAINTENANCE_WINDOW_RESPONSE:
                    {
                        MsgParam_IptMaintenanceResponse p1 = (MsgParam_IptMaintenanceResponse)msg.obj;
                        // Queued maintenance answers are unpacked and handled here.
                        msg_OnIptMaintenanceResponse(p1.device, p1.response, p1.seq);
                    }
                    break;

                case eCommandID.CMD_DEV_TO_DB_REQ:
                    {
                        // Wraps the requested object in a CMD_DB_REQ for the database controller.
                        Msg msgDb = new Msg(eCommandID.CMD_DB_REQ, 0, msg.obj);
                        base.PostMsg(msgDb, "DBCTRL");
                    }
                    break;

                case eCommandID.CMD_DB_CLEAR_DEVCUT_TIMER:
                    {
                        // The database asks for the cut timer of the gate named in msg.data to be
                        // removed.
                        ClearDevCutResponseTimeoutTimer(msg.data);
                        DevCntrLog.LogWrite(eTLevel.VERBOSE, eEventID.Not_Defined, "Rsp_DB ClearDevCutResponseTimeoutTimer Gate:" + msg.data, msg.data, myConfiguration.NodeName, -1, 0);
                    }
                    break;
                #endregion

                #region Push
                case eCommandID.CMD_DB_GET_PUSH_TARGET_NAMELIST:
                    {
                        Log("DevCntr:Rsp_DB_GetPushTargetNameList");
                        // Push replies from the database are routed by msg.JobId; an ID of 0 or an
                        // unknown job is only logged. The next cases follow the same steps, some
                        // of them under thisLock.
                        if (msg.JobId == 0)
                        {
                            Log("msg.JobId:0:no job");
                        }
                        else
                        {
                            Log("Dispatch:MessageTo:PushJob");

                            IDeviceJob IDeviceMsg;
                            bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                            if (result)
                            {
                                Log("PushJob:Found:JobID:" + msg.JobId);
                                bool b = IDeviceMsg.ProcessMsg(msg);
                                if (b)
                                {
                                    JobDirectory.Remove(IDeviceMsg.JobId);
                                    Log("Remove:PushJob");
                                }
                            }
                            else
                            {
                                Log("PushJob:Not Found");
                            }
                        }
                    }
                    break;

                case eCommandID.CMD_DB_GET_PUSH_TARGET_LIST:
                    {
                        Log("DevCntr:Rsp_DB_GetPushTargetList");
                        if (msg.JobId == 0)
                        {
                            Log("msg.JobId:0:no job");
                        }
                        else
                        {
                            Log("Dispatch:MessageTo:PushJob");

                            IDeviceJob IDeviceMsg;
                            bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                            if (result)
                            {
                                Log("PushJob:Found:JobID:" + msg.JobId);
                                bool b = IDeviceMsg.ProcessMsg(msg);
                                if (b)
                                {
                                    JobDirectory.Remove(IDeviceMsg.JobId);
                                    Log("Remove:PushJob");
                                }
                            }
                            else
                            {
                                Log("PushJob:Not Found");
                            }
                        }
                    }
                    break;

                case TscTypes.eCommandID.CMD_PUSH_CHANNEL_CHECK_REQUEST:
                    {
                        Log("DevCntr:Rsp_DB_PushChannelCheck");
                        if (msg.JobId == 0)
                        {
                            Log("msg.JobId:0:no job");
                        }
                        else
                        {
                            Log("Dispatch:MessageTo:PushJob");
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                    Log("PushJob:Found:JobID:" + msg.JobId);
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                        Log("Remove:PushJob");
                                    }
                                }
                                else
                                {
                                    Log("PushJob:Not Found");
                                }
                            }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                        }
                    }
                    break;

                case TscTypes.eCommandID.CMD_DB_GET_PUSH_LIST:
                    {
                        Log("DevCntr:Rsp_DB_GetAllPushTargetList");
                        if (msg.JobId == 0)
                        {
                            Log("msg.JobId:0:no job");
                        }
                        else
                        {
                            Log("Dispatch:MessageTo:PushJob");

                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);
                                
                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                    Log("PushJob:Found:JobID:" + msg.JobId);
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                        Log("Remove:PushJob");
                                    }
                                }
                                else
                                {
                                    Log("PushJob:Not Found");
                                }
                            }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                        }
                    }
                    break;

                case TscTypes.eCommandID.CMD_PUSH_DATA_RESPONSE:
                    {
                        // Push data responses are routed by source gate name to that device's Push
                        // job, not by msg.JobId, which is only logged.
                        TscTypes.PushDataResponseMsg pushDataResponse = (TscTypes.PushDataResponseMsg)msg.obj;
                        Log("DevCntr:Rsp_Data_IptPushDataTransferResponse");
                        Log(":sGateName (Target):" + pushDataResponse.PDataPara.sTargetGateName);
                        Log(":Account (Source):" + pushDataResponse.PDataPara.account);

                        string sourceGateName = pushDataResponse.PDataPara.sPushSourceGateName;
                        if (TscDevices.ContainsKey(sourceGateName))
                        {
                            bool lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                                Log("DevCntr:Found device Entry in Dictionary");
                                TscDevice device = TscDevices[sourceGateName];

                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                                Log("msg.JobId:" + msg.JobId);
                                Log("device.device_status.Push.JobID:" + device.device_status.Push.JobID);
                                if (result)
                                {
                                    Log("DevCntr:Found Push Job");
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                        Log("Remove:PushJob");
                                    }
                                }
                            }
                            finally
                            {
                                if (lockTaken)
                                    System.Threading.Monitor.Exit(thisLock);
                            }
                        }
                        else
                        {
                            DevCntrLog.LogWrite(eTLevel.NORMAL, eEventID.Not_Defined, "Error:Push Job not Found", null, myConfiguration.NodeName, -1, 0);
                        }
                    }
                    break;

                    case TscTypes.eCommandID.CMD_CMD_PUSH_CHANNEL_TERM_REQUEST:
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            Log("DevCntr:Cmd_Push_ChannelTerminate_Request");

                            // Channel termination is routed by the push source gate name.
                            TscTypes.PushDataTerminateParameter PDataPara = (TscTypes.PushDataTerminateParameter)msg.obj;
                            if (TscDevices.ContainsKey(PDataPara.sPushSourceGateName))
                            {
                                Log("DevCntr:Found Gatename Entry in Dictionary:" + PDataPara.sPushSourceGateName);
                                TscDevice device = TscDevices[PDataPara.sPushSourceGateName];

                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                                Log("msg.JobId:" + msg.JobId);
                                Log("device.device_status.Push.JobID:" + device.device_status.Push.JobID);
                                if (result)
                                {
                                    Log("DevCntr:Found Push Job");
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                        Log("Remove:PushJob");
                                    }
                                }
                            }
                            else
                            {
                                DevCntrLog.LogWrite(eTLevel.NORMAL, eEventID.Not_Defined, "Error:Push Job not Found", null, myConfiguration.NodeName, -1, 0);
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;

                case TscTypes.eCommandID.CMD_PUSH_DATA_REQUEST:
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            Log("DevCntr:Cmd_Data_IptPushDataTransferRequest");
                            // Push data requests are routed by the target gate name, the device
                            // that is to receive the data.
                            TscTypes.PushDataRequestMsg pushDataRequest = (TscTypes.PushDataRequestMsg)msg.obj;
                            if (TscDevices.ContainsKey(pushDataRequest.PDataPara.sTargetGateName))
                            {
                                Log("DevCntr:Found device Entry in Dictionary");
                                TscDevice device = TscDevices[pushDataRequest.PDataPara.sTargetGateName];

                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                                Log("msg.JobId:" + msg.JobId);
                                Log("device.device_status.Push.JobID:" + device.device_status.Push.JobID);
                                if (result)
                                {
                                    Log("DevCntr:Found Push Job");
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                        Log("Remove:PushJob");
                                    }
                                }
                            }
                            else
                            {
                                DevCntrLog.LogWrite(eTLevel.NORMAL, eEventID.Not_Defined, "Error:Push Job not Found", null, myConfiguration.NodeName, -1, 0);
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                         }
                    }
                    break;

                    case TscTypes.eCommandID.CMD_PUSH_DATA_TRANSFER_ERROR:
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            Log("DevCntr:Rsp_Data_PushDataTransferError");
                            if (msg.JobId == 0)
                            {
                                Log("msg.JobId:0:no job");
                            }
                            else
                            {
                                Log("Dispatch:MessageTo:PushJob");
                                Log("msg.JobId:" + msg.JobId);

                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                    Log("PushJob:Found:JobID:" + msg.JobId);
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                        Log("Remove:PushJob");
                                    }
                                }
                                else
                                {
                                    Log("PushJob:Not Found");
                                }
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;

                case eCommandID.CMD_DB_CHAN_OPEN_REQUEST:
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            Log("DevCntr:Rsp_DB_PushOpen");
                            if (msg.JobId == 0)
                            {
                                Log("msg.JobId:0:no job");
                            }
                            else
                            {
                                Log("Dispatch:MessageTo:PushJob");

                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                    Log("PushJob:Found:JobID:" + msg.JobId);
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                        Log("Remove:PushJob");
                                    }
                                }
                                else
                                {
                                    Log("PushJob:Not Found");
                                }
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;

                    case eCommandID.CMD_DB_CHAN_CLOSE_REQUEST:
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            Log("DevCntr:Rsp_DB_PushClose");
                            if (msg.JobId == 0)
                            {
                                Log("msg.JobId:0:no job");
                            }
                            else
                            {
                                Log("Dispatch:MessageTo:PushJob");

                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                    Log("PushJob:Found:JobID:" + msg.JobId);
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                        Log("Remove:PushJob");
                                    }
                                }
                                else
                                {
                                    Log("PushJob:Not Found");
                                }
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;

                case eCommandID.CMD_DB_GATE_CLOSED_CONFIRM:
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            Log("DevCntr:Rsp_DB_PushCloseGate");
                            if (msg.JobId == 0)
                            {
                                Log("msg.JobId:0:no job");
                            }
                            else
                            {
                                Log("Dispatch:MessageTo:PushJob");

                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                    Log("PushJob:Found:JobID:" + msg.JobId);
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                        Log("Remove:PushJob");
                                    }
                                }
                                else
                                {
                                    Log("PushJob:Not Found");
                                }
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;

                    case eCommandID.CMD_DB_REGISTER_REQUEST:
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            Log("DevCntr:Rsp_DB_PushTargetRegister");
                            if (msg.JobId == 0)
                            {
                                Log("msg.JobId:0:no job");
                            }
                            else
                            {
                                Log("Dispatch:MessageTo:PushJob");

                                IDeviceJob IDeviceMsg;
                                bool result = JobDirectory.TryGetValue(msg.JobId, out IDeviceMsg);
                                if (result)
                                {
                                    Log("PushJob:Found:JobID:" + msg.JobId);
                                    bool b = IDeviceMsg.ProcessMsg(msg);
                                    if (b)
                                    {
                                        JobDirectory.Remove(IDeviceMsg.JobId);
                                        Log("Remove:PushJob");
                                    }
                                }
                                else
                                {
                                    Log("PushJob:Not Found");
                                }
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;

                case eCommandID.CMD_DB_DEREGISTER_REQUEST:
                        {
                            Log("DevCntr:Rsp_DB_PushTargetDeRegister");
                        // Deregistration replies are routed by msg.JobId; an unknown ID is ignored
                        // without a log line.
                        if (JobDirectory.TryGetValue(msg.JobId, out IDeviceJob IDeviceMsg))
                        {
                            bool b = IDeviceMsg.ProcessMsg(msg);
                            if (b)
                            {
                                JobDirectory.Remove(IDeviceMsg.JobId);
                            }
                        }
                    }
                    break;

                    case TscTypes.eCommandID.CMD_IPT_PUSH_TARGET_LST_REQU:
                    {
                        MsgParam_IptPushTargetNameListRequest p1 = (MsgParam_IptPushTargetNameListRequest)msg.obj;
                        // From here on, events queued by the device_* handlers are unpacked and
                        // passed to their msg_* handlers. The push family takes its sequence
                        // number from msg.seq.
                        msg_OnPushTargetNamelistRequest(p1.device, p1.sTargetName, p1.sAccount, p1.sNumber, p1.sVersion, p1.sDeviceID, msg.seq);
                        }
                    break;

                    case TscTypes.eCommandID.CMD_IPT_PUSH_TARGET_REGISTER_RQU:
                        {
                        MsgParam_IptPushTargetRegisterRequest p1 = (MsgParam_IptPushTargetRegisterRequest)msg.obj;
                        msg_OnIptPushTargetRegisterRequest(p1.device, p1.targetName, p1.maxPacketSize, p1.maxWindowSize, msg.seq);
                        }
                    break;

                    case TscTypes.eCommandID.CMD_IPT_PUSH_TARGET_DEREG_RQU:
                        {
                        MsgParam_IptPushTargetDeregisterRequest p1 = (MsgParam_IptPushTargetDeregisterRequest)msg.obj;
                        msg_OnIptPushTargetDeregisterRequest(p1.device, p1.targetName, msg.seq);
                        }
                    break;

                    case TscTypes.eCommandID.CMD_IPT_PUSH_CHANNEL_CLOSE_RSP:
                        {
                        MsgParam_IptPushChannelCloseResponse p1 = (MsgParam_IptPushChannelCloseResponse)msg.obj;
                        msg_OnIptPushChannelCloseResponse(p1.device, p1.response, p1.PushChannelNumber, msg.seq);
                        }
                    break;

                    case TscTypes.eCommandID.CMD_IPT_PUSH_CHANNEL_CLOSE_RQU:
                        {
                        MsgParam_IptPushChannelCloseRequest p1 = (MsgParam_IptPushChannelCloseRequest)msg.obj;
                        msg_OnIptPushChannelCloseRequest(p1.device, p1.PushChannelNumber, msg.seq);
                        }
                    break;

                    case TscTypes.eCommandID.CMD_IPT_PUSH_DATA_TRANSFER_RSP:
                        {
                        MsgParam_OnIptPushDataTransferResponse p1 = (MsgParam_OnIptPushDataTransferResponse)msg.obj;
                        msg_OnIptPushDataTransferResponse(p1.device, p1.response, p1.status, p1.blockNumber, p1.channelNumber, p1.dataSourceId, msg.seq);
                        }
                    break;

                    case TscTypes.eCommandID.CMD_IPT_PUSH_DATA_TRANSFER_RQU:
                        {
                        MsgParam_OnIptPushDataTransferRequest p1 = (MsgParam_OnIptPushDataTransferRequest)msg.obj;
                        msg_OnIptPushDataTransferRequest(p1.device, p1.status, p1.blockNumber, p1.channelNumber, p1.dataSourceId, p1.ArraySize, p1.dataBlock, msg.seq);
                        }
                    break;

                    case TscTypes.eCommandID.CMD_IPT_PUSH_CHANNEL_OPEN_RQU:
                        {
                        MsgParam_IptPushChannelOpenRequest p1 = (MsgParam_IptPushChannelOpenRequest)msg.obj;
                        msg_OnIptPushChannelOpenRequest(p1.device, p1.target, p1.ackTimeout, msg.seq);
                        }
                    break;

                #endregion

                case eCommandID.CMD_ON_LOGOUTRQU:
                    {
                        MsgParam_LOGOUTRQU p1 = (MsgParam_LOGOUTRQU)msg.obj;
                        msg_OnLOGOUTRQU(p1.device, p1.Reason);
                    }
            break;

                case eCommandID.CMD_ON_RSP_TIMEOUT:
                    {
                        MsgParam_ResponseTimerTimeOut p1 = (MsgParam_ResponseTimerTimeOut)msg.obj;
                        msg_ResponseTimer_OnTimeOut(p1.device, p1.JobId, p1.SequenceNr, p1.TimerRef);
                    }
            break;

                case eCommandID.CMD_ON_CUT_RSP_TIMEOUT:
                        {
                        MsgParam_DevCutResponseTimerTimeOut p1 = (MsgParam_DevCutResponseTimerTimeOut)msg.obj;
                        msg_DevCutResponseTimer_OnTimeOut(p1.devicename, p1.OldNodeName, p1.TimerRef);
                        }
                    break;

                case eCommandID.CMD_ON_DATAWDOGTIMEOUT:
                        {
                        MsgParam_DataWdtTimeout p1 = (MsgParam_DataWdtTimeout)msg.obj;
                        msg_OnDataWdtTimeout(p1.device);
                        }
                    break;

                case eCommandID.CMD_ON_WATCHDOGTIMEOUT:
                        {
                        MsgParam_WatchdogTimeout p1 = (MsgParam_WatchdogTimeout)msg.obj;
                        msg_OnWatchdogTimeout(p1.device);
                        }
                    break;

                case eCommandID.CMD_ON_WATCHDOG:
                        {
                        MsgParam_Watchdog p1 = (MsgParam_Watchdog)msg.obj;
                        // Queued watchdogs reach msg_OnWatchdog here; IPT watchdog requests reach
                        // it through msg_OnIptWtgRequest instead.
                        msg_OnWatchdog(p1.device);
                        }
                    break;

                case eCommandID.CMD_ON_DEVICEID:
                    {
                        MsgParam_DEVIDRSP p1 = (MsgParam_DEVIDRSP)msg.obj;
                        msg_OnDEVIDRSP(p1.device, p1.DeviceID);
                    }
                    break;

                case eCommandID.CMD_ON_IPT_DEV_IDENTIFIER_RESPONSE:
                    {
                        MsgParam_IptDeviceIdentifierResponse p1 = (MsgParam_IptDeviceIdentifierResponse)msg.obj;
                        msg_OnIptDeviceIdentifierResponse(p1.device, p1.deviceID, p1.seq);
                    }
                    break;

                case eCommandID.CMD_ON_TERMRQU:
                    {
                        MsgParam_TERMRQU p1 = (MsgParam_TERMRQU)msg.obj;
                        msg_OnTERMRQU(p1.device);
                    }
                    break;

                case eCommandID.CMD_ON_TERMRSP:
                    {
                        MsgParam_TERMRSP p1 = (MsgParam_TERMRSP)msg.obj;
                        msg_OnTERMRSP(p1.device, p1.response);
                    }
                    break;

                case eCommandID.CMD_ON_CONNRSP:
                    {
                        MsgParam_CONNRSP p1 = (MsgParam_CONNRSP)msg.obj;
                        msg_OnCONNRSP(p1.device, p1.response);
                    }
                    break;

                case eCommandID.CMD_ON_CONNRQU:
                    {
                        MsgParam_CONNRQU p1 = (MsgParam_CONNRQU)msg.obj;
                        msg_OnCONNRQU(p1.device, p1.PhoneNumber);
                    }
                    break;

                case eCommandID.CMD_ON_CLOSE:
                    {
                        MsgParam_Close p1 = (MsgParam_Close)msg.obj;
                        msg_OnClose(p1.device);
                    }
                    break;
               
                case eCommandID.CMD_ON_LOGIN:
            {
                MsgParam_Login p1 = (MsgParam_Login) msg.obj;
                msg_OnLogin(p1.device, p1.user, p1.passwd, p1.ip, p1.sequence);
            }
            break;

                case eCommandID.CMD_ON_IPT_CONNECTION_CLOSE_RESPONSE:
              {
                MsgParam_IptConnectionCloseResponse p1 = (MsgParam_IptConnectionCloseResponse) msg.obj;
                msg_OnIptConnectionCloseResponse(p1.device, p1.response, p1.seq);
            }
                break;

                case eCommandID.CMD_ON_IPT_CONNECTION_CLOSE_REQUEST:
            {
                MsgParam_IptConnectionCloseRequest p1 = (MsgParam_IptConnectionCloseRequest) msg.obj;
                msg_OnIptConnectionCloseRequest(p1.device, p1.seq);
            }
                break;

        case eCommandID.CMD_ON_IPT_CONNECTION_OPEN_RESPONSE:
            {
                MsgParam_IptConnectionOpenResponse p1 = (MsgParam_IptConnectionOpenResponse) msg.obj;
                msg_OnIptConnectionOpenResponse(p1.device, p1.response, p1.seq);
            }
            break;

        case eCommandID.CMD_ON_IPT_CONNECTION_OPEN_REQUEST:
            {
                MsgParam_IptConnectionOpenRequest p1 = (MsgParam_IptConnectionOpenRequest) msg.obj;
                msg_OnIptConnectionOpenRequest(p1.device, p1.number, p1.seq);
            }
            break;

        case eCommandID.CMD_ON_IPSTATRSP:
            {
                MsgParam_IPSTATRSP p1 = (MsgParam_IPSTATRSP) msg.obj;
                msg_OnIPSTATRSP(p1.device, p1.IP_RX_HB, p1.IP_RX_LB, p1.IP_TX_HB, p1.IP_TX_LB);
            }
            break;

        case eCommandID.CMD_ON_FWVERRSP:
            {
                MsgParam_FWVERRSP p1 = (MsgParam_FWVERRSP) msg.obj;
                msg_OnFWVERRSP(p1.device, p1.version);
            }
            break;

        case eCommandID.CMD_ON_PVERRSP:
            {
                MsgParam_PVERRSP p1 = (MsgParam_PVERRSP) msg.obj;
                msg_OnPVERRSP(p1.device, p1.version);
            }
            break;

                case eCommandID.CMD_ON_IPT_IPSTATISTIC_RESPONSE:
            {
                MsgParam_IptIPStatisticResponse p1 = (MsgParam_IptIPStatisticResponse) msg.obj;
                msg_OnIptIPStatisticResponse(p1.device, p1.response, p1.IP_RX, p1.IP_TX, p1.seq);
            }
                break;

                case eCommandID.CMD_ON_IPT_DEV_FIRMWARE_RESPONSE:
                    {
                MsgParam_IptDeviceFirmwareResponse p1 = (MsgParam_IptDeviceFirmwareResponse) msg.obj;
                msg_OnIptDeviceFirmwareResponse(p1.device, p1.version, p1.seq);
            }
                    break;

                case eCommandID.CMD_ON_IPT_PROTOCOL_VERSION_RESPONSE:
            {
                MsgParam_IptProtocolVersionResponse p1 = (MsgParam_IptProtocolVersionResponse) msg.obj;
                msg_OnIptProtocolVersionResponse(p1.device, p1.response, p1.seq);
            }
                break;

                case eCommandID.CMD_CLOSE:
                    {
                        msg_Close((TscDevice)msg.obj);
                    }
                    break;

                case eCommandID.CMD_NOTIFY_GATEWAY_DOWN:
                    {
                        // A node-down notice is logged and rebroadcast to DCTRL as
                        // CMD_NODE_DOWN_BROADCAST with the node name.
                        Log("DevCntr: Node is Down:" + msg.data);

                        Msg msgDOWN = new Msg(eCommandID.CMD_NODE_DOWN_BROADCAST);
                        msgDOWN.data = msg.data;
                        base.PostMsg(msgDOWN, "DCTRL");
                    }
                    break;

                case eCommandID.CMD_DB_MAINTENANCE_NODE:
                    {
                        TscTypes.PushGateListFromNode pushGateList = (TscTypes.PushGateListFromNode)msg.obj;
                        }
                    break;

                case eCommandID.CMD_DEV_INTERNAL_PUSH_CONNECTION_NODEDOWN:
                    {
                        bool lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(thisLock, ref lockTaken);

                            // Handles the loss of the node named in msg.data. Push channels are
                            // matched by account to local devices, whose Push jobs hear of it as
                            // CMD_NOTIFY_GATEWAY_DOWN; channels whose account is not served here
                            // are skipped.
                            TscTypes.ConnectionList p1 = (TscTypes.ConnectionList)msg.obj;

                            foreach (TscTypes.PushDataParameter pushChannelParameter in p1.PushChnList.Values)
                            {
                                if (TscDevices.TryGetValue(pushChannelParameter.account, out TscDevice device))
                                {
                                    IDeviceJob IDeviceMsg;
                                    bool result = JobDirectory.TryGetValue(device.device_status.Push.JobID, out IDeviceMsg);
                                    if (result)
                                    {
                                        Log("PushJob:Found:JobID:" + device.device_status.Push.JobID);

                                        Msg msg_ = new Msg(eCommandID.CMD_NOTIFY_GATEWAY_DOWN);
                                        msg_.obj = pushChannelParameter;
                                        // The channel fields go into the message slots the Push
                                        // job reads: channel number and source job ID in iData1
                                        // and iData2, the node and gate names in sData and sData1
                                        // to sData4, and the whole parameter in obj.
                                        msg_.iData1 = pushChannelParameter.iChannelNumber;
                                        msg_.iData2 = pushChannelParameter.iPushSourceJobID;
                                        msg_.sData1 = pushChannelParameter.sPushSourceGateName;
                                        msg_.sData2 = pushChannelParameter.sPushSourceNoteName;
                                        msg_.sData3 = pushChannelParameter.sTargetGateName;
                                        msg_.sData4 = pushChannelParameter.sTargetName;
                                        msg_.sData = pushChannelParameter.sTargetNoteName;

                                        bool b = IDeviceMsg.ProcessMsg(msg_);
                                        if (b)
                                        {
                                            JobDirectory.Remove(IDeviceMsg.JobId);
                                            Log("Remove:PushJob:" + device.device_status.Push.JobID);
                                        }
                                    }
                                }
                            }

                            // For each switch channel that touches the failed node, the gate at
                            // the other end is chosen: if NodeName1 is the failed node, GateName2
                            // is cleaned up, and the other way round. Channels that touch neither
                            // are skipped, and so are gates not served here.
                            foreach (TscTypes.ConnectionList.Channel switchChannelParameter in p1.Channels.Values)
                            {
                                String GateNameId = null;

                                if (switchChannelParameter.NodeName1.Equals(msg.data))
                                {
                                    GateNameId = switchChannelParameter.GateName2;
                                }
                                else if (switchChannelParameter.NodeName2.Equals(msg.data))
                                {
                                    GateNameId = switchChannelParameter.GateName1;
                                }
                                if (GateNameId != null)
                                {
                                    if (TscDevices.TryGetValue(GateNameId, out TscDevice device))
                                    {   
                                        // The failed node's name is passed on and compared with
                                        // the remote node names stored on the device's CS and LL
                                        // sides.
                                        msg_OnCleanConnectionsByNodeDown(device, msg.data);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (lockTaken)
                                System.Threading.Monitor.Exit(thisLock);
                        }
                    }
                    break;

                    case eCommandID.CMD_ON_IPT_PROTOCOL_VERSION_REQUEST:
                    {
                        MsgParam_IptProtocolVersionRequest p1 = (MsgParam_IptProtocolVersionRequest)msg.obj;
                        msg_OnIptProtocolVersionRequest(p1.device, p1.seq);
                        }
                    break;

                    case eCommandID.CMD_ON_IPT_WTG_REQUEST:
                        {
                        MsgParam_IptWtgRequest p1 = (MsgParam_IptWtgRequest)msg.obj;
                        msg_OnIptWtgRequest(p1.device, p1.seq);
                        }
                    break;

                case eCommandID.CMD_ON_DEVICEID_TIMEOUT:
                    {
                        MsgParam_DevIdTimeout p1 = (MsgParam_DevIdTimeout)msg.obj;
                        msg_OnDevIdTimeout(p1.device);
                    }
                    break;

                case eCommandID.CMD_ON_IPT_IPSTATISTIC_REQUEST:
                    {
                        MsgParam_IptIPStatisticRequest p1 = (MsgParam_IptIPStatisticRequest)msg.obj;
                        msg_OnIptIPStatisticRequest(p1.device, p1.cmd, p1.seq);
                    }
                    break;

        case eCommandID.CMD_ON_IPT_DEV_IDENTIFIER_REQUEST:
            {
                MsgParam_IptDeviceIdentifierRequest p1 = (MsgParam_IptDeviceIdentifierRequest) msg.obj;
                msg_OnIptDeviceIdentifierRequest(p1.device, p1.seq);
            }
            break;

        case eCommandID.CMD_ON_IPT_DEV_TIME_REQUEST:
            {
                MsgParam_IptDeviceTimeRequest p1 = (MsgParam_IptDeviceTimeRequest) msg.obj;
                msg_OnIptDeviceTimeRequest(p1.device, p1.seq);
            }
            break;

        case eCommandID.CMD_ON_IPT_DEV_FIRMWARE_REQUEST:
            {
                MsgParam_IptDeviceFirmwareRequest p1 = (MsgParam_IptDeviceFirmwareRequest) msg.obj;
                msg_OnIptDeviceFirmwareRequest(p1.device, p1.seq);
            }
            break;

        case eCommandID.CMD_ON_IPT_TRACEROUTE_REQUEST:
            {
                MsgParam_IptTracerouteRequest p1 = (MsgParam_IptTracerouteRequest) msg.obj;
                msg_OnIptTracerouteRequest(p1.device, p1.IPTLink, p1.TracerouteIndex, p1.HopCounter, p1.PushChannelNumber, p1.seq);
            }
            break;

        case eCommandID.CMD_ON_IPT_DEV_AUTHEN_REQUEST:
            {
                MsgParam_IptDeviceAuthenticationRequest p1 = (MsgParam_IptDeviceAuthenticationRequest) msg.obj;
                msg_OnIptDeviceAuthenticationRequest(p1.device, p1.cmd, p1.seq);
            }
            break;

        case eCommandID.CMD_ON_IPT_NETWORK_STATUS_REQUEST:
            {
                MsgParam_IptNetworkStatusRequest p1 = (MsgParam_IptNetworkStatusRequest) msg.obj;
                msg_OnIptNetworkStatusRequest(p1.device, p1.cmd, p1.seq);
            }
            break;

        case eCommandID.CMD_ON_IPT_TRACEROUTE_RESPONSE:
            {
                MsgParam_IptTracerouteResponse p1 = (MsgParam_IptTracerouteResponse) msg.obj;
                msg_OnIptTracerouteResponse(p1.device, p1.TracerouteIndex, p1.HopCounter, p1.seq);
            }
            break;

                case eCommandID.CMD_ON_IPT_UNKNOWN_COMMAND_RESPONSE:
                    {
                        MsgParam_IptUnknownCommandResponse p1 = (MsgParam_IptUnknownCommandResponse)msg.obj;
                        msg_OnIptUnknownCommandResponse(p1.device, p1.ukncmd, p1.seq);
                    }
                    break;

                default:
                    break;

            }//switch (msg.CommandID)

        }//OnRecvMsg

        #endregion msg

    }
}
