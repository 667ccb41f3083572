using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Timers;

using System.Collections;
using TscTypes;

using TSC3.Device;
using TSC3.lib.io;


namespace TSC3
{
    class DeviceJob_PushData
    {
        /// <summary>
        /// PushJobData handles STOP, IDLE and DATA_TRANSFER_RESPONDING; any other value falls into
        /// its default branch, which logs a wrong state, returns true and resets to IDLE.
        /// </summary>
        private enum eState
        {
            PUSH_STATE_IDLE = 0,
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
            PUSH_STATE_NAME_LIST_RESPONDING
        }




        /// <summary>
        /// State the job is in when a message arrives; ProcessPushJobData reads it to decide
        /// between processing a message now and queueing it.
        /// </summary>
        private eState PushCurrentDataState;
        /// <summary>
        /// Written by every PushJobData branch and copied into PushCurrentDataState only after the
        /// branch ends, so the current state never changes partway through a branch.
        /// </summary>
        private eState PushNextDataState;
        /// <summary>
        /// Device this job talks to: answers and data go out through SendMsg, its device name is
        /// used as the gate name, getNextSeqNo numbers outgoing requests, and Close ends the
        /// connection when the target timer expires.
        /// </summary>
        private TscDevice DeviceRefObj;

        /// <summary>
        /// Stamped as JobId on each message this class posts to "DCTRL".
        /// </summary>
        private UInt64 CurrentPushID;
        /// <summary>
        /// Controller used for PostMsg to "DCTRL"; obtained from the env constructor argument by a
        /// cast.
        /// </summary>
        private TscDeviceController MyThisObj;



        
        /// <summary>
        /// Keeps block, channel, source and status of the last request forwarded to "DCTRL". The
        /// notify-timeout branch has no incoming message to copy these from, so it echoes them from
        /// here in its WindowBusy reply.
        /// </summary>
        private TscTypes.PushDevDataRespMsg PushDataTransferParameterStore = new TscTypes.PushDevDataRespMsg();

        /// <summary>
        /// Target supervision: started once data has been sent to the device; if it fires while
        /// DATA_TRANSFER_RESPONDING, the device connection is closed.
        /// </summary>
        private System.Timers.Timer DataTransferTimerObj;
        /// <summary>
        /// Data-handler supervision: started when a device-side request is forwarded to "DCTRL"; if
        /// it fires in IDLE, the device gets a WindowBusy answer and the window slot is freed.
        /// </summary>
        private System.Timers.Timer DataTransferTimerPSNotifyObj;
        
        /// <summary>
        /// Number of forwarded device-side requests still unanswered. It stays between 0 and
        /// PUSH_JOB_TARGET_MAX_WINDOW_SIZE (1): it is raised only from 0, and is lowered only from
        /// 1 or more. While it is 1, a new request is refused with Resp_TargetBusy; a response, an
        /// error, a channel close or the notify timeout lowers it by one.
        /// </summary>
        private int iCurrentWindowCounter = 0;
        /// <summary>
        /// Sequence number of the last accepted device-side request. Every later answer to the
        /// device is built with it, whether it comes from the target, an error or the notify
        /// timeout; only the immediate TargetBusy refusal uses the refused request's own seq.
        /// </summary>
        private byte bNextDataSeqNum;
        /// <summary>
        /// Channel given at construction. Both timer callbacks pass it to ProcessMsg, and it is
        /// written into every request sent to the device in place of the channel carried by the
        /// data.
        /// </summary>
        private int iChannelNumberInitial;


        // Message-Queue to store messages that can not processed directly
        Queue<lib.io.Msg> PushJobDataQueue;
        // Serializes ProcessMsg between the controller thread and the timer threads.
        private readonly object PushJobLock = new object();
        /// <summary>
        /// Level and trace ID are properties that stay set on this shared log object, which is why
        /// each write sets MyLevel, and often MyTraceID, first.
        /// </summary>
        DeviceJob_Push_Log Log;
        
        /**********************      CONSTANTS   *************************************/
        private const int PUSH_JOB_TARGET_MAX_WINDOW_SIZE = 1;
        /// <summary>
        /// Milliseconds the device may take to answer data sent to it (20 s).
        /// </summary>
        private const int PUSH_JOB_PUSH_DATA_TRANSFER_RESPONSE_TIMEOUT = 20000;
        /// <summary>
        /// Milliseconds "DCTRL" may take to answer a forwarded request (15 s).
        /// </summary>
        private const int PUSH_JOB_PUSH_DATA_TRANSFER_PS_NOTYFY_TIMEOUT = 15000;




        /**********************      CONSTRUCTOR/DESTRUCTOR   *************************************/
        public DeviceJob_PushData(UInt64 PushID, lib.io.MsgNode env, TscDevice device, int iChNum, Configuration.NodeConfiguration myConfiguration)
        {


            DeviceRefObj = device;
            CurrentPushID = PushID;
            // Throws InvalidCastException if env is not a TscDeviceController.
            MyThisObj = (TscDeviceController)env;
            this.iChannelNumberInitial = iChNum;


            Log = new DeviceJob_Push_Log(PushID, env, device, myConfiguration);

            // While in STOP, every message except Cmd_PushJob_Start is logged and the job stays
            // stopped.
            PushCurrentDataState = eState.PUSH_STATE_STOP;
            PushNextDataState = eState.PUSH_STATE_STOP;
 
            // Create Push-Job Message-Queue
            PushJobDataQueue = new Queue<lib.io.Msg>();

            /* DEVICE_TIMEOUT: surpervised by PUSH Data Target */
            DataTransferTimerObj = new System.Timers.Timer();
            // Elapsed runs on a thread pool thread, so this callback enters ProcessMsg at the same
            // time as other callers. ProcessMsg takes a lock so that they run one after another.
            DataTransferTimerObj.Elapsed += new ElapsedEventHandler(DataTransferTimerCB);
            // With AutoReset the timer fires again after each interval until something calls Stop,
            // so every branch that reacts to its expiry stops it.
            DataTransferTimerObj.AutoReset = true;
            DataTransferTimerObj.Enabled = true;
            DataTransferTimerObj.Interval = PUSH_JOB_PUSH_DATA_TRANSFER_RESPONSE_TIMEOUT;
            // Setting Enabled to true started the timer; this Stop disables it again, so a new job
            // has the timer idle until a PushJobData branch calls Start.
            DataTransferTimerObj.Stop();

            /* DEVICE_TIMEOUT: surpervised by TSC3 Data Handler */
            DataTransferTimerPSNotifyObj = new System.Timers.Timer();
            DataTransferTimerPSNotifyObj.Elapsed += new ElapsedEventHandler(DataTransferTimerPSNotifyCB);
            // Same setup as the target timer but with the 15 s interval; it also stays stopped
            // after construction.
            DataTransferTimerPSNotifyObj.AutoReset = true;
            DataTransferTimerPSNotifyObj.Enabled = true;
            DataTransferTimerPSNotifyObj.Interval = PUSH_JOB_PUSH_DATA_TRANSFER_PS_NOTYFY_TIMEOUT;
            DataTransferTimerPSNotifyObj.Stop();

            Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
            Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1072;
            Log.LogWrite("Creating: Push Data Object");
        }


