/*
 * Runs the push service for one device as four cooperating state machines: target name lists,
 * target registration and deregistration, channel open and close, and data transfer. Every input
 * goes through one locked ProcessMsg. ProcessMsg routes each message by command ID to the
 * name-list, target and channel wrappers. A wrapper runs a command at once when its machine is
 * idle or stopped and queues it otherwise, then replays one queued message through ProcessMsg when
 * its machine is back in idle. Database work is posted to "DBCTRL", per-channel data work to
 * "DCTRL" and channel terminations to "NCTRL". Pending exchanges are guarded by System.Timers
 * timers whose callbacks feed timeout commands back into ProcessMsg. Successful channel opens
 * create DeviceJob_PushData objects kept by channel number, and the job reports itself done
 * through JobCancelDone once the name-list, target and channel machines have each returned true,
 * which a stop brings about after the database answers or its timers fire.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TSC3.Device;
using TSC3.lib.io;
using TscTypes;
using System.Timers;
using Configuration;

namespace TSC3
{
    /// <summary>
    /// Holds the push sub-machines for one device, identified by the push job ID given to the
    /// constructor. Every state pair follows one pattern: a handler writes the Next field while it
    /// decides, then copies it into the Current field as its last step. The two fields are
    /// therefore equal between calls, and a branch that does not assign Next leaves the state as it
    /// was.
    /// </summary>
    class DeviceJob_Push:DeviceJob
    {
        /// <summary>
        /// One state set shared by all machines, each using a subset. Name list uses STOP, IDLE and
        /// NAME_LIST_RESPONDING. Target uses STARTING, STOP, IDLE, CHECK_TARGETS,
        /// TARGET_REGISTERING, TARGET_DEREGISTERING and TARGET_CLOSING. Channel uses STOP, IDLE,
        /// PUSH_CHANNEL_OPENING, PUSH_CHANNEL_CHECK_CHANNEL, PUSH_CHANNEL_CLOSING and
        /// PUSH_GATE_CLOSING. Data uses STOP, IDLE, DATA_TRANSFER_RESPONDING and TARGET_CLOSING. A
        /// value outside a machine's subset lands in that machine's default branch, which logs an
        /// error, returns true and moves to IDLE.
        /// </summary>
        enum eState
        {
            PUSH_STATE_IDLE,
            PUSH_STATE_STOP,
            PUSH_STATE_STARTING,
            PUSH_STATE_TARGET_REGISTERING,
            PUSH_STATE_TARGET_REGISTER,
            PUSH_STATE_TARGET_DEREGISTERING,
            PUSH_STATE_PUSH_CHANNEL_OPENING,
            PUSH_STATE_PUSH_CHANNEL_CLOSING,
            PUSH_STATE_PUSH_GATE_CLOSING,
            PUSH_STATE_TARGET_CLOSING,
            PUSH_STATE_DATA_TRANSFER_RESPONDING,
            PUSH_STATE_CHECK_TARGETS,
            PUSH_STATE_NAME_LIST_RESPONDING,
            PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL
        }
        /// <summary>
        /// Target machine state pair, read by ProcessPushJobTarget to choose between run-now and
        /// queue, and advanced by PushJobTarget. The constructor sets both to STOP, so
        /// Cmd_PushJob_JobStart must be processed before a register or deregister request is acted
        /// on. In STOP such a request reaches the default branch and is logged and dropped, not
        /// queued.
        /// </summary>
        private eState PushCurrentState;
        private eState PushNextState;

        /// <summary>
        /// Channel machine state pair, driven by ProcessPushJobChannel and PushJobChannel. It
        /// starts in STOP like the other machines, so channel open or close requests that come
        /// before Cmd_PushJob_JobStart are logged as unknown and dropped.
        /// </summary>
        private eState PushCurrentChannelState;
        private eState PushNextChannelState;

        /// <summary>
        /// Data-transfer state pair, used by ProcessPushJobData and PushJobData. It starts in STOP,
        /// where only JobStart (to IDLE) and Stop (returning true) have an effect.
        /// </summary>
        private eState PushCurrentDataState;
        private eState PushNextDataState;

        /// <summary>
        /// Name-list state pair, used by ProcessPushJobNameList and PushJobNameList. It also starts
        /// in STOP and needs JobStart before a name-list request is served.
        /// </summary>
        private eState PushCurrentNameListState;
        private eState PushNextNameListState;

        /// <summary>
        /// Block, channel, source ID and status of the last data request accepted in PushJobData.
        /// The 20 s notify timeout message carries no payload of its own, so it uses these stored
        /// values to build a reply the device can match to its request.
        /// </summary>
        TscTypes.PushDevDataRespMsg PushDataTransferParameterStore = new TscTypes.PushDevDataRespMsg();
        /*
         * DeviceJob_Push:
         * Processing the Push Services
         * There are four concurring Push Jobs handled within:
         * 1. Target Name List Requests
         * 2. Target Registering/Deregistering
         * 3. Channel Opening/Closing
         * 4. Data Transfer
         */

        private ulong CurrentPushID;
        /// <summary>
        /// Target identity copied from the latest Cmd_Push_ChannelOpen_Request and read back when
        /// Rsp_DB_PushOpen arrives, to fill the PushDataParameter for the new channel. While the
        /// channel machine waits in PUSH_CHANNEL_OPENING, the wrapper queues further open requests,
        /// so these values cannot be overwritten before the pending answer uses them.
        /// </summary>
        private string sTargetName;
        private string sVersion;
        private string sNumber;
        private string sAccount;
        private string sDeviceID;
        /// <summary>
        /// Acknowledge timeout from iData1 of the open request, handed to the new channel's data
        /// object as ackTimeout.
        /// </summary>
        private int iAckTimeOut;
        /// <summary>
        /// The device this job serves. Replies go out through its SendMsg, its device name keys the
        /// database requests, and its getNextSeqNo supplies sequence numbers for messages the job
        /// starts itself. The constructor reads its device name, so it must not be null.
        /// </summary>
        private TscDevice DeviceRefObj;
        /// <summary>
        /// The env passed to the constructor, cast to TscDeviceController; the cast throws
        /// InvalidCastException if env is another MsgNode type. PostMsg on it reaches the DBCTRL,
        /// DCTRL and NCTRL handlers by name, and JobCancelDone reports that the job is done.
        /// </summary>
        private TscDeviceController MyThisObj;
        /// <summary>
        /// Deferred commands, one queue per machine: PushJobQueue for targets, then channel, data
        /// and name list. A wrapper enqueues a command when its machine is busy and replays one
        /// entry each time the machine is back in IDLE. Requests to one machine are therefore
        /// served one at a time, in arrival order.
        /// </summary>
        private Queue<Msg> PushJobQueue;
        private Queue<Msg> PushJobChannelQueue;
        private Queue<Msg> PushJobDataQueue;
        private Queue<Msg> PushJobNameListQueue;
        /// <summary>
        /// Largest window size a Cmd_Push_TargetRegister_Request may ask for. With 1, a request
        /// with iData2 = 2 is refused at once with response 0, while 1, 0 or a negative value goes
        /// on to the database name check.
        /// </summary>
        private const int PUSH_JOB_TARGET_MAX_WINDOW_SIZE = 1;

        /*Timer*/
        private const int PUSH_JOB_TARGET_REGISTER_TIMEOUT = 60000;
        /// <summary>
        /// Timer periods in milliseconds, the unit of System.Timers.Timer.Interval. 60000 gives 60
        /// s for each database round trip. 25000 gives 25 s for the device to answer data sent to
        /// it. 20000 gives 20 s for the answer to a data request posted to DCTRL.
        /// </summary>
        private const int PUSH_JOB_TARGET_DEREGISTER_TIMEOUT = 60000;
        private const int PUSH_JOB_CHANNEL_OPEN_REQUEST_TIMEOUT = 60000;
        private const int PUSH_JOB_CHANNEL_CLOSE_REQUEST_TIMEOUT = 60000;
        private const int PUSH_JOB_PUSH_NAMELIST_REQUEST_TIMEOUT = 60000;
        private const int PUSH_JOB_PUSH_DATA_TRANSFER_RESPONSE_TIMEOUT = 25000;
        private const int PUSH_JOB_PUSH_DATA_TRANSFER_PS_NOTYFY_TIMEOUT = 20000;
        /// <summary>
        /// One timer per kind of pending exchange. The register timer covers both the name check
        /// and the registration. The deregister timer covers target closing and deregistering. The
        /// channel close timer covers the close check, the close, the gate close and node-down. The
        /// remaining timers cover channel open, the two data waits and the name-list query.
        /// </summary>
        private Timer TargetRegisterTimerObj;
        private Timer TargetDeRegisterTimerObj;
        private Timer ChannelOpenTimerObj;
        private Timer ChannelCloseTimerObj;
        private Timer DataTransferTimerObj;
        private Timer DataTransferTimerPSNotifyObj;
        private Timer PushNameListTimerObj;

        /// <summary>
        /// Set when the matching wrapper returns true and never cleared after the constructor, so
        /// they are sticky for the life of the object. ProcessMsg reports the whole job finished
        /// once all four are true. iPushJobDataFinishState is set to true at the start of the data
        /// section of every ProcessMsg call, so in practice the name-list, target and channel flags
        /// decide.
        /// </summary>
        private bool iPushJobNameListFinishState;
        private bool iPushJobTargetFinishState;
        private bool iPushJobChannelFinishState;
        private bool iPushJobDataFinishState;

        /*Push Job Data Transfer*/
        private int iTempMaxWindowSize;
        private int iCurrentWindowCounter;
        /// <summary>
        /// Packet size from the pending register request. With iTempMaxWindowSize and
        /// sTempTargetName it is kept across the asynchronous Rsp_DB_CheckPushTarget round trip and
        /// then sent in the Cmd_DB_PushTargetRegister request.
        /// </summary>
        private int iTempMaxPaketSize;

        /// <summary>
        /// Target name from the last register or deregister request. The deregister path compares
        /// each database entry against it and echoes it in the device reply.
        /// </summary>
        private string sTempTargetName;
        /// <summary>
        /// Sequence number of the device request the target machine is serving. Every target reply,
        /// including the timeout replies, is built with it so the device can pair the answer with
        /// its request.
        /// </summary>
        private byte bNextSeqNum;

        /// <summary>
        /// Sequence number of the open, close or node-down request the channel machine is serving,
        /// reused for the reply sent once the database answers or the timer fires.
        /// </summary>
        private byte bNextChannelSeqNum;
        /// <summary>
        /// Sequence number of the last Cmd_Push_DataTransfer_Request accepted into the window.
        /// Answers, errors and the notify-timeout reply for that request reuse it.
        /// </summary>
        private byte bNextDataSeqNum;
        /// <summary>
        /// Data object created when a target registration succeeds, and replaced by each later
        /// success. Cmd_Data_IptPushDataTransferRequest and Rsp_Push_DataTransfer_Response go to it
        /// with the fixed key 1 rather than through PushDataTransferDictionary.
        /// </summary>
        private DeviceJob_PushData PushTargetDataChannelObj;

        /*Configuration*/
        NodeConfiguration myConfiguration;
        /**********************************************************************
         * DEBUG LEVEL
         *********************************************************************/
        DeviceJob_Push_Log Log;
        /// <summary>
        /// Per-channel data objects for channels opened from this device, keyed by channel number.
        /// Entries are added on a successful Rsp_DB_PushOpen and removed by the close, terminate
        /// and node-down handling in ProcessMsg and by TargetRemover. Cmd_PushJob_Stop stops all of
        /// them and empties the dictionary.
        /// </summary>
        private Dictionary<int, DeviceJob_PushData> PushDataTransferDictionary =  new Dictionary<int, DeviceJob_PushData>();
        /// <summary>
        /// Guards ProcessMsg, which runs both on callers' threads and on the thread-pool threads
        /// that raise System.Timers.Timer.Elapsed. A C# lock can be re-entered by the thread that
        /// holds it, so the wrappers' replay calls back into ProcessMsg do not block themselves.
        /// </summary>
        private readonly object ProcessMsgLock = new object();

        /// <summary>
        /// Sets every machine to STOP, creates the queues and the seven timers, and logs creation.
        /// Nothing is sent or posted here; the job starts acting once Cmd_PushJob_JobStart is
        /// processed.
        /// </summary>
        public DeviceJob_Push(ulong PushID, MsgNode env, TscDevice device, NodeConfiguration myConf)
            : base(PushID, env)
        {
            DeviceRefObj = device;
            CurrentPushID = PushID;
            MyThisObj = (TscDeviceController)env;
            myConfiguration = myConf;
            Log = new DeviceJob_Push_Log(PushID, env, device, myConfiguration);
            PushJobQueue = new Queue<Msg>();
            PushJobChannelQueue = new Queue<Msg>();
            PushJobDataQueue = new Queue<Msg>();
            PushJobNameListQueue = new  Queue<Msg>();
            PushCurrentState = eState.PUSH_STATE_STOP;
            PushNextState = eState.PUSH_STATE_STOP;

            PushCurrentChannelState = eState.PUSH_STATE_STOP;
            PushNextChannelState = eState.PUSH_STATE_STOP;

            PushCurrentDataState = eState.PUSH_STATE_STOP;
            PushNextDataState = eState.PUSH_STATE_STOP;

            PushCurrentNameListState = eState.PUSH_STATE_STOP;
            PushNextNameListState = eState.PUSH_STATE_STOP;

            iPushJobTargetFinishState = false;
            iPushJobChannelFinishState = false;
            iPushJobDataFinishState = false;
            iPushJobNameListFinishState = false;

            sTargetName     = "";
            sVersion        = "";
            sNumber         = "";
            sAccount        = "";
            sDeviceID       = "";
            iAckTimeOut     = 0;

            /*Push Target*/
            TargetRegisterTimerObj = new System.Timers.Timer();
            TargetRegisterTimerObj.Elapsed += new ElapsedEventHandler(TargetRegisterTimerCB);
            // With AutoReset true, an armed timer fires again every interval until it is stopped.
            // The branches that consume a timeout command call Stop on their timer for that
            // reason.
            TargetRegisterTimerObj.AutoReset = true;
            // Enabling the timer starts it, and the Stop call at the end of this block halts it
            // again. Each timer therefore starts out idle and is armed only by a handler's Start
            // call; the same pattern repeats for the six timers that follow.
            TargetRegisterTimerObj.Enabled = true;
            TargetRegisterTimerObj.Interval = PUSH_JOB_TARGET_REGISTER_TIMEOUT;
            TargetRegisterTimerObj.Stop();

            TargetDeRegisterTimerObj = new System.Timers.Timer();
            TargetDeRegisterTimerObj.Elapsed += new ElapsedEventHandler(TargetDeRegisterTimerCB);
            TargetDeRegisterTimerObj.AutoReset = true;
            TargetDeRegisterTimerObj.Enabled = true;
            TargetDeRegisterTimerObj.Interval = PUSH_JOB_TARGET_DEREGISTER_TIMEOUT;
            TargetDeRegisterTimerObj.Stop();

            ChannelOpenTimerObj = new System.Timers.Timer();
            ChannelOpenTimerObj.Elapsed += new ElapsedEventHandler(ChannelOpenTimerCB);
            ChannelOpenTimerObj.AutoReset = true;
            ChannelOpenTimerObj.Enabled = true;
            ChannelOpenTimerObj.Interval = PUSH_JOB_CHANNEL_OPEN_REQUEST_TIMEOUT;
            ChannelOpenTimerObj.Stop();

            ChannelCloseTimerObj = new System.Timers.Timer();
            ChannelCloseTimerObj.Elapsed += new ElapsedEventHandler(ChannelCloseTimerCB);
            ChannelCloseTimerObj.AutoReset = true;
            ChannelCloseTimerObj.Enabled = true;
            ChannelCloseTimerObj.Interval = PUSH_JOB_CHANNEL_CLOSE_REQUEST_TIMEOUT;
            ChannelCloseTimerObj.Stop();

            DataTransferTimerObj = new System.Timers.Timer();
            DataTransferTimerObj.Elapsed += new ElapsedEventHandler(DataTransferTimerCB);
            DataTransferTimerObj.AutoReset = true;
            DataTransferTimerObj.Enabled = true;
            DataTransferTimerObj.Interval = PUSH_JOB_PUSH_DATA_TRANSFER_RESPONSE_TIMEOUT;
            DataTransferTimerObj.Stop();

            DataTransferTimerPSNotifyObj = new System.Timers.Timer();
            DataTransferTimerPSNotifyObj.Elapsed += new ElapsedEventHandler(DataTransferTimerPSNotifyCB);
            DataTransferTimerPSNotifyObj.AutoReset = true;
            DataTransferTimerPSNotifyObj.Enabled = true;
            DataTransferTimerPSNotifyObj.Interval = PUSH_JOB_PUSH_DATA_TRANSFER_PS_NOTYFY_TIMEOUT;
            DataTransferTimerPSNotifyObj.Stop();

            PushNameListTimerObj = new System.Timers.Timer();
            PushNameListTimerObj.Elapsed += new ElapsedEventHandler(PushNamelistRequestTimeoutCB);
            PushNameListTimerObj.AutoReset = true;
            PushNameListTimerObj.Enabled = true;
            PushNameListTimerObj.Interval = PUSH_JOB_PUSH_NAMELIST_REQUEST_TIMEOUT;
            PushNameListTimerObj.Stop();

            PushDataTransferDictionary.Clear();

            this.Log.MyLevel = TscTypes.eTLevel.INFO;
            this.Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 21;
            Log.LogWrite("Constructor:Done");

            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 21;
            Log.LogWrite("Job:Creating:PushID:" + CurrentPushID + " Device:" + DeviceRefObj.device_properties.devicename);
        
        }
        /// <summary>
        /// Asks the data controller to close one channel by posting Cmd_Push_ChannelClose_Request
        /// to DCTRL under this job's ID. Only iChannelNumber and TscDeviceObj vary per call: the
        /// name fields get the fixed text shown and the numeric fields 0. It does not touch
        /// PushDataTransferDictionary and returns true in every case, so callers that also need the
        /// local data object stopped do that themselves, as TargetRemover does.
        /// </summary>
        private bool CloseChannelFromDataControl(int iChannelNumber)
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("ChannelCloseTimerCB");
            PushDataParameter sPushDataRequestParameter = new PushDataParameter();
            sPushDataRequestParameter.iChannelNumber = iChannelNumber;
            sPushDataRequestParameter.iSourceID = 0;
            sPushDataRequestParameter.sTargetGateName = "dummy";
            sPushDataRequestParameter.sTargetNoteName = "dummy";
            sPushDataRequestParameter.sTargetName = "dummy";
            sPushDataRequestParameter.TscDeviceObj = DeviceRefObj;
            sPushDataRequestParameter.ackTimeout = 0;
            sPushDataRequestParameter.account = "dummy";
            sPushDataRequestParameter.number = "dummy";
            sPushDataRequestParameter.version = "dummy";
            sPushDataRequestParameter.deviceID = "dummy";
            // The message goes to DCTRL, not into this job's own ProcessMsg, so the local channel
            // machine is not moved by it.
            Msg MyMessage = new Msg(eCommandID.Cmd_Push_ChannelClose_Request, sPushDataRequestParameter);
            MyMessage.JobId = CurrentPushID; 
            MyThisObj.PostMsg(MyMessage, "DCTRL");
            return true;
        }
        /// <summary>
        /// Elapsed handler of PushNameListTimerObj. It runs on a thread-pool thread and turns the
        /// event into Rsp_PushJob_NameListRequestTimeout, which is handled under ProcessMsg's lock
        /// like any other input. The name-list machine acts on it only in NAME_LIST_RESPONDING.
        /// </summary>
        public void PushNamelistRequestTimeoutCB(object source, ElapsedEventArgs e)
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("PushNamelistRequestTimeoutCB");
            Msg MyMessage = new Msg(eCommandID.Rsp_PushJob_NameListRequestTimeout);
            // The timeout message is created without a JobId or sequence number of its own; the
            // reply built for it in the name-list machine uses the incoming message's seq.
            this.ProcessMsg(MyMessage);
        }
        /// <summary>
        /// Elapsed handler of DataTransferTimerPSNotifyObj, feeding
        /// Rsp_PushJob_DataTransferPSNotifyTimeout into ProcessMsg. The branch of PushJobData that
        /// handles this command in IDLE frees the window slot and answers with response 3, using
        /// the values kept in PushDataTransferParameterStore.
        /// </summary>
        public void DataTransferTimerPSNotifyCB(object source, ElapsedEventArgs e)
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("Push Data Transfer PS Notify Timeout: No Response from Target");
            Msg MyMessage = new Msg(eCommandID.Rsp_PushJob_DataTransferPSNotifyTimeout);
            this.ProcessMsg(MyMessage);
        }
        /// <summary>
        /// Elapsed handler of DataTransferTimerObj, feeding Rsp_PushJob_DataTransferTimeout into
        /// ProcessMsg. In DATA_TRANSFER_RESPONDING, PushJobData answers this command by closing the
        /// device connection.
        /// </summary>
        public void DataTransferTimerCB(object source, ElapsedEventArgs e)
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("Push Data Transfer Timeout: No Response from Target");
            Msg MyMessage = new Msg(eCommandID.Rsp_PushJob_DataTransferTimeout);
            this.ProcessMsg(MyMessage);
        }
        /// <summary>
        /// Elapsed handler of ChannelCloseTimerObj. The single Rsp_PushJob_ChannelCloseTimeout it
        /// produces is answered in the close-check, close and gate-close states alike, because one
        /// timer guards all three waits.
        /// </summary>
        public void ChannelCloseTimerCB( object source, ElapsedEventArgs e )
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("ChannelCloseTimerCB");
            Msg MyMessage = new Msg(eCommandID.Rsp_PushJob_ChannelCloseTimeout);
            this.ProcessMsg(MyMessage);
        }
        /// <summary>
        /// Elapsed handler of ChannelOpenTimerObj. In PUSH_CHANNEL_OPENING its timeout makes the
        /// channel machine send a failure open reply with channel 0.
        /// </summary>
        public void ChannelOpenTimerCB( object source, ElapsedEventArgs e )
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("ChannelOpenTimerCB");
            Msg MyMessage = new Msg(eCommandID.Rsp_PushJob_ChannelOpenTimeout);
            this.ProcessMsg(MyMessage);
        }

        /// <summary>
        /// Elapsed handler of TargetRegisterTimerObj, which guards both the duplicate-name check
        /// and the registration. The same Rsp_PushJob_TargetRegisteringTimeout is answered in
        /// CHECK_TARGETS and TARGET_REGISTERING with response 0.
        /// </summary>
        public void TargetRegisterTimerCB( object source, ElapsedEventArgs e )
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("TargetRegisterTimerCB");
            Msg MyMessage = new Msg(eCommandID.Rsp_PushJob_TargetRegisteringTimeout);
            this.ProcessMsg(MyMessage);
        }

        /// <summary>
        /// Elapsed handler of TargetDeRegisterTimerObj, which guards TARGET_DEREGISTERING and
        /// TARGET_CLOSING. In TARGET_CLOSING the timeout returns true, so the target finish flag
        /// can be set even if the database never answers the list query.
        /// </summary>
        public void TargetDeRegisterTimerCB( object source, ElapsedEventArgs e )
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("TargetDeRegisterTimerCB");
            Msg MyMessage = new Msg(eCommandID.Rsp_PushJob_TargetDeregisteringTimeout);
            this.ProcessMsg(MyMessage);
        }

        /// <summary>
        /// Device-decoded messages are not handled by this job: this override returns false for
        /// every input.
        /// </summary>
        override public bool ProcessMsg(TscDeviceMsg decoded_msg, object original_msg)
        {
            return false;
        }
        /// <summary>
        /// Cancels by sending Cmd_PushJob_Stop through ProcessMsg, so each machine runs its
        /// ordinary stop path. It returns false whatever that path did. Completion is reported
        /// later through JobCancelDone, on the ProcessMsg call that finds every finish flag set.
        /// </summary>
        override public bool Cancel()
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("PushJob:Cancel:Request:DeviceName:" + DeviceRefObj.device_properties.devicename);
            Msg MyMessage = new Msg(eCommandID.Cmd_PushJob_Stop);
            this.ProcessMsg(MyMessage);
            return false;
        }
        private bool JobCancel(int iOption)
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("Job:Cancel...");
            MyThisObj.JobCancelDone(DeviceRefObj);
            return true;
        }
        private bool JobStop(int iOption)
        {
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            Log.LogWrite("Job:Stopping...");
            PushJobQueue.Clear();
            return true;
        }

        /// <summary>
        /// Returns the oldest deferred name-list command, or null when the queue is empty, which
        /// the wrapper treats as nothing to replay. ProcessMsg reads InputMessage.CommandID before
        /// any wrapper runs, so a null message fails there and never reaches a queue. The null
        /// check after Dequeue only adds a log line.
        /// </summary>
        private Msg DequeuePushNameListMessage()
        {
            Msg MyMessage;
            int iCount = PushJobNameListQueue.Count;
            if (iCount > 0)
            {
                Log.MyLevel = TscTypes.eTLevel.INFO;
                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                Log.LogWrite("Found Message in Push List Request Queue");
                MyMessage = PushJobNameListQueue.Dequeue();
                if (MyMessage == null)
                {
                    Log.MyLevel = TscTypes.eTLevel.INFO;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                    Log.LogWrite("No Message found in Queue");
                }
                return MyMessage;
            }
            else
            {
                Log.MyLevel = TscTypes.eTLevel.INFO;
                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                Log.LogWrite("Queue:Empty");
                return null;
            }
        }
        /// <summary>
        /// Data-machine counterpart of DequeuePushNameListMessage: oldest queued data command, or
        /// null when PushJobDataQueue is empty.
        /// </summary>
        private Msg DequeuePushDataMessage()
        {
            Msg MyMessage;
            int iCount = PushJobDataQueue.Count;
            if (iCount > 0)
            {
                Log.MyLevel = TscTypes.eTLevel.INFO;
                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                Log.LogWrite("Found Message in Push Data Queue");
                MyMessage = PushJobDataQueue.Dequeue();
                if (MyMessage == null)
                {
                    Log.LogWrite("No Message found in Queue");
                }
                return MyMessage;
            }
            else
            {
                Log.MyLevel = TscTypes.eTLevel.INFO;
                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                Log.LogWrite("Queue:Empty");
                return null;

            }
        }
        /// <summary>
        /// Channel-machine counterpart: oldest queued channel command, or null when
        /// PushJobChannelQueue is empty.
        /// </summary>
        private Msg DequeuePushChannelMessage()
        {
            Msg MyMessage;
            int iCount = PushJobChannelQueue.Count;
            if (iCount > 0)
            {
                Log.MyLevel = TscTypes.eTLevel.INFO;
                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                Log.LogWrite("Found Message in Push Channel Queue");
                MyMessage = PushJobChannelQueue.Dequeue();
                if (MyMessage == null)
                {
                    Log.LogWrite("No Message found in Queue");
                }
                return MyMessage;
            }
            else
            {
                Log.MyLevel = TscTypes.eTLevel.INFO;
                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                Log.LogWrite("Queue:Empty");
                return null;

            }
        }
        /// <summary>
        /// Target-machine counterpart reading PushJobQueue, with the same null-on-empty contract
        /// used by ProcessPushJobTarget.
        /// </summary>
        private Msg DequeuePushTargetMessage()
        {
            Msg MyMessage;
            int iCount = PushJobQueue.Count;
            if (iCount > 0)
            {
                Log.MyLevel = TscTypes.eTLevel.INFO;
                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                Log.LogWrite("Found Message in Puah Target Queue");
                MyMessage = PushJobQueue.Dequeue();
                if (MyMessage == null)
                {
                    Log.LogWrite("No Message found in Queue");
                }
                return MyMessage;
            }
            else
            {
                Log.MyLevel = TscTypes.eTLevel.INFO;
                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                Log.LogWrite("Queue:Empty");
                return null;

            }
        }

        /// <summary>
        /// Single entry point for all push-job input, run under ProcessMsgLock. It logs the state
        /// pairs, hands the message to each wrapper whose command list contains it, and handles the
        /// per-channel data objects. It then reports the job done when all finish flags are set.
        /// Cmd_PushJob_JobStart and Cmd_PushJob_Stop reach the name-list, target and channel
        /// wrappers in that order within one call. It returns true whenever all flags are set,
        /// which, because they stay set, is every call from then on. A
        /// Rsp_Push_DataTransfer_Response with a registered-target object returns false early.
        /// </summary>
        override  public bool ProcessMsg(Msg InputMessage)
        {
            // The early return in the Rsp_Push_DataTransfer_Response branch leaves through this
            // lock block, and any exit from a lock statement releases the lock, including an
            // exception from a payload cast.
            lock (ProcessMsgLock)
            {
            bool bReturn = false;
            // Key for the dictionary lookup in the second data switch. It stays 0 unless the first
            // data switch sets it, so Rsp_DB_GetAllPushTargetList, and a
            // Rsp_Push_DataTransfer_Response without a registered-target object, look up key 0.
            int iChannelNumber = 0;
            DeviceJob_PushData tempPushTargetDataChannelObj;
            /*
             * Debug Trace:
             */
            if (Log.PUSH_JOB_ENABLE_MESSAGE_RECEIVE_SEQNUM_DEBUG == 1)
            {
                Log.MyLevel = TscTypes.eTLevel.INFO;
                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                Log.LogWrite("***************************************************************");
                Log.LogWrite("Receive:Message:eCommandID:" + InputMessage.CommandID);
                Log.LogWrite("Sequence-Number:" + InputMessage.seq);
                Log.LogWrite("Push Job ID:" + InputMessage.JobId + " CurrentID:" + CurrentPushID);
                Log.LogWrite("GateName:" + DeviceRefObj.device_properties.devicename);
                Log.LogWrite("***************************************************************");
            }
            // This receive line is written on every call, independent of the debug switch checked
            // above.
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
            Log.LogWrite("Receive:Msg:ID:" + InputMessage.CommandID + " Gate:" + DeviceRefObj.device_properties.devicename + " Seq" + InputMessage.seq);

            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            // Diagnostic only: the six switches from here log the target, channel and data state
            // pairs by name and change nothing. A value without a case in a switch is logged as
            // "?", and the name-list pair is not logged.
            switch (PushCurrentState)
            {
                case eState.PUSH_STATE_IDLE:
                    Log.LogWrite("PushCurrentState:PUSH_STATE_IDLE");
                    break;
                case eState.PUSH_STATE_STOP:
                    Log.LogWrite("PushCurrentState:PUSH_STATE_STOP");
                    break;
                case eState.PUSH_STATE_STARTING:
                    Log.LogWrite("PushCurrentState:PUSH_STATE_STARTING");
                    break;
                case eState.PUSH_STATE_TARGET_REGISTERING:
                    Log.LogWrite("PushCurrentState:PUSH_STATE_TARGET_REGISTERING");
                    break;
                case eState.PUSH_STATE_TARGET_DEREGISTERING:
                    Log.LogWrite("PushCurrentState:PUSH_STATE_TARGET_DEREGISTERING");
                    break;
                case eState.PUSH_STATE_TARGET_CLOSING:
                    Log.LogWrite("PushCurrentState:PUSH_STATE_TARGET_CLOSING");
                    break;
                case eState.PUSH_STATE_CHECK_TARGETS:
                    Log.LogWrite("PushCurrentState:PUSH_STATE_CHECK_TARGETS,");
                    break;
                case eState.PUSH_STATE_DATA_TRANSFER_RESPONDING:
                    Log.LogWrite("PushCurrentState:PUSH_STATE_DATA_TRANSFER_RESPONDING,");
                    break;
                default:
                    Log.LogWrite("PushCurrentState:?");
                    break;
            }
            switch (PushNextState)
            {
                case eState.PUSH_STATE_IDLE:
                    Log.LogWrite("PushNextState:PUSH_STATE_IDLE");
                    break;
                case eState.PUSH_STATE_STOP:
                    Log.LogWrite("PushNextState:PUSH_STATE_STOP");
                    break;
                case eState.PUSH_STATE_STARTING:
                    Log.LogWrite("PushNextState:PUSH_STATE_STARTING");
                    break;
                case eState.PUSH_STATE_TARGET_REGISTERING:
                    Log.LogWrite("PushNextState:PUSH_STATE_TARGET_REGISTERING");
                    break;
                case eState.PUSH_STATE_TARGET_DEREGISTERING:
                    Log.LogWrite("PushNextState:PUSH_STATE_TARGET_DEREGISTERING");
                    break;
                case eState.PUSH_STATE_TARGET_CLOSING:
                    Log.LogWrite("PushNextState:PUSH_STATE_TARGET_CLOSING");
                    break;
                case eState.PUSH_STATE_DATA_TRANSFER_RESPONDING:
                    Log.LogWrite("PushNextState:PUSH_STATE_DATA_TRANSFER_RESPONDING,");
                    break;
                case eState.PUSH_STATE_CHECK_TARGETS:
                    Log.LogWrite("PushNextState:PUSH_STATE_CHECK_TARGETS,");
                    break;
                default:
                    Log.LogWrite("PushNextState:?");
                    break;
            }
            switch (PushCurrentChannelState)
            {
                case eState.PUSH_STATE_IDLE:
                    Log.LogWrite("PushCurrentChannelState:PUSH_STATE_IDLE");
                    break;
                case eState.PUSH_STATE_STOP:
                    Log.LogWrite("PushCurrentChannelState:PUSH_STATE_STOP");
                    break;
                case eState.PUSH_STATE_PUSH_CHANNEL_OPENING:
                    Log.LogWrite("PushCurrentChannelState:PUSH_STATE_PUSH_CHANNEL_OPENING");
                    break;
                case eState.PUSH_STATE_PUSH_CHANNEL_CLOSING:
                    Log.LogWrite("PushCurrentChannelState:PUSH_STATE_PUSH_CHANNEL_CLOSING");
                    break;
                case eState.PUSH_STATE_PUSH_GATE_CLOSING:
                    Log.LogWrite("PushCurrentChannelState:PUSH_STATE_PUSH_GATE_CLOSING");
                    break;
                case eState.PUSH_STATE_DATA_TRANSFER_RESPONDING:
                    Log.LogWrite("PushCurrentChannelState:PUSH_STATE_DATA_TRANSFER_RESPONDING,");
                    break;
                case eState.PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL:
                    Log.LogWrite("PushCurrentChannelState:PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL,");
                    break;
                default:
                    Log.LogWrite("PushCurrentChannelState:?");
                    break;
            }
            switch (PushNextChannelState)
            {
                case eState.PUSH_STATE_IDLE:
                    Log.LogWrite("PushNextChannelState:PUSH_STATE_IDLE");
                    break;
                case eState.PUSH_STATE_STOP:
                    Log.LogWrite("PushNextChannelState:PUSH_STATE_STOP");
                    break;
                case eState.PUSH_STATE_PUSH_CHANNEL_OPENING:
                    Log.LogWrite("PushNextChannelState:PUSH_STATE_PUSH_CHANNEL_OPENING");
                    break;
                case eState.PUSH_STATE_PUSH_CHANNEL_CLOSING:
                    Log.LogWrite("PushNextChannelState:PUSH_STATE_PUSH_CHANNEL_CLOSING");
                    break;
                case eState.PUSH_STATE_PUSH_GATE_CLOSING:
                    Log.LogWrite("PushNextChannelState:PUSH_STATE_PUSH_GATE_CLOSING");
                    break;
                case eState.PUSH_STATE_DATA_TRANSFER_RESPONDING:
                    Log.LogWrite("PushNextChannelState:PUSH_STATE_DATA_TRANSFER_RESPONDING,");
                    break;
                case eState.PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL:
                    Log.LogWrite("PushNextChannelState:PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL,");
                    break;
                default:
                    Log.LogWrite("PushNextChannelState:?");
                    break;
            }

            switch (PushCurrentDataState)
            {
                case eState.PUSH_STATE_IDLE:
                    Log.LogWrite("PushCurrentDataState:PUSH_STATE_IDLE");
                    break;
                case eState.PUSH_STATE_STOP:
                    Log.LogWrite("PushCurrentDataState:PUSH_STATE_STOP");
                    break;
                case eState.PUSH_STATE_DATA_TRANSFER_RESPONDING:
                    Log.LogWrite("PushCurrentDataState:PUSH_STATE_DATA_TRANSFER_RESPONDING,");
                    break;
                case eState.PUSH_STATE_TARGET_CLOSING:
                    Log.LogWrite("PushCurrentDataState:PUSH_STATE_TARGET_CLOSING");
                    break;
                default:
                    Log.LogWrite("PushCurrentDataState:?");
                    break;
            }
            switch (PushNextDataState)
            {
                case eState.PUSH_STATE_IDLE:
                    Log.LogWrite("PushNextDataState:PUSH_STATE_IDLE");
                    break;
                case eState.PUSH_STATE_STOP:
                    Log.LogWrite("PushNextDataState:PUSH_STATE_STOP");
                    break;

                case eState.PUSH_STATE_DATA_TRANSFER_RESPONDING:
                    Log.LogWrite("PushNextDataState:PUSH_STATE_DATA_TRANSFER_RESPONDING,");
                    break;
                case eState.PUSH_STATE_TARGET_CLOSING:
                    Log.LogWrite("PushNextDataState:PUSH_STATE_TARGET_CLOSING");
                    break;
                default:
                    Log.LogWrite("PushNextDataState:?");
                    break;
            }
            /*
             * Check PushFinish Namelist State
             */
            switch (InputMessage.CommandID)
            {
                // Commands for the name-list machine. A true result sets the name-list finish
                // flag; in the name-list machine only Stop and an unknown state produce true.
                case eCommandID.Cmd_PushJob_JobStart:
                case eCommandID.Cmd_PushJob_Stop:
                case eCommandID.Rsp_PushJob_NameListRequestTimeout:
                case eCommandID.Cmd_Push_TargetNameList_Request:
                case eCommandID.Rsp_DB_GetPushTargetList:
                    // bReturn is reused by each routing switch and recomputed at the end, so a
                    // wrapper result matters only through the finish flag it may set.
                    bReturn = ProcessPushJobNameList(InputMessage);

                    if (bReturn == true)
                    {
                        Log.MyLevel = TscTypes.eTLevel.INFO;
                        Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                        Log.LogWrite("ProcessPushJobNameList:Return:true:Finished");
                        iPushJobNameListFinishState = true;
                    }
                    break;
                default:
                    break;
            }
            /*
             * Check Target State
             */
            switch (InputMessage.CommandID)
            {
                // Commands for the target machine. Both the ...RegisterTimeout and the
                // ...RegisteringTimeout command IDs are listed here; the timer callbacks in this
                // class raise the ...ingTimeout ones.
                case eCommandID.Cmd_PushJob_JobStart:
                case eCommandID.Cmd_PushJob_Stop:
                case eCommandID.Cmd_Push_TargetRegister_Request:
                case eCommandID.Cmd_Push_TargetDeRegister_Request:
                case eCommandID.Rsp_PushJob_TargetRegisterTimeout:
                case eCommandID.Rsp_PushJob_TargetDeregisterTimeout:
                case eCommandID.Rsp_PushJob_TargetRegisteringTimeout:
                case eCommandID.Rsp_PushJob_TargetDeregisteringTimeout:
                case eCommandID.Rsp_DB_PushTargetRegister:
                case eCommandID.Rsp_DB_PushTargetDeRegister:
                case eCommandID.Rsp_DB_GetAllPushTargetList:
                case eCommandID.Rsp_DB_CheckPushTarget:
                // Node-down is routed to both the target and the channel machine. The target
                // machine only logs it in IDLE, while the channel machine starts a close check for
                // the channel in iData1.
                case eCommandID.Cmd_Dev_NodeDown_CloseConnections:
                    // In the usual stop sequence the target machine answers Stop in IDLE with a
                    // target-list query and false. It returns true later, on the
                    // Rsp_DB_GetAllPushTargetList answer or its timeout in TARGET_CLOSING.
                    bReturn = ProcessPushJobTarget(InputMessage);

                    if (bReturn == true)
                    {
                        Log.MyLevel = TscTypes.eTLevel.INFO;
                        Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                        Log.LogWrite("ProcessPushJobTarget:Return:true:Finished");
                        iPushJobTargetFinishState = true;
                    }
                    break;
                default:
                    break;
            }
            /*
             * Check Channel State
             */
            switch (InputMessage.CommandID)
            {
                // Commands and answers for the channel machine: device open, close and terminate
                // requests, the matching database answers, the two channel timeouts, and
                // node-down.
                case eCommandID.Cmd_PushJob_JobStart:
                case eCommandID.Cmd_PushJob_Stop:
                case eCommandID.Cmd_Push_ChannelOpen_Request:
                case eCommandID.Rsp_Push_ChannelOpen_Response:
                case eCommandID.Cmd_Push_ChannelClose_Request:
                case eCommandID.Rsp_Push_ChannelClose_Response:
                case eCommandID.Cmd_Push_ChannelTerminate_Request:
                case eCommandID.Rsp_PushJob_ChannelOpenTimeout:
                case eCommandID.Rsp_PushJob_ChannelCloseTimeout:
                case eCommandID.Rsp_DB_PushOpen:
                case eCommandID.Rsp_DB_PushClose:
                case eCommandID.Rsp_DB_PushCloseGate:
                case eCommandID.Rsp_DB_PushCloseCheck:
                case eCommandID.Cmd_Dev_NodeDown_CloseConnections:
                    // In the stop sequence the channel machine answers Stop in IDLE with
                    // Cmd_DB_PushCloseGate and false. It returns true on Rsp_DB_PushCloseGate or
                    // its timeout in PUSH_GATE_CLOSING.
                    bReturn = ProcessPushJobChannel(InputMessage);

                    if (bReturn == true)
                    {
                        Log.MyLevel = TscTypes.eTLevel.INFO;
                        Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                        Log.LogWrite("ProcessPushJobChannel:Return:true:Finished");
                        iPushJobChannelFinishState = true;
                    }
                    break;
               default:
                    break;
            }
            /*
             * Check Data Transfer State
             */
            iPushJobDataFinishState = true;

            // Per-channel data objects are handled here directly, separately from the data state
            // machine. Messages that carry a channel number are matched in
            // PushDataTransferDictionary. Cmd_Data_IptPushDataTransferRequest and
            // Rsp_Push_DataTransfer_Response go to PushTargetDataChannelObj with the fixed key 1.
            switch (InputMessage.CommandID)
            {
                case eCommandID.Cmd_Data_IptPushDataTransferRequest:
                    Log.MyLevel = TscTypes.eTLevel.INFO;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 25;
                    // The payload must be a PushDataRequestMsg, or this cast throws
                    // InvalidCastException after the routing switches above have already run for
                    // this message.
                    TscTypes.PushDataRequestMsg sPushDataRequestMsg = (TscTypes.PushDataRequestMsg)InputMessage.obj;
                    Log.LogWrite("Cmd_Data_IptPushDataTransferRequest: iChannelNumber:" + sPushDataRequestMsg.PDevDataPara.iChannelNumber +
                        " iSourceID:" + sPushDataRequestMsg.PDevDataPara.iDataSourceId +
                        " sGateName (Target):" + sPushDataRequestMsg.PDevDataPara.sGateName +
                        " iBlockNumber:" + sPushDataRequestMsg.PDevDataPara.iBlockNumber +
                        " iDataLen:" + sPushDataRequestMsg.PDevDataPara.iDataLen +
                        " iStatus:" + sPushDataRequestMsg.PDevDataPara.iStatus);
                    // With no registered-target object yet, the request is only logged; no reply
                    // is sent from this branch.
                    if (PushTargetDataChannelObj != null)
                    {
                        PushTargetDataChannelObj.ProcessMsg(1, InputMessage);
                    }
                    break;

                // This branch only logs and records the channel number. The forwarding happens in
                // the second switch, which looks the channel up in PushDataTransferDictionary.
                case eCommandID.Rsp_Data_IptPushDataTransferResponse:
                    Log.MyLevel = TscTypes.eTLevel.INFO;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                    TscTypes.PushDataResponseMsg sPushDataResponseMsg = (TscTypes.PushDataResponseMsg)InputMessage.obj;
                    Log.LogWrite("Rsp_Data_IptPushDataTransferResponse: iChannelNumber:" + sPushDataResponseMsg.PDevDataRespPara.iChannelNumber +
                        " iSourceID:" + sPushDataResponseMsg.PDevDataRespPara.iDataSourceId +
                        " sGateName (Target):" + sPushDataResponseMsg.PDevDataRespPara.sGateName +
                        " iBlockNumber:" + sPushDataResponseMsg.PDevDataRespPara.iBlockNumber +
                        " Response:" + sPushDataResponseMsg.PDevDataRespPara.iResponse +
                        " iStatus:" + sPushDataResponseMsg.PDevDataRespPara.iStatus);
                    iChannelNumber = sPushDataResponseMsg.PDevDataRespPara.iChannelNumber;
                    break;

                // For transfer errors the channel number is in iData2, matching the layout
                // PushJobData reads for the same command: iData1 error code, iData2 channel,
                // iData3 source ID, iData4 status, iData5 block number.
                case eCommandID.Rsp_Data_PushDataTransferError:
                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                    Log.LogWrite("Rsp_Data_PushDataTransferError");
                    iChannelNumber = InputMessage.iData2;
                    break;

                // A terminate for an opened channel stops the local data object in two steps: the
                // object first sees the terminate itself, then a Cmd_PushJob_Stop tagged with this
                // job's ID. The entry is then dropped from the dictionary. An unknown channel
                // number is ignored here, while the channel machine, which was handed the same
                // message above, deals with the device side.
                case eCommandID.Cmd_Push_ChannelTerminate_Request:
                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 32;
                    Log.LogWrite("Cmd_Push_ChannelTerminate_Request");
                    Log.MyLevel = TscTypes.eTLevel.INFO;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                    TscTypes.PushDataTerminateParameter sPushDataTerminateParameter = (TscTypes.PushDataTerminateParameter)InputMessage.obj;
                    Log.LogWrite("Parameter: iChannelNumber:" + sPushDataTerminateParameter.iPushSourceChn + " sPushSourceGateName:"
                        + sPushDataTerminateParameter.sPushSourceGateName + " sPushSourceNodeName:"
                        + sPushDataTerminateParameter.sPushSourceNodeName + " sPushTargetGateName:"
                        + sPushDataTerminateParameter.sPushTargetGateName + " sPushTargetName:"
                        + sPushDataTerminateParameter.sPushTargetName);
                    // The source channel number of the terminate is the dictionary key, as
                    // PushDataTransferDictionary is keyed by the channel numbers opened from this
                    // device.
                    iChannelNumber = sPushDataTerminateParameter.iPushSourceChn;
                    bool found4 = PushDataTransferDictionary.TryGetValue(iChannelNumber, out tempPushTargetDataChannelObj);
                    if (found4)
                    {
                        Log.LogWrite("Dictionary:Found:Push Job Data Transfer Object:iChannelNumber:" + iChannelNumber);
                        /*
                         * Object found: Close Channel
                         */
                        tempPushTargetDataChannelObj.ProcessMsg(iChannelNumber, InputMessage); //Process the Message itself

                        Msg MyMessage4 = new Msg(eCommandID.Cmd_PushJob_Stop); //Close Push Job
                        MyMessage4.JobId = CurrentPushID;
                        tempPushTargetDataChannelObj.ProcessMsg(iChannelNumber, MyMessage4); //Process the Message itself

                        bool bRes4 = PushDataTransferDictionary.Remove(iChannelNumber);
                        if (bRes4)
                            Log.LogWrite("Dictionary:Entry:Found:Close and Remove, Success");
                        else
                        {
                            Log.MyLevel = TscTypes.eTLevel.NOTICE;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                            Log.LogWrite("Dictionary:PDTD:Entry:Not Found");
                        }
                    }
                    break;

                // Field layout of this command: iData1 status, iData2 block number, iData3
                // channel, iData4 source ID, iData5 data length, dataBlock the payload, seq the
                // device's sequence number.
                case eCommandID.Cmd_Push_DataTransfer_Request:
                    Log.MyLevel = TscTypes.eTLevel.INFO;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 24;
                    Log.LogWrite("Cmd_Push_DataTransfer_Request GateName" + DeviceRefObj.device_properties.devicename + " Status:" + InputMessage.iData1 +
                        " BlockNumber:" + InputMessage.iData2 +
                        " ChannelNumber:" + InputMessage.iData3 +
                        " DataSourceId:" + InputMessage.iData4 +
                        " DataLen:" + InputMessage.iData5 +
                        " SeqNum:" + InputMessage.seq);
                    iChannelNumber = InputMessage.iData3;

                    // A known channel hands the request to its data object, which decides how the
                    // data is passed on and answered.
                    if (PushDataTransferDictionary.TryGetValue(iChannelNumber, out tempPushTargetDataChannelObj))
                    {
                        Log.LogWrite("Dictionary:Found:Push Job Data Transfer Object:iChannelNumber:" + iChannelNumber);
                        /*
                         * Object found: Process Message
                         */
                        tempPushTargetDataChannelObj.ProcessMsg(iChannelNumber, InputMessage);
                    }
                    else
                    {
                        // For an unknown channel the device is answered at once with response 0.
                        // The reply echoes block, channel, source and status and carries the
                        // device's own sequence number, so the request still gets a matching
                        // answer.
                        Log.MyLevel = TscTypes.eTLevel.NOTICE;
                        Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                        Log.LogWrite("Dictionary:Push Job Data Transfer Object: Not Found:iChannelNumber:" + iChannelNumber);
                        TscDeviceMsg_IptPushDataTransferResponse sTscDeviceMsg_IptPushDataTransferResponse = new TscDeviceMsg_IptPushDataTransferResponse(InputMessage.seq);
                        sTscDeviceMsg_IptPushDataTransferResponse.blockNumber.val = InputMessage.iData2;
                        sTscDeviceMsg_IptPushDataTransferResponse.channelNumber.val = InputMessage.iData3;
                        sTscDeviceMsg_IptPushDataTransferResponse.dataSourceId.val = InputMessage.iData4;
                        sTscDeviceMsg_IptPushDataTransferResponse.status.val = InputMessage.iData1;
                        sTscDeviceMsg_IptPushDataTransferResponse.response.val = 0;
                        DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushDataTransferResponse);

                    }
                    break;
                // The channel number is in iData1 here. A matching data object sees the close,
                // then a stop, and is removed. The database side of the close is driven separately
                // by the channel machine, which was handed this message above.
                case eCommandID.Cmd_Push_ChannelClose_Request:
                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 31;
                    Log.LogWrite("Cmd_Push_ChannelClose_Request GateName" + DeviceRefObj.device_properties.devicename + " ChannelNumber:" + InputMessage.iData1);
                    Log.MyLevel = TscTypes.eTLevel.INFO;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                    iChannelNumber = InputMessage.iData1;
                    bool found3 = PushDataTransferDictionary.TryGetValue(iChannelNumber, out tempPushTargetDataChannelObj);
                    if (found3)
                    {
                        Log.LogWrite("Dictionary:Found:Push Job Data Transfer Object:iChannelNumber:" + iChannelNumber);
                        /*
                         * Object found: Close Channel
                         */
                        tempPushTargetDataChannelObj.ProcessMsg(iChannelNumber, InputMessage); //Process the Message itself

                        // The stop is a new message, so the data object gets a Cmd_PushJob_Stop
                        // with this job's ID whatever the original close carried.
                        Msg MyMessage = new Msg(eCommandID.Cmd_PushJob_Stop); //Close Push Job
                        MyMessage.JobId = CurrentPushID; 
                        tempPushTargetDataChannelObj.ProcessMsg(iChannelNumber, MyMessage); //Process the Message itself

                        bool bRes = PushDataTransferDictionary.Remove(iChannelNumber);
                        if (bRes)
                            Log.LogWrite("Dictionary:Entry:Found:Close and Remove, Success");
                        else
                            Log.LogWrite("Dictionary:Entry:Not Found");
                    }
                    else
                    {
                        Log.MyLevel = TscTypes.eTLevel.NOTICE;
                        Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                        Log.LogWrite("Dictionary:Push Job Data Transfer Object: Not Found:iChannelNumber:" + iChannelNumber);
                    }
                    break;

                // When a registered-target object exists, it gets the response with key 1, and
                // ProcessMsg returns false here without running the second switch or the finish
                // check for this call. Without one, the message falls through to the second switch
                // with iChannelNumber still 0.
                case eCommandID.Rsp_Push_DataTransfer_Response:
                    Log.MyLevel = TscTypes.eTLevel.INFO;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                    Log.LogWrite("Rsp_Push_DataTransfer_Response GateName" + DeviceRefObj.device_properties.devicename + " Status:" + InputMessage.iData1 +
                        " BlockNumber:" + InputMessage.iData2 +
                        " ChannelNumber:" + InputMessage.iData3 +
                        " DataSourceId:" + InputMessage.iData4 +
                        " Response:" + InputMessage.iData5);

                    if (PushTargetDataChannelObj != null)
                    {
                        PushTargetDataChannelObj.ProcessMsg(1, InputMessage);
                        bReturn = false;
                        return bReturn;
                    }
                    break;

                // Node-down cleanup for one channel. The channel number comes from the
                // PushDataParameter in obj, which must be of that type. A matching data object is
                // shown the node-down message, then stopped and removed; with no entry there is
                // nothing to clean locally. The channel machine, which got the same message above,
                // reads its channel from iData1 instead.
                case eCommandID.Cmd_Dev_NodeDown_CloseConnections:
                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 57;
                    Log.LogWrite("Cmd_Dev_NodeDown_CloseConnections:NodeDown");
                    PushDataParameter sPushDataRequestParameter = (PushDataParameter)InputMessage.obj;
                    Log.LogWrite("iChannelNumber:" + sPushDataRequestParameter.iChannelNumber);
                    Log.LogWrite("iPushSourceJobID:" + sPushDataRequestParameter.iPushSourceJobID);
                    Log.LogWrite("sPushSourceGateName:" + sPushDataRequestParameter.sPushSourceGateName);
                    Log.LogWrite("sPushSourceNoteName:" + sPushDataRequestParameter.sPushSourceNoteName);
                    Log.LogWrite("sTargetGateName:" + sPushDataRequestParameter.sTargetGateName);
                    Log.LogWrite("sTargetName:" + sPushDataRequestParameter.sTargetName);
                    Log.LogWrite("sTargetNoteName:" + sPushDataRequestParameter.sTargetNoteName);
                    /*
                     * 1.) Find Packet Dictionary for this Channel and stop it
                     * 2.) Delete Dictionary Entry
                     */
                    iChannelNumber = sPushDataRequestParameter.iChannelNumber;
                    bool found2 = PushDataTransferDictionary.TryGetValue(iChannelNumber, out tempPushTargetDataChannelObj);
                    if (found2)
                    {
                        Log.LogWrite("Dictionary:Found:Push Job Data Transfer Object:iChannelNumber:" + iChannelNumber);
                        /*
                         * Object found: Close Channel
                         */
                        tempPushTargetDataChannelObj.ProcessMsg(iChannelNumber, InputMessage); //Process the Message itself

                        Msg MyMessage2 = new Msg(eCommandID.Cmd_PushJob_Stop); //Close Push Job
                        MyMessage2.JobId = CurrentPushID;
                        tempPushTargetDataChannelObj.ProcessMsg(iChannelNumber, MyMessage2); //Process the Message itself

                        bool bRes2 = PushDataTransferDictionary.Remove(iChannelNumber);
                        if (bRes2)
                            Log.LogWrite("Dictionary:Entry:Found:Close and Remove, Success");
                        else
                            Log.LogWrite("Dictionary:Entry:Not Found");
                    }
                    else
                        Log.LogWrite("Dictionary:Push Job Entry: Unavailable:iChannelNumber:"+ iChannelNumber);
                    break;
                default:
                    break;
            }
            // Second pass over the same message. The listed answers are forwarded to the
            // dictionary object for iChannelNumber as set in the first switch, which is 0 for
            // commands that did not set it. Cmd_PushJob_Stop stops every data object.
            switch (InputMessage.CommandID)
            {
                case eCommandID.Rsp_DB_GetAllPushTargetList:
                case eCommandID.Rsp_Data_IptPushDataTransferResponse:
                case eCommandID.Rsp_Data_PushDataTransferError:
                case eCommandID.Cmd_Push_ChannelClose_Request:
                case eCommandID.Rsp_Push_DataTransfer_Response:
                    Log.MyLevel = TscTypes.eTLevel.INFO;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                    // A missing entry is logged with the dictionary size, and the message is
                    // dropped for data purposes.
                    bool bFlag = PushDataTransferDictionary.TryGetValue(iChannelNumber, out tempPushTargetDataChannelObj);
                    if (bFlag)
                    {
                        Log.MyLevel = TscTypes.eTLevel.INFO;
                        Log.LogWrite("PushDataTransferDictionary Found:Push Job Data Transfer Object:iChannelNumber:" + iChannelNumber);
                        Log.LogWrite("PushDataTransferDictionary Count:" + PushDataTransferDictionary.Count);

                        /*
                         * Object found: Process Message
                         */
                        tempPushTargetDataChannelObj.ProcessMsg(iChannelNumber, InputMessage);
                    }
                    else
                    {
                        Log.MyLevel = TscTypes.eTLevel.DEBUG;
                        Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                        Log.LogWrite("PushDataTransferDictionary Push Job Data Transfer Object: Not Found:iChannelNumber:" + iChannelNumber);
                        Log.MyLevel = TscTypes.eTLevel.INFO;
                        Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                        Log.LogWrite("PushDataTransferDictionary Count:" + PushDataTransferDictionary.Count);
                    }
                    break;

                // Stops every per-channel data object with the same Cmd_PushJob_Stop and then
                // empties the dictionary. Each key comes from the enumeration itself, so the
                // lookup inside the loop finds it. The dictionary must not change while the loop
                // runs, because continuing to enumerate a Dictionary after a change throws
                // InvalidOperationException.
                case eCommandID.Cmd_PushJob_Stop:
                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                    Log.LogWrite("Push Stop Request");
                    Log.MyLevel = TscTypes.eTLevel.INFO;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                    foreach (KeyValuePair<int, DeviceJob_PushData> pair in PushDataTransferDictionary)
                    {
                        Log.LogWrite("Stop all Push Data Objects");
                        Log.LogWrite("pair.Key" + pair.Key);
                        bool bFound = PushDataTransferDictionary.TryGetValue(pair.Key, out tempPushTargetDataChannelObj);
                        if (bFound)
                        {
                            Log.LogWrite("Dictionary:Found:Push Job Data Transfer Object:pair.Key:" + pair.Key);
                            tempPushTargetDataChannelObj.ProcessMsg(pair.Key, InputMessage);
                        }
                        else
                        {
                            Log.MyLevel = TscTypes.eTLevel.NOTICE;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 23;
                            Log.LogWrite("Dictionary:Push Job Data Transfer Object: Not Found:pair.Key:" + pair.Key);
                        }
                    }
                    // Cleared after the loop rather than entry by entry inside it, which keeps the
                    // enumeration valid.
                    PushDataTransferDictionary.Clear();
                    break;

                default:
                    break;
            }

            // Job-complete test. The flags are sticky and the data flag was set earlier in this
            // call, so the test passes once the name-list, target and channel machines have each
            // returned true at least once. Trace of a stop from idle: Stop sets the name-list flag
            // at once, the target flag follows on Rsp_DB_GetAllPushTargetList or its timeout, the
            // channel flag on Rsp_DB_PushCloseGate or its timeout, and the call that brings the
            // last of these returns true.
            if (iPushJobDataFinishState && iPushJobTargetFinishState && iPushJobNameListFinishState && iPushJobChannelFinishState)
            {
                Log.MyLevel = TscTypes.eTLevel.INFO;
                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                Log.LogWrite("PushJob:All:Finished.Return:true");
                // On completion the target, channel and data queues are emptied, so commands still
                // deferred there are never replayed.
                PushJobQueue.Clear();
                PushJobChannelQueue.Clear();
                PushJobDataQueue.Clear();
                // Tells the controller this device's push job is done; on every later call the
                // test passes again and this is called again.
                MyThisObj.JobCancelDone(DeviceRefObj);
                bReturn = true;
            }
            else
            {
                bReturn = false;
            }
            return bReturn;
            }
        }
        /// <summary>
        /// Gatekeeper for the name-list machine. Commands (JobStart, Stop, name-list request) run
        /// at once in IDLE or STOP and are queued in any other state, while answers and timeouts
        /// run at once whatever the state. A true result from PushJobNameList is returned straight
        /// away. Trace: a second name-list request arriving in NAME_LIST_RESPONDING is queued. When
        /// Rsp_DB_GetPushTargetList moves the machine to IDLE, that request is replayed and starts
        /// a new database query.
        /// </summary>
        private bool ProcessPushJobNameList(Msg InputMessage)
        {
            // Fixed true; the comparisons against it are plain tests for a true result from the
            // machine.
            bool bExitState = true;
            bool bRes = false;
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            switch (InputMessage.CommandID)
            {
                case eCommandID.Cmd_PushJob_JobStart:
                case eCommandID.Cmd_PushJob_Stop:
                case eCommandID.Cmd_Push_TargetNameList_Request:
                    switch (PushCurrentNameListState)
                    {
                        case eState.PUSH_STATE_IDLE:
                        case eState.PUSH_STATE_STOP:
                            Log.LogWrite("PushJobNameList:Idle:Cmd:Process Message now");
                            bRes = PushJobNameList(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                        default:
                            // Deferred rather than dropped, so a request that arrives during a
                            // pending database query is served after the query completes or times
                            // out.
                            PushJobNameListQueue.Enqueue(InputMessage);
                            Log.LogWrite("PushJobNameList:CurrentCommand:Queueing:NotIdle...");
                            bRes = false;
                            break;
                    }
                    break;
                // Non-command input is processed in every state. Both inner branches call
                // PushJobNameList the same way, so an answer arriving in an unexpected state
                // reaches that state's default branch and is logged.
                default:
                    switch (PushCurrentNameListState)
                    {
                        case eState.PUSH_STATE_IDLE:
                        case eState.PUSH_STATE_STOP:
                            Log.LogWrite("PushJobNameList:Idle/Stop:Resp:Process Message now");
                            bRes = PushJobNameList(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                        default:
                            bRes = PushJobNameList(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                    }
                    break;
            }
            // Replays at most one queued command per call, and only once the machine is IDLE. The
            // replay goes through the full ProcessMsg, so it is routed again by command ID to
            // every machine whose list contains it. Further queued commands are picked up by later
            // replays, each time the machine is back in IDLE.
            switch (PushCurrentNameListState)
            {
                case eState.PUSH_STATE_IDLE:
                    Msg MyMessage = DequeuePushNameListMessage();
                    if (MyMessage != null)
                    {
                        Log.LogWrite("PushCurrentNameList:Recursiv:Call");
                        // The replay's result replaces bRes, so this method returns true if the
                        // replayed message completed the whole job.
                        bRes = ProcessMsg(MyMessage);

                    }
                    break;
                default:
                    break;
            }
            return bRes;
        }
        /// <summary>
        /// Data-machine counterpart of the other wrappers, with the same run-now, queue and replay
        /// rules. Its command set is the two data requests, JobStart, Stop, channel close and
        /// node-down. PushJobData stays in IDLE after accepting a Cmd_Push_DataTransfer_Request, so
        /// such requests are not queued here; the window counter is what refuses a second one.
        /// </summary>
        private bool ProcessPushJobData(Msg InputMessage)
        {
            bool bExitState = true;
            bool bRes = false;
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            switch (InputMessage.CommandID)
            {
                case eCommandID.Cmd_Data_IptPushDataTransferRequest:
                case eCommandID.Cmd_PushJob_JobStart:
                case eCommandID.Cmd_PushJob_Stop:
                case eCommandID.Cmd_Push_ChannelClose_Request:
                case eCommandID.Cmd_Push_DataTransfer_Request:
                case eCommandID.Cmd_Dev_NodeDown_CloseConnections:
                    switch (PushCurrentDataState)
                    {
                        case eState.PUSH_STATE_IDLE:
                        case eState.PUSH_STATE_STOP:
                            Log.LogWrite("ProcessPushJobData:Idle:Cmd:Process Message now");
                            bRes = PushJobData(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                        default:
                            // Commands are deferred only while PushJobData waits in
                            // DATA_TRANSFER_RESPONDING or TARGET_CLOSING.
                            PushJobDataQueue.Enqueue(InputMessage);
                            Log.LogWrite("ProcessPushJobData:CurrentCommand:Queueing:NotIdle...");
                            bRes = false;
                            break;
                    }
                    break;
                default:
                    switch (PushCurrentDataState)
                    {
                        case eState.PUSH_STATE_IDLE:
                        case eState.PUSH_STATE_STOP:
                            Log.LogWrite("ProcessPushJobData:Idle/Stop:Resp:Process Message now");
                            bRes = PushJobData(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                        default:
                            bRes = PushJobData(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                    }
                    break;
            }
            // Once the data machine is IDLE again, one deferred data command is replayed through
            // ProcessMsg, and its result becomes this method's result.
            switch (PushCurrentDataState)
            {
                case eState.PUSH_STATE_IDLE:
                    Msg MyMessage = DequeuePushDataMessage();
                    if (MyMessage != null)
                    {
                        Log.LogWrite("ProcessPushJobData:Recursiv:Call");
                        bRes = ProcessMsg(MyMessage);

                    }
                    break;
                default:
                    break;
            }
            return bRes;
        }
        /// <summary>
        /// Channel-machine wrapper with the same run-now, queue and replay rules. Open, close and
        /// terminate requests, JobStart, Stop and node-down are commands. Database answers and
        /// channel timeouts run at once in any state.
        /// </summary>
        private bool ProcessPushJobChannel(Msg InputMessage)
        {
            bool bExitState = true;
            bool bRes = false;
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            switch (InputMessage.CommandID)
            {
                case eCommandID.Cmd_PushJob_JobStart:
                case eCommandID.Cmd_PushJob_Stop:
                case eCommandID.Cmd_Push_ChannelOpen_Request:
                case eCommandID.Cmd_Push_ChannelClose_Request:
                case eCommandID.Cmd_Push_ChannelTerminate_Request:
                case eCommandID.Cmd_Dev_NodeDown_CloseConnections:
                    switch (PushCurrentChannelState)
                    {
                        case eState.PUSH_STATE_IDLE:
                        case eState.PUSH_STATE_STOP:
                            Log.LogWrite("ProcessPushJobChannel:Idle:Cmd:Process Message now");
                            bRes = PushJobChannel(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                        default:
                            // While a database request is pending (opening, close check, closing,
                            // gate closing) new channel commands wait, so bNextChannelSeqNum and
                            // the saved open parameters stay tied to the pending request.
                            PushJobChannelQueue.Enqueue(InputMessage);
                            Log.LogWrite("ProcessPushJobChannel:CurrentCommand:Queueing:NotIdle...");
                            bRes = false;
                            break;
                    }
                    break;
                default:
                    switch (PushCurrentChannelState)
                    {
                        case eState.PUSH_STATE_IDLE:
                        case eState.PUSH_STATE_STOP:
                            Log.LogWrite("ProcessPushJobChannel:Idle/Stop:Resp:Process Message now");
                            bRes = PushJobChannel(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                        default:
                            Log.LogWrite("ProcessPushJobChannel:NotIdle:Resp:Process Message now");
                            bRes = PushJobChannel(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                    }
                    break;
            }
            // Back in IDLE, one deferred channel command is replayed; a close request queued
            // during an open is handled right after the open reply is sent.
            switch (PushCurrentChannelState)
            {
                case eState.PUSH_STATE_IDLE:
                    Msg MyMessage = DequeuePushChannelMessage();
                    if (MyMessage != null)
                    {
                        Log.LogWrite("ProcessPushJobChannel:Recursiv:Call");
                        bRes = ProcessMsg(MyMessage);

                    }
                    break;
                default:
                    break;
            }
            return bRes;
        }
        /// <summary>
        /// Target-machine wrapper with the same run-now, queue and replay rules, except that
        /// STARTING also counts as ready for commands. Register and deregister requests that arrive
        /// during a check, registration, deregistration or close wait in PushJobQueue.
        /// </summary>
        private bool ProcessPushJobTarget(Msg InputMessage)
        {
            bool bExitState = true;
            bool bRes = false;
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            switch (InputMessage.CommandID)
            {
                case eCommandID.Cmd_PushJob_JobStart:
                case eCommandID.Cmd_PushJob_Stop:
                case eCommandID.Cmd_Push_TargetRegister_Request:
                case eCommandID.Cmd_Push_TargetDeRegister_Request:
                case eCommandID.Cmd_Dev_NodeDown_CloseConnections:
                    switch (PushCurrentState)
                    {
                        case eState.PUSH_STATE_IDLE:
                        case eState.PUSH_STATE_STOP:
                        case eState.PUSH_STATE_STARTING:
                            Log.LogWrite("ProcessPushJobTarget:Idle:Cmd:Process Message now");
                            bRes = PushJobTarget(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                        default:
                            // Queuing keeps bNextSeqNum and the saved register values tied to the
                            // request still in progress.
                            PushJobQueue.Enqueue(InputMessage);
                            Log.LogWrite("ProcessPushJobTarget:CurrentCommand:Queueing:NotIdle...");
                            bRes = false;
                            break;
                    }
                    break;
                default:
                    switch (PushCurrentState)
                    {
                        case eState.PUSH_STATE_IDLE:
                        case eState.PUSH_STATE_STOP:
                        case eState.PUSH_STATE_STARTING:
                            Log.LogWrite("ProcessPushJobTarget:Idle/Stop:Resp:Process Message now");
                            bRes = PushJobTarget(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                        default:
                            Log.LogWrite("ProcessPushJobTarget:NotIdle:Resp:Process Message now");
                            bRes = PushJobTarget(InputMessage);
                            if (bRes == bExitState)
                                return true;
                            break;
                    }
                    break;
            }
            // Only IDLE triggers a replay. STOP and STARTING do not, so commands queued before a
            // stop stay queued until the machine is back in IDLE.
            switch (PushCurrentState)
            {
                case eState.PUSH_STATE_IDLE:
                    Msg MyMessage = DequeuePushTargetMessage();
                    if (MyMessage != null)
                    {
                        Log.LogWrite("ProcessPushJobTarget:Recursiv:Call");
                        bRes = ProcessMsg(MyMessage);

                    }
                    break;
                default:
                    break;
            }
            return bRes;
        }
        /// <summary>
        /// Name-list state machine. STOP accepts JobStart (to IDLE) and Stop (true). IDLE turns a
        /// name-list request into a Cmd_DB_GetPushTargetList query and waits in
        /// NAME_LIST_RESPONDING, where the database answer or the 60 s timeout produces the single
        /// reply to the device and returns to IDLE. It returns true only for Stop and for an
        /// unknown state, which is what sets the name-list finish flag.
        /// </summary>
        private bool PushJobNameList(Msg InputMessage)
        {
            bool bRes = false;
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            switch (PushCurrentNameListState)
            {
                case eState.PUSH_STATE_STOP:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobNameList:Starting...:Stop->Idle");
                            bRes = false;
                            PushNextNameListState = eState.PUSH_STATE_IDLE;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobNameList:Stop:?");
                            bRes = true;
                            PushNextNameListState = eState.PUSH_STATE_STOP;
                            break;
                        default:
                            Log.LogWrite("PushJobNameList:Unknown Message");
                            bRes = false;
                            PushNextNameListState = eState.PUSH_STATE_STOP;
                            break;
                    }
                    break;
                case eState.PUSH_STATE_IDLE:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobNameList:Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextNameListState = eState.PUSH_STATE_IDLE;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobNameList:Stop:Stopping:Idle->Stop");
                            bRes = true;
                            PushNextNameListState = eState.PUSH_STATE_STOP;
                            break;
                        // Request from the device. obj must be a
                        // MsgParam_IptPushTargetNameListRequest, whose five fields are copied into
                        // sData to sData4 of the database query. The device name goes in data, and
                        // the device's seq is copied onto the query.
                        case eCommandID.Cmd_Push_TargetNameList_Request://Request 1
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 26;
                            MsgParam_IptPushTargetNameListRequest sMsgParam_IptPushTargetNamelistRequest = (MsgParam_IptPushTargetNameListRequest)(InputMessage.obj);
                            Log.LogWrite("Cmd_Push_TargetNameList_Request sAccount:" + sMsgParam_IptPushTargetNamelistRequest.sAccount + " sDeviceID:" + sMsgParam_IptPushTargetNamelistRequest.sDeviceID + " sNumber:" + sMsgParam_IptPushTargetNamelistRequest.sNumber + " sTargetName:" + sMsgParam_IptPushTargetNamelistRequest.sTargetName + " sVersion:" + sMsgParam_IptPushTargetNamelistRequest.sVersion);

                            List<PushTargetNameList> sPushTargetList = new List<PushTargetNameList>();
                            Msg MyMessage;
                            // The query carries an empty list as its payload; when the answer
                            // arrives, its obj is read as a List<PushTargetNameList>.
                            MyMessage = new Msg(eCommandID.Cmd_DB_GetPushTargetList, sPushTargetList);
                            MyMessage.data = DeviceRefObj.device_properties.devicename;
                            MyMessage.sData = sMsgParam_IptPushTargetNamelistRequest.sTargetName;
                            MyMessage.sData1 = sMsgParam_IptPushTargetNamelistRequest.sAccount;
                            MyMessage.sData2 = sMsgParam_IptPushTargetNamelistRequest.sNumber;
                            MyMessage.sData3 = sMsgParam_IptPushTargetNamelistRequest.sVersion;
                            MyMessage.sData4 = sMsgParam_IptPushTargetNamelistRequest.sDeviceID;
                            MyMessage.JobId = CurrentPushID;
                            MyMessage.seq = InputMessage.seq;
                            // The query is asynchronous: the answer comes back later as
                            // Rsp_DB_GetPushTargetList through ProcessMsg, routed to this machine.
                            MyThisObj.PostMsg(MyMessage, "DBCTRL");
                            // Starts the 60 s wait. If it elapses first,
                            // Rsp_PushJob_NameListRequestTimeout arrives and the device gets a
                            // failure reply.
                            PushNameListTimerObj.Start();
                            bRes = false;
                            PushNextNameListState = eState.PUSH_STATE_NAME_LIST_RESPONDING;
                            break;
                        default:
                            Log.LogWrite("PushJobNameList:State:PUSH_STATE_IDLE:Unknown Message");
                            bRes = false;
                            PushNextNameListState = eState.PUSH_STATE_IDLE;
                            break;
                    }
                    break;
                // Waiting for the database. Commands for this machine are queued by the wrapper in
                // this state, so mainly the answer, the timeout and unknown input reach these
                // branches.
                case eState.PUSH_STATE_NAME_LIST_RESPONDING:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobNameList:Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextNameListState = eState.PUSH_STATE_NAME_LIST_RESPONDING;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobNameList:Stop:Stopping:Idle->Stop");
                            PushNameListTimerObj.Stop();
                            bRes = true;
                            PushNextNameListState = eState.PUSH_STATE_STOP;
                            break;
                        // No database answer within 60 s: the device gets a reply with response 0
                        // and the machine returns to IDLE, which lets a queued request be
                        // replayed. A database answer that comes later finds the machine in IDLE
                        // and is logged there as an unknown message.
                        case eCommandID.Rsp_PushJob_NameListRequestTimeout:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 28;
                            Log.LogWrite("PushJobNameList:DB: Response Timeout");
                            PushNameListTimerObj.Stop();
                            TscDeviceMsg_IptPushTargetNamelistResponse sTscDeviceMsg_IptPushTargetNamelistResponse2 = new TscDeviceMsg_IptPushTargetNamelistResponse(InputMessage.seq);
                            sTscDeviceMsg_IptPushTargetNamelistResponse2.response.val = 0;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetNamelistResponse2);
                            bRes = false;
                            PushNextNameListState = eState.PUSH_STATE_IDLE;
                           break;
                        // iData1 of the answer decides the outcome. 0 or a negative value gives a
                        // reply with response 0 and no list. A positive value gives response 1
                        // with every entry copied field by field into the device message. Either
                        // way the timer is stopped first and the machine returns to IDLE.
                        case eCommandID.Rsp_DB_GetPushTargetList:
                            PushNameListTimerObj.Stop();
                            if (InputMessage.iData1 <= 0)
                            {
                                Log.MyLevel = TscTypes.eTLevel.WARNING;
                                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 27;
                                Log.LogWrite("Push Target Namelist response from DB: Error");
                                Log.LogWrite("Error: List cannot be send");
                                TscDeviceMsg_IptPushTargetNamelistResponse sTscDeviceMsg_IptPushTargetNamelistResponse1 = new TscDeviceMsg_IptPushTargetNamelistResponse(InputMessage.seq);
                                sTscDeviceMsg_IptPushTargetNamelistResponse1.response.val = 0;
                                DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetNamelistResponse1);

                            }
                            else
                            {
                                Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 27;
                                Log.LogWrite("Push Target Namelist response from DB: Success");
                                Log.LogWrite("Success: Send List to PS");
                                // obj must be a non-null List<PushTargetNameList>. An empty list
                                // still produces response 1, with an empty target list.
                                List<PushTargetNameList> sPushTargetList = (List<PushTargetNameList>)InputMessage.obj;
                                TscDeviceMsg_IptPushTargetNamelistResponse sTscDeviceMsg_IptPushTargetNamelistResponse = new TscDeviceMsg_IptPushTargetNamelistResponse(InputMessage.seq);
                                sTscDeviceMsg_IptPushTargetNamelistResponse.response.val = 1;

                                foreach (PushTargetNameList sPushTargetEntry in sPushTargetList)
                                {
                                    if (Log.PUSH_JOB_ENABLE_NAME_LIST_DEBUG == 1)
                                        Log.LogWrite("Found NameList:TargetName:" + sPushTargetEntry.targetName + " Account:" + sPushTargetEntry.account + " DeviceId:" + sPushTargetEntry.deviceId + " Number:" + sPushTargetEntry.number + " Version:" + sPushTargetEntry.version + " TransferStatus:" + sPushTargetEntry.btransferStatus);

                                    TSC3.Device.PushTargetNameListEntry PushTargetNameListItem = new TSC3.Device.PushTargetNameListEntry();
                                    PushTargetNameListItem.account = sPushTargetEntry.account;
                                    PushTargetNameListItem.deviceId = sPushTargetEntry.deviceId;
                                    PushTargetNameListItem.number = sPushTargetEntry.number;
                                    PushTargetNameListItem.targetName = sPushTargetEntry.targetName;
                                    PushTargetNameListItem.transferStatus.val = sPushTargetEntry.btransferStatus;
                                    PushTargetNameListItem.version = sPushTargetEntry.version;
                                    sTscDeviceMsg_IptPushTargetNamelistResponse.nameList.TargetList.Add(PushTargetNameListItem);
                                }
                                // The reply carries the seq of this database answer, the value
                                // that was copied onto the query from the device request.
                                DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetNamelistResponse);
                            }
                            bRes = false;
                            PushNextNameListState = eState.PUSH_STATE_IDLE;
                            break;
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 27;
                            Log.LogWrite("PushJobNameList:State:PUSH_STATE_NAME_LIST_RESPONDING:Unknown Message");
                            bRes = false;
                            PushNextNameListState = eState.PUSH_STATE_NAME_LIST_RESPONDING;
                            break;
                    }
                    break;
                // Any state other than the three handled ones is logged as an error and returns
                // true, which sets the name-list finish flag in ProcessMsg, and the machine resets
                // to IDLE.
                default:
                    Log.MyLevel = TscTypes.eTLevel.ERROR;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 27;
                    Log.LogWrite("PushJobNameList:Error:Wrong State");
                    bRes = true;
                    PushNextNameListState = eState.PUSH_STATE_IDLE;
                    break;
            }
            // Commits the transition. PushNextNameListState was set by whichever branch ran, so
            // the current state changes only here, after all side effects of the step.
            PushCurrentNameListState = PushNextNameListState;
            return bRes;
        }
        /// <summary>
        /// Data-transfer state machine. In IDLE, a Cmd_Push_DataTransfer_Request is posted to DCTRL
        /// under a one-slot window and answered later, while a Cmd_Data_IptPushDataTransferRequest
        /// is sent to the device and waited for in DATA_TRANSFER_RESPONDING. Answers, errors and
        /// the 20 s notify timeout in IDLE reply to the device with bNextDataSeqNum. Stop returns
        /// true from any handled state; the 25 s device timeout closes the device and returns true.
        /// </summary>
        private bool PushJobData(Msg InputMessage)
        {
            bool bRes = false;
            TscTypes.PushDataRequestMsg PDataReqMsgPara;
            TscTypes.PushDataResponseMsg PDataRespMsgPara;
            switch (PushCurrentDataState)
            {
                // Before JobStart, only Stop has an effect here (true). Other input, including
                // data requests, is logged and left unanswered.
                case eState.PUSH_STATE_STOP:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobData:Starting...:Stop->Idle");
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobData:Stop:?");
                            bRes = true;
                            PushNextDataState = eState.PUSH_STATE_STOP;
                            break;
                        default:
                            Log.LogWrite("PushJobData:Unknown Message");
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_STOP;
                            break;
                    }
                    break;
                case eState.PUSH_STATE_IDLE:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobData:Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        // Stop in IDLE clamps the window counter and then raises 0 to 1. Trace: 0
                        // → 1, 5 → 1, -2 → 0 → 1, so every path leaves 1. The next
                        // Cmd_Push_DataTransfer_Request in IDLE therefore takes the
                        // window-exceeded branch until an answer, error, close or notify timeout
                        // brings the counter back to 0.
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobData:Stop:Stopping:Idle->Stop");
                            DataTransferTimerPSNotifyObj.Stop();
                            if (iCurrentWindowCounter > 1)
                                iCurrentWindowCounter = 1;
                            if (iCurrentWindowCounter < 0)
                                iCurrentWindowCounter = 0;
                            if (iCurrentWindowCounter == 0)
                                iCurrentWindowCounter++;
                            bRes = true;
                            PushNextDataState = eState.PUSH_STATE_STOP;
                            break;
                        // Answer to a request posted to DCTRL. It frees the window slot, stops the
                        // notify timer and relays the answer fields to the device under
                        // bNextDataSeqNum, the seq saved when the request was accepted. obj must
                        // be a PushDataResponseMsg.
                        case eCommandID.Rsp_Data_IptPushDataTransferResponse://Response 1.) from  IPT-GATE
                            /*
                                Check Window Size
                             */
                            if (iCurrentWindowCounter < 0)
                                iCurrentWindowCounter = 0;
                            // Trace of the window update: 1 → 0; a negative value is first raised
                            // to 0 and then stays 0.
                            if (iCurrentWindowCounter >= 1)
                                iCurrentWindowCounter--;
                            Log.LogWrite("Rsp_Data_IptPushDataTransferResponse:1: Message from Target:Window:" + iCurrentWindowCounter);
                            DataTransferTimerPSNotifyObj.Stop();
                            PDataRespMsgPara = (TscTypes.PushDataResponseMsg)InputMessage.obj;
                            Log.LogWrite("Parameter: iChannelNumber:" + PDataRespMsgPara.PDevDataRespPara.iChannelNumber + " iSourceID:" + PDataRespMsgPara.PDevDataRespPara.iDataSourceId + " sGateName (Target):" + PDataRespMsgPara.PDevDataRespPara.sGateName + " iBlockNumber:" + PDataRespMsgPara.PDevDataRespPara.iBlockNumber + " Response:" + PDataRespMsgPara.PDevDataRespPara.iResponse + " iStatus:" + PDataRespMsgPara.PDevDataRespPara.iStatus);

                            // bNextDataSeqNum, not the answer's own seq, is used so the device
                            // sees the sequence number of its original request.
                            TscDeviceMsg_IptPushDataTransferResponse sTscDeviceMsg_IptPushDataTransferResponse = new TscDeviceMsg_IptPushDataTransferResponse(bNextDataSeqNum);
                            sTscDeviceMsg_IptPushDataTransferResponse.blockNumber.val = PDataRespMsgPara.PDevDataRespPara.iBlockNumber;
                            sTscDeviceMsg_IptPushDataTransferResponse.channelNumber.val = PDataRespMsgPara.PDevDataRespPara.iChannelNumber;
                            sTscDeviceMsg_IptPushDataTransferResponse.dataSourceId.val = PDataRespMsgPara.PDevDataRespPara.iDataSourceId;
                            sTscDeviceMsg_IptPushDataTransferResponse.status.val = PDataRespMsgPara.PDevDataRespPara.iStatus;
                            sTscDeviceMsg_IptPushDataTransferResponse.response.val = PDataRespMsgPara.PDevDataRespPara.iResponse;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushDataTransferResponse);
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        // Data addressed to this device. It is forwarded as a device message under
                        // a new sequence number from getNextSeqNo, and the 25 s timer waits for
                        // the device's answer in DATA_TRANSFER_RESPONDING. obj must be a
                        // PushDataRequestMsg carrying both the device-side and dictionary-side
                        // parameter sets logged here.
                        case eCommandID.Cmd_Data_IptPushDataTransferRequest:
                            Log.LogWrite("Cmd_Data_IptPushDataTransferRequest:Data for Target");
                            DataTransferTimerPSNotifyObj.Stop();
                            PDataReqMsgPara = (TscTypes.PushDataRequestMsg)InputMessage.obj;
                            Log.LogWrite("Push Device Parameter: iChannelNumber:" + PDataReqMsgPara.PDevDataPara.iChannelNumber +
                                " iSourceID:" + PDataReqMsgPara.PDevDataPara.iDataSourceId +
                                " sGateName (Target):" + PDataReqMsgPara.PDevDataPara.sGateName +
                                " iBlockNumber:" + PDataReqMsgPara.PDevDataPara.iBlockNumber +
                                " iDataLen:" + PDataReqMsgPara.PDevDataPara.iDataLen +
                                " iStatus:" + PDataReqMsgPara.PDevDataPara.iStatus);
                            // Debug-only dump of the payload as ASCII; bytes above 0x7F are shown
                            // as "?" by ASCIIEncoding and the payload itself is not changed.
                            if (Log.PUSH_JOB_ENABLE_PUSH_DATA_DEBUG_PRINT == 1)
                            {
                                ASCIIEncoding asciiEncodeTarget = new ASCIIEncoding();
                                string sTargetString = asciiEncodeTarget.GetString(PDataReqMsgPara.PDevDataPara.bDataBuffer);
                                Log.LogWrite("Send Push Data to Target:" + sTargetString);
                            }
                            // A fresh sequence number from the device object, since this message
                            // starts a new exchange with the device rather than answering one.
                            byte bDataSeqNum = DeviceRefObj.getNextSeqNo();
                            Log.LogWrite("Push Data (Dictionary) Parameter: iChannelNumber:" + PDataReqMsgPara.PDataPara.iChannelNumber +
                                " iSourceID:" + PDataReqMsgPara.PDataPara.iSourceID +
                                " sGateName(Target Name):" + PDataReqMsgPara.PDataPara.sTargetGateName +
                                " sNoteName:" + PDataReqMsgPara.PDataPara.sTargetNoteName +
                                " sTargetName:" + PDataReqMsgPara.PDataPara.sTargetName +
                                " ackTimeout:" + PDataReqMsgPara.PDataPara.version +
                                " account:" + PDataReqMsgPara.PDataPara.account +
                                " number:" + PDataReqMsgPara.PDataPara.number +
                                " SeqNum:" + bDataSeqNum);
                            TscDeviceMsg_IptPushDataTransferRequest sTscDeviceMsg_IptPushDataTransferRequest = new TscDeviceMsg_IptPushDataTransferRequest(bDataSeqNum);
                            sTscDeviceMsg_IptPushDataTransferRequest.ArraySize.val = PDataReqMsgPara.PDevDataPara.iDataLen;
                            sTscDeviceMsg_IptPushDataTransferRequest.blockNumber.val = PDataReqMsgPara.PDevDataPara.iBlockNumber;
                            sTscDeviceMsg_IptPushDataTransferRequest.channelNumber.val = PDataReqMsgPara.PDevDataPara.iChannelNumber;
                            sTscDeviceMsg_IptPushDataTransferRequest.dataBlock = PDataReqMsgPara.PDevDataPara.bDataBuffer;
                            sTscDeviceMsg_IptPushDataTransferRequest.dataSourceId.val = PDataReqMsgPara.PDevDataPara.iDataSourceId;
                            sTscDeviceMsg_IptPushDataTransferRequest.status.val = PDataReqMsgPara.PDevDataPara.iStatus;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushDataTransferRequest);
                            // Starts the 25 s wait for the device. Its timeout command is handled
                            // in DATA_TRANSFER_RESPONDING by closing the device connection.
                            DataTransferTimerObj.Start();
                            Log.LogWrite("Waiting for Target Response->PUSH_STATE_DATA_TRANSFER_RESPONDING");
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_DATA_TRANSFER_RESPONDING;
                            break;
                        // Data from the device for a channel, with the same field layout as in
                        // ProcessMsg. It is accepted only while the window counter is below 1, so
                        // at most one such request is outstanding. Either way the machine stays
                        // IDLE, so later requests are not queued by the wrapper but meet this
                        // window test again.
                        case eCommandID.Cmd_Push_DataTransfer_Request:
                            Log.LogWrite("Cmd_Push_DataTransfer_Request GateName" + DeviceRefObj.device_properties.devicename + " Status:" + InputMessage.iData1 +
                                " BlockNumber:" + InputMessage.iData2 +
                                " ChannelNumber:" + InputMessage.iData3 +
                                " DataSourceId:" + InputMessage.iData4 +
                                " DataLen:" + InputMessage.iData5 +
                                " SeqNum:" + InputMessage.seq);
                            // Debug-only ASCII dump of the received payload, enabled by the log's
                            // debug switch.
                            if (Log.PUSH_JOB_ENABLE_PUSH_DATA_DEBUG_PRINT == 1)
                            {
                                string sMyString;
                                ASCIIEncoding asciiEncode = new ASCIIEncoding();
                                sMyString = asciiEncode.GetString(InputMessage.dataBlock);
                                Log.LogWrite("+++++++++++++++++++++++++++++++++++++");
                                Log.LogWrite("PushData Received from PS Client:" + sMyString);
                                Log.LogWrite("+++++++++++++++++++++++++++++++++++++");
                            }

                            /*Data in Buffer */
                            if (iCurrentWindowCounter >= 1)
                            {
                                // Refused request: the device gets response 0 with the request's
                                // own seq and fields. bNextDataSeqNum is untouched, so the answer
                                // for the outstanding request still uses the earlier sequence
                                // number.
                                Log.LogWrite("Error: Max Window Size exceeded(a) SeqNum:" + InputMessage.seq);
                                TscDeviceMsg_IptPushDataTransferResponse sTscDeviceMsg_IptPushDataTransferResponsex = new TscDeviceMsg_IptPushDataTransferResponse(InputMessage.seq);
                                sTscDeviceMsg_IptPushDataTransferResponsex.blockNumber.val = InputMessage.iData2;
                                sTscDeviceMsg_IptPushDataTransferResponsex.channelNumber.val = InputMessage.iData3;
                                sTscDeviceMsg_IptPushDataTransferResponsex.dataSourceId.val = InputMessage.iData4;
                                sTscDeviceMsg_IptPushDataTransferResponsex.status.val = InputMessage.iData1;
                                sTscDeviceMsg_IptPushDataTransferResponsex.response.val = 0;
                                DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushDataTransferResponsex);
                            }
                            else
                            {
                                /*
                                 * Data buffer empty: Update Push Data Job
                                 * Safe the actual Message Sequence Number for Response and process the Data Request
                                 */
                                bNextDataSeqNum = InputMessage.seq;
                                /*
                                   Check Window Size
                                */
                                if (iCurrentWindowCounter > 1)
                                    iCurrentWindowCounter = 1;
                                // In this branch the counter is already below 1, so these clamps
                                // end at 1 in every case: -2 → 0 → 1, 0 → 1.
                                if (iCurrentWindowCounter < 0)
                                    iCurrentWindowCounter = 0;
                                if (iCurrentWindowCounter == 0)
                                    iCurrentWindowCounter++;

                                Log.LogWrite("Ok: Request Push Data:Window:" + iCurrentWindowCounter);
                                // The request is repackaged as a PushDevDataMsg tagged with this
                                // device's name, the form posted to DCTRL.
                                TscTypes.PushDevDataMsg sPushDevDataMsg = new TscTypes.PushDevDataMsg();
                                sPushDevDataMsg.bDataBuffer = InputMessage.dataBlock;
                                sPushDevDataMsg.iBlockNumber = InputMessage.iData2;
                                sPushDevDataMsg.iChannelNumber = InputMessage.iData3;
                                sPushDevDataMsg.iDataLen = InputMessage.iData5;
                                sPushDevDataMsg.iDataSourceId = InputMessage.iData4;
                                sPushDevDataMsg.iStatus = InputMessage.iData1;
                                sPushDevDataMsg.sGateName = DeviceRefObj.device_properties.devicename;
                                // The 20 s notify wait starts before the post, so an answer can
                                // never arrive while the timer is still unarmed.
                                DataTransferTimerPSNotifyObj.Start();
                                // Saved so the notify-timeout branch can build its reply from
                                // these values.
                                PushDataTransferParameterStore.iBlockNumber = sPushDevDataMsg.iBlockNumber;
                                PushDataTransferParameterStore.iChannelNumber = sPushDevDataMsg.iChannelNumber;
                                PushDataTransferParameterStore.iDataSourceId = sPushDevDataMsg.iDataSourceId ;
                                PushDataTransferParameterStore.iStatus = sPushDevDataMsg.iStatus;
                                /* Send Push Data Request */
                                Msg MyMessage = new Msg(eCommandID.Cmd_Push_DataTransfer_Request, sPushDevDataMsg);   //Request 2
                                MyMessage.JobId = CurrentPushID;
                                // The data goes on to the data controller. Its answer returns as
                                // Rsp_Data_IptPushDataTransferResponse or
                                // Rsp_Data_PushDataTransferError and frees the window slot.
                                MyThisObj.PostMsg(MyMessage, "DCTRL");
                            }
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        // A channel close frees the window slot and stops the notify wait without
                        // replying to the device; the close itself is answered by the channel
                        // machine.
                        case eCommandID.Cmd_Push_ChannelClose_Request:
                            DataTransferTimerPSNotifyObj.Stop();
                            if (iCurrentWindowCounter < 0)
                                iCurrentWindowCounter = 0;
                            if (iCurrentWindowCounter >= 1)
                                iCurrentWindowCounter--;
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        // No answer within 20 s for the accepted request. The slot is freed (1 →
                        // 0) and the device gets response 3, with the block, channel, source and
                        // status saved when the request was accepted and the saved sequence
                        // number.
                        case eCommandID.Rsp_PushJob_DataTransferPSNotifyTimeout:
                            DataTransferTimerPSNotifyObj.Stop();
                            if (iCurrentWindowCounter < 0)
                                iCurrentWindowCounter = 0;
                            if (iCurrentWindowCounter >= 1)
                                iCurrentWindowCounter--;
                            Log.LogWrite("Rsp_PushJob_DataTransferPSNotifyTimeout:Window:" + iCurrentWindowCounter);
                            TscDeviceMsg_IptPushDataTransferResponse sTscDeviceMsg_IptPushDataTransferResponsex2 = new TscDeviceMsg_IptPushDataTransferResponse(bNextDataSeqNum);
                            sTscDeviceMsg_IptPushDataTransferResponsex2.blockNumber.val = PushDataTransferParameterStore.iBlockNumber;
                            sTscDeviceMsg_IptPushDataTransferResponsex2.channelNumber.val = PushDataTransferParameterStore.iChannelNumber;
                            sTscDeviceMsg_IptPushDataTransferResponsex2.dataSourceId.val = PushDataTransferParameterStore.iDataSourceId;
                            sTscDeviceMsg_IptPushDataTransferResponsex2.status.val = PushDataTransferParameterStore.iStatus;
                            sTscDeviceMsg_IptPushDataTransferResponsex2.response.val = 3;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushDataTransferResponsex2);
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        // Error for the request in flight. obj must be a boxed Push_Error_Codes or
                        // the unboxing cast throws, although the reply is chosen from the code in
                        // iData1. INVALID_CHANNEL_NUMBER maps to response 3, as the notify timeout
                        // does; MAX_PAKET_SIZE_EXCEEDED and any other code map to 0. The slot is
                        // freed first.
                        case eCommandID.Rsp_Data_PushDataTransferError://Response 2
                            /*Error, likely Channel not longer exists*/
                            /*
                                Check Window Size
                             */
                            if (iCurrentWindowCounter < 0)
                                iCurrentWindowCounter = 0;
                            if (iCurrentWindowCounter >= 1)
                                iCurrentWindowCounter--;
                            Log.LogWrite("Rsp_Data_PushDataTransferError:Window:" + iCurrentWindowCounter);
                            DataTransferTimerPSNotifyObj.Stop();
                            TscTypes.Push_Error_Codes ePushErrorCode = (TscTypes.Push_Error_Codes)InputMessage.obj;
                            TscDeviceMsg_IptPushDataTransferResponse sTscDeviceMsg_IptPushDataTransferResponse2 = new TscDeviceMsg_IptPushDataTransferResponse(bNextDataSeqNum);
                            // The reply is filled from the error layout: block from iData5,
                            // channel from iData2, source from iData3 and status from iData4.
                            sTscDeviceMsg_IptPushDataTransferResponse2.blockNumber.val = InputMessage.iData5;
                            sTscDeviceMsg_IptPushDataTransferResponse2.channelNumber.val = InputMessage.iData2;
                            sTscDeviceMsg_IptPushDataTransferResponse2.dataSourceId.val = InputMessage.iData3;
                            sTscDeviceMsg_IptPushDataTransferResponse2.status.val = InputMessage.iData4;
                            switch ((Push_Error_Codes) InputMessage.iData1)
                            {
                                case Push_Error_Codes.INVALID_CHANNEL_NUMBER:
                                    Log.LogWrite("Error:Invalid_Channel_Number");
                                    sTscDeviceMsg_IptPushDataTransferResponse2.response.val = 3;
                                    break;
                                case Push_Error_Codes.MAX_PAKET_SIZE_EXCEEDED:
                                    Log.LogWrite("Error:Max_Paket_Size_Exceeded");
                                    sTscDeviceMsg_IptPushDataTransferResponse2.response.val = 0;
                                    break;
                                default:
                                    Log.LogWrite("Error:?");
                                    sTscDeviceMsg_IptPushDataTransferResponse2.response.val = 0;
                                    break;
                            }
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushDataTransferResponse2);
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        default:
                            Log.LogWrite("PushJobData:State:PUSH_STATE_IDLE:Unknown Message");
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                    }
                    break;
                    // Waiting for the device's answer to data sent to it. Stop, the device answer,
                    // the relayed response, the 25 s timeout and a transfer error leave this
                    // state. JobStart and unlisted input keep it.
                    case eState.PUSH_STATE_DATA_TRANSFER_RESPONDING:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobData:Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_DATA_TRANSFER_RESPONDING;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobData:Stop:Stopping:Idle->Stop");
                            DataTransferTimerObj.Stop();
                            bRes = true;
                            PushNextDataState = eState.PUSH_STATE_STOP;
                            break;
                        // The device answered. The timer is stopped and the answer is relayed as a
                        // device response under bNextDataSeqNum; obj must be a
                        // PushDataResponseMsg.
                        case eCommandID.Rsp_Data_IptPushDataTransferResponse://Response 2
                            Log.LogWrite("Rsp_Data_IptPushDataTransferResponse:2: Message from Target");
                            PDataRespMsgPara = (TscTypes.PushDataResponseMsg)InputMessage.obj;
                            DataTransferTimerObj.Stop();
                            Log.LogWrite("Parameter: iChannelNumber:" + PDataRespMsgPara.PDevDataRespPara.iChannelNumber + " iSourceID:" + PDataRespMsgPara.PDevDataRespPara.iDataSourceId + " sGateName (Target):" + PDataRespMsgPara.PDevDataRespPara.sGateName + " iBlockNumber:" + PDataRespMsgPara.PDevDataRespPara.iBlockNumber + " Response:" + PDataRespMsgPara.PDevDataRespPara.iResponse + " iStatus:" + PDataRespMsgPara.PDevDataRespPara.iStatus);
                            TscDeviceMsg_IptPushDataTransferResponse sTscDeviceMsg_IptPushDataTransferResponse = new TscDeviceMsg_IptPushDataTransferResponse(bNextDataSeqNum);
                            sTscDeviceMsg_IptPushDataTransferResponse.blockNumber.val = PDataRespMsgPara.PDevDataRespPara.iBlockNumber;
                            sTscDeviceMsg_IptPushDataTransferResponse.channelNumber.val = PDataRespMsgPara.PDevDataRespPara.iChannelNumber;
                            sTscDeviceMsg_IptPushDataTransferResponse.dataSourceId.val = PDataRespMsgPara.PDevDataRespPara.iDataSourceId;
                            sTscDeviceMsg_IptPushDataTransferResponse.status.val = PDataRespMsgPara.PDevDataRespPara.iStatus;
                            sTscDeviceMsg_IptPushDataTransferResponse.response.val = PDataRespMsgPara.PDevDataRespPara.iResponse;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushDataTransferResponse);
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        // This answer is repackaged as a PushDevDataRespMsg tagged with this
                        // device's name and posted to DCTRL. Layout: iData1 status, iData2 block,
                        // iData3 channel, iData4 source ID, iData5 response. Both data timers are
                        // stopped, since this answer settles the exchange.
                        case eCommandID.Rsp_Push_DataTransfer_Response://Response 2
                            DataTransferTimerObj.Stop();
                            DataTransferTimerPSNotifyObj.Stop();
                            Log.LogWrite("Rsp_Push_DataTransfer_Response GateName" + DeviceRefObj.device_properties.devicename + " Status:" + InputMessage.iData1 +
                                " BlockNumber:" + InputMessage.iData2 +
                                " ChannelNumber:" + InputMessage.iData3 +
                                " DataSourceId:" + InputMessage.iData4 +
                                " Response:"+ InputMessage.iData5);

                            TscTypes.PushDevDataRespMsg sPushDevDataRespMsg = new TscTypes.PushDevDataRespMsg();
                            sPushDevDataRespMsg.iBlockNumber = InputMessage.iData2;
                            sPushDevDataRespMsg.iChannelNumber = InputMessage.iData3;
                            sPushDevDataRespMsg.iDataSourceId = InputMessage.iData4;
                            sPushDevDataRespMsg.iStatus = InputMessage.iData1;
                            sPushDevDataRespMsg.iResponse = InputMessage.iData5;
                            sPushDevDataRespMsg.sGateName = DeviceRefObj.device_properties.devicename;
                            Msg MyMessage2 = new Msg(eCommandID.Rsp_Push_DataTransfer_Response, sPushDevDataRespMsg);
                            MyMessage2.JobId = CurrentPushID;
                            MyThisObj.PostMsg(MyMessage2, "DCTRL");
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        // No device answer within 25 s: the device connection is closed and true
                        // is returned, then the machine goes to IDLE.
                        case eCommandID.Rsp_PushJob_DataTransferTimeout:
                            Log.LogWrite("Error:Push Data Transfer Timeout -> PUSH_STATE_TARGET_CLOSING");
                            DataTransferTimerObj.Stop();
                            //Hard Shutdown
                            DeviceRefObj.Close();
                            bRes = true;
                            PushNextDataState = eState.PUSH_STATE_IDLE;

                            break;
                        // Error while waiting for the device. Every error code,
                        // INVALID_CHANNEL_NUMBER included, gives response 0 here, with the same
                        // iData layout as in IDLE. obj must again be a boxed Push_Error_Codes.
                        case eCommandID.Rsp_Data_PushDataTransferError://Response 2
                            Log.LogWrite("Rsp_Data_PushDataTransferError");
                            DataTransferTimerObj.Stop();
                            TscTypes.Push_Error_Codes ePushErrorCode = (TscTypes.Push_Error_Codes)InputMessage.obj;
                            TscDeviceMsg_IptPushDataTransferResponse sTscDeviceMsg_IptPushDataTransferResponse2 = new TscDeviceMsg_IptPushDataTransferResponse(bNextDataSeqNum);
                            sTscDeviceMsg_IptPushDataTransferResponse2.blockNumber.val = InputMessage.iData5;
                            sTscDeviceMsg_IptPushDataTransferResponse2.channelNumber.val = InputMessage.iData2;
                            sTscDeviceMsg_IptPushDataTransferResponse2.dataSourceId.val = InputMessage.iData3;
                            sTscDeviceMsg_IptPushDataTransferResponse2.status.val = InputMessage.iData4;
                            switch (InputMessage.iData1)
                            {
                                case (int)Push_Error_Codes.INVALID_CHANNEL_NUMBER:
                                    Log.LogWrite("Error:Invalid_Channel_Number");
                                    sTscDeviceMsg_IptPushDataTransferResponse2.response.val = 0;
                                    break;
                                default:
                                    Log.LogWrite("Error:?");
                                    sTscDeviceMsg_IptPushDataTransferResponse2.response.val = 0;
                                    break;
                            }
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushDataTransferResponse2);
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;

                            break;

                        default:
                                Log.LogWrite("PushJobData:State:PUSH_STATE_DATA_TRANSFER_RESPONDING:Unknown Message");
                                bRes = false;
                                PushNextDataState = eState.PUSH_STATE_DATA_TRANSFER_RESPONDING;
                                break;
                    }
                    break;
                // Closing branch of the data machine. Rsp_DB_GetAllPushTargetList runs
                // TargetRemover, whose posts and dictionary removals happen whatever it returns,
                // and then goes to IDLE. A deregister timeout or Stop returns true.
                case eState.PUSH_STATE_TARGET_CLOSING:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_TARGET_CLOSING;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("Cmd_PushJob_Stop:Stopping");
                            DataTransferTimerObj.Stop();
                            bRes = true;
                            PushNextDataState = eState.PUSH_STATE_STOP;
                            break;
                        case eCommandID.Rsp_DB_GetAllPushTargetList:
                            Log.LogWrite("PushDataJob:Rsp_DB_GetPushTargetList");
                            Log.LogWrite("--------------------------------------");
                            bool bBack11 = TargetRemover(InputMessage);
                            DataTransferTimerObj.Stop();
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        case eCommandID.Rsp_PushJob_TargetDeregisteringTimeout:
                            Log.LogWrite("PushData:Closing:Timeout:DB not responding");
                            DataTransferTimerObj.Stop();
                            bRes = true;
                            PushNextDataState = eState.PUSH_STATE_IDLE;
                            break;
                        default:
                            Log.LogWrite("State:PUSH_STATE_TARGET_CLOSING:Unknown Message");
                            bRes = false;
                            PushNextDataState = eState.PUSH_STATE_TARGET_CLOSING;
                            break;
                    }
                    break;
                // Any other state is logged as an error, returns true and resets to IDLE.
                default:
                    Log.LogWrite("PushJobData:Error:Wrong State");
                    bRes = true;
                    PushNextDataState = eState.PUSH_STATE_IDLE;
                    break;
            }
            // Commits the data transition after all side effects, as in the other machines.
            PushCurrentDataState = PushNextDataState;
            return bRes;

        }
        /// <summary>
        /// Channel state machine. From IDLE, an open request becomes Cmd_DB_PushOpen and waits in
        /// OPENING. A close request or node-down becomes Cmd_DB_PushCloseCheck, followed on success
        /// by Cmd_DB_PushClose in CHANNEL_CLOSING. Stop becomes Cmd_DB_PushCloseGate in
        /// GATE_CLOSING. Each wait ends with a device reply under bNextChannelSeqNum once the
        /// database answers or the 60 s timer fires. It returns true on Stop outside IDLE and when
        /// the gate close finishes or times out.
        /// </summary>
        private bool PushJobChannel(Msg InputMessage)
        {
            bool bRes = false;
            Log.MyLevel = TscTypes.eTLevel.INFO;
            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
            switch (PushCurrentChannelState)
            {
                case eState.PUSH_STATE_STOP:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobChannel:Starting...:Stop->Idle");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobChannel:Stop:?");
                            bRes = true;
                            PushNextChannelState = eState.PUSH_STATE_STOP;
                            break;
                        default:
                            Log.LogWrite("PushJobChannel:Unknown Message");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_STOP;
                            break;
                    }
                    break;
                case eState.PUSH_STATE_IDLE:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobChannel:Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;
                            break;
                        // Node-down takes the same database path as a device close request, with
                        // the channel from iData1. Its seq is saved, so the eventual close reply
                        // carries it.
                        case eCommandID.Cmd_Dev_NodeDown_CloseConnections:
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 57;
                            Log.LogWrite("PushJobChannel:Node Down Message: CleanUp...");
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 31;
                            Log.LogWrite("PushJobChannel:Cmd_Push_ChannelClose_Request GateName:" + DeviceRefObj.device_properties.devicename + " ChannelNumber:" + InputMessage.iData1);

                            // The close check asks the database whether this gate has the channel
                            // before anything is closed.
                            PS_CloseCmd_Param myPSCloseParam = new PS_CloseCmd_Param(); //DB Operation
                            myPSCloseParam.device_ref = DeviceRefObj;
                            myPSCloseParam.ChnNo = InputMessage.iData1;
                            myPSCloseParam.GateName = DeviceRefObj.device_properties.devicename;
                            Msg MyMessage1 = new Msg(eCommandID.Cmd_DB_PushCloseCheck, myPSCloseParam);
                            MyMessage1.data = DeviceRefObj.device_properties.devicename;
                            MyMessage1.JobId = CurrentPushID; 
                            MyThisObj.PostMsg(MyMessage1, "DBCTRL");
                            ChannelCloseTimerObj.Start();
                            bNextChannelSeqNum = InputMessage.seq;
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL;

                            break;

                        // The same command ID is what TargetRemover and the deregister path post
                        // to NCTRL. Here it asks the device to close channel iPushSourceChn under
                        // a fresh sequence number. No database request or timer is involved, so
                        // the machine stays IDLE and the device's Rsp_Push_ChannelClose_Response
                        // is only logged.
                        case eCommandID.Cmd_Push_ChannelTerminate_Request:
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 32;
                            Log.LogWrite("PushJobChannel:Cmd_Push_ChannelTerminate_Request");
                            /*Intern from NPUSH*/
                            TscTypes.PushDataTerminateParameter sPushDataRequestParameter = (TscTypes.PushDataTerminateParameter)InputMessage.obj;
                            // obj must be a PushDataTerminateParameter; only iPushSourceChn is
                            // sent to the device, and the other fields are logged.
                            Log.LogWrite("Parameter: iChannelNumber:" + sPushDataRequestParameter.iPushSourceChn + " sPushSourceGateName:"
                                + sPushDataRequestParameter.sPushSourceGateName + " sPushSourceNodeName:"
                                + sPushDataRequestParameter.sPushSourceNodeName + " sPushTargetGateName:"
                                + sPushDataRequestParameter.sPushTargetGateName + " sPushTargetName:"
                                + sPushDataRequestParameter.sPushTargetName);

                            TscDeviceMsg_IptPushChannelCloseRequest sTscDeviceMsg_IptPushChannelCloseRequest = new TscDeviceMsg_IptPushChannelCloseRequest(DeviceRefObj.getNextSeqNo());
                            sTscDeviceMsg_IptPushChannelCloseRequest.PushChannelNumber.val = sPushDataRequestParameter.iPushSourceChn;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushChannelCloseRequest); //Message to PS.

                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;

                            break;
                        // Stop removes this gate's push-source records through
                        // Cmd_DB_PushCloseGate and waits in PUSH_GATE_CLOSING. True comes only
                        // when that answer or its timeout arrives, so the channel finish flag
                        // waits for the database.
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobChannel:Cmd_PushJob_Stop:Deleting Push Source DB");
                            Log.LogWrite("Delete DB Entry for Gate:" + DeviceRefObj.device_properties.devicename);
                            PS_CloseGateCmd_Param mySCGateParam = new PS_CloseGateCmd_Param(); //DB Operation
                            mySCGateParam.GateName = DeviceRefObj.device_properties.devicename;
                            Msg MyMessage2 = new Msg(eCommandID.Cmd_DB_PushCloseGate, mySCGateParam);
                            MyMessage2.data = DeviceRefObj.device_properties.devicename;
                            MyMessage2.JobId = CurrentPushID;
                            MyThisObj.PostMsg(MyMessage2, "DBCTRL");
                            ChannelCloseTimerObj.Start();
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_GATE_CLOSING;
                            break;
                        // Open request field layout: iData1 acknowledge timeout, sData target
                        // name, sData1 version, sData2 number, sData3 account, sData4 device ID.
                        // The values and the seq are saved first, because the database answer that
                        // creates the channel arrives in a later call.
                        case eCommandID.Cmd_Push_ChannelOpen_Request:
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 29;
                            Log.LogWrite("PushJobChannel:Cmd_Push_ChannelOpen_Request GateName" + DeviceRefObj.device_properties.devicename +
                                " ackTimeout:" + InputMessage.iData1 +
                                " targetName:" + InputMessage.sData +
                                " version:" + InputMessage.sData1 +
                                " number:" + InputMessage.sData2 +
                                " account:" + InputMessage.sData3 +
                                " deviceId:" + InputMessage.sData4);

                            sTargetName = InputMessage.sData;
                            sVersion = InputMessage.sData1;
                            sNumber = InputMessage.sData2;
                            sAccount = InputMessage.sData3;
                            sDeviceID = InputMessage.sData4;
                            iAckTimeOut = InputMessage.iData1;
                            bNextChannelSeqNum = InputMessage.seq;

                            PS_OpenCmd_Param mySParam = new PS_OpenCmd_Param(); //DB Operation
                            mySParam.device_ref = DeviceRefObj;
                            mySParam.targetName = InputMessage.sData;
                            mySParam.GateName = DeviceRefObj.device_properties.devicename;
                            mySParam.ackTimeout = InputMessage.iData1;
                            mySParam.account = InputMessage.sData3;
                            mySParam.number = InputMessage.sData2;
                            mySParam.version = InputMessage.sData1;
                            mySParam.deviceID = InputMessage.sData4;
                            Msg MyMessage = new Msg(eCommandID.Cmd_DB_PushOpen, mySParam);
                            MyMessage.data = DeviceRefObj.device_properties.devicename;
                            MyMessage.JobId = CurrentPushID;
                            MyThisObj.PostMsg(MyMessage, "DBCTRL");
                            // Starts the 60 s open wait; its timeout sends a failure reply with
                            // channel 0.
                            ChannelOpenTimerObj.Start();
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_CHANNEL_OPENING;
                            break;
                        // The device's answer to a close request sent on terminate. Nothing
                        // changes, and PushNextChannelState still holds IDLE from the previous
                        // commit, so the state stays IDLE.
                        case eCommandID.Rsp_Push_ChannelClose_Response:
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 30;
                            Log.LogWrite("PushJobChannel:Rsp_Push_ChannelClose_Response Response:" + InputMessage.iData1 +
                                " ChannelNumber:" + InputMessage.iData2 +
                                " Sequence-Number:" + InputMessage.seq);

                            break;
                        // Device close request with the channel in iData1: same close-check path
                        // as node-down, with the request's seq saved for the reply.
                        case eCommandID.Cmd_Push_ChannelClose_Request:
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 31;
                            Log.LogWrite("PushJobChannel:Cmd_Push_ChannelClose_Request GateName:" + DeviceRefObj.device_properties.devicename + " ChannelNumber:" + InputMessage.iData1);

                            PS_CloseCmd_Param mySPushCloseParam = new PS_CloseCmd_Param(); //DB Operation
                            mySPushCloseParam.device_ref = DeviceRefObj;
                            mySPushCloseParam.ChnNo = InputMessage.iData1;
                            mySPushCloseParam.GateName = DeviceRefObj.device_properties.devicename;
                            Msg MyMessage3 = new Msg(eCommandID.Cmd_DB_PushCloseCheck, mySPushCloseParam);
                            MyMessage3.data = DeviceRefObj.device_properties.devicename;
                            MyMessage3.JobId = CurrentPushID; 
                            MyThisObj.PostMsg(MyMessage3, "DBCTRL");
                            ChannelCloseTimerObj.Start();
                            bNextChannelSeqNum = InputMessage.seq;
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL;

                            break;
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                            Log.LogWrite("PushJobChannel:State:PUSH_STATE_IDLE:Unknown Message");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;
                            break;
                    }
                    break;
                // Waiting for Rsp_DB_PushOpen. Channel commands are queued by the wrapper
                // meanwhile, so the saved open parameters stay those of this request.
                case eState.PUSH_STATE_PUSH_CHANNEL_OPENING:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobChannel:Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_CHANNEL_OPENING;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobChannel:Cmd_PushJob_Stop:Stopping:Idle->Stop");
                            ChannelOpenTimerObj.Stop();
                            bRes = true;
                            PushNextChannelState = eState.PUSH_STATE_STOP;
                            break;
                        // obj must be a PS_OpenRsp_Param. The device reply is built with the saved
                        // seq and carries the channel, source ID, limits and status from the
                        // database whatever dbresult says; targetCount is set to 0.
                        case eCommandID.Rsp_DB_PushOpen:
                            TscTypes.PS_OpenRsp_Param response = (TscTypes.PS_OpenRsp_Param)(InputMessage.obj);
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 33;
                            Log.LogWrite("PushJobChannel:Push_DB_Open:Response:GateName:" + DeviceRefObj.device_properties.devicename +
                                " dbresult:" + response.dbresult +
                                " status:" + response.status +
                                " ChnNo:" + response.ChnNo +
                                " SrcId:" + response.SrcId +
                                " maxPacketSize:" + response.maxPacketSize +
                                " maxWindowSize:" + response.maxWindowSize +
                                " Node:" + response.tnode);

                            ChannelOpenTimerObj.Stop();
                            TscDeviceMsg_IptPushChannelOpenResponse sTscDeviceMsg_IptPushChannelOpenResponse = new TscDeviceMsg_IptPushChannelOpenResponse(bNextChannelSeqNum);
                            sTscDeviceMsg_IptPushChannelOpenResponse.channelNumber.val = (int)response.ChnNo;
                            sTscDeviceMsg_IptPushChannelOpenResponse.dataSourceId.val = response.SrcId;
                            sTscDeviceMsg_IptPushChannelOpenResponse.maxPacketSize.val = response.maxPacketSize;
                            sTscDeviceMsg_IptPushChannelOpenResponse.maxWindowSize.val = response.maxWindowSize;
                            sTscDeviceMsg_IptPushChannelOpenResponse.status.val = response.status;
                            sTscDeviceMsg_IptPushChannelOpenResponse.targetCount.val = 0;
                            Log.LogWrite("****************************************************************");
                            Log.LogWrite("Push Channel Open:");
                            Log.LogWrite("Status:" + response.status + " ChnNo:" + response.ChnNo);

                            // dbresult mapping: 1 gives response 1 and a new data object; 2 and 4
                            // give 0; 3 gives 2; any other value gives 0. Example: dbresult 3
                            // sends response 2 with the channel and limits from the database still
                            // filled in.
                            switch (response.dbresult)
                            {

                                case 1:
                                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 33;
                                    Log.LogWrite("Success:1 Uebertragungskanal_erfolgreich_installiert");

                                    /* Response Device to Higher Layer */
                                    sTscDeviceMsg_IptPushChannelOpenResponse.response.val = 1;
                                    /*
                                     * Create and Bootstrap Push Data Message Object
                                     */
                                    PushDataParameter sPushDataResquestParameter = new PushDataParameter();
                                    // The new channel's limits come from the database answer, the
                                    // target identity from the fields saved on the open request,
                                    // and the source identity from this device.
                                    sPushDataResquestParameter.maxWindowSize = response.maxWindowSize;
                                    sPushDataResquestParameter.imaxPacketSize = response.maxPacketSize;
                                    sPushDataResquestParameter.iChannelNumber = (int)response.ChnNo;
                                    sPushDataResquestParameter.iSourceID = response.SrcId;
                                    sPushDataResquestParameter.sTargetGateName = response.targetdevice;
                                    sPushDataResquestParameter.sTargetNoteName = response.tnode;
                                    sPushDataResquestParameter.sTargetName = sTargetName;
                                    sPushDataResquestParameter.sPushSourceGateName = DeviceRefObj.device_properties.devicename;
                                    sPushDataResquestParameter.sPushSourceNoteName = DeviceRefObj.device_properties.ServingNode;
                                    sPushDataResquestParameter.TscDeviceObj = DeviceRefObj;
                                    sPushDataResquestParameter.ackTimeout = iAckTimeOut;
                                    sPushDataResquestParameter.account = sAccount;
                                    sPushDataResquestParameter.number = sNumber;
                                    sPushDataResquestParameter.version = sVersion;
                                    sPushDataResquestParameter.deviceID = sDeviceID;
                                    // The data controller is told about the new channel before the
                                    // local data object is created and started.
                                    Msg MyMessage = new Msg(eCommandID.Cmd_Push_ChannelOpen_Request, sPushDataResquestParameter);
                                   MyMessage.JobId = CurrentPushID;
                                    MyThisObj.PostMsg(MyMessage, "DCTRL");
                                    // Dictionary.Add throws ArgumentException if the channel
                                    // number is already a key, so a channel number must be removed
                                    // before it is opened again.
                                    DeviceJob_PushData sDeviceJob_PushData = new DeviceJob_PushData(CurrentPushID, MyThisObj, DeviceRefObj, sPushDataResquestParameter.iChannelNumber, myConfiguration);
                                    /*
                                     * Saving Dictionary Instance
                                     */
                                    PushDataTransferDictionary.Add(sPushDataResquestParameter.iChannelNumber, sDeviceJob_PushData);
                                    // The new object is started with JobStart under this job's ID
                                    // and its channel number as key.
                                    Msg InternalMessage = new Msg(eCommandID.Cmd_PushJob_JobStart);
                                    InternalMessage.JobId = CurrentPushID; 
                                    sDeviceJob_PushData.ProcessMsg(sPushDataResquestParameter.iChannelNumber, InternalMessage);

                                    break;
                                case 2:
                                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 33;
                                    Log.LogWrite("Error:2 More then one push target exist -Fehler_Push_Target_nicht_definiert");
                                    sTscDeviceMsg_IptPushChannelOpenResponse.response.val = 0;
                                    break;
                                case 3:
                                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 33;
                                    sTscDeviceMsg_IptPushChannelOpenResponse.response.val = 2;

                                    Log.LogWrite("Error:3 Push Target does not exist -Fehler_Push_Target_nicht_definiert");
                                    break;
                                case 4:
                                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 33;
                                    sTscDeviceMsg_IptPushChannelOpenResponse.response.val = 0;
                                  Log.LogWrite("Error:4 Push Source does exist -Fehler_Push_Target_nicht_erreichbar");
                                    break;
                                default:
                                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 33;
                                    Log.LogWrite("CommonError:Fehler_Push_Target_nicht_erreichbar result=" + response.dbresult);
                                    sTscDeviceMsg_IptPushChannelOpenResponse.response.val = 0;
                                    break;
                            }

                            Log.LogWrite("->PUSH_STATE_IDLE");
                            Log.LogWrite("****************************************************************");
                            // Exactly one open reply is sent for every dbresult, after the switch
                            // has set its response value.
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushChannelOpenResponse);
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;
                            break;
                        // No database answer within 60 s: the device gets response 0 with channel
                        // 0, and the machine returns to IDLE so queued channel commands can run.
                        case eCommandID.Rsp_PushJob_ChannelOpenTimeout:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 34;
                            Log.LogWrite("PushJobChannel:ChannelOpen:Timeout:DB not responding");
                            ChannelOpenTimerObj.Stop();
                            TscDeviceMsg_IptPushChannelOpenResponse sTscDeviceMsg_IptPushChannelOpenResponse2 = new TscDeviceMsg_IptPushChannelOpenResponse(bNextChannelSeqNum);
                            sTscDeviceMsg_IptPushChannelOpenResponse2.channelNumber.val = 0;
                            sTscDeviceMsg_IptPushChannelOpenResponse2.response.val = 0;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushChannelOpenResponse2);
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;
                            break;
 
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                            Log.LogWrite("PushJobChannel:State:PUSH_STATE_IDLE:Unknown Message");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_CHANNEL_OPENING;
                            break;
                    }
                    break;
                // Waiting for the answer to Cmd_DB_PushCloseCheck started by a close request or
                // node-down.
                case eState.PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobChannel:Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobChannel:Cmd_PushJob_Stop:Stopping:Idle->Stop");
                            ChannelCloseTimerObj.Stop();
                            bRes = true;
                            PushNextChannelState = eState.PUSH_STATE_STOP;
                            break;
                        // obj must be a PS_CloseRsp_Param. A dbresult of 0 or below means the
                        // channel cannot be closed: the device gets response 0 at once and the
                        // machine returns to IDLE. A positive result starts the close with
                        // Cmd_DB_PushClose for the ChnNo the database reported, and re-arms the
                        // same close timer for the next wait.
                        case eCommandID.Rsp_DB_PushCloseCheck:
                            ChannelCloseTimerObj.Stop();
                            TscTypes.PS_CloseRsp_Param PS_CloseRsp_Param = (TscTypes.PS_CloseRsp_Param)(InputMessage.obj);
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 35;
                            Log.LogWrite("PushJobChannel:Rsp_DB_PushClose_Response GateName:" + DeviceRefObj.device_properties.devicename +
                                " dbresult:" + PS_CloseRsp_Param.dbresult +
                                " status:" + PS_CloseRsp_Param.status +
                                " ChnNo:" + PS_CloseRsp_Param.ChnNo);
                            if (PS_CloseRsp_Param.dbresult <= 0)
                            {
                                Log.MyLevel = TscTypes.eTLevel.WARNING;
                                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 35;
                                Log.LogWrite("PushJobChannel:ChannelCheck:Error:Unavailable Res=" + PS_CloseRsp_Param.dbresult);
                                TscDeviceMsg_IptPushChannelCloseResponse sTscDeviceMsg_IptPushChannelCloseResponse = new TscDeviceMsg_IptPushChannelCloseResponse(bNextChannelSeqNum);
                                sTscDeviceMsg_IptPushChannelCloseResponse.PushChannelNumber.val = (int)PS_CloseRsp_Param.ChnNo;
                                sTscDeviceMsg_IptPushChannelCloseResponse.response.val = 0;
                                DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushChannelCloseResponse);
                                bRes = false;
                                PushNextChannelState = eState.PUSH_STATE_IDLE;
                            }
                            else
                            {
                                Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 35;
                                Log.LogWrite("PushJobChannel:ChannelCheck:Success Res=" + PS_CloseRsp_Param.dbresult);
                                Log.LogWrite("PushJobChannel:Closing Channel");

                                TscTypes.PS_CloseCmd_Param mySPushCloseParam = new TscTypes.PS_CloseCmd_Param(); //DB Operation
                                mySPushCloseParam.device_ref = DeviceRefObj;
                                mySPushCloseParam.ChnNo = PS_CloseRsp_Param.ChnNo;
                                mySPushCloseParam.GateName = DeviceRefObj.device_properties.devicename;
                                Msg MyMessage3 = new Msg(eCommandID.Cmd_DB_PushClose, mySPushCloseParam);
                                MyMessage3.data = DeviceRefObj.device_properties.devicename;
                                MyMessage3.JobId = CurrentPushID; 
                                MyThisObj.PostMsg(MyMessage3, "DBCTRL");
                                ChannelCloseTimerObj.Start();
                                bRes = false;
                                PushNextChannelState = eState.PUSH_STATE_PUSH_CHANNEL_CLOSING;
                            }
                            break;
                        // The close-check timeout replies with channel 0 and response 0, since no
                        // channel number came back from the database.
                        case eCommandID.Rsp_PushJob_ChannelCloseTimeout:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 35;
                            Log.LogWrite("PushJobChannel:ChannelCheck:Timeout:DB not responding");
                            ChannelCloseTimerObj.Stop();
                            TscDeviceMsg_IptPushChannelCloseResponse sTscDeviceMsg_IptPushChannelCloseResponse1 = new TscDeviceMsg_IptPushChannelCloseResponse(bNextChannelSeqNum);
                            sTscDeviceMsg_IptPushChannelCloseResponse1.PushChannelNumber.val = 0;
                            sTscDeviceMsg_IptPushChannelCloseResponse1.response.val = 0;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushChannelCloseResponse1);
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;
                            break;
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                            Log.LogWrite("PushJobChannel:State:PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL:Unknown Message");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_CHANNEL_CHECK_CHANNEL;
                            break;
                    }
                    break;
                // Waiting for the answer to Cmd_DB_PushClose.
                case eState.PUSH_STATE_PUSH_CHANNEL_CLOSING:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("PushJobChannel:Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_CHANNEL_CLOSING;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("PushJobChannel:Cmd_PushJob_Stop:Stopping:Idle->Stop");
                            ChannelCloseTimerObj.Stop();
                            bRes = true;
                            PushNextChannelState = eState.PUSH_STATE_STOP;
                            break;
                        // After the database close, the data controller is told to close the
                        // channel through CloseChannelFromDataControl whatever dbresult says; only
                        // the device reply differs, with dbresult 1 giving response 1 and any
                        // other value 0. The true from that helper is overwritten with false, so
                        // this branch returns false.
                        case eCommandID.Rsp_DB_PushClose:
                            TscTypes.PS_CloseRsp_Param PS_CloseRsp_Param = (TscTypes.PS_CloseRsp_Param)(InputMessage.obj);
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 36;
                            Log.LogWrite("PushJobChannel:Rsp_DB_PushClose:Response GateName:" + DeviceRefObj.device_properties.devicename +
                                " dbresult:" + PS_CloseRsp_Param.dbresult +
                                " status:" + PS_CloseRsp_Param.status +
                                " ChnNo:" + PS_CloseRsp_Param.ChnNo);
                            ChannelCloseTimerObj.Stop();
                            TscDeviceMsg_IptPushChannelCloseResponse sTscDeviceMsg_IptPushChannelCloseResponse2 = new TscDeviceMsg_IptPushChannelCloseResponse(bNextChannelSeqNum);
                            sTscDeviceMsg_IptPushChannelCloseResponse2.PushChannelNumber.val = (int)PS_CloseRsp_Param.ChnNo;
                            Log.LogWrite("Push Channel Close Response:");
                            Log.LogWrite("Status:" + PS_CloseRsp_Param.status + " ChnNo:" + PS_CloseRsp_Param.ChnNo);
                            /*
                             * Stop Transfer
                             */

                            bRes = CloseChannelFromDataControl((int)PS_CloseRsp_Param.ChnNo);

                            switch (PS_CloseRsp_Param.dbresult)
                            {
                                case 1:
                                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 36;
                                    Log.LogWrite("Success:1 Uebertragungskanal_erfolgreich_geschlossen");
                                    sTscDeviceMsg_IptPushChannelCloseResponse2.response.val = 1;
                                    Log.MyLevel = TscTypes.eTLevel.INFO;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 36;
                                    Log.LogWrite("Send Message to:DCTRL: Close Push Channel from Dictionary Entry");
                                    break;
                                default:
                                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 36;
                                    Log.LogWrite("CommonError:Fehler_Push_Target_nicht_erreichbar res=" + PS_CloseRsp_Param.dbresult);
                                    sTscDeviceMsg_IptPushChannelCloseResponse2.response.val = 0;
                                    break;
                            }
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("->PUSH_STATE_IDLE");
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushChannelCloseResponse2);
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;
                            break;
                        // Close timeout: failure reply with channel 0; no data-controller close is
                        // posted on this path.
                        case eCommandID.Rsp_PushJob_ChannelCloseTimeout:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 37;
                            Log.LogWrite("PushJobChannel:ChannelClose:Timeout:DB not responding");
                            ChannelCloseTimerObj.Stop();
                            TscDeviceMsg_IptPushChannelCloseResponse sTscDeviceMsg_IptPushChannelCloseResponse3 = new TscDeviceMsg_IptPushChannelCloseResponse(bNextChannelSeqNum);
                            sTscDeviceMsg_IptPushChannelCloseResponse3.PushChannelNumber.val = 0;
                            sTscDeviceMsg_IptPushChannelCloseResponse3.response.val = 0;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushChannelCloseResponse3);
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;
                            break;
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                            Log.LogWrite("PushJobChannel:State:PUSH_STATE_PUSH_CHANNEL_CLOSING:Unknown Message");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_CHANNEL_CLOSING;
                            break;
                    }
                    break;
                // Waiting for Rsp_DB_PushCloseGate after Stop. Both outcomes of this wait return
                // true and so complete the channel part of the stop.
                case eState.PUSH_STATE_PUSH_GATE_CLOSING:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("PushJobChannel:Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_GATE_CLOSING;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("PushJobChannel:Cmd_PushJob_Stop:Stopping:Idle->Stop");
                            ChannelCloseTimerObj.Stop();
                            bRes = true;
                            PushNextChannelState = eState.PUSH_STATE_STOP;
                            break;
                        // obj must be a PS_CloseGateRsp_Param whose device_ref holds the closed
                        // channel numbers as a List<int>; null skips the loop, and another type
                        // makes the cast throw. Each channel is closed in the data controller, the
                        // list is emptied in place, and true is returned. Example: device_ref =
                        // [4, 7] posts two Cmd_Push_ChannelClose_Request messages to DCTRL.
                        case eCommandID.Rsp_DB_PushCloseGate:
                            TscTypes.PS_CloseGateRsp_Param PS_CloseGateRsp_Param = (TscTypes.PS_CloseGateRsp_Param)(InputMessage.obj);
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 38;
                            Log.LogWrite("PushJobChannel:Rsp_DB_PushCloseGate:Response GateName:" + DeviceRefObj.device_properties.devicename +
                                " dbresult:" + PS_CloseGateRsp_Param.dbresult +
                                " status:" + PS_CloseGateRsp_Param.status);
                            ChannelCloseTimerObj.Stop();

                            List<int> sTempChannelList = (List<int>)PS_CloseGateRsp_Param.device_ref;
                            if (sTempChannelList != null)
                            {
                                if (sTempChannelList.Count > 0)
                                {
                                    Log.MyLevel = TscTypes.eTLevel.INFO;
                                    Log.LogWrite("Found Channel Num in List");
                                    /*
                                     * Close each Channel in the Data Control
                                     */
                                    foreach (int sChannelNumber in sTempChannelList)
                                    {
                                        Log.LogWrite("Channel-Num:" + sChannelNumber);
                                        bRes = CloseChannelFromDataControl(sChannelNumber);
                                    }
                                    sTempChannelList.Clear();

                                }
                                else
                                {
                                    Log.MyLevel = TscTypes.eTLevel.INFO;
                                    Log.LogWrite("Channel-Num List:Empty");
                                }
                            }
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("->PUSH_STATE_IDLE");
                            bRes = true;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;
                            break;
                        // A gate-close timeout also returns true, so a database that never answers
                        // still lets the job finish.
                        case eCommandID.Rsp_PushJob_ChannelCloseTimeout:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 38;
                            Log.LogWrite("PushJobChannel:ChannelClose:Timeout:DB not responding");
                            ChannelCloseTimerObj.Stop();
                            bRes = true;
                            PushNextChannelState = eState.PUSH_STATE_IDLE;
                            break;
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                    
                            Log.LogWrite("PushJobChannel:State:PUSH_STATE_PUSH_GATE_CLOSING:Unknown Message");
                            bRes = false;
                            PushNextChannelState = eState.PUSH_STATE_PUSH_GATE_CLOSING;
                            break;
                    }
                    break;
                // Any other state is logged as an error, returns true and resets to IDLE.
                default:
                    Log.MyLevel = TscTypes.eTLevel.ERROR;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                    Log.LogWrite("PushJobChannel:Error:Wrong State");
                    bRes = true;
                    PushNextChannelState = eState.PUSH_STATE_IDLE;
                    break;
            }

            // Commits the channel transition after all side effects.
            PushCurrentChannelState = PushNextChannelState;
            return bRes;
        }

        /// <summary>
        /// Target state machine. IDLE turns a register request into a name check (CHECK_TARGETS)
        /// and then a database registration (TARGET_REGISTERING). A deregister request becomes a
        /// target-list query handled in TARGET_DEREGISTERING. Stop becomes a target-list query
        /// whose answer closes every target of this device in TARGET_CLOSING. Each register or
        /// deregister wait ends with one reply to the device under bNextSeqNum, and the closing
        /// path ends with true.
        /// </summary>
        private bool PushJobTarget(Msg InputMessage)
        {
            bool bRes = false;
            switch (PushCurrentState)
            {
                // Leaves this state only on JobStart; Stop and any other input keep it and return
                // false.
                case eState.PUSH_STATE_STARTING:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("Starting...");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                        default:
                            Log.LogWrite("Unknown Message");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_STARTING;
                            break;
                    }
                    break;
                // Before JobStart, Stop returns true and other input is logged and dropped.
                case eState.PUSH_STATE_STOP:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("Starting...:Stop->Idle");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            bRes = true;
                            PushNextState = eState.PUSH_STATE_STOP;
                            break;
                        default:
                            Log.LogWrite("Unknown Message");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_STOP;
                            break;
                    }
                    break;
                case eState.PUSH_STATE_IDLE:
                    switch (InputMessage.CommandID)
                    {
                        // Node-down is only logged here. PushNextState is not assigned, so the
                        // committed state remains IDLE.
                        case eCommandID.Cmd_Dev_NodeDown_CloseConnections:
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 57;
                            Log.LogWrite("PushJobTarget:Node Down Message: CleanUp...");
                            break;

                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        // Stop closes every target of this device. The query carries an empty
                        // Dictionary<string, PushTargetEntry> in obj and the device name in sData,
                        // and TargetRemover reads the answer's obj back as the same dictionary
                        // type.
                        case eCommandID.Cmd_PushJob_Stop:
                            /*Close all Push Targets of this Device */
                            Log.LogWrite("Cmd_PushJob_Stop:Stopping:Idle->Target Closing...");
                            Dictionary<string, PushTargetEntry> sPushTargetList = new Dictionary<string, PushTargetEntry>();
                            Msg MyMessage;
                            MyMessage = new Msg(eCommandID.Cmd_DB_GetAllPushTargetList);  //Request 0
                            MyMessage.obj = sPushTargetList; 
                            MyMessage.sData = DeviceRefObj.device_properties.devicename;
                            MyMessage.JobId = CurrentPushID; 
                            MyThisObj.PostMsg(MyMessage, "DBCTRL");
                            // The deregister timer also guards this closing query, and its timeout
                            // returns true in TARGET_CLOSING.
                            TargetDeRegisterTimerObj.Start();
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_TARGET_CLOSING;
                            break;
                        // Field layout: sData target name, iData1 maximum packet size, iData2
                        // window size. All four values are saved first, because the database check
                        // answers in a later call.
                        case eCommandID.Cmd_Push_TargetRegister_Request: //Request 1
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 39;
                            Log.LogWrite("Cmd_Push_TargetRegister_Request:Name:" + InputMessage.sData + " PS:" + InputMessage.iData1 + " WS:" + InputMessage.iData2);
                            bNextSeqNum = InputMessage.seq;
                            iTempMaxPaketSize = InputMessage.iData1;
                            iTempMaxWindowSize = InputMessage.iData2;
                            sTempTargetName = InputMessage.sData;
                            // Window check trace: iData2 = 2 exceeds 1 and gets response 0 with
                            // channel 0, staying IDLE; iData2 = 1 passes to the name check.
                            if (iTempMaxWindowSize > PUSH_JOB_TARGET_MAX_WINDOW_SIZE)
                            {
                                Log.MyLevel = TscTypes.eTLevel.WARNING;
                                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 39;
                                Log.LogWrite("Error: Wrong Window Size");
                                TscDeviceMsg_IptPushTargetRegisterResponse sTscDeviceMsg_IptPushTargetRegisterResponse = new TscDeviceMsg_IptPushTargetRegisterResponse(bNextSeqNum);
                                sTscDeviceMsg_IptPushTargetRegisterResponse.channelNumber.val = 0;
                                sTscDeviceMsg_IptPushTargetRegisterResponse.response.val = 0;
                                DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetRegisterResponse);
                                bRes = false;
                                PushNextState = eState.PUSH_STATE_IDLE;
                            }
                            else
                            {
                                // Cmd_DB_CheckPushTarget asks only about the target name. The
                                // register timer covers this wait as well as the later
                                // registration.
                                Msg MyMessage2 = new Msg(eCommandID.Cmd_DB_CheckPushTarget);  //Request 0
                                MyMessage2.sData = sTempTargetName;
                                MyMessage2.JobId = CurrentPushID; 
                                MyThisObj.PostMsg(MyMessage2, "DBCTRL");
                                TargetRegisterTimerObj.Start();
                                bRes = false;
                                PushNextState = eState.PUSH_STATE_CHECK_TARGETS;
                            }
                            break;
                        // Deregistration does not ask the database directly. It fetches all
                        // targets of this device and picks the one named in sData when the list
                        // arrives in TARGET_DEREGISTERING.
                        case eCommandID.Cmd_Push_TargetDeRegister_Request: //Request 1
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 40;
                            Log.LogWrite("Cmd_Push_TargetDeRegister_Request Name:" + InputMessage.sData);
                            bNextSeqNum = InputMessage.seq;
                            sTempTargetName = InputMessage.sData;
                            Dictionary<string, PushTargetEntry> sPushTargetList2 = new Dictionary<string, PushTargetEntry>();
                            Msg MyMessage3;
                            MyMessage3 = new Msg(eCommandID.Cmd_DB_GetAllPushTargetList);  //Request 0
                            MyMessage3.obj = sPushTargetList2;
                            MyMessage3.sData = DeviceRefObj.device_properties.devicename;
                            MyMessage3.JobId = CurrentPushID; 
                            MyThisObj.PostMsg(MyMessage3, "DBCTRL");
                            TargetDeRegisterTimerObj.Start();
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_TARGET_DEREGISTERING;
                            break;
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                            Log.LogWrite("State:PUSH_STATE_IDLE:Unknown Message");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                    }
                    break;
                // Waiting for the name check. Register and deregister commands are queued by the
                // wrapper meanwhile.
                case eState.PUSH_STATE_CHECK_TARGETS:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_CHECK_TARGETS;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("Cmd_PushJob_Stop:Stopping");
                            TargetRegisterTimerObj.Stop();
                            bRes = true;
                            PushNextState = eState.PUSH_STATE_STOP;
                            break;
                        // iData1 == 0 from the check means the name is already taken: the device
                        // gets response 2 and nothing is registered. Any other value goes on to
                        // Cmd_DB_PushTargetRegister with the saved name, limits and this gate's
                        // name, and re-arms the register timer. Example: iData1 = 1 moves to
                        // TARGET_REGISTERING.
                        case eCommandID.Rsp_DB_CheckPushTarget:
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 41;
                            Log.LogWrite("PushTargetJob:Rsp_DB_GetAllPushTargetList");
                            TargetRegisterTimerObj.Stop();
                            if (InputMessage.iData1 == 0)
                            {
                                Log.MyLevel = TscTypes.eTLevel.WARNING;
                                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 41;
                                Log.LogWrite("Target with same Name found: Error: Already Exist");
                                TscDeviceMsg_IptPushTargetRegisterResponse sTscDeviceMsg_IptPushTargetRegisterResponse = new TscDeviceMsg_IptPushTargetRegisterResponse(bNextSeqNum);
                                sTscDeviceMsg_IptPushTargetRegisterResponse.channelNumber.val = 0;
                                sTscDeviceMsg_IptPushTargetRegisterResponse.response.val = 2;
                                DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetRegisterResponse);

                                bRes = false;
                                PushNextState = eState.PUSH_STATE_IDLE;
                            }
                            else
                            {

                                TscTypes.PT_RegCmd_Param sPT_RegCmd_Param = new TscTypes.PT_RegCmd_Param(); //DB Operation
                                sPT_RegCmd_Param.device_ref = DeviceRefObj;
                                sPT_RegCmd_Param.targetName = sTempTargetName;
                                sPT_RegCmd_Param.GateName = DeviceRefObj.device_properties.devicename;
                                sPT_RegCmd_Param.maxPacketSize = iTempMaxPaketSize;
                                sPT_RegCmd_Param.maxWindowSize = iTempMaxWindowSize;
                                Msg MyMessage = new Msg(eCommandID.Cmd_DB_PushTargetRegister, sPT_RegCmd_Param);
                                MyMessage.data = DeviceRefObj.device_properties.devicename;
                                MyMessage.JobId = CurrentPushID; 
                                MyThisObj.PostMsg(MyMessage, "DBCTRL");
                                TargetRegisterTimerObj.Start();
                                bRes = false;
                                PushNextState = eState.PUSH_STATE_TARGET_REGISTERING;
                            }

                            break;
                        // Check timeout: response 0 with channel 0, and back to IDLE.
                        case eCommandID.Rsp_PushJob_TargetRegisteringTimeout:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 41;
                            Log.LogWrite("PushTarget:Check:Timeout:DB not responding");
                            TargetRegisterTimerObj.Stop();
                            TscDeviceMsg_IptPushTargetRegisterResponse sTscDeviceMsg_IptPushTargetRegisterResponse1 = new TscDeviceMsg_IptPushTargetRegisterResponse(bNextSeqNum);
                            sTscDeviceMsg_IptPushTargetRegisterResponse1.channelNumber.val = 0;
                            sTscDeviceMsg_IptPushTargetRegisterResponse1.response.val = 0;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetRegisterResponse1);

                            bRes = false;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                            Log.LogWrite("State:PUSH_STATE_CHECK_TARGETS:Unknown Message");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_CHECK_TARGETS;
                            break;
                    }
                    break;
                // Waiting for the registration answer.
                case eState.PUSH_STATE_TARGET_REGISTERING:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.LogWrite("Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_TARGET_REGISTERING;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.LogWrite("Cmd_PushJob_Stop:Stopping");
                            TargetRegisterTimerObj.Stop();
                            bRes = true;
                            PushNextState = eState.PUSH_STATE_STOP;
                            break;
                        // obj must be a PT_RegRsp_Param, and its ChnNo goes into the reply
                        // whatever the status. Status 1 gives response 1 and a fresh
                        // PushTargetDataChannelObj for that channel; status 2 gives response 2; 0
                        // or any other value gives response 0.
                        case eCommandID.Rsp_DB_PushTargetRegister:
                            TscTypes.PT_RegRsp_Param PT_RegRsp_Param = (TscTypes.PT_RegRsp_Param)(InputMessage.obj);
                            TargetRegisterTimerObj.Stop();
                            TscDeviceMsg_IptPushTargetRegisterResponse sTscDeviceMsg_IptPushTargetRegisterResponse = new TscDeviceMsg_IptPushTargetRegisterResponse(bNextSeqNum);
                            sTscDeviceMsg_IptPushTargetRegisterResponse.channelNumber.val = (int)PT_RegRsp_Param.ChnNo;
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 42;
                            Log.LogWrite("Target Register to Database:Status:" + PT_RegRsp_Param.status + " ChnNo:" + PT_RegRsp_Param.ChnNo);
                            switch (PT_RegRsp_Param.status)
                            {
                                case 0:
                                    sTscDeviceMsg_IptPushTargetRegisterResponse.response.val = 0;
                                    Log.MyLevel = TscTypes.eTLevel.WARNING;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 42;
                                    Log.LogWrite("CommonError: Fehler_Registrierung_abgelehnt");
                                    break;
                                case 1:
                                    sTscDeviceMsg_IptPushTargetRegisterResponse.response.val = 1;
                                    // From here on, Cmd_Data_IptPushDataTransferRequest and
                                    // Rsp_Push_DataTransfer_Response are routed by ProcessMsg to
                                    // this object with key 1.
                                    PushTargetDataChannelObj = new DeviceJob_PushData(CurrentPushID, MyThisObj, DeviceRefObj, sTscDeviceMsg_IptPushTargetRegisterResponse.channelNumber.val, myConfiguration);
 
                                    Msg InternalMessage = new Msg(eCommandID.Cmd_PushJob_JobStart);
                                    InternalMessage.JobId = CurrentPushID; 
                                    // Started with key 1, the same fixed key ProcessMsg uses for
                                    // all traffic to the registered-target object.
                                    PushTargetDataChannelObj.ProcessMsg(1, InternalMessage);

                                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 42;
                                    Log.LogWrite("PushTarget:Register:Success");

                                    break;
                                case 2:
                                    sTscDeviceMsg_IptPushTargetRegisterResponse.response.val = 2;
                                    Log.MyLevel = TscTypes.eTLevel.WARNING;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 42;
                                    Log.LogWrite("PushTarget:Register:Rejected:AlreadyExist");

                                    break;
                                default:
                                    sTscDeviceMsg_IptPushTargetRegisterResponse.response.val = 0;
                                    Log.MyLevel = TscTypes.eTLevel.WARNING;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 42;
                                    Log.LogWrite("CommonError:Fehler_Registrierung_abgelehnt res=" + PT_RegRsp_Param.status);
                                    break;

                            }
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("->PUSH_STATE_IDLE");
                            Log.LogWrite("****************************************************************");
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetRegisterResponse);
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        // Registration timeout: response 0 with channel 0, and back to IDLE.
                        case eCommandID.Rsp_PushJob_TargetRegisteringTimeout:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 42;
                            Log.LogWrite("PushTarget:Register:Timeout:DB not responding");
                            TargetRegisterTimerObj.Stop();
                            TscDeviceMsg_IptPushTargetRegisterResponse sTscDeviceMsg_IptPushTargetRegisterResponse2 = new TscDeviceMsg_IptPushTargetRegisterResponse(bNextSeqNum);
                            sTscDeviceMsg_IptPushTargetRegisterResponse2.channelNumber.val = 0;
                            sTscDeviceMsg_IptPushTargetRegisterResponse2.response.val = 0;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetRegisterResponse2);
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                            Log.LogWrite("State:PUSH_STATE_TARGET_REGISTERING:Unknown Message");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_TARGET_REGISTERING;
                            break;
                    }
                    break;
                // Waiting for the target list requested by a deregister request.
                case eState.PUSH_STATE_TARGET_DEREGISTERING:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_TARGET_DEREGISTERING;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("Cmd_PushJob_Stop:Stopping");
                            TargetDeRegisterTimerObj.Stop();
                            bRes = true;
                            PushNextState = eState.PUSH_STATE_STOP;
                            break;
                        // obj must be a PT_DeRegRsp_Param. Status 1 gives response 1, any other
                        // value 0, and the reply names the target the database reported.
                        case eCommandID.Rsp_DB_PushTargetDeRegister:
                            TscTypes.PT_DeRegRsp_Param PT_DeRegRsp_Param = (TscTypes.PT_DeRegRsp_Param)(InputMessage.obj);
                            TargetDeRegisterTimerObj.Stop();
                            TscDeviceMsg_IptPushTargetDeregisterResponse sTscDeviceMsg_IptPushTargetDeregisterResponse = new TscDeviceMsg_IptPushTargetDeregisterResponse(bNextSeqNum);
                            sTscDeviceMsg_IptPushTargetDeregisterResponse.targetName = PT_DeRegRsp_Param.targetName;
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 43;
                            Log.LogWrite("Rsp_DB_PushTargetDeRegister: Target DeRegister from Database");
                            Log.LogWrite("Status:" + PT_DeRegRsp_Param.status + " TargetName:" + PT_DeRegRsp_Param.targetName);

                            switch (PT_DeRegRsp_Param.status)
                            {
                                case 0:
                                    sTscDeviceMsg_IptPushTargetDeregisterResponse.response.val = 0;
                                    Log.MyLevel = TscTypes.eTLevel.WARNING;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 43;
                                    Log.LogWrite("DeRegistration:Error");
                                    break;
                                case 1:
                                    sTscDeviceMsg_IptPushTargetDeregisterResponse.response.val = 1;
                                    Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 43;
                                    Log.LogWrite("PushTarget:DeRegistration:Success");
                                    break;
                                default:
                                    sTscDeviceMsg_IptPushTargetDeregisterResponse.response.val = 0;
                                    Log.MyLevel = TscTypes.eTLevel.WARNING;
                                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 43;
                                    Log.LogWrite("CommonError:DeRegistration:Error res=" + PT_DeRegRsp_Param.status);
                                    break;
                            }
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("->PUSH_STATE_IDLE");
                            Log.LogWrite("****************************************************************");
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetDeregisterResponse);
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        // Deregister timeout: a reply with channel 0 and response 0 under the
                        // saved sequence number, and back to IDLE.
                        case eCommandID.Rsp_PushJob_TargetDeregisteringTimeout:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 43;
                            Log.LogWrite("PushTarget:DeRegister:Timeout:DB not responding");
                            TargetDeRegisterTimerObj.Stop();
                            TscDeviceMsg_IptPushTargetRegisterResponse sTscDeviceMsg_IptPushTargetRegisterResponse3 = new TscDeviceMsg_IptPushTargetRegisterResponse(bNextSeqNum);
                            sTscDeviceMsg_IptPushTargetRegisterResponse3.channelNumber.val = 0;
                            sTscDeviceMsg_IptPushTargetRegisterResponse3.response.val = 0;
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetRegisterResponse3);
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        // obj must be the Dictionary<string, PushTargetEntry> sent with the query.
                        // Entries are scanned for a PushTargetName equal to the saved name.
                        // Non-matching entries set response 0; the first match closes all its
                        // sources, deregisters the target, sets response 1 and ends the scan.
                        // Example: entries A and B with saved name B give 0 then 1, so the reply
                        // says 1. With no match, or an empty dictionary, it says 0.
                        case eCommandID.Rsp_DB_GetAllPushTargetList:
                            TargetDeRegisterTimerObj.Stop();

                            TscDeviceMsg_IptPushTargetDeregisterResponse sTscDeviceMsg_IptPushTargetDeregisterResponse4 = new TscDeviceMsg_IptPushTargetDeregisterResponse(bNextSeqNum);
                            sTscDeviceMsg_IptPushTargetDeregisterResponse4.targetName = sTempTargetName;
                            Dictionary<string, PushTargetEntry> sTempDict = (Dictionary<string, PushTargetEntry>)InputMessage.obj;
                            if (sTempDict.Values.Count == 0)
                            {
                                Log.MyLevel = TscTypes.eTLevel.WARNING;
                                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 42;
                                Log.LogWrite("Error:Target Does not exist");
                                sTscDeviceMsg_IptPushTargetDeregisterResponse4.response.val = 0;
                            }
                            else
                            { /*
                             * Found ALL Target in List:
                             */
                                foreach (TscTypes.PushTargetEntry sTargetEntry in sTempDict.Values)
                                {
                                    if (Log.PUSH_JOB_ENABLE_TARGET_LIST_DEBUG == 1)
                                    {
                                        Log.MyLevel = TscTypes.eTLevel.INFO;
                                        Log.LogWrite("++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
                                        Log.LogWrite("TargetListDictionary:PushTargetName" + sTargetEntry.PushTargetName);
                                        Log.LogWrite("TargetListDictionary:PushTargetGateName" + sTargetEntry.PushTargetGateName);
                                        Log.LogWrite("TargetListDictionary:PushSources" + sTargetEntry.PushSources);
                                        Log.LogWrite("Target to Close for:" + sTempTargetName);
                                        Log.LogWrite("++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
                                    }
                                    if (sTargetEntry.PushTargetName == sTempTargetName)
                                    {
                                        Log.MyLevel = TscTypes.eTLevel.INFO;
                                        Log.LogWrite("Target Found...");
                                        // For each push source of the matched target there are
                                        // three posts: a terminate to NCTRL, a database close to
                                        // DBCTRL for the source's gate, and a data-controller
                                        // close through CloseChannelFromDataControl. This path
                                        // leaves PushDataTransferDictionary unchanged, unlike
                                        // TargetRemover.
                                        foreach (TscTypes.PushSourceEntry sTempPushSourceEntry in sTargetEntry.PushSources)
                                        {
                                            /*
                                             * Reverse Action, close Push Source.
                                             * 1.) Force CLose NPUSH and then DB
                                            */
                                            /*NPUSH*/
                                            TscTypes.PushDataTerminateParameter sPushDataTerminateParameter = new TscTypes.PushDataTerminateParameter();
                                            sPushDataTerminateParameter.iPushSourceChn = sTempPushSourceEntry.PushSourceChn;
                                            sPushDataTerminateParameter.sPushSourceGateName = sTempPushSourceEntry.PushSourceGateName;
                                            sPushDataTerminateParameter.sPushSourceNodeName = sTempPushSourceEntry.PushSourceNodeName;
                                            sPushDataTerminateParameter.sPushTargetGateName = sTargetEntry.PushTargetGateName;
                                            sPushDataTerminateParameter.sPushTargetName = sTargetEntry.PushTargetName;
                                            Msg MyMessageNPUSH = new Msg(eCommandID.Cmd_Push_ChannelTerminate_Request, sPushDataTerminateParameter);
                                            MyMessageNPUSH.JobId = CurrentPushID; 
                                            MyThisObj.PostMsg(MyMessageNPUSH, "NCTRL");

                                            /*DB*/
                                            TscTypes.PS_CloseCmd_Param sPS_CloseCmd_Param = new TscTypes.PS_CloseCmd_Param();
                                            sPS_CloseCmd_Param.device_ref = DeviceRefObj;
                                            sPS_CloseCmd_Param.ChnNo = sTempPushSourceEntry.PushSourceChn;
                                            sPS_CloseCmd_Param.GateName = sTempPushSourceEntry.PushSourceGateName;

                                            Msg MyMessage = new Msg(eCommandID.Cmd_DB_PushClose, sPS_CloseCmd_Param);
                                            MyMessage.data = DeviceRefObj.device_properties.devicename;
                                            MyMessage.JobId = CurrentPushID; 
                                            MyThisObj.PostMsg(MyMessage, "DBCTRL");

                                            bRes = CloseChannelFromDataControl(sTempPushSourceEntry.PushSourceChn); //DCTRL
                                        }
                                        Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                        Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 42;
                                        Log.LogWrite("Deregister Push Targets From Database");
                                        // After its sources, the target itself is removed from the
                                        // database under its own gate name.
                                        TscTypes.PT_DeRegCmd_Param sPT_DeRegCmd_Param = new TscTypes.PT_DeRegCmd_Param(); //DB Operation
                                        sPT_DeRegCmd_Param.device_ref = DeviceRefObj;
                                        sPT_DeRegCmd_Param.targetName = sTargetEntry.PushTargetName;
                                        sPT_DeRegCmd_Param.GateName = sTargetEntry.PushTargetGateName;
                                        Msg MyMessage2 = new Msg(eCommandID.Cmd_DB_PushTargetDeRegister, sPT_DeRegCmd_Param);
                                        MyMessage2.data = DeviceRefObj.device_properties.devicename;
                                        MyMessage2.JobId = CurrentPushID; 
                                        MyThisObj.PostMsg(MyMessage2, "DBCTRL");
                                        Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                        Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 42;
                                        Log.LogWrite("PushTarget:DeRegistration:Success");
                                       sTscDeviceMsg_IptPushTargetDeregisterResponse4.response.val = 1;
                                        break;

                                    }
                                    else
                                    {
                                        Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                        Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 42;
                                        Log.LogWrite("Target unavailable...");
                                        Log.LogWrite("Error:PushTarget Does not exist");
                                        sTscDeviceMsg_IptPushTargetDeregisterResponse4.response.val = (int)0;

                                    }
                                }
                            }
                            // The reply is sent once, after the scan, and the machine returns to
                            // IDLE without waiting for the posted database requests.
                            DeviceRefObj.SendMsg(sTscDeviceMsg_IptPushTargetDeregisterResponse4);
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                            Log.LogWrite("State:PUSH_STATE_TARGET_DEREGISTERING:Unknown Message");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_TARGET_DEREGISTERING;
                            break;
                    }
                    break;
                // Waiting for the target list requested by Stop.
                case eState.PUSH_STATE_TARGET_CLOSING:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_JobStart:
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("Cmd_PushJob_Start:?");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_TARGET_CLOSING;
                            break;
                        case eCommandID.Cmd_PushJob_Stop:
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("Cmd_PushJob_Stop:Stopping");
                            TargetDeRegisterTimerObj.Stop();
                            bRes = true;
                            PushNextState = eState.PUSH_STATE_STOP;
                            break;
                        // TargetRemover closes every target in the answer. Its false result for an
                        // empty list changes nothing here, and true is returned either way so
                        // ProcessMsg sets the target finish flag.
                        case eCommandID.Rsp_DB_GetAllPushTargetList:
                            bool bRes2 = TargetRemover(InputMessage);
                            if (!bRes2)
                            {
                                Log.MyLevel = TscTypes.eTLevel.DEBUG;
                                Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 48;
                            }
                            TargetDeRegisterTimerObj.Stop();
                            bRes = true;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        // A closing timeout also returns true, so the stop completes even without
                        // a database answer.
                        case eCommandID.Rsp_PushJob_TargetDeregisteringTimeout:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 48;
                            Log.LogWrite("PushTarget:Closing:Timeout:DB not responding");
                            TargetDeRegisterTimerObj.Stop();
                            bRes = true;
                            PushNextState = eState.PUSH_STATE_IDLE;
                            break;
                        default:
                            Log.MyLevel = TscTypes.eTLevel.WARNING;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                            Log.LogWrite("State:PUSH_STATE_TARGET_CLOSING:Unknown Message");
                            bRes = false;
                            PushNextState = eState.PUSH_STATE_TARGET_CLOSING;
                            break;
                    }
                    break;
                default:
                    Log.MyLevel = TscTypes.eTLevel.ERROR;
                    Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 22;
                    Log.LogWrite("Error:Wrong State");
                    bRes = true;
                    PushNextState = eState.PUSH_STATE_IDLE;
                    break;
            }

            PushCurrentState = PushNextState;
            return bRes;
        }
        /// <summary>
        /// Closes every push target in the database answer and every push source feeding it. For
        /// each source it posts a terminate to NCTRL, a Cmd_DB_PushClose to DBCTRL and a close to
        /// DCTRL, then stops and removes the local data object for that channel if there is one.
        /// After each target's sources it posts Cmd_DB_PushTargetDeRegister. Returns false for an
        /// empty dictionary and true otherwise; obj must be a non-null Dictionary&lt;string,
        /// PushTargetEntry&gt;. Example: one target with sources on channels 3 and 5 gives two of
        /// each post, up to two removals and one deregistration.
        /// </summary>
        private bool TargetRemover(Msg InputMessage)
        {
            Dictionary<string, PushTargetEntry> sTempDict = (Dictionary<string, PushTargetEntry>)InputMessage.obj;
            if(sTempDict.Values.Count == 0)
                return false;
            else //Close ALL Targets 
            {
                foreach (TscTypes.PushTargetEntry sTargetEntry in sTempDict.Values)
                {
                    if (Log.PUSH_JOB_ENABLE_TARGET_LIST_DEBUG == 1)
                    {
                        Log.MyLevel = TscTypes.eTLevel.INFO;
                        Log.LogWrite("Closing:PushTargetName" + sTargetEntry.PushTargetName);
                        Log.LogWrite("Closing:PushTargetGateName" + sTargetEntry.PushTargetGateName);
                        Log.LogWrite("Closing:PushSources" + sTargetEntry.PushSources);
                    }
                    foreach (TscTypes.PushSourceEntry sTempPushSourceEntry in sTargetEntry.PushSources)
                    {
                        if (Log.PUSH_JOB_ENABLE_TARGET_LIST_DEBUG == 1)
                        {
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("Closing:PushSourceChn" + sTempPushSourceEntry.PushSourceChn);
                            Log.LogWrite("Closing:PushSourceGateName" + sTempPushSourceEntry.PushSourceGateName);
                            Log.LogWrite("Closing:PushSourceNodeName" + sTempPushSourceEntry.PushSourceNodeName);
                        }
                        /*NPUSH*/
                        TscTypes.PushDataTerminateParameter sPushDataTerminateParameter = new TscTypes.PushDataTerminateParameter();
                        sPushDataTerminateParameter.iPushSourceChn = sTempPushSourceEntry.PushSourceChn;
                        sPushDataTerminateParameter.sPushSourceGateName = sTempPushSourceEntry.PushSourceGateName;
                        sPushDataTerminateParameter.sPushSourceNodeName = sTempPushSourceEntry.PushSourceNodeName;
                        sPushDataTerminateParameter.sPushTargetGateName = sTargetEntry.PushTargetGateName;
                        sPushDataTerminateParameter.sPushTargetName = sTargetEntry.PushTargetName;
                        Msg MyMessageNPUSH = new Msg(eCommandID.Cmd_Push_ChannelTerminate_Request, sPushDataTerminateParameter);
                        MyMessageNPUSH.JobId = CurrentPushID;
                        MyThisObj.PostMsg(MyMessageNPUSH, "NCTRL");

                        /*DB*/
                        TscTypes.PS_CloseCmd_Param sPS_CloseCmd_Param = new TscTypes.PS_CloseCmd_Param();
                        sPS_CloseCmd_Param.device_ref = DeviceRefObj;
                        sPS_CloseCmd_Param.ChnNo = sTempPushSourceEntry.PushSourceChn;
                        sPS_CloseCmd_Param.GateName = sTempPushSourceEntry.PushSourceGateName;

                        Msg MyMessage = new Msg(eCommandID.Cmd_DB_PushClose, sPS_CloseCmd_Param);
                        MyMessage.data = DeviceRefObj.device_properties.devicename;
                        MyMessage.JobId = CurrentPushID; 
                        MyThisObj.PostMsg(MyMessage, "DBCTRL");

                        CloseChannelFromDataControl(sTempPushSourceEntry.PushSourceChn); //DCTRL
                        /*
                         * Message for Channel Termination to NPUSH, DB and DCTRL*/

                        DeviceJob_PushData tempPushTargetDataChannelObj;
                        // The local object for the source's channel gets only a stop here, not the
                        // triggering message, and is then removed.
                        bool found = PushDataTransferDictionary.TryGetValue(sTempPushSourceEntry.PushSourceChn, out tempPushTargetDataChannelObj);
                        if (found)
                        {
                            Log.MyLevel = TscTypes.eTLevel.INFO;
                            Log.LogWrite("Dictionary:Found:Push Job Data Transfer Object:iChannelNumber:" + sTempPushSourceEntry.PushSourceChn);

                            Msg MyMessageClose = new Msg(eCommandID.Cmd_PushJob_Stop); //Close Push Job
                            MyMessageClose.JobId = CurrentPushID;
                            tempPushTargetDataChannelObj.ProcessMsg(sTempPushSourceEntry.PushSourceChn, MyMessageClose); //Process the Message itself


                            bool Res = PushDataTransferDictionary.Remove(sTempPushSourceEntry.PushSourceChn);
                            if (Res)
                            {
                                Log.MyLevel = TscTypes.eTLevel.INFO;
                                Log.LogWrite("Dictionary:Entry:Found:Close and Remove, Success");
                            }
                            else
                            {
                                Log.MyLevel = TscTypes.eTLevel.INFO;
                                Log.LogWrite("Dictionary:Entry:Not Found");
                            }
                        }
                        else
                        {
                            
                            Log.MyLevel = TscTypes.eTLevel.DEBUG;
                            Log.MyTraceID = TscTypes.eEventID.DEV_JOB_LOG_START_ID + 44;
                            Log.LogWrite("Dictionary:Push Job Data Transfer Object: Not Found:iChannelNumber:" + sTempPushSourceEntry.PushSourceChn);
                            
                        }
                    }
                    Log.MyLevel = TscTypes.eTLevel.INFO;
                    Log.LogWrite("Deregister Push Targets From Database");
                    // Sent for every target in the answer, including a target with no push
                    // sources.
                    TscTypes.PT_DeRegCmd_Param sPT_DeRegCmd_Param = new TscTypes.PT_DeRegCmd_Param(); //DB Operation
                    sPT_DeRegCmd_Param.device_ref = DeviceRefObj;
                    sPT_DeRegCmd_Param.targetName = sTargetEntry.PushTargetName;
                    sPT_DeRegCmd_Param.GateName = sTargetEntry.PushTargetGateName;
                    Msg MyMessage2 = new Msg(eCommandID.Cmd_DB_PushTargetDeRegister, sPT_DeRegCmd_Param);
                    MyMessage2.data = DeviceRefObj.device_properties.devicename;
                    MyMessage2.JobId = CurrentPushID;
                    MyThisObj.PostMsg(MyMessage2, "DBCTRL");
                }
            }
            // True means the answer held at least one target and each one was processed.
            return true;
        }
    }
}
