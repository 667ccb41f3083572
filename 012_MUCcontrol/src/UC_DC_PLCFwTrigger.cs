/*
 * Shows whether a device firmware list readout on the MUC device is active, and lets the user
 * start or stop it. A refresh or a call to Status_read sends a read request, and the Start and
 * Stop clicks send write requests. Before sending, each request loads a matching search list into
 * the shared parser, records its TIDs, sets State, disables the panel and hands a Msg to the
 * wizard. Replies come back through onWizardToUCtrlPage, which parses them according to State. It
 * then calls SetQueryStatus, which stores the result in the shared UC_DC_PLCFwList.QueryStatus and
 * relabels and re-enables the panel controls.
 */
namespace MUCcontrol
{
  using System;
  using System.Text;
  using System.Windows.Forms;
  using System.Xml;
  using CommonData;
  using MUC_Cfg_ResponseParser;

  public class UC_DC_PLCFwTrigger : UCtrlPage
  {

    /// <summary>
    /// Chooses how onWizardToUCtrlPage handles the next reply: READING parses the status read,
    /// while WRITING parses a start or stop acknowledgement and toggles the status.
    /// </summary>
    enum eResponseState { READING, WRITING };

    /// <summary>
    /// Supplies the server ID, user name and password that go into every request this page builds.
    /// </summary>
    private MUC_Device MUC_ref;
    /// <summary>
    /// A single parser is shared by all requests, and its search list is replaced before each send,
    /// so a reply is parsed against whichever request was sent last.
    /// </summary>
    private ResponseParser ParserObj;
    /// <summary>
    /// Holds the TIDs of the most recently built request, which are passed to the parser so it can
    /// match the reply; each new request overwrites them.
    /// </summary>
    private TID_List RequestTID_ref;
    /// <summary>
    /// Each sender sets this before its Msg goes out, and it is not reset after a reply is handled.
    /// </summary>
    eResponseState State;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button button_start;
    private System.Windows.Forms.CheckBox checkBox1;
    private System.Windows.Forms.Label label_Status;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button button_stop;

    public UC_DC_PLCFwTrigger(string pageID, MUC_Device muc)
      : base(pageID)
    {
      MUC_ref = muc;
      RefreshAllowed = true;
      InitializeComponent();
      // The parser starts with the dummy read search list, and every send replaces it with its
      // own.
      ParserObj = new ResponseParser();
      SearchList searchlist = ParserObj.Build_ReadDummy_SearchList();
      ParserObj.SetSearchList(searchlist);

      base.OnUCtrlLoaded();

      // Centers the title and the control panel horizontally; the panel keeps its designer Y
      // position.
      setPosHorizontalCenter(this, label1);
      setPosHorizontalCenter(this, panel1, panel1.Location.Y);
      registerApplyContol(panel1);

    }

    /// <summary>
    /// Used by refresh; it only forwards to SendRequest.
    /// </summary>
    public void Status_read()
    {
      SendRequest();
    }

    #region functions for sending request

    /// <summary>
    /// Send the request(s)
    /// </summary>
    /// <returns></returns>
    public void SendRequest()
    {
      // set Search list
      setSearchList();

      // disable Input
      InputEnable(false);

      // The Msg carries this page and, further down, the device job that holds the single read
      // MsgJob.
      Msg msg = new Msg(eCommandID.CMD_ID_GENERIC);
      msg.userCtrlPage = this;

      // The job ID is the page ID with an R suffix; the write jobs below use a W suffix.
      MUCcontrol_DeviceHandler.DeviceJob job = new MUCcontrol_DeviceHandler.DeviceJob((pageID + "R"), "R", this);
      job.RootMsgReference = msg;

      MUCcontrol_DeviceHandler.MsgJob mj = getReqMj();
      job.addMsgJob(mj);

      msg.deviceJob = job;

      // State must be READING before the message leaves, because the reply handler branches on it.
      State = eResponseState.READING;
      Status = UCtrlPage.eState.waiting;

      // send msg
      onUCtrlPageToWizard(msg);
    }


    /// <summary>
    /// Wraps a request document in a MsgJob whose ID comes from CommonResources.GenerateId(6),
    /// together with the request's TIDs.
    /// </summary>
    private MUCcontrol_DeviceHandler.MsgJob BuildReqMj(
        System.Xml.XmlDocument doc, TID_List RequestTIDs)
    {
      MUCcontrol_DeviceHandler.MsgJob mj = new MUCcontrol_DeviceHandler.MsgJob(
          CommonResources.GenerateId(6), this, RequestTIDs);
      mj.XSmlReqDoc = doc;

      return mj;
    }
    /// <summary>
    /// Builds the status read request with the device credentials; the TIDs come back through the
    /// out parameter and are kept for parsing the reply.
    /// </summary>
    public MUCcontrol_DeviceHandler.MsgJob getReqMj()
    {
      RequestGenerator gen = new RequestGenerator();

      TID_List RequestTIDs;
      System.Xml.XmlDocument doc;

      doc = gen.Build_ReadDc_PLCFwStatus_Request(
                              MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);

      RequestTID_ref = RequestTIDs;

      return BuildReqMj(doc, RequestTIDs);
    }
    #endregion