        /// <summary>
        /// Turns the notify timer's expiry into Cmd_Push_DataTransferPSNotifyTimeout for the state
        /// machine. Only the IDLE branch handles that command; in STOP or DATA_TRANSFER_RESPONDING
        /// it reaches the default branch and is logged as unknown.
        /// </summary>
        public void DataTransferTimerPSNotifyCB(object source, ElapsedEventArgs e)
        {
            // Transfer Timeout: No Response from Target
            Log.MyLevel = TscTypes.eTLevel.DEVICE_D2;
            Log.LogWrite("Push Data Transfer PS Notify Timeout: No Response from Target");
            lib.io.Msg emsg = new lib.io.Msg(TscTypes.eCommandID.Cmd_Push_DataTransferPSNotifyTimeout);
            // The timer event carries no channel, so the construction-time channel is passed.
            ProcessMsg(iChannelNumberInitial, emsg);
        }



        /**************************** TIMER CALLBACKS ********************************************/

        public void DataTransferTimerCB(object source, ElapsedEventArgs e)
        {
            // Transfer Timeout: No Response from Target
            Log.MyLevel = TscTypes.eTLevel.DEVICE_D2;
            Log.LogWrite("Push Data Transfer Timeout: No Response from Target");
            lib.io.Msg emsg = new lib.io.Msg(TscTypes.eCommandID.Cmd_Push_DataTransferTimeout);
            // Only DATA_TRANSFER_RESPONDING handles this command, by closing the device; in IDLE
            // or STOP it is logged as unknown.
            ProcessMsg(iChannelNumberInitial, emsg);
        }



        /********************** DEQUEUE QUEUE 4 PUSH DATA *******************/
        private TSC3.lib.io.Msg DequeuePushDataMessage()
        {
            // Dequeue messages from Linking Queue
            TSC3.lib.io.Msg msg;

            // Returns the oldest deferred message, or null when the queue is empty;
            // ProcessPushJobData takes null to mean there is nothing left to replay.
            int queueCount = PushJobDataQueue.Count;

            if (queueCount > 0)
            {
                Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                Log.LogWrite("Found Message in Push Data Queue");

                // FIFO order, so deferred messages replay in the order they arrived.
                msg = PushJobDataQueue.Dequeue();

                if (msg == null)
                {
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("No Message found in Queue");
                }

                return msg;
            }
            else
            {
                Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                Log.LogWrite("Queue:Empty");

                return null;
            }

        }





        /********************   STATEMACHINE1: PROCESS_MSG  ***********************/
        /*******************************************/
        /*** PUSH-Access for Data Transfer To TSC3    */
        /*******************************************/
        public bool ProcessMsg(int iChannelNumber, TSC3.lib.io.Msg InputMessage)
        {
            bool RetVal = false;
            // ProcessPushJobData replays queued messages by calling ProcessMsg again on the same
            // thread. The C# lock allows that re-entry, while the timer threads wait until the
            // whole chain of replays is done.
            lock (this.PushJobLock)
            {

            // Debug trace of each incoming message; it is written only when the log's
            // receive-seqnum debug flag equals 1.
            if (Log.PUSH_JOB_ENABLE_MESSAGE_RECEIVE_SEQNUM_DEBUG == 1)
            {
                Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                Log.LogWrite("***************************************************************");
                Log.LogWrite("Receive:Message:eCommandID:" + InputMessage.CommandID);
                Log.LogWrite(" Sequence-Number:" + InputMessage.seq);
                Log.LogWrite(" Push Job ID:" + InputMessage.JobId + " CurrentID:" + CurrentPushID);
                Log.LogWrite(" GateName:" + this.DeviceRefObj.device_properties.devicename);
                Log.LogWrite(" iChannelNumberInitial:" + iChannelNumberInitial);
                Log.LogWrite(" iChannelNumber:" + iChannelNumber);
                Log.LogWrite("***************************************************************");
            }


            // This switch and the next one only write the two states to the log; they name four
            // states and print "?" for the others.
            switch (this.PushCurrentDataState)
            {
                case eState.PUSH_STATE_IDLE:
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("PushCurrentDataState:PUSH_STATE_IDLE");
                    break;

                case eState.PUSH_STATE_STOP:
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("PushCurrentDataState:PUSH_STATE_STOP");
                    break;

                case eState.PUSH_STATE_DATA_TRANSFER_RESPONDING:
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("PushCurrentDataState:PUSH_STATE_DATA_TRANSFER_RESPONDING,");
                    break;

                case eState.PUSH_STATE_TARGET_CLOSING:
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("PushCurrentDataState:PUSH_STATE_TARGET_CLOSING");
                    break;

                default:
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("PushCurrentDataState:?");
                    break;
            }



            switch (this.PushNextDataState)
            {
                case eState.PUSH_STATE_IDLE:
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("PushNextDataState:PUSH_STATE_IDLE");
                    break;

                case eState.PUSH_STATE_STOP:
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("PushNextDataState:PUSH_STATE_STOP");
                    break;

                case eState.PUSH_STATE_DATA_TRANSFER_RESPONDING:
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("PushNextDataState:PUSH_STATE_DATA_TRANSFER_RESPONDING,");
                    break;

                case eState.PUSH_STATE_TARGET_CLOSING:
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("PushNextDataState:PUSH_STATE_TARGET_CLOSING");
                    break;

                default:
                    Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    Log.LogWrite("PushNextDataState:?");
                    break;
            }


            // All state handling happens here. RetVal is the result of the last message processed
            // in this call chain, which can be a replayed one rather than InputMessage.
            RetVal = ProcessPushJobData(iChannelNumber, InputMessage);


            // Both branches leave RetVal as it was; the true case only adds a log line.
            if (RetVal)
            {
                Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                Log.LogWrite("ProcessPushJobData:Return:true:Finished");
                RetVal = true;
            }
            else
            {
                RetVal = false;
            }
            }

            return RetVal;
        }





