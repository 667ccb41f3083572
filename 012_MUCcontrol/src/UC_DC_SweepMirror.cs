/*
 * User-control page that reads the device's current UTC time and lets the user request deletion of
 * inactive data mirrors since a chosen date, sent to the device as a number of seconds back from
 * that time. refresh starts a read through Preparation_read and SendRequest, which wrap the
 * request in a DeviceJob holding one MsgJob and pass it to the wizard. The wizard's reply arrives
 * in onWizardToUCtrlPage. State records whether the outstanding request is a read or a write, and
 * RequestTID_ref and the search list in ParserObj must match that request, so both are reset
 * before every send. Input is disabled from each send until a successful parse of its reply.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using CommonData;

using MUCcontrol_DeviceHandler;


using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    public partial class UC_DC_SweepMirror : UCtrlPage
    {
        /// <summary>
        /// Source of ServerID, Username and Password for every request this page builds.
        /// </summary>
        MUC_Device MUC_ref;
        enum eResponseState { READING, WRITING };
        /// <summary>
        /// Which kind of request is outstanding; it is set just before each send and picks the
        /// reply branch.
        /// </summary>
        eResponseState State;
        /// <summary>
        /// One parser serves both reads and writes, so its search list is swapped to match each
        /// request before that request goes out.
        /// </summary>
        ResponseParser ParserObj;
        /// <summary>
        /// Transaction IDs of the latest request, used when parsing its reply.
        /// </summary>
        TID_List RequestTID_ref;

        #region Translateable
        private string messageBox_Title = "";
        private string messageBox_Info = "";
        #endregion

        /// <summary>
        /// Device time from the last successful read; it stays null until then, and button1_Click
        /// sends no write while it is null.
        /// </summary>
        private DateTime? currentMucTime = null;

        public UC_DC_SweepMirror(string pageID, MUC_Device muc)
            : base(pageID)
        {
            MUC_ref = muc;
            InitializeComponent();
            ParserObj = new ResponseParser();
            //< from Dev at live signals part ?
            SearchList sl_read = ParserObj.BuildReadSweepMirrorSearchList();
            ParserObj.SetSearchList(sl_read);
            base.OnUCtrlLoaded();
            //center "label1" and "panel1"
            setPosHorizontalCenter(this, label1);
            // Keeps panel1 at its designer Y position and centres it horizontally only.
            setPosHorizontalCenter(this, panel1, panel1.Location.Y);
            registerApplyContol(button1);
        }

        #region inits

        public void Preparation_read()
        {
            //Request
            RequestGenerator Rqobj = new RequestGenerator();
            TID_List TIDs_out;
            // The generator returns the transaction IDs through TIDs_out, which SendRequest keeps
            // for matching the reply.
            XmlDocument xmlReqDoc = Rqobj.Build_ReadSweepMirror_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TIDs_out);

            SendRequest(xmlReqDoc, TIDs_out);
        }

        public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
        {
            //References for Response Handling
            RequestTID_ref = RequestTIDs;

            //need extra proceeding because of abstraction's lack between Request/Response

            //< for response search
            SearchList sllist = ParserObj.BuildReadSweepMirrorSearchList();
            // Reloading the read search list replaces any write search list left behind by
            // button1_Click.
            ParserObj.SetSearchList(sllist);

            Msg message_for_wizard = new Msg(eCommandID.Ucp2Wiz_DeviceJob_Request);
            message_for_wizard.userCtrlPage = this;

            //define 1st order job -- container for 1 device conversation
            DeviceJob deviceJob1Order = new DeviceJob(pageID + "R", "R", this);
            // The outer job is named from pageID plus R and carries exactly one MsgJob with a
            // generated ID and the request document.
            deviceJob1Order.RootMsgReference = message_for_wizard;

            //define 2nd order job -- container for 1 data communication
            MsgJob devicJob2Order = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            deviceJob1Order.addMsgJob(devicJob2Order);
            devicJob2Order.XSmlReqDoc = doc;

            message_for_wizard.deviceJob = deviceJob1Order;

            // State is set before handing the message to the wizard, so the reply is parsed as a
            // read.
            State = eResponseState.READING;
            this.onUCtrlPageToWizard(message_for_wizard);
            // The picker and button stay disabled until onWizardToUCtrlPage enables them again.
            InputEnable(false);
        }

        #endregion

        /// <summary>
        /// Result of message processing
        /// Here the deviice response is processed.
        /// </summary>
        /// <param name="msg"></param>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            try
            {
                switch (msg.CommandID)
                {
                    //device job is done
                    case eCommandID.Wiz2Ucp_DeviceJobDone_Response:
                        DeviceJob dj = (DeviceJob)msg.deviceJob;

                        //list of handled jobs for handling by seek
                        dj.resetSeeking_NextHandledIMsgJob();
                        // Only the first handled MsgJob is examined, which matches the single
                        // MsgJob each request carries.
                        MsgJob mj = dj.getNextHandledMsgJob();
                        if (mj != null)
                        {
                            Wizard.PrettyPrintXML(mj.XSmlResDoc, System.Text.Encoding.Unicode);
                            switch(State)
                            {
                                case eResponseState.READING:
                                    bool ret = false;
                                    ret = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);
                                    if (ret == true)
                                    {
                                        CheckReadResponse(ParserObj);
                                        try
                                        {
                                            // MUC_UTC_Time is read as an unsigned number and
                                            // converted to a DateTime; if the entry is missing or
                                            // is not a valid uint, the catch skips
                                            // InputEnable(true) and the input stays disabled.
                                            uint uiTime = Convert.ToUInt32(ParserObj.result.searchList.Entry["MUC_UTC_Time"].value);
                                            currentMucTime = Converter.UintUTCToDateTime(uiTime);
                                            dateTimePicker1.Value = currentMucTime.Value;
                                            InputEnable(true);
                                        }
                                        catch { }
                                    }
                                    break;
                                case eResponseState.WRITING:
                                    bool writeRet = false;
                                    writeRet = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref);
                                    if (writeRet == true)
                                    {  
                                       // A parsed write reply puts the page back to Idle, one of
                                       // the states refresh requires before it starts another
                                       // read.
                                       Status = eState.Idle;
                                       bool result = CheckWriteResponse(ParserObj);
                                       InputEnable(true);
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
            catch { }
        }

        public override void switchToLanguage(string lanId)
        {
            switch (lanId)
            {
                case Languages.DE:
                    messageBox_Title = "Sind Sie sich sicher?";
                    // The date is built into the text when this runs, so the message must be
                    // rebuilt after the picker changes; language IDs other than DE and EN keep the
                    // previous strings.
                    messageBox_Info = "Sollen alle nicht aktive Datenspiegel seit dem " + dateTimePicker1.Value.ToString("dddd dd-MMM-yyyy HH:mm") + " gelöscht werden?";
                    break;
                case Languages.EN:
                    messageBox_Title = "Are you sure?";
                    messageBox_Info = "Do you want to delete all inactive data mirrors since " + dateTimePicker1.Value.ToString("dddd dd-MMM-yyyy HH:mm") + "?";
                    break;
            }
            CommonData.CommonResources.refreshComponentLanguages(this, null);
        }

        /// <summary>
        /// transfers command from the wizard to user controll and request new data
        /// </summary>
        public override void refresh()
        {
            // A read starts only from Idle, Connected or Deactivated; any other status skips it.
            if (Status == eState.Idle || Status == eState.Connected || Status == eState.Deactivated)
            {
                StatusTag.StatusTagChange(this);
                Preparation_read();
            }
        }

        

        #region visualisation

        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            // The requested values are recorded even when the permission checks below override
            // them.
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;

            // The button is shown only when the base allows it and the caller asks for it;
            // enabling follows the same rule through IsWriteEnabledAllowed.
            if (IsWriteVisibleAllowed() && visible == true)
                button1.Visible = visible;
            else
                button1.Visible = false;

            if (IsWriteEnabledAllowed())
                if (enabled == true)
                    button1.Enabled = enabled;
                else
                    button1.Enabled = false;
            else
                button1.Enabled = false;
        }

        public void InputEnable(bool enable)
        {
            // Visibility is always requested; only the enabled state follows enable.
            WriteButtonEnableVisible(true, enable);

            dateTimePicker1.Enabled = enable;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Rebuilds the confirmation text so it names the date currently in the picker.
            switchToLanguage(CurrentLanguageID); // trying to fix buggy translation
            if (MessageBox.Show(messageBox_Info, messageBox_Title, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                if (currentMucTime.HasValue)
                {
                    // prepare write
                    RequestGenerator Rqobj = new RequestGenerator();
                    TID_List TIDs_out;
                    Value_List values = new Value_List();
                    NameValue secondsValue = new NameValue();
                    secondsValue.FriendlyName = "SweepMirror";
                    // Example: a device time of 12:00:00 and a pick of 10:30:00 give 5400 seconds;
                    // a pick later than the device time gives a negative span and returns without
                    // sending. The cast drops fractional seconds, so 90.7 becomes 90.
                    TimeSpan diff = currentMucTime.Value-dateTimePicker1.Value;
                    if (diff < TimeSpan.Zero)
                        return;
                    uint diffSeconds = (uint)diff.TotalSeconds;
                    secondsValue.Value = diffSeconds.ToString();
                    values.Values.Add(secondsValue.FriendlyName, secondsValue);
                    XmlDocument xmlWriteReqDoc = Rqobj.Build_WriteSweepMirror_Request(values, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TIDs_out);
                    RequestTID_ref = TIDs_out;

                    //< for response search
                    SearchList sllist = ParserObj.BuildWriteSweepMirrorSearchList(values);
                    // The write search list is built from the same values that are sent, and it
                    // replaces the read list until the next SendRequest.
                    ParserObj.SetSearchList(sllist);

                    Msg message_for_wizard = new Msg(eCommandID.Ucp2Wiz_DeviceJob_Request);
                    message_for_wizard.userCtrlPage = this;

                    DeviceJob deviceJob1Order = new DeviceJob(pageID + "W", "W", this);
                    deviceJob1Order.RootMsgReference = message_for_wizard;
                    // Unlike the read job, this job sets a connection-lost behaviour, and its
                    // MsgJob reads from the cache.
                    deviceJob1Order.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.retrieveAfterwards;

                    MsgJob devicJob2Order = new MsgJob(CommonResources.GenerateId(6), this, TIDs_out);
                    devicJob2Order.ReadSource = eReadSource.fromCache;
                    deviceJob1Order.addMsgJob(devicJob2Order);
                    devicJob2Order.XSmlReqDoc = xmlWriteReqDoc;

                    message_for_wizard.deviceJob = deviceJob1Order;

                    Wizard.PrettyPrintXML(devicJob2Order.XSmlReqDoc, System.Text.Encoding.Unicode);

                    // Set before sending so the reply goes through the WRITING branch.
                    State = eResponseState.WRITING;
                    this.onUCtrlPageToWizard(message_for_wizard);
                    InputEnable(false);
                }
            }
        }
        public override void onTimeoutOccored(object barker)
        {
        }

        #endregion

        private void label1_TextChanged(object sender, EventArgs e)
        {
            // Centres the label again whenever its text changes, as after a language switch, since
            // a new text can change its width.
            setPosHorizontalCenter(this, label1);
        }
    }
}
