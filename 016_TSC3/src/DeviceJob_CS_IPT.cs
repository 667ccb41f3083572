/*
 * Runs one device's circuit-switched connection as a message-driven state machine: outgoing setup
 * requested by the device, incoming alerts from a remote node, teardown from either side, and
 * forced cuts. ProcessMsg holds ProcessMsgLock, branches on State and then on msg.CommandID, sends
 * requests to the device (SendMsg) or to "DBCTRL", "DCTRL" and "NCTRL" (Env.PostMsg), and moves to
 * a waiting state whose branch takes the matching reply. Commands that arrive while a flow is
 * waiting are queued and replayed once State returns to Idle. The flows share the device's
 * device_status.CS flags, remote names and ChnNo with whatever else reads that status. Cancel sets
 * JobCanceled and then starts a teardown, queues a cancel command or ends the job; at end the
 * device's CS.JobID is cleared and JobCancelDone may be reported.
 */
using System.Collections.Generic;
using System.Collections;
using TSC3.lib.io;
using TSC3.Device;
using TscTypes;
using System.Threading;

namespace TSC3
{
    /// <summary>
    /// Job bound to one TscDevice and one TscDeviceController. Every state change happens inside
    /// ProcessMsg or Cancel under ProcessMsgLock, so timer callbacks and incoming messages are
    /// handled one at a time.
    /// </summary>
    class DeviceJob_CS_IPT : DeviceJob
    {
        #region --- constructor ---
		#region --- ctor ---
    	/// <summary>
    	/// The device may be null. In that case the trace level falls back to 0, and the replay
    	/// step in ProcessMsg ends the job the first time it is Idle.
    	/// </summary>
    	public DeviceJob_CS_IPT( ulong id, MsgNode env_, TscDevice device )
			: base( id, env_ )
		{
			device_ref = device;
			// A direct cast, so it throws InvalidCastException if env_ is a MsgNode of another
			// type; env is needed for logging, timers and JobCancelDone.
			env = (TscDeviceController) env_;

	        if ( device_ref != null )
           		MyTraceLevel = device_ref.device_properties.trace;
			else
				MyTraceLevel = 0;

            // The node timer's expiry is turned into an ordinary message, so a node timeout passes
            // through the same lock and state switch as any reply.
            NodeTimer.OnTimeOut += new NodeRspTimer.OnTimeOutDelegate(NodeTimer_OnTimeOut);
            
            // Idle is the only state in which new commands start a flow.
            State = eState.Idle;
        }
		#endregion

		#region --- IsCommand ---
		/// <summary>
		/// Decides which messages are kept for later while a flow is waiting; everything else that
		/// reaches a waiting state's default branch is dropped. Replies such as
		/// Rsp_Data_DeleteConnection, timeouts and Cmd_Dev_CancelJob are not listed, so a late or
		/// unexpected one is discarded rather than replayed. For example, Cmd_Dev_Cancel queued
		/// during a setup waits until the setup flow returns to Idle.
		/// </summary>
		private bool IsCommand(Msg msg)
		{
			bool res = false;
			switch( msg.CommandID )		// change if a new command is started somewhere else than throu a message
			{
			case TscTypes.eCommandID.Cmd_Dev_Setup_CS:
			case TscTypes.eCommandID.Cmd_Dev_TermRqu:
			case TscTypes.eCommandID.Cmd_Dev_TermRqu_CS:
			case TscTypes.eCommandID.Cmd_Dev_Alert_CS:
			case TscTypes.eCommandID.Cmd_Dev_Cancel:
			case TscTypes.eCommandID.Cmd_Dev_CUT_Single_CS:
			case TscTypes.eCommandID.Cmd_TraceLevel:				// to set trace level
				res = true;
				break;

			default:
				res = false;
				break;
			}
			return res;
		}
		#endregion

		#region --- NodeTimer_OnTimeOut ---
		/// <summary>
		/// Runs on the timer's own callback, so it routes through ProcessMsg and blocks on the lock
		/// like any message. Only ConCS1_waiting_for_Node_response and
		/// AckCS_waiting_for_Node_response act on Rsp_Node_ResponseTimeout; Idle ignores it, and
		/// other states drop it because IsCommand rejects it.
		/// </summary>
		void NodeTimer_OnTimeOut()
		{
			Msg msg = new Msg(TscTypes.eCommandID.Rsp_Node_ResponseTimeout);
			ProcessMsg(msg);
		}
		#endregion
		#endregion

        #region --- public methods ---
		#region --- ProcessMsg (TscDeviceMsg) ---
		/// <summary>
		/// This job acts only on Msg objects; for decoded device messages it always reports "not
		/// finished".
		/// </summary>
		public override bool ProcessMsg( TscDeviceMsg decoded_msg, object original_msg)
		{
			return false;
		}
		#endregion

