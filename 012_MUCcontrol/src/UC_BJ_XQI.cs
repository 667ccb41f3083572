/*
 * A WinForms page that reads and writes three device settings over the wizard and device handler:
 * an on/off flag and two port numbers. A read starts in refresh or XQI_read and goes to
 * SendRequest, which wraps the request document in a Msg, DeviceJob and MsgJob, sets State to
 * READING and hands the message on. The response comes back through onWizardToUCtrlPage, which
 * parses it with ParserObj against RequestTID_ref, fills the controls and raises OnReadComplete.
 * Edits set each control's StatusTag.changed flag, and button1_Click sends only the changed
 * values. The active search list, State and RequestTID_ref must match the pending request before
 * its response arrives.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using CommonData;

using MUCcontrol_DeviceHandler;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
	public class UC_BJ_XQI : UCtrlPage
	{
		/// <summary>
		/// The step argument carries a number; this page only ever raises the event with 1.
		/// </summary>
		public delegate void OnReadComplete_Delegate(int step);
		public delegate void OnWriteComplete_Delegate();

		public event OnReadComplete_Delegate OnReadComplete;
		public event OnWriteComplete_Delegate OnWriteComplete;

    /// <summary>
    /// Supplies the ServerID, Username and Password that go into every read and write request.
    /// </summary>
    private MUC_Device MUC_ref;

		/// <summary>
		/// TIDs of the most recent request; each request builder overwrites this, and responses are
		/// parsed against it.
		/// </summary>
		private CommonData.TID_List RequestTID_ref;
    /// <summary>
    /// Selects which branch of onWizardToUCtrlPage handles the next response; the default value is
    /// READING because it is the first enum member (0).
    /// </summary>
    private eResponseState State;

    /// <summary>
    /// Holds one search list at a time; the read list and the write list replace each other.
    /// </summary>
    private ResponseParser ParserObj;
    
    /// <summary>
    /// Rebuilt on every call to getWriteReqMj, and read by setWriteSearchList, so
    /// setWriteSearchList has to run after getWriteReqMj.
    /// </summary>
    CommonData.Value_List ValuesToWrite;

		private enum eResponseState : int {
      READING,
      WRITING
    }
		
	  /// <summary>
	  /// Designer variables
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.NumericUpDown numericUpDown1;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.NumericUpDown numericUpDown2;
    /// <summary>
    /// Konstruktor
		/// </summary>
    public UC_BJ_XQI(string pageID, MUC_Device muc)
      : base(pageID)
    {
      this.MUC_ref = muc;
      this.InitializeComponent();

			// The read search list is installed at construction, so a response that arrives before
			// any explicit setup is parsed as a read, matching the default READING state.
			this.ParserObj = new ResponseParser();
      SearchList ReadSearchList = this.ParserObj.BuildReadBJXQISearchList();
      this.ParserObj.SetSearchList(ReadSearchList);
			
			this.OnUCtrlLoaded();

      // label1 is centred again whenever its text changes, through label1_TextChanged.
      this.setPosHorizontalCenter(this, label1);
      this.registerApplyContol(this.button1);
    }

    /// <summary>
    /// Baut den Request für die BJXQI-Kopplung zusammen und gibt diesen 
    /// an den DeviceHandler.
    /// </summary>
    public void XQI_read()
    {
      RequestGenerator req = new RequestGenerator();
			CommonData.TID_List TIDs;
      XmlDocument XSml_doc = req.Build_BJXQIRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out TIDs);
      this.SendRequest(XSml_doc, TIDs);
    }

    public void SendRequest(XmlDocument doc, CommonData.TID_List RequestTIDs)
    {
			// Stored before sending so the response can be matched against these TIDs.
			this.RequestTID_ref = RequestTIDs;
      // Erstellt die Suchliste für das Datagram-Parsing
      SearchList ReadSearchList = this.ParserObj.BuildReadBJXQISearchList();
      this.ParserObj.SetSearchList(ReadSearchList);

      // Inputs stay disabled until a parsed response or a timeout enables them again.
      this.InputEnable(false);

      // Baut ein Wizard-/DeviceHandler-Kommando mit dem eigentlichen Request zusammen
      // Ein DeviceHandler-Job 
      CommonData.Msg msg = new CommonData.Msg(CommonData.eCommandID.COM_DEV);
      msg.userCtrlPage = this;
      // The "R" suffix and type mark this as a read job; button1_Click uses "W" for writes.
      MUCcontrol_DeviceHandler.DeviceJob DevJob = new MUCcontrol_DeviceHandler.DeviceJob(this.pageID+"R", "R", this);
      DevJob.RootMsgReference = msg;
      // Eine Message-Job, Abfragerequests an Server
      MUCcontrol_DeviceHandler.MsgJob MsgJob = new MUCcontrol_DeviceHandler.MsgJob(CommonData.CommonResources.GenerateId(6), this, RequestTIDs);
      DevJob.addMsgJob(MsgJob);
      MsgJob.XSmlReqDoc = doc;
      msg.deviceJob = DevJob;
			
			this.Status = eState.PROCESSING;
      this.State = eResponseState.READING;

      // Schickt das Kommando zum Doppelmeister-Controler
			this.onUCtrlPageToWizard(msg);
    }
    
    /// <summary>
    /// Returns a bare MsgJob without touching State or the search list, so the caller must call
    /// setSearchList before the response arrives.
    /// </summary>
    private MUCcontrol_DeviceHandler.MsgJob BuildReqMj(XmlDocument doc, CommonData.TID_List RequestTIDs)
    {
  		// Eine Message-Job, Abfragerequests an Server
      MUCcontrol_DeviceHandler.MsgJob MsgJob = new MUCcontrol_DeviceHandler.MsgJob(CommonData.CommonResources.GenerateId(6), this, RequestTIDs);
      MsgJob.XSmlReqDoc = doc;
			
			return MsgJob;
    }
    
    public MUCcontrol_DeviceHandler.MsgJob getReqMj() 
    {
      RequestGenerator req = new RequestGenerator();
			CommonData.TID_List TIDs;
      XmlDocument XSml_doc = req.Build_BJXQIRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out TIDs);
		  // Recorded here because onWizardToUCtrlPage parses responses against RequestTID_ref.
		  this.RequestTID_ref = TIDs;
		  
		  return this.BuildReqMj(XSml_doc, TIDs);
    }
    
    /// <summary>
    /// Pairs with getReqMj: it puts the parser and State into the read configuration that
    /// SendRequest would otherwise set.
    /// </summary>
    public void setSearchList()
    {
      SearchList ReadSearchList = this.ParserObj.BuildReadBJXQISearchList();
      this.ParserObj.SetSearchList(ReadSearchList);
      this.State = eResponseState.READING;
    }

    #region Methoden von UCtrlPage
    /// <summary>
    /// Response-Datagram vom Wizard bzw. DeviceHandler bearbeiten
    /// MessageResultCode: MESSAGE_ARRIVED_OK
    /// </summary>
    public override void onWizardToUCtrlPage(CommonData.Msg msg)
    {
 			// Any exception raised while handling, such as a failed cast of msg.deviceJob, is
 			// caught and ignored.
 			try {
		    switch (msg.CommandID)
		    {
		      case CommonData.eCommandID.MESSAGE_RESULT_CODE:
		        DeviceJob DevJob = (DeviceJob)msg.deviceJob;
		        // Resetting first makes the following lookup start over instead of continuing from
		        // an earlier one.
		        DevJob.resetSeeking_NextHandledIMsgJob();
		        
						MsgJob MsgJob = DevJob.getNextHandledMsgJob();
						
						// If no handled MsgJob is found, the message is ignored and Status stays
						// as it was.
						if (MsgJob != null) {
				  		// Lauf in der angegebenen State-Maschine des DevJob
						  switch (this.State)
						  {
							  case eResponseState.READING:
							    bool Parsed = false;
									Parsed = this.ParserObj.ParseWithSearchList(MsgJob.XSmlResDoc, this.RequestTID_ref, true);
							    // When parsing fails, Status stays PROCESSING and inputs stay
							    // disabled until a later response or onTimeoutOccored.
							    if (Parsed) 
									{
									  this.Status = eState.FINISHED;

									  // Antworttelegramm auf Sensibilität prüfen
									  this.CheckReadResponse(this.ParserObj);

                    // The friendly names match the ones getWriteReqMj writes, so a value read here
                    // goes back under the same name.
                    this.ValueToGuiObject("BJXQI_Schnittstelle_aktiv", this.checkBox1, this.ParserObj);
                    this.ValueToGuiObject("BJXQI_Http_Port", this.numericUpDown1, this.ParserObj);
                    this.ValueToGuiObject("BJXQI_Https_Port", this.numericUpDown2, this.ParserObj);
                    
                    // Each control's Tag records the MsgJob's ReadSource; getWriteReqMj later
                    // casts these Tags to StatusTag.
                    this.SetGuiObjTag(this.checkBox1, MsgJob.ReadSource);
                    this.SetGuiObjTag(this.numericUpDown1, MsgJob.ReadSource);
                    this.SetGuiObjTag(this.numericUpDown2, MsgJob.ReadSource);
                    
                    this.InputEnable(true);
                    // Event-Handling
                    if (this.OnReadComplete != null) {
                      this.OnReadComplete(1);
                    }
                  }
                  break;
                case eResponseState.WRITING:
  						   bool Parse = false;
									 // Unlike the read branch, the third argument is left out
									 // here.
									 Parse = this.ParserObj.ParseWithSearchList(MsgJob.XSmlResDoc, this.RequestTID_ref);
  
  						    
                  if (Parse) 
    							{
    							  // GUI konfigurieren
    							  this.Status = eState.FINISHED;
    
    							  // Antworttelegramm auf Sensibilität prüfen
    							  bool success = this.CheckWriteResponse(this.ParserObj);
    
    							  // Clearing the flags means the next write sends only fields
    							  // edited after this one.
    							  this.resetChangedTags();
    		          		this.InputEnable(true);
    
                    // Event-Handling
                    if (this.OnWriteComplete != null) {
                      this.OnWriteComplete();
                    }
    							}
                  break;
              }
              
            }
		        break;
		      // Status becomes IDLE, which refresh accepts, so a new read can start.
		      case CommonData.eCommandID.CONNECTION_LOST:
		        this.Status = eState.IDLE;
		        break;
		    }
		  } catch {}
			
    }

    public override void switchToLanguage(string lanId)
    {
      // Both cases are empty; every language falls through to the shared refresh below.
      switch (lanId)
      {
        case "DE":
          break;
        case "EN":
          break;
      }
      // Refreshes the component texts for whatever language is now set.
      CommonData.CommonResources.refreshComponentLanguages(this, null);
    }

    void button1_Click(object sender, EventArgs e)
    {
      // Baut ein Wizard-/DeviceHandler-Kommando mit dem eigentlichen Request zusammen
      // Ein DeviceHandler-Job 
      CommonData.Msg msg = new CommonData.Msg(CommonData.eCommandID.COM_DEV);
      msg.userCtrlPage = this;
      MUCcontrol_DeviceHandler.DeviceJob DevJob = new MUCcontrol_DeviceHandler.DeviceJob(this.pageID+"W", "W", this);
      DevJob.RootMsgReference = msg;
      // Only the write job sets this connection-lost behaviour; the read job in SendRequest leaves
      // the default.
      DevJob.behaviorOnConnectionLost = CommonData.CommonResources.eBehaviorOnConnectionLost.RETURNMSG;
      
      // Eine Message-Job, Abfragerequests an Server
      MUCcontrol_DeviceHandler.MsgJob MsgJob = this.getWriteReqMj();
      if (MsgJob == null) {
        return;
      }
      DevJob.addMsgJob(MsgJob);
      
      msg.deviceJob = DevJob;

      // Must run after getWriteReqMj, because it builds the write list from the ValuesToWrite that
      // call just filled.
      this.setWriteSearchList();

      this.InputEnable(false);
      this.State = eResponseState.WRITING;
      
      this.Status = eState.PROCESSING;

      // Schickt das Kommando zum Doppelmeister-Controler
      this.onUCtrlPageToWizard(msg);
    }

    public void setWriteSearchList()
    {
      SearchList writeSearchList = this.ParserObj.BuildWriteBJXQISearchList(null, this.ValuesToWrite);
      this.ParserObj.SetSearchList(writeSearchList);
      this.State = eResponseState.WRITING;
    }
    
    private MUCcontrol_DeviceHandler.MsgJob BuildWriteReqMj(XmlDocument doc, CommonData.TID_List RequestTIDs)
    {
  		// Eine Message-Job, Abfragerequests an Server
  		MUCcontrol_DeviceHandler.MsgJob MsgJob = new MUCcontrol_DeviceHandler.MsgJob(CommonData.CommonResources.GenerateId(6), this, RequestTIDs);
      MsgJob.XSmlReqDoc = doc;
			
			return MsgJob;
    }
    
    /// <summary>
    /// Each control's Tag must already hold a StatusTag, as set after a read. Only controls flagged
    /// as changed are added, under their friendly names.
    /// </summary>
    public MUCcontrol_DeviceHandler.MsgJob getWriteReqMj() 
    {
    	bool ReqNotEmpty = false;
      RequestGenerator req = new RequestGenerator();
      this.ValuesToWrite = new CommonData.Value_List();
      CommonData.NameValue NV;
	    CommonData.TID_List TIDs = null;
				
      if (((StatusTag)this.checkBox1.Tag).changed) {
        NV = new CommonData.NameValue();
        NV.FriendlyName = "BJXQI_Schnittstelle_aktiv";
        // The flag is sent as the text "True" or "False"; a port value of 8080 is sent as "8080".
        NV.Value = this.checkBox1.Checked ? "True" : "False";
        // ValuesToWrite is new on each call, so each name is added at most once.
        this.ValuesToWrite.Values.Add(NV.FriendlyName, NV);
        ReqNotEmpty = true;
      }
      
      if (((StatusTag)this.numericUpDown1.Tag).changed) {
        NV = new CommonData.NameValue();
        NV.FriendlyName = "BJXQI_Http_Port";
        NV.Value = this.numericUpDown1.Value.ToString();
        this.ValuesToWrite.Values.Add(NV.FriendlyName, NV);
        ReqNotEmpty = true;
      }
      
      if (((StatusTag)this.numericUpDown2.Tag).changed) {
        NV = new CommonData.NameValue();
        NV.FriendlyName = "BJXQI_Https_Port";
        NV.Value = this.numericUpDown2.Value.ToString();
        this.ValuesToWrite.Values.Add(NV.FriendlyName, NV);
        ReqNotEmpty = true;
      }
      
      XmlDocument XSml_doc;
      // For example, if only the HTTPS port changed, the request holds one value and its TIDs
      // replace RequestTID_ref. If nothing changed, the method returns null and RequestTID_ref
      // keeps its old TIDs.
      if (ReqNotEmpty) {
      	XSml_doc = req.Build_BJXQIWrite_Request(this.ValuesToWrite, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out TIDs);
      	this.RequestTID_ref = TIDs;
      	
  		  return this.BuildWriteReqMj(XSml_doc, this.RequestTID_ref);
      } else {
      	return null;
      }
    }
    
    public void resetChangedTags()
    {

      // All three resets share one try, so an exception on an earlier control skips the later
      // ones.
      try {
      ((StatusTag)this.checkBox1.Tag).changed = false;
      ((StatusTag)this.numericUpDown1.Tag).changed = false;
      ((StatusTag)this.numericUpDown2.Tag).changed = false;
      } catch {}
    }

    public override void WriteButtonEnableVisible(bool visible, bool enabled)
    {
      // The requested values are kept even when the permission checks below override them.
      this.lastWriteVisible = visible;
      this.lastWriteEnabled = enabled;

      // The button is shown only when it is both permitted and requested; otherwise it is hidden.
      if (this.IsWriteVisibleAllowed() && visible == true)
      {
        this.button1.Visible = visible;
      }
      else
      {
        this.button1.Visible = false;
      }

      if (this.IsWriteEnabledAllowed() && enabled == true)
      {
        this.button1.Enabled = enabled;
      }
      else
      {
        this.button1.Enabled = false;
      }
    }

    /// <summary>
    /// Builds a leaf ObisObj whose search path's obisNr equals its friendly name, marked as valid
    /// and without child nodes.
    /// </summary>
    private ObisObj BuildObisObject(string Obis, object value)
    {
      ObisObj ObObj = new ObisObj();
      ObObj.FriendlyName = Obis;
      SearchPath Path = new SearchPath();

      Path.obisNr = ObObj.FriendlyName;
      ObObj.path = Path;
      ObObj.value = value;
      ObObj.HasChildNodes = false;
      ObObj.ValueIsValid = true;
      return ObObj;
    }

    /// <summary>
    /// Die Methode fragt die aktuellen Werte vom Gerät ab
    /// </summary>
    public override void refresh()
    {
			// No read starts while Status is PROCESSING, so two requests are never pending at
			// once.
			if (this.Status == eState.FINISHED || this.Status == eState.TIMEOUT_ERROR || this.Status == eState.IDLE) {
        StatusTag.StatusTagChange(this); // Zustandskennzeichnung erneuern
        this.XQI_read();
      }
      
    }

    /// <summary>
    /// These export methods are empty and write nothing to tw.
    /// </summary>
    public void SaveXml(TextWriter tw) { }

    public void ExportXml(TextWriter tw) { }

    public void ExportXmlStatus(TextWriter tw) { }
    
    /// <summary>
    /// The group and the write button are enabled together, and the button is always asked to be
    /// visible.
    /// </summary>
    public void InputEnable(bool enable)
    {
      this.groupBox1.Enabled = enable;
    	this.WriteButtonEnableVisible(true , enable);
    }
		#endregion

    public override void onTimeoutOccored(object barker)
    {
      // Eingabe freigeben
      this.InputEnable(true);
      // State and the search list stay as they were, so the pending branch still applies to any
      // later response.
      this.Status = eState.TIMEOUT_ERROR;
    }

    public override void SaveData(System.IO.TextWriter tw)
    {

    }

    public override void LoadData(string xml)
    {
        // The xml argument is ignored; the only effect is marking the page as imported.
        this.IsImported = true;
    }

    private void label1_TextChanged(object sender, EventArgs e)
    {
      this.setPosHorizontalCenter(this, label1);
    }

    private void checkBox1_CheckedChanged(object sender, EventArgs e)
    {
      // Before the first read assigns a Tag, edits are not tracked and so never reach a write
      // request.
      if (this.checkBox1.Tag != null)
			{
      	((StatusTag)this.checkBox1.Tag).changed = true;
      }
    }

    private void numericUpDown1_ValueChanged(object sender, EventArgs e)
    {
    	if (this.numericUpDown1.Tag != null)
			{
      	((StatusTag)this.numericUpDown1.Tag).changed = true;
      }
    }

    private void numericUpDown2_ValueChanged(object sender, EventArgs e)
    {
      if (this.numericUpDown2.Tag != null)
			{
				((StatusTag)this.numericUpDown2.Tag).changed = true;
      }
    }


	/// <summary>
    /// Gibt alle verwendeten Ressourcen frei.
		/// </summary>
    /// <param name="disposing">Auf true setzen, wenn verwaltete Ressourcen freigegeben werden sollen; andernfalls auf false setzen.</param>
    protected override void Dispose(bool disposing)
    {
      // Disposes designer components only on explicit disposal, then lets the base class finish.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
		}

    /// <summary>
    /// Both port fields allow values up to 65535, the largest TCP/UDP port number.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_BJ_XQI));
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.button1 = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.numericUpDown2);
      this.groupBox1.Controls.Add(this.numericUpDown1);
      this.groupBox1.Controls.Add(this.checkBox1);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.label3);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // numericUpDown2
      // 
      resources.ApplyResources(this.numericUpDown2, "numericUpDown2");
      this.numericUpDown2.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.numericUpDown2.Name = "numericUpDown2";
      this.numericUpDown2.ValueChanged += new System.EventHandler(this.numericUpDown2_ValueChanged);
      // 
      // numericUpDown1
      // 
      resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
      this.numericUpDown1.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.numericUpDown1.Name = "numericUpDown1";
      this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
      // 
      // checkBox1
      // 
      resources.ApplyResources(this.checkBox1, "checkBox1");
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.UseVisualStyleBackColor = true;
      this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // button1
      // 
      resources.ApplyResources(this.button1, "button1");
      this.button1.Name = "button1";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // UC_BJ_XQI
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.button1);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Name = "UC_BJ_XQI";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
	}
}