    #region functions for response handling

    /// <summary>
    /// Loads the search list used for the status reply and marks the page as reading.
    /// </summary>
    public void setSearchList()
    {
      SearchList Read_Searchlist = ParserObj.BuildWriteDc_PLCFwStatusSearchList();
      ParserObj.SetSearchList(Read_Searchlist);

      State = eResponseState.READING;
    }

    /// <summary>
    /// Always asks for the panel to be visible and only toggles whether it is enabled;
    /// WriteButtonEnableVisible can still hide or disable it when writing is not allowed.
    /// </summary>
    public void InputEnable(bool enable)
    {
      WriteButtonEnableVisible(true, enable);
    }

    /// <summary>
    /// Acts only on CMD_ID_READ, and any other command ID passes through without effect. It resets
    /// the job's seek position and takes the first handled MsgJob.
    /// </summary>
    public override void onWizardToUCtrlPage(Msg msg)
    {
      // Any exception raised while parsing or updating the controls is caught below, and the
      // message is then dropped.
      try
      {
        switch (msg.CommandID)
        {
          case eCommandID.CMD_ID_READ:

            MUCcontrol_DeviceHandler.DeviceJob DevJob = (MUCcontrol_DeviceHandler.DeviceJob)msg.deviceJob;
            DevJob.resetSeeking_NextHandledIMsgJob();
            MUCcontrol_DeviceHandler.MsgJob mj = DevJob.getNextHandledMsgJob();

            // If there is no handled MsgJob, nothing is updated, so a panel disabled before the
            // send stays disabled.
            if (mj != null)
            {
              Wizard.PrettyPrintXML(mj.XSmlResDoc, Encoding.Unicode);

              switch (State)
              {
                case eResponseState.READING:
                  {
                    bool BooleanOK = false;

                    // The extra true argument is passed only for the status read; the write branch
                    // uses the default.
                    BooleanOK = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);

                    if (BooleanOK)
                    {
                      // Status becomes OK as soon as parsing succeeds, even when the status entry
                      // turns out to be missing.
                      Status = UCtrlPage.eState.OK;

                      CheckReadResponse(ParserObj);

                      ObisObj obj = ParserObj.result.TryGetObisObj("DeviceFirmwareList_Status");
                      if (obj != null && obj.value != null)
                      {
                        // bool.Parse accepts only True or False, in any case; any other text
                        // throws, the catch swallows it, and the query status stays unchanged.
                        bool value = bool.Parse(obj.value.ToString());

                        //set status to Active(true) or Inactive(false)
                        SetQueryStatus(value ?
                            UC_DC_PLCFwList.eQueryStatus.active : UC_DC_PLCFwList.eQueryStatus.inactive);
                      }
                    }
                    break;
                  }

                // A successful start or stop reply flips the shared status instead of reading it
                // back: active becomes inactive, inactive becomes active, and none is left as it
                // is.
                case eResponseState.WRITING:
                  {
                    bool BooleanOK = false;

                    BooleanOK = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref);

                    if (BooleanOK)
                    {
                      bool isOk = CheckWriteResponse(ParserObj);

                      if (isOk)
                      {
                        //only switch status when successfull
                        switch (UC_DC_PLCFwList.QueryStatus)
                        {
                          case UC_DC_PLCFwList.eQueryStatus.active:
                            //change to inactive
                            SetQueryStatus(UC_DC_PLCFwList.eQueryStatus.inactive);
                            break;
                          case UC_DC_PLCFwList.eQueryStatus.inactive:
                            //change to active
                            SetQueryStatus(UC_DC_PLCFwList.eQueryStatus.active);
                            break;
                        }
                      }
                    }
                    break;
                  }
              }
            }

            break;
        }
      }
      catch { }
    }

    /// <summary>
    /// Stores the status in the shared UC_DC_PLCFwList.QueryStatus and then sets the controls to
    /// match. None disables the panel and shows a dash placeholder. Active and inactive re-enable
    /// the panel, which undoes the InputEnable(false) done before each send.
    /// </summary>
    public void SetQueryStatus(UC_DC_PLCFwList.eQueryStatus status)
    {
      UC_DC_PLCFwList.QueryStatus = status;

      switch (UC_DC_PLCFwList.QueryStatus)
      {
        case UC_DC_PLCFwList.eQueryStatus.none:
          panel1.Enabled = false;
          label_Status.Text = "- - - -";
          break;

        case UC_DC_PLCFwList.eQueryStatus.active:
          panel1.Enabled = true;
          // While the readout is active, only Stop can be used; the checkbox and Start are locked.
          checkBox1.Enabled = false;
          button_start.Enabled = false;
          button_stop.Enabled = true;
          // The status text is German for DE and English for EN or any other language ID.
          switch (CurrentLanguageID)
          {
            case "EN": label_Status.Text = "active"; break;
            case "DE": label_Status.Text = "aktiv"; break;
            default: label_Status.Text = "active"; break;
          }
          break;

        case UC_DC_PLCFwList.eQueryStatus.inactive:
          panel1.Enabled = true;
          // While the readout is inactive, Start and the checkbox can be used and Stop is locked.
          checkBox1.Enabled = true;
          button_start.Enabled = true;
          button_stop.Enabled = false;
          switch (CurrentLanguageID)
          {
            case "EN": label_Status.Text = "inactive"; break;
            case "DE": label_Status.Text = "inaktiv"; break;
            default: label_Status.Text = "inactive"; break;
          }
          break;

      }
    }

    public override void switchToLanguage(string lanId)
    {
      // Every case is empty, so any language ID leads only to the shared resource refresh below.
      switch (lanId)
      {
        case "EN":
          break;

        case "DE":
          break;

        default:
          break;
      }

      CommonResources.refreshComponentLanguages(this, null);
    }

    /// <summary>
    /// refreshes the page
    /// </summary>
    public override void refresh()
    {
      // Updates the status tag first and then issues a new status read.
      StatusTag.StatusTagChange(this);
      Status_read();
    }

    #region support

    /// <summary>
    /// Sets visibility and enable[Override]
    /// </summary>
    /// <returns>void</returns>
    public override void WriteButtonEnableVisible(bool visible, bool enabled)
    {
      // The requested values are kept even when the permission checks below override them.
      this.lastWriteVisible = visible;
      this.lastWriteEnabled = enabled;

      // The panel is shown only when writing is allowed to be visible and visibility is requested;
      // for example, visible true with IsWriteVisibleAllowed false hides it.
      if (IsWriteVisibleAllowed() && visible != false)
      {
        panel1.Visible = visible;
      }
      else
      {
        panel1.Visible = false;
      }

      if (IsWriteEnabledAllowed() == true && enabled == true)
      {
        panel1.Enabled = enabled;
      }
      else
      {
        panel1.Enabled = false;
      }
    }

    /// <summary>
    /// OnTimeOut
    /// </summary>
    /// <param name="barker"></param>
    public override void onTimeoutOccored(object barker)
    {
      // Marks the data as missing; the panel is not re-enabled here.
      Status = UCtrlPage.eState.DataNone;
    }

    #endregion
    #endregion

    private void label1_TextChanged(object sender, EventArgs e)
    {
      // Re-centers the title whenever its text changes.
      setPosHorizontalCenter(this, label1);
    }

    /// <summary>
    /// Send the request(s)
    /// </summary>
    /// <returns></returns>
    private void button1_Click(object sender, EventArgs e)
    {
      // Start handler: sends a trigger write whose only value, DeviceFirmwareListReadout_Complete,
      // is the string True or False taken from the checkbox.
      RequestGenerator gen = new RequestGenerator();

      TID_List RequestTIDs;
      Value_List valueList = new Value_List();
      NameValue onlynameValue = new NameValue();

      onlynameValue.FriendlyName = "DeviceFirmwareListReadout_Complete";
      onlynameValue.Value = (checkBox1.Checked == true) ? "True" : "False";
      valueList.Values.Add(onlynameValue.FriendlyName, onlynameValue);

      System.Xml.XmlDocument doc = gen.Build_WriteDc_PLCFwTrigger_Request(
                              valueList,
                              MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);

      RequestTID_ref = RequestTIDs;

      // set Writesearchlist
      SearchList Searchlist = ParserObj.BuildWriteDc_PLCFwTriggerSearchList();
      // The trigger search list replaces the status list, so the reply is parsed for this write.
      ParserObj.SetSearchList(Searchlist);

      // build up the MSG       
      Msg msg = new Msg(eCommandID.CMD_ID_GENERIC);

      // add Plugin-page
      msg.userCtrlPage = this;

      MUCcontrol_DeviceHandler.DeviceJob job = new MUCcontrol_DeviceHandler.DeviceJob((pageID + "W"), "W", this);
      job.RootMsgReference = msg;
      // If the connection is lost, the job is set to move on to the next device job.
      job.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.getNextDeviceJob;

      MUCcontrol_DeviceHandler.MsgJob mj = new MUCcontrol_DeviceHandler.MsgJob(
          CommonResources.GenerateId(6), this, RequestTIDs);
      mj.ReadSource = eReadSource.FullRead;
      job.addMsgJob(mj);

      mj.XSmlReqDoc = doc;

      msg.deviceJob = job;

      Wizard.PrettyPrintXML(mj.XSmlReqDoc, Encoding.Unicode);

      // The panel is disabled and State is set to WRITING before sending, so the reply toggles the
      // status.
      InputEnable(false);
      State = eResponseState.WRITING;

      // send msg
      onUCtrlPageToWizard(msg);
    }

    private void button_stop_Click(object sender, EventArgs e)
    {
      // Stop handler: follows the same steps as Start, using a single
      // DeviceFirmwareListReadoutStop_Root entry with a null value, the stop request builder and
      // the stop search list.
      RequestGenerator gen = new RequestGenerator();

      TID_List RequestTIDs;
      Value_List valueList = new Value_List();
      NameValue onlynameValue = new NameValue();

      onlynameValue.FriendlyName = "DeviceFirmwareListReadoutStop_Root";
      onlynameValue.Value = null;
      valueList.Values.Add(onlynameValue.FriendlyName, onlynameValue);

      System.Xml.XmlDocument doc = gen.Build_WriteDc_PLCFwStop_Request(
                              valueList,
                              MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);

      RequestTID_ref = RequestTIDs;

      // set Writesearchlist
      SearchList Searchlist = ParserObj.BuildWriteDc_PLCFwStopSearchList();
      ParserObj.SetSearchList(Searchlist);

      // build up the MSG       
      Msg msg = new Msg(eCommandID.CMD_ID_GENERIC);

      // add Plugin-page
      msg.userCtrlPage = this;

      MUCcontrol_DeviceHandler.DeviceJob job = new MUCcontrol_DeviceHandler.DeviceJob((pageID + "W"), "W", this);
      job.RootMsgReference = msg;
      job.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.getNextDeviceJob;

      MUCcontrol_DeviceHandler.MsgJob mj = new MUCcontrol_DeviceHandler.MsgJob(
          CommonResources.GenerateId(6), this, RequestTIDs);
      mj.ReadSource = eReadSource.FullRead;
      job.addMsgJob(mj);

      mj.XSmlReqDoc = doc;

      msg.deviceJob = job;

      Wizard.PrettyPrintXML(mj.XSmlReqDoc, Encoding.Unicode);

      InputEnable(false);
      State = eResponseState.WRITING;

      // send msg
      onUCtrlPageToWizard(msg);
    }

    protected override void Dispose(bool disposing)
    {
      // Disposes the designer components only when disposing is true, then hands over to the base
      // class.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: every control except label1 sits inside panel1, so enabling or hiding
    /// panel1 governs Start, Stop, the checkbox and both labels together. Start is wired to
    /// button1_Click and Stop to button_stop_Click.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_DC_PLCFwTrigger));
      this.label1 = new System.Windows.Forms.Label();
      this.button_start = new System.Windows.Forms.Button();
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this.label_Status = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.button_stop = new System.Windows.Forms.Button();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
      // 
      // button_start
      // 
      resources.ApplyResources(this.button_start, "button_start");
      this.button_start.Name = "button_start";
      this.button_start.UseVisualStyleBackColor = true;
      this.button_start.Click += new System.EventHandler(this.button1_Click);
      // 
      // checkBox1
      // 
      resources.ApplyResources(this.checkBox1, "checkBox1");
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.UseVisualStyleBackColor = true;
      // 
      // label_Status
      // 
      resources.ApplyResources(this.label_Status, "label_Status");
      this.label_Status.ForeColor = System.Drawing.Color.DarkBlue;
      this.label_Status.Name = "label_Status";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.ForeColor = System.Drawing.Color.DarkBlue;
      this.label2.Name = "label2";
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this.button_stop);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Controls.Add(this.label_Status);
      this.panel1.Controls.Add(this.button_start);
      this.panel1.Controls.Add(this.checkBox1);
      this.panel1.Name = "panel1";
      // 
      // button_stop
      // 
      resources.ApplyResources(this.button_stop, "button_stop");
      this.button_stop.Name = "button_stop";
      this.button_stop.UseVisualStyleBackColor = true;
      this.button_stop.Click += new System.EventHandler(this.button_stop_Click);
      // 
      // UC_DC_PLCFwTrigger
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.label1);
      this.Name = "UC_DC_PLCFwTrigger";
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

  }
}
