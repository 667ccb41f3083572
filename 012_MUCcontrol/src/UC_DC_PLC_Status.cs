/*
 * A page that reads a PLC network status from the device through the wizard message pipeline and
 * shows two of its values in text boxes. PLC_read, also called from refresh, builds a request
 * document, wraps it in a Msg, DeviceJob and MsgJob, arms the parser's read search list, sets
 * State to READING and passes the message on with onUCtrlPageToWizard. The response returns
 * through onWizardToUCtrlPage, which parses it against the stored request TIDs, fills the text
 * boxes, re-enables input and raises OnReadComplete. State is shared between sending and receiving
 * and decides whether a response is handled as a read or a write. SaveData and LoadData write and
 * read the page as XML.
 */
using System;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;
using MUCcontrol;
using System.Xml.XPath;
using ProcessMonitor;
using System.IO;
using MUC_Cfg_ResponseParser;
using System.Threading;
using System.Windows.Forms;


namespace MUCcontrol
{
	public partial class UC_DC_PLC_Status: UCtrlPage
	{
		/// <summary>
		/// Device whose ServerID, Username and Password go into each read request and whose
		/// DeviceType selects the write search list.
		/// </summary>
		private MUC_Device MUC_ref;
		/// <summary>
		/// onWizardToUCtrlPage parses with whatever search list is current, so the list must be set
		/// to match a request before its response arrives.
		/// </summary>
		private ResponseParser ParserObj;
		/// <summary>
		/// TIDs of the latest read request, set by SendRequest and getReqMj and passed to the
		/// parser to match the response to that request.
		/// </summary>
		CommonData.TID_List RequestTID_ref;

		/// <summary>
		/// Raised with step 1 after a read response has been parsed and shown.
		/// </summary>
		public delegate void OnReadComplete_Delegate(int step);
		public event OnReadComplete_Delegate OnReadComplete;
		public delegate void OnWriteComplete_Delegate();
		public event OnWriteComplete_Delegate OnWriteComplete;
		enum eResponseState
		{
			READING,
			WRITING
		}
		/// <summary>
		/// Chooses how the next response is parsed; its default is READING, the first enum member,
		/// which agrees with the read search list armed in the constructor.
		/// </summary>
		eResponseState State;


		public UC_DC_PLC_Status(string pageID, MUC_Device muc) :
			base(pageID)
		{
			MUC_ref = muc;
			
			InitializeComponent();

			ParserObj = new ResponseParser();
			SearchList sl = ParserObj.BuildReadDcPlcNetworkStatusSearchList();
			ParserObj.SetSearchList(sl);

			// OnUCtrlLoaded and the centering below both use the controls that InitializeComponent
			// creates.
			this.OnUCtrlLoaded(); // has to be done after InitializeComponent() !!!		
			
			// label1_TextChanged centers the label again whenever its caption changes, for example
			// after a language switch.
			setPosHorizontalCenter(this, label1);
			registerApplyContol(button1);

			switchToLanguage(UCtrlPage.CurrentLanguageID); //sets captions
		}



		/**********************************************************************/
		/* Load data from device...                                           */
		/**********************************************************************/
		public void PLC_read()
		{
			// RequestTIDs is filled through the out parameter and handed to SendRequest together
			// with the document.
			RequestGenerator RG = new RequestGenerator();
			TID_List RequestTIDs;
			XmlDocument doc = null;
			// generate Request_xml
			doc = RG.Build_DCPlcNetworkStatusRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
			// and SEND it
			this.SendRequest(doc, RequestTIDs);
		}

		/// <summary>
		/// Sends a prepared read request; the job ID is pageID plus "R", and the MsgJob gets a
		/// generated 6-character ID.
		/// </summary>
		public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
		{
			RequestTID_ref = RequestTIDs;
			// Input is disabled first, and only a parsed response or onTimeoutOccored re-enables
			// it.
			this.InputEnable( false );
			Msg m = new Msg(eCommandID.xSmlMessage);
			m.userCtrlPage = this;
			DeviceJob dj = new DeviceJob(this.pageID + "R", "R", this);
			dj.RootMsgReference = m;
			MsgJob mj = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
			mj.XSmlReqDoc = doc;
			dj.addMsgJob(mj);
			m.deviceJob = dj;

			// to read plc status
			SearchList sl = ParserObj.BuildReadDcPlcNetworkStatusSearchList();
			ParserObj.SetSearchList(sl);
			State = eResponseState.READING;

			// While Status is Requesting, refresh issues no further read.
			this.Status = UCtrlPage.eState.Requesting;
			onUCtrlPageToWizard(m);
		}
		