        /*******************************************/
        /* Select STATE to be pebroced         */
        /*******************************************/

        private bool ProcessPushJobData(int iChannelNumber, TSC3.lib.io.Msg InputMessage)
        {
            bool RetVal = false;

            // Commands that start work or change the job's lifecycle are held back while a device
            // answer is awaited. Answers, errors and timer expiries go straight to PushJobData in
            // any state, so they can end that wait.
            switch (InputMessage.CommandID)
            {
                case eCommandID.Cmd_Data_IptPushDataTransferRequest:
                case eCommandID.Cmd_PushJob_Start:
                case eCommandID.Cmd_PushJob_Stop:
                case eCommandID.Cmd_Push_ChannelClose:
                case eCommandID.Cmd_Push_DataTransferRequest:
                case eCommandID.Cmd_Node_Down:
                    /* process the message when idle, else queue it */
                    switch (this.PushCurrentDataState)
                    {
                        // In STOP the message is still handed over, and PushJobData ignores
                        // everything there except Cmd_PushJob_Start.
                        case eState.PUSH_STATE_IDLE:
                        case eState.PUSH_STATE_STOP:
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("ProcessPushJobData:Idle:Cmd:Process Message now");
                        RetVal = this.PushJobData(InputMessage);
                        break;
                        
                        // DATA_TRANSFER_RESPONDING is the only other state PushJobData sets, so
                        // these messages wait here until a device answer, an error or the target
                        // timeout returns the job to IDLE. Example: a Cmd_PushJob_Stop arriving
                        // during the wait is queued and this call returns false.
                        default:
                        this.PushJobDataQueue.Enqueue(InputMessage);
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("ProcessPushJobData:CurrentCommand:Queueing:NotIdle...");
                        RetVal = false;
                        break;
                    }
                break;
                
                
                // Responses, errors and timeouts: processed at once; a command the current state
                // does not handle is logged and leaves the state as it is.
                default:
                RetVal = this.PushJobData(InputMessage);
                break;
            } /* switch (InputMessage.CommandID) */


            // After handling, an IDLE job replays one queued message through ProcessMsg, which
            // repeats this check. The queue therefore drains one message at a time until it is
            // empty or a replayed message leaves IDLE. Example: the queue holds a
            // Cmd_Data_IptPushDataTransferRequest and then a Cmd_PushJob_Stop; the first sends
            // data and moves to DATA_TRANSFER_RESPONDING, so the Stop stays queued until the
            // device answers. A job in STOP leaves its queue untouched.
            switch (this.PushCurrentDataState)
            {
                case eState.PUSH_STATE_IDLE:
                lib.io.Msg PushMsg;
                PushMsg = this.DequeuePushDataMessage();
                if (PushMsg != null)
                {
                    this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                    this.Log.LogWrite("ProcessPushJobData:Recursiv:Call");
                    // The replayed message's result replaces the result of the message handled
                    // above.
                    RetVal = ProcessMsg(iChannelNumber, PushMsg);
                }
                break;
                
                default:

                break;
            }



            return RetVal;
        }

