/*
 * Runs circuit-switched call handling for one device as a message-driven state machine. The
 * controller feeds messages into ProcessMsg, which acts on the current State and on the device's
 * CS flags (connected, connect_inProgress, disc_inProgress). It then advances by posting requests
 * to "DBCTRL", "DCTRL" and "NCTRL", or by sending messages straight to the device, and waits in a
 * named state for the matching reply. Commands that arrive while a flow is waiting are queued and
 * replayed once the job is back in Idle. Cancel marks the job and steers it towards the end state,
 * at which point ProcessMsg or Cancel returns true.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using TSC3.lib.io;
using TscTypes;

namespace TSC3
{
	/// <summary>
	///	implementation of a device job that processes everything needed to deal with
	///	circuit-switched calls
	/// </summary>
	internal class DeviceJob_CS : DeviceJob
	{
		/// <summary>
		/// Binds the job to one device and to the controller that created it. The trace level is
		/// read from the device here and changes afterwards only through a TscDeviceJob_TraceLevel
		/// command. The node timer's timeout is wired back into ProcessMsg, and the job starts in
		/// Idle.
		/// </summary>
		public DeviceJob_CS(UInt64 id, MsgNode env_, TscDevice device)
			: base(id, env_)
		{
			device_ref = device;
			// The job calls controller-specific members such as DevLogWrite, the response timers
			// and JobCancelDone, so env_ must be a TscDeviceController; any other MsgNode makes
			// this cast throw InvalidCastException.
			env = (TscDeviceController)env_;

			if (device_ref != null)
			{
				MyTraceLevel = device_ref.device_properties.trace;
			}
			else
			{
				// A null device gets trace level 0. ProcessMsg then moves the job straight to end
				// as soon as it reaches Idle, but many handlers dereference device_ref before that
				// check.
				MyTraceLevel = 0;
			}

			// The node timer is started with 60000 in ConCS1_waiting_for_Node_response and in
			// AckCS_waiting_for_Node_response. Its timeout reaches ProcessMsg as
			// Rsp_Node_ResponseTimeout, which only those two states handle; every other state
			// drops it.
			NodeTimer.OnTimeOut += new NodeRspTimer.OnTimeOutDelegate(NodeTimer_OnTimeOut);

			State = eState.Idle;
		}

		//--------------------------------- implementation --------------------------------

		/// <summary>
		///  processes a device messge
		/// </summary>
		/// <param name="decoded_msg">the msg for the device</param>
		/// <param name="original_msg">the original sip msg</param>
		/// <returns>true if the job should end</returns>
		public override bool ProcessMsg(TSC3.Device.TscDeviceMsg decoded_msg, object original_msg)
		{
			// This overload for decoded device messages does no processing and returns false, so a
			// message arriving here never ends the job.
			return false;
		}
		/// <summary>
		///  processes a message from within the TscDeviceController
		/// </summary>
		/// <param name="msg">the msg for the device</param>
		/// <returns>true if the job should end</returns>
		public override bool ProcessMsg(Msg msg)
		{
			// ProcessMsg, Cancel and the node-timer callback all take this lock, so at most one
			// message is handled at a time. A C# lock is re-entrant for the owning thread, so the
			// recursive ProcessMsg calls made below for queued commands, and the one made from
			// Cancel, do not deadlock.
			lock (ProcessMsgLock)
			{
				// Each non-Idle state accepts only the reply it is waiting for. Its default branch
				// queues any command and silently drops every other message, including late
				// replies and timeouts.
				switch (State)
				{
					// Idle is the only state that starts a new flow. Commands arriving here are
					// acted on at once; any other message is ignored.
					case eState.Idle:
						switch (msg.CommandID)
						{
							//------------------------------------------------
							case eCommandID.Cmd_Dev_Setup_CS:

								// Calling side of a call set-up: msg.data carries the number
								// dialled by this device. The request is refused with a CONNRSP
								// code when it is empty, when the device is deactivated, or when
								// the device already has a call.
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"ConCS1 Cmd_Dev_Setup_CS Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
								// On a cancelled job nothing is sent. The state stays Idle, and
								// the checks after the switch then turn Idle plus JobCanceled into
								// end.
								if (JobCanceled == false)
								{
									// Only the exact empty string takes the "dialstring empty"
									// branch. A null data value differs from "" and so goes on to
									// the activity check.
									if (msg.data != "")
									{
										if (device_ref.device_properties.active)
										{
											if (device_ref.device_status.CS.connected == false)
											{
												// The dialled number is kept in the device status
												// because the Node alert built in
												// ConCS1_waiting_for_DB_response reads CallingID
												// from there. The CutCS path also reads it to decide
												// the order of the names in Disc_ByName.
												device_ref.device_status.CS.RemoteCallingID = msg.data;
												Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_GetInfoByName, JobID, null);
												msg_to_send.data = device_ref.device_properties.devicename;
												msg_to_send.data2 = msg.data;
												// The database resolves the dialled number into the
												// target device and its serving node.
												// connect_inProgress is raised before waiting so
												// that an incoming Cmd_Dev_Alert_CS in the meantime
												// is refused as busy.
												Env.PostMsg(msg_to_send, "DBCTRL");
												device_ref.device_status.CS.connect_inProgress = true;
												State = eState.ConCS1_waiting_for_DB_response;
											}
											else // --> already connected to the calling device
											{
												// A repeated set-up for the same number is answered
												// as a success (1) without contacting anyone. A
												// different number gets code 2, and the existing
												// call is left untouched.
												if (device_ref.device_status.CS.RemoteCallingID == msg.data)
												{
													TSC3.Device.TscDeviceMsg_CONNRSP msg_to_send = new TSC3.Device.TscDeviceMsg_CONNRSP();
													msg_to_send.response.val = 1;		// call succeeded
													device_ref.SendMsg(msg_to_send);

													State = eState.Idle;
												}
												else // actually this could never be the case as the other device can make only a single call
												{
													TSC3.Device.TscDeviceMsg_CONNRSP msg_to_send = new TSC3.Device.TscDeviceMsg_CONNRSP();
													msg_to_send.response.val = 2;	// another call has been established for the device
													device_ref.SendMsg(msg_to_send);

													State = eState.Idle;
												}
											}
										}
										else
										{
											env.DevLogWrite(MyTraceLevel, eTLevel.Info, eEventID.ContController,
												"AlertCS deactivated Gate" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

											TSC3.Device.TscDeviceMsg_CONNRSP msg_to_send = new TSC3.Device.TscDeviceMsg_CONNRSP();
											msg_to_send.response.val = 3;	// call not possible (device deactivated)
											device_ref.SendMsg(msg_to_send);

											State = eState.Idle;
										}
									}
									else
									{
										env.DevLogWrite(MyTraceLevel, eTLevel.Info, eEventID.ContController,
											"AlertCS dialstring empty Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
										TSC3.Device.TscDeviceMsg_CONNRSP msg_to_send = new TSC3.Device.TscDeviceMsg_CONNRSP();
										msg_to_send.response.val = 4;	// call not possible
										device_ref.SendMsg(msg_to_send);

										State = eState.Idle;
									}
								}
								else
								{
									State = eState.Idle;
								}
								break;
							//--------------------------------------------
							case eCommandID.Cmd_Dev_Alert_CS:

								// Answering side: a remote node alerts this device on behalf of a
								// caller. DstGateName is set only here and is then used in later
								// log lines and in the DisconnectSuccessful requests of DiscCS1
								// and CutCS.
								TscTypes.LL_CS_Info cs_info = (TscTypes.LL_CS_Info)msg.obj;
								DstGateName = device_ref.device_properties.devicename;

								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"AckCS.Start Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
								// The remote names are stored only when the device is free; the
								// refusal ack addresses the caller from the alert itself.
								if (device_ref.device_status.CS.connected == false &&
									device_ref.device_status.CS.connect_inProgress == false)
								{
									device_ref.device_status.CS.RemoteNodeName = cs_info.Source_Node;
									device_ref.device_status.CS.RemoteGateName = cs_info.Source_GateName;
								}
								if (JobCanceled == false)
								{
									// A device that is already connected or still connecting is
									// treated as busy. That is reported back to the caller's node
									// with status 4, using the names taken from the alert itself.
									if (device_ref.device_status.CS.connected == false &&
										device_ref.device_status.CS.connect_inProgress == false)
									{
										// With no LL call, the device is asked to accept the call
										// through CONNRQU, and a 30 response timer guards the
										// reply. If an LL call is active, the device is not asked:
										// the flow jumps straight to the database step that
										// normally follows a successful device reply.
										if (device_ref.device_status.LL.connected == false)
										{
											TSC3.Device.TscDeviceMsg_CONNRQU msg_to_send = new TSC3.Device.TscDeviceMsg_CONNRQU();
											msg_to_send.PhoneNumber = cs_info.CallingID;

											device_ref.device_status.CS.connect_inProgress = true;

											device_ref.SendMsg(msg_to_send);
											// The timer handle is kept so that each reply or
											// timeout case in AckCS_waiting_for_device_response
											// can clear it through ClearResponseTimeoutTimer.
											ResponseTimer_ref = env.SetUpResponseTimeoutTimer(device_ref, JobID, 0, 30);
											State = eState.AckCS_waiting_for_device_response;
										}
										else // this Unit is already busy
										{
											Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_GetAlerter, JobID, null);
											msg_to_send.data = device_ref.device_properties.devicename;
											msg_to_send.data2 = device_ref.device_status.CS.RemoteGateName;
											Env.PostMsg(msg_to_send, "DBCTRL");
											State = eState.AckCS_waiting_for_DB_response;
										}
									}
									else // --> already connected to the calling device
									{
										env.DevLogWrite(MyTraceLevel, eTLevel.Error, eEventID.ContController,
											"!!! Cmd_Dev_Alert_CS already connected !!!:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

										TscTypes.LL_CS_Info new_cs_info = new TscTypes.LL_CS_Info();
										new_cs_info.Destination_GateName = cs_info.Source_GateName;
										new_cs_info.Destination_Node = cs_info.Source_Node;
										new_cs_info.Source_GateName = device_ref.device_properties.devicename;
										new_cs_info.ChnNo = device_ref.device_status.CS.ChnNo;

										new_cs_info.status = 4;	// Node --> Odd Behaviour

										Msg msg_to_send = new Msg(eCommandID.Cmd_Dev_Alert_CS_Ack, (object)new_cs_info);
										Env.PostMsg(msg_to_send, "NCTRL");
										State = eState.Idle;
									}
								}
								else
								{
									// On a cancelled job the alert is still acknowledged, with
									// status 0, and both CS flags are reset. This leaves the
									// device free, and the job ends once the post-switch checks
									// see Idle.
									TscTypes.LL_CS_Info new_cs_info = new TscTypes.LL_CS_Info();
									new_cs_info.Destination_GateName = cs_info.Source_GateName;
									new_cs_info.Destination_Node = cs_info.Source_Node;
									new_cs_info.Source_GateName = device_ref.device_properties.devicename;
									new_cs_info.ChnNo = device_ref.device_status.CS.ChnNo;

									new_cs_info.status = 0;	// Node --> OK
									Msg msg_to_send = new Msg(eCommandID.Cmd_Dev_Alert_CS_Ack, (object)new_cs_info);
									Env.PostMsg(msg_to_send, "NCTRL");

									device_ref.device_status.CS.connect_inProgress = false;
									device_ref.device_status.CS.connected = false;
									State = eState.Idle;
								}
								break;

							//--------------------------------------------
							case eCommandID.Cmd_Dev_Alert_CS_Cancel:

								// A remote node cancels a call this device takes part in. The
								// channel number from the message is kept in the job's own ChnNo,
								// not in device_status.CS.ChnNo. It is passed to the data
								// controller as the conid of a type-1 disconnect request whose
								// node names are left blank.
								TscTypes.LL_CS_Info cs_info_Ack = (TscTypes.LL_CS_Info)msg.obj;
								ChnNo = cs_info_Ack.ChnNo;
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"DiscCS2 start Gate:" + DstGateName, DstGateName, -1, 0);
								// This is one of the few handlers that tolerate a missing device.
								// The data request is still sent, and
								// DiscCS2_waiting_for_Data_response checks device_ref again.
								if (device_ref != null)
								{
									device_ref.device_status.CS.disc_inProgress = true;
								}
								TscTypes.LL_CS_Info cs_info_w = new TscTypes.LL_CS_Info();
								TscTypes.conresult conres_w = new TscTypes.conresult();
								conres_w.type = 1;
								conres_w.conid = ChnNo;
								conres_w.obj = cs_info_w;
								cs_info_w.Source_GateName = cs_info_Ack.Source_GateName;
								cs_info_w.Source_Node = "";
								cs_info_w.Destination_GateName = cs_info_Ack.Destination_GateName;
								cs_info_w.Destination_Node = "";

								Msg msg_w = new Msg(eCommandID.Cmd_Data_DisconnectCS, JobID, conres_w);
								Env.PostMsg(msg_w, "DCTRL");

								State = eState.DiscCS2_waiting_for_Data_response;
								break;
							//--------------------------------------------
							case eCommandID.Cmd_Dev_TermRqu:
								// The device hangs up. If a CS call is up, the database is asked
								// to release it (DiscCS1 flow). Otherwise the device just gets a
								// TERMRSP, unless it is on an LL call, not logged in, or was
								// disconnected because its node went down.
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"DiscCS1.Cmd_Dev_TermRqu Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

								if (device_ref.device_status.CS.connected == true)
								{
									// Only the low 24 bits of the channel number go to the
									// database, for example 0x12345678 & 0x00FFFFFF gives
									// 0x00345678. Because ChnNo is an Int64, the result is boxed
									// as an Int64.
									Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_Disc, JobID, device_ref.device_status.CS.ChnNo & 0x00FFFFFF);
									msg_to_send.data = device_ref.device_properties.devicename;
									msg_to_send.data2 = "";
									Env.PostMsg(msg_to_send, "DBCTRL");
									device_ref.device_status.CS.disc_inProgress = true;
									State = eState.DiscCS1_waiting_for_DB_response;
								}
								else
								{
									if (device_ref.device_status.LL.connected == false)
									{
										if (device_ref.device_status.LoggedIn == true
											&& device_ref.device_status.DisconectByNodeDown == false)
										{
											TSC3.Device.TscDeviceMsg_TERMRSP msg_to_send = new TSC3.Device.TscDeviceMsg_TERMRSP();
											msg_to_send.response.val = 1;
											// need to disconnect the device after termrsp is sent that otherwise
											// in case of transfer device gets disconnected before the rsp arrives.
											device_ref.device_status.CS.connected = false;
											device_ref.SendMsg(msg_to_send);
										}
										// The node-down marker is cleared on every pass through
										// this branch, so it suppresses the TERMRSP for a single
										// TermRqu only.
										device_ref.device_status.DisconectByNodeDown = false;
										State = eState.Idle;
									}
									else // --> already connected to the calling device  / transferring
									{
										State = eState.Idle;
									}
								}
								break;
							//------------------------------------------
							case eCommandID.Cmd_Dev_Cancel_CS:

								// Aborts a call in any phase; this is the command that Cancel
								// queues. A connected call goes through the same DB release as a
								// hang-up. A call still being set up is released by name and
								// finishes in ConCS1_waiting_for_DB_response_3, which clears all
								// three CS flags.
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"DiscCS1.Cmd_Dev_TermRqu Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

								if (device_ref.device_status.CS.connected == true)
								{
									Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_Disc, JobID, device_ref.device_status.CS.ChnNo & 0x00FFFFFF);
									msg_to_send.data = device_ref.device_properties.devicename;
									msg_to_send.data2 = "";
									Env.PostMsg(msg_to_send, "DBCTRL");
									device_ref.device_status.CS.disc_inProgress = true;
									State = eState.DiscCS1_waiting_for_DB_response;
								}
								else
								{
									if (device_ref.device_status.CS.connect_inProgress == true)
									{
										Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_Disc_ByName, JobID, null);
										msg_to_send.data = device_ref.device_properties.devicename;
										msg_to_send.data2 = device_ref.device_status.CS.RemoteGateName;
										Env.PostMsg(msg_to_send, "DBCTRL");
										device_ref.device_status.CS.disc_inProgress = true;
										State = eState.ConCS1_waiting_for_DB_response_3;
									}
									else
									{
										State = eState.Idle;
									}
								}
								break;
							//------------------------------------------
							case eCommandID.Cmd_Dev_CUT_Single_CS:

								// Forcibly removes this device's CS call. A device without an LL
								// call is told to terminate with TERMRQU, and the database release
								// follows its TERMRSP in CutCS_waiting_for_device_response. A
								// device still on LL is left alone, and only the database and data
								// path are released.
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Cmd_Dev_CUT_Single_CS Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

								if (device_ref.device_status.CS.connected == true)
								{
									if (device_ref.device_status.LL.connected == false)
									{
										// disconnect from the device (device has no LL call anymore)
										TSC3.Device.TscDeviceMsg_TERMRQU msg_to_send = new TSC3.Device.TscDeviceMsg_TERMRQU();
										device_ref.SendMsg(msg_to_send);
										ResponseTimer_ref = env.SetUpResponseTimeoutTimer(device_ref, JobID, 0, 30);
										device_ref.device_status.CS.disc_inProgress = true;
										State = eState.CutCS_waiting_for_device_response;
									}
									else // the device is still on LL --> don't disconnect
									{
										Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_Disc, JobID, device_ref.device_status.CS.ChnNo & 0x00FFFFFF);
										msg_to_send.data = device_ref.device_properties.devicename;
										msg_to_send.data2 = "";
										Env.PostMsg(msg_to_send, "DBCTRL");
										device_ref.device_status.CS.disc_inProgress = true;
										State = eState.CutCS_waiting_for_DB_response;
									}
								}
								else
								{
									State = eState.Idle;
								}
								break;
							//------------------------------------------
							case eCommandID.TscDeviceJob_TraceLevel:
								// The payload must be a boxed Int32; unboxing any other type
								// throws InvalidCastException.
								MyTraceLevel = (Int32)msg.obj;
								break;

							default:
								// ignore all other messages
								break;
						}
						break; // <<< case eState.Idle
					//----------------------------------------------------------------------------------
					#region ConCS1 - Connect CS - In Calling Device

					case eState.ConCS1_waiting_for_DB_response:

						switch (msg.CommandID)
						{
							case eCommandID.Rsp_DB_CS_GetInfoByName:

								// The database answer arrives as a result whose obj is a
								// DeviceInformation for the dialled number. Status 1 is the only
								// value that lets the call proceed.
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_DB_CS_Connect Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
								TscTypes.result result_conid = new TscTypes.result();
								result_conid = (TscTypes.result)msg.obj;
								TscTypes.DeviceInformation devinfo = (TscTypes.DeviceInformation)result_conid.obj;

								if (JobCanceled == false)
								{
									// The remote gate and node are saved in the device status
									// because every later step of this flow addresses the far side
									// from there. The alert carries the caller's number, and the
									// node timer bounds the wait for the remote ack.
									if (devinfo.status == 1)
									{
										device_ref.device_status.CS.RemoteGateName = devinfo.devicename;
										device_ref.device_status.CS.RemoteNodeName = devinfo.ServingNode;

										TscTypes.LL_CS_Info cs = new TscTypes.LL_CS_Info();
										cs.Source_GateName = device_ref.device_properties.devicename;
										cs.Destination_GateName = devinfo.devicename;
										cs.Destination_Node = devinfo.ServingNode;
										cs.CallingID = device_ref.device_status.CS.RemoteCallingID;

										Msg msg_to_send = new Msg(eCommandID.Cmd_Dev_Alert_CS, cs);
										Env.PostMsg(msg_to_send, "NCTRL");
										NodeTimer.Start(60000);
										State = eState.ConCS1_waiting_for_Node_response;
									}
									else
									{
										// The target could not be resolved: the device gets code 4
										// and connect_inProgress is dropped, which makes the
										// device free again.
										TSC3.Device.TscDeviceMsg_CONNRSP msg_to_send = new TSC3.Device.TscDeviceMsg_CONNRSP();
										msg_to_send.response.val = 4;	// call not possible
										device_ref.SendMsg(msg_to_send);
										device_ref.device_status.CS.connect_inProgress = false;
										State = eState.Idle;
									}
								}
								else // cancel is pressed
								{
									// this case could only happen if the device makes a second CS alert before the
									// first one is acknowledged!!!
									if (devinfo.status == 1)
									{
										Msg msg_w = new Msg(eCommandID.Cmd_DB_CS_Disc_ByName, JobID, null);
										msg_w.data = device_ref.device_properties.devicename;
										msg_w.data2 = devinfo.devicename;
										Env.PostMsg(msg_w, "DBCTRL");
										State = eState.ConCS1_waiting_for_DB_response_3;
									}
									else
									{
										device_ref.device_status.CS.connect_inProgress = false;
										State = eState.Idle;
									}
								}

								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									// Queued commands are replayed in arrival order by the
									// post-switch code once the job is back in Idle. Replies and
									// timeouts are not kept, because IsCommand accepts only
									// command IDs.
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.ConCS1_waiting_for_DB_response

					//---------------------------------------------------------------------
					// wait for response from other ITFC (called party)
					case eState.ConCS1_waiting_for_Node_response:
						switch (msg.CommandID)
						{
							//----------------------------------------------
							case eCommandID.Cmd_Dev_Alert_CS_Ack:
								// The ack has arrived, so the 60000 node timer is stopped first;
								// otherwise it would later inject a Rsp_Node_ResponseTimeout into
								// whatever state the job is in by then.
								NodeTimer.Stop();

								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_Dev_Alert_CS_Ack Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

								TscTypes.LL_CS_Info cs_info_Ack = (TscTypes.LL_CS_Info)msg.obj;
								// Status 0 means the remote device accepted. The channel number it
								// allocated is stored before the database is told to record the
								// connection between the two gates.
								if (cs_info_Ack.status == 0)
								{
									device_ref.device_status.CS.ChnNo = cs_info_Ack.ChnNo;

									Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_Connect, JobID, null);
									msg_to_send.data = cs_info_Ack.Source_GateName;
									msg_to_send.data2 = cs_info_Ack.Destination_GateName;
									Env.PostMsg(msg_to_send, "DBCTRL");

									State = eState.ConCS1_waiting_for_DB_response_2;
								}
								else
								{
									if (device_ref.device_status.LoggedIn)
									{
										TSC3.Device.TscDeviceMsg_CONNRSP msg_to_send = new TSC3.Device.TscDeviceMsg_CONNRSP();
										msg_to_send.response.val = 4;
										device_ref.SendMsg(msg_to_send);
									}

									// In acks built by this class's answering branches,
									// Source_GateName is the answering device and
									// Destination_GateName is the caller. This device's name is
									// therefore put first, the same order used by the other
									// Disc_ByName requests on the calling side.
									Msg msg_to_send_2 = new Msg(eCommandID.Cmd_DB_CS_Disc_ByName, JobID, null);
									msg_to_send_2.data = cs_info_Ack.Destination_GateName;
									msg_to_send_2.data2 = cs_info_Ack.Source_GateName;
									Env.PostMsg(msg_to_send_2, "DBCTRL");

									State = eState.ConCS1_waiting_for_DB_response_3;
								}
								break;

							//----------------------------------------------
							case eCommandID.Rsp_Node_ResponseTimeout:
								// The remote node did not answer within the node timer. The device
								// is told the call failed, the remote node is told to cancel, and
								// the database reservation is released. connect_inProgress stays
								// set until ConCS1_waiting_for_DB_response_3 receives its reply.
								env.DevLogWrite(MyTraceLevel, eTLevel.Error, eEventID.ContController,
									"ConCS1 Rsp_Node_ResponseTimeout Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

								if (device_ref.device_status.LoggedIn)
								{
									TSC3.Device.TscDeviceMsg_CONNRSP msg_to_send = new TSC3.Device.TscDeviceMsg_CONNRSP();
									msg_to_send.response.val = 4;	// Call not possible
									device_ref.SendMsg(msg_to_send);
								}

								// send messages to clean up the connection
								TscTypes.LL_CS_Info cs_info_error = new TscTypes.LL_CS_Info();
								cs_info_error.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
								cs_info_error.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
								cs_info_error.Source_GateName = device_ref.device_properties.devicename;
								cs_info_error.ChnNo = device_ref.device_status.CS.ChnNo;

								Msg msg_to_send2 = new Msg(eCommandID.Cmd_Dev_Alert_CS_Cancel, cs_info_error);
								Env.PostMsg(msg_to_send2, "NCTRL");

								// clear the connection status of the controller right away as it obviously got down!!!
								device_ref.device_status.CS.disc_inProgress = false;
								device_ref.device_status.CS.connected = false;

								Msg msg_to_send3 = new Msg(eCommandID.Cmd_DB_CS_Disc_ByName, JobID, null);
								msg_to_send3.data = device_ref.device_properties.devicename;
								msg_to_send3.data2 = device_ref.device_status.CS.RemoteGateName;
								Env.PostMsg(msg_to_send3, "DBCTRL");

								State = eState.ConCS1_waiting_for_DB_response_3;
								break;
							//----------------------------------------------
							case eCommandID.Ctrl_JobCanceled:
								// forward the cancel to the device
								NodeTimer.Stop();

								// Reached when Cancel runs during this wait. The cleanup matches
								// the timeout case except that the device gets no CONNRSP; the
								// Cmd_Dev_Cancel_CS that Cancel queued stays in the queue until
								// the job returns to Idle.
								TscTypes.LL_CS_Info cs_info_cancel = new TscTypes.LL_CS_Info();
								cs_info_cancel.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
								cs_info_cancel.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
								cs_info_cancel.Source_GateName = device_ref.device_properties.devicename;
								cs_info_cancel.ChnNo = device_ref.device_status.CS.ChnNo;

								Msg msg_to_send10 = new Msg(eCommandID.Cmd_Dev_Alert_CS_Cancel, cs_info_cancel);
								Env.PostMsg(msg_to_send10, "NCTRL");

								// clear the connection status of the controller right away as it obviously got down!!!
								device_ref.device_status.CS.disc_inProgress = false;
								device_ref.device_status.CS.connected = false;

								Msg msg_to_send4 = new Msg(eCommandID.Cmd_DB_CS_Disc_ByName, JobID, null);
								msg_to_send4.data = device_ref.device_properties.devicename;
								msg_to_send4.data2 = device_ref.device_status.CS.RemoteGateName;
								Env.PostMsg(msg_to_send4, "DBCTRL");



								State = eState.ConCS1_waiting_for_DB_response_3;
								break;
							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.ConCS1_waiting_for_Node_response
					//----------------------------------------------------------------------
					case eState.ConCS1_waiting_for_DB_response_2:
						switch (msg.CommandID)
						{
							case eCommandID.Rsp_DB_CS_Connect:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_DB_CS_Connect2 Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

								TscTypes.result result_conid = new TscTypes.result();
								result_conid = (TscTypes.result)msg.obj;
								TscTypes.DeviceInformation devinfo = (TscTypes.DeviceInformation)result_conid.obj;

								// Status 1 means the database recorded the connection, so the data
								// controller is asked to set up the speech channel. The request
								// carries both gates and nodes and the channel number from the
								// remote ack.
								if (devinfo.status == 1)
								{
									TscTypes.LL_CS_Info cs = new TscTypes.LL_CS_Info();
									cs.ChnNo = device_ref.device_status.CS.ChnNo;
									cs.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
									cs.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
									cs.Source_Node = device_ref.device_properties.ServingNode;
									cs.Source_GateName = device_ref.device_properties.devicename;

									Msg msg_to_send = new Msg(eCommandID.Cmd_Data_SetChannel, JobID, cs);
									Env.PostMsg(msg_to_send, "DCTRL");
									State = eState.ConCS1_waiting_for_Data_response;
								}
								else
								{
									// A failed DB connect is reported three ways: status 4 to the
									// remote side in Ack_Rsp, which its
									// AckCS_waiting_for_Node_response treats as a failure, code 4
									// to the device, and a release-by-name to the database.
									TscTypes.LL_CS_Info cs_info_Error = new TscTypes.LL_CS_Info();
									cs_info_Error.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
									cs_info_Error.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
									cs_info_Error.Source_GateName = device_ref.device_properties.devicename;
									cs_info_Error.ChnNo = device_ref.device_status.CS.ChnNo;

									cs_info_Error.status = 4;	// Node --> Odd Behaviour
									Msg msg_to_send = new Msg(eCommandID.Cmd_Dev_Alert_CS_Ack_Rsp, (object)cs_info_Error);
									Env.PostMsg(msg_to_send, "NCTRL");
									//-----
									TSC3.Device.TscDeviceMsg_CONNRSP msg_to_send2 = new TSC3.Device.TscDeviceMsg_CONNRSP();
									msg_to_send2.response.val = 4;	// Call not possible
									device_ref.SendMsg(msg_to_send2);
									//-----
									Msg msg_to_send3 = new Msg(eCommandID.Cmd_DB_CS_Disc_ByName, JobID, null);
									msg_to_send3.data = device_ref.device_properties.devicename;
									msg_to_send3.data2 = devinfo.devicename;
									Env.PostMsg(msg_to_send3, "DBCTRL");

									State = eState.ConCS1_waiting_for_DB_response_3;
								}
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.ConCS1_waiting_for_DB_response_2

					//----------------------------------------------------------------------
					case eState.ConCS1_waiting_for_Data_response:
						switch (msg.CommandID)
						{
							case eCommandID.Rsp_Data_SetChannel:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_Data_SetChannel Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

								TscTypes.result result_w1 = new TscTypes.result();
								result_w1 = (TscTypes.result)msg.obj;
								// result.obj must be a boxed Int64 for this unboxing to work. The
								// data controller's channel number replaces the one received from
								// the remote ack.
								if (result_w1.status == 1)
								{
									device_ref.device_status.CS.ChnNo = (Int64)result_w1.obj;

									TscTypes.LogEntry logentry = new TscTypes.LogEntry();
									logentry.EventID = (Int32)TscTypes.eEventID.EnterControlDB;
									logentry.GateName = device_ref.device_properties.devicename;
									logentry.GateStatus = device_ref.device_properties.status;
									logentry.TraceLevel = (Int32)TscTypes.eTLevel.Debug;
									logentry.Text = "Rsp_Data_SetChannel Gate:" + device_ref.device_properties.devicename;

									env.DevWriteLog(device_ref.device_properties.trace, logentry);

									// Only at this point does the calling device learn that the
									// call is up (CONNRSP 1), and the CS flags switch from
									// connecting to connected. The Ack_Rsp with status 0 then lets
									// the answering side move back to Idle.
									TSC3.Device.TscDeviceMsg_CONNRSP msg_to_send = new TSC3.Device.TscDeviceMsg_CONNRSP();
									msg_to_send.response.val = 1;	// CONNECTED
									device_ref.SendMsg(msg_to_send);

									device_ref.device_status.CS.connect_inProgress = false;
									device_ref.device_status.CS.connected = true;

									TscTypes.LL_CS_Info cs_info = new TscTypes.LL_CS_Info();
									cs_info.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
									cs_info.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
									cs_info.Source_GateName = device_ref.device_properties.devicename;
									cs_info.ChnNo = device_ref.device_status.CS.ChnNo;
									cs_info.status = 0;	// Node --> OK

									Msg msg_w = new Msg(eCommandID.Cmd_Dev_Alert_CS_Ack_Rsp, (object)cs_info);
									Env.PostMsg(msg_w, "NCTRL");

									State = eState.Idle;
								}
								else
								{
									// The channel could not be set up. Status 2 in Ack_Rsp makes
									// the answering side tear down its data path and send its
									// device a TERMRQU (AckCS_waiting_for_Node_response and
									// AckCS_waiting_for_Data_response_2).
									TscTypes.LL_CS_Info cs = new TscTypes.LL_CS_Info();
									cs.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
									cs.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
									cs.Source_GateName = device_ref.device_properties.devicename;
									cs.ChnNo = device_ref.device_status.CS.ChnNo;
									cs.status = 2; // ALLOCATION

									Msg msg_to_send = new Msg(eCommandID.Cmd_Dev_Alert_CS_Ack_Rsp, cs);
									Env.PostMsg(msg_to_send, "NCTRL");

									TSC3.Device.TscDeviceMsg_CONNRSP msg_to_send2 = new TSC3.Device.TscDeviceMsg_CONNRSP();
									msg_to_send2.response.val = 4;	// Call not possible
									device_ref.SendMsg(msg_to_send2);

									Msg msg_to_send3 = new Msg(eCommandID.Cmd_DB_CS_Disc_ByName, JobID, null);
									msg_to_send3.data = device_ref.device_properties.devicename;
									msg_to_send3.data2 = device_ref.device_status.CS.RemoteGateName;
									Env.PostMsg(msg_to_send3, "DBCTRL");

									State = eState.ConCS1_waiting_for_DB_response_3;
								}
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.ConCS1_waiting_for_Data_response
					//----------------------------------------------------------------------
					case eState.ConCS1_waiting_for_DB_response_3:
						switch (msg.CommandID)
						{
							// Common end of the failed, timed-out and cancelled connect flows on
							// both sides. Once the database confirms the release, all three CS
							// flags are cleared, so the device can take a new call.
							case eCommandID.Rsp_DB_CS_Disc_ByName:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_DB_CS_Disc_ByName Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
								device_ref.device_status.CS.connected = false;
								device_ref.device_status.CS.connect_inProgress = false;
								device_ref.device_status.CS.disc_inProgress = false;
								State = eState.Idle;
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.ConCS1_waiting_for_DB_response_3

					#endregion // ConCS1

					//----------------------------------------------------------------------------------
					#region AckCS - Answering Device in Connect CS

					// wait for device to respond on timeout event
					case eState.AckCS_waiting_for_device_response:
						switch (msg.CommandID)
						{
							//----------------------------------------------------------------------------
							case eCommandID.Rsp_Dev_TscOk:
								// The device's answer to the CONNRQU arrives as a boxed Int32 in
								// msg.obj. The response timer is cleared before the value is
								// checked, whatever the outcome.
								env.ClearResponseTimeoutTimer(ResponseTimer_ref);
								if ((Int32)msg.obj == 1)			// 1 --> succcessful
								{
									// ask the database for the state of both endpoints
									Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_GetAlerter, JobID, null);
									msg_to_send.data = device_ref.device_properties.devicename;
									msg_to_send.data2 = device_ref.device_status.CS.RemoteGateName;
									Env.PostMsg(msg_to_send, "DBCTRL");
									State = eState.AckCS_waiting_for_DB_response;
								}
								else
								{
									// The device refused. The caller's node receives status 5 and
									// connect_inProgress is cleared; nothing is sent to the
									// database.
									TscTypes.LL_CS_Info cs_info = new TscTypes.LL_CS_Info();

									device_ref.device_status.CS.connect_inProgress = false;
									cs_info.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
									cs_info.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
									cs_info.Source_GateName = device_ref.device_properties.devicename;
									cs_info.ChnNo = device_ref.device_status.CS.ChnNo;

									cs_info.status = 5;	// w Tmr
									Msg msg_w = new Msg(eCommandID.Cmd_Dev_Alert_CS_Ack, (object)cs_info);
									Env.PostMsg(msg_w, "NCTRL");
									State = eState.Idle;
								}
								break;
							//----------------------------------------------------------------------------
							case eCommandID.Rsp_Dev_ResponseTimeout:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"AckCS Rsp_Dev_ResponseTimeout !!! Gate:" + DstGateName, DstGateName, -1, 0);

								// The device did not answer within the 30 response timer. The
								// caller's node gets status 1, the reservation is released by name
								// with the caller's name first, and the device is closed. State is
								// already ConCS1_waiting_for_DB_response_3, so the database reply
								// clears the flags.
								env.ClearResponseTimeoutTimer(ResponseTimer_ref);

								// send messages to clean up the connection
								TscTypes.LL_CS_Info cs_info_error = new TscTypes.LL_CS_Info();
								cs_info_error.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
								cs_info_error.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
								cs_info_error.Source_GateName = device_ref.device_properties.devicename;
								cs_info_error.ChnNo = device_ref.device_status.CS.ChnNo;
								cs_info_error.status = 1;	// Node --> No Status Message from the device

								Msg msg_to_send2 = new Msg(eCommandID.Cmd_Dev_Alert_CS_Ack, cs_info_error);
								Env.PostMsg(msg_to_send2, "NCTRL");

								Msg msg_to_send3 = new Msg(eCommandID.Cmd_DB_CS_Disc_ByName, JobID, null);
								msg_to_send3.data = device_ref.device_status.CS.RemoteGateName;
								msg_to_send3.data2 = device_ref.device_properties.devicename;
								Env.PostMsg(msg_to_send3, "DBCTRL");

								device_ref.device_status.CS.disc_inProgress = true;
								State = eState.ConCS1_waiting_for_DB_response_3;

								device_ref.Close();
								break;

							case eCommandID.Ctrl_JobCanceled:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Cmd_Dev_Cancel !!! Gate:" + DstGateName, DstGateName, -1, 0);

								// do not send msgs to the device
								env.ClearResponseTimeoutTimer(ResponseTimer_ref);

								TscTypes.LL_CS_Info cs_info_cancel = new TscTypes.LL_CS_Info();
								cs_info_cancel.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
								cs_info_cancel.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
								cs_info_cancel.Source_GateName = device_ref.device_properties.devicename;
								cs_info_cancel.ChnNo = device_ref.device_status.CS.ChnNo;
								cs_info_cancel.status = 3;	// Node --> Job Canceled

								Msg msg_to_send_cancel = new Msg(eCommandID.Cmd_Dev_Alert_CS_Ack, cs_info_cancel);
								Env.PostMsg(msg_to_send_cancel, "NCTRL");

								State = eState.Idle;
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.AckCS_waiting_for_device_response
					//---------------------------------------------------------------------------
					case eState.AckCS_waiting_for_DB_response:
						switch (msg.CommandID)
						{
							case eCommandID.Rsp_DB_CS_GetAlerter:

								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_DB_CS_getAlerter Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

								TscTypes.conresult conresult = new TscTypes.conresult();
								conresult = (TscTypes.conresult)msg.obj;
								// GetAlerter returns a conresult: conid is the connection ID the
								// database holds for the pair, and obj describes the caller.
								// Status 1 lets the data controller connect the speech path under
								// that conid.
								TscTypes.DeviceInformation devinfo = (TscTypes.DeviceInformation)conresult.obj;
								if (devinfo.status == 1)
								{
									TscTypes.LL_CS_Info cs = new TscTypes.LL_CS_Info();
									TscTypes.conresult req = new TscTypes.conresult();
									req.type = 1;
									req.conid = conresult.conid;
									req.obj = cs;
									cs.Source_GateName = device_ref.device_properties.devicename;
									cs.Source_Node = device_ref.device_properties.ServingNode;
									cs.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
									cs.Destination_Node = device_ref.device_status.CS.RemoteNodeName;

									Msg msg_to_send = new Msg(eCommandID.Cmd_Data_ConnectCS, JobID, req);
									Env.PostMsg(msg_to_send, "DCTRL");
									State = eState.AckCS_waiting_for_Data_response;
								}
								else // the calling device is not available (anymore)
								{
									// The caller is gone. A device without an LL call is sent
									// TERMRQU and the database release waits for its TERMRSP. A
									// device on an LL call is not disturbed, and the database
									// release starts immediately. Either way the CutCS flow
									// finishes the teardown.
									if (device_ref.device_status.LL.connected == false)
									{
										// disconnect from the device
										TSC3.Device.TscDeviceMsg_TERMRQU msg_to_send = new TSC3.Device.TscDeviceMsg_TERMRQU();
										device_ref.SendMsg(msg_to_send);
										ResponseTimer_ref = env.SetUpResponseTimeoutTimer(device_ref, JobID, 0, 30);
										device_ref.device_status.CS.connect_inProgress = false;
										device_ref.device_status.CS.disc_inProgress = true;
										State = eState.CutCS_waiting_for_device_response;
									}
									else // --> already connected to the calling device  / transferring
									{
										Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_Disc, JobID, device_ref.device_status.CS.ChnNo & 0x00FFFFFF);
										msg_to_send.data = device_ref.device_properties.devicename;
										msg_to_send.data2 = "";
										Env.PostMsg(msg_to_send, "DBCTRL");
										device_ref.device_status.CS.connect_inProgress = false;
										device_ref.device_status.CS.disc_inProgress = true;
										State = eState.CutCS_waiting_for_DB_response;
									}
								}
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.AckCS_waiting_for_DB_response
					//-----------------------------------------------------------------------------
					case eState.AckCS_waiting_for_Data_response:
						switch (msg.CommandID)
						{
							case eCommandID.Rsp_Data_ConnectCS:
								TscTypes.result result_w2 = new TscTypes.result();
								result_w2 = (TscTypes.result)msg.obj;
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_Data_NewChannel Gate:" + device_ref.device_properties.devicename + "status=" + result_w2.status,
									device_ref.device_properties.devicename, -1, 0);
								// The channel number allocated by the data controller is stored
								// before the ack goes out, so that the ack, and any later cancel,
								// carry it.
								if (result_w2.status == 1)
								{
									device_ref.device_status.CS.ChnNo = (Int64)result_w2.obj;

									TscTypes.LogEntry logentry = new TscTypes.LogEntry();
									logentry.EventID = (Int32)TscTypes.eEventID.EnterControlDB;
									logentry.GateName = device_ref.device_properties.devicename;
									logentry.GateStatus = device_ref.device_properties.status;
									logentry.TraceLevel = (Int32)TscTypes.eTLevel.Debug;
									logentry.Text = "Rsp_Data_NewChannel Gate:" + device_ref.device_properties.devicename + "status=" + result_w2.status;

									env.DevWriteLog(device_ref.device_properties.trace, logentry);

									TscTypes.LL_CS_Info cs_info = new TscTypes.LL_CS_Info();
									cs_info.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
									cs_info.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
									cs_info.Source_GateName = device_ref.device_properties.devicename;
									cs_info.ChnNo = device_ref.device_status.CS.ChnNo;
									cs_info.status = 0;	// Node --> OK

									// This device is marked connected as soon as the ack with
									// status 0 is sent. The node timer then guards the wait for
									// the caller's Ack_Rsp, which confirms that the caller's side
									// completed its own channel set-up.
									Msg msg_w = new Msg(eCommandID.Cmd_Dev_Alert_CS_Ack, (object)cs_info);
									Env.PostMsg(msg_w, "NCTRL");
									NodeTimer.Start(60000);
									device_ref.device_status.CS.connect_inProgress = false;
									device_ref.device_status.CS.connected = true;
									State = eState.AckCS_waiting_for_Node_response;
								}
								else // alert possible not connect no channel free on target
								{
									// No channel is free at the target. The caller's node receives
									// status 2 (ALLOCATION) and the job returns to Idle.
									TscTypes.LL_CS_Info cs_info = new TscTypes.LL_CS_Info();
									cs_info.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
									cs_info.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
									cs_info.Source_GateName = device_ref.device_properties.devicename;
									cs_info.ChnNo = device_ref.device_status.CS.ChnNo;

									cs_info.status = 2; // ALLOCATION
									Msg msg_w = new Msg(eCommandID.Cmd_Dev_Alert_CS_Ack, (object)cs_info);
									Env.PostMsg(msg_w, "NCTRL");
									State = eState.Idle;
								}
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.AckCS_waiting_for_Data_response
					//-----------------------------------------------------------------------------
					case eState.AckCS_waiting_for_Node_response:
						switch (msg.CommandID)
						{
							case eCommandID.Cmd_Dev_Alert_CS_Ack_Rsp:
								NodeTimer.Stop();
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_Dev_Alert_CS_Ack_Rsp Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

								TscTypes.LL_CS_Info cs_info_rsp = (TscTypes.LL_CS_Info)msg.obj;
								// Status 0 confirms the call end to end, so the job simply becomes
								// Idle. Any other status means the caller's side failed after this
								// device was connected: the speech path is released, and the
								// device gets a TERMRQU once the data controller answers.
								if (cs_info_rsp.status == 0)
								{
									State = eState.Idle;
								}
								else
								{
									TscTypes.LL_CS_Info cs = new TscTypes.LL_CS_Info();
									TscTypes.conresult req = new TscTypes.conresult();
									req.type = 1;
									req.conid = device_ref.device_status.CS.ChnNo;
									req.obj = cs;
									cs.Source_GateName = device_ref.device_properties.devicename;
									cs.Source_Node = "";
									cs.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
									cs.Destination_Node = "";

									Msg msg_to_send = new Msg(eCommandID.Cmd_Data_DisconnectCS, JobID, req);
									Env.PostMsg(msg_to_send, "DCTRL");
									device_ref.device_status.CS.connected = false;
									State = eState.AckCS_waiting_for_Data_response_2;
								}
								break;
							//-------------------------------------
							case eCommandID.Rsp_Node_ResponseTimeout:
								env.DevLogWrite(MyTraceLevel, eTLevel.Error, eEventID.ContController,
									"AckCS Rsp_Node_ResponseTimeout Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);

								// need to disconnect the missing node
								TscTypes.LL_CS_Info cs_info_error = new TscTypes.LL_CS_Info();
								cs_info_error.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
								cs_info_error.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
								cs_info_error.Source_GateName = device_ref.device_properties.devicename;
								cs_info_error.ChnNo = device_ref.device_status.CS.ChnNo;

								Msg msg_to_send1 = new Msg(eCommandID.Cmd_Dev_Alert_CS_Cancel, cs_info_error);
								Env.PostMsg(msg_to_send1, "NCTRL");

								// do not disconnect the dev that missed the Ack_Rsp as it already connected

								// clear the connection status of the controller right away as it obviously got down!!!
								device_ref.device_status.CS.disc_inProgress = false;
								device_ref.device_status.CS.connected = false;

								// send msgto data controller that cs speech path needs to be released
								TscTypes.LL_CS_Info cs_rel = new TscTypes.LL_CS_Info();
								TscTypes.conresult req_rel = new TscTypes.conresult();
								req_rel.type = 1;
								req_rel.conid = device_ref.device_status.CS.ChnNo;
								req_rel.obj = cs_rel;
								cs_rel.Source_GateName = device_ref.device_properties.devicename;
								cs_rel.Source_Node = "";
								cs_rel.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
								cs_rel.Destination_Node = "";

								Msg msg_to_send2 = new Msg(eCommandID.Cmd_Data_DisconnectCS, JobID, req_rel);
								Env.PostMsg(msg_to_send2, "DCTRL");
								State = eState.AckCS_waiting_for_Data_response_2;

								break;
							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;

						}
						break; // <<< case eState.AckCS_waiting_for_Node_response

					//-----------------------------------------------------------------------------
					case eState.AckCS_waiting_for_Data_response_2:
						switch (msg.CommandID)
						{
							// the connection status has already been set to disconnected therefore
							// this ack is just for compatibility with other state tables (e.g. Transfer)
							case eCommandID.Rsp_Data_DisconnectCS:
								// TERMRQU is sent and the job goes Idle straight away; no TERMRSP
								// is awaited in this flow.
								TSC3.Device.TscDeviceMsg_TERMRQU msg_termrqu = new TSC3.Device.TscDeviceMsg_TERMRQU();
								device_ref.SendMsg(msg_termrqu);
								State = eState.Idle;
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.AckCS_waiting_for_Data_response_2

					#endregion // AckCS

					//----------------------------------------------------------------------------------
					#region DiscCS1

					case eState.DiscCS1_waiting_for_DB_response:
						switch (msg.CommandID)
						{
							case eCommandID.Rsp_DB_CS_Disc:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_DB_DiscCS1 Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
								// The database returns the released connection: its conid and the
								// two endpoint devices. These become a type-1 disconnect request
								// to the data controller, with the node names left blank.
								TscTypes.connection_info conn = new TscTypes.connection_info();
								conn = (TscTypes.connection_info)msg.obj;
								TscTypes.DeviceInformation devInfo = conn.device1;
								TscTypes.DeviceInformation devInfo2 = conn.device2;
								TscTypes.LL_CS_Info cs1_to_send = new TscTypes.LL_CS_Info();
								TscTypes.conresult cs2_to_send = new TscTypes.conresult();
								cs2_to_send.type = 1;
								cs2_to_send.conid = conn.conid;
								cs2_to_send.obj = cs1_to_send;
								cs1_to_send.Source_GateName = devInfo.devicename;
								cs1_to_send.Source_Node = "";
								cs1_to_send.Destination_GateName = devInfo2.devicename;
								cs1_to_send.Destination_Node = "";
								// Both outcomes of the status check send the same disconnect
								// request and move to the same state.
								if (devInfo.status == 1)
								{
									Msg msg_to_send = new Msg(eCommandID.Cmd_Data_DisconnectCS, JobID, cs2_to_send);
									Env.PostMsg(msg_to_send, "DCTRL");
									State = eState.DiscCS1_waiting_for_Data_response;
								}
								else
								{
									Msg msg_to_send = new Msg(eCommandID.Cmd_Data_DisconnectCS, JobID, cs2_to_send);
									Env.PostMsg(msg_to_send, "DCTRL");
									State = eState.DiscCS1_waiting_for_Data_response;
								}
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.DiscCS1_waiting_for_DB_response
					//-----------------------------------------------------------------------------------
					case eState.DiscCS1_waiting_for_Data_response:
						switch (msg.CommandID)
						{
							case eCommandID.Rsp_Data_DisconnectCS:
								bool connected = false;
								// The data controller's reply is a boxed bool, used here only in
								// the log text.
								connected = (bool)msg.obj;
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_Data_DeleteChannel CS1 Gate:" + device_ref.device_properties.devicename + "status=" + connected,
									device_ref.device_properties.devicename, -1, 0);
								TscTypes.LogEntry logentry = new TscTypes.LogEntry();
								logentry.EventID = (Int32)TscTypes.eEventID.EnterControlDB;
								logentry.GateName = device_ref.device_properties.devicename;
								logentry.GateStatus = device_ref.device_properties.status;
								logentry.TraceLevel = (Int32)TscTypes.eTLevel.Debug;
								logentry.Text = "Rsp_Data_DeleteChannel CS1 Gate:" + device_ref.device_properties.devicename + "status=" + connected;

								env.DevWriteLog(device_ref.device_properties.trace, logentry);

								// The mask keeps the low 56 bits of the channel number, for
								// example 0x0100000000000005 becomes 5. Both gate fields carry
								// DstGateName, which this job sets only when it handles an alert.
								Int64 chid = device_ref.device_status.CS.ChnNo & 0x00FFFFFFFFFFFFFF;
								Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_DisconnectSuccessful, JobID, chid);
								msg_to_send.data = DstGateName;
								msg_to_send.data2 = DstGateName;
								Env.PostMsg(msg_to_send, "DBCTRL");
								State = eState.DiscCS1_waiting_for_DB_response_2;
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.DiscCS1_waiting_for_Data_response

					//-----------------------------------------------------------------------------------
					case eState.DiscCS1_waiting_for_DB_response_2:
						switch (msg.CommandID)
						{
							case eCommandID.Rsp_DB_CS_DisconnectSuccessful:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_DB_CS_Disc Gate:" + DstGateName, DstGateName, -1, 0);
								TscTypes.connection_info conn = (TscTypes.connection_info)msg.obj;
								// The TERMRSP answers the device's own TermRqu that started
								// DiscCS1. It is skipped when the device is logged out or is on an
								// LL call.
								if (device_ref.device_status.LoggedIn)
								{
									if (device_ref.device_status.LL.connected == false)
									{
										TSC3.Device.TscDeviceMsg_TERMRSP msg_termrsp = new TSC3.Device.TscDeviceMsg_TERMRSP();
										msg_termrsp.response.val = 1;	// disconnected
										device_ref.SendMsg(msg_termrsp);
									}
								}

								// notifies the remote node so that it can also release its resources.
								TscTypes.LL_CS_Info cs_info_error = new TscTypes.LL_CS_Info();
								cs_info_error.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
								cs_info_error.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
								cs_info_error.Source_GateName = device_ref.device_properties.devicename;
								cs_info_error.ChnNo = device_ref.device_status.CS.ChnNo;

								Msg msg_to_send = new Msg(eCommandID.Cmd_Dev_Alert_CS_Cancel, cs_info_error);
								Env.PostMsg(msg_to_send, "NCTRL");

								device_ref.device_status.CS.disc_inProgress = false;
								device_ref.device_status.CS.connected = false;
								State = eState.Idle;
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.DiscCS1_waiting_for_DB_response_2

					#endregion // DiscCS1

					//----------------------------------------------------------------------------------
					#region DiscCS2

					//----------------------------------------------------------------------
					case eState.DiscCS2_waiting_for_Data_response:
						switch (msg.CommandID)
						{
							case eCommandID.Rsp_Data_DisconnectCS:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_Data_DeleteChannel Gate:" + DstGateName, DstGateName, -1, 0);
								// Every branch ends in Idle. When the device is logged in,
								// CS.connected is cleared, and a TERMRQU is sent only when the
								// device has no LL call and is still CS-connected. That TERMRQU is
								// not followed by a wait for TERMRSP.
								if (device_ref != null)
								{
									if (device_ref.device_status.LoggedIn)
									{
										if (device_ref.device_status.LL.connected == false)
										// can happen if both device hang-up simultaneously !!!
										{
											if (device_ref.device_status.CS.connected)
											{
												TSC3.Device.TscDeviceMsg_TERMRQU msg_to_send = new TSC3.Device.TscDeviceMsg_TERMRQU();
												device_ref.SendMsg(msg_to_send);
												env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
													"Do NOT wait for TERMRSP Gate:" + DstGateName, DstGateName, -1, 0);
												device_ref.device_status.CS.connected = false;
												device_ref.device_status.CS.disc_inProgress = false;
												State = eState.Idle;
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
											// do NOT wait for TERMRSP if still connected on LL (isdn device)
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
								}
								else
								{
									State = eState.Idle;
								}
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.DiscCS2_waiting_for_Data_response
					//----------------------------------------------
					case eState.DiscCS2_waiting_for_device_response:
						switch (msg.CommandID)
						{
							//----------------------------------------------
							case eCommandID.Rsp_Dev_TermRsp:
								// The device confirmed termination, so the timer is cleared and
								// the disconnect is marked finished.
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_Dev_TermRsp Gate:" + DstGateName, DstGateName, -1, 0);
								env.ClearResponseTimeoutTimer(ResponseTimer_ref);
								device_ref.device_status.CS.disc_inProgress = false;
								State = eState.Idle;
								break;
							//-----------------------------------------
							case eCommandID.Rsp_Dev_ResponseTimeout:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"DiscCS2 Rsp_Dev_ResponseTimeout !!! Gate:" + DstGateName, DstGateName, -1, 0);
								// The device did not answer in time and is closed; only
								// disc_inProgress is cleared before returning to Idle.
								env.ClearResponseTimeoutTimer(ResponseTimer_ref);
								// close the device
								device_ref.Close();
								device_ref.device_status.CS.disc_inProgress = false;
								State = eState.Idle;
								break;
							//-----------------------------------------
							case eCommandID.Ctrl_JobCanceled:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"DiscCS2 Cmd_Dev_Cancel !!! Gate:" + DstGateName, DstGateName, -1, 0);
								env.ClearResponseTimeoutTimer(ResponseTimer_ref);
								// close the device right away
								device_ref.Close();
								device_ref.device_status.CS.disc_inProgress = false;
								State = eState.Idle;
								break;

							//-----------------------------------------
							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.DiscCS2_waiting_for_device_response
					#endregion // DiscCS2

					//----------------------------------------------------------------------------------
					#region CutCS

					//-----------------------------------------
					case eState.CutCS_waiting_for_device_response:
						switch (msg.CommandID)
						{
							//----------------------------------------------
							case eCommandID.Rsp_Dev_TermRsp:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_Dev_TermRsp CutCS Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
								// After the device confirms the TERMRQU, the database release
								// follows only if the call is still marked connected and the
								// device is logged in. Otherwise the flags are cleared and the job
								// goes Idle.
								env.ClearResponseTimeoutTimer(ResponseTimer_ref);
								if (device_ref != null)
								{
									if (device_ref.device_status.CS.connected && device_ref.device_status.LoggedIn)
									{
										Msg msg_w = new Msg(eCommandID.Cmd_DB_CS_Disc, JobID, device_ref.device_status.CS.ChnNo & 0x00FFFFFF);
										msg_w.data = device_ref.device_properties.devicename;
										msg_w.data2 = "";
										Env.PostMsg(msg_w, "DBCTRL");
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
							//-----------------------------------------
							case eCommandID.Rsp_Dev_ResponseTimeout:
								// On a missing TERMRSP the device is closed instead of releasing
								// the call in the database, and only disc_inProgress is reset.
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"CutCS Rsp_Dev_ResponseTimeout !!! Gate:" + DstGateName, DstGateName, -1, 0);
								env.ClearResponseTimeoutTimer(ResponseTimer_ref);
								// close the device
								device_ref.Close();
								device_ref.device_status.CS.disc_inProgress = false;
								State = eState.Idle;
								break;
							//-----------------------------------------
							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.CutCS_waiting_for_device_response
					//------------------------------------------
					case eState.CutCS_waiting_for_DB_response:
						switch (msg.CommandID)
						{
							case eCommandID.Rsp_DB_CS_Disc:
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_DB CutCS Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
								TscTypes.connection_info conn = new TscTypes.connection_info();
								conn = (TscTypes.connection_info)msg.obj;
								TscTypes.DeviceInformation devInfo = conn.device1;
								TscTypes.DeviceInformation devInfo2 = conn.device2;
								// Both outcomes of the status check build the same type-1
								// disconnect under the conid returned by the database.
								if (devInfo.status == 1)
								{
									TscTypes.LL_CS_Info cs_info = new TscTypes.LL_CS_Info();
									TscTypes.conresult conresult = new TscTypes.conresult();
									conresult.type = 1;
									conresult.conid = conn.conid;
									conresult.obj = cs_info;
									cs_info.Source_GateName = devInfo.devicename;
									cs_info.Source_Node = "";
									cs_info.Destination_GateName = devInfo2.devicename;
									cs_info.Destination_Node = "";

									Msg msg_to_send = new Msg(eCommandID.Cmd_Data_DisconnectCS, JobID, conresult);
									Env.PostMsg(msg_to_send, "DCTRL");
									State = eState.CutCS_waiting_for_Data_response;
								}
								else
								{
									TscTypes.LL_CS_Info cs_info = new TscTypes.LL_CS_Info();
									TscTypes.conresult conresult = new TscTypes.conresult();
									conresult.type = 1;
									conresult.conid = conn.conid;
									conresult.obj = cs_info;
									cs_info.Source_GateName = devInfo.devicename;
									cs_info.Source_Node = "";
									cs_info.Destination_GateName = devInfo2.devicename;
									cs_info.Destination_Node = "";

									Msg msg_to_send = new Msg(eCommandID.Cmd_Data_DisconnectCS, JobID, conresult);
									Env.PostMsg(msg_to_send, "DCTRL");
									State = eState.CutCS_waiting_for_Data_response;
								}
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.CutCS_waiting_for_DB_response

					//-----------------------------------------------------------------------------------
					case eState.CutCS_waiting_for_Data_response:
						switch (msg.CommandID)
						{
							case eCommandID.Rsp_Data_DisconnectCS:
								bool connected = false;
								connected = (bool)msg.obj;
								env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
									"Rsp_Data_DeleteChannel CutCS Gate:" + device_ref.device_properties.devicename + "status=" + connected,
									device_ref.device_properties.devicename, -1, 0);
								TscTypes.LogEntry logentry = new TscTypes.LogEntry();
								logentry.EventID = (Int32)TscTypes.eEventID.EnterControlDB;
								logentry.GateName = device_ref.device_properties.devicename;
								logentry.GateStatus = device_ref.device_properties.status;
								logentry.TraceLevel = (Int32)TscTypes.eTLevel.Debug;
								logentry.Text = "Rsp_Data_DeleteChannel CS1 Gate:" + device_ref.device_properties.devicename + "status=" + connected;

								env.DevWriteLog(device_ref.device_properties.trace, logentry);
								// A normal cut confirms the release by channel number, masked to
								// 56 bits. When the disconnect was caused by the node going down,
								// the pair is released by name instead.
								if (device_ref.device_status.DisconectByNodeDown == false)
								{
									Int64 cid = device_ref.device_status.CS.ChnNo & 0x00FFFFFFFFFFFFFF;
									Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_DisconnectSuccessful, JobID, cid);
									msg_to_send.data = DstGateName;
									msg_to_send.data2 = DstGateName;
									Env.PostMsg(msg_to_send, "DBCTRL");
								}
								else
								{
									Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_Disc_ByName, JobID, null);
									// A non-empty RemoteCallingID shows that this device placed
									// the call in Cmd_Dev_Setup_CS, so its name goes first;
									// otherwise the remote gate is the caller and goes first. A
									// null RemoteCallingID also differs from "" and so puts this
									// device first.
									if (device_ref.device_status.CS.RemoteCallingID != "")
									{
										msg_to_send.data = device_ref.device_properties.devicename;
										msg_to_send.data2 = device_ref.device_status.CS.RemoteGateName;
									}
									else
									{
										msg_to_send.data = device_ref.device_status.CS.RemoteGateName;
										msg_to_send.data2 = device_ref.device_properties.devicename;
									}
									Env.PostMsg(msg_to_send, "DBCTRL");
								}
								State = eState.CutCS_waiting_for_DB_response_2;
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.CutCS_waiting_for_Data_response
					//----------------------------------------------
					case eState.CutCS_waiting_for_DB_response_2:
						switch (msg.CommandID)
						{

							// Either database reply ends the cut in the same way: the remote node
							// is told to cancel, and all three CS flags are cleared.
							case eCommandID.Rsp_DB_CS_DisconnectSuccessful:
							case eCommandID.Rsp_DB_CS_Disc_ByName:
								if (msg.CommandID == eCommandID.Rsp_DB_CS_DisconnectSuccessful)
								{
									env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
										"Rsp_DB_CS_Disc CutCS Gate:" + DstGateName, DstGateName, -1, 0);
								}
								else if (msg.CommandID == eCommandID.Rsp_DB_CS_Disc_ByName)
								{
									env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
										"Rsp_DB_CS_Disc_ByName CutCS Gate:" + DstGateName, DstGateName, -1, 0);
								}
								TscTypes.connection_info conn = (TscTypes.connection_info)msg.obj;
								TscTypes.LL_CS_Info cs_info = new TscTypes.LL_CS_Info();
								cs_info.Destination_GateName = device_ref.device_status.CS.RemoteGateName;
								cs_info.Destination_Node = device_ref.device_status.CS.RemoteNodeName;
								cs_info.Source_GateName = device_ref.device_properties.devicename;
								cs_info.ChnNo = device_ref.device_status.CS.ChnNo;

								Msg msg_to_send = new Msg(eCommandID.Cmd_Dev_Alert_CS_Cancel, cs_info);
								Env.PostMsg(msg_to_send, "NCTRL");
								device_ref.device_status.CS.connect_inProgress = false;
								device_ref.device_status.CS.connected = false;
								device_ref.device_status.CS.disc_inProgress = false;
								State = eState.Idle;
								break;

							default:
								// only command messages are forwarded to the internal queue
								if (IsCommand(msg))
								{
									CommandQueue.Enqueue(msg);
								}
								break;
						}
						break; // <<< case eState.CutCS_waiting_for_DB_response_2
					#endregion // CutCS

					//----------------------------------------------------------------------------------
					default:
						// This branch also catches end. A message delivered after the job ended
						// only logs here, and the checks below return true again.
						env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
							"DeviceJob_CS unkown state", device_ref.device_properties.devicename, -1, 0);
						break;
				}

				// Records whether the recursive call below already ended the job. In that case the
				// inner call has done the end handling, including JobCancelDone, so the outer call
				// must not repeat it.
				bool ProcessMsgExecuted = false;
				if (State == eState.Idle)
				{
					if (CommandQueue.Count > 0)
					{
						// Only one queued command is replayed here. If it leaves the job in Idle,
						// the recursive call replays the next one, so the queue drains until a
						// command starts a waiting flow or the queue is empty.
						Msg msg_int = CommandQueue.Dequeue();
						env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
							"ProcessMsg from Queue Gate:" + device_ref.device_properties.devicename + "Msg:" + msg_int.CommandID, device_ref.device_properties.devicename, -1, 0);
						ProcessMsgExecuted = ProcessMsg(msg_int);
					}
				}

				// A cancelled job can end only from Idle, so a flow that is in progress always
				// finishes, or reaches its cleanup, before the job stops.
				if ((State == eState.Idle) && (JobCanceled == true))
				{
					State = eState.end;
				}

				if ((State == eState.Idle) && (device_ref == null))
				{ // responsibility for closing and deleting device has TscDeviceController
					State = eState.end;
				}

				if (State == eState.end)
				{
					if (device_ref != null)
					{
						// Clearing the device's CS JobID detaches the device from this job. true
						// tells the caller to drop the job.
						device_ref.device_status.CS.JobID = 0;
						if (JobCanceled)
						{
							if (ProcessMsgExecuted == false)
							{
								env.JobCancelDone(device_ref);
							}
						}
					}
					return true;
				}
				return false;
			} // <<< lock
		}

		/// <summary>
		///  cancels an existing job
		/// </summary>
		/// <returns>true if done</returns>
		public override bool Cancel()
		{
			// Cancel takes the same lock as ProcessMsg, so it never runs in the middle of a
			// message. The nested ProcessMsg calls below re-enter the lock on the same thread.
			lock (ProcessMsgLock)
			{
			bool done = false;
			bool CanceledInIdle = false;

			// The flag is set before anything else, so every ProcessMsg run from here, or later,
			// sees the cancellation.
			JobCanceled = true;

			switch (State)
			{
				case eState.Idle:
					// A connected call in Idle is cut through the database release. The state
					// leaves Idle, so the job ends later, when the CutCS flow returns to Idle
					// inside ProcessMsg.
					if (device_ref != null && device_ref.device_status.CS.connected == true)
					{
						env.DevLogWrite(MyTraceLevel, eTLevel.Debug, eEventID.ContController,
							"CS Job Cancel in Idle Gate:" + device_ref.device_properties.devicename, device_ref.device_properties.devicename, -1, 0);
						Msg msg_to_send = new Msg(eCommandID.Cmd_DB_CS_Disc, JobID, device_ref.device_status.CS.ChnNo & 0x00FFFFFF);
						msg_to_send.data = device_ref.device_properties.devicename;
						msg_to_send.data2 = "";
						Env.PostMsg(msg_to_send, "DBCTRL");
						State = eState.CutCS_waiting_for_DB_response;
					}
					else if (device_ref != null && device_ref.device_status.CS.connect_inProgress == true)
					{
						// gerneral canceling required here
						Msg msg_cancel_CS = new Msg(eCommandID.Cmd_Dev_Cancel_CS, JobID, device_ref.device_status.CS.ChnNo);
						// A call still being set up in Idle (for example, the answering device on
						// an LL call) is aborted by queuing Cmd_Dev_Cancel_CS. Because the state
						// is still Idle, the block below dequeues it at once and runs it through
						// ProcessMsg.
						CommandQueue.Enqueue(msg_cancel_CS);
					}
					else
					{
						State = eState.end;
					}
					break;

				default:
					// if CS in a started state, send quit
					Msg msg_quit_CS = new Msg(eCommandID.Cmd_Dev_Cancel_CS, JobID, device_ref.device_status.CS.ChnNo);
					CommandQueue.Enqueue(msg_quit_CS);

					Msg cmd_msg = new Msg(eCommandID.Ctrl_JobCanceled, JobID, null);
					// CanceledInIdle is true when that nested ProcessMsg already ended the job and
					// did its own end handling.
					CanceledInIdle = ProcessMsg(cmd_msg);
					break;
			}
			// Only the Idle branch can still be in Idle at this point, because a nested ProcessMsg
			// has already run its own queue replay and end checks.
			if (State == eState.Idle)
			{
				if (CommandQueue.Count > 0)
				{
					Msg msg = CommandQueue.Dequeue();
					done = ProcessMsg(msg);
				}
				if ((State == eState.Idle) && (JobCanceled == true))
				{
					State = eState.end;
				}
				if ((State == eState.Idle) && (device_ref == null))
				{ // responsibility for closing and deleting device has TscDeviceController
					State = eState.end;
				}
			}

			if (State == eState.end)
			{
				if (device_ref != null)
				{
					device_ref.device_status.CS.JobID = 0;
					// JobCancelDone is reported here only when no nested ProcessMsg has ended the
					// job already, so each cancelled job reports it once.
					if (done == false && CanceledInIdle == false)
					{
						env.JobCancelDone(device_ref);
					}
				}
				return true;
			}
			return false;
			}
		}


		//----------------------------- Implementation -----------------------
		private bool IsCommand(Msg msg)
		{
			// Decides which messages may wait in CommandQueue: the seven device and trace-level
			// commands. Replies, timeouts and Ctrl_JobCanceled return false, so a busy state drops
			// them rather than replaying them later.
			bool is_command = false;

			// only command messages are forwarded to the internal queue
			switch (msg.CommandID)
			{
				case eCommandID.Cmd_Dev_CUT_Single_CS:
				case eCommandID.Cmd_Dev_Setup_CS:
				case eCommandID.Cmd_Dev_Alert_CS:
				case eCommandID.Cmd_Dev_Alert_CS_Cancel:
				case eCommandID.Cmd_Dev_Cancel_CS:
				case eCommandID.Cmd_Dev_TermRqu:
				case eCommandID.TscDeviceJob_TraceLevel:
					is_command = true;
					break;
				default:
					is_command = false;
					break;
			}
			return is_command;
		}
		//---------------------------------------------------------------------
		private void NodeTimer_OnTimeOut()
		{
			// The timeout is routed through ProcessMsg, so it takes the same lock as any other
			// message. The return value is discarded.
			Msg msg = new Msg(eCommandID.Rsp_Node_ResponseTimeout);
			ProcessMsg(msg);
		}
		//-------------------------- Attributes -------------------------------
		private enum eState
		{
			/// <summary>
			/// States are named by flow: ConCS1 is the calling side of a set-up, AckCS the
			/// answering side, DiscCS1 a local hang-up, DiscCS2 a remote cancel, and CutCS a forced
			/// cut. The numeric suffixes give the order of the waits within a flow, and end is the
			/// terminal state.
			/// </summary>
			Idle = 0x00,
			ConCS1_waiting_for_DB_response = 0x01,
			ConCS1_waiting_for_Node_response = 0x02,
			ConCS1_waiting_for_DB_response_2 = 0x03,
			ConCS1_waiting_for_Data_response = 0x04,
			ConCS1_waiting_for_DB_response_3 = 0x05,
			AckCS_waiting_for_device_response = 0x06,
			AckCS_waiting_for_DB_response = 0x07,
			AckCS_waiting_for_Data_response = 0x08,
			AckCS_waiting_for_Node_response = 0x09,
			AckCS_waiting_for_Data_response_2 = 0x0A,
			DiscCS1_waiting_for_DB_response = 0x0B,
			DiscCS1_waiting_for_Data_response = 0x0C,
			DiscCS1_waiting_for_DB_response_2 = 0x0D,
			DiscCS2_waiting_for_Data_response = 0x0E,
			DiscCS2_waiting_for_device_response = 0x0F,
			CutCS_waiting_for_device_response = 0x10,
			CutCS_waiting_for_DB_response = 0x11,
			CutCS_waiting_for_Data_response = 0x12,
			CutCS_waiting_for_DB_response_2 = 0x13,
			end = 0x14,
		}

		private eState State;
		private Int32 MyTraceLevel;
		/// <summary>
		/// Set only from Cmd_Dev_Alert_CS_Cancel and used as the conid of that flow's data
		/// disconnect; it is separate from device_status.CS.ChnNo.
		/// </summary>
		private Int64 ChnNo;
		/// <summary>
		/// Holds the handle of the last response timer started for the device, so the matching
		/// reply or timeout case can clear it.
		/// </summary>
		private ResponseTimer ResponseTimer_ref;
		/// <summary>
		/// Set by Cancel and never reset, so once Idle is reached after a cancel, the job ends.
		/// </summary>
		private bool JobCanceled;
		private TscDevice device_ref;
		private TscDeviceController env;
		/// <summary>
		/// FIFO of commands deferred while a flow is waiting. It is drained only from Idle, by
		/// ProcessMsg and by Cancel.
		/// </summary>
		private Queue<Msg> CommandQueue = new Queue<Msg>();
		private string DstGateName = "";
		/// <summary>
		/// Each job owns its node timer. The constructor subscribes its timeout, and the timer is
		/// started only in the two Node-wait flows.
		/// </summary>
		private NodeRspTimer NodeTimer = new NodeRspTimer();
		/// <summary>
		/// Shared by ProcessMsg and Cancel, including their nested calls and the node-timer
		/// callback.
		/// </summary>
		protected Object ProcessMsgLock = new Object();
	}
}
