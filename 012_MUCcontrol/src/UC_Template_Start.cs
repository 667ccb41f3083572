/*
 * A start page showing a caption and a centered button; pressing the button disables it and raises
 * OnStartButton with the page so a listener can carry on. Responses that come back through the
 * wizard are parsed by State against the push read search list armed in the constructor, and are
 * checked with CheckReadResponse or CheckWriteResponse. Refresh only updates the status tag and
 * never issues a request.
 */
using System;
using System.Windows.Forms;
using System.Text;
using CommonData;
using MUCcontrol_DeviceHandler;
using MUCcontrol;
using MUC_Cfg_ResponseParser;
using ProcessMonitor;

namespace MUCcontrol
{
	public partial class UC_Template_Start : UCtrlPage
	{
		private MUC_Device MUC_ref;
		private ResponseParser ParserObj;

		public delegate void OnStartButton_Delegate(UCtrlPage ucp);
		public event OnStartButton_Delegate OnStartButton;

		private enum eResponseState
		{
			READING,
			WRITING
		}
		private eResponseState State;


		public UC_Template_Start(string pageID, MUC_Device muc) :
			base(pageID)
		{
			MUC_ref = muc;
			
			// Marks the page as not refreshable, a flag kept by the base class.
			this.RefreshAllowed = false;

			InitializeComponent();

			ParserObj = new ResponseParser();
			SearchList sl = ParserObj.BuildReadDcPushSearchList();
			ParserObj.SetSearchList(sl);

			this.OnUCtrlLoaded(); // do this at the end of the constructor
			setPosHorizontalCenter(this, label1);
			// The button is centered horizontally and keeps its designer Y position.
			setPosHorizontalCenter(this, button1, button1.Location.Y);
			registerApplyContol( button1 );
		}


		#region overrides: from DockContent via UCtrlPage
		public override void onWizardToUCtrlPage(Msg msg)
		{
			try
			{
				switch (msg.CommandID)
				{
					case eCommandID.ResponseMsg:
						DeviceJob rxDj = (DeviceJob)msg.deviceJob;
						rxDj.resetSeeking_NextHandledIMsgJob();
						MsgJob rxMJ = rxDj.getNextHandledMsgJob() as MsgJob;
						if (rxMJ != null)
						{
							Wizard.PrettyPrintXML(rxMJ.XSmlResDoc, System.Text.Encoding.Unicode);

							switch (State)
							{
								case eResponseState.READING:
									bool ParseResult;
									ParseResult = false;
									// No request TIDs are passed, since this page stores none.
									ParseResult = ParserObj.ParseWithSearchList(rxMJ.XSmlResDoc, null);

									if (ParseResult == true)
									{
										CheckReadResponse(ParserObj);
									}
									break;

								case eResponseState.WRITING:
									bool ParseResult_WriteResponse;
									ParseResult_WriteResponse = false;
									ParseResult_WriteResponse = ParserObj.ParseWithSearchList(rxMJ.XSmlResDoc, null);

									bool SendResultOk;
									if (ParseResult_WriteResponse == true)
									{
										SendResultOk = CheckWriteResponse(ParserObj);
									}
									break;

								default:
									break;
							}
						}
						break;
				}
			}
			catch
			{
			}
		}

		public override void switchToLanguage(string lanId)
		{
			switch (lanId)
			{
				case "DE": break;
				case "EN": break;
			}
			CommonResources.refreshComponentLanguages(this, null);
		}

		public override void refresh()
		{
			// Only the status tag is updated here; no read is sent.
			StatusTag.StatusTagChange(this);
		}

		// localy overridden >begin<
		// allow ro disable Read or Write-button manualy
		public override void WriteButtonEnableVisible(bool visible, bool enabled)
		{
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

			// The button is enabled only when writing is allowed and enabling was requested.
			if (IsWriteEnabledAllowed() && enabled)
			{
				button1.Enabled = enabled;
			}
			else
			{
				button1.Enabled = false;
			}
		}
		// localy overridden <end<
		#endregion


		private void button1_Click(object sender, EventArgs e)
		{
			// The button is disabled only when a listener is attached, and nothing in this page
			// enables it again apart from WriteButtonEnableVisible.
			if (OnStartButton != null)
			{
				button1.Enabled = false;
				OnStartButton(this);
			}
		}



		/// <summary>
		/// A timeout leaves this page unchanged.
		/// </summary>
		public override void onTimeoutOccored(Object barker)
		{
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