		/// <summary>
		/// Erzeugt eine MsgJob-Instanz
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="RequestTIDs"></param>
		/// <returns></returns>
		MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
		{
			// Creates the MsgJob the same way SendRequest does, but does not send it.
			MsgJob retMj = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
			retMj.XSmlReqDoc = doc;
			return retMj;
		}
		/// <summary>
		/// Erzeugt eine MsgJob-Instanz mit Request-Daten
		/// </summary>
		/// <returns></returns>
		public MsgJob getReqMj()
		{
			// Builds the read request for a caller that bundles the job into its own DeviceJob;
			// the parser and State are left alone, which setSearchList takes care of.
			RequestGenerator RG = new RequestGenerator();
			TID_List RequestTIDs;
			XmlDocument doc = null;
			// generate Request_xml
			doc = RG.Build_DCPlcNetworkStatusRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
			RequestTID_ref = RequestTIDs;

			return BuildReqMj(doc, RequestTIDs);
		}

		/// <summary>
		/// Searchlist-Objekt erzeugen und dem Parserobjekt bekannt machen
		/// </summary>
		public void setSearchList()
		{
			// to read plc status
			SearchList sl = ParserObj.BuildReadDcPlcNetworkStatusSearchList();
			ParserObj.SetSearchList( sl );
			State = eResponseState.READING;
		}

		/**********************************************************************/
		/* catch wizard responses...                                          */
		/**********************************************************************/
		#region catch Wizard_states:
		/// <summary>
		/// Wizard-Daten für Anzeige vorbereiten
		/// </summary>
		/// <param name="msg">erhaltene Antwortdaten von xmlDb</param>
		public override void onWizardToUCtrlPage(Msg msg)
		{
			// Any exception while handling a message ends handling silently, leaving Status and
			// input as they were.
			try
			{
				switch (msg.CommandID)
				{
					case eCommandID.ResponseMsg:
						DeviceJob rxDj = (DeviceJob)msg.deviceJob;
						// The seek position is reset so that only the first handled MsgJob of the
						// returned DeviceJob is processed.
						rxDj.resetSeeking_NextHandledIMsgJob();
						MsgJob rxMJ = rxDj.getNextHandledMsgJob() as MsgJob;
						if (rxMJ != null)
						{
							switch (State)
							{
								case eResponseState.READING:
									bool ParseResult;
									ParseResult = false;
									// The read parse passes true as a third argument, which the
									// write parse does not.
									ParseResult = ParserObj.ParseWithSearchList(rxMJ.XSmlResDoc, RequestTID_ref, true);

									// When parsing fails nothing here changes, so input stays
									// disabled until onTimeoutOccored runs.
									if (ParseResult == true)
									{
										this.Status = UCtrlPage.eState.Loadcomplete;

										CheckReadResponse(ParserObj);

										// Parsed values are looked up by tag name: the remaining
										// connects go to textBox1 and the end time of
										// synchronisation to textBox2.
										ValueToGuiObject("PLC_Status_ConnectsRemaining", textBox1, ParserObj);
										ValueToGuiObject("PLC_Status_EndTimeOfSynchronisation", textBox2, ParserObj);

										InputEnable(true);
										if (OnReadComplete != null)
											OnReadComplete(1);
									}
									break;

								case eResponseState.WRITING:
									bool ParseResult_WriteResponse;
									ParseResult_WriteResponse = false;
									ParseResult_WriteResponse = ParserObj.ParseWithSearchList(rxMJ.XSmlResDoc, RequestTID_ref);

									if (ParseResult_WriteResponse == true)
									{
										this.Status = UCtrlPage.eState.Loadcomplete;

										bool SendResultOk;
										SendResultOk = CheckWriteResponse(ParserObj);
										InputEnable(true);
										if (OnWriteComplete != null)
											OnWriteComplete();
									}
									break;

								default:
									break;
							}
						}
						break;
					// Setting Initial lets the next refresh start a new read.
					case eCommandID.CancelJobs:
						this.Status = UCtrlPage.eState.Initial;
						break;
					default:
						break;
				}
			}
			catch
			{
			}
		}
		#endregion overrides: from DockContent via UCtrlPage


