/*
 * Drives one gate's LL link through connect, disconnect and teardown as a message-driven state
 * machine. Each ProcessMsg(Msg) call handles one incoming message against the current eState. It
 * either posts a request to the "DBCTRL", "DCTRL" or "NCTRL" handler or sends an IPT request to
 * the device, then moves to a state that waits for the matching response. Commands that arrive
 * while a response is pending are queued and replayed one at a time once the job is back at Idle.
 * Progress flags, remote names and the channel number live on the device's shared status. The job
 * ends once it is cancelled and idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using TSC3.lib.io;

namespace TSC3
{
    /// <summary>
    /// Holds one gate's LL job between messages. Its fields are changed only in the constructor and
    /// in ProcessMsg(Msg); the node timer handler reaches them only by calling ProcessMsg.
    /// </summary>
    class DeviceJob_LL_IPT : DeviceJob
    {
        /// <summary>
        /// Each waiting state names the flow it belongs to (ConLL1, ConLL2, GoneLL1, DiscLL1,
        /// GoneLL2, NTO_LL1) and the response it waits for. Only Idle starts new flows.
        /// </summary>
        enum eState
        {
            Idle,
            ConLL1_waiting_for_DB_response,
            ConLL1_waiting_for_Node_response,
            ConLL1_waiting_for_device_response,
            ConLL1_waiting_for_DB_response_2,
            ConLL1_waiting_for_Data_response,
            ConLL2_waiting_for_Data_response,
            ConLL2_waiting_for_device_response,
            GoneLL1_waiting_for_DB_response,
            GoneLL1_waiting_for_Data_response,
            DiscLL1_waiting_for_DB_response,
            DiscLL1_waiting_for_Data_response,
            GoneLL2_waiting_for_Data_response,
            GoneLL2_waiting_for_device_response,
            NTO_LL1_waiting_for_Data_response,
            /// <summary>
            /// Terminal: set only from the tail of ProcessMsg(Msg) and never left again, so from
            /// then on every call returns true.
            /// </summary>
            end
        }
        /// <summary>
        /// The current step. It starts at Idle and is reassigned by the handlers. After the handler
        /// has run, the tail of ProcessMsg(Msg) reads it to decide whether to replay a queued
        /// command or finish the job.
        /// </summary>
        private eState State = eState.Idle;
        /// <summary>
        /// Trace level passed to every DevLogWrite call. It is taken from the device properties at
        /// construction, or 0 when no device is given, and is replaced by Cmd_Dev_SetTraceLevel
        /// only while Idle. In other states that command waits in the queue. LogEntry writes use
        /// device_properties.trace directly instead.
        /// </summary>
        private int MyTraceLevel;
        /// <summary>
        /// FIFO of commands accepted by IsCommand that arrived while a response was pending. One is
        /// dequeued each time a message leaves the job at Idle, and the recursive call that replays
        /// it drains the next one. This keeps replayed commands in arrival order.
        /// </summary>
        private Queue<Msg> CommandQueue = new Queue<Msg>();
        /// <summary>
        /// Guards the wait for the node's Rsp_Dev_Setup_LL_Ack. It is started right after
        /// Cmd_Node_Setup_LL is posted. It is stopped on the ack, on its own timeout, or on
        /// Cmd_Dev_OnClose in that state. Its expiry re-enters ProcessMsg as
        /// Rsp_Node_ResponseTimeout.
        /// </summary>
        private NodeRspTimer NodeTimer = new NodeRspTimer();
        /// <summary>
        /// Handle from env.SetUpResponseTimeoutTimer for the device request currently outstanding.
        /// It is handed back to env.ClearResponseTimeoutTimer when the device answers, times out or
        /// closes. Each new device request overwrites it.
        /// </summary>
        private ResponseTimer ResponseTimer_ref = null;
        /// <summary>
        /// Never reset once true. When the job next reaches Idle, the tail of ProcessMsg(Msg) turns
        /// Idle into end. While true, the GoneLL2 delete response also sends no close request to
        /// the device.
        /// </summary>
        private bool JobCanceled = false;
        /// <summary>
        /// Records a Cmd_Dev_OnClose seen while GoneLL2 waits for its channel delete. It stops the
        /// delete response from sending an IPT close request. It is reset to false whenever a
        /// GoneLL2 flow starts from Idle.
        /// </summary>
        private bool OnCloseReceived = false;
        /// <summary>
        /// Set when Cmd_Dev_OnClose arrives while ConLL1 waits for the node. The tail of
        /// ProcessMsg(Msg) converts it into JobCanceled once the job is Idle again, so the job ends
        /// after the Gone flow it started.
        /// </summary>
        private Boolean OnCloseReceived_while_NodeWait = false;
        /// <summary>
        /// Gate whose properties name the messages and whose device_status.LL fields this job
        /// updates. Its CS fields are only read here, to decide whether an IPT connection request
        /// or close request must go to the device.
        /// </summary>
        private TscDevice device_ref;
        /// <summary>
        /// Env cast to TscDeviceController, used for DevLogWrite, the response timers and
        /// JobCancelDone. Posting still goes through the base Env.
        /// </summary>
        private TscDeviceController env;
        /// <summary>
        /// LL data from the node's setup ack, kept across the device round trip so that the later
        /// Cmd_DB_LL_Connect can carry it. Its source and destination gate names also fill that
        /// message's data and data2.
        /// </summary>
        private TscTypes.LL_CS_Info saved_ll_connect_result = null;

        /// <summary>
        /// Stores the device and controller and hooks the node timer before any message can arrive.
        /// env_ must be a TscDeviceController, or the cast throws InvalidCastException. A null
        /// device only changes the trace level chosen here.
        /// </summary>
        public DeviceJob_LL_IPT(ulong id, TSC3.lib.io.MsgNode env_, TscDevice device)
            : base(id, env_)
        {
            device_ref = device;
            this.env = (TscDeviceController)env_;
            if (device_ref != null)
                this.MyTraceLevel = device_ref.device_properties.trace;
            else
                this.MyTraceLevel = 0;

            // Each OnTimeOut raised by NodeTimer is fed back through NodeTimer_OnTimeOut as a
            // message, so timeouts follow the same state rules as every other input.
            NodeTimer.OnTimeOut += new NodeRspTimer.OnTimeOutDelegate(NodeTimer_OnTimeOut);

            State = eState.Idle;
        }

        /// <summary>
        /// Decides which messages survive a busy state. These six command IDs are queued for later;
        /// any other message the current state does not expect is dropped without a log line.
        /// Example: a late Rsp_DB_LL_Check arriving in ConLL1_waiting_for_Node_response is
        /// discarded, while a Cmd_Gate_TerminateRequest arriving there is kept and replayed at
        /// Idle.
        /// </summary>
        private bool IsCommand(Msg msg)
        {
            bool result = false;
            switch (msg.CommandID)
            {
                case TscTypes.eCommandID.Cmd_Dev_OnClose:
                case TscTypes.eCommandID.Cmd_Gate_TerminateRequest:
                case TscTypes.eCommandID.Cmd_Gate_ConnectRequest:
                case TscTypes.eCommandID.Cmd_Node_Discon_LL:
                case TscTypes.eCommandID.Cmd_Dev_SetTraceLevel:
                case TscTypes.eCommandID.Cmd_Gate_ConnectRequestFromCS:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Wraps the timeout as a message and runs it through the normal state machine. Only
        /// ConLL1_waiting_for_Node_response acts on it. Idle has no case for it, and the other
        /// waiting states drop it because IsCommand rejects it.
        /// </summary>
        private void NodeTimer_OnTimeOut()
        {
            Msg myMsg = new Msg(TscTypes.eCommandID.Rsp_Node_ResponseTimeout);
            ProcessMsg(myMsg);
        }
        /// <summary>
        /// Overload for decoded device messages. It changes no job state. Like ProcessMsg(Msg), it
        /// returns true only when the job has already reached end.
        /// </summary>
        public override bool ProcessMsg(TSC3.Device.TscDeviceMsg decoded_msg, object original_msg)
        {
            switch (State)
            {
                case eState.Idle:
                    {
                        int h_cmd = decoded_msg.Header.Command;
                        break;
                    }
            }
            if (State == eState.end)
                return true;
            return false;
        }

        /// <summary>
        /// Single entry point for job messages. A two-level switch, first on State and then on
        /// CommandID, runs one handler. The tail then replays one queued command if the job is Idle
        /// and turns a cancelled idle job into end. Returns true only when the job has ended, after
        /// clearing LL.JobID on the device.
        /// </summary>
        public override bool ProcessMsg(Msg msg)
        {
            Msg msg2;
            switch (State)
            {
                // Each case here logs and posts the first request of its flow, then names the
                // state that waits for the answer. Cmd_Dev_SetTraceLevel is the only case that
                // completes in place.
                case eState.Idle:
                    switch (msg.CommandID)
                    {
                        // Active connect (ConLL1) starts with a DB check of this gate.
                        // connect_inProgress is raised now and stays raised until a later step
                        // clears it.
                        case TscTypes.eCommandID.Cmd_Gate_ConnectRequest:
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL1 start Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                            msg2 = new Msg(TscTypes.eCommandID.Cmd_DB_LL_Check, JobID, null);
                            msg2.data = device_ref.device_properties.devicename;
                            msg2.data2 = "";
                            Env.PostMsg(msg2, "DBCTRL");
                            device_ref.device_status.LL.connect_inProgress = true;
                            State = eState.ConLL1_waiting_for_DB_response;
                            break;

                        // The remote side disconnected (GoneLL2). This side's channel record is
                        // deleted, addressed by the channel number carried in the node message
                        // rather than by LL.ChnNo. The destination node is sent empty.
                        case TscTypes.eCommandID.Cmd_Node_Discon_LL:
                            {
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Gone2 LL-Client start Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                TscTypes.LL_CS_Info discdata = (TscTypes.LL_CS_Info)msg.obj;
                                long disc_chn = discdata.ChnNo;
                                TscTypes.LL_CS_Info lldata4 = new TscTypes.LL_CS_Info();

                                TscTypes.conresult rslt4 = new TscTypes.conresult();
                                rslt4.type = 2;
                                // The mask keeps the low 56 bits and clears the top byte. For
                                // example, 0x0300000000000005 becomes 0x0000000000000005, and that
                                // masked value is the delete's conid.
                                rslt4.conid = disc_chn & 0x00FFFFFFFFFFFFFFL;
                                rslt4.obj = lldata4;

                                lldata4.Source_GateName = device_ref.device_properties.devicename;
                                lldata4.Source_Node = device_ref.device_properties.ServingNode;
                                lldata4.Destination_GateName = discdata.Destination_GateName;
                                lldata4.Destination_Node = "";
                                msg2 = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteChannel, JobID, rslt4);
                                Env.PostMsg(msg2, "DCTRL");
                                // Clears any flag left from an earlier GoneLL2 flow, so that only
                                // an OnClose received during this flow suppresses the device close
                                // request.
                                OnCloseReceived = false;
                                State = eState.GoneLL2_waiting_for_Data_response;
                                break;
                            }

                        // The payload must be a boxed int, or the cast throws
                        // InvalidCastException. Because this command is queued in busy states, a
                        // new level takes effect only once the job is Idle.
                        case TscTypes.eCommandID.Cmd_Dev_SetTraceLevel:
                            MyTraceLevel = (int)msg.obj;
                            break;

                        // Passive connect (ConLL2). The remote side already owns a channel, so its
                        // node, gate and channel number are copied into the LL status. The same
                        // number is then registered locally with Cmd_Data_SetChannel instead of a
                        // new one being allocated.
                        case TscTypes.eCommandID.Cmd_Gate_ConnectRequestFromCS:
                            {
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL2 start Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                // A gate that is not logged in declines the request:
                                // connect_inProgress is cleared, nothing is posted, and no reply
                                // goes back from this job.
                                if (device_ref.device_status.LoggedIn)
                                {
                                    TscTypes.LL_CS_Info newlldata_from_tsc = (TscTypes.LL_CS_Info)msg.obj;
                                    // These status fields must be filled before
                                    // Rsp_Data_SetChannel arrives, because that step builds the
                                    // node ack from RemoteGateName and RemoteNodeName.
                                    device_ref.device_status.LL.RemoteNodeName = newlldata_from_tsc.Source_Node;
                                    device_ref.device_status.LL.RemoteGateName = newlldata_from_tsc.Source_GateName;
                                    device_ref.device_status.LL.ChnNo = newlldata_from_tsc.ChnNo;
                                    device_ref.device_status.LL.connect_inProgress = true;
                                    TscTypes.LL_CS_Info newlldata = new TscTypes.LL_CS_Info();
                                    // Source and destination are swapped relative to the incoming
                                    // data: the remote's source becomes the destination of this
                                    // message.
                                    newlldata.ChnNo = device_ref.device_status.LL.ChnNo;
                                    newlldata.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                    newlldata.Destination_GateName = newlldata_from_tsc.Source_GateName;
                                    newlldata.Source_Node = device_ref.device_properties.ServingNode;
                                    newlldata.Source_GateName = device_ref.device_properties.devicename;
                                    msg2 = new Msg(TscTypes.eCommandID.Cmd_Data_SetChannel, JobID, newlldata);// send the new channel data to SendmsgTask
                                    Env.PostMsg(msg2, "DCTRL");
                                    // DCTRL's Rsp_Data_SetChannel carries the registered channel
                                    // number back, and it overwrites LL.ChnNo there.
                                    State = eState.ConLL2_waiting_for_Data_response;
                                }
                                else
                                {
                                    env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Con LL2 NOT LoggedIn Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                    device_ref.device_status.LL.connect_inProgress = false;
                                    State = eState.Idle;
                                }
                                break;
                            }
                        // Device closed while idle. The job is marked cancelled first, so
                        // whichever branch follows, the job reaches end once Idle. Only mode 1
                        // gates run the Gone flow through the DB. For other modes the tail of this
                        // same call ends the job at once.
                        case TscTypes.eCommandID.Cmd_Dev_OnClose:
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Gone LL-Client start Gate:" + device_ref.device_properties.devicename + " LL.ChnNo=" + device_ref.device_status.LL.ChnNo, device_ref.device_properties.devicename);
                            JobCanceled = true;
                            if (device_ref.device_properties.mode == 1)
                            {
                                msg2 = new Msg(TscTypes.eCommandID.Cmd_DB_LL_Gone, JobID, null);
                                msg2.data = device_ref.device_properties.devicename;
                                msg2.data2 = "";
                                Env.PostMsg(msg2, "DBCTRL");
                                // The DB answer decides whether a channel must be deleted. The job
                                // cannot reach end until that flow returns to Idle.
                                State = eState.GoneLL1_waiting_for_DB_response;
                            }
                            else
                                State = eState.Idle;
                            break;
                        // Terminate requested by the device. For mode 1 the DB disconnect runs;
                        // other modes ignore the request and stay Idle. JobCanceled is not set
                        // here, so the job keeps serving after the DiscLL1 flow finishes.
                        case TscTypes.eCommandID.Cmd_Gate_TerminateRequest:
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "TermRqu Gone LL-Client start Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                            if (device_ref.device_properties.mode == 1)
                            {
                                // The close response with value 1 goes to the device only when no
                                // CS connection is up. It reuses the request's msg.seq as its
                                // sequence number. The DB disconnect below is posted in both
                                // cases.
                                if (device_ref.device_status.CS.connected == false)
                                {
                                    TSC3.Device.TscDeviceMsg_IptConnectionCloseResponse c_response = new TSC3.Device.TscDeviceMsg_IptConnectionCloseResponse(msg.seq);
                                    c_response.response.val = 1;
                                    device_ref.SendMsg(c_response);
                                }
                                msg2 = new Msg(TscTypes.eCommandID.Cmd_DB_LL_Disc, JobID, null);
                                msg2.data = device_ref.device_properties.devicename;
                                msg2.data2 = "";
                                Env.PostMsg(msg2, "DBCTRL");
                                // DiscLL1 now waits for Rsp_DB_LL_Disc; other commands arriving
                                // meanwhile are queued.
                                State = eState.DiscLL1_waiting_for_DB_response;
                            }
                            else
                                State = eState.Idle;
                            break;
                    }
                    break;


                /********************************************************
                 *        CONNECT LL1                                   *
                 *                                                      *
                 ********************************************************/

                case eState.ConLL1_waiting_for_DB_response:
                    // Waits for the DB verdict on the active connect. result.status chooses
                    // between asking DCTRL for a channel, yielding to the peer, and giving up.
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_DB_LL_Check:
                            {
                                TscTypes.conresult result = new TscTypes.conresult();
                                // The payload is a conresult whose obj is the peer's
                                // DeviceInformation; any other payload type throws on these casts.
                                result = (TscTypes.conresult)msg.obj;
                                TscTypes.DeviceInformation dev_inf = (TscTypes.DeviceInformation)result.obj;
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL1 Rsp_DB_LL_Check state=" + result.status + "Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                //
                                // to fix BUG#769 "LL Reverse Node wird nicht korrekt gesteuert...."
                                //
                                if (result.status == 3 || result.status == 14)
                                {
                                    // Status 3 or 14 goes straight to channel allocation. The
                                    // peer's gate and node from the DB are stored as the LL
                                    // remote, and later steps read them back: the node setup, the
                                    // timeout delete and the node disconnects.
                                    device_ref.device_status.LL.connect_inProgress = true;
                                    device_ref.device_status.LL.RemoteGateName = dev_inf.devicename;
                                    device_ref.device_status.LL.RemoteNodeName = dev_inf.ServingNode;
                                    TscTypes.LL_CS_Info newlldata = new TscTypes.LL_CS_Info();

                                    TscTypes.conresult res = new TscTypes.conresult();
                                    res.type = 2;
                                    // The DB's conid is passed through unchanged as the channel
                                    // request's connection id. type is set to the same value on
                                    // every channel message this job builds.
                                    res.conid = result.conid;
                                    res.obj = newlldata;

                                    newlldata.Source_GateName = device_ref.device_properties.devicename;
                                    newlldata.Source_Node = device_ref.device_properties.ServingNode;
                                    newlldata.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                                    newlldata.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                    msg2 = new Msg(TscTypes.eCommandID.Cmd_Data_NewChannel, JobID, res); // get a new channel no. from SendMsgTask. always executed for active side.
                                    Env.PostMsg(msg2, "DCTRL");
                                    State = eState.ConLL1_waiting_for_Data_response;
                                }
                                else if (result.status == 1 || result.status == 2)
                                {
                                    // Status 1 or 2 ends the attempt with no further message. The
                                    // connect_inProgress flag raised when the flow began is left
                                    // as it is.
                                    State = eState.Idle;
                                }
                                else if (result.status == 13)
                                {
                                    // For status 13, string.CompareTo, which is culture-sensitive,
                                    // picks one side: only the gate whose name sorts lower
                                    // continues. Example: this gate "GateA" against peer "GateB"
                                    // gives a negative result, so GateA allocates the channel. Run
                                    // on GateB, the result is positive, so GateB logs GATE_YIELD
                                    // and returns to Idle.
                                    int cmpres = device_ref.device_properties.devicename.CompareTo(dev_inf.devicename);
                                    env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Gate:" + device_ref.device_properties.devicename + " RG:" + dev_inf.devicename + " CMP=" + cmpres, device_ref.device_properties.devicename);
                                    if (cmpres < 0) // allowed only for the one with the lexically lower name
                                    {
                                        device_ref.device_status.LL.connect_inProgress = true;
                                        device_ref.device_status.LL.RemoteGateName = dev_inf.devicename;
                                        device_ref.device_status.LL.RemoteNodeName = dev_inf.ServingNode;
                                        // An empty ServingNode is logged as an error but does not
                                        // stop the flow; the empty node name is still used as the
                                        // channel destination.
                                        if (dev_inf.ServingNode == "")
                                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.ERROR, TscTypes.eEventID.JOB, "ServingNode=" + dev_inf.ServingNode, device_ref.device_properties.devicename);
                                        TscTypes.LL_CS_Info newlldata = new TscTypes.LL_CS_Info();

                                        TscTypes.conresult res = new TscTypes.conresult();
                                        res.type = 2;
                                        res.conid = result.conid;
                                        res.obj = newlldata;

                                        newlldata.Source_GateName = device_ref.device_properties.devicename;
                                        newlldata.Source_Node = device_ref.device_properties.ServingNode;
                                        newlldata.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                                        newlldata.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                        msg2 = new Msg(TscTypes.eCommandID.Cmd_Data_NewChannel, JobID, res); // get a new channel no. from SendMsgTask. always executed for active side.
                                        Env.PostMsg(msg2, "DCTRL");
                                        State = eState.ConLL1_waiting_for_Data_response;
                                    }
                                    else
                                    {
                                        // The yielding side writes a structured INFO LogEntry
                                        // through DevWriteLog and changes no LL status before
                                        // returning to Idle.
                                        TscTypes.LogEntry le = new TscTypes.LogEntry();
                                        le.EventID = (int)TscTypes.eEventID.GATE_YIELD;
                                        le.GateName = device_ref.device_properties.devicename;
                                        le.GateStatus = device_ref.device_properties.status;
                                        le.TraceLevel = (int)TscTypes.eTLevel.INFO;
                                        le.Text = "waiting for other Gate:" + dev_inf.devicename;
                                        ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);
                                        State = eState.Idle;
                                    }
                                }
                                else
                                {
                                    // Any other status abandons the attempt; only the log line
                                    // above records it.
                                    State = eState.Idle;
                                }
                                break;
                            }
                        // Unexpected input in a waiting state: commands are kept for replay at
                        // Idle, and everything else is dropped. Every waiting state below ends
                        // with this same default.
                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                // Waits, guarded by NodeTimer, for the node to confirm the LL setup. Three
                // outcomes are handled: the ack, the timer's expiry, and a device close.
                case eState.ConLL1_waiting_for_Node_response:
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_Dev_Setup_LL_Ack:
                            // Each of the three outcomes stops the timer before anything else, so
                            // no further timeout is raised for this wait.
                            NodeTimer.Stop();
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL1 Rsp_Dev_Setup_LL_Ack Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                            // The ack's LL data is kept for the Cmd_DB_LL_Connect that follows,
                            // either after the device round trip or straight away.
                            saved_ll_connect_result = (TscTypes.LL_CS_Info)msg.obj;
                            // An IPT connection open request goes to the device only when CS is
                            // neither connecting nor connected. Otherwise the device step is
                            // skipped and the DB connect is posted at once with the saved data.
                            if (device_ref.device_status.CS.connect_inProgress == false && device_ref.device_status.CS.connected == false)
                            {

                                // getNextSeqNo gives the request its sequence number; the
                                // request's number field is sent empty.
                                TSC3.Device.TscDeviceMsg_IptConnectionOpenRequest rq = new TSC3.Device.TscDeviceMsg_IptConnectionOpenRequest(device_ref.getNextSeqNo());
                                rq.number = "";
                                device_ref.SendMsg(rq);

                                ResponseTimer_ref = env.SetUpResponseTimeoutTimer(device_ref, JobID, 0, 30); // only wait for 30 seconds here!
                                // The device answers with Rsp_Dev_ConnRsp. If the timer fires
                                // first, Rsp_Dev_ResponseTimeout arrives instead. Both are handled
                                // in the next state.
                                State = eState.ConLL1_waiting_for_device_response;
                            }
                            else // this is an error case, shouldnt happen, because we do the check at the beginning
                            {
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL1 CS exists for Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                msg2 = new Msg(TscTypes.eCommandID.Cmd_DB_LL_Connect, JobID, saved_ll_connect_result);
                                msg2.data = saved_ll_connect_result.Source_GateName;
                                msg2.data2 = saved_ll_connect_result.Destination_GateName;
                                Env.PostMsg(msg2, "DBCTRL");
                                State = eState.ConLL1_waiting_for_DB_response_2;
                            }
                            break;

                        // The node never answered. All three LL flags are cleared, then the
                        // channel allocated in the earlier step is deleted, and the job waits in
                        // NTO_LL1 for that delete. No node disconnect is sent on this path.
                        case TscTypes.eCommandID.Rsp_Node_ResponseTimeout:
                            NodeTimer.Stop();
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.INFO, TscTypes.eEventID.JOB, "ConLL1 Rsp_Node_ResponseTimeout Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                            device_ref.device_status.LL.disc_inProgress = false;
                            device_ref.device_status.LL.connect_inProgress = false;
                            device_ref.device_status.LL.connected = false;
                            TscTypes.LL_CS_Info dninfo5 = new TscTypes.LL_CS_Info();
                            TscTypes.conresult rslt5 = new TscTypes.conresult();
                            rslt5.type = 2;
                            // The conid is LL.ChnNo as stored from Rsp_Data_NewChannel, used
                            // without the mask that the GoneLL2 delete applies.
                            rslt5.conid = device_ref.device_status.LL.ChnNo;
                            rslt5.obj = dninfo5;

                            dninfo5.Source_GateName = device_ref.device_properties.devicename;
                            dninfo5.Source_Node = device_ref.device_properties.ServingNode;
                            dninfo5.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                            dninfo5.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                            msg2 = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteChannel, JobID, rslt5);
                            Env.PostMsg(msg2, "DCTRL");
                            State = eState.NTO_LL1_waiting_for_Data_response;
                            break;

                        // Device closed during the node wait. The Gone flow starts now. Instead of
                        // JobCanceled, OnCloseReceived_while_NodeWait is set, and the tail
                        // converts it once the job is Idle.
                        case TscTypes.eCommandID.Cmd_Dev_OnClose:
                            NodeTimer.Stop();
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "OnClose/Gone LL-Client start Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                            OnCloseReceived_while_NodeWait = true;
                            if (device_ref.device_properties.mode == 1)
                            {
                                msg2 = new Msg(TscTypes.eCommandID.Cmd_DB_LL_Gone, JobID, null);
                                msg2.data = device_ref.device_properties.devicename;
                                msg2.data2 = "";
                                Env.PostMsg(msg2, "DBCTRL");
                                State = eState.GoneLL1_waiting_for_DB_response;
                            }
                            else
                                State = eState.Idle;
                            break;
                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                // Waits for the device's answer to the IPT open request, or for the response
                // timeout armed with it.
                case eState.ConLL1_waiting_for_device_response:
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_Dev_ConnRsp:
                            env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL1 Rsp_Dev_ConnRsp Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                            // The payload is a boxed int status; only 1 counts as accepted.
                            int status_from_msg = (int)msg.obj;
                            if (status_from_msg == 1) // OK
                            {
                                // Accepted: the DB records the LL connection using the node's
                                // saved data, with the source and destination gate names in data
                                // and data2.
                                msg2 = new Msg(TscTypes.eCommandID.Cmd_DB_LL_Connect, JobID, saved_ll_connect_result);
                                msg2.data = saved_ll_connect_result.Source_GateName;
                                msg2.data2 = saved_ll_connect_result.Destination_GateName;
                                Env.PostMsg(msg2, "DBCTRL");
                                State = eState.ConLL1_waiting_for_DB_response_2;
                            }
                            else
                            {
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL1 Rsp_Dev_ConnRsp NC Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                                // Refused: the device is closed and both LL flags are cleared
                                // before returning to Idle.
                                device_ref.Close(); // close CS link too 
                                device_ref.device_status.LL.connect_inProgress = false;
                                device_ref.device_status.LL.connected = false;
                                State = eState.Idle;
                            }
                            break;

                        // No answer before the timer: the same cleanup as a refusal.
                        case TscTypes.eCommandID.Rsp_Dev_ResponseTimeout:
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL2 Rsp_Dev_ResponseTimeout Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                            env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                            device_ref.Close(); // close CS link too 
                            device_ref.device_status.LL.connect_inProgress = false;
                            device_ref.device_status.LL.connected = false;
                            State = eState.Idle;
                            break;

                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                // Final ConLL1 step: the DB's answer to Cmd_DB_LL_Connect decides whether the link
                // is marked connected.
                case eState.ConLL1_waiting_for_DB_response_2:
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_DB_LL_Connect:
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL1 Rsp_DB_LL_Connect Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                            TscTypes.result result2 = new TscTypes.result();
                            result2 = (TscTypes.result)msg.obj;
                            // Status 1 or 4 marks LL connected and ends connecting. Any other
                            // status is logged as ERROR through DevWriteLog and leaves the LL
                            // flags unchanged.
                            if (result2.status == 1 || result2.status == 4)
                            {
                                device_ref.device_status.LL.connect_inProgress = false;
                                device_ref.device_status.LL.connected = true;
                                State = eState.Idle;
                            }
                            else
                            {
                                TscTypes.LogEntry le = new TscTypes.LogEntry();
                                le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                le.GateName = device_ref.device_properties.devicename;
                                le.GateStatus = device_ref.device_properties.status;
                                le.TraceLevel = (int)TscTypes.eTLevel.ERROR;
                                le.Text = "ERROR Rsp_DB_LL_Connect Gate:" + device_ref.device_properties.devicename + "staus=" + result2.status;
                                ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);
                                State = eState.Idle;
                            }
                            break;
                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                // Waits for DCTRL to allocate the channel number; the next step asks the node to
                // set up the LL on that channel.
                case eState.ConLL1_waiting_for_Data_response:
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_Data_NewChannel:
                            {
                                TscTypes.result dbresult = new TscTypes.result();
                                dbresult = (TscTypes.result)msg.obj;
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLl1 Rsp_Data_NewChannel Gate:" + device_ref.device_properties.devicename + "status=" + dbresult.status, device_ref.device_properties.devicename);
                                // Both branches store the returned channel number and post
                                // Cmd_Node_Setup_LL. The status only changes the DevLogWrite level
                                // and text, so a status other than 1 still continues the connect.
                                if (dbresult.status == 1)
                                {
                                    // The payload's obj must be a boxed long. It becomes LL.ChnNo,
                                    // which the node timeout, delete and disconnect steps read
                                    // later.
                                    device_ref.device_status.LL.ChnNo = (long)dbresult.obj;

                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_NewChannel Gate:" + device_ref.device_properties.devicename + "status=" + dbresult.status;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    TscTypes.LL_CS_Info lldata2 = new TscTypes.LL_CS_Info();
                                    lldata2.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                                    lldata2.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                    lldata2.Source_GateName = device_ref.device_properties.devicename;
                                    lldata2.ChnNo = device_ref.device_status.LL.ChnNo;
                                    // An empty remote gate name throws out of ProcessMsg after
                                    // LL.ChnNo has been stored. Nothing is posted, the timer is
                                    // not started, and the state stays
                                    // ConLL1_waiting_for_Data_response.
                                    if (lldata2.Destination_GateName == "")
                                    {
                                        throw new Exception("Destination_GateName empty");
                                    }
                                    // The node request is built without JobID, unlike the DB and
                                    // data requests; the ack is expected as Rsp_Dev_Setup_LL_Ack.
                                    msg2 = new Msg(TscTypes.eCommandID.Cmd_Node_Setup_LL, lldata2);
                                    Env.PostMsg(msg2, "NCTRL");
                                    // The node timer is armed right after posting, so the wait
                                    // that follows is guarded by it.
                                    NodeTimer.Start(60000);
                                    State = eState.ConLL1_waiting_for_Node_response;
                                }
                                else
                                {
                                    env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.INFO, TscTypes.eEventID.JOB, "ConLl1 Rsp_Data_NewChannel Problem Gate:" + device_ref.device_properties.devicename + "status=" + dbresult.status, device_ref.device_properties.devicename);
                                    device_ref.device_status.LL.ChnNo = (long)dbresult.obj;

                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_NewChannel Gate:" + device_ref.device_properties.devicename + "status=" + dbresult.status;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    TscTypes.LL_CS_Info lldata2 = new TscTypes.LL_CS_Info();
                                    lldata2.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                                    lldata2.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                    lldata2.Source_GateName = device_ref.device_properties.devicename;
                                    lldata2.ChnNo = device_ref.device_status.LL.ChnNo;
                                    if (lldata2.Destination_GateName == "")
                                    {
                                        throw new Exception("Destination_GateName empty");
                                    }
                                    msg2 = new Msg(TscTypes.eCommandID.Cmd_Node_Setup_LL, lldata2);
                                    Env.PostMsg(msg2, "NCTRL");
                                    NodeTimer.Start(60000);
                                    State = eState.ConLL1_waiting_for_Node_response;
                                }
                                break;
                            }
                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                /*************************************************************
                 *                     CONNECT LL2                           *
                 *                                                           *
                 *************************************************************/

                case eState.ConLL2_waiting_for_Data_response:
                    // Waits for DCTRL to register the channel number taken from the remote side.
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_Data_SetChannel:
                            {
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Con LL2 Rsp_Data_SetChannel Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                TscTypes.result dbresult = new TscTypes.result();
                                dbresult = (TscTypes.result)msg.obj;
                                // Both branches do the same work: store the returned channel
                                // number, post Cmd_Node_Setup_LL_Ack_LL to NCTRL, then open the
                                // IPT connection if CS is free.
                                if (dbresult.status == 1)
                                {
                                    device_ref.device_status.LL.ChnNo = (long)dbresult.obj;

                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_SetChannel Gate:" + device_ref.device_properties.devicename;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    TscTypes.LL_CS_Info newlldata = new TscTypes.LL_CS_Info();
                                    newlldata.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                                    newlldata.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                    newlldata.Source_GateName = device_ref.device_properties.devicename;
                                    newlldata.ChnNo = device_ref.device_status.LL.ChnNo;
                                    // The node ack is posted before the device is asked, so it
                                    // goes out whatever the device answers later.
                                    msg2 = new Msg(TscTypes.eCommandID.Cmd_Node_Setup_LL_Ack_LL, newlldata);
                                    Env.PostMsg(msg2, "NCTRL");

                                    // With CS free, the device is asked to open an IPT connection.
                                    // With CS busy, LL is marked connected at once and no device
                                    // request is sent.
                                    if (device_ref.device_status.CS.connect_inProgress == false && device_ref.device_status.CS.connected == false)
                                    {

                                        TSC3.Device.TscDeviceMsg_IptConnectionOpenRequest rq = new TSC3.Device.TscDeviceMsg_IptConnectionOpenRequest(device_ref.getNextSeqNo());
                                        rq.number = "";
                                        device_ref.SendMsg(rq);

                                        ResponseTimer_ref = env.SetUpResponseTimeoutTimer(device_ref, JobID, 0, 30); // only wait for 30 seconds here!
                                        State = eState.ConLL2_waiting_for_device_response;
                                    }
                                    else // this is an error case, shouldnt happen, because we do the check at the beginning
                                    {
                                        env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL2 CS exists for Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                        device_ref.device_status.LL.connect_inProgress = false;
                                        device_ref.device_status.LL.connected = true;
                                        State = eState.Idle;
                                    }
                                }
                                else
                                {
                                    device_ref.device_status.LL.ChnNo = (long)dbresult.obj;

                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_SetChannel Gate:" + device_ref.device_properties.devicename;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    TscTypes.LL_CS_Info newlldata = new TscTypes.LL_CS_Info();
                                    newlldata.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                                    newlldata.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                    newlldata.Source_GateName = device_ref.device_properties.devicename;
                                    newlldata.ChnNo = device_ref.device_status.LL.ChnNo;
                                    msg2 = new Msg(TscTypes.eCommandID.Cmd_Node_Setup_LL_Ack_LL, newlldata);
                                    Env.PostMsg(msg2, "NCTRL");

                                    if (device_ref.device_status.CS.connect_inProgress == false && device_ref.device_status.CS.connected == false)
                                    {

                                        TSC3.Device.TscDeviceMsg_IptConnectionOpenRequest rq = new TSC3.Device.TscDeviceMsg_IptConnectionOpenRequest(device_ref.getNextSeqNo());
                                        rq.number = "";
                                        device_ref.SendMsg(rq);

                                        ResponseTimer_ref = env.SetUpResponseTimeoutTimer(device_ref, JobID, 0, 30); // only wait for 30 seconds here!
                                        State = eState.ConLL2_waiting_for_device_response;
                                    }
                                    else // this is an error case, shouldnt happen, because we do the check at the beginning
                                    {
                                        env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL2 CS exists for Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                        device_ref.device_status.LL.connect_inProgress = false;
                                        device_ref.device_status.LL.connected = true;
                                        State = eState.Idle;
                                    }
                                }
                                break;
                            }
                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                // Waits for the device to accept the IPT connection opened on the passive side.
                case eState.ConLL2_waiting_for_device_response:
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_Dev_ConnRsp: // response to CS connect request
                            {
                                env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL2 Rsp_Dev_TermRsp Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                int status_from_msg_2 = (int)msg.obj;
                                // Status 1 marks LL connected. A refusal, or the timeout below,
                                // closes the device and leaves the LL flags as the success path
                                // sets them.
                                if (status_from_msg_2 == 1) // OK
                                {
                                    device_ref.device_status.LL.connect_inProgress = false;
                                    device_ref.device_status.LL.connected = true;
                                    State = eState.Idle;
                                }
                                else
                                {
                                    env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                                    env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL2 Rsp_Dev_TermRsp NC Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                    device_ref.Close(); // close CS link too 
                                    device_ref.device_status.LL.connect_inProgress = false;
                                    device_ref.device_status.LL.connected = true;
                                    State = eState.Idle;
                                }
                            }
                            break;

                        case TscTypes.eCommandID.Rsp_Dev_ResponseTimeout:
                            {
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ConLL2 Rsp_Dev_ResponseTimeout Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                                device_ref.Close(); // close CS link too 
                                device_ref.device_status.LL.connect_inProgress = false;
                                device_ref.device_status.LL.connected = true;
                                State = eState.Idle;
                            }
                            break;


                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;
                /*************************************************************
                 *               GoneLL1 on Connect                          *
                 *                                                           *
                 *************************************************************/
                case eState.GoneLL1_waiting_for_DB_response:
                    // Device closed: the DB reports what to clean up. Only statuses 31, 32, 41 and
                    // 42 lead to a channel delete. Every other status, including the ones listed
                    // explicitly, returns to Idle unchanged.
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_DB_LL_Gone:
                            {
                                TscTypes.conresult db_res = new TscTypes.conresult();
                                // The payload's obj carries the peer's DeviceInformation, which
                                // becomes the delete's destination.
                                db_res = (TscTypes.conresult)msg.obj;
                                TscTypes.DeviceInformation res_dev = (TscTypes.DeviceInformation)db_res.obj;
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Rsp_DB_LL_Check state=" + db_res.status + " Gate:" + device_ref.device_properties.devicename + " LL.ChnNo=" + device_ref.device_status.LL.ChnNo, device_ref.device_properties.devicename);
                                switch (db_res.status)
                                {
                                    case 0:
                                        State = eState.Idle;
                                        break;
                                    case 10:
                                        State = eState.Idle;
                                        break;
                                    case 19:
                                        State = eState.Idle;
                                        break;
                                    case 20:
                                        State = eState.Idle;
                                        break;
                                    case 29:
                                        State = eState.Idle;
                                        break;
                                    case 31:
                                        {
                                            // LL is marked disconnected before the delete is
                                            // posted; conid comes from the DB result, not from
                                            // LL.ChnNo.
                                            device_ref.device_status.LL.connected = false;
                                            TscTypes.LL_CS_Info lldata3 = new TscTypes.LL_CS_Info();

                                            TscTypes.conresult rslt3 = new TscTypes.conresult();
                                            rslt3.type = 2;
                                            rslt3.conid = db_res.conid;
                                            rslt3.obj = lldata3;

                                            lldata3.Source_GateName = device_ref.device_properties.devicename;
                                            lldata3.Source_Node = device_ref.device_properties.ServingNode;
                                            lldata3.Destination_GateName = res_dev.devicename;
                                            lldata3.Destination_Node = res_dev.ServingNode;
                                            msg2 = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteChannel, JobID, rslt3);
                                            Env.PostMsg(msg2, "DCTRL");
                                            // The delete's answer is handled in
                                            // GoneLL1_waiting_for_Data_response, which then tells
                                            // the node to disconnect.
                                            State = eState.GoneLL1_waiting_for_Data_response;
                                        }
                                        break;
                                    case 32:
                                        {
                                            device_ref.device_status.LL.connected = false;
                                            TscTypes.LL_CS_Info lldata3 = new TscTypes.LL_CS_Info();

                                            TscTypes.conresult rslt3 = new TscTypes.conresult();
                                            rslt3.type = 2;
                                            rslt3.conid = db_res.conid;
                                            rslt3.obj = lldata3;

                                            lldata3.Source_GateName = device_ref.device_properties.devicename;
                                            lldata3.Source_Node = device_ref.device_properties.ServingNode;
                                            lldata3.Destination_GateName = res_dev.devicename;
                                            lldata3.Destination_Node = res_dev.ServingNode;
                                            msg2 = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteChannel, JobID, rslt3);
                                            Env.PostMsg(msg2, "DCTRL");
                                            State = eState.GoneLL1_waiting_for_Data_response;
                                        }
                                        break;
                                    case 41:
                                    case 42:
                                        {
                                            device_ref.device_status.LL.connected = false;
                                            TscTypes.LL_CS_Info lldata3 = new TscTypes.LL_CS_Info();

                                            TscTypes.conresult rslt3 = new TscTypes.conresult();
                                            rslt3.type = 2;
                                            rslt3.conid = db_res.conid;
                                            rslt3.obj = lldata3;

                                            lldata3.Source_GateName = device_ref.device_properties.devicename;
                                            lldata3.Source_Node = device_ref.device_properties.ServingNode;
                                            lldata3.Destination_GateName = res_dev.devicename;
                                            lldata3.Destination_Node = res_dev.ServingNode;
                                            msg2 = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteChannel, JobID, rslt3);
                                            Env.PostMsg(msg2, "DCTRL");
                                            State = eState.GoneLL1_waiting_for_Data_response;
                                        }
                                        break;
                                    case 98:
                                        State = eState.Idle;
                                        break;
                                    case 99:
                                        State = eState.Idle;
                                        break;
                                    default:
                                        State = eState.Idle;
                                        break;
                                }
                            }
                            break;
                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                // Whatever the delete returns, the node is told to disconnect the LL and the
                // channel number is reset. The boolean only changes the log text.
                case eState.GoneLL1_waiting_for_Data_response:
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_Data_DeleteChannel:
                            {
                                Boolean status = false;
                                status = (Boolean)msg.obj;
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + status, device_ref.device_properties.devicename);
                                if (status == true) // found, and deleted
                                {

                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + status;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    TscTypes.LL_CS_Info lldata3 = new TscTypes.LL_CS_Info();
                                    lldata3.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                                    lldata3.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                    lldata3.Source_GateName = device_ref.device_properties.devicename;
                                    // ChnNo is copied into the node message before it is zeroed,
                                    // so the node still receives the channel being torn down.
                                    lldata3.ChnNo = device_ref.device_status.LL.ChnNo;
                                    msg2 = new Msg(TscTypes.eCommandID.Cmd_Node_Discon_LL, lldata3);
                                    Env.PostMsg(msg2, "NCTRL");
                                    // 0 marks that no channel is held; the next connect overwrites
                                    // it from the data handler's reply.
                                    device_ref.device_status.LL.ChnNo = 0;
                                    State = eState.Idle;
                                }
                                else // record does not exits, but why?
                                {
                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + status;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    TscTypes.LL_CS_Info lldata3 = new TscTypes.LL_CS_Info();
                                    lldata3.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                                    lldata3.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                    lldata3.Source_GateName = device_ref.device_properties.devicename;
                                    lldata3.ChnNo = device_ref.device_status.LL.ChnNo;
                                    msg2 = new Msg(TscTypes.eCommandID.Cmd_Node_Discon_LL, lldata3);
                                    Env.PostMsg(msg2, "NCTRL");
                                    device_ref.device_status.LL.ChnNo = 0;
                                    State = eState.Idle;
                                }
                            }
                            break;
                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;


                /*************************************************************
                 *               DiscLL1                                     *
                 *                                                           *
                 *************************************************************/
                case eState.DiscLL1_waiting_for_DB_response:
                    // Terminate flow: only status 43 leads to a channel delete and marks LL
                    // disconnected. Every other status returns to Idle with no change.
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_DB_LL_Disc:
                            {
                                TscTypes.conresult db_res = new TscTypes.conresult();
                                db_res = (TscTypes.conresult)msg.obj;
                                TscTypes.DeviceInformation res_dev = (TscTypes.DeviceInformation)db_res.obj;
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Rsp_DB_LL_GateDisc state=" + db_res.status + "Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                switch (db_res.status)
                                {
                                    case 0:
                                        State = eState.Idle;
                                        break;
                                    case 11:
                                        State = eState.Idle;
                                        break;
                                    case 19:
                                        State = eState.Idle;
                                        break;
                                    case 22:
                                        State = eState.Idle;
                                        break;
                                    case 29:
                                        State = eState.Idle;
                                        break;
                                    case 33:
                                        State = eState.Idle;
                                        break;
                                    case 43:
                                        {
                                            device_ref.device_status.LL.connected = false;
                                            TscTypes.LL_CS_Info lldata3 = new TscTypes.LL_CS_Info();

                                            TscTypes.conresult rslt3 = new TscTypes.conresult();
                                            rslt3.type = 2;
                                            rslt3.conid = db_res.conid;
                                            rslt3.obj = lldata3;

                                            lldata3.Source_GateName = device_ref.device_properties.devicename;
                                            lldata3.Source_Node = device_ref.device_properties.ServingNode;
                                            lldata3.Destination_GateName = res_dev.devicename;
                                            lldata3.Destination_Node = res_dev.ServingNode;
                                            msg2 = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteChannel, JobID, rslt3);
                                            Env.PostMsg(msg2, "DCTRL");
                                            // The delete's answer is handled in
                                            // DiscLL1_waiting_for_Data_response, which follows up
                                            // as in the Gone flow.
                                            State = eState.DiscLL1_waiting_for_Data_response;
                                        }
                                        break;
                                    case 98:
                                        State = eState.Idle;
                                        break;

                                    case 99:
                                        State = eState.Idle;
                                        break;

                                    default: // wrong status returned from DB. Internal or DB error.
                                        State = eState.Idle;
                                        break;

                                }
                            }
                            break;
                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                // Same follow-up as GoneLL1: Cmd_Node_Discon_LL to NCTRL, then ChnNo reset to 0,
                // whatever the delete returned. JobCanceled is untouched, so the job continues
                // afterwards.
                case eState.DiscLL1_waiting_for_Data_response:
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_Data_DeleteChannel:
                            {
                                Boolean status = false;
                                status = (Boolean)msg.obj;
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "DiscLL1 Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + status, device_ref.device_properties.devicename);
                                if (status == true) // found, and deleted
                                {

                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + status;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    TscTypes.LL_CS_Info lldata3 = new TscTypes.LL_CS_Info();
                                    lldata3.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                                    lldata3.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                    lldata3.Source_GateName = device_ref.device_properties.devicename;
                                    lldata3.ChnNo = device_ref.device_status.LL.ChnNo;
                                    msg2 = new Msg(TscTypes.eCommandID.Cmd_Node_Discon_LL, lldata3);
                                    Env.PostMsg(msg2, "NCTRL");
                                    device_ref.device_status.LL.ChnNo = 0;
                                    State = eState.Idle;
                                }
                                else // record does not exits, but why?
                                {
                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + status;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    TscTypes.LL_CS_Info lldata3 = new TscTypes.LL_CS_Info();
                                    lldata3.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                                    lldata3.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                                    lldata3.Source_GateName = device_ref.device_properties.devicename;
                                    lldata3.ChnNo = device_ref.device_status.LL.ChnNo;
                                    msg2 = new Msg(TscTypes.eCommandID.Cmd_Node_Discon_LL, lldata3);
                                    Env.PostMsg(msg2, "NCTRL");
                                    device_ref.device_status.LL.ChnNo = 0;
                                    State = eState.Idle;
                                }
                            }
                            break;
                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                /*************************************************************
                 *               NTO_LL                                      *
                 *                                                           *
                 *************************************************************/

                case eState.NTO_LL1_waiting_for_Data_response:
                    // After a node timeout only the local channel is removed. The node is not
                    // contacted, and ChnNo is zeroed whether or not the record existed.
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_Data_DeleteChannel:
                            {
                                Boolean status = false;
                                status = (Boolean)msg.obj;
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + status, device_ref.device_properties.devicename);
                                if (status == true) // found, and deleted
                                {
                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_DeleteChannel LL NTO Gate:" + device_ref.device_properties.devicename + "status=" + status;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    device_ref.device_status.LL.ChnNo = 0;
                                    State = eState.Idle;
                                }
                                else // record does not exits, but why?
                                {
                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_DeleteChannel LL NTO Gate:" + device_ref.device_properties.devicename + "status=" + status;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    device_ref.device_status.LL.ChnNo = 0;
                                    State = eState.Idle;
                                }
                            }
                            break;
                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                /*************************************************************
                 *               GoneLL2                                     *
                 *                                                           *
                 *************************************************************/
                case eState.GoneLL2_waiting_for_Data_response:
                    // Waits for the delete of the channel named in the remote disconnect. A device
                    // close arriving meanwhile is both flagged and queued.
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Cmd_Dev_OnClose:
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "***LL*** Cmd_Dev_OnClose_LL  in  W_data_resp  => OnCloseReceived = true", device_ref.device_properties.devicename);
                            // The flag and the queue serve different steps. The flag stops the
                            // delete response from sending a close request. The queued message is
                            // replayed as an Idle OnClose, which cancels the job and starts the
                            // Gone flow.
                            OnCloseReceived = true;
                            CommandQueue.Enqueue(msg);
                            break;
                        case TscTypes.eCommandID.Rsp_Data_DeleteChannel:
                            {
                                Boolean status = false;
                                status = (Boolean)msg.obj;
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Rsp_Data_DeleteChannel LLGG2 Gate:" + device_ref.device_properties.devicename + "status=" + status, device_ref.device_properties.devicename);
                                if (status == true) // found, and deleted
                                {

                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_DeleteChannel LLGG2 Gate:" + device_ref.device_properties.devicename + "status=" + status;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);


                                    // Zeroed before the close decision, on every path out of this
                                    // response.
                                    device_ref.device_status.LL.ChnNo = 0;

                                    // A close request is sent only when the job is not cancelled,
                                    // LL was connected and no OnClose arrived; otherwise the job
                                    // just returns to Idle. Example: LL connected, CS down, no
                                    // OnClose gives an IPT close request, a 30 response timer,
                                    // disc_inProgress true, and a wait for Rsp_Dev_TermRsp.
                                    if (!JobCanceled && device_ref.device_status.LL.connected && !OnCloseReceived)
                                    {
                                        // With CS up, no close request is sent; LL is simply
                                        // marked disconnected and the job returns to Idle.
                                        if (device_ref.device_status.CS.connected == false)
                                        {
                                            TSC3.Device.TscDeviceMsg_IptConnectionCloseRequest c = new TSC3.Device.TscDeviceMsg_IptConnectionCloseRequest(device_ref.getNextSeqNo());
                                            device_ref.SendMsg(c);
                                            ResponseTimer_ref = env.SetUpResponseTimeoutTimer(device_ref, JobID, 0, 30);
                                            // disc_inProgress stays true until the device answers,
                                            // the timer fires, or the device closes.
                                            device_ref.device_status.LL.disc_inProgress = true;
                                            device_ref.device_status.LL.connected = false;
                                            State = eState.GoneLL2_waiting_for_device_response;
                                        }
                                        else
                                        {
                                            device_ref.device_status.LL.connected = false;
                                            device_ref.device_status.LL.disc_inProgress = false;
                                            State = eState.Idle;
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        State = eState.Idle;
                                    }
                                    break;
                                }
                                else // record does not exits, but why?
                                {
                                    // A missing record takes the same path as a successful delete;
                                    // only the log line differs.
                                    TscTypes.LogEntry le = new TscTypes.LogEntry();
                                    le.EventID = (int)TscTypes.eEventID.JOB_DB;
                                    le.GateName = device_ref.device_properties.devicename;
                                    le.GateStatus = device_ref.device_properties.status;
                                    le.TraceLevel = (int)TscTypes.eTLevel.UPDOWN;
                                    le.Text = "Rsp_Data_DeleteChannel LLGG2 Gate:" + device_ref.device_properties.devicename + "status=" + status;
                                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, le);

                                    device_ref.device_status.LL.ChnNo = 0;
                                    if (!JobCanceled && device_ref.device_status.LL.connected && !OnCloseReceived)
                                    {
                                        if (device_ref.device_status.CS.connected == false)
                                        {
                                            TSC3.Device.TscDeviceMsg_IptConnectionCloseRequest c = new TSC3.Device.TscDeviceMsg_IptConnectionCloseRequest(device_ref.getNextSeqNo());
                                            device_ref.SendMsg(c);
                                            ResponseTimer_ref = env.SetUpResponseTimeoutTimer(device_ref, JobID, 0, 30);
                                            device_ref.device_status.LL.disc_inProgress = true;
                                            device_ref.device_status.LL.connected = false;
                                            State = eState.GoneLL2_waiting_for_device_response;
                                        }
                                        else
                                        {
                                            device_ref.device_status.LL.connected = false;
                                            device_ref.device_status.LL.disc_inProgress = false;
                                            State = eState.Idle;
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        State = eState.Idle;
                                    }
                                    break;
                                }
                            }

                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;

                // Waits for the device's answer to the IPT close request.
                case eState.GoneLL2_waiting_for_device_response:
                    switch (msg.CommandID)
                    {
                        case TscTypes.eCommandID.Rsp_Dev_TermRsp:
                            {
                                // The result value is only logged; every answer clears
                                // disc_inProgress and ends the disconnect.
                                int result = 0;
                                result = (int)msg.obj;
                                env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                                device_ref.device_status.LL.disc_inProgress = false;
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Rsp_Dev_TermRsp LLGG2 Gate:" + device_ref.device_properties.devicename + "status=" + result, device_ref.device_properties.devicename);
                                State = eState.Idle; // always o,k
                                break;
                            }
                        // No answer: the device is closed and all LL flags are cleared.
                        case TscTypes.eCommandID.Rsp_Dev_ResponseTimeout:
                            env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Rsp_Dev_ResponseTimeout LLGG2 Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                            env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                            device_ref.device_status.LL.disc_inProgress = false;
                            device_ref.Close(); // close CS link too 
                            device_ref.device_status.LL.connect_inProgress = false;
                            device_ref.device_status.LL.connected = false;
                            State = eState.Idle;
                            break;
                        // A close while waiting cancels the timer, returns to Idle and queues the
                        // message. The tail of this call then replays it at once as an Idle
                        // OnClose.
                        case TscTypes.eCommandID.Cmd_Dev_OnClose:
                            {
                                env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                                env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "Cmd_Dev_OnClose_LL LLGG2 Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename);
                                State = eState.Idle; // always o,k
                                CommandQueue.Enqueue(msg);
                                break;
                            }

                        default:
                            if (IsCommand(msg))
                                CommandQueue.Enqueue(msg);
                            break;
                    }
                    break;


                /*************************************************************
                 *               UNDEF                                       *
                 *                                                           *
                 *************************************************************/
                default:
                    // end has no case of its own, so a message arriving after the job ended lands
                    // here. It is logged and otherwise ignored.
                    env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "DeviceJob_LL_IPT unkown state", device_ref.device_properties.devicename);
                    break;
            }

            // Set from the recursive replay's result, so this call knows whether the inner call
            // already ended the job and reported it.
            bool job_cancel_inprogress = false;
            if (State == eState.Idle)
            {
                // Only one queued command is replayed here. If it leaves the job Idle, the
                // recursive call's own tail replays the next. Example: a gate with mode other than
                // 1 queues Cmd_Dev_OnClose while waiting for the DB. When the DB answer returns to
                // Idle, the replay sets JobCanceled, the inner call ends the job, calls
                // JobCancelDone and returns true. The outer call then sees end and skips a second
                // JobCancelDone.
                if (CommandQueue.Count > 0)
                {
                    Msg msgqueue = CommandQueue.Dequeue();
                    env.DevLogWrite(MyTraceLevel, TscTypes.eTLevel.UPDOWN, TscTypes.eEventID.JOB, "ProcessMsg from Queue Gate:" + device_ref.device_properties.devicename + "Msg:" + msgqueue.CommandID, device_ref.device_properties.devicename);
                    job_cancel_inprogress = ProcessMsg(msgqueue);

                }
                // Applies the delayed cancel from an OnClose received during the node wait. It is
                // checked after the replay, so a replayed command that moves the job out of Idle
                // postpones it.
                if (State == eState.Idle && OnCloseReceived_while_NodeWait)
                {
                    JobCanceled = true;
                }
                // The only place that enters end: the job is Idle and cancelled.
                if (State == eState.Idle && JobCanceled == true)
                {
                    State = eState.end;
                }
            }


            if (State == eState.end)
            {
                // Clears the device's LL job id on every call that finds the job ended, including
                // the outer call after a nested end.
                device_ref.device_status.LL.JobID = 0;
                // The cancel is reported once; it is skipped when the nested replay already
                // returned true.
                if (JobCanceled && !job_cancel_inprogress)
                    env.JobCancelDone(device_ref);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Changes no state and returns true. Within this class, JobCanceled is set only by the
        /// OnClose handling in ProcessMsg(Msg).
        /// </summary>
        public override bool Cancel()
        {
            return true;
        }
    }
}