        /// <summary>
        /// Transition table: for each pair of current state and command, it does the sends, timer
        /// changes and window updates, then records the next state. It returns true for
        /// Cmd_PushJob_Stop in any of the three states, for Cmd_Node_Down in IDLE, for the target
        /// timeout and for an unexpected state, and false otherwise.
        /// </summary>
        private bool PushJobData(TSC3.lib.io.Msg InputMessage)
        {
            bool RetVal = false;

            switch (this.PushCurrentDataState)
            {
                case eState.PUSH_STATE_STOP:
                    switch (InputMessage.CommandID)
                    {
                        // Moving to IDLE lets ProcessPushJobData replay anything still queued
                        // right after this call returns.
                        case eCommandID.Cmd_PushJob_Start:
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("PushJobData:Starting...:Stop->Idle");
                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;

                        case eCommandID.Cmd_PushJob_Stop:
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("PushJobData:Stop:?");
                        RetVal = true;
                        this.PushNextDataState = eState.PUSH_STATE_STOP;
                        break;

                        // Stays in STOP and returns false, whereas Cmd_Node_Down in IDLE returns
                        // true.
                        case eCommandID.Cmd_Node_Down: /* Error-Event in Node-State occured */
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("PushJobData:Node Down Message:?");
                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_STOP;
                        break;

                        default:
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("PushJobData:Unknown Message");
                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_STOP;
                        break;
                    }
                    break;

                // IDLE serves both directions: it accepts device-side requests within the window
                // and relays their answers, and it sends data to the device, which moves the job
                // to DATA_TRANSFER_RESPONDING.
                case eState.PUSH_STATE_IDLE:
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_Start:
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("PushJobData:Cmd_PushJob_Start:?");
                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;

                        case eCommandID.Cmd_PushJob_Stop:
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("PushJobData:Stop:Stopping:Idle->Stop");
                        // Stops only the notify timer; each branch that leaves
                        // DATA_TRANSFER_RESPONDING stops the target timer itself.
                        this.DataTransferTimerPSNotifyObj.Stop();
                        
                        // handle Window
                        if (this.iCurrentWindowCounter > PUSH_JOB_TARGET_MAX_WINDOW_SIZE) { this.iCurrentWindowCounter = PUSH_JOB_TARGET_MAX_WINDOW_SIZE; };
                        // Together with the cap on the line before, these two lines leave the
                        // counter at exactly 1, whatever it held: 3 becomes 1, 0 becomes 1, and -2
                        // becomes 0 and then 1. At 1, a Cmd_Push_DataTransferRequest after a
                        // restart is answered TargetBusy until a response, an error, a channel
                        // close or the notify timeout takes the counter back to 0.
                        if (this.iCurrentWindowCounter < 0) { this.iCurrentWindowCounter = 0; };
                        if (this.iCurrentWindowCounter == 0) { this.iCurrentWindowCounter++; } /* fake one call */
                        
                        RetVal = true;
                        this.PushNextDataState = eState.PUSH_STATE_STOP;
                        break;




                        /**************** Push-Data Transfer ************************************/
                        /************** 1. PUSH-REQUEST: Data from Node or External to Target  *****/
                        case eCommandID.Cmd_Push_DataTransferRequest:
                        // Field layout of this command: iData1 status, iData2 block number, iData3
                        // channel, iData4 data source, iData5 data length, seq the request's
                        // sequence number, and dataBlock the payload.
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1051;
                        this.Log.LogWrite
                            (
                            "Cmd_Push_DataTransfer_Request:GateName" + this.DeviceRefObj.device_properties.devicename +
                            " Status:" + InputMessage.iData1 +
                            " BlockNumber:" + InputMessage.iData2 +
                            " ChannelNumber:" + InputMessage.iData3 +
                            " DataSourceId:" + InputMessage.iData4 +
                            " DataLen:" + InputMessage.iData5 +
                            " SeqNum:" + InputMessage.seq
                            );




                        /* DEBUG: PRINT CONTENT */
                        if (Log.PUSH_JOB_ENABLE_PUSH_DATA_DEBUG_PRINT == 1)
                        {
                            // Debug only: the payload is decoded as ASCII for the log, so bytes
                            // above 127 show as '?'.
                            System.Text.ASCIIEncoding asciiencoding = new System.Text.ASCIIEncoding();
                            string StartMessageContent = asciiencoding.GetString(InputMessage.dataBlock);
                            this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                            this.Log.LogWrite("+++++++++++++++++++++++++++++++++++++");
                            this.Log.LogWrite("PushData Received from PS Client:" + StartMessageContent);
                            this.Log.LogWrite("+++++++++++++++++++++++++++++++++++++");
                        }






                        /*************   CHECK:   WINDOW  ********************************/
                        if(this.iCurrentWindowCounter >= PUSH_JOB_TARGET_MAX_WINDOW_SIZE)
                        {
                            // Window full (counter already 1): the request is refused at once with
                            // Resp_TargetBusy, echoing its own seq and fields. It is neither
                            // forwarded nor counted, and bNextDataSeqNum keeps pointing at the
                            // request still pending. Example: counter 1 and a second request with
                            // seq 7 give a reply with seq 7 and TargetBusy.
                            this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D2;
                            this.Log.LogWrite("Error: Max Window Size exceeded(b) SeqNum:" + InputMessage.seq);
                            TscDeviceMsg_IptPushDataTransferResponse MyRespMsg = new TscDeviceMsg_IptPushDataTransferResponse(InputMessage.seq);
                            MyRespMsg.blockNumber.val = InputMessage.iData2;
                            MyRespMsg.channelNumber.val = InputMessage.iData3;
                            MyRespMsg.dataSourceId.val = InputMessage.iData4;
                            MyRespMsg.status.val = InputMessage.iData1;
                            MyRespMsg.response.val = (ushort) TscTypes.Push_Response_Codes.Resp_TargetBusy;
                            this.DeviceRefObj.SendMsg(MyRespMsg);
                        }
                        else
                            {
 
                            // Remembered so the eventual answer to the device, from whichever
                            // branch builds it, carries this request's sequence number.
                            this.bNextDataSeqNum = InputMessage.seq;

                            // handle Window
                            if (this.iCurrentWindowCounter > PUSH_JOB_TARGET_MAX_WINDOW_SIZE) { this.iCurrentWindowCounter = PUSH_JOB_TARGET_MAX_WINDOW_SIZE; };
                            // Here the counter is below 1; these clamps turn a negative value into
                            // 0 and then count this request, so the counter ends at 1.
                            if (this.iCurrentWindowCounter < 0) { this.iCurrentWindowCounter = 0; };
                            if (this.iCurrentWindowCounter == 0) { this.iCurrentWindowCounter++; } /* fake one call */
                            this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                            this.Log.LogWrite("Ok: Request Push Data:Window:" + this.iCurrentWindowCounter);

                            // Repackages the request for "DCTRL" and adds this device's name as
                            // the gate name.
                            TscTypes.PushDevDataMsg MyPushDevData = new TscTypes.PushDevDataMsg();
                            MyPushDevData.bDataBuffer = InputMessage.dataBlock;
                            MyPushDevData.iBlockNumber = InputMessage.iData2;
                            MyPushDevData.iChannelNumber = InputMessage.iData3;
                            MyPushDevData.iDataLen = InputMessage.iData5;
                            MyPushDevData.iDataSourceId = InputMessage.iData4;
                            MyPushDevData.iStatus = InputMessage.iData1;
                            MyPushDevData.sGateName = this.DeviceRefObj.device_properties.devicename;

                            //start TSC3 Data Handler supervision timer
                            this.DataTransferTimerPSNotifyObj.Start();

                            // Saved for the notify-timeout reply, which must answer this request
                            // without having the original message.
                            this.PushDataTransferParameterStore.iBlockNumber = MyPushDevData.iBlockNumber;
                            this.PushDataTransferParameterStore.iChannelNumber = MyPushDevData.iChannelNumber;
                            this.PushDataTransferParameterStore.iDataSourceId = MyPushDevData.iDataSourceId;
                            this.PushDataTransferParameterStore.iStatus = MyPushDevData.iStatus;

                            var SendMessage = new TSC3.lib.io.Msg(eCommandID.Cmd_Push_DataTransferRequest, MyPushDevData);
                            SendMessage.JobId = this.CurrentPushID;
                            // The job stays IDLE after posting. The branches that answer this
                            // request are Rsp_Data_IptPushDataTransferResponse,
                            // Rsp_Data_PushDataTransferError and the notify timeout; each of them
                            // stops the notify timer and frees the window slot.
                            this.MyThisObj.PostMsg(SendMessage, "DCTRL");

                        }
                        /**************  End: Check: WINDOW *************************/

                        RetVal = false;
                        // Accepted or refused, the request leaves the job IDLE and returns false,
                        // so data for the device is not blocked while "DCTRL" answers.
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;





                        /************ 3. PUSH-CHANNEL-LEVEL: CLOSE ***************************/
                        case eCommandID.Cmd_Push_ChannelClose:
                        // Frees one window slot and stops the notify timer without sending
                        // anything to the device.
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D3;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1058;
                        this.Log.LogWrite("Push Channel Close ...");

                        // stop TSC3 notification timer
                        this.DataTransferTimerPSNotifyObj.Stop();

                        // handle Window
                        if (this.iCurrentWindowCounter < 0) { this.iCurrentWindowCounter = 0; };
                        // Lowers the counter only from 1 or more, so it never drops below 0; the
                        // same pair of lines appears in each branch that frees a slot.
                        if (this.iCurrentWindowCounter >= 1) { this.iCurrentWindowCounter--; }

                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;








                        /****************** 4. PUSH-RSP-NO-RESPONSE: Timeout ********************/
                        case eCommandID.Cmd_Push_DataTransferPSNotifyTimeout:

                        // stop TSC3 notification timer
                        this.DataTransferTimerPSNotifyObj.Stop();

                        // handle Window
                        if (this.iCurrentWindowCounter < 0) { this.iCurrentWindowCounter = 0; };
                        if (this.iCurrentWindowCounter >= 1) { this.iCurrentWindowCounter--; }

                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1074;
                        this.Log.LogWrite("Rsp_PushJob_DataTransferPSNotifyTimeout:Window:" + this.iCurrentWindowCounter);

                        // No answer came from "DCTRL" within 15 s: the device gets Resp_WindowBusy
                        // for the pending request, built from the remembered seq and the saved
                        // parameters.
                        TscDeviceMsg_IptPushDataTransferResponse MyNoRspMsg = new TscDeviceMsg_IptPushDataTransferResponse(this.bNextDataSeqNum);
                        MyNoRspMsg.blockNumber.val = this.PushDataTransferParameterStore.iBlockNumber;
                        MyNoRspMsg.channelNumber.val = this.PushDataTransferParameterStore.iChannelNumber;
                        MyNoRspMsg.dataSourceId.val = this.PushDataTransferParameterStore.iDataSourceId;
                        MyNoRspMsg.status.val = this.PushDataTransferParameterStore.iStatus;
                        MyNoRspMsg.response.val = (ushort) Push_Response_Codes.Resp_WindowBusy;
                        DeviceRefObj.SendMsg(MyNoRspMsg);
                        
                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;




                        /****************** Push-Data for Target: send to Device ****************/
                        case eCommandID.Cmd_Data_IptPushDataTransferRequest:
                        // Data addressed to this device as the target. The notify timer is stopped
                        // before the job switches to target supervision.
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1052;
                        this.Log.LogWrite("Cmd_Data_IptPushDataTransferRequest:Data for Target");
                        this.DataTransferTimerPSNotifyObj.Stop();

                        // InputMessage.obj must be a PushDataRequestMsg or the cast throws.
                        // PDevDataPara supplies every field of the outgoing request; PDataPara is
                        // only written to the log.
                        TscTypes.PushDataRequestMsg PushReqObj = (TscTypes.PushDataRequestMsg)InputMessage.obj;
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite
                            (
                            "Push Device Parameter:iChannelNumberInitial:" + this.iChannelNumberInitial +
                            " iChannelNumber:" + PushReqObj.PDevDataPara.iChannelNumber +
                            " iSourceID:" + PushReqObj.PDevDataPara.iDataSourceId +
                            " sGateName (Target):" + PushReqObj.PDevDataPara.sGateName +
                            " iBlockNumber:" + PushReqObj.PDevDataPara.iBlockNumber +
                            " iDataLen:" + PushReqObj.PDevDataPara.iDataLen +
                            " iStatus:" + PushReqObj.PDevDataPara.iStatus
                            );

                        /* DEBUG: PRINT CONTENT */
                        if (Log.PUSH_JOB_ENABLE_PUSH_DATA_DEBUG_PRINT == 1)
                        {
                            System.Text.ASCIIEncoding TargetEncoding = new System.Text.ASCIIEncoding();
                            string TargetMessageContent = TargetEncoding.GetString(PushReqObj.PDevDataPara.bDataBuffer);
                            this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                            this.Log.LogWrite("Send Push Data to Target:" + TargetMessageContent);
                        }

                        // A fresh sequence number from the device object, not the one the data
                        // arrived with; the device's answer is not compared with it here.
                        byte bRequestSeqNum = this.DeviceRefObj.getNextSeqNo();
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite
                            (
                            "Push Data (Dictionary) Parameter: iChannelNumber:" + PushReqObj.PDataPara.iChannelNumber +
                            " iSourceID:" + PushReqObj.PDataPara.iSourceID +
                            " sGateName(Target Name):" + PushReqObj.PDataPara.sTargetGateName +
                            " sNoteName:" + PushReqObj.PDataPara.sTargetNoteName +
                            " sTargetName:" + PushReqObj.PDataPara.sTargetName +
                            " ackTimeout:" + PushReqObj.PDataPara.version +
                            " account:" + PushReqObj.PDataPara.account +
                            " number:" + PushReqObj.PDataPara.number +
                            " SeqNum:" + bRequestSeqNum
                            );

                        // ArraySize takes the declared data length from iDataLen, and the channel
                        // comes from iChannelNumberInitial rather than from the data.
                        TscDeviceMsg_IptPushDataTransferRequest MyPushReqMsg = new TscDeviceMsg_IptPushDataTransferRequest(bRequestSeqNum);
                        MyPushReqMsg.ArraySize.val = PushReqObj.PDevDataPara.iDataLen;
                        MyPushReqMsg.blockNumber.val = PushReqObj.PDevDataPara.iBlockNumber;
                        MyPushReqMsg.channelNumber.val = this.iChannelNumberInitial;
                        MyPushReqMsg.dataBlock = PushReqObj.PDevDataPara.bDataBuffer;
                        MyPushReqMsg.dataSourceId.val = PushReqObj.PDevDataPara.iDataSourceId;
                        MyPushReqMsg.status.val = PushReqObj.PDevDataPara.iStatus;
                        this.DeviceRefObj.SendMsg(MyPushReqMsg);

                        // start Target supervision timer
                        this.DataTransferTimerObj.Start();

                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("Waiting for Target Response->PUSH_STATE_DATA_TRANSFER_RESPONDING");
                        RetVal = false;
                        // While the job is in this state, ProcessPushJobData queues lifecycle and
                        // request commands until the device answers, an error arrives or the 20 s
                        // target timer fires.
                        this.PushNextDataState = eState.PUSH_STATE_DATA_TRANSFER_RESPONDING;
                        break;




                        /***************** Push-Data Transfer Response *************************/
                        case eCommandID.Rsp_Data_IptPushDataTransferResponse:

                        // handle Window
                        if (this.iCurrentWindowCounter < 0) { this.iCurrentWindowCounter = 0; };
                        // The "DCTRL" answer to the forwarded request frees the window slot; the
                        // notify timer is stopped a few lines below.
                        if (this.iCurrentWindowCounter >= 1) { this.iCurrentWindowCounter--; }

                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1076;
                        this.Log.LogWrite("Rsp_Data_IptPushDataTransferResponse:1  Message from Target:Window:" + this.iCurrentWindowCounter);

                        // stop TSC3 notification timer
                        this.DataTransferTimerPSNotifyObj.Stop();

                        // InputMessage.obj must be a PushDataResponseMsg. The reply to the device
                        // takes its fields from this answer, not from the stored parameter set,
                        // and uses the remembered seq.
                        TscTypes.PushDataResponseMsg TargetRespObj = (TscTypes.PushDataResponseMsg)InputMessage.obj;
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("Parameter: iChannelNumber:" + TargetRespObj.PDevDataRespPara.iChannelNumber +
                            " iSourceID:" + TargetRespObj.PDevDataRespPara.iDataSourceId +
                            " sGateName (Target):" + TargetRespObj.PDevDataRespPara.sGateName +
                            " iBlockNumber:" + TargetRespObj.PDevDataRespPara.iBlockNumber +
                            " Response:" + TargetRespObj.PDevDataRespPara.iResponse +
                            " iStatus:" + TargetRespObj.PDevDataRespPara.iStatus);

                        TscDeviceMsg_IptPushDataTransferResponse MyTargetRespMsg = new TscDeviceMsg_IptPushDataTransferResponse(this.bNextDataSeqNum);
                        MyTargetRespMsg.blockNumber.val = TargetRespObj.PDevDataRespPara.iBlockNumber;
                        MyTargetRespMsg.channelNumber.val = TargetRespObj.PDevDataRespPara.iChannelNumber;
                        MyTargetRespMsg.dataSourceId.val = TargetRespObj.PDevDataRespPara.iDataSourceId;
                        MyTargetRespMsg.status.val = TargetRespObj.PDevDataRespPara.iStatus;
                        MyTargetRespMsg.response.val = TargetRespObj.PDevDataRespPara.iResponse;
                        DeviceRefObj.SendMsg(MyTargetRespMsg);

                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;




                        /******************** Push-Data Transfer Error ***************************/
                        case eCommandID.Rsp_Data_PushDataTransferError:

                        // handle Window
                        if (this.iCurrentWindowCounter < 0) { this.iCurrentWindowCounter = 0; };
                        if (this.iCurrentWindowCounter >= 1) { this.iCurrentWindowCounter--; }

                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1073;
                        this.Log.LogWrite("Rsp_Data_PushDataTransferError:Window:" + this.iCurrentWindowCounter);

                        // stop TSC3 notification timer
                        this.DataTransferTimerPSNotifyObj.Stop();

                        TscTypes.Push_Error_Codes MyIdleErrorCode;
                        MyIdleErrorCode = (TscTypes.Push_Error_Codes)InputMessage.obj;
                        // Error messages lay out their fields differently from requests: iData1 is
                        // the error code, iData2 channel, iData3 source, iData4 status and iData5
                        // block number.
                        TscDeviceMsg_IptPushDataTransferResponse MyIdleErrorMsg = new TscDeviceMsg_IptPushDataTransferResponse(this.bNextDataSeqNum);
                        MyIdleErrorMsg.blockNumber.val = InputMessage.iData5;
                        MyIdleErrorMsg.channelNumber.val = InputMessage.iData2;
                        MyIdleErrorMsg.dataSourceId.val = InputMessage.iData3;
                        MyIdleErrorMsg.status.val = InputMessage.iData4;

                        // Maps the error code to the answer: an invalid channel gives
                        // Resp_WindowBusy, while an exceeded packet size or any other code gives
                        // Resp_TargetBusy.
                        switch (InputMessage.iData1)
                        {
                            case (int)TscTypes.Push_Error_Codes.Push_Error_Invalid_Channel_Number:
                            this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                            this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1073;
                            this.Log.LogWrite("Error:Invalid_Channel_Number");
                            MyIdleErrorMsg.response.val = (ushort) TscTypes.Push_Response_Codes.Resp_WindowBusy;
                            break;

                            case (int)TscTypes.Push_Error_Codes.Push_Error_Max_Paket_Size_Exceeded:
                            this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                            this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1073;
                            this.Log.LogWrite("Error:Max_Paket_Size_Exceeded");
                            MyIdleErrorMsg.response.val = (ushort) TscTypes.Push_Response_Codes.Resp_TargetBusy;
                            break;

                            default:
                            this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                            this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1073;
                            this.Log.LogWrite("Error:?");
                            MyIdleErrorMsg.response.val = (ushort) TscTypes.Push_Response_Codes.Resp_TargetBusy;
                            break;
                        }

                        DeviceRefObj.SendMsg(MyIdleErrorMsg);

                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;

                        // Moves to STOP and returns true, so ProcessMsg logs the call as finished.
                        case eCommandID.Cmd_Node_Down: /* Error-Event in Node-State occured */
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("PushJobData:Node Down Message: CleanUp...");
                        RetVal = true;
                        this.PushNextDataState = eState.PUSH_STATE_STOP;
                        break;

                        // Commands IDLE does not handle, such as Cmd_Push_DataTransferTimeout or
                        // Rsp_Push_DataTransferResponse, are logged and leave the job IDLE.
                        default:
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1073;
                        this.Log.LogWrite("PushJobData:State:PUSH_STATE_IDLE:Unknown Message");
                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;
                    }
                    break;





                    /***************** 5. WAITING FOR RESPONSE: METHOD FINISH UP  ************/
                case eState.PUSH_STATE_DATA_TRANSFER_RESPONDING:
                    // Waiting for the device to answer data sent to it. Only commands outside
                    // ProcessPushJobData's deferred list reach this switch in this state; Start,
                    // Stop and the request commands are queued instead.
                    switch (InputMessage.CommandID)
                    {
                        case eCommandID.Cmd_PushJob_Stop:
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("PushJobData:Stop:Stopping:Idle->Stop");
                        // Stops the target timer and moves straight to STOP.
                        this.DataTransferTimerObj.Stop();
                        RetVal = true;
                        this.PushNextDataState = eState.PUSH_STATE_STOP;
                        break;



                        /**************************************************/
                        case eCommandID.Cmd_PushJob_Start:
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.LogWrite("PushJobData:Cmd_PushJob_Start:?");
                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_DATA_TRANSFER_RESPONDING;
                        break;





                        /***************** Push-Data Transfer Response *************************/
                        case eCommandID.Rsp_Data_IptPushDataTransferResponse:
                        // handle Window
                        if (this.iCurrentWindowCounter < 0) { this.iCurrentWindowCounter = 0; };
                        // A "DCTRL" answer arriving during the wait frees the window slot and is
                        // relayed to the device. The target timer is stopped and the job returns
                        // to IDLE; the notify timer is left as it is.
                        if (this.iCurrentWindowCounter >= 1) { this.iCurrentWindowCounter--; }
                            TscTypes.PushDataResponseMsg PushObj = new TscTypes.PushDataResponseMsg();
                        PushObj = (TscTypes.PushDataResponseMsg)InputMessage.obj;
                        this.DataTransferTimerObj.Stop();
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1076;
                        this.Log.LogWrite("Rsp_Data_IptPushDataTransferResponse: iChannelNumber:" + PushObj.PDevDataRespPara.iChannelNumber +
                            " iSourceID:" + PushObj.PDevDataRespPara.iDataSourceId +
                            " sGateName (Target):" + PushObj.PDevDataRespPara.sGateName +
                            " iBlockNumber:" + PushObj.PDevDataRespPara.iBlockNumber +
                            " Response:" + PushObj.PDevDataRespPara.iResponse +
                            " iStatus:" + PushObj.PDevDataRespPara.iStatus);

                        TscDeviceMsg_IptPushDataTransferResponse MyPushRespMsg = new TscDeviceMsg_IptPushDataTransferResponse(this.bNextDataSeqNum);
                        MyPushRespMsg.blockNumber.val = PushObj.PDevDataRespPara.iBlockNumber;
                        MyPushRespMsg.channelNumber.val = PushObj.PDevDataRespPara.iChannelNumber;
                        MyPushRespMsg.dataSourceId.val = PushObj.PDevDataRespPara.iDataSourceId;
                        MyPushRespMsg.status.val = PushObj.PDevDataRespPara.iStatus;
                        MyPushRespMsg.response.val = PushObj.PDevDataRespPara.iResponse;
                        DeviceRefObj.SendMsg(MyPushRespMsg);

                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;





                        /******************** Push-Data Transfer Error ***************************/
                        case eCommandID.Rsp_Data_PushDataTransferError:
                        // handle Window
                        if (this.iCurrentWindowCounter < 0) { this.iCurrentWindowCounter = 0; };
                        if (this.iCurrentWindowCounter >= 1) { this.iCurrentWindowCounter--; }
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1073;
                        this.Log.LogWrite("Rsp_Data_PushDataTransferError");
                        this.DataTransferTimerObj.Stop();

                        TscTypes.Push_Error_Codes MyPushErrorCode;
                        MyPushErrorCode = (TscTypes.Push_Error_Codes)InputMessage.obj;
                        TscDeviceMsg_IptPushDataTransferResponse MyPushErrorMsg = new TscDeviceMsg_IptPushDataTransferResponse(this.bNextDataSeqNum);
                        MyPushErrorMsg.blockNumber.val = InputMessage.iData5;
                        MyPushErrorMsg.channelNumber.val = InputMessage.iData2;
                        MyPushErrorMsg.dataSourceId.val = InputMessage.iData3;
                        MyPushErrorMsg.status.val = InputMessage.iData4;

                        // Same field layout as the IDLE error branch, but here every error code
                        // maps to Resp_TargetBusy.
                        switch (InputMessage.iData1)
                        {
                            case (int)TscTypes.Push_Error_Codes.Push_Error_Invalid_Channel_Number:
                            this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                            this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1073;
                            this.Log.LogWrite("Error:Invalid_Channel_Number");
                            MyPushErrorMsg.response.val = (ushort) TscTypes.Push_Response_Codes.Resp_TargetBusy;
                            break;
                            
                            default:
                            this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                            this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1073;
                            this.Log.LogWrite("Error:?");
                            MyPushErrorMsg.response.val = (ushort) TscTypes.Push_Response_Codes.Resp_TargetBusy;
                            break;
                        }

                        DeviceRefObj.SendMsg(MyPushErrorMsg);

                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;




                        /***************** Push-Data Transfer Response from Device ********************/
                        case eCommandID.Rsp_Push_DataTransferResponse:
                        // The device answered the data sent to it: both timers are stopped and the
                        // answer is posted to "DCTRL" with this job's ID, ending the wait.
                        this.DataTransferTimerObj.Stop();
                        this.DataTransferTimerPSNotifyObj.Stop();
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1077;
                        this.Log.LogWrite
                            (
                            "Rsp_Push_DataTransfer_Response GateName" + this.DeviceRefObj.device_properties.devicename +
                            " Status:" + InputMessage.iData1 +
                            " BlockNumber:" + InputMessage.iData2 +
                            " ChannelNumber:" + InputMessage.iData3 +
                            " DataSourceId:" + InputMessage.iData4 +
                            " Response:" + InputMessage.iData5
                            );

                        TscTypes.PushDevDataRespMsg MyDevDataRespMsg = new TscTypes.PushDevDataRespMsg();
                        // Device response fields: iData1 = status, iData2 = block, iData5 =
                        // response. Channel and source are taken from iData3 and iData4, in that
                        // order.
                        MyDevDataRespMsg.iBlockNumber = InputMessage.iData2;
                        MyDevDataRespMsg.iChannelNumber = InputMessage.iData3;
                        MyDevDataRespMsg.iDataSourceId = InputMessage.iData4;
                        MyDevDataRespMsg.iStatus = InputMessage.iData1;
                        MyDevDataRespMsg.iResponse = InputMessage.iData5;
                        MyDevDataRespMsg.sGateName = this.DeviceRefObj.device_properties.devicename;

                        // The answer is posted as a PushDevDataRespMsg stamped with CurrentPushID.
                        var RespMessage = new TSC3.lib.io.Msg(eCommandID.Rsp_Push_DataTransferResponse, MyDevDataRespMsg);
                        RespMessage.JobId = this.CurrentPushID;
                        this.MyThisObj.PostMsg(RespMessage, "DCTRL");

                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;




                        /***************** PUSH NO Response: Timeout  ********************/
                        case eCommandID.Cmd_Push_DataTransferTimeout:
                        // No device answer within 20 s: the target timer is stopped, the device
                        // connection is closed with Close(), and the job returns to IDLE with
                        // true, which lets queued messages replay.
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1073;
                        this.Log.LogWrite("Error:Push Data Transfer Timeout -> Close Socket");
                        this.DataTransferTimerObj.Stop();
                        this.DeviceRefObj.Close();
                        RetVal = true;
                        this.PushNextDataState = eState.PUSH_STATE_IDLE;
                        break;

                        // Other commands, such as the notify timeout, are logged and the wait
                        // continues; the target timer keeps running.
                        default:
                        this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D1;
                        this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1073;
                        this.Log.LogWrite("PushJobData:State:PUSH_STATE_DATA_TRANSFER_RESPONDING:Unknown Message");
                        RetVal = false;
                        this.PushNextDataState = eState.PUSH_STATE_DATA_TRANSFER_RESPONDING;
                        break;
                    }
                    break;

                // Any state other than the three above is reported as wrong and forced to IDLE,
                // returning true.
                default:
                    this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D0;
                    this.Log.MyTraceID = TscTypes.eEventID.DEBUG_DEVICECTRL_1049;
                    this.Log.LogWrite("PushJobData:Error:Wrong State");
                    RetVal = true;
                    this.PushNextDataState = eState.PUSH_STATE_IDLE;
                    break;
            }