		#region --- ProcessMsg (Msg) ---
		/// <summary>
		/// Returns true only when this call (or a nested replay) brought the job to eState.end,
		/// meaning the job has released the device; otherwise false.
		/// </summary>
		public override bool ProcessMsg( Msg msg)
		{
			// Monitor locks are re-entrant in C#, so the nested ProcessMsg calls made by the queue
			// replay below and by Cancel run on the same thread without deadlocking.
			lock(ProcessMsgLock)
			{
				switch ( State )
				{
				// Idle starts a new flow. Messages in Idle are never queued; unknown ones fall to
				// the default and are ignored.
				case eState.Idle:
					switch ( msg.CommandID )
					{
					// The device asks for an outgoing connection, with msg.data holding the
					// dialled calling ID. current_seqNo is saved so that every later open response
					// in this flow echoes the device's request sequence.
					case TscTypes.eCommandID.Cmd_Dev_Setup_CS:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched, "ConCS1 Cmd_Dev_Setup_CS Gate:" + device_ref.device_properties.devicename + " SEQ=" + msg.seq, device_ref.device_properties.devicename, -1, 0);
						current_seqNo = msg.seq;

						// A canceled job sends nothing to the device here and simply stays Idle,
						// so the end check below can finish the job.
						if(JobCanceled == false)
						{
							// An empty dial string cannot be looked up, so the device is told to
							// try again later (response value 0) and no setup state is entered.
							if(msg.data != "")
							{
								// An inactive device gets the same "try again later" answer as an
								// empty dial string.
								if(device_ref.device_properties.active == true)
								{
									// If not yet connected, a lookup starts. If already connected,
									// the request is answered at once: established when it repeats
									// the stored calling ID, busy when it names another.
									if(device_ref.device_status.CS.connected == false)
									{
										// The raw string is stored, including any trailing part.
										// The repeat check further down compares msg.data against
										// this raw value, not against the trimmed t.
										device_ref.device_status.CS.RemoteCallingID = msg.data;
										string s = msg.data;
										string t = "";
										// t receives the prefix of the calling ID up to, but not
										// including, the first 0x7f or '!' character. Example:
										// "4711!9" gives "4711", "4711" with no terminator gives
										// "4711", and a string starting with 0x7f gives "". s[0]
										// is safe because the empty case was rejected above.
										if(s[0] != 0x7f)
										{
											int i = 0;
											bool done = false;
											while((done == false)&&(i < s.Length))
											{
												if((s[i] != 0x7f)&&(s[i] != '!'))
												{
													t = t + s[i];
													i++;
												}
												else
												{
													done = true;
												}
											}
										}
										else
										{
											t = "";
										}
										
										// Asks "DBCTRL" to find the gateway for the trimmed
										// number. Its answer, Rsp_DB_CS_Connect, is handled in
										// ConCS1_waiting_for_DB_response.
										Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_CS_GetDeviceNameByAlerter,JobID,null);
										snd.data = device_ref.device_properties.devicename;
										snd.data2 = t;
										Env.PostMsg(snd,"DBCTRL");

										// Marks the device as mid-setup in the shared status. The
										// Alert branch then refuses a parallel incoming call, and
										// Cancel in Idle queues a cancel instead of ending the
										// job.
										device_ref.device_status.CS.connect_inProgress = true;
										State = eState.ConCS1_waiting_for_DB_response;
									}										
									else 
									{
										// The same caller dialling again while connected is
										// confirmed rather than refused; this compares the raw
										// data stored at setup.
										if(device_ref.device_status.CS.RemoteCallingID == msg.data)
										{
											TscDeviceMsg_IptConnectionOpenResponse rsp_LL = new TscDeviceMsg_IptConnectionOpenResponse(current_seqNo);
											rsp_LL.response.val = 1; //Established (operation succeded)
											device_ref.SendMsg(rsp_LL);
											State = eState.Idle;
										}
										else
										{
											TscDeviceMsg_IptConnectionOpenResponse rsp_LL = new TscDeviceMsg_IptConnectionOpenResponse(current_seqNo);
											rsp_LL.response.val = 2; //Busy
											device_ref.SendMsg(rsp_LL);
											State = eState.Idle;
										}
									}
								}
								else
								{
									env.DevLogWrite(MyTraceLevel, eTLevel.Medium, eEventID.Circuit_Switched, "AlertCS deactivated Gate" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
									TscDeviceMsg_IptConnectionOpenResponse rsp_LL = new TscDeviceMsg_IptConnectionOpenResponse(current_seqNo);
									rsp_LL.response.val = 0;  //Try again later
									device_ref.SendMsg(rsp_LL);  

									State = eState.Idle;
								}
							}
							else
							{
								env.DevLogWrite(MyTraceLevel, eTLevel.Medium, eEventID.Circuit_Switched, "AlertCS dialstring empty Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
								TscDeviceMsg_IptConnectionOpenResponse rsp_LL = new TscDeviceMsg_IptConnectionOpenResponse(current_seqNo);
								rsp_LL.response.val = 0;  //Try again later
								device_ref.SendMsg(rsp_LL);  

								State = eState.Idle;
							}
						}
						else
						{
							State = eState.Idle;
						}
						break;

					// An incoming call relayed by the remote node. msg.obj must be an LL_CS_Info,
					// or the cast throws before any state changes.
					case TscTypes.eCommandID.Cmd_Dev_Alert_CS:
						LL_CS_Info LL_Info = (LL_CS_Info)(msg.obj);
						// DstGateName is set only here. The DiscCS and CutCS flows later use it in
						// log text and as the gateway name in Cmd_Data_DisConnectGateway.
						DstGateName = device_ref.device_properties.devicename;

						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched, "AckCS.Start Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						
							// The remote names are stored before the cancel and busy checks, so
							// every rejection reply below can address the caller.
							device_ref.device_status.CS.RemoteNodeName = LL_Info.Source_Node;
							device_ref.device_status.CS.RemoteGateName = LL_Info.Source_GateName;

							if(JobCanceled == false)
							{
								// An incoming call is accepted only when the device has neither an
								// established connection nor a setup in progress in either
								// direction.
								if((device_ref.device_status.CS.connected == false)&&(device_ref.device_status.CS.connect_inProgress == false)) //CS is also possible without LL
								{
									// If the LL link is down, the device itself must first open
									// the connection. If it is up, that step is skipped and the
									// flow goes straight to the database lookup in
									// AckCS_waiting_for_DB_response.
									if(device_ref.device_status.LL.connected == false)
									{
										// getNextSeqNo gives this request its own sequence; the
										// incoming call's number is passed on so the device sees
										// who is calling.
										TscDeviceMsg_IptConnectionOpenRequest setup_req_LL = new TscDeviceMsg_IptConnectionOpenRequest(device_ref.getNextSeqNo());
										setup_req_LL.number = LL_Info.CallingID;

										device_ref.device_status.CS.connect_inProgress = true;
										device_ref.SendMsg(setup_req_LL);
										// The returned timer is kept so that
										// Cmd_Dev_Setup_CS_Done, the device timeout or a cancel
										// can clear it in AckCS_waiting_for_device_response.
										ResponseTimer_ref = env.SetUpResponseTimeoutTimer(this.device_ref, this.JobID, 0, 30);  // Timeout-Überwachung 30sec

										State = eState.AckCS_waiting_for_device_response;
									}
									else
									{
										Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_CS_getAlertingDevice,JobID,null);
										snd.data = device_ref.device_properties.devicename;
										snd.data2 = device_ref.device_status.CS.RemoteGateName;
										Env.PostMsg(snd,"DBCTRL");

										State = eState.AckCS_waiting_for_DB_response;
									}
								}
								else
								{
									// A busy device answers the node with AlreadyConnected and its
									// current remote names and channel; the existing connection
									// and its flags are left unchanged.
									env.DevLogWrite(MyTraceLevel, eTLevel.Low, eEventID.Circuit_Switched, "!!! Cmd_Dev_Alert_CS already connected !!!:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

									LL_CS_Info value = new LL_CS_Info();
									value.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;	
									value.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
									value.Source_GateName		= this.device_ref.device_properties.devicename;		
									value.ChnNo					= this.device_ref.device_status.CS.ChnNo;

									value.status				= (int)eStates.AlreadyConnected;
									Msg msg_CS_rejected_AlreadyConnected = new Msg(TscTypes.eCommandID.Rsp_Dev_Alert_CS_Ack, value);
									Env.PostMsg(msg_CS_rejected_AlreadyConnected,"NCTRL");

									State = eState.Idle;
								}
							}
							else
							{
								// A canceled job answers the node immediately and clears both
								// connection flags, so no setup is left marked as pending on the
								// device.
								LL_CS_Info value = new LL_CS_Info();
								value.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;	
								value.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
								value.Source_GateName		= this.device_ref.device_properties.devicename;		
								value.ChnNo					= this.device_ref.device_status.CS.ChnNo;
								value.status				= (int)eStates.OK;

								Msg msg_CS_rejected = new Msg(TscTypes.eCommandID.Rsp_Dev_Alert_CS_Ack, value);
								Env.PostMsg(msg_CS_rejected,"NCTRL");

								device_ref.device_status.CS.connect_inProgress = false;
								device_ref.device_status.CS.connected = false;

								State = eState.Idle;
							}
						break;

					// The remote side ends the connection. msg.obj must be an LL_CS_Info; its
					// ChnNo is kept in the job's own ChnNo field, which only this branch writes
					// and reads.
					case TscTypes.eCommandID.Cmd_Dev_TermRqu:
						LL_CS_Info value_CS2 = (LL_CS_Info)msg.obj;
						ChnNo = value_CS2.ChnNo;

						// DstGateName holds whatever the last Cmd_Dev_Alert_CS branch set, so this
						// log shows that gate's name, not necessarily the device name.
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"DiscCS2 start Gate:" + DstGateName, DstGateName, -1, 0);

						if(this.device_ref != null)
						{
							this.device_ref.device_status.CS.disc_inProgress = true;
						}

						// The DeleteConnection request identifies the connection by CS family and
						// channel number. Node names are left empty and only the gate names from
						// the request are passed on.
						LL_CS_Info info = new LL_CS_Info();
						conresult info_cs = new conresult();
						info_cs.type	= (int)TscTypes.eConFamily.CS;
						info_cs.conid	= ChnNo;
						info_cs.obj		= info;

						info.Source_GateName		= value_CS2.Source_GateName;
						info.Source_Node			= "";
						info.Destination_GateName	= value_CS2.Destination_GateName;
						info.Destination_Node		= "";

						Msg msg_DisconnectionCS2 = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteConnection, JobID, info_cs);
						Env.PostMsg(msg_DisconnectionCS2,"DCTRL");

						// The reply, Rsp_Data_DeleteConnection, decides in
						// DiscCS2_waiting_for_Data_response whether the device also has to be told
						// to close.
						State = eState.DiscCS2_waiting_for_Data_response;
						break;

					// The device asks to close its connection. The sequence number is kept because
					// DiscCS1 (or the branch below) answers with a close response carrying it.
					case TscTypes.eCommandID.Cmd_Dev_TermRqu_CS:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"DiscCS1.Cmd_Dev_TermRqu Gate:" + device_ref.device_properties.devicename + " SEQ=" + msg.seq, device_ref.device_properties.devicename, -1, 0);
						current_seqNo = msg.seq;

							// For a live connection the lookup key is ChnNo masked to its low 24
							// bits. For example, ChnNo 0x12345678 gives 0x345678. The answer is
							// handled in DiscCS1_waiting_for_DB_response.
							if(this.device_ref.device_status.CS.connected == true)
							{
								Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_GetConnection_byObjID,
									JobID,
									((this.device_ref.device_status.CS.ChnNo) & (0xFFFFFFL)));
								snd.data = this.device_ref.device_properties.devicename;
								snd.data2 = "";
								Env.PostMsg(snd,"DBCTRL");

								device_ref.device_status.CS.disc_inProgress = true;
								State = eState.DiscCS1_waiting_for_DB_response;
							}
							else
							{
								if(device_ref.device_status.LL.connected == false) //nur bei trennung durch device bzw degraded und nicht bei trennung im Rahmen einer CS oder LL - Verbindung
								{
									// The close response goes out only to a logged-in device, and
									// not when the close came from a node going down.
									if(device_ref.device_status.LoggedIn == true)
									{
										if(device_ref.device_status.DisconectByNodeDown == false)
										{
											TscDeviceMsg_IptConnectionCloseResponse rsp_CS = new TscDeviceMsg_IptConnectionCloseResponse(current_seqNo);
											rsp_CS.response.val = 1;
											this.device_ref.device_status.CS.connected = false;
											device_ref.SendMsg(rsp_CS);
										}
									}
									// Reset in every case of this branch, so the flag suppresses
									// at most one close response.
									device_ref.device_status.DisconectByNodeDown = false;
									State = eState.Idle;
								}
								else
								{
									State = eState.Idle;
								}
							}
						break;

					// Normally replayed from CommandQueue after Cancel. It uses the same teardown
					// as a device close request when connected. A pending setup is undone by name
					// in the database.
					case TscTypes.eCommandID.Cmd_Dev_Cancel:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"DiscCS1.Cmd_Dev_TermRqu Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						// The cancel messages built in Cancel do not set a sequence; whatever
						// msg.seq holds becomes current_seqNo for any later close response.
						current_seqNo = msg.seq;

						if(this.device_ref.device_status.CS.connected == true)
						{
							Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_GetConnection_byObjID,
								JobID,
								((this.device_ref.device_status.CS.ChnNo) & (0xFFFFFFL)));
							snd.data = this.device_ref.device_properties.devicename;
							snd.data2 = "";
							Env.PostMsg(snd,"DBCTRL");

