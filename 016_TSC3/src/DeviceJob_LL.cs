/*
 * Runs one device's LL link as a message-driven state machine. Each ProcessMsg(Msg) call handles
 * one message according to State. It posts follow-up requests to the "DBCTRL", "DCTRL" and "NCTRL"
 * nodes through Env.PostMsg, then moves State to the step that waits for the matching reply.
 * Commands that arrive while a step is waiting go into CommandQueue and are replayed, recursively
 * and oldest first, once State is back to Idle. Link status lives in device_ref.device_status.LL,
 * which the branches read and update. The job reports it is finished by returning true once State
 * reaches end, and that happens only from Idle after a close has set JobCanceled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TSC3.lib.io;
using TSC3.Device;

namespace TSC3
{
  /// <summary>
  /// ProcessMsg holds ProcessMsgLock for a whole transition, including replay of queued commands
  /// and the end handling. After construction, State, CommandQueue and the flag fields therefore
  /// change only inside that lock.
  /// </summary>
  class DeviceJob_LL : DeviceJob
  {
    /// <summary>
    /// Each state other than Idle and end names the reply it waits for. ConLL1 states follow
    /// CMDS_Cmd_StartLLGate, and ConLL2 follows CMDS_Req_Dev_Setup_LL. GoneLL1 follows
    /// CMDS_Cmd_OnClose in client mode, whether it arrives in Idle or during the node wait. GoneLL2
    /// follows CMDS_Cmd_Dev_OnClose_LL, DiscLL1 follows a client-mode CMDS_Cmd_Disconnect, and
    /// NTO_LL1 follows a node timeout. No case handles end, so once the job is there every later
    /// call only reruns the final block and returns true.
    /// </summary>
    enum eState
    {
      Idle,
      ConLL1_waiting_for_DB_response,
      ConLL1_waiting_for_Node_response,
      ConLL1_waiting_for_DB_response_2,
      ConLL1_waiting_for_Data_response,
      ConLL2_waiting_for_Data_response,

      GoneLL1_waiting_for_DB_response,
      GoneLL1_waiting_for_Data_response,

      DiscLL1_waiting_for_DB_response,
      DiscLL1_waiting_for_Data_response,

      GoneLL2_waiting_for_Data_response,
      GoneLL2_waiting_for_device_response,
      NTO_LL1_waiting_for_Data_response,
      end
    }
    /// <summary>
    /// Set to Idle by the constructor; only ProcessMsg(Msg) changes it afterwards.
    /// </summary>
    private eState State;
    /// <summary>
    /// Passed as the first argument of every env.DevLogWrite call. It is seeded from the device's
    /// configured trace value, or 0 without a device, and replaced by CMDS_Cmd_SetTraceLevel. The
    /// DevWriteLog entries use device_properties.trace directly instead.
    /// </summary>
    private int MyTraceLevel;
    /// <summary>
    /// Handle returned by env.SetUpResponseTimeoutTimer when TERMRQU is sent to the device. It is
    /// kept so that every exit from GoneLL2_waiting_for_device_response clears that same timer.
    /// </summary>
    private ResponseTimer ResponseTimer_ref;
    /// <summary>
    /// FIFO of messages accepted by IsCommand that arrived while the job was busy. The block at the
    /// end of ProcessMsg drains it, oldest first, whenever State is Idle.
    /// </summary>
    Queue<Msg> CommandQueue = new Queue<Msg>();
    /// <summary>
    /// Started only after CMDS_Req_Dev_Setup_LL is posted to "NCTRL". Its expiry re-enters
    /// ProcessMsg as CMDS_Rsp_Node_ResponseTimeout, and every handled exit from the node wait stops
    /// it.
    /// </summary>
    NodeRspTimer NodeTimer = new NodeRspTimer();
    /// <summary>
    /// Serialises ProcessMsg calls, including the one made from NodeTimer_OnTimeOut. A C# lock is
    /// re-entrant for the thread that holds it, so the recursive replay at the end of ProcessMsg
    /// does not block on it.
    /// </summary>
    protected object ProcessMsgLock = new Object();
    /// <summary>
    /// Set by an OnClose handled in Idle, or later from OnCloseReceived_while_NodeWait. Once State
    /// is Idle with this set, the job moves to end. It also suppresses the TERMRQU that GoneLL2
    /// would otherwise send to the device.
    /// </summary>
    bool JobCanceled;
    /// <summary>
    /// Reset when a Dev_OnClose_LL starts a channel close, and set if an OnClose arrives before
    /// DCTRL answers. While it is set, the finished close does not ask the device to terminate.
    /// </summary>
    bool OnCloseReceived;
    /// <summary>
    /// Records an OnClose that interrupted the node wait. JobCanceled is derived from it only when
    /// the job is back at Idle, so a client-mode DB disconnect started by that OnClose runs to
    /// completion before the job ends.
    /// </summary>
    bool OnCloseReceived_while_NodeWait;
    /// <summary>
    /// The device whose device_status.LL fields, properties and connection this job reads and
    /// writes in almost every branch.
    /// </summary>
    TscDevice device_ref;
    /// <summary>
    /// The constructor's node, cast once so DevLogWrite, DevWriteLog, the response-timer calls and
    /// JobCancelDone can be reached.
    /// </summary>
    TscDeviceController env;

    /// <summary>
    /// The cast throws InvalidCastException when env_ is a MsgNode of another type; a null env_
    /// just leaves env null. The timer handler is attached once here for the job's lifetime.
    /// </summary>
    public DeviceJob_LL(ulong id, MsgNode env_, TscDevice device)
      : base(id, env_)
    {
      device_ref = device;
      env = (TscDeviceController)env_;

      // Without a device the trace level falls back to 0; every other use of device_ref later in
      // the class dereferences it directly.
      if (device_ref != null)
        MyTraceLevel = device_ref.device_properties.trace;
      else
      {
        MyTraceLevel = 0;
      }
      // Attached once; the later Start and Stop calls in the node-wait states reuse this single
      // subscription.
      NodeTimer.OnTimeOut += NodeTimer_OnTimeOut;
      State = eState.Idle;
    }

    /// <summary>
    /// Decides what a busy state keeps: these six command IDs are queued, while any other message
    /// (a response meant for another state, or CMDS_Rsp_Node_ResponseTimeout outside the node wait)
    /// is dropped by the callers. For example, CMDS_Cmd_Disconnect arriving in
    /// ConLL1_waiting_for_DB_response is queued and runs once the connect has returned to Idle.
    /// </summary>
    private bool IsCommand(Msg msg)
    {
      Boolean res = false;
      switch (msg.CommandID)
      {
        case TscTypes.eCommandID.CMDS_Req_Dev_Setup_LL:
        case TscTypes.eCommandID.CMDS_Cmd_Disconnect:
        case TscTypes.eCommandID.CMDS_Cmd_OnClose:
        case TscTypes.eCommandID.CMDS_Cmd_Dev_OnClose_LL:
        case TscTypes.eCommandID.CMDS_Cmd_StartLLGate:
        case TscTypes.eCommandID.CMDS_Cmd_SetTraceLevel:
          {
            res = true;
            break;
          }
        default:
          {
            res = false;
            break;
          }
      }
      return res;
    }

    /// <summary>
    /// Turns the timer expiry into an ordinary message, so it takes ProcessMsgLock and goes through
    /// the same state switch as everything else. Only ConLL1_waiting_for_Node_response reacts to
    /// it; every other state ignores it, because IsCommand rejects this ID and Idle has no case for
    /// it.
    /// </summary>
    void NodeTimer_OnTimeOut()
    {
      Msg msg1 = new Msg(TscTypes.eCommandID.CMDS_Rsp_Node_ResponseTimeout);
      ProcessMsg(msg1);
    }

    /// <summary>
    /// Device-level messages change no state here. The result only reports whether ProcessMsg(Msg)
    /// has already driven the job to end.
    /// </summary>
    public override bool ProcessMsg(TscDeviceMsg decoded_msg, object original_msg)
    {

      switch (State)
      {
        case eState.Idle:
          {
            int cmd_code = decoded_msg.Header.Command;
            break;
          }
        default:
          {
            break;
          }
      }
      if (State == eState.end)
        return true;
      return false;
    }

    /// <summary>
    /// Handles one message for the current State. If that leaves the job Idle, it replays one
    /// queued command by recursion, and that call may replay the next. It returns true only once
    /// the job reaches end. Each waiting state checks for its expected CommandID first; other
    /// non-command messages have no effect, so a response arriving in the wrong state is ignored.
    /// </summary>
    public override bool ProcessMsg(Msg msg)
    {
      // The transition, the queue replay and the end handling all run under this lock, so a
      // timer-driven message cannot slip in between a half-finished state change and its replay.
      lock (ProcessMsgLock)
      {
        // Every incoming message is logged together with the state it arrives in, before any
        // transition happens.
        env.DevLogWrite(MyTraceLevel,
                        TscTypes.eTLevel.INFO,
                        TscTypes.eEventID.CMDS_TRACE_INFO,
                        "dev=" + device_ref
                      + "  cmd=" + msg.CommandID
                      + "  LL State=" + State,
                      device_ref.device_properties.devicename,
                      -1, 0
                      );

        switch (State)
        {
          case eState.Idle:
            {
              TscTypes.eCommandID cmd_id = msg.CommandID;
              switch (cmd_id)
              {
                // Starts a connect from this side. The DB is asked, with this gate's name in data
                // and an empty data2, and the conresult status in the reply decides whether a
                // session is opened.
                case TscTypes.eCommandID.CMDS_Cmd_StartLLGate:
                  {
                    env.DevLogWrite(MyTraceLevel,
                                    TscTypes.eTLevel.INFO,
                                    TscTypes.eEventID.CMDS_TRACE_INFO,
                                    "Con LL1 start Gate:" + device_ref.device_properties.devicename,
                                    device_ref.device_properties.devicename,
                                    -1, 0
                           );

                    Msg msg1 = new Msg(TscTypes.eCommandID.DBCTRL_Req_Gate_Disc_And_Check_LL, JobID, null);

                    msg1.data = device_ref.device_properties.devicename;
                    msg1.data2 = "";

                    Env.PostMsg(msg1, "DBCTRL");
                    State = eState.ConLL1_waiting_for_DB_response;
                    break;
                  }

                // A setup request from the other end. When the device is logged in, the sender's
                // node, gate and channel number are stored in LL. A SetChannel request is then
                // addressed back to the sender with the same channel number, with source and
                // destination swapped relative to msg.obj.
                case TscTypes.eCommandID.CMDS_Req_Dev_Setup_LL:
                  {
                    env.DevLogWrite(MyTraceLevel,
                                    TscTypes.eTLevel.INFO,
                                    TscTypes.eEventID.CMDS_TRACE_INFO,
                                    "Con LL2 start Gate:" + device_ref.device_properties.devicename,
                                    device_ref.device_properties.devicename,
                                    -1, 0
                           );
                    if (device_ref.device_status.LoggedIn)
                    {
                      // msg.obj must be an LL_CS_Info here; any other type makes the cast throw.
                      TscTypes.LL_CS_Info ci = (TscTypes.LL_CS_Info)msg.obj;

                      device_ref.device_status.LL.RemoteNodeName = ci.Source_Node;
                      device_ref.device_status.LL.RemoteGateName = ci.Source_GateName;
                      device_ref.device_status.LL.ChnNo = ci.ChnNo;
                      // Marks the link busy; the SetChannel reply clears it and sets LL.connected,
                      // whatever status it carries.
                      device_ref.device_status.LL.connect_inProgress = true;

                      TscTypes.LL_CS_Info d = new TscTypes.LL_CS_Info();
                      d.ChnNo = device_ref.device_status.LL.ChnNo;
                      d.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                      d.Destination_GateName = ci.Source_GateName;
                      d.Source_Node = device_ref.device_properties.ServingNode;
                      d.Source_GateName = device_ref.device_properties.devicename;

                      Msg msg2 = new Msg(TscTypes.eCommandID.DCTRL_Req_Data_SetChannel, JobID, d);

                      Env.PostMsg(msg2, "DCTRL");
                      State = eState.ConLL2_waiting_for_Data_response;
                    }
                    else
                    {
                      // Not logged in: the in-progress flag is cleared and nothing is posted, so
                      // no CMDS_Rsp_Dev_Setup_LL_Ack is sent by this job for the request.
                      env.DevLogWrite(MyTraceLevel,
                                      TscTypes.eTLevel.INFO,
                                      TscTypes.eEventID.CMDS_TRACE_INFO,
                                      "Con LL2 NOT LoggedIn Gate:" + device_ref.device_properties.devicename,
                                      device_ref.device_properties.devicename,
                                      -1, 0
                            );
                      device_ref.device_status.LL.connect_inProgress = false;
                      State = eState.Idle;
                    }
                    break;
                  }

                // OnClose in Idle marks the job canceled at once. Client-mode gates first ask
                // DBCTRL to disconnect the gate and wait for the reply. Other modes stay Idle, so
                // the end check below finishes the job in this same call, unless a replayed queued
                // command leaves Idle first.
                case TscTypes.eCommandID.CMDS_Cmd_OnClose:
                  {
                    env.DevLogWrite(MyTraceLevel,
                                  TscTypes.eTLevel.INFO,
                                  TscTypes.eEventID.CMDS_TRACE_INFO,
                                  "Gone LL-Client start Gate:" + device_ref.device_properties.devicename
                                  + " LL.ChnNo=" + device_ref.device_status.LL.ChnNo,
                                  device_ref.device_properties.devicename,
                                  -1, 0
                                  );
                    JobCanceled = true;
                    if (device_ref.device_properties.mode == Gate_Types.GATE_MODE_CLIENT)
                    {

                      // The reply, DBCTRL_Rsp_Gate_Disc_LG, carries a conresult whose status
                      // decides whether a channel close is still needed.
                      Msg msg1 = new Msg(TscTypes.eCommandID.DBCTRL_Req_Gate_Disc_LG, JobID, null);

                      msg1.data = device_ref.device_properties.devicename;
                      msg1.data2 = "";

                      Env.PostMsg(msg1, "DBCTRL");
                      State = eState.GoneLL1_waiting_for_DB_response;
                    }
                    else
                    {
                      State = eState.Idle;
                    }
                    break;
                  }

                // The partner's close notice. Its channel number goes to DCTRL_Req_ChannelClose,
                // and OnCloseReceived is reset so that only an OnClose arriving during this close
                // can suppress the later TERMRQU.
                case TscTypes.eCommandID.CMDS_Cmd_Dev_OnClose_LL:
                  {
                    env.DevLogWrite(MyTraceLevel,
                                  TscTypes.eTLevel.INFO,
                                  TscTypes.eEventID.CMDS_TRACE_INFO,
                                  "Gone2 LL-Client start Gate:" + device_ref.device_properties.devicename,
                                  device_ref.device_properties.devicename,
                                  -1, 0
                                  );
                    TscTypes.LL_CS_Info ci = (TscTypes.LL_CS_Info)msg.obj;
                    long chn_no = ci.ChnNo;

                    TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                    TscTypes.conresult CRes1 = new TscTypes.conresult();
                    CRes1.type = 2;
                    // The mask keeps the low 56 bits and clears the top byte. For example,
                    // 0x0300000000000012 becomes 0x12, while a value whose top byte is already
                    // zero passes through unchanged.
                    CRes1.conid = chn_no & 0x00FFFFFFFFFFFFFFL;
                    CRes1.obj = info;
                    info.Source_GateName = device_ref.device_properties.devicename;
                    info.Source_Node = device_ref.device_properties.ServingNode;
                    info.Destination_GateName = ci.Destination_GateName;
                    // Only the destination gate name from the notice is passed on; the destination
                    // node is left empty.
                    info.Destination_Node = "";

                    Msg msg1 = new Msg(TscTypes.eCommandID.DCTRL_Req_ChannelClose, JobID, CRes1);

                    Env.PostMsg(msg1, "DCTRL");
                    OnCloseReceived = false;
                    State = eState.GoneLL2_waiting_for_Data_response;
                    break;
                  }

                // Only client-mode gates act on a disconnect. If no CS connection exists, the
                // device is first sent a TERMRSP with response value 1, and then DBCTRL is asked
                // to disconnect the LL gate. Other modes stay Idle and send nothing.
                case TscTypes.eCommandID.CMDS_Cmd_Disconnect:
                  {
                    env.DevLogWrite(MyTraceLevel,
                                   TscTypes.eTLevel.INFO,
                                   TscTypes.eEventID.CMDS_TRACE_INFO,
                                   "Disc LL-Client start Gate:" + device_ref.device_properties.devicename,
                                   device_ref.device_properties.devicename,
                                   -1, 0
                                   );
                    if (device_ref.device_properties.mode == Gate_Types.GATE_MODE_CLIENT)
                    {
                      if (!device_ref.device_status.CS.connected)
                      {
                        TscDeviceMsg_TERMRSP reply = new TscDeviceMsg_TERMRSP();
                        reply.response.val = 1;
                        device_ref.SendMsg(reply);
                      }


                      Msg msg2 = new Msg(TscTypes.eCommandID.DBCTRL_Req_Gate_Disc_LL, JobID, null);

                      msg2.data = device_ref.device_properties.devicename;
                      msg2.data2 = "";

                      Env.PostMsg(msg2, "DBCTRL");
                      State = eState.DiscLL1_waiting_for_DB_response;
                    }
                    else
                    {
                      State = eState.Idle;
                    }
                    break;
                  }

                // msg.obj must be a boxed int, otherwise the unboxing cast throws. The job stays
                // Idle, so the replay block goes on to the next queued command, and the new level
                // applies from the next log call.
                case TscTypes.eCommandID.CMDS_Cmd_SetTraceLevel:
                  {
                    MyTraceLevel = (int)msg.obj;
                    break;
                  }

                default:
                  {
                    // Do Nothing ...
                    break;

                  }
              }
              break;
            }

          // msg.obj is a conresult whose obj is the remote DeviceInformation. Status 3 or 14 opens
          // a session directly, and 13 lets the gate names decide which side opens it. 1, 2 and
          // every other status return to Idle without a request.
          case eState.ConLL1_waiting_for_DB_response:
            {
              if (msg.CommandID == TscTypes.eCommandID.DBCTRL_Rsp_Gate_Disc_And_Check_LL)
              {
                TscTypes.conresult CRes1 = new TscTypes.conresult();
                CRes1 = (TscTypes.conresult)msg.obj;
                TscTypes.DeviceInformation DeviceInfo = (TscTypes.DeviceInformation)CRes1.obj;

                env.DevLogWrite(MyTraceLevel,
                               TscTypes.eTLevel.INFO,
                               TscTypes.eEventID.CMDS_TRACE_INFO,
                               "Rsp_DB_LL_Check state=" + CRes1.status + "Gate:" + device_ref.device_properties.devicename,
                               device_ref.device_properties.devicename,
                               -1, 0
                               );

                // The connection id from the DB reply is passed on unchanged as conid; the status
                // 13 branch below builds the same request.
                if ((CRes1.status == 3) || (CRes1.status == 14))
                {

                  device_ref.device_status.LL.connect_inProgress = true;
                  device_ref.device_status.LL.RemoteGateName = DeviceInfo.devicename;
                  device_ref.device_status.LL.RemoteNodeName = DeviceInfo.ServingNode;

                  // An empty ServingNode is only logged; the session request is still sent, with
                  // an empty destination node.
                  if (DeviceInfo.ServingNode == "")
                  {
                    env.DevLogWrite(MyTraceLevel,
                               TscTypes.eTLevel.INFO,
                               TscTypes.eEventID.CMDS_TRACE_INFO,
                               "ServingNode=" + DeviceInfo.ServingNode,
                               device_ref.device_properties.devicename,
                               -1, 0
                               );
                  }

                  // Source is this gate and destination the remote gate just stored in LL; the
                  // next state waits for DCTRL_Rsp_Data_NewChannel.
                  TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                  TscTypes.conresult CRes2 = new TscTypes.conresult();
                  CRes2.type = 2;
                  CRes2.conid = CRes1.conid;
                  CRes2.obj = info;
                  info.Source_GateName = device_ref.device_properties.devicename;
                  info.Source_Node = device_ref.device_properties.ServingNode;
                  info.Destination_GateName = device_ref.device_status.LL.RemoteGateName; ;
                  info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;

                  Msg msg1 = new Msg(TscTypes.eCommandID.DCTRL_Req_NewSession, JobID, CRes2);

                  Env.PostMsg(msg1, "DCTRL");
                  State = eState.ConLL1_waiting_for_Data_response;
                }
                else if ((CRes1.status == 1) ||
                         (CRes1.status == 2))
                {
                  //kein LG Device Eintrag, oder kein HeartBeat, oder falsches Passwort...

                  State = eState.Idle;
                }
                else if (CRes1.status == 13)
                {
                  // string.CompareTo orders the names culture-sensitively, and only the gate whose
                  // name sorts first opens the session. For example, "GateA" against "GateB" gives
                  // a negative result, so GateA connects while GateB logs a warning and stays
                  // Idle. Equal names give 0, so neither side connects from this branch.
                  int ret = device_ref.device_properties.devicename.CompareTo(DeviceInfo.devicename);
                  env.DevLogWrite(MyTraceLevel,
                                  TscTypes.eTLevel.INFO,
                                  TscTypes.eEventID.CMDS_TRACE_INFO,
                                  "Gate:" + device_ref.device_properties.devicename + " RG:" + DeviceInfo.devicename + " CMP=" + ret,
                                  device_ref.device_properties.devicename, -1, 0);

                  if (ret < 0)
                  //Eintrag für remote gate exist, but no LL connect,  we connect if strings are in right order
                  {
                    device_ref.device_status.LL.connect_inProgress = true;
                    device_ref.device_status.LL.RemoteGateName = DeviceInfo.devicename;
                    device_ref.device_status.LL.RemoteNodeName = DeviceInfo.ServingNode;

                    if (DeviceInfo.ServingNode == "")
                    {
                      env.DevLogWrite(MyTraceLevel,
                                 TscTypes.eTLevel.INFO,
                                 TscTypes.eEventID.CMDS_TRACE_INFO,
                                 "ServingNode=" + DeviceInfo.ServingNode,
                                 device_ref.device_properties.devicename,
                                 -1, 0
                                 );
                    }

                    TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                    TscTypes.conresult CRes2 = new TscTypes.conresult();
                    CRes2.type = 2;
                    CRes2.conid = CRes1.conid;
                    CRes2.obj = info;
                    info.Source_GateName = device_ref.device_properties.devicename;
                    info.Source_Node = device_ref.device_properties.ServingNode;
                    info.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                    info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;

                    Msg msg1 = new Msg(TscTypes.eCommandID.DCTRL_Req_NewSession, JobID, CRes2);

                    Env.PostMsg(msg1, "DCTRL");
                    State = eState.ConLL1_waiting_for_Data_response;
                  }
                  else
                  //Eintrag für remote gate exist, no LL connect, 
                  //we do NOT connect here, because we have the wrong order of gates
                  //we do not tell but force remote to connect too, oneway connect works!
                  {
                    // The waiting side writes a warning entry at the device's configured trace
                    // value and returns to Idle without posting anything.
                    TscTypes.LogEntry Log = new TscTypes.LogEntry();
                    Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_WARNING;
                    Log.GateName = device_ref.device_properties.devicename;
                    Log.GateStatus = device_ref.device_properties.status;
                    Log.TraceLevel = (int)TscTypes.eTLevel.WARN;
                    Log.Text = "waiting for other Gate:" + DeviceInfo.devicename;
                    ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);
                    State = eState.Idle;
                  }

                }
                else
                {
                  State = eState.Idle;
                }
              }
              else if (IsCommand(msg))
              {
                // Commands are parked rather than run, so a close or disconnect cannot overtake
                // the half-finished connect; other messages are dropped.
                CommandQueue.Enqueue(msg);
              }
              break;
            }

          // Reached after a channel was obtained and CMDS_Req_Dev_Setup_LL was posted. Each of the
          // three handled messages stops NodeTimer first. A timeout message still arriving later
          // finds another state and is ignored.
          case eState.ConLL1_waiting_for_Node_response:
            {
              switch (msg.CommandID)
              {
                case TscTypes.eCommandID.CMDS_Rsp_Dev_Setup_LL_Ack:
                  {
                    NodeTimer.Stop();
                    env.DevLogWrite(MyTraceLevel,
                            TscTypes.eTLevel.INFO,
                            TscTypes.eEventID.CMDS_TRACE_INFO,
                            "Rsp_Dev_Setup_LL_Ack Gate:" + device_ref.device_properties.devicename,
                            device_ref.device_properties.devicename,
                            -1, 0
                            );

                    // The ack's LL_CS_Info is forwarded unchanged to DBCTRL_Req_Gate_Connect_LL,
                    // with its source and destination gate names also copied into data and data2.
                    TscTypes.LL_CS_Info info = (TscTypes.LL_CS_Info)msg.obj;
                    // For broadcast protocol the device gets a CONNRSP with value 1 only when no
                    // CS connection is active or in progress and CPS mode is off. With a CS link
                    // present only a log line is written. ConLL2_waiting_for_Data_response repeats
                    // the same check.
                    if (device_ref.device_status.Protocol == Gate_Types.GATE_PROT_BROADCAST)
                    {
                      if (!device_ref.device_status.CS.connect_inProgress && !device_ref.device_status.CS.connected)
                      {
                        if (!device_ref.device_status.CPS_Mode)
                        {
                          TscDeviceMsg_CONNRSP reply = new TscDeviceMsg_CONNRSP();
                          reply.response.val = 1;
                          device_ref.SendMsg(reply);
                        }
                      }
                      else
                      {
                        env.DevLogWrite(MyTraceLevel,
                        TscTypes.eTLevel.INFO,
                        TscTypes.eEventID.CMDS_TRACE_INFO,
                        "ConLL2 CS exists for Gate:" + device_ref.device_properties.devicename,
                        device_ref.device_properties.devicename,
                        -1, 0
                        );
                      }
                    }

                    Msg msg1 = new Msg(TscTypes.eCommandID.DBCTRL_Req_Gate_Connect_LL, JobID, info);

                    msg1.data = info.Source_GateName;
                    msg1.data2 = info.Destination_GateName;

                    Env.PostMsg(msg1, "DBCTRL");
                    State = eState.ConLL1_waiting_for_DB_response_2;
                    break;
                  }
                // Node timeout: the three LL flags are cleared first. DCTRL is then asked to close
                // the channel number stored from the NewChannel reply, addressed to the remote
                // gate and node kept in LL.
                case TscTypes.eCommandID.CMDS_Rsp_Node_ResponseTimeout:
                  {
                    NodeTimer.Stop();
                    env.DevLogWrite(MyTraceLevel,
                    TscTypes.eTLevel.WARN,
                    TscTypes.eEventID.CMDS_TRACE_INFO,
                    "ConLL1 Rsp_Node_ResponseTimeout Gate:" + device_ref.device_properties.devicename,
                    device_ref.device_properties.devicename,
                    -1, 0
                    );

                    device_ref.device_status.LL.disc_inProgress = false;
                    device_ref.device_status.LL.connect_inProgress = false;
                    device_ref.device_status.LL.connected = false;

                    TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                    TscTypes.conresult CRes1 = new TscTypes.conresult();
                    CRes1.type = 2;
                    // Unlike the DB-driven closes, the connection id here is the job's own stored
                    // LL.ChnNo.
                    CRes1.conid = device_ref.device_status.LL.ChnNo;
                    CRes1.obj = info;
                    info.Source_GateName = device_ref.device_properties.devicename;
                    info.Source_Node = device_ref.device_properties.ServingNode;
                    info.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                    info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;

                    Msg msg1 = new Msg(TscTypes.eCommandID.DCTRL_Req_ChannelClose, JobID, CRes1);

                    Env.PostMsg(msg1, "DCTRL");
                    State = eState.NTO_LL1_waiting_for_Data_response;
                    break;
                  }
                // Follows the Idle OnClose path, but records the close in
                // OnCloseReceived_while_NodeWait instead of setting JobCanceled directly. In
                // client mode the job therefore ends only after the DB disconnect has returned to
                // Idle. In other modes Idle is reached at once and the flag cancels the job within
                // this call.
                case TscTypes.eCommandID.CMDS_Cmd_OnClose:
                  {
                    NodeTimer.Stop();
                    env.DevLogWrite(MyTraceLevel,
                            TscTypes.eTLevel.INFO,
                            TscTypes.eEventID.CMDS_TRACE_INFO,
                            "OnClose/Gone LL-Client start Gate:" + device_ref.device_properties.devicename,
                            device_ref.device_properties.devicename,
                            -1, 0
                            );
                    OnCloseReceived_while_NodeWait = true;
                    if (device_ref.device_properties.mode == Gate_Types.GATE_MODE_CLIENT)
                    {
                      Msg msg1 = new Msg(TscTypes.eCommandID.DBCTRL_Req_Gate_Disc_LG, JobID, null);

                      msg1.data = device_ref.device_properties.devicename;
                      msg1.data2 = "";

                      Env.PostMsg(msg1, "DBCTRL");
                      State = eState.GoneLL1_waiting_for_DB_response;
                    }
                    else
                    {
                      State = eState.Idle;
                    }
                    break;
                  }

                default:
                  {
                    if (IsCommand(msg))
                    {
                      CommandQueue.Enqueue(msg);
                    }
                    break;
                  }
              }
              break;
            }
          // msg.obj must be a TscTypes.result. Status 1 or 4 marks the LL link connected and
          // clears connect_inProgress. Any other status writes an error log entry and leaves both
          // flags as they were. Both outcomes return to Idle.
          case eState.ConLL1_waiting_for_DB_response_2:
            {
              if (msg.CommandID == TscTypes.eCommandID.DBCTRL_Rsp_Gate_Connect_LL)
              {
                env.DevLogWrite(MyTraceLevel,
                            TscTypes.eTLevel.INFO,
                            TscTypes.eEventID.CMDS_TRACE_INFO,
                            "Rsp_DB_LL_Connect Gate:" + device_ref.device_properties.devicename,
                            device_ref.device_properties.devicename,
                            -1, 0
                            );

                TscTypes.result res = new TscTypes.result();
                res = (TscTypes.result)msg.obj;
                if ((res.status == 1) || (res.status == 4))
                {
                  device_ref.device_status.LL.connect_inProgress = false;
                  device_ref.device_status.LL.connected = true;
                  State = eState.Idle;
                }
                else
                {
                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.WARN;
                  Log.Text = "ERROR Rsp_DB_LL_Connect Gate:"
                  + device_ref.device_properties.devicename
                  + "staus=" + res.status;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);
                  State = eState.Idle;
                }
              }
              else if (IsCommand(msg))
              {
                CommandQueue.Enqueue(msg);
              }
              break;
            }

          // msg.obj is a result whose obj must be a boxed long channel number. Whatever the
          // status, the number is stored in LL.ChnNo, the setup request goes to "NCTRL" and the
          // node wait starts. A status other than 1 only adds a warning line to the log.
          case eState.ConLL1_waiting_for_Data_response:
            {
              if (msg.CommandID == TscTypes.eCommandID.DCTRL_Rsp_Data_NewChannel)
              {
                TscTypes.result res = new TscTypes.result();
                res = (TscTypes.result)msg.obj;

                env.DevLogWrite(MyTraceLevel,
                        TscTypes.eTLevel.INFO,
                        TscTypes.eEventID.CMDS_TRACE_INFO,
                        "Rsp_Data_NewChannel Gate:" + device_ref.device_properties.devicename + "status=" + res.status,
                        device_ref.device_properties.devicename,
                        -1, 0
                        );

                if (res.status == 1)
                {

                  // The stored number is the one later closed on a node timeout and sent in every
                  // close notice.
                  device_ref.device_status.LL.ChnNo = (long)res.obj;

                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_NewChannel Gate:" + device_ref.device_properties.devicename + "status=" + res.status;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                  info.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                  info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                  info.Source_GateName = device_ref.device_properties.devicename;
                  info.ChnNo = device_ref.device_status.LL.ChnNo;

                  // No JobID argument is passed here. The ack this job then waits for,
                  // CMDS_Rsp_Dev_Setup_LL_Ack, is the same command that
                  // ConLL2_waiting_for_Data_response posts to "NCTRL".
                  Msg msg1 = new Msg(TscTypes.eCommandID.CMDS_Req_Dev_Setup_LL, info);

                  Env.PostMsg(msg1, "NCTRL");
                  // Arms the node-response timer; its expiry returns through NodeTimer_OnTimeOut
                  // as CMDS_Rsp_Node_ResponseTimeout.
                  NodeTimer.Start(60000);
                  State = eState.ConLL1_waiting_for_Node_response;
                }
                else
                {
                  // The branch for a status other than 1 continues exactly like the success branch
                  // above it, so the connect goes on with whatever channel number DCTRL returned.
                  env.DevLogWrite(MyTraceLevel,
                                   TscTypes.eTLevel.WARN,
                                   TscTypes.eEventID.CMDS_TRACE_INFO,
                                   "Rsp_Data_NewChannel Problem Gate:" + device_ref.device_properties.devicename + "status=" + res.status,
                                   device_ref.device_properties.devicename,
                                   -1, 0
                                   );

                  device_ref.device_status.LL.ChnNo = (long)res.obj;

                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_NewChannel Gate:" + device_ref.device_properties.devicename + "status=" + res.status;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);


                  TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                  info.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                  info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                  info.Source_GateName = device_ref.device_properties.devicename;
                  info.ChnNo = device_ref.device_status.LL.ChnNo;

                  Msg msg1 = new Msg(TscTypes.eCommandID.CMDS_Req_Dev_Setup_LL, info);

                  Env.PostMsg(msg1, "NCTRL");
                  NodeTimer.Start(60000);
                  State = eState.ConLL1_waiting_for_Node_response;
                }
              }
              else if (IsCommand(msg))
              {
                CommandQueue.Enqueue(msg);
              }
              break;
            }
          // Both branches store the returned channel number and acknowledge the setup to "NCTRL"
          // with the same LL_CS_Info layout. For broadcast protocol they may also answer the
          // device with CONNRSP. They differ only in the log text.
          case eState.ConLL2_waiting_for_Data_response:
            {
              if (msg.CommandID == TscTypes.eCommandID.DCTRL_Rsp_Data_SetChannel)
              {
                env.DevLogWrite(MyTraceLevel,
                        TscTypes.eTLevel.INFO,
                        TscTypes.eEventID.CMDS_TRACE_INFO,
                        "Rsp_Data_SetChannel Gate:" + device_ref.device_properties.devicename,
                        device_ref.device_properties.devicename,
                        -1, 0
                        );

                TscTypes.result res = new TscTypes.result();
                res = (TscTypes.result)msg.obj;
                if (res.status == 1)
                {
                  device_ref.device_status.LL.ChnNo = (long)res.obj;

                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_SetChannel Gate:" + device_ref.device_properties.devicename;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                  info.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                  info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                  info.Source_GateName = device_ref.device_properties.devicename;
                  info.ChnNo = device_ref.device_status.LL.ChnNo;

                  // The ack carries this gate as source, the requesting gate as destination, and
                  // the channel number DCTRL returned.
                  Msg msg1 = new Msg(TscTypes.eCommandID.CMDS_Rsp_Dev_Setup_LL_Ack, info);

                  Env.PostMsg(msg1, "NCTRL");
                  if (device_ref.device_status.Protocol == Gate_Types.GATE_PROT_BROADCAST)
                  {
                    if (!device_ref.device_status.CS.connect_inProgress && !device_ref.device_status.CS.connected)
                    {
                      if (!device_ref.device_status.CPS_Mode)
                      {
                        TscDeviceMsg_CONNRSP reply = new TscDeviceMsg_CONNRSP();
                        reply.response.val = 1;
                        device_ref.SendMsg(reply);
                      }
                    }
                    else
                    {
                      env.DevLogWrite(MyTraceLevel,
                      TscTypes.eTLevel.INFO,
                      TscTypes.eEventID.CMDS_TRACE_INFO,
                      "ConLL2 CS exists for Gate:" + device_ref.device_properties.devicename,
                      device_ref.device_properties.devicename,
                      -1, 0
                      );
                    }
                  }
                }
                else
                //we faund an already existing channel for this gate, leave it as is..
                {
                  // A status other than 1 still stores res.obj, which must therefore be a boxed
                  // long in this case too.
                  device_ref.device_status.LL.ChnNo = (long)res.obj;

                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_SetChannel chn exists Gate:" + device_ref.device_properties.devicename;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                  info.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                  info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                  info.Source_GateName = device_ref.device_properties.devicename;
                  info.ChnNo = device_ref.device_status.LL.ChnNo;

                  Msg msg1 = new Msg(TscTypes.eCommandID.CMDS_Rsp_Dev_Setup_LL_Ack, info);

                  Env.PostMsg(msg1, "NCTRL");
                  if (device_ref.device_status.Protocol == Gate_Types.GATE_PROT_BROADCAST)
                  {
                    if (!device_ref.device_status.CS.connect_inProgress && !device_ref.device_status.CS.connected)
                    {
                      if (!device_ref.device_status.CPS_Mode)
                      {
                        TscDeviceMsg_CONNRSP reply = new TscDeviceMsg_CONNRSP();
                        reply.response.val = 1;
                        device_ref.SendMsg(reply);
                      }
                    }
                    else
                    {
                      env.DevLogWrite(MyTraceLevel,
                      TscTypes.eTLevel.INFO,
                      TscTypes.eEventID.CMDS_TRACE_INFO,
                      "ConLL2 CS exists for Gate:" + device_ref.device_properties.devicename,
                      device_ref.device_properties.devicename,
                      -1, 0
                      );
                    }
                  }

                }
                // Runs for both statuses, so the link counts as connected even when DCTRL reported
                // an existing channel.
                device_ref.device_status.LL.connect_inProgress = false;
                device_ref.device_status.LL.connected = true;
                State = eState.Idle;
              }
              else if (IsCommand(msg))
              {
                CommandQueue.Enqueue(msg);
              }
              break;
            }

          // After an OnClose, statuses 31, 32, 41 and 42 lead to a channel close: LL.connected is
          // cleared and DCTRL is asked to close the reply's conid toward the device it names.
          // Every other status, including 0, 98, 99 and unknown values, returns straight to Idle.
          case eState.GoneLL1_waiting_for_DB_response:
            {
              if (msg.CommandID == TscTypes.eCommandID.DBCTRL_Rsp_Gate_Disc_LG)
              {
                TscTypes.conresult CRes1 = new TscTypes.conresult();
                CRes1 = (TscTypes.conresult)msg.obj;
                // CRes1.obj must be a DeviceInformation; it supplies the destination gate and node
                // for the close request.
                TscTypes.DeviceInformation DeviceInfo = (TscTypes.DeviceInformation)CRes1.obj;
                env.DevLogWrite(MyTraceLevel,
                        TscTypes.eTLevel.INFO,
                        TscTypes.eEventID.CMDS_TRACE_INFO,
                        "Rsp_DB_LL_Check state=" + CRes1.status + " Gate:" +
                        device_ref.device_properties.devicename + " LL.ChnNo=" + device_ref.device_status.LL.ChnNo,
                        device_ref.device_properties.devicename,
                        -1, 0
                        );

                switch (CRes1.status)
                {

                  case 0:   //LL ok
                  case 10:  //LG ok, LL ok, => cannot happen in this state
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 19:  // LG found, no LL 
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 20:  // LS found, no LL 
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 29:  // LS  found, LL ok, - DESASTER
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 31:  // USP FUZ found, LL ok, - legal
                    {

                      // The three closing cases build identical requests; only the status that led
                      // here differs.
                      device_ref.device_status.LL.connected = false;
                      TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                      TscTypes.conresult CRes2 = new TscTypes.conresult();
                      CRes2.type = 2;
                      CRes2.conid = CRes1.conid;
                      CRes2.obj = info;
                      info.Source_GateName = device_ref.device_properties.devicename;
                      info.Source_Node = device_ref.device_properties.ServingNode;
                      info.Destination_GateName = DeviceInfo.devicename;
                      info.Destination_Node = DeviceInfo.ServingNode;

                      Msg msg1 = new Msg(TscTypes.eCommandID.DCTRL_Req_ChannelClose, JobID, CRes2);

                      Env.PostMsg(msg1, "DCTRL");
                      State = eState.GoneLL1_waiting_for_Data_response;
                      break;
                    }
                  case 32:  //LL found, no LG found  ..LL should be freed to on close I think
                    {
                      device_ref.device_status.LL.connected = false;
                      TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                      TscTypes.conresult CRes2 = new TscTypes.conresult();
                      CRes2.type = 2;
                      CRes2.conid = CRes1.conid;
                      CRes2.obj = info;
                      info.Source_GateName = device_ref.device_properties.devicename;
                      info.Source_Node = device_ref.device_properties.ServingNode;
                      info.Destination_GateName = DeviceInfo.devicename;
                      info.Destination_Node = DeviceInfo.ServingNode;

                      Msg msg1 = new Msg(TscTypes.eCommandID.DCTRL_Req_ChannelClose, JobID, CRes2);

                      Env.PostMsg(msg1, "DCTRL");
                      State = eState.GoneLL1_waiting_for_Data_response;
                      break;
                    }
                  case 41: //LL stern nicht frei   - DESASTER
                  case 42: //LL ohne stern nicht frei   - DESASTER
                    {
                      device_ref.device_status.LL.connected = false;
                      TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                      TscTypes.conresult CRes2 = new TscTypes.conresult();
                      CRes2.type = 2;
                      CRes2.conid = CRes1.conid;
                      CRes2.obj = info;
                      info.Source_GateName = device_ref.device_properties.devicename;
                      info.Source_Node = device_ref.device_properties.ServingNode;
                      info.Destination_GateName = DeviceInfo.devicename;
                      info.Destination_Node = DeviceInfo.ServingNode;

                      Msg msg1 = new Msg(TscTypes.eCommandID.DCTRL_Req_ChannelClose, JobID, CRes2);

                      Env.PostMsg(msg1, "DCTRL");
                      State = eState.GoneLL1_waiting_for_Data_response;
                      break;
                    }
                  case 98:  // SQL error
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 99:  // general error
                    {
                      State = eState.Idle;
                      break;
                    }
                  default:
                    {
                      State = eState.Idle;
                      break;
                    }

                }
              }
              else if (IsCommand(msg))
              {
                CommandQueue.Enqueue(msg);
              }
              break;
            }

          // msg.obj must be a boxed bool. Either way the partner is told with
          // CMDS_Cmd_Dev_OnClose_LL carrying the old channel number, and only afterwards is
          // LL.ChnNo reset to 0. The two branches differ only in their log text.
          case eState.GoneLL1_waiting_for_Data_response:
            {
              if (msg.CommandID == TscTypes.eCommandID.DCTRL_Rsp_Data_DeleteChannel)
              {
                bool res = false;
                res = (bool)msg.obj;
                env.DevLogWrite(MyTraceLevel,
                        TscTypes.eTLevel.INFO,
                        TscTypes.eEventID.CMDS_TRACE_INFO,
                        "Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + res,
                        device_ref.device_properties.devicename,
                        -1, 0
                        );

                if (res)
                {

                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + res;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                  info.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                  info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                  info.Source_GateName = device_ref.device_properties.devicename;
                  info.ChnNo = device_ref.device_status.LL.ChnNo;

                  // Built before the reset below, so info.ChnNo still holds the closed channel;
                  // reversing the order would send 0.
                  Msg msg1 = new Msg(TscTypes.eCommandID.CMDS_Cmd_Dev_OnClose_LL, info);

                  Env.PostMsg(msg1, "NCTRL");

                  device_ref.device_status.LL.ChnNo = 0;
                  // Returning to Idle lets the end block see JobCanceled, set directly or through
                  // OnCloseReceived_while_NodeWait, and finish the job in this call.
                  State = eState.Idle;
                }
                else
                {
                  // A false result from DCTRL is handled like a true one apart from the logged
                  // text, so the partner is notified and the job still ends.
                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_DeleteChannel (no chn) LLGG Gate:" + device_ref.device_properties.devicename + "status=" + res;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                  info.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                  info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                  info.Source_GateName = device_ref.device_properties.devicename;
                  info.ChnNo = device_ref.device_status.LL.ChnNo;

                  Msg msg1 = new Msg(TscTypes.eCommandID.CMDS_Cmd_Dev_OnClose_LL, info);

                  Env.PostMsg(msg1, "NCTRL");
                  device_ref.device_status.LL.ChnNo = 0;

                  State = eState.Idle;
                }
              }
              else if (IsCommand(msg))
              {
                CommandQueue.Enqueue(msg);
              }
              break;
            }
          // Only status 43 closes a channel; every other status returns to Idle with no further
          // request. This path never sets JobCanceled, so the job stays alive at Idle afterwards.
          case eState.DiscLL1_waiting_for_DB_response:
            {
              if (msg.CommandID == TscTypes.eCommandID.DBCTRL_Rsp_Gate_Disc_LL)
              {
                TscTypes.conresult CRes = new TscTypes.conresult();
                CRes = (TscTypes.conresult)msg.obj;
                TscTypes.DeviceInformation DeviceInfo = (TscTypes.DeviceInformation)CRes.obj;

                env.DevLogWrite(MyTraceLevel,
                  TscTypes.eTLevel.INFO,
                  TscTypes.eEventID.CMDS_TRACE_INFO,
                  "Rsp_DB_LL_GateDisc state=" + CRes.status + "Gate:" + device_ref.device_properties.devicename,
                  device_ref.device_properties.devicename,
                  -1, 0
                  );
                switch (CRes.status)
                {

                  case 0:   //Gate deleted
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 11:  //LL down => ok
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 19:  // LG found, no LL => ok
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 22:  // LS found LG => ok(fuz not changed)
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 29:  // LS not frei (stay alive shot) but LG found => ok
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 33:  // LL not closed => BAD
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 43:  // LL not closed => BAD
                    {
                      // Status 43 clears LL.connected and asks DCTRL to close the conid from the
                      // reply, addressed to the device given in CRes.obj.
                      device_ref.device_status.LL.connected = false;
                      TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                      TscTypes.conresult CRes1 = new TscTypes.conresult();
                      CRes1.type = 2;
                      CRes1.conid = CRes.conid;
                      CRes1.obj = info;
                      info.Source_GateName = device_ref.device_properties.devicename;
                      info.Source_Node = device_ref.device_properties.ServingNode;
                      info.Destination_GateName = DeviceInfo.devicename;
                      info.Destination_Node = DeviceInfo.ServingNode;

                      Msg msg1 = new Msg(TscTypes.eCommandID.DCTRL_Req_ChannelClose, JobID, CRes1);

                      Env.PostMsg(msg1, "DCTRL");
                      State = eState.DiscLL1_waiting_for_Data_response;
                      break;
                    }
                  case 98:  // SQL error
                    {
                      State = eState.Idle;
                      break;
                    }
                  case 99:  // general error
                    {
                      State = eState.Idle;
                      break;
                    }
                  default:
                    {
                      State = eState.Idle;
                      break;
                    }

                }
              }
              else if (IsCommand(msg))
              {
                CommandQueue.Enqueue(msg);
              }
              break;
            }

          // Same steps as GoneLL1_waiting_for_Data_response: the partner is notified with the old
          // channel number, then LL.ChnNo is zeroed and the job returns to Idle, whatever the bool
          // result.
          case eState.DiscLL1_waiting_for_Data_response:
            {
              if (msg.CommandID == TscTypes.eCommandID.DCTRL_Rsp_Data_DeleteChannel)
              {
                bool res = false;
                res = (bool)msg.obj;
                env.DevLogWrite(MyTraceLevel,
                        TscTypes.eTLevel.INFO,
                        TscTypes.eEventID.CMDS_TRACE_INFO,
                        "Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + res,
                        device_ref.device_properties.devicename,
                        -1, 0
                        );

                if (res)
                {
                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_DeleteChannel LLGD Gate:" + device_ref.device_properties.devicename + "status=" + res;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                  info.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                  info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                  info.Source_GateName = device_ref.device_properties.devicename;
                  info.ChnNo = device_ref.device_status.LL.ChnNo;

                  Msg msg1 = new Msg(TscTypes.eCommandID.CMDS_Cmd_Dev_OnClose_LL, info);

                  Env.PostMsg(msg1, "NCTRL");
                  device_ref.device_status.LL.ChnNo = 0;
                  State = eState.Idle;
                }
                else
                {
                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_DeleteChannel (no chn) LLGD Gate:" + device_ref.device_properties.devicename + "status=" + res;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  TscTypes.LL_CS_Info info = new TscTypes.LL_CS_Info();
                  info.Destination_GateName = device_ref.device_status.LL.RemoteGateName;
                  info.Destination_Node = device_ref.device_status.LL.RemoteNodeName;
                  info.Source_GateName = device_ref.device_properties.devicename;
                  info.ChnNo = device_ref.device_status.LL.ChnNo;

                  Msg msg1 = new Msg(TscTypes.eCommandID.CMDS_Cmd_Dev_OnClose_LL, info);

                  Env.PostMsg(msg1, "NCTRL");
                  device_ref.device_status.LL.ChnNo = 0;
                  State = eState.Idle;
                }
              }
              else if (IsCommand(msg))
              {
                CommandQueue.Enqueue(msg);
              }
              break;
            }
          // Timeout cleanup reply: the channel number is zeroed and the job returns to Idle
          // whatever the result. No CMDS_Cmd_Dev_OnClose_LL is sent to the partner on this path,
          // and the LL flags were already cleared when the timeout was handled.
          case eState.NTO_LL1_waiting_for_Data_response:
            {
              if (msg.CommandID == TscTypes.eCommandID.DCTRL_Rsp_Data_DeleteChannel)
              {
                bool res = false;
                res = (bool)msg.obj;
                env.DevLogWrite(MyTraceLevel,
                        TscTypes.eTLevel.INFO,
                        TscTypes.eEventID.CMDS_TRACE_INFO,
                        "Rsp_Data_DeleteChannel LLGG Gate:" + device_ref.device_properties.devicename + "status=" + res,
                        device_ref.device_properties.devicename,
                        -1, 0
                        );

                if (res)
                {
                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_DeleteChannel LL NTO Gate:" + device_ref.device_properties.devicename + "status=" + res;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  device_ref.device_status.LL.ChnNo = 0;
                  State = eState.Idle;
                }
                else
                {
                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_DeleteChannel LL NTO Gate:" + device_ref.device_properties.devicename + "status=" + res;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  device_ref.device_status.LL.ChnNo = 0;
                  State = eState.Idle;
                }
              }
              else if (IsCommand(msg))
              {
                CommandQueue.Enqueue(msg);
              }
              break;
            }

          // Waits for DCTRL to delete the channel named in the partner's Dev_OnClose_LL. An
          // OnClose arriving now is both remembered in OnCloseReceived and queued: the flag stops
          // the TERMRQU below, and the queued OnClose is replayed from Idle, where it sets
          // JobCanceled.
          case eState.GoneLL2_waiting_for_Data_response:
            {
              if (msg.CommandID == TscTypes.eCommandID.CMDS_Cmd_OnClose)
              {
                env.DevLogWrite(MyTraceLevel,
                       TscTypes.eTLevel.INFO,
                       TscTypes.eEventID.CMDS_TRACE_INFO,
                       "***LL*** Cmd_Dev_OnClose_LL  in  W_data_resp  => OnCloseReceived = true",
                       device_ref.device_properties.devicename,
                       -1, 0
                  );                      
                OnCloseReceived = true;
                CommandQueue.Enqueue(msg);
                break;
              }
              else if (msg.CommandID == TscTypes.eCommandID.DCTRL_Rsp_Data_DeleteChannel)
              {
                bool res = false;
                res = (bool)msg.obj;
                env.DevLogWrite(MyTraceLevel,
                        TscTypes.eTLevel.INFO,
                        TscTypes.eEventID.CMDS_TRACE_INFO,
                        "Rsp_Data_DeleteChannel LLGG2 Gate:" + device_ref.device_properties.devicename + "status=" + res,
                        device_ref.device_properties.devicename,
                        -1, 0
                        );
                if (res)  //deleted 
                {

                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_DeleteChannel LLGG2 Gate:" + device_ref.device_properties.devicename + "status=" + res;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  device_ref.device_status.LL.ChnNo = 0;
                  // TERMRQU goes to the device only if the job is not canceled, the LL link was
                  // connected, no OnClose has arrived and CPS mode is off, and then only if no CS
                  // connection exists. For example, LL.connected true, CS.connected false and no
                  // OnClose lead to TERMRQU being sent, a response timer being started and the
                  // device wait beginning. With a CS connection the LL flags are just cleared.
                  if (!JobCanceled && device_ref.device_status.LL.connected && !OnCloseReceived && !device_ref.device_status.CPS_Mode)
                  {
                    if (!device_ref.device_status.CS.connected)
                    {
                      TscDeviceMsg_TERMRQU termrqu = new TscDeviceMsg_TERMRQU();
                      device_ref.SendMsg(termrqu);
                      // Stores the timer handle so that the TermRsp, timeout and OnClose exits of
                      // the device wait can each clear it.
                      ResponseTimer_ref = env.SetUpResponseTimeoutTimer(device_ref, JobID, 0, 30);
                      device_ref.device_status.LL.disc_inProgress = true;
                      device_ref.device_status.LL.connected = false;
                      env.DevLogWrite(MyTraceLevel,
                                    TscTypes.eTLevel.INFO,
                                    TscTypes.eEventID.CMDS_TRACE_INFO,
                                    "-->GLL2 W_data_resp  LoggedIn=" + device_ref.device_status.LoggedIn,
                                    device_ref.device_properties.devicename,
                                    -1, 0
                                    );
                      State = eState.GoneLL2_waiting_for_device_response;
                    }
                    else
                    {
                      device_ref.device_status.LL.connected = false;
                      device_ref.device_status.LL.disc_inProgress = false;
                      State = eState.Idle;
                    }
                  }
                  else
                  {
                    // When the condition fails, LL.connected keeps its value and the job simply
                    // returns to Idle.
                    State = eState.Idle;
                  }
                }
                else
                {
                  // A false delete result takes the same path as a true one; the channel number is
                  // zeroed either way.
                  TscTypes.LogEntry Log = new TscTypes.LogEntry();
                  Log.EventID = (int)TscTypes.eEventID.CMDS_TRACE_ERROR;
                  Log.GateName = device_ref.device_properties.devicename;
                  Log.GateStatus = device_ref.device_properties.status;
                  Log.TraceLevel = (int)TscTypes.eTLevel.INFO;
                  Log.Text = "Rsp_Data_DeleteChannel LLGG2 Gate:" + device_ref.device_properties.devicename + "status=" + res;
                  ((TscDeviceController)Env).DevWriteLog(device_ref.device_properties.trace, Log);

                  device_ref.device_status.LL.ChnNo = 0;
                  if (!JobCanceled && device_ref.device_status.LL.connected && !OnCloseReceived && !device_ref.device_status.CPS_Mode)
                  {
                    if (!device_ref.device_status.CS.connected)
                    {
                      TscDeviceMsg_TERMRQU termrqu = new TscDeviceMsg_TERMRQU();
                      device_ref.SendMsg(termrqu);
                      ResponseTimer_ref = env.SetUpResponseTimeoutTimer(device_ref, JobID, 0, 30);
                      device_ref.device_status.LL.disc_inProgress = true;
                      device_ref.device_status.LL.connected = false;
                      env.DevLogWrite(MyTraceLevel,
                                   TscTypes.eTLevel.INFO,
                                   TscTypes.eEventID.CMDS_TRACE_INFO,
                                   "-->GLL2 W_data_resp  LoggedIn=" + device_ref.device_status.LoggedIn,
                                   device_ref.device_properties.devicename,
                                   -1, 0
                                   );
                      State = eState.GoneLL2_waiting_for_device_response;
                    }
                    else
                    {
                      device_ref.device_status.LL.connected = false;
                      device_ref.device_status.LL.disc_inProgress = false;
                      State = eState.Idle;
                    }
                  }
                  else
                  {
                    State = eState.Idle;
                  }
                }
              }
              else if (IsCommand(msg))
              {
                CommandQueue.Enqueue(msg);
              }

              break;
            }

          // Waiting for the device's answer to TERMRQU. The answer, the timer expiry and an
          // OnClose each clear the response timer before returning to Idle, and any other command
          // is queued.
          case eState.GoneLL2_waiting_for_device_response:
            {
              switch (msg.CommandID)
              {
                case TscTypes.eCommandID.CMDS_Rsp_Dev_TermRsp:
                  {
                    int res = 0;
                    // msg.obj must be a boxed int; its value is only logged.
                    res = (int)msg.obj;
                    env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                    device_ref.device_status.LL.disc_inProgress = false;

                    env.DevLogWrite(MyTraceLevel,
                      TscTypes.eTLevel.INFO,
                      TscTypes.eEventID.CMDS_TRACE_INFO,
                      "Rsp_Dev_TermRsp LLGG2 Gate:" + device_ref.device_properties.devicename + "status=" + res,
                      device_ref.device_properties.devicename,
                      -1, 0
                      );

                    State = eState.Idle;
                    break;
                  }

                // No answer from the device: it is closed and all LL progress flags and the
                // connected flag are cleared.
                case TscTypes.eCommandID.CMDS_Rsp_Dev_ResponseTimeout:
                  {
                    env.DevLogWrite(MyTraceLevel,
                            TscTypes.eTLevel.INFO,
                            TscTypes.eEventID.CMDS_TRACE_INFO,
                            "Rsp_Dev_ResponseTimeout LLGG2 Gate:" + device_ref.device_properties.devicename,
                            device_ref.device_properties.devicename,
                            -1, 0
                            );

                    env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                    device_ref.device_status.LL.disc_inProgress = false;
                    device_ref.Close();
                    device_ref.device_status.LL.connect_inProgress = false;
                    device_ref.device_status.LL.connected = false;
                    State = eState.Idle;
                    break;
                  }
                case TscTypes.eCommandID.CMDS_Cmd_OnClose:
                  {
                    //we are waiting for TERMRSP but device is gone before, 
                    //i think we should stop because an OnClose contains nearly the same information

                    env.ClearResponseTimeoutTimer(ResponseTimer_ref);
                    env.DevLogWrite(MyTraceLevel,
                      TscTypes.eTLevel.INFO,
                      TscTypes.eEventID.CMDS_TRACE_INFO,
                      "Cmd_Dev_OnClose_LL LLGG2 Gate:" + device_ref.device_properties.devicename,
                      device_ref.device_properties.devicename,
                      -1, 0
                      );
                    // With State already Idle, the OnClose just queued is replayed at the end of
                    // this same call, oldest command first, so it runs after any commands queued
                    // before it.
                    State = eState.Idle;
                    CommandQueue.Enqueue(msg);
                    break;
                  }
                default:
                  {
                    if (IsCommand(msg))
                    {
                      env.DevLogWrite(MyTraceLevel,
                                    TscTypes.eTLevel.INFO,
                                    TscTypes.eEventID.CMDS_TRACE_INFO,
                                    "GLL2 W_dev_resp CQ, LoggedIn=" + device_ref.device_status.LoggedIn,
                                    device_ref.device_properties.devicename,
                                    -1, 0
                                    );
                      CommandQueue.Enqueue(msg);
                    }
                    break;
                  }
              }
              break;
            }
        }
        // Receives the replayed call's return value. True means the replay already drove the job
        // to end and ran the end block, including JobCancelDone.
        bool ingate_processed = false;
        if (this.State == eState.Idle)
        {
          // Only one command is dequeued here, but the recursive ProcessMsg ends with this same
          // block. Replay therefore continues until the queue is empty or a command leaves Idle.
          // For example, with SetTraceLevel and then Disconnect queued, SetTraceLevel stays Idle,
          // so its recursive call dequeues Disconnect next.
          if (CommandQueue.Count > 0)
          {
            Msg msg1 = CommandQueue.Dequeue();
            env.DevLogWrite(MyTraceLevel,
                            TscTypes.eTLevel.INFO,
                            TscTypes.eEventID.CMDS_TRACE_INFO,
                            "*#* ProcessMsg from Queue Gate:" + device_ref.device_properties.devicename + "Msg:" + msg1.CommandID.ToString(),
                            device_ref.device_properties.devicename,
                            -1, 0
                            );
            // Re-entrant call under the same lock; the replayed message is handled as if it had
            // just arrived in Idle.
            ingate_processed = ProcessMsg(msg1);
          }
          // Checked after the replay, because a replayed command may have left Idle again; the
          // cancel then waits until that sequence returns to Idle.
          if (this.State == eState.Idle)
          {
            if (OnCloseReceived_while_NodeWait)
            {
              JobCanceled = true;
            }
          }
          if (this.State == eState.Idle)
          {
            // end is entered only from Idle with JobCanceled set, so the job never ends in the
            // middle of a waiting state.
            if (JobCanceled)
            {
              this.State = eState.end;
            }


          }
        }
        if (State == eState.end)
        {
          // Clears the device's LL.JobID.
          device_ref.device_status.LL.JobID = 0;
          // For example, an OnClose replayed from the queue ends the job inside the recursive
          // call, which calls JobCancelDone and returns true. The outer call then sees
          // ingate_processed as true and does not call JobCancelDone a second time.
          if(JobCanceled && !ingate_processed)
          {
            env.JobCancelDone(device_ref);
          }
          // True tells the caller that this job has finished.
          return true;
        }
        return false;
      }
    } // Process Message LL

    /// <summary>
    /// Returns true without touching State, the queue or either timer. In the code shown, the job
    /// reaches end only through the OnClose paths in ProcessMsg.
    /// </summary>
    public override bool Cancel()
    {
      return true;
    }
  }
}
