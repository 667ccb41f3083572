/*
 * Shows a MUC's device list as a grid page and runs the request and response cycles behind it. A
 * read sends a read-devices request to the wizard as a device job. onWizardToUCtrlPage parses the
 * answer into AllDevices, merging the visible and active sensor trees by ServerId, then rebuilds
 * the grid with one RowInfo tag per row. The shared State field decides how the next response is
 * parsed, so every sender sets the parser's search list and State before handing its job over.
 * Context-menu actions mark rows in their tags; getWriteReqMj turns the marked rows into delete,
 * activation and deactivation objects, and another menu path reads a meter's vendor before opening
 * a status, settings or security view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;
using MUCcontrol;
using MUCcontrol.Wizards;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
	/// <summary>
	/// Driven through its UCtrlPage overrides: the wizard calls onWizardToUCtrlPage with responses
	/// and onTimeoutOccored on timeouts, and the remote control calls OnARCCtrlToUCtrlPage.
	/// </summary>
	public class UC_EDLMeterList : UCtrlPage
	{
		/// <summary>
		/// Raised after a read response has been parsed and the grid refilled; the only call here
		/// passes 1.
		/// </summary>
		public delegate void OnReadComplete_Delegate(int step);
		/// <summary>
		/// The new modifier hides the base event of the same name, so a handler added through a
		/// UCtrlPage reference is not called by this raise.
		/// </summary>
		new public event OnReadComplete_Delegate OnReadComplete;

		public delegate void OnWriteComplete_Delegate();
		/// <summary>
		/// Raised after a matching write response has been handled, whether or not every command
		/// was confirmed.
		/// </summary>
		new public event OnWriteComplete_Delegate OnWriteComplete;

		/// <summary>
		/// Supplies ServerID, Username and Password for every request built here, and DeviceType
		/// and ServerID for the saved CSV file name.
		/// </summary>
		MUC_Device MUC_ref = null;
		/// <summary>
		/// One parser is reused for every request. Its search list is replaced before each send, so
		/// a response is parsed against whatever list the most recent sender set.
		/// </summary>
		private ResponseParser ParserObj = null;
		/// <summary>
		/// TIDs of the request last built. They are passed to the parser to match responses, and
		/// the vendor-read path looks up the meter id in them.
		/// </summary>
		private CommonData.TID_List RequestTID_ref = null;
		/// <summary>
		/// Kind of response expected next; it starts as READING, the enum's first value.
		/// </summary>
		private eResponseState State;

		/// <summary>
		/// Keyed by ServerId, so a device that appears in both the visible and the active tree is
		/// held only once.
		/// </summary>
		CommonData.DeviceList AllDevices = null; 

		/// <summary>
		/// Set by a right click on a cell and read by the context-menu handlers; both stay 0 until
		/// the first right click.
		/// </summary>
		private int SelectedRow;
		private int SelectedColumn;
		private bool disableApply;

		/// <summary>
		/// Rebuilt on each getWriteReqMj call and shared with setWriteSearchList, so the request
		/// and its search list describe the same objects.
		/// </summary>
		private List<ObisObj> ActRootObjList;
		private List<ObisObj> DeactRootObjList;
		private List<ObisObj> DelRootObjList;

		/// <summary>
		/// Which view to open once the vendor read is answered; a menu handler sets it before the
		/// request is sent.
		/// </summary>
		private EDLJob CurrentEDLJob;

		/// <summary>
		/// Reused for every export; its Tag carries the CSV text from the menu click to the FileOk
		/// handler.
		/// </summary>
		SaveFileDialog saveDialog = new SaveFileDialog();

		enum eResponseState
		{
			READING,
			READING_EDL_INFO,
			WRITING
		}

		private enum EDLJob
		{
			None,
			Status,
			Settings,
			Security
		}

		/// <summary>
		/// Tag of each grid row. MUC_activeState is the active flag as read, the Target fields hold
		/// what the user asked for, changed marks the row for the next write, and OriginalServerId
		/// is the id written back.
		/// </summary>
		private class RowInfo
		{
			public bool changed;
			public bool MUC_activeState;
			public bool Target_activeState;
			public bool Target_deleteState;
			public string OriginalServerId = "";
		}

		/// <summary>
		/// Rows taken out of the grid after a write response that CheckWriteResponse accepts.
		/// </summary>
		private List<DataGridViewRow> rowsToRemove = new List<DataGridViewRow>();

		/// <summary>
		/// Filled by switchToLanguage for DE or EN; other language ids keep the previous text.
		/// </summary>
		string messageBox_Title = "";
		string messageBox_Info = "";

		// the job's folder of a READ_DEVLIST from the remote control, until its read is answered
		private string arcDirectory;


		/// <summary>
		/// InitializeComponent must run first because the next lines use the context menu it
		/// creates.
		/// </summary>
		public UC_EDLMeterList(string pageID, MUC_Device muc, bool disableApply)
			: base(pageID)
		{
			this.MUC_ref = muc;
			this.disableApply = disableApply;

			InitializeComponent();
			// The context menu is not a child in Controls, so it is listed here so that
			// refreshComponentLanguages in switchToLanguage can reach it.
			topLevelControls = new System.Collections.Generic.List<System.Windows.Forms.Control>();
			topLevelControls.Add(contextMenuStrip1);

			AllDevices = new DeviceList();
			
			ParserObj = new ResponseParser();

			// A read-devices search list is set right away so that a read response can be matched
			// even before SendRequest runs.
			SearchList searchList = ParserObj.BuildReadDevicesSearchList();
			ParserObj.SetSearchList(searchList);

			this.saveDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveDialog_FileOk);

			base.OnUCtrlLoaded();
			setPosHorizontalCenter(this, label1);
		}

		/// <summary>
		/// Empties AllDevices and sends a fresh read request with the MUC's credentials. The grid
		/// keeps its old rows until the response rebuilds it.
		/// </summary>
		public void DEVICE_read()
		{
			AllDevices.Clear();
			RequestGenerator reqGen = new RequestGenerator();
			TID_List outTIDs;
			XmlDocument XSmlReqDoc = reqGen.Build_ReadDevices_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out outTIDs);
            
			SendRequest(XSmlReqDoc, outTIDs);
		}

		/// <summary>
		/// Builds the same read request but returns it so a caller can put it in its own job. Only
		/// the TIDs are stored, so the caller must call setSearchList before the response arrives.
		/// </summary>
		public MsgJob getReqMj()
		{
			AllDevices.Clear();
			RequestGenerator reqGen = new RequestGenerator();
			TID_List outTIDs;
			XmlDocument XSmlReqDoc = reqGen.Build_ReadDevices_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out outTIDs);

			this.RequestTID_ref = outTIDs;
			return BuildReqMj(XSmlReqDoc, outTIDs);
		}

		public void setSearchList()
		{
			SearchList searchList = ParserObj.BuildReadDevicesSearchList();
			ParserObj.SetSearchList(searchList);
			State = eResponseState.READING;
		}

		/// <summary>
		/// The TIDs and the search list are set before the message goes out so that the response is
		/// matched against this request. Input stays disabled until the response handler or a
		/// timeout enables it again.
		/// </summary>
		public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
		{
			this.RequestTID_ref = RequestTIDs;
			setSearchList();

			Msg msgToWizard = new Msg(eCommandID.cmdStartRequestProcess_UCtrlPage);
			msgToWizard.userCtrlPage = this;

			DeviceJob devJob = new DeviceJob(pageID + "R", "R", this);
			devJob.RootMsgReference = msgToWizard;

			MsgJob msgJob = BuildReqMj(doc, RequestTIDs);
			devJob.addMsgJob(msgJob);

			msgToWizard.deviceJob = devJob;

			InputEnable(false);
			State = eResponseState.READING;
			Status = UCtrlPage.eState.SENDING;
			onUCtrlPageToWizard(msgToWizard);
		}

		/// <summary>
		/// Each MsgJob gets a generated six-character id.
		/// </summary>
		private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
		{
			return new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs) { XSmlReqDoc = doc };
		}

		/// <summary>
		/// Handles only received responses and timeouts. The catch-all around the body means an
		/// exception, for example from UInt32.Parse, ends handling silently and skips the remaining
		/// steps, including InputEnable(true) and the completion events.
		/// </summary>
		public override void onWizardToUCtrlPage(Msg msg)
		{
			try
			{

				switch (msg.CommandID)
				{

					case eCommandID.cmdReceivedResponse_DeviceHandler:
						DeviceJob devJob = (DeviceJob)msg.deviceJob;
						// The seek is reset so that the first handled MsgJob is returned; only
						// that one job is looked at per call.
						devJob.resetSeeking_NextHandledIMsgJob();
						MsgJob ReceivedMsgJob = devJob.getNextHandledMsgJob();
						if (ReceivedMsgJob != null)
						{

							switch (State)
							{

								case eResponseState.READING:

									Wizard.PrettyPrintXML(ReceivedMsgJob.XSmlResDoc, Encoding.Unicode);
									bool found = false;

									// If the response does not match the search list, nothing
									// changes, and State stays as it was for the next response.
									found = ParserObj.ParseWithSearchList(ReceivedMsgJob.XSmlResDoc, RequestTID_ref, true);
									if (found)
									{
                                        Status = UCtrlPage.eState.RECEIVED;
										CheckReadResponse(ParserObj);
										// The tree has three levels: one entry per sensor, then a
										// list per sensor, then attribute objects told apart by
										// their OBIS number.
										ObisObj result = ParserObj.result.TryGetObisObj("SichtbareSensoren_Root");

										if (result != null && result.value != null && result.value is ObisList)
										{
											foreach (ObisObj obj in ((ObisList)result.value).ElementList.Values) // Sensor
											{
												if(obj.value != null && obj.value is ObisList)
												{
													foreach(ObisObj obj1 in ((ObisList)obj.value).ElementList.Values) // 0x8181C78200FF
													{
														// A new Device is made for each inner list;
														// attributes missing from the list keep the Device
														// defaults.
														CommonData.Device dev = new CommonData.Device();

														if (obj1.value is ObisList)
														{
															foreach (ObisObj obj2 in ((ObisList)obj1.value).ElementList.Values)
															{
																switch (obj2.path.obisNr)
																{
																	case "0x8181C78204FF": //ServerId
																		dev.ServerId = obj2.value.ToString(); break;
																	case "0x8181C78202FF": //DeviceType
																		dev.DeviceType = obj2.value.ToString(); break;
																	case "0x8181C78214FF": //Gateway/Parent Id
																		dev.ParentServerId = obj2.value.ToString(); break;
																	// The value is parsed as unsigned seconds and added
																	// to midnight on 1 January 1970. For example, 86400
																	// gives the next day at 00:00:00, which is written
																	// in the current culture's date format.
																	case "0x10000090B00":
																		UInt32 sec = UInt32.Parse(obj2.value.ToString());
																		DateTime origin = new DateTime(1970, 1, 1, 0, 0, 0);
																		DateTime time = origin.AddSeconds(sec);
																		dev.Time = time.ToString(); break;  //local time
																	// Time is filled only while it still equals the
																	// empty string, so a seconds value that came earlier
																	// in the same list wins; a seconds value that comes
																	// later overwrites this one.
																	case "0x600800FF":
																		if (dev.Time == "")
																		{
																			dev.Time = obj2.value.ToString();
																		}
                                                                        break; //utc time
																	default:
																		break;
																}
															}
														}

														dev.visible = true;

														// The first entry with a given ServerId is kept and
														// later duplicates are dropped.
														if (!AllDevices.ContainsKey(dev.ServerId))
														{
															AllDevices.Add(dev.ServerId, dev);
														}
													}
												}
											}
										}

										// The second tree is parsed the same way, but its devices
										// are merged into AllDevices instead of only added.
										ObisObj result1 = ParserObj.result.TryGetObisObj("AktiveSensoren_Root");
										if (result1 != null && result1.value != null && result1.value is ObisList)
										{
											foreach (ObisObj obj in ((ObisList)result1.value).ElementList.Values) // Sensor
											{
												if (obj.value != null && obj.value is ObisList)
												{
													foreach (ObisObj obj1 in ((ObisList)obj.value).ElementList.Values) // 0x8181C78200FF
													{
														CommonData.Device dev = new CommonData.Device();

														if (obj1.value is ObisList)
														{
															foreach (ObisObj obj2 in ((ObisList)obj1.value).ElementList.Values)
															{
																switch (obj2.path.obisNr)
																{
																	case "0x8181C78204FF": //ServerId
																		dev.ServerId = obj2.value.ToString(); break;
																	case "0x8181C78202FF": //DeviceType
																		dev.DeviceType = obj2.value.ToString(); break;
																	case "0x8181C78214FF": //Gateway/Parent Id
																		dev.ParentServerId = obj2.value.ToString(); break;
																	case "0x10000090B00":
																		UInt32 sec = UInt32.Parse(obj2.value.ToString());
																		DateTime origin = new DateTime(1970, 1, 1, 0, 0, 0);
																		DateTime time = origin.AddSeconds(sec);
																		dev.Time = time.ToString(); break;  //local time
																	case "0x600800FF":
																		if (dev.Time == "")
																		{
																			dev.Time = obj2.value.ToString();
																		}
                                                                        break; //utc time
																	default:
																		break;
																}
															}
														}

														// TryGetValue replaces the Device made here. A known
														// device just gains active = true and keeps its
														// visible flag; an unknown one is added as active
														// with visible left at its default.
														bool found_in_all = false;
														CommonData.Device tmpDev = new CommonData.Device();
														found_in_all = AllDevices.TryGetValue(dev.ServerId, out tmpDev);

														if (found_in_all)
														{
															tmpDev.active = true;
														}
														else
														{
															dev.active = true;
															AllDevices.Add(dev.ServerId, dev);
														}
													}
												}
											}
										}

										// The grid is rebuilt from AllDevices in enumeration
										// order, numbered from 1. A device that is both visible
										// and active gives a row such as "1", id, time, "X", "X",
										// parent.
										dataGridView1.Rows.Clear();
										int cnt = 1;
										foreach(Device d in AllDevices.Values)
										{
											int positionOfRow = dataGridView1.Rows.Add(new object[] {
                                                cnt.ToString(),
                                                d.ServerId,
                                                d.Time,
                                                d.active           ? "X" : "", 
                                                d.visible          ? "X" : "",
                                                d.ParentServerId                                                
                                                }
											);
                                            
											dataGridView1.Rows[positionOfRow].Visible = true;
                                           
											// The new tag starts with no targets and remembers the
											// read active state and the id, which getWriteReqMj
											// compares against and sends.
											RowInfo o = new RowInfo();
											o.changed = false;
											o.Target_activeState = false;
											o.Target_deleteState = false;
											o.MUC_activeState = d.active;
											o.OriginalServerId = d.ServerId;
											dataGridView1.Rows[positionOfRow].Tag = o;
											cnt++;
										}

										InputEnable(true);
										// arcDirectory is cleared before saving so that a later
										// ordinary read does not save again; the remote control is
										// told "OK" or "Error" from SaveCsv.
										if (arcDirectory != null)
										{
											string dir = arcDirectory;
											arcDirectory = null;
											SendARCCmdsToARCCtrl(new object[] { this, SaveCsv(dir) ? "OK" : "Error" });
										}

										if (OnReadComplete != null) OnReadComplete(1);
									}
									break;

								case eResponseState.READING_EDL_INFO:

									Wizard.PrettyPrintXML(ReceivedMsgJob.XSmlResDoc, Encoding.Unicode);
									bool found2 = false;

									found2 = ParserObj.ParseWithSearchList(ReceivedMsgJob.XSmlResDoc, RequestTID_ref, true);
									if (found2)
									{
										Status = UCtrlPage.eState.RECEIVED;
										CheckReadResponse(ParserObj);

										// Check Vendor
										
										ObisObj res = ParserObj.result.TryGetObisObj("GeraeteIdentifikation_EDLMeterHersteller");
										if (res != null && res.value != null)
										{
											// The vendor arrives as a hex string; it is turned
											// into text and NUL characters are removed before the
											// check.
											string tmp = Converter.HexStr2OctetStr(res.value.ToString());
											tmp = tmp.Replace("\0", "");

											bool ok = false; 

											// The ToUpper makes the vendor match case-insensitive.
											// Another vendor passes only when EDL_METER_IS_ENABLED
											// is set; otherwise a warning appears, German for DE
											// and English for every other language, and no view
											// opens.
											if (tmp.ToUpper().Contains("RENVOVEL"))
											{
												ok = true;
											}
											else if (CommonResources.EDL_METER_IS_ENABLED)
											{
												ok = true;
											}
											else
											{
												switch (CommonResources.CurrentLanguageID)
												{
													case "DE":
														MessageBox.Show(new Form() { TopMost = true }, "Einen Moment:\r\n\r\nLizenz für Drittanbieter EDL-Zähler wird benötigt!", VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
														break;

													case "EN":
													default:
														MessageBox.Show(new Form() { TopMost = true }, "One moment please:\r\n\r\nYou need a 3rd party EDL meter license!", VersionInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
														break;
												}
											}

											if (ok == true)
											{
												// The meter id comes from the request entry stored
												// by getEDL2140MeterInfoReqMj; without it, none of
												// the views below opens.
												string id = null;
												if (RequestTID_ref.Requests.ContainsKey("GeraeteIdentifikation_EDLMeterHersteller"))
												{
													id = RequestTID_ref.Requests["GeraeteIdentifikation_EDLMeterHersteller"].ServerID;
												}

												// A view opens only when the owning wizard is a
												// Wizard_EDLMeterList, and any exception from
												// opening it is swallowed.
												switch (CurrentEDLJob)
												{
													case EDLJob.Status:
														if (this.wizard is Wizard_EDLMeterList)
														{
															try
															{
																if (id != null)
																{
																	((Wizard_EDLMeterList)this.wizard).showEDL2140MeterStatus(id);
																}
															}
															catch { }
														}
														break;

													case EDLJob.Settings:
														if (this.wizard is Wizard_EDLMeterList)
														{
															try
															{
																if (id != null)
																{
																	((Wizard_EDLMeterList)this.wizard).showEDL2140MeterSettings(id);
																}
															}
															catch { }
														}
														break;

													case EDLJob.Security:
														if (this.wizard is Wizard_EDLMeterList)
														{
															try
															{
																if (id != null)
																{
																	((Wizard_EDLMeterList)this.wizard).showEDL2140MeterSecurity(id);
																}
															}
															catch { }
														}
														break;

													default:
														break;
												}
											}
										}
									}

									break;

								case eResponseState.WRITING:
									
									Wizard.PrettyPrintXML(ReceivedMsgJob.XSmlResDoc, Encoding.Unicode);
									bool found1 = false;

									// Unlike the read paths, the write response is parsed without
									// the third argument.
									found1 = ParserObj.ParseWithSearchList(ReceivedMsgJob.XSmlResDoc, RequestTID_ref);

									if (found1)
									{
                                        Status = UCtrlPage.eState.RECEIVED;
										
										// On success the rows queued in rowsToRemove leave the
										// grid. Otherwise, if the grid has rows, the user is asked
										// whether to read again.
										bool writeOk = CheckWriteResponse(ParserObj);
										

										if (writeOk)
										{
											// delete all marked rows
											foreach (DataGridViewRow r in rowsToRemove)
											{
												dataGridView1.Rows.Remove(r);
											}
										}
										else
										{
											if (dataGridView1.Rows.Count > 0)
											{
												// Fills messageBox_Info and messageBox_Title for the
												// current language before the question is shown.
												switchToLanguage(UCtrlPage.CurrentLanguageID);

												DialogResult result = MessageBox.Show(messageBox_Info, messageBox_Title, MessageBoxButtons.YesNo);
												if (result == System.Windows.Forms.DialogResult.Yes)
												{
													// Status was set to RECEIVED just above, so refresh
													// does start a new read here.
													refresh();
												}
											}
										}
										// Changed flags are cleared whether or not the write was
										// confirmed, so rows are sent again only if the user marks
										// them again.
										resetChangedTags();

										InputEnable(true);

										if (OnWriteComplete != null) OnWriteComplete();
									}
									break;

								default:
									break;

							}
						}
						break;

					// Only the status is reset here; onTimeoutOccored enables input again.
					case eCommandID.cmdTimeout_UCtrlPage:
						base.Status = UCtrlPage.eState.IDLE;
						break;

					default:
						break;
				}

			}
			catch {
				
			}
		}

		public override void switchToLanguage(string lanId)
		{
			switch (lanId)
			{
				case "DE":
					messageBox_Title = "Hinweis";
					messageBox_Info = "Nicht alle Setzbefehle wurden positiv quittiert.\r\nWollen Sie die Ansicht aktualisieren?";
					break;

				case "EN":
					messageBox_Title = "Attention";
					messageBox_Info = "Not all commands have been confirmed.\r\nDo You want to update the window?";
					break;

				default:
					break;
			}
			// Runs for every language id, including ones without message texts.
			CommonResources.refreshComponentLanguages(this, topLevelControls, null);
		}

		/// <summary>
		/// Builds a write job from the marked rows and sends it. State is set to WRITING before
		/// sending so that the response takes the write branch, and a lost connection is turned
		/// into a timeout.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			Msg msgToWizard = new Msg(eCommandID.cmdStartRequestProcess_UCtrlPage);
			msgToWizard.userCtrlPage = this;

			DeviceJob devJob = new DeviceJob(pageID + "W", "W", this);
			devJob.RootMsgReference = msgToWizard;
			devJob.behaviorOnConnectionLost = CommonData.CommonResources.eBehaviorOnConnectionLost.ForceTriggerTimeout;

			MsgJob msgJob = getWriteReqMj();
			devJob.addMsgJob(msgJob);

			msgToWizard.deviceJob = devJob;


			InputEnable(false);
			State = eResponseState.WRITING;
			Status = UCtrlPage.eState.SENDING;
			onUCtrlPageToWizard(msgToWizard);
		}

		/// <summary>
		/// Must run after getWriteReqMj has filled the three lists, because it reads them as they
		/// are at that moment.
		/// </summary>
		public void setWriteSearchList()
		{
			SearchList searchList = ParserObj.BuildDevListWriteSearchList(DelRootObjList, ActRootObjList, DeactRootObjList);
			ParserObj.SetSearchList(searchList);
		}

		private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
		{
			return new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs) { XSmlReqDoc = doc };
		}

		/// <summary>
		/// Walks every row. A changed row marked for deletion goes to the delete list. Otherwise a
		/// changed row whose target active state differs from the read state goes to the activation
		/// or the deactivation list. A changed row whose target equals the read state produces
		/// nothing.
		/// </summary>
		public MsgJob getWriteReqMj()
		{
			
			RequestGenerator reqGen = new RequestGenerator();

			Value_List values = new Value_List();

			// reset objects
			ActRootObjList = new List<ObisObj>();
			DeactRootObjList = new List<ObisObj>();
			DelRootObjList = new List<ObisObj>();

			TID_List outTIDs;
			int cnt_act = 0;
			int cnt_deact = 0;
			int cnt_del = 0;

			foreach (DataGridViewRow dgvr in dataGridView1.Rows)
			{
				RowInfo o = (RowInfo)dgvr.Tag;

				if (o.changed == true )
				{									
					if (o.Target_deleteState == true)
					{
						// path for delete 0x81811106FD'XX'FF

						ObisObj result = new ObisObj();
						// The post-increment yields the old count, so the entries are numbered
						// from 01 in two-digit hex within each list. For example, the tenth
						// deletion gets "0x81811106FD0A". X2 is only a minimum width, so a 256th
						// entry gets three digits.
						result.path = new SearchPath() { obisNr = "0x8181C78204FF", path1 = "0x81811106FD" + (cnt_del++ + 1).ToString("X2"), path2 = "0x81811106FDFF" };
						result.FriendlyName = result.path.path2 + ";" + result.path.path1 + ";" + result.path.obisNr;
						result.type = "data";
						result.value = o.OriginalServerId;
						result.HasChildNodes = false;
						result.ValueIsValid = true;

						DelRootObjList.Add(result);
					}
					else if(o.MUC_activeState != o.Target_activeState)
					{
						if (o.Target_activeState == true)
						{
							// path for activation 0x81811106FB'XX'FF
							
							ObisObj result = new ObisObj();
							result.path = new SearchPath() { obisNr = "0x8181C78204FF", path1 = "0x81811106FB" + (cnt_act++ + 1).ToString("X2"), path2 = "0x81811106FBFF" };
							result.FriendlyName = result.path.path2 + ";" + result.path.path1 + ";" + result.path.obisNr;
							result.type = "data";
							result.value = o.OriginalServerId;
							result.HasChildNodes = false;
							result.ValueIsValid = true;							

							ActRootObjList.Add(result);
						}
						else
						{
							// path for deactivation 0x81811106FC'XX'FF
							
							ObisObj result = new ObisObj();
							result.path = new SearchPath() { obisNr = "0x8181C78204FF", path1 = "0x81811106FC" + (cnt_deact++ + 1).ToString("X2"), path2 = "0x81811106FCFF" };
							result.FriendlyName = result.path.path2 + ";" + result.path.path1 + ";" + result.path.obisNr;
							result.type = "data";
							result.value = o.OriginalServerId;
							result.HasChildNodes = false;
							result.ValueIsValid = true;

							DeactRootObjList.Add(result);

						}
					}
				}
			}

			// The search list is built from the same three lists so that the write response is
			// matched against exactly these entries.
			this.setWriteSearchList();

			XmlDocument XSmlReqDoc = reqGen.Build_WriteDeviceActivation_Request(DelRootObjList, ActRootObjList, DeactRootObjList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out outTIDs);
			Wizard.PrettyPrintXML(XSmlReqDoc, Encoding.Unicode);
			// Stored so that the write response handler parses against these TIDs.
			this.RequestTID_ref = outTIDs;
			return BuildWriteReqMj(XSmlReqDoc, RequestTID_ref);
		}

		public void resetChangedTags()
		{
			foreach (DataGridViewRow dgvr in dataGridView1.Rows)
			{
				RowInfo o = (RowInfo)dgvr.Tag;
				
				o.changed = false;
			}
		}

		/// <summary>
		/// Reads only when no request is outstanding (RECEIVED, RECEIVED_TIMEOUT or IDLE), so a
		/// refresh during a send does nothing.
		/// </summary>
		public override void refresh()
		{
			if ((base.Status == UCtrlPage.eState.RECEIVED)
				|| (base.Status == UCtrlPage.eState.RECEIVED_TIMEOUT) 
				|| (base.Status == UCtrlPage.eState.IDLE))
			{
				MUCcontrol.StatusTag.StatusTagChange(this);
				DEVICE_read();
			}
		}

		/// <summary>
		/// Left empty, so the call in InputEnable has no effect on this page.
		/// </summary>
		public override void WriteButtonEnableVisible(bool visible, bool enabled)
		{
		}

		/// <summary>
		/// Returns the stored id of the first selected row, or "" when the grid has no rows.
		/// </summary>
		public string getSelectedServerId()
		{
			if (this.dataGridView1.Rows.Count > 0)
			{
				DataGridViewRow dgvr = dataGridView1.Rows[dataGridView1.SelectedRows[0].Index];
				return ((RowInfo)dgvr.Tag).OriginalServerId;
			}
			return "";
		}

		/// <summary>
		/// Uses the same layout as Csv(): the header line, then one line per row. Each cell is
		/// wrapped in single quotes and followed by a comma and a tab, and each line ends with
		/// CRLF; for example, a row starts with '1',&lt;tab&gt;.
		/// </summary>
		private void clipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			StringBuilder a_csv = new StringBuilder();
			foreach (DataGridViewColumn dataGridViewColumn in this.dataGridView1.Columns)
			{
				if (dataGridViewColumn.HeaderCell != null && dataGridViewColumn.HeaderCell.Value != null)
				{
					a_csv.Append(dataGridViewColumn.HeaderCell.Value.ToString());
				}
				a_csv.Append(',');
				a_csv.Append("\t");
			}
			a_csv.Append('\r');
			a_csv.Append('\n');
			foreach (DataGridViewRow dataGridViewRow in this.dataGridView1.Rows)
			{
				foreach (DataGridViewCell dataGridViewCell in dataGridViewRow.Cells)
				{
					a_csv.Append("'");
					if (dataGridViewCell.Value != null)
					{
						a_csv.Append(dataGridViewCell.Value.ToString());
					}
					a_csv.Append("'");
					a_csv.Append(',');
					a_csv.Append("\t");
				}
				a_csv.Append('\r');
				a_csv.Append('\n');
			}
			// Clipboard.SetText throws when another process holds the clipboard; the catch shows a
			// message in the current language.
			try // It could be that copying to the Clipboard fails
			{
				System.Windows.Forms.Clipboard.SetText(a_csv.ToString());
			}
			catch
			{
				// @BID_56 Clipboard delete failed messages
				switch (UCtrlPage.CurrentLanguageID)
				{
					case "DE":
						System.Windows.Forms.MessageBox.Show("Die Zwischenablage konnte nicht gelöscht werden. Dies tritt i. d. R. auf, wenn die Zwischenablage von einem anderen Prozess verwendet wird.", "Clipboard", System.Windows.Forms.MessageBoxButtons.OK);
						break;

					case "EN":
					default:
						System.Windows.Forms.MessageBox.Show("Clipboard can not be deleted. This usually occurs when the Clipboard is being used by another process.", "Clipboard", System.Windows.Forms.MessageBoxButtons.OK);
						break;
				}
			}
		}

		/// <summary>
		/// The CSV text is captured at click time and stored in the dialog's Tag; it is written
		/// only when the user confirms a file name.
		/// </summary>
		private void cSVToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.saveDialog.Filter = "*.csv|*.csv|*.*|*.*";
			this.saveDialog.Tag = Csv();
			this.saveDialog.ShowDialog();
		}

		/// <summary>
		/// The grid as the CSV export writes it.
		/// </summary>
		private StringBuilder Csv()
		{
			// A header with a null value still gets its separator, so the data columns stay
			// aligned with the header line.
			StringBuilder a_csv = new StringBuilder();
			foreach (DataGridViewColumn dataGridViewColumn in this.dataGridView1.Columns)
			{
				if (dataGridViewColumn.HeaderCell != null && dataGridViewColumn.HeaderCell.Value != null)
				{
					a_csv.Append(dataGridViewColumn.HeaderCell.Value.ToString());
				}
				a_csv.Append(',');
				a_csv.Append("\t");
			}
			a_csv.Append('\r');
			a_csv.Append('\n');
			foreach (DataGridViewRow dataGridViewRow in this.dataGridView1.Rows)
			{
				foreach (DataGridViewCell dataGridViewCell in dataGridViewRow.Cells)
				{
					a_csv.Append("'");
					if (dataGridViewCell.Value != null)
					{
						a_csv.Append(dataGridViewCell.Value.ToString());
					}
					a_csv.Append("'");
					a_csv.Append(',');
					a_csv.Append("\t");
				}
				a_csv.Append('\r');
				a_csv.Append('\n');
			}
			return a_csv;
		}

		/// <summary>
		/// The list of the remote control's read in its folder, as the CSV export saves it.
		/// </summary>
		private bool SaveCsv(string dir)
		{
			// The file name is the current time as yyyy-MM-dd_HH-mm-ss, then "_DeviceList_", the
			// device type, "_", the server id and ".csv". Any failure returns false, which is
			// reported as "Error".
			try
			{
				byte[] bytes = CommonData.Converter.StringToByteArray(Csv().ToString());
				File.WriteAllBytes(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "_DeviceList_" + MUC_ref.DeviceType + "_" + MUC_ref.ServerID + ".csv"), bytes);
				return true;
			}
			catch
			{
				return false;
			}
		}

		private void saveDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// FileMode.Create replaces an existing file of the same name.
			FileStream fileStream = new FileStream(this.saveDialog.FileName, FileMode.Create);
			byte[] bytes = CommonData.Converter.StringToByteArray(this.saveDialog.Tag.ToString());
			fileStream.Write(bytes, 0, bytes.Length);
			fileStream.Close();
		}

		/// <summary>
		/// Marks the row for activation and clears any delete mark. A row read as active with an
		/// untouched tag also passes the test, since its target is false; it becomes changed, but
		/// getWriteReqMj sends nothing for it because target and read state then match.
		/// </summary>
		private void aktivierenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DataGridViewRow gridRow = dataGridView1.Rows[SelectedRow];

			if ((((RowInfo)gridRow.Tag).MUC_activeState == false) || (((RowInfo)gridRow.Tag).Target_activeState == false) || (((RowInfo)gridRow.Tag).Target_deleteState == true))
			{
				((RowInfo)gridRow.Tag).changed = true;
				((RowInfo)gridRow.Tag).Target_activeState = true;
				((RowInfo)gridRow.Tag).Target_deleteState = false;
				gridRow.Cells[3].Value = "X";
			}
		}

		/// <summary>
		/// If the row was read as active, it is marked changed with target inactive, and the write
		/// sends a deactivation. If it was read as inactive but marked for activation, the second
		/// block withdraws that mark and the row is no longer changed. A row that is inactive in
		/// both is left alone.
		/// </summary>
		private void deaktivierenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DataGridViewRow gridRow = dataGridView1.Rows[SelectedRow];

			if ((((RowInfo)gridRow.Tag).MUC_activeState == true) || (((RowInfo)gridRow.Tag).Target_activeState == true))
			{
				if (((RowInfo)gridRow.Tag).MUC_activeState == true)
				{
					((RowInfo)gridRow.Tag).changed = true;
					((RowInfo)gridRow.Tag).Target_activeState = false;
					((RowInfo)gridRow.Tag).Target_deleteState = false;
					gridRow.Cells[3].Value ="";
				}

				if ((((RowInfo)gridRow.Tag).MUC_activeState == false) || ((((RowInfo)gridRow.Tag).Target_activeState == true)))
				{
					((RowInfo)gridRow.Tag).changed = false;
					((RowInfo)gridRow.Tag).Target_activeState = false;
					((RowInfo)gridRow.Tag).Target_deleteState = false;
					gridRow.Cells[3].Value ="";
				}
			}
		}

		/// <summary>
		/// A null cell value makes ToString throw, which the outer catch turns into doing nothing;
		/// an empty value copies nothing.
		/// </summary>
		private void wertClipboardToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				string CellValue = dataGridView1.Rows[SelectedRow].Cells[SelectedColumn].Value.ToString();
				if (CellValue != null && CellValue != "")
				{
					try
					{
						System.Windows.Forms.Clipboard.SetText(CellValue);
					}
					catch
					{
						// @BID_56 Clipboard delete failed messages
						switch (UCtrlPage.CurrentLanguageID)
						{
							case "DE":
								System.Windows.Forms.MessageBox.Show("Die Zwischenablage konnte nicht gelöscht werden. Dies tritt i. d. R. auf, wenn die Zwischenablage von einem anderen Prozess verwendet wird.", "Clipboard", System.Windows.Forms.MessageBoxButtons.OK);
								break;

							case "EN":
							default:
								System.Windows.Forms.MessageBox.Show("Clipboard can not be deleted. This usually occurs when the Clipboard is being used by another process.", "Clipboard", System.Windows.Forms.MessageBoxButtons.OK);
								break;
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reacts only to right clicks on real cells; header clicks have index -1. The indices are
		/// stored and the row is selected before the menu appears at the cursor.
		/// </summary>
		private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0)
			{
				SelectedRow = e.RowIndex;
				SelectedColumn = e.ColumnIndex;
				dataGridView1.Rows[e.RowIndex].Selected = true;

				contextMenuStrip1.Show(Cursor.Position);
			}
		}

		/// <summary>
		/// Builds the search list from the request keys in RequestTID_ref, so
		/// getEDL2140MeterInfoReqMj must have stored its TIDs first.
		/// </summary>
		public void setEDL2140MeterInfoSearchList()
		{
			List<string> MethodNames = new List<string>();

			foreach (string methodname in RequestTID_ref.Requests.Keys)
			{
				MethodNames.Add(methodname);
			}

			SearchList searchList = ParserObj.BuildReadEDLMeterStatusSearchList(MethodNames);
			ParserObj.SetSearchList(searchList);
			State = eResponseState.READING_EDL_INFO;
		}

		/// <summary>
		/// The jobs are built before the search list because building them replaces RequestTID_ref.
		/// This path sets Status to WAITING and does not disable input.
		/// </summary>
		public void SendEDL2140MeterInfoRequest(string serverIdOfMeter)
		{
			Msg msgToWizard = new Msg(eCommandID.cmdStartRequestProcess_UCtrlPage);
			msgToWizard.userCtrlPage = this;

			DeviceJob devJob = new DeviceJob(pageID + "R", "R", this);
			devJob.RootMsgReference = msgToWizard;

			List<MsgJob> msgJobList = getEDL2140MeterInfoReqMj(serverIdOfMeter);
			foreach (MsgJob mj in msgJobList)
			{
				devJob.addMsgJob(mj);
				Wizard.PrettyPrintXML(mj.XSmlReqDoc, Encoding.Unicode);
			}

			msgToWizard.deviceJob = devJob;

			setEDL2140MeterInfoSearchList();
			State = eResponseState.READING_EDL_INFO;
			Status = UCtrlPage.eState.WAITING;
			onUCtrlPageToWizard(msgToWizard);
		}

		/// <summary>
		/// Builds a single vendor-identification read for the meter and returns it as a one-item
		/// list, storing its TIDs in a fresh list. Returns null when the id is null.
		/// </summary>
		public List<MsgJob> getEDL2140MeterInfoReqMj(string serverIdOfMeter)
		{
			if (serverIdOfMeter != null)
			{				
				RequestGenerator reqGen = new RequestGenerator();
				TID_List outTIDs = new TID_List();

				List<MsgJob> outMj = new List<MsgJob>();


				TID_List outTIDs_tmp;
				XmlDocument XSmlReqDoc_tmp = reqGen.Build_EDLMeterStatusRead_Request(serverIdOfMeter, null, null, "GeraeteIdentifikation_EDLMeterHersteller", out outTIDs_tmp);
				MsgJob mj = BuildReqMj(XSmlReqDoc_tmp, outTIDs_tmp);
				outMj.Add(mj);
				outTIDs.Append(outTIDs_tmp);
				this.RequestTID_ref = outTIDs;
				return outMj;
			}
			return null;
		}

		/// <summary>
		/// Takes the ServerId from column 1 of the right-clicked row and does nothing when it is
		/// empty. CurrentEDLJob is set before sending so that the response opens the status view.
		/// </summary>
		private void eDL2140MeterStatusToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DataGridViewRow gridRow = dataGridView1.Rows[SelectedRow];

			if (gridRow.Cells[1].Value != null
			 && gridRow.Cells[1].Value.ToString().Length > 0)
			{
				CurrentEDLJob = EDLJob.Status;
				SendEDL2140MeterInfoRequest(gridRow.Cells[1].Value.ToString());
			}
		}

		/// <summary>
		/// Same as the status item, but the response opens the settings view.
		/// </summary>
		private void eDL2140MeterSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DataGridViewRow gridRow = dataGridView1.Rows[SelectedRow];

			if (gridRow.Cells[1].Value != null
			 && gridRow.Cells[1].Value.ToString().Length > 0)
			{
				CurrentEDLJob = EDLJob.Settings;
				SendEDL2140MeterInfoRequest(gridRow.Cells[1].Value.ToString());
			}
		}

		/// <summary>
		/// Same as the status item, but the response opens the security view.
		/// </summary>
		private void eDL2140MeterSecurityToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DataGridViewRow gridRow = dataGridView1.Rows[SelectedRow];

			if (gridRow.Cells[1].Value != null
			 && gridRow.Cells[1].Value.ToString().Length > 0)
			{
				CurrentEDLJob = EDLJob.Security;
				SendEDL2140MeterInfoRequest(gridRow.Cells[1].Value.ToString());
			}        
		}

		public void InputEnable(bool enable)
		{
			WriteButtonEnableVisible(true, enable);

			dataGridView1.Enabled = enable;
		}

		/// <summary>
		/// RECEIVED_TIMEOUT lets refresh start a new read afterwards.
		/// </summary>
		public override void onTimeoutOccored(object barker)
		{
			InputEnable(true);
			base.Status = UCtrlPage.eState.RECEIVED_TIMEOUT;
		}

		/// <summary>
		/// READ_DEVLIST from the remote control: cmds[1] the job's folder. The list is read, saved
		/// there and the result reported ("OK", "Error").
		/// </summary>
		public override void OnARCCtrlToUCtrlPage(object[] cmds)
		{
			// The command name is compared in upper case; other commands and shorter arrays are
			// ignored.
			if (cmds != null && cmds.Length >= 2 && cmds[0].ToString().ToUpper() == "READ_DEVLIST")
			{
				arcDirectory = cmds[1].ToString();
				DEVICE_read();
			}
		}

		/// <summary>
		/// Writes one Device element per entry, with Time under the attribute Status. LoadData
		/// reads these same attribute names back.
		/// </summary>
		public void ExportXml(TextWriter tw)
		{
			tw.WriteLine("\t<Devices>");

			foreach (string key in AllDevices.Keys)
			{
				Device dev = AllDevices[key];

				tw.WriteLine("\t\t<Device ServerId=\"" + key + "\"");
				tw.WriteLine("\t\t\tStatus=\"" + dev.Time + "\"");
				tw.WriteLine("\t\t\tActive=\"" + dev.active + "\"");
				tw.WriteLine("\t\t\tVisible=\"" + dev.visible + "\"");
				tw.WriteLine("\t\t\tParent=\"" + dev.ParentServerId + "\" />");
			}

			tw.WriteLine("\t</Devices>");
		}

		override public void SaveData(TextWriter tw)
		{
			tw.WriteLine("<PANEL Type=\"DeviceListMeter\">");
			ExportXml(tw);
			tw.WriteLine("</PANEL>");
		}


		/// <summary>
		/// Replaces AllDevices with the Device elements in the panel XML. The grid is rebuilt only
		/// when at least one such element exists; otherwise the old rows stay.
		/// </summary>
		override public void LoadData(string xml)
		{
			IsImported = true;
			AllDevices.Clear();

			XmlDocument doc = new XmlDocument();
			// With no resolver, external resources referenced by the XML are not fetched.
			doc.XmlResolver = null;
			doc.LoadXml(xml);
			XmlNodeList list = doc.GetElementsByTagName("Device");

			if (list.Count > 0)
			{
				foreach (XmlNode node in list)
				{
					Device dev = new Device();
                                        
					foreach (XmlAttribute attrib in node.Attributes)
					{
						switch (attrib.Name)
						{
							case "ServerId":
								dev.ServerId = attrib.Value.ToString(); break;
							case "Status":
								dev.Time = attrib.Value.ToString(); break;
							case "Active":
								string s4 = attrib.Value.ToString();
								// Only "True" or "true" count as set, which covers bool.ToString
								// output from ExportXml; any other text clears the flag.
								if (s4 == "True" || s4 == "true")
								{
									dev.active = true;
								}
								else
								{
									dev.active = false;
								} break;
							case "Visible":
								string s5 = attrib.Value.ToString();
								if (s5 == "True" || s5 == "true")
								{
									dev.visible = true;
								}
								else
								{
									dev.visible = false;
								} break;
							case "Parent":
								dev.ParentServerId = attrib.Value.ToString(); break;
							default:
								break;
						}
					}					
					AllDevices.Add(dev.ServerId, dev);
				}

                dataGridView1.Rows.Clear();
                int cnt = 1;
                foreach (Device d in AllDevices.Values)
                {
                    // Marks here are "    X" with leading spaces, unlike the plain "X" written
                    // after a read.
                    int positionOfRow = dataGridView1.Rows.Add(new object[] {
                                                cnt.ToString(),
                                                d.ServerId,
                                                d.Time,
                                                d.active           ? "    X" : "", 
                                                d.visible          ? "    X" : "",
                                                d.ParentServerId                                                
                                                }
                    );

                    RowInfo o = new RowInfo();
                    o.changed = false;
                    o.Target_activeState = false;
                    o.Target_deleteState = false;
                    o.MUC_activeState = d.active;
                    dataGridView1.Rows[positionOfRow].Tag = o;
                    cnt++;
                }
			}
		}

		/// <summary>
		/// Re-centres the label whenever its text changes, for example after a language switch.
		/// </summary>
		private void label1_TextChanged(object sender, EventArgs e)
		{
			setPosHorizontalCenter(this, label1);
		}

		/// <summary>
		/// Key presses in the grid are passed to the base page's forwarding.
		/// </summary>
		private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
		{
			onForwardingKeyEvents(sender, e);
		}

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: a read-only grid with full-row single selection, the six-item context
		/// menu, and the handler wiring for clicks, keys and label text changes.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_EDLMeterList));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			this.label1 = new System.Windows.Forms.Label();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.wertClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.eDL2140MeterStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.eDL2140MeterSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.eDL2140MeterSecurityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToResizeColumns = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.RoyalBlue;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lavender;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6});
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLightLight;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.RoyalBlue;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridView1.GridColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.dataGridView1, "dataGridView1");
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.RoyalBlue;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseClick);
			this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
			// 
			// contextMenuStrip1
			// 
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wertClipboardToolStripMenuItem,
            this.clipboardToolStripMenuItem,
            this.cSVToolStripMenuItem,
            this.eDL2140MeterStatusToolStripMenuItem,
            this.eDL2140MeterSettingsToolStripMenuItem,
            this.eDL2140MeterSecurityToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			// 
			// wertClipboardToolStripMenuItem
			// 
			this.wertClipboardToolStripMenuItem.Name = "wertClipboardToolStripMenuItem";
			resources.ApplyResources(this.wertClipboardToolStripMenuItem, "wertClipboardToolStripMenuItem");
			this.wertClipboardToolStripMenuItem.Click += new System.EventHandler(this.wertClipboardToolStripMenuItem_Click);
			// 
			// clipboardToolStripMenuItem
			// 
			this.clipboardToolStripMenuItem.Name = "clipboardToolStripMenuItem";
			resources.ApplyResources(this.clipboardToolStripMenuItem, "clipboardToolStripMenuItem");
			this.clipboardToolStripMenuItem.Click += new System.EventHandler(this.clipboardToolStripMenuItem_Click);
			// 
			// cSVToolStripMenuItem
			// 
			this.cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
			resources.ApplyResources(this.cSVToolStripMenuItem, "cSVToolStripMenuItem");
			this.cSVToolStripMenuItem.Click += new System.EventHandler(this.cSVToolStripMenuItem_Click);
			// 
			// eDL2140MeterStatusToolStripMenuItem
			// 
			this.eDL2140MeterStatusToolStripMenuItem.Name = "eDL2140MeterStatusToolStripMenuItem";
			resources.ApplyResources(this.eDL2140MeterStatusToolStripMenuItem, "eDL2140MeterStatusToolStripMenuItem");
			this.eDL2140MeterStatusToolStripMenuItem.Click += new System.EventHandler(this.eDL2140MeterStatusToolStripMenuItem_Click);
			// 
			// eDL2140MeterSettingsToolStripMenuItem
			// 
			this.eDL2140MeterSettingsToolStripMenuItem.Name = "eDL2140MeterSettingsToolStripMenuItem";
			resources.ApplyResources(this.eDL2140MeterSettingsToolStripMenuItem, "eDL2140MeterSettingsToolStripMenuItem");
			this.eDL2140MeterSettingsToolStripMenuItem.Click += new System.EventHandler(this.eDL2140MeterSettingsToolStripMenuItem_Click);
			// 
			// eDL2140MeterSecurityToolStripMenuItem
			// 
			this.eDL2140MeterSecurityToolStripMenuItem.Name = "eDL2140MeterSecurityToolStripMenuItem";
			resources.ApplyResources(this.eDL2140MeterSecurityToolStripMenuItem, "eDL2140MeterSecurityToolStripMenuItem");
			this.eDL2140MeterSecurityToolStripMenuItem.Click += new System.EventHandler(this.eDL2140MeterSecurityToolStripMenuItem_Click);
			// 
			// Column1
			// 
			resources.ApplyResources(this.Column1, "Column1");
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			// 
			// Column2
			// 
			resources.ApplyResources(this.Column2, "Column2");
			this.Column2.Name = "Column2";
			this.Column2.ReadOnly = true;
			// 
			// Column3
			// 
			resources.ApplyResources(this.Column3, "Column3");
			this.Column3.Name = "Column3";
			this.Column3.ReadOnly = true;
			// 
			// Column4
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column4.DefaultCellStyle = dataGridViewCellStyle5;
			resources.ApplyResources(this.Column4, "Column4");
			this.Column4.Name = "Column4";
			this.Column4.ReadOnly = true;
			// 
			// Column5
			// 
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column5.DefaultCellStyle = dataGridViewCellStyle6;
			resources.ApplyResources(this.Column5, "Column5");
			this.Column5.Name = "Column5";
			this.Column5.ReadOnly = true;
			// 
			// Column6
			// 
			resources.ApplyResources(this.Column6, "Column6");
			this.Column6.Name = "Column6";
			this.Column6.ReadOnly = true;
			// 
			// UC_EDLMeterList
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.label1);
			this.Name = "UC_EDLMeterList";
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem eDL2140MeterStatusToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem wertClipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cSVToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem eDL2140MeterSettingsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem eDL2140MeterSecurityToolStripMenuItem;
		/// <summary>
		/// The column order matches the values added per row: number, ServerId, time, active mark,
		/// visible mark and parent id.
		/// </summary>
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
	}
}