							device_ref.device_status.CS.disc_inProgress = true;
							State = eState.DiscCS1_waiting_for_DB_response;
						}
						else
						{
							// A setup still in progress has no channel yet, so the gateway pair is
							// released by name. ConCS1_waiting_for_DB_response_3 then clears all
							// three CS flags.
							if(this.device_ref.device_status.CS.connect_inProgress == true)
							{
								Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGatewaysByName,JobID,null);
								snd.data =  this.device_ref.device_properties.devicename;
								snd.data2 = this.device_ref.device_status.CS.RemoteGateName;
								Env.PostMsg(snd,"DBCTRL");

								device_ref.device_status.CS.disc_inProgress = true;
								State = eState.ConCS1_waiting_for_DB_response_3;
							}
							else
							{
								State = eState.Idle;
							}
						}
						break;

					case TscTypes.eCommandID.Cmd_Dev_CUT_Single_CS: // cut connection for setups on degraded LL
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Cmd_Dev_CUT_Single_CS Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						// Only a live connection can be cut; otherwise the command is a no-op.
						if(this.device_ref.device_status.CS.connected == true)
						{
							// With the LL link down, the device is told to close first (30-second
							// timer) and the database cleanup follows after its Cmd_Dev_TermRsp.
							// With LL up, the cleanup starts at once from the database lookup.
							if(this.device_ref.device_status.LL.connected == false)
							{	
								TscDeviceMsg_IptConnectionCloseRequest term_req_CS = new TscDeviceMsg_IptConnectionCloseRequest(device_ref.getNextSeqNo());
								device_ref.SendMsg(term_req_CS);
								ResponseTimer_ref = env.SetUpResponseTimeoutTimer(this.device_ref, this.JobID, 0, 30);  // Timeout-Überwachung 30sec
								device_ref.device_status.CS.disc_inProgress = true;
								State = eState.CutCS_waiting_for_device_response;
							}
							else
							{
								Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_GetConnection_byObjID,
									JobID,
									((this.device_ref.device_status.CS.ChnNo) & (0xFFFFFFL)));
								snd.data = this.device_ref.device_properties.devicename;
								snd.data2 = "";
								Env.PostMsg(snd,"DBCTRL");
 
								device_ref.device_status.CS.disc_inProgress = true;
								State = eState.CutCS_waiting_for_DB_response;
							}
						}
						else
						{
							State = eState.Idle;
						}

						break;

					// msg.obj must be a boxed int; unboxing any other type throws. The state does
					// not change, so this also works between flows.
					case TscTypes.eCommandID.Cmd_TraceLevel:
						MyTraceLevel = (int)msg.obj;
						break;

					default:
						break;
					}
					break;

				// Waits for the gateway lookup started by Cmd_Dev_Setup_CS. Queueable commands are
				// held until the flow ends.
				case eState.ConCS1_waiting_for_DB_response:
					switch ( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_DB_CS_Connect:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_DB_CS_Connect Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						
						result ret1 = new result();  // Rückgabe-Objekt bauen
						// msg.obj must be a result whose obj is a DeviceInformation; both casts
						// throw otherwise.
						ret1 = (result)msg.obj;
						DeviceInformation DeviceInfo = (DeviceInformation)ret1.obj;

						// The cancel flag is checked only after the reply arrives, because the
						// database request was already out when Cancel ran.
						if(JobCanceled == false)
						{
							if(DeviceInfo.status == ((int)eEntryStatus.HasEntry))  // call to a valid device under supervision?
							{
								// The lookup result becomes the remote side for the rest of the
								// flow; later messages to the node and to the database read these
								// fields.
								device_ref.device_status.CS.RemoteGateName = DeviceInfo.devicename; // Name des anderen Gate
								device_ref.device_status.CS.RemoteNodeName = DeviceInfo.ServingNode;

								LL_CS_Info LL_CS_Info = new LL_CS_Info();
								LL_CS_Info.Source_GateName = device_ref.device_properties.devicename;
								LL_CS_Info.Destination_GateName = DeviceInfo.devicename;
								LL_CS_Info.Destination_Node = DeviceInfo.ServingNode;
								LL_CS_Info.CallingID = device_ref.device_status.CS.RemoteCallingID;

								// Alerts the remote node. The callee's job handles this in its
								// Idle Cmd_Dev_Alert_CS branch and answers with
								// Rsp_Dev_Alert_CS_Ack.
								Msg msg_callnode = new Msg(TscTypes.eCommandID.Cmd_Dev_Alert_CS, LL_CS_Info);
								Env.PostMsg(msg_callnode,"NCTRL");

								// Started with 60000. If it expires before the ack arrives,
								// NodeTimer_OnTimeOut delivers Rsp_Node_ResponseTimeout to the
								// branch below.
								NodeTimer.Start(60000);
								State = eState.ConCS1_waiting_for_Node_response;
							}
							else
							{
								// No supervised gateway matches the number, so the device's open
								// request is refused and the setup flag is cleared without any
								// database cleanup.
								TscDeviceMsg_IptConnectionOpenResponse rsp_CS = new TscDeviceMsg_IptConnectionOpenResponse(current_seqNo);
								rsp_CS.response.val = 0;	//Callee unreachable
								device_ref.SendMsg(rsp_CS);  

								device_ref.device_status.CS.connect_inProgress = false;

								State = eState.Idle;
							}
						}
						else
						{
							// After a cancel, a found gateway pair must still be released by name.
							// ConCS1_waiting_for_DB_response_3 clears the flags once the database
							// confirms. The device gets no open response in this case.
							if(DeviceInfo.status == ((int)eEntryStatus.HasEntry))
							{
								Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGatewaysByName,JobID,null);
								snd.data =  device_ref.device_properties.devicename;
								snd.data2 = DeviceInfo.devicename;
								Env.PostMsg(snd,"DBCTRL");

								State = eState.ConCS1_waiting_for_DB_response_3;
							}
							else
							{
								this.device_ref.device_status.CS.connect_inProgress = false;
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

				// Waits for the called node's ack to the alert sent in
				// ConCS1_waiting_for_DB_response.
				case eState.ConCS1_waiting_for_Node_response:
					switch ( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_Dev_Alert_CS_Ack:
						// Stopped first. A timeout already blocked on the lock arrives after the
						// state has changed and is then dropped, because IsCommand rejects it.
						NodeTimer.Stop();
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_Dev_Alert_CS_Ack Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

						LL_CS_Info info_updated = (LL_CS_Info)msg.obj;
						// On OK the callee's channel number is adopted, and the database is asked
						// to start the connection between the two gate names echoed in the ack.
						if(info_updated.status == (int)TscTypes.eStates.OK)
						{
							device_ref.device_status.CS.ChnNo = info_updated.ChnNo;

							Msg msg_checkDB = new Msg(TscTypes.eCommandID.Cmd_Data_CS_startConnection,JobID,null);
							msg_checkDB.data = info_updated.Source_GateName;
							msg_checkDB.data2 = info_updated.Destination_GateName;
							Env.PostMsg(msg_checkDB,"DBCTRL");

							State = eState.ConCS1_waiting_for_DB_response_2;
						}
						else
						{
							// A logged-in device is refused. The gateway pair is then released,
							// passing the ack's destination as data and its source as data2.
							if(device_ref.device_status.LoggedIn == true)
							{
								TscDeviceMsg_IptConnectionOpenResponse rsp_LL = new TscDeviceMsg_IptConnectionOpenResponse(current_seqNo);
								rsp_LL.response.val = 0; //Callee unreachable
								device_ref.SendMsg(rsp_LL);  
							}

							Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGatewaysByName,JobID,null);
							snd.data =  info_updated.Destination_GateName;
							snd.data2 = info_updated.Source_GateName;
							Env.PostMsg(snd,"DBCTRL");
							State = eState.ConCS1_waiting_for_DB_response_3;
						}
						break;

					// No ack within the node timer. The device is refused, the node is told to
					// terminate, and the gateway pair is released by name. connect_inProgress is
					// cleared only when Rsp_DB_CS_Disc_ByName arrives.
					case TscTypes.eCommandID.Rsp_Node_ResponseTimeout:
						env.DevLogWrite(MyTraceLevel, eTLevel.Low, eEventID.Circuit_Switched,"ConCS1 Rsp_Node_ResponseTimeout Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

						if(device_ref.device_status.LoggedIn == true)
						{
							TscDeviceMsg_IptConnectionOpenResponse rsp_LL = new TscDeviceMsg_IptConnectionOpenResponse(current_seqNo);
							rsp_LL.response.val = 0;
							device_ref.SendMsg(rsp_LL);  						
						}

						LL_CS_Info value = new LL_CS_Info();
						value.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;
						value.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
						value.Source_GateName		= this.device_ref.device_properties.devicename;		
						value.ChnNo					= this.device_ref.device_status.CS.ChnNo;
						Msg msg_CS_rejected = new Msg(TscTypes.eCommandID.Cmd_Dev_TermRqu, value);
						Env.PostMsg(msg_CS_rejected,"NCTRL");


						device_ref.device_status.CS.disc_inProgress = false;
						device_ref.device_status.CS.connected = false;
						
						Msg snd1 = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGatewaysByName,JobID,null);
						snd1.data =  device_ref.device_properties.devicename;
						snd1.data2 = device_ref.device_status.CS.RemoteGateName;
						Env.PostMsg(snd1,"DBCTRL");

						State = eState.ConCS1_waiting_for_DB_response_3;
						break;

					// Sent by Cancel. This does the same cleanup as the timeout but sends no open
					// response to the device; the device's answer then comes from the
					// Cmd_Dev_Cancel that Cancel queued.
					case TscTypes.eCommandID.Cmd_Dev_CancelJob:
						NodeTimer.Stop();

						LL_CS_Info value2 = new LL_CS_Info();
						value2.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;
						value2.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
						value2.Source_GateName		= this.device_ref.device_properties.devicename;		
						value2.ChnNo					= this.device_ref.device_status.CS.ChnNo;

						Msg msg_CS_rejected2 = new Msg(TscTypes.eCommandID.Cmd_Dev_TermRqu, value2);
						Env.PostMsg(msg_CS_rejected2,"NCTRL");

						device_ref.device_status.CS.disc_inProgress = false;
						device_ref.device_status.CS.connected = false;
						
						Msg snd2 = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGatewaysByName,JobID,null);
						snd2.data =  device_ref.device_properties.devicename;
						snd2.data2 = device_ref.device_status.CS.RemoteGateName;
						Env.PostMsg(snd2,"DBCTRL");

						State = eState.ConCS1_waiting_for_DB_response_3;
						break;

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					}
					break;

				// Waits for the database to confirm the connection start requested after a
				// positive node ack.
				case eState.ConCS1_waiting_for_DB_response_2:
					switch ( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_Data_CS_startConnection:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_DB_CS_Connect2 Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						
						result ret2 = new result();  // Rückgabe-Objekt bauen
						ret2 = (result)msg.obj;
						DeviceInformation info_checkDB = (DeviceInformation)ret2.obj;

						// On success, "DCTRL" records the channel with both sides' gate and node
						// names; its Rsp_Data_SetChannel is awaited next.
						if(info_checkDB.status == ((int)eEntryStatus.HasEntry))  // call to a valid device under supervision?
						{
								LL_CS_Info cs = new LL_CS_Info();
								cs.ChnNo					= device_ref.device_status.CS.ChnNo;
								cs.Destination_Node			= device_ref.device_status.CS.RemoteNodeName;
								cs.Destination_GateName		= device_ref.device_status.CS.RemoteGateName;
								cs.Source_Node				= device_ref.device_properties.ServingNode;
								cs.Source_GateName			= device_ref.device_properties.devicename;


								Msg msg_ConnectionCS = new Msg(TscTypes.eCommandID.Cmd_Data_SetChannel, JobID, cs);
								msg_ConnectionCS.data = device_ref.device_properties.devicename;
								msg_ConnectionCS.data2 = device_ref.device_status.CS.RemoteNodeName;
								Env.PostMsg(msg_ConnectionCS,"DCTRL");

								State = eState.ConCS1_waiting_for_Data_response;
						}
						else
						{
							// On failure, three steps follow: the node gets
							// Cmd_Dev_Alert_CS_Ack_Rsp with AlreadyConnected, the device is
							// refused, and the gateway pair is released by name.
							LL_CS_Info LL_Info = new LL_CS_Info();
							LL_Info.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;
							LL_Info.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
							LL_Info.Source_GateName			= this.device_ref.device_properties.devicename;		
							LL_Info.ChnNo					= this.device_ref.device_status.CS.ChnNo;

							LL_Info.status				= (int)eStates.AlreadyConnected;
							Msg msg_CS_rejected = new Msg(TscTypes.eCommandID.Cmd_Dev_Alert_CS_Ack_Rsp, LL_Info);
							Env.PostMsg(msg_CS_rejected,"NCTRL");  

							TscDeviceMsg_IptConnectionOpenResponse rsp_CS = new TscDeviceMsg_IptConnectionOpenResponse(current_seqNo);
							rsp_CS.response.val = 0; //Callee unreachable
							device_ref.SendMsg(rsp_CS);  

							Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGatewaysByName,JobID,null);
							snd.data =  device_ref.device_properties.devicename;
							snd.data2 = info_checkDB.devicename;
							Env.PostMsg(snd,"DBCTRL");
							State = eState.ConCS1_waiting_for_DB_response_3;
						}
						break;

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					} 
					break;

				// Last step of an outgoing setup; the callee's job waits for the
				// Cmd_Dev_Alert_CS_Ack_Rsp sent from here in AckCS_waiting_for_Node_response.
				case eState.ConCS1_waiting_for_Data_response:
					switch ( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_Data_SetChannel:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_Data_SetChannel Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						
						result ret3 = new result();  // Rückgabe-Objekt bauen
						ret3 = (result)msg.obj;

						// The channel number is unboxed from ret3.obj, which must hold a boxed
						// long; an int would throw InvalidCastException.
						if(ret3.status == ((int)eEntryStatus.HasEntry))
						{
							device_ref.device_status.CS.ChnNo = (long)ret3.obj;

							LogEntry Log = new LogEntry();
							Log.EventID				= (int)eEventID.Notification;
							Log.GateName			= device_ref.device_properties.devicename;
							Log.GateStatus			= device_ref.device_properties.status;
							Log.TraceLevel			= (int)TscTypes.eTLevel.Highest;
							Log.Text				= ("Rsp_Data_SetChannel Gate:" + device_ref.device_properties.devicename);
							// Written with the device's configured trace level rather than
							// MyTraceLevel, so a Cmd_TraceLevel change does not affect this entry.
							env.DevWriteLog(device_ref.device_properties.trace, Log);

							TscDeviceMsg_IptConnectionOpenResponse rsp_LL = new TscDeviceMsg_IptConnectionOpenResponse(current_seqNo);
							rsp_LL.response.val = 1; //Established (operation succeded)
							device_ref.SendMsg(rsp_LL);  
							// The flags flip only after the device has been told the connection is
							// established, and before the node is told OK.
							device_ref.device_status.CS.connect_inProgress = false;
							device_ref.device_status.CS.connected = true;

							LL_CS_Info value = new LL_CS_Info();
							value.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;
							value.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
							value.Source_GateName		= this.device_ref.device_properties.devicename;		
							value.ChnNo					= this.device_ref.device_status.CS.ChnNo;
							value.status				= (int)eStates.OK;

							// With status OK, the callee's job returns to Idle. Any other status,
							// such as the SetChannelProblem below, makes the callee delete its
							// connection record.
							Msg msg_CS_accepted = new Msg(TscTypes.eCommandID.Cmd_Dev_Alert_CS_Ack_Rsp, value);
							Env.PostMsg(msg_CS_accepted,"NCTRL");    // Commands for Gate shall go to CallControl

							State = eState.Idle;
						}
						else
						{
							LL_CS_Info LL_Info = new LL_CS_Info();
							LL_Info.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;
							LL_Info.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
							LL_Info.Source_GateName		= this.device_ref.device_properties.devicename;		
							LL_Info.ChnNo					= this.device_ref.device_status.CS.ChnNo;
							LL_Info.status				= (int)eStates.SetChannelProblem;

							Msg msg_CS_rejected = new Msg(TscTypes.eCommandID.Cmd_Dev_Alert_CS_Ack_Rsp, LL_Info);
							Env.PostMsg(msg_CS_rejected,"NCTRL");    // Commands for Gate shall go to CallControl

							TscDeviceMsg_IptConnectionOpenResponse rsp_LL = new TscDeviceMsg_IptConnectionOpenResponse(current_seqNo);
							rsp_LL.response.val = 0; //Callee unreachable
							device_ref.SendMsg(rsp_LL);  

							Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGatewaysByName,JobID,null);
							snd.data =  device_ref.device_properties.devicename;
							snd.data2 = device_ref.device_status.CS.RemoteGateName;
							Env.PostMsg(snd,"DBCTRL");

							State = eState.ConCS1_waiting_for_DB_response_3;
						}
						break;

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					} 
					break;

				// Common end of every failed or canceled outgoing setup: once the database
				// confirms the release by name, all three CS flags are cleared.
				case eState.ConCS1_waiting_for_DB_response_3:
					switch ( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_DB_CS_Disc_ByName:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_DB_CS_Disc_ByName Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						device_ref.device_status.CS.connected = false;
						device_ref.device_status.CS.connect_inProgress = false;
						device_ref.device_status.CS.disc_inProgress = false;
						State = eState.Idle;
						break;

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					}
					break;

				// Waits for the device to report whether it opened the connection requested in the
				// Alert branch. The 30-second response timer is still running.
				case eState.AckCS_waiting_for_device_response:
					switch( msg.CommandID )
					{
					case TscTypes.eCommandID.Cmd_Dev_Setup_CS_Done:
						env.ClearResponseTimeoutTimer(this.ResponseTimer_ref);  

						// msg.obj must be a boxed int. Only 1 continues the setup; any other value
						// refuses the call with CallDenied and clears connect_inProgress.
						int status = (int)msg.obj;
						
						if(status == 1)
						{
							// The same database query the Alert branch sends directly when the LL
							// link is up; both paths meet in AckCS_waiting_for_DB_response.
							Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_CS_getAlertingDevice,JobID,null);
							snd.data =  this.device_ref.device_properties.devicename;
							snd.data2 = this.device_ref.device_status.CS.RemoteGateName;
							Env.PostMsg(snd,"DBCTRL");

							State = eState.AckCS_waiting_for_DB_response;
						}
						else
						{
							LL_CS_Info info = new LL_CS_Info();
							device_ref.device_status.CS.connect_inProgress = false;
							info.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;
							info.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
							info.Source_GateName		= this.device_ref.device_properties.devicename;		
							info.ChnNo					= this.device_ref.device_status.CS.ChnNo;

							info.status					= (int)TscTypes.eStates.CallDenied;
							Msg msg_CS_rejected = new Msg(TscTypes.eCommandID.Rsp_Dev_Alert_CS_Ack, info);
							Env.PostMsg(msg_CS_rejected,"NCTRL");

							State = eState.Idle;
						}
					break;
					
					// The device did not answer within the response timer. The node gets an ack
					// with status 1, and the gateway pair is released by name with the remote gate
					// as data. The device connection is then closed.
					case TscTypes.eCommandID.Rsp_Dev_ResponseTimeout:
						env.DevLogWrite(MyTraceLevel, eTLevel.Low, eEventID.Circuit_Switched,"AckCS Rsp_Dev_ResponseTimeout !!! Gate:" + DstGateName, DstGateName, -1, 0);
						env.ClearResponseTimeoutTimer(this.ResponseTimer_ref);  // timer is still running

						LL_CS_Info info2 = new LL_CS_Info();
						info2.Destination_GateName = this.device_ref.device_status.CS.RemoteGateName;
						info2.Destination_Node = this.device_ref.device_status.CS.RemoteNodeName;
						info2.Source_GateName = this.device_ref.device_properties.devicename;
						info2.ChnNo = this.device_ref.device_status.CS.ChnNo;

						info2.status = 1;
						Msg msg_CS_rejected2 = new Msg(TscTypes.eCommandID.Rsp_Dev_Alert_CS_Ack, info2);
						Env.PostMsg(msg_CS_rejected2,"NCTRL");


						Msg snd2 = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGatewaysByName,JobID,null);
						snd2.data =  this.device_ref.device_status.CS.RemoteGateName;
						snd2.data2 = device_ref.device_properties.devicename;
						Env.PostMsg(snd2,"DBCTRL");

						device_ref.device_status.CS.disc_inProgress = true;

						// ConCS1_waiting_for_DB_response_3 clears connect_inProgress and
						// disc_inProgress once Rsp_DB_CS_Disc_ByName arrives.
						State = eState.ConCS1_waiting_for_DB_response_3;

						this.device_ref.Close(); // Close and wait until degraded is still valid
						break;

					// Cancel reaches here after queueing Cmd_Dev_Cancel. connect_inProgress stays
					// set, so the replayed Cmd_Dev_Cancel in Idle takes its release-by-name path.
					// That path ends in ConCS1_waiting_for_DB_response_3, and the job ends there.
					case TscTypes.eCommandID.Cmd_Dev_CancelJob:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Cmd_Dev_Cancel !!! Gate:" + DstGateName, DstGateName, -1, 0);
						env.ClearResponseTimeoutTimer(this.ResponseTimer_ref);  

						LL_CS_Info info3 = new LL_CS_Info();
						info3.Destination_GateName = this.device_ref.device_status.CS.RemoteGateName;
						info3.Destination_Node = this.device_ref.device_status.CS.RemoteNodeName;
						info3.Source_GateName = this.device_ref.device_properties.devicename;
						info3.ChnNo = this.device_ref.device_status.CS.ChnNo;

						info3.status = (int)eStates.Cancel;
						Msg msg_CS_rejected3 = new Msg(TscTypes.eCommandID.Rsp_Dev_Alert_CS_Ack, info3);
						Env.PostMsg(msg_CS_rejected3,"NCTRL");

						State = eState.Idle;
						break;															
															 

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					}
					break;

				// Waits for the database to identify the alerting device for this incoming call.
				case eState.AckCS_waiting_for_DB_response:
					switch( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_DB_CS_getAlerter:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_DB_CS_getAlerter Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						// Here msg.obj is a conresult rather than a result, and its conid is
						// carried into the AddConnection request below.
						conresult set_result = (conresult)msg.obj;
						DeviceInformation DeviceInfo2 = (DeviceInformation)set_result.obj;

						if(DeviceInfo2.status == ((int)eEntryStatus.HasEntry))  // call to a valid device under supervision?
						{
							// The connection is registered in "DCTRL" with this device as source
							// and the caller as destination. Rsp_Data_NewChannel returns the
							// channel number.
							LL_CS_Info cs_rsp = new LL_CS_Info();
							conresult set_result2 = new conresult();
							set_result2.type	= (int)TscTypes.eConFamily.CS;
							set_result2.conid	= set_result.conid;
							set_result2.obj		= cs_rsp;

							cs_rsp.Source_GateName		= device_ref.device_properties.devicename;
							cs_rsp.Source_Node			= device_ref.device_properties.ServingNode;
							cs_rsp.Destination_GateName	= device_ref.device_status.CS.RemoteGateName;
							cs_rsp.Destination_Node		= device_ref.device_status.CS.RemoteNodeName;

							Msg msg2 = new Msg(TscTypes.eCommandID.Cmd_Data_AddConnection, JobID, set_result2);
							Env.PostMsg(msg2,"DCTRL");

							State = eState.AckCS_waiting_for_Data_response;
						}
						else
						{
								// If no alerter is found, the call is undone like a cut. With LL
								// down the device is told to close
								// (CutCS_waiting_for_device_response); with LL up the database
								// teardown starts from ChnNo masked to its low 24 bits.
								if(this.device_ref.device_status.LL.connected == false)
								{
									TscDeviceMsg_IptConnectionCloseRequest term_req_LL = new TscDeviceMsg_IptConnectionCloseRequest(device_ref.getNextSeqNo());
									device_ref.SendMsg(term_req_LL);
									ResponseTimer_ref = env.SetUpResponseTimeoutTimer(this.device_ref, this.JobID, 0, 30);  // Timeout-Überwachung 30sec
									this.device_ref.device_status.CS.connect_inProgress = false;

									this.device_ref.device_status.CS.disc_inProgress = true;
									State = eState.CutCS_waiting_for_device_response;
								}
								else
								{
									Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_GetConnection_byObjID, JobID,((this.device_ref.device_status.CS.ChnNo) & (0xFFFFFFL)));
									snd.data = this.device_ref.device_properties.devicename;
									snd.data2 = "";
									Env.PostMsg(snd,"DBCTRL");

									this.device_ref.device_status.CS.connect_inProgress = false;
									this.device_ref.device_status.CS.disc_inProgress = true;
									State = eState.CutCS_waiting_for_DB_response;
								}
						}
						break;

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					}
					break;

				// Waits for the channel number of the newly added incoming connection.
				case eState.AckCS_waiting_for_Data_response:
					switch( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_Data_NewChannel:
						result result_NewChannel = (result)msg.obj;
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_Data_NewChannel Gate:" + device_ref.device_properties.devicename + "status=" + result_NewChannel.status, device_ref.device_properties.devicename, -1, 0);
						
						if(result_NewChannel.status == ((int)eEntryStatus.HasEntry))
						{
							// msg.obj must be a boxed long. The value becomes the shared ChnNo
							// that later acks and teardown lookups use.
							device_ref.device_status.CS.ChnNo = (long)result_NewChannel.obj;

							LogEntry Log = new LogEntry();
							Log.EventID				= (int)eEventID.Notification;
							Log.GateName			= device_ref.device_properties.devicename;
							Log.GateStatus			= device_ref.device_properties.status;
							Log.TraceLevel			= (int)TscTypes.eTLevel.Highest;
							Log.Text				= "Rsp_Data_NewChannel Gate:" + device_ref.device_properties.devicename + "status=" + result_NewChannel.status;
							env.DevWriteLog(device_ref.device_properties.trace, Log);


							LL_CS_Info info = new LL_CS_Info();
							info.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;
							info.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
							info.Source_GateName		= this.device_ref.device_properties.devicename;		
							info.ChnNo					= this.device_ref.device_status.CS.ChnNo;
							info.status					= (int)eStates.OK;

							// Tells the calling node the call is accepted. Its job in
							// ConCS1_waiting_for_Node_response stores this ChnNo and continues its
							// setup.
							Msg msg_CS_accepted = new Msg(TscTypes.eCommandID.Rsp_Dev_Alert_CS_Ack, info);
							Env.PostMsg(msg_CS_accepted,"NCTRL");   

							// The device is marked connected before the caller's final
							// confirmation. A negative Cmd_Dev_Alert_CS_Ack_Rsp or a node timeout
							// undoes this in the next state.
							NodeTimer.Start(60000);
							device_ref.device_status.CS.connect_inProgress = false;
							device_ref.device_status.CS.connected = true;

							State = eState.AckCS_waiting_for_Node_response;
						}
						else
						{
							// A failed channel allocation is reported to the caller as
							// SetChannelProblem and the job returns to Idle without contacting the
							// device.
							LL_CS_Info info = new LL_CS_Info();
							info.Destination_GateName		= this.device_ref.device_status.CS.RemoteGateName;
							info.Destination_Node			= this.device_ref.device_status.CS.RemoteNodeName;	
							info.Source_GateName			= this.device_ref.device_properties.devicename;		
							info.ChnNo						= this.device_ref.device_status.CS.ChnNo;

							info.status						= (int)TscTypes.eStates.SetChannelProblem;
							Msg msg_CS_rejected = new Msg(TscTypes.eCommandID.Rsp_Dev_Alert_CS_Ack, info);
							Env.PostMsg(msg_CS_rejected,"NCTRL");

							State = eState.Idle;
						}
						break;

					default:
						if (IsCommand(msg))
							CommandQueue.Enqueue(msg);
						break;
					}
					break;

				// Waits for the caller's final confirmation, which its job sends from
				// ConCS1_waiting_for_Data_response.
				case eState.AckCS_waiting_for_Node_response:
					switch ( msg.CommandID )
					{
						case TscTypes.eCommandID.Cmd_Dev_Alert_CS_Ack_Rsp:
							NodeTimer.Stop();
							env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_Dev_Alert_CS_Ack_Rsp Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

							LL_CS_Info CS_info = (LL_CS_Info)msg.obj;
							// OK completes the incoming call. Any other status deletes the
							// connection record, and then the device is told to close in
							// AckCS_waiting_for_Data_response_2.
							if(CS_info.status == (int)eStates.OK)
							{
								State = eState.Idle;
							}
							else
							{
								LL_CS_Info cs_data = new LL_CS_Info();

								cs_data.Source_GateName				= device_ref.device_properties.devicename;
								cs_data.Source_Node					= "";
								cs_data.Destination_GateName		= this.device_ref.device_status.CS.RemoteGateName;
								cs_data.Destination_Node			= "";

								conresult info = new conresult();
								info.type	= (int)TscTypes.eConFamily.CS;
								info.conid	= device_ref.device_status.CS.ChnNo;
								info.obj	= cs_data;

								Msg msg_DisconnectionCS = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteConnection,JobID,info);
								Env.PostMsg(msg_DisconnectionCS,"DCTRL");

								State = eState.AckCS_waiting_for_Data_response_2;
							}

						break;

						// No confirmation before the node timer. Three requests go out: the
						// gateway pair is released by name, the node is told to terminate, and the
						// connection record is deleted.
						case TscTypes.eCommandID.Rsp_Node_ResponseTimeout:
							env.DevLogWrite(MyTraceLevel, eTLevel.Low, eEventID.Circuit_Switched,"AckCS Rsp_Node_ResponseTimeout Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);							

							Msg snd2 = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGatewaysByName,JobID,null);
							snd2.data =  device_ref.device_status.CS.RemoteGateName;
							snd2.data2 = device_ref.device_properties.devicename;
							Env.PostMsg(snd2,"DBCTRL");

							LL_CS_Info value = new LL_CS_Info();
							value.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;
							value.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
							value.Source_GateName		= this.device_ref.device_properties.devicename;		
							value.ChnNo					= this.device_ref.device_status.CS.ChnNo;
							Msg msg_CS_rejected = new Msg(TscTypes.eCommandID.Cmd_Dev_TermRqu, value);
							Env.PostMsg(msg_CS_rejected,"NCTRL");

							device_ref.device_status.CS.disc_inProgress = false;
							device_ref.device_status.CS.connected = false;

							LL_CS_Info cs_data2 = new LL_CS_Info();

							cs_data2.Source_GateName		= device_ref.device_properties.devicename;
							cs_data2.Source_Node			= "";
							cs_data2.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;
							cs_data2.Destination_Node		= "";

							conresult info2 = new conresult();
							info2.type		= (int)TscTypes.eConFamily.CS;
							info2.conid		= device_ref.device_status.CS.ChnNo;
							info2.obj		= cs_data2;

							// Only Rsp_Data_DeleteConnection is awaited next. A reply from
							// "DBCTRL" to the earlier release, if one comes, reaches the default
							// branch and is dropped because IsCommand rejects it.
							Msg msg_DisconnectionCS2 = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteConnection,JobID,info2);
							Env.PostMsg(msg_DisconnectionCS2,"DCTRL");

							State = eState.AckCS_waiting_for_Data_response_2;
						break;

						default:
							if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					}
					break;

				// Final step of a rejected incoming call: once the record is deleted, the device
				// is told to close. No response timer is set for that request.
				case eState.AckCS_waiting_for_Data_response_2:
					switch( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_Data_DeleteConnection:

						TscDeviceMsg_IptConnectionCloseRequest term_req_LL = new TscDeviceMsg_IptConnectionCloseRequest(device_ref.getNextSeqNo());
						device_ref.SendMsg(term_req_LL);
						State = eState.Idle;
						break;

					default:
						if (IsCommand(msg))
							CommandQueue.Enqueue(msg);
						break;
					}
					break;



				// Device-side close, step 1: the database has resolved the masked ChnNo to the
				// connection's two gates.
				case eState.DiscCS1_waiting_for_DB_response:
					switch ( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_Data_GetConnection_byObjID:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_DB_DiscCS1 Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						
						connection_info Gate_Info = new connection_info();  // Rückgabe-Objekt bauen
						// msg.obj must be a connection_info. Its conid, not the job's ChnNo,
						// identifies the record to delete.
						Gate_Info = (connection_info)msg.obj;
						DeviceInformation DeviceInfo_conn1 = Gate_Info.device1;
						DeviceInformation DeviceInfo_conn2 = Gate_Info.device2;

						// Both branches send the same DeleteConnection request and enter the same
						// state. device1's entry status decides nothing here.
						if(DeviceInfo_conn1.status == ((int)eEntryStatus.HasEntry))  // call to a valid device under supervision?
						{
							LL_CS_Info info = new LL_CS_Info();
							conresult info_cs = new conresult();
							info_cs.type	= (int)TscTypes.eConFamily.CS;
							info_cs.conid	= Gate_Info.conid;
							info_cs.obj		= info;
							
							info.Source_GateName		= DeviceInfo_conn1.devicename;
							info.Source_Node			= "";
							info.Destination_GateName	= DeviceInfo_conn2.devicename;
							info.Destination_Node		= "";
							
							Msg msg_DisconnectionCS = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteConnection,JobID,info_cs);
							Env.PostMsg(msg_DisconnectionCS,"DCTRL");

							State = eState.DiscCS1_waiting_for_Data_response;
						}
						else
						{
							LL_CS_Info info = new LL_CS_Info();
							conresult info_cs = new conresult();
							info_cs.type	= (int)TscTypes.eConFamily.CS;
							info_cs.conid	= Gate_Info.conid;
							info_cs.obj		= info;
							
							info.Source_GateName		= DeviceInfo_conn1.devicename;
							info.Source_Node			= "";
							info.Destination_GateName	= DeviceInfo_conn2.devicename;
							info.Destination_Node		= "";
							
							Msg msg_DisconnectionCS = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteConnection,JobID,info_cs);
							Env.PostMsg(msg_DisconnectionCS,"DCTRL");

							State = eState.DiscCS1_waiting_for_Data_response;
						}
						break;

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					} 
					break;

				// Device-side close, step 2: the connection record is gone and the gateway binding
				// is cleared next.
				case eState.DiscCS1_waiting_for_Data_response:
					switch ( msg.CommandID )
					{
						case TscTypes.eCommandID.Rsp_Data_DeleteConnection:
						bool delRes = false;
						// msg.obj must be a boxed bool. Its value is only logged; the flow
						// continues whether the delete succeeded or not.
						delRes = (bool)msg.obj;
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_Data_DeleteChannel CS1 Gate:" + device_ref.device_properties.devicename + "status=" + delRes, device_ref.device_properties.devicename, -1, 0);

						LogEntry Log = new LogEntry();
						Log.EventID				= (int)eEventID.Notification;
						Log.GateName			= device_ref.device_properties.devicename;
						Log.GateStatus			= device_ref.device_properties.status;
						Log.TraceLevel			= (int)TscTypes.eTLevel.Highest;
						Log.Text				= "Rsp_Data_DeleteChannel CS1 Gate:" + device_ref.device_properties.devicename + "status=" + delRes;
						env.DevWriteLog(device_ref.device_properties.trace, Log);

						// Keeps the low 56 bits of ChnNo. For example, 0x0100000000000005 becomes
						// 0x5. A value that fits in 56 bits passes through unchanged.
						long Id = this.device_ref.device_status.CS.ChnNo & 0xFFFFFFFFFFFFFFL; 
						Msg msg_DB_CS1_Clear_Conn = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGateway, JobID, Id);
						// Both name fields carry DstGateName, which only the Cmd_Dev_Alert_CS
						// branch sets.
						msg_DB_CS1_Clear_Conn.data = this.DstGateName;
						msg_DB_CS1_Clear_Conn.data2 = this.DstGateName;
						Env.PostMsg(msg_DB_CS1_Clear_Conn,"DBCTRL");
							
						State = eState.DiscCS1_waiting_for_DB_response_2;
						break;

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					} 
					break;

				// Device-side close, final step: the database has cleared the binding.
				case eState.DiscCS1_waiting_for_DB_response_2:
					switch ( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_DB_CS_Disc:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_DB_CS_Disc Gate:" + DstGateName, DstGateName, -1, 0);

						connection_info Gate_Info1 = new connection_info();  // Rückgabe-Objekt bauen
						Gate_Info1 = (connection_info)msg.obj;
						DeviceInformation DeviceInfo1 = Gate_Info1.device1;
						DeviceInformation DeviceInfo2 = Gate_Info1.device2;

						// The close response goes only to a logged-in device with the LL link
						// down, and it echoes current_seqNo from the Cmd_Dev_TermRqu_CS request.
						if((device_ref.device_status.LoggedIn == true)&&(device_ref.device_status.LL.connected == false))
						{
							TscDeviceMsg_IptConnectionCloseResponse rsp_CS = new TscDeviceMsg_IptConnectionCloseResponse(current_seqNo);
							rsp_CS.response.val = 1; 
							device_ref.SendMsg(rsp_CS);  
						}

						LL_CS_Info LL_Info = new LL_CS_Info();
						LL_Info.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;
						LL_Info.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
						LL_Info.Source_GateName			= this.device_ref.device_properties.devicename;		
						LL_Info.ChnNo					= this.device_ref.device_status.CS.ChnNo;

						// Tells the remote node to terminate its side; its job handles
						// Cmd_Dev_TermRqu in Idle and starts the DiscCS2 flow.
						Msg msg_CS_rejected = new Msg(TscTypes.eCommandID.Cmd_Dev_TermRqu, LL_Info); 
						Env.PostMsg(msg_CS_rejected,"NCTRL");
	
						device_ref.device_status.CS.disc_inProgress = false;
						device_ref.device_status.CS.connected = false;
							
						State = eState.Idle;
						break;

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					} 
					break;

				// Remote-initiated close, after the connection record is deleted.
				case eState.DiscCS2_waiting_for_Data_response:
					switch( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_Data_DeleteConnection:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_Data_DeleteChannel Gate:" + DstGateName, DstGateName, -1, 0);

						if(device_ref != null)
						{
							if(this.device_ref.device_status.LoggedIn == true)
							{
								if(device_ref.device_status.LL.connected == false)
								{
									// The device is told to close only if it is logged in, has no
									// LL link and still has the CS connection. CS.connected is
									// cleared at once, and disc_inProgress stays set until the
									// device answers or times out.
									if(device_ref.device_status.CS.connected == true)
									{
										TscDeviceMsg_IptConnectionCloseRequest term_req_LL = new TscDeviceMsg_IptConnectionCloseRequest(device_ref.getNextSeqNo());
										device_ref.SendMsg(term_req_LL);
										ResponseTimer_ref = env.SetUpResponseTimeoutTimer(this.device_ref, this.JobID, 0, 30);  // Timeout-Überwachung 30sec
										this.device_ref.device_status.CS.connected = false;

										State = eState.DiscCS2_waiting_for_device_response;
									}
									else
									{
										this.device_ref.device_status.CS.connected = false;
										this.device_ref.device_status.CS.disc_inProgress = false;

										State = eState.Idle;
									}
								}
								else
								{
									this.device_ref.device_status.CS.connected = false;
									this.device_ref.device_status.CS.disc_inProgress = false;

									State = eState.Idle;
								}
							}
							else
							{
								this.device_ref.device_status.CS.disc_inProgress = false;
								State = eState.Idle;
							}
						}
						else
						{
							State = eState.Idle;
						}
							break;

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					}
					break;

				// Waits for the device to confirm the close sent from
				// DiscCS2_waiting_for_Data_response. The 30-second response timer is running.
				case eState.DiscCS2_waiting_for_device_response:
					switch ( msg.CommandID )
					{
						case TscTypes.eCommandID.Cmd_Dev_TermRsp:
							env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_Dev_TermRsp Gate:" + DstGateName, DstGateName, -1, 0);
							env.ClearResponseTimeoutTimer(this.ResponseTimer_ref);  // timer is still running
							this.device_ref.device_status.CS.disc_inProgress = false;
							State = eState.Idle;
						break;

						case TscTypes.eCommandID.Rsp_Dev_ResponseTimeout:
							env.DevLogWrite(MyTraceLevel, eTLevel.Low, eEventID.Circuit_Switched,"DiscCS2 Rsp_Dev_ResponseTimeout !!! Gate:" + DstGateName, DstGateName, -1, 0);
							env.ClearResponseTimeoutTimer(this.ResponseTimer_ref);  // timer is still running
							// On timeout or cancel the device connection is closed, and the job
							// returns to Idle without a confirmation.
							this.device_ref.Close(); // Close and wait until degraded is still valid
							this.device_ref.device_status.CS.disc_inProgress = false;

							State = eState.Idle;
							break;

						case TscTypes.eCommandID.Cmd_Dev_CancelJob:
							env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"DiscCS2 Cmd_Dev_Cancel !!! Gate:" + DstGateName, DstGateName, -1, 0);
							env.ClearResponseTimeoutTimer(this.ResponseTimer_ref);  // timer is still running
							this.device_ref.Close(); // Close and wait until degraded is still valid
							this.device_ref.device_status.CS.disc_inProgress = false;

							State = eState.Idle;
							break;

						default:
							if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
							break;
					}
					break;

				// Waits for the device to confirm a cut. The request came from
				// Cmd_Dev_CUT_Single_CS or from a rejected incoming call in
				// AckCS_waiting_for_DB_response.
				case eState.CutCS_waiting_for_device_response:
					switch( msg.CommandID )
					{
					case TscTypes.eCommandID.Cmd_Dev_TermRsp:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_Dev_TermRsp CutCS Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

						env.ClearResponseTimeoutTimer(this.ResponseTimer_ref);  // timer is still running

						if(device_ref != null)
						{
							// If the device is still marked connected and logged in, the database
							// cleanup runs as in the LL-up cut. Otherwise the cut is complete and
							// the flags are cleared.
							if((device_ref.device_status.CS.connected == true)&&(this.device_ref.device_status.LoggedIn == true))
							{
								Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_GetConnection_byObjID,
									JobID,
									((this.device_ref.device_status.CS.ChnNo) & (0xFFFFFFL)));
								snd.data = this.device_ref.device_properties.devicename;
								snd.data2 = "";
								Env.PostMsg(snd,"DBCTRL");

								State = eState.CutCS_waiting_for_DB_response;
							}
							else
							{
								device_ref.device_status.CS.connected = false;
								device_ref.device_status.CS.disc_inProgress = false;
								State = eState.Idle;
							}
						}
						else
						{
							device_ref.device_status.CS.disc_inProgress = false;
							State = eState.Idle;
						}
					break;

					case TscTypes.eCommandID.Rsp_Dev_ResponseTimeout:
						env.DevLogWrite(MyTraceLevel, eTLevel.Low, eEventID.Circuit_Switched,"CutCS Rsp_Dev_ResponseTimeout !!! Gate:" + DstGateName, DstGateName, -1, 0);
						env.ClearResponseTimeoutTimer(this.ResponseTimer_ref);  // timer is still running
						this.device_ref.Close(); // Close and wait until degraded is still valid
						this.device_ref.device_status.CS.disc_inProgress = false;

						State = eState.Idle;
						break;

					default:
						if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					}
					break;

				// Cut step after the database lookup. This matches DiscCS1_waiting_for_DB_response
				// but continues in the CutCS states, whose cleanup depends on DisconectByNodeDown.
				case eState.CutCS_waiting_for_DB_response:
					switch ( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_Data_GetConnection_byObjID:
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_DB CutCS Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						
						connection_info Gate_Info = new connection_info();  // Rückgabe-Objekt bauen
						Gate_Info = (connection_info)msg.obj;
						DeviceInformation DeviceInfo_conn1 = Gate_Info.device1;
						DeviceInformation DeviceInfo_conn2 = Gate_Info.device2;

						// Both branches send the same DeleteConnection request; device1's entry
						// status only affects which path is taken, not the message.
						if(DeviceInfo_conn1.status == ((int)eEntryStatus.HasEntry))  // call to a valid device under supervision?
						{
							LL_CS_Info info = new LL_CS_Info();
							conresult info_cs = new conresult();
							info_cs.type	= (int)TscTypes.eConFamily.CS;
							info_cs.conid	= Gate_Info.conid;
							info_cs.obj		= info;
							
							info.Source_GateName		= DeviceInfo_conn1.devicename;
							info.Source_Node			= "";
							info.Destination_GateName	= DeviceInfo_conn2.devicename;
							info.Destination_Node		= "";
							
							Msg msg_DisconnectionCS = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteConnection,JobID,info_cs);
							Env.PostMsg(msg_DisconnectionCS,"DCTRL");

							State = eState.CutCS_waiting_for_Data_response;
						}
						else
						{
							LL_CS_Info info = new LL_CS_Info();
							conresult info_cs = new conresult();
							info_cs.type	= (int)TscTypes.eConFamily.CS;
							info_cs.conid	= Gate_Info.conid;
							info_cs.obj		= info;
							
							info.Source_GateName		= DeviceInfo_conn1.devicename;
							info.Source_Node			= "";
							info.Destination_GateName	= DeviceInfo_conn2.devicename;
							info.Destination_Node		= "";
							
							Msg msg_DisconnectionCS = new Msg(TscTypes.eCommandID.Cmd_Data_DeleteConnection,JobID,info_cs);
							Env.PostMsg(msg_DisconnectionCS,"DCTRL");

							State = eState.CutCS_waiting_for_Data_response;
						}
					    break;

						default:
							if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					} 
					break;

				// Cut step after the connection record is deleted. It chooses how the database
				// binding is released.
				case eState.CutCS_waiting_for_Data_response:
					switch ( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_Data_DeleteConnection:
						bool delRes2 = false;
						// msg.obj must be a boxed bool. It is only logged.
						delRes2 = (bool)msg.obj;
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_Data_DeleteChannel CutCS Gate:" + device_ref.device_properties.devicename + "status=" + delRes2, device_ref.device_properties.devicename, -1, 0);

						LogEntry Log = new LogEntry();
						Log.EventID				= (int)eEventID.Notification;
						Log.GateName			= device_ref.device_properties.devicename;
						Log.GateStatus			= device_ref.device_properties.status;
						Log.TraceLevel			= (int)TscTypes.eTLevel.Highest;
						Log.Text				= "Rsp_Data_DeleteChannel CS1 Gate:" + device_ref.device_properties.devicename + "status=" + delRes2;
						env.DevWriteLog(device_ref.device_properties.trace, Log);

						// Normally the binding is cleared by channel: ChnNo is masked to 56 bits
						// and DstGateName goes in both name fields. After a node-down disconnect,
						// the gateway pair is released by name instead.
						if(device_ref.device_status.DisconectByNodeDown == false)
						{
							long Id = this.device_ref.device_status.CS.ChnNo & 0xFFFFFFFFFFFFFFL; 
							Msg msg_DB_Cut_CS1_Clear_Conn = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGateway, JobID, Id);
							msg_DB_Cut_CS1_Clear_Conn.data = this.DstGateName;
							msg_DB_Cut_CS1_Clear_Conn.data2 = this.DstGateName;
							Env.PostMsg(msg_DB_Cut_CS1_Clear_Conn,"DBCTRL");
						}
							
						else
						{
						Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_DisConnectGatewaysByName,
								JobID,null);
						// RemoteCallingID is filled by the outgoing-setup branch, and that flow
						// releases by name with the device name first. Without one, the remote
						// gate goes first, as in the incoming-call flows.
						if(device_ref.device_status.CS.RemoteCallingID != "")
						{
								snd.data = this.device_ref.device_properties.devicename;
								snd.data2 = this.device_ref.device_status.CS.RemoteGateName;
						}
						else
						{
							snd.data = this.device_ref.device_status.CS.RemoteGateName;
							snd.data2 = this.device_ref.device_properties.devicename;
						}
						Env.PostMsg(snd,"DBCTRL");
						}


						// The next state accepts both Rsp_DB_CS_Disc and Rsp_DB_CS_Disc_ByName,
						// matching the two kinds of release request sent above.
						State = eState.CutCS_waiting_for_DB_response_2;
						break;

						default:
							if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					}
					break;

				case eState.CutCS_waiting_for_DB_response_2:
					switch ( msg.CommandID )
					{
					case TscTypes.eCommandID.Rsp_DB_CS_Disc:
						case TscTypes.eCommandID.Rsp_DB_CS_Disc_ByName:
						// Only the log text differs between the two replies; the handling below is
						// the same.
						if(msg.CommandID == TscTypes.eCommandID.Rsp_DB_CS_Disc)
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_DB_CS_Disc CutCS Gate:" + DstGateName, DstGateName, -1, 0);
						else if(msg.CommandID == TscTypes.eCommandID.Rsp_DB_CS_Disc_ByName)
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"Rsp_DB_CS_Disc_ByName CutCS Gate:" + DstGateName, DstGateName, -1, 0);

						connection_info Gate_Info1 = new connection_info();  // Rückgabe-Objekt bauen
						Gate_Info1 = (connection_info)msg.obj;
						DeviceInformation DeviceInfo1 = Gate_Info1.device1;
						DeviceInformation DeviceInfo2 = Gate_Info1.device2;

							LL_CS_Info LL_Info = new LL_CS_Info();
							LL_Info.Destination_GateName	= this.device_ref.device_status.CS.RemoteGateName;	
							LL_Info.Destination_Node		= this.device_ref.device_status.CS.RemoteNodeName;	
							LL_Info.Source_GateName		= this.device_ref.device_properties.devicename;		
							LL_Info.ChnNo					= this.device_ref.device_status.CS.ChnNo;

							// The remote node is told to terminate, and then all three CS flags
							// are cleared, whichever release path ran.
							Msg msg_CS_rejected = new Msg(TscTypes.eCommandID.Cmd_Dev_TermRqu, LL_Info); 
							Env.PostMsg(msg_CS_rejected,"NCTRL");

							this.device_ref.device_status.CS.connect_inProgress = false;
							this.device_ref.device_status.CS.connected = false;
							this.device_ref.device_status.CS.disc_inProgress = false;
							State = eState.Idle;
						break;

						default:
							if (IsCommand(msg))
								CommandQueue.Enqueue(msg);
						break;
					}
					break;


				// eState.end has no case of its own, so any message processed after the job ended
				// reaches this branch.
				default:
					env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"DeviceJob_CS unkown state", device_ref.device_properties.devicename, -1, 0);
					break;
				} ;

				// Replays one queued command whenever the job is back in Idle. The nested
				// ProcessMsg replays the next one in turn, so the queue drains until a command
				// starts a new flow or the queue is empty. queueRes records whether a nested call
				// already ended the job.
				bool queueRes = false;
				if(State == eState.Idle)
				{
					if(CommandQueue.Count > 0)
					{
						Msg queueMsg = CommandQueue.Dequeue();
						env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched,"ProcessMsg from Queue Gate:" + device_ref.device_properties.devicename + "Msg:" + queueMsg.CommandID, device_ref.device_properties.devicename, -1, 0);
						queueRes = ProcessMsg(queueMsg);
					}
					// A canceled job ends as soon as it is Idle with nothing pending.
					if((State == eState.Idle)&&(this.JobCanceled == true))
					{
						this.State = eState.end;
					}
					// A job without a device cannot run a flow, so it ends at the first Idle.
					if((State == eState.Idle)&&(this.device_ref == null))
					{
						this.State = eState.end;
					}
				}

				if(State == eState.end)
				{
					if(device_ref != null)
					{
						// Detaches the job from the device by zeroing CS.JobID.
						this.device_ref.device_status.CS.JobID = 0;
						// When a nested replay already ended the job, it made this report itself;
						// checking queueRes prevents a second JobCancelDone for the same cancel.
						if((JobCanceled == true)&&(queueRes == false))
						{
							env.JobCancelDone(this.device_ref);
						}
					}
					return true;
				}

			}

			return false;
		}
		#endregion

		#region --- Cancel ---
		/// <summary>
		/// Returns true only when the job reached eState.end during this call. Otherwise the job
		/// finishes later in ProcessMsg, which then reports JobCancelDone.
		/// </summary>
		public override bool Cancel()
		{
			lock(ProcessMsgLock)
			{
			// Set before anything else so that every nested ProcessMsg call sees the cancel. This
			// affects the Setup and Alert checks, the ConCS1 DB reply and the end conditions.
			this.JobCanceled = true;
			bool queueRes = false;
			bool res = false;

			switch ( State )
			{
			case eState.Idle:
				// A live connection is torn down through the database cut path directly, without
				// asking the device to close first.
				if(device_ref.device_status.CS.connected == true)
				{
					env.DevLogWrite(MyTraceLevel, eTLevel.Highest, eEventID.Circuit_Switched, "CS Job Cancel in Idle Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
					Msg snd = new Msg(TscTypes.eCommandID.Cmd_Data_GetConnection_byObjID,
						JobID,
						((this.device_ref.device_status.CS.ChnNo) & (0xFFFFFFL)));
					snd.data = this.device_ref.device_properties.devicename;
					snd.data2 = "";
					Env.PostMsg(snd,"DBCTRL");

					State = eState.CutCS_waiting_for_DB_response;
				}
				else if(device_ref.device_status.CS.connect_inProgress == true)
				{
					// A setup in progress is undone by Cmd_Dev_Cancel. Because State is Idle, the
					// replay step just below dequeues it immediately.
					Msg cancelCommand = new Msg(TscTypes.eCommandID.Cmd_Dev_Cancel, JobID, device_ref.device_status.CS.ChnNo);
					CommandQueue.Enqueue(cancelCommand);
				}
				else
				{
					this.State = eState.end;
				}
				break;

			// A flow is running. The cancel command is queued for when the flow returns to Idle,
			// and Cmd_Dev_CancelJob is sent at once. Only ConCS1_waiting_for_Node_response,
			// AckCS_waiting_for_device_response and DiscCS2_waiting_for_device_response act on it.
			// Other states drop it, so their flow first runs to completion.
			default:																			// Job is somewhere instanciated --> finish it first
				Msg cancelCommand2 = new Msg(TscTypes.eCommandID.Cmd_Dev_Cancel, JobID, device_ref.device_status.CS.ChnNo);  
				CommandQueue.Enqueue(cancelCommand2);
				
				Msg msg = new Msg(TscTypes.eCommandID.Cmd_Dev_CancelJob, JobID, null);
				// res is true if this nested call already ended the job. In that case the
				// job-cancel report was made there and is skipped below.
				res = ProcessMsg(msg);
				break;
			} ;

			// Same replay and end check as at the end of ProcessMsg. It covers the Idle cases
			// above, which do not pass through ProcessMsg.
			if(State == eState.Idle)
			{
				if(CommandQueue.Count > 0)
				{
					Msg queueMsg = CommandQueue.Dequeue();
					queueRes = ProcessMsg(queueMsg);
				}
				if((State == eState.Idle)&&(this.JobCanceled == true))
				{
					this.State = eState.end;
				}
				if((State == eState.Idle)&&(this.device_ref == null))
				{
					this.State = eState.end;
				}
			}
            
			if(State == eState.end)
			{
				if(device_ref != null)
				{
					this.device_ref.device_status.CS.JobID = 0;
					// Reports the cancel only when no nested call has already done so.
					if((queueRes == false)&&(res == false))
					{
						env.JobCancelDone(this.device_ref);
					}
				}
				return true;
			}
			return false;
			}
		}
		#endregion
        #endregion

        #region --- private Types ---
        /// <summary>
        /// The prefixes group the flows. ConCS1 is an outgoing setup requested by the device, and
        /// AckCS an incoming call alerted by a node. DiscCS1 is a close requested by the device,
        /// DiscCS2 a close requested by the remote side, and CutCS a forced cut. The numeric
        /// suffixes order the waits within a flow.
        /// </summary>
        private enum eState
        {
			Idle,
			ConCS1_waiting_for_DB_response,
			ConCS1_waiting_for_Node_response,
			ConCS1_waiting_for_DB_response_2,
			ConCS1_waiting_for_Data_response,
			ConCS1_waiting_for_DB_response_3,
			AckCS_waiting_for_device_response,
			AckCS_waiting_for_DB_response,
			AckCS_waiting_for_Data_response,
			AckCS_waiting_for_Node_response,
			AckCS_waiting_for_Data_response_2,
			DiscCS1_waiting_for_DB_response,
			DiscCS1_waiting_for_Data_response,
			DiscCS1_waiting_for_DB_response_2,
			DiscCS2_waiting_for_Data_response,
			DiscCS2_waiting_for_device_response,
			CutCS_waiting_for_device_response,
			CutCS_waiting_for_DB_response,
			CutCS_waiting_for_Data_response,
			CutCS_waiting_for_DB_response_2,
			/// <summary>
			/// Terminal state; ProcessMsg and Cancel return true once it is reached.
			/// </summary>
			end,
		}

        #endregion


        #region --- private Properties ---
        /// <summary>
        /// Written only in the constructor and under ProcessMsgLock.
        /// </summary>
        private eState                          State;
		private int								MyTraceLevel;
		private string							DstGateName = "";
		/// <summary>
		/// Guards every state change. It is protected, so derived types can lock on it as well.
		/// </summary>
		protected object                        ProcessMsgLock = new object();
		/// <summary>
		/// Written and read only by the Cmd_Dev_TermRqu branch; every other flow uses the device's
		/// CS.ChnNo.
		/// </summary>
		private long							ChnNo;

        /// <summary>
        /// The sequence number of the device request being answered. Open and close responses echo
        /// it.
        /// </summary>
        byte                                  current_seqNo;
		/// <summary>
		/// FIFO of commands that arrived while a flow was waiting, plus the cancel commands from
		/// Cancel. It is drained only when State is Idle.
		/// </summary>
		private System.Collections.Generic.Queue<TSC3.lib.io.Msg> CommandQueue = new System.Collections.Generic.Queue<TSC3.lib.io.Msg>();
		/// <summary>
		/// Handle to the 30-second device response timer; the device-response states pass it to
		/// ClearResponseTimeoutTimer.
		/// </summary>
		private ResponseTimer                 ResponseTimer_ref = null;
		/// <summary>
		/// Watches for the remote node's answer in the two node-wait states. Its expiry becomes
		/// Rsp_Node_ResponseTimeout.
		/// </summary>
		private NodeRspTimer                  NodeTimer = new NodeRspTimer();
		/// <summary>
		/// Set only by Cancel and never reset, so once set, the job ends at its next Idle.
		/// </summary>
		private bool							JobCanceled;
		TscDevice								device_ref;
		TscDeviceController 					env;
        #endregion
    }
}