		#region Sprache
		/**********************************************************************/
		/* Sprache                                                            */
		/**********************************************************************/
		/// <summary>
		/// Sprachumschaltung von nicht von der Klasse verwalteten objekten.
		/// Achtung! Umschaltung dynamischer Inhalte muss hier programmiert werden.
		/// </summary>
		/// <param name="lanId">"DE" viw "EN"</param>
		public override void switchToLanguage(string lanId)
		{
			// Neither case does any work; all captions are refreshed by the call below.
			switch (lanId)
			{
				case "DE":
					break;

				case "EN":
					break;
			}
			CommonResources.refreshComponentLanguages(this, null);
		}
		#endregion


		/**********************************************************************/
		/* Button - send data to device                                       */
		/**********************************************************************/
		/// <summary>
		/// Button sendet die Daten zum Gerät
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			// generate request-xml-document
			MsgJob mj = getWriteReqMj();

			// The write request is built and sent only if getWriteReqMj returns a job.
			if (mj != null)
			{
				// erwartete Daten im Request-dokument
				setWriteSearchList();
				Msg m = new Msg(eCommandID.xSmlMessage);
				m.userCtrlPage = this;
				// Unlike the read job, the write job uses the suffix "W" and asks for a connection
				// test request if the connection is lost.
				DeviceJob dj = new DeviceJob(this.pageID + "W", "W", this);
				dj.RootMsgReference = m;
				dj.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.ConnectionTestRequest;
				dj.addMsgJob(mj);
				m.deviceJob = dj;

				// State must be WRITING before the message leaves, so that the response is parsed
				// as a write.
				setWritingState();
				this.onUCtrlPageToWizard(m);
			}
		}
		public void setWritingState()
		{
			InputEnable(false);
			State = eResponseState.WRITING;
			this.Status = UCtrlPage.eState.Requesting;
		}
		
		/// <summary>
		/// Searchlist-Objekt erzeugen und dem Parserobjekt bekannt machen
		/// </summary>
		public void setWriteSearchList()
		{
			// The write search list depends on the device type.
			SearchList sl = ParserObj.BuildWriteDcPlcSearchList(MUC_ref.DeviceType);
			ParserObj.SetSearchList( sl );
		}
		
		/// <summary>
		/// Erzeugt eine MsgJob-Instanz
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="RequestTIDs"></param>
		/// <returns></returns>
		MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
		{
			// Same construction as BuildReqMj, used for write documents.
			MsgJob RetMj = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
			RetMj.XSmlReqDoc = doc;
			return RetMj;
		}
		/// <summary>
		/// Erzeugt eine MsgJob-Instanz mit Request-Daten
		/// </summary>
		/// <returns></returns>
		public MsgJob getWriteReqMj()
		{
			return null;
		}
		
		#region XRESETS

		/// <summary>
		/// Für BuildWriteRequest-Nachrichten nötig
		/// </summary>
		public void resetChangedTags()
		{
        }
		#endregion