            // The only place in PushJobData where the state changes, after the branch has done its
            // sends and timer changes.
            this.PushCurrentDataState = this.PushNextDataState;
            return RetVal;
        }








        /********************** CLOSE PUSH CHANNEL ******************************/
        private bool CloseChannelFromDataControl(int iChannelNumber)
        {
            // Posts Cmd_Push_ChannelClose for the given channel to "DCTRL", with this job's ID and
            // device. Only the channel number and device reference vary; the string fields, the
            // zero source ID and the zero ackTimeout are fixed values. Always returns true.
            this.Log.MyLevel = TscTypes.eTLevel.DEVICE_D8;
            this.Log.LogWrite("ChannelCloseTimerCB");

            TscTypes.PushDataParameter MyChannelPara = new TscTypes.PushDataParameter();
            MyChannelPara.iChannelNumber = iChannelNumber;
            MyChannelPara.iSourceID = 0;
            MyChannelPara.sTargetGateName = "dummy";
            MyChannelPara.sTargetNoteName = "dummy";
            MyChannelPara.sTargetName = "dummy";
            MyChannelPara.TscDeviceObj = this.DeviceRefObj;
            MyChannelPara.ackTimeout = 0;
            MyChannelPara.account = "dummy";
            MyChannelPara.number = "dummy";
            MyChannelPara.version = "dummy";
            MyChannelPara.deviceID = "dummy";

            var SendMessage = new TSC3.lib.io.Msg(eCommandID.Cmd_Push_ChannelClose, MyChannelPara);
            SendMessage.JobId = this.CurrentPushID;
            this.MyThisObj.PostMsg(SendMessage, "DCTRL");

            return true;
        }
    }
}