		/// <summary>
		/// Eigene locale Write-Buttonsteuerung
		/// </summary>
		/// <param name="visible"></param>
		/// <param name="enabled"></param>
		public override void WriteButtonEnableVisible(bool visible, bool enabled)
		{
			// The requested values are recorded even when the permission checks below override
			// them.
			lastWriteVisible = visible;
			lastWriteEnabled = enabled;
			if (IsWriteVisibleAllowed())
			{
				button1.Visible = visible;
			}
			else
			{
				button1.Visible = false;
			}

			// The button is enabled only when writing is allowed and enabling was requested;
			// visibility follows IsWriteVisibleAllowed alone.
			if (IsWriteEnabledAllowed() && enabled)
			{
				button1.Enabled = enabled;
			}
			else
			{
				button1.Enabled = false;
			}
		}
		/// <summary>
		/// Gegeben, in UCtrlPage wird diese Methode bei Bedarf aufgerufen.
		/// </summary>
		public override void refresh()
		{
			// A new read starts only after a completed load, a timeout or a cancel/initial state,
			// never while a request is pending.
			if (Status == eState.Loadcomplete || Status == eState.Timeout || Status == eState.Initial)
			{
				// PLC Daten vom Device laden...
				StatusTag.StatusTagChange(this);
				PLC_read();
			}
		}


		#region Load/Save local
		/**********************************************************************/
		/* Load/Save other                                                    */
		/**********************************************************************/
		public void SaveXml(TextWriter tw)
		{
			ExportXml(tw);
		}
		
		public void ExportXml(TextWriter tw)
		{
			// Für Export und Projektbackup
		}
		

		public void ExportXmlStatus(TextWriter tw)
		{
			// Für Export und Projektbackup
		}
		#endregion


		#region Status Load/Save
		public override void SaveData(TextWriter tw)
		{
			// The page is saved as a PANEL element of type PLC-Status that encloses the output of
			// SaveXml and ExportXmlStatus.
			tw.WriteLine("<PANEL Type=\"PLC-Status\">");
			
			SaveXml(tw);
			ExportXmlStatus(tw);
			
			tw.WriteLine("</PANEL>");
		}
		
		public override void LoadData(string xml)		
		{
			IsImported = true;

			XmlDocument xDoc = new XmlDocument();
			// Without a resolver, external DTDs and entities in the loaded XML are not fetched.
			xDoc.XmlResolver = null;
			xDoc.LoadXml(xml);
			// Only the first PLC element is read, and PLC_Status is looked up only when such an
			// element exists.
			XmlNodeList InSections = xDoc.GetElementsByTagName("PLC");
			if (InSections.Count > 0)
			{
				foreach (XmlNode subnode in InSections[0].ChildNodes)
				{
					switch (subnode.Name)
					{
						case "UtilityID":
							string UtilityID = subnode.InnerText;
							break;
						case "Power":
							string StartTime = subnode.InnerText;
							break;
					}
				}
				
				// Both values default to empty, so a missing child clears its text box; a
				// PLC_Status containing only SerialNum leaves textBox2 empty.
				string SerialNum = "";
				string NetworkId = "";
				XmlNodeList InSections_PlcStatus = xDoc.GetElementsByTagName("PLC_Status");
				if (InSections_PlcStatus.Count > 0)
				{
					foreach (XmlNode subnode in InSections_PlcStatus[0].ChildNodes)
					{
						switch (subnode.Name)
						{
							case "SerialNum":
								SerialNum = subnode.InnerText;
								break;
							case "NetworkId":
								NetworkId = subnode.InnerText;
								break;
							case "Quality":
								string Quality = subnode.InnerText;
								break;
						}
					}
	
					// On load, SerialNum fills textBox1 and NetworkId fills textBox2.
					textBox1.Text = SerialNum;
					textBox2.Text = NetworkId;
				}
			}
		}
		#endregion

		#region Statustext UI
		/// <summary>
		/// gibt den Write-Button frei oder sperrt ihn
		/// </summary>
		public void InputEnable(bool enable)
		{
			// The button is always requested visible; only its enabled state follows the argument.
			WriteButtonEnableVisible(true, enable);
		}
		#endregion


		public override void onTimeoutOccored(Object barker)
		{
			// Re-enables input and records Timeout, so refresh may start a new read.
			InputEnable(true);
			this.Status = UCtrlPage.eState.Timeout;
		}


		/// <summary>
		/// Position des Labels soll sich nach Textlänge und Spracheinstellung verändern
		/// </summary>
		private void label1_TextChanged(object sender, EventArgs e)
		{
			setPosHorizontalCenter(this, label1);
		}
	}
}
