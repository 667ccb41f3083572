/*
 * Lets the user read and set which WAN interface the device uses, through a two-item drop-down
 * list. A read starts from WAN_IF_read or refresh: the request is built from MUC_ref's server id
 * and credentials, wrapped in a MsgJob inside a DeviceJob and handed to the wizard. The reply
 * comes back through onWizardToUCtrlPage, where State decides whether it is parsed as a read or a
 * write reply. ParserObj's search list and RequestTID_ref must match the request in flight before
 * its reply is parsed. A read fills up to three WanIf records that pick the list selection;
 * clicking the button writes the changed selection back. The selection can also be saved to and
 * loaded from XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Text;
using MUCcontrol;
using CommonData;
using MUCcontrol_DeviceHandler;
using MUC_Cfg_ResponseParser;


namespace MUCcontrol
{
    public partial class UC_WAN_IF : UCtrlPage
    {
        /// <summary>
        /// Tells onWizardToUCtrlPage which parsing branch the next reply takes.
        /// </summary>
        private enum eResponseState { READING, WRITING };

        /// <summary>
        /// Raised with step 1 once a read reply has been parsed and the drop-down updated.
        /// </summary>
        public delegate void OnReadComplete_Delegate(int step);
        public event OnReadComplete_Delegate OnReadComplete;

        /// <summary>
        /// Raised once a write reply has been parsed and the changed flag cleared.
        /// </summary>
        public delegate void OnWriteComplete_Delegate();
        public event OnWriteComplete_Delegate OnWriteComplete;

        #region variables
        /// <summary>
        /// Starts as READING; setWritingState switches it to WRITING, and setSearchList or
        /// SendRequest switch it back.
        /// </summary>
        private eResponseState State = eResponseState.READING;

        /// <summary>
        /// Device whose ServerID, Username and Password go into every read and write request.
        /// </summary>
        private MUC_Device MUC_ref = null;
        /// <summary>
        /// TIDs of the most recent request built, passed to ParseWithSearchList to match the reply;
        /// each new request overwrites it, so only one request is tracked at a time.
        /// </summary>
        private CommonData.TID_List RequestTID_ref = null;
        #endregion variables

        #region Constructor
        public UC_WAN_IF(String pageID, MUC_Device muc)
            : base(pageID)
        {
            MUC_ref = muc;
            InitializeComponent();
            // The parser gets the read search list at construction, so a read reply can be parsed
            // even before setSearchList is first called.
            ParserObj = new ResponseParser();
            SearchList SearchList1 = ParserObj.BuildReadWANIFSearchList();
            ParserObj.SetSearchList(SearchList1);
            base.OnUCtrlLoaded();
            // Centers label1 horizontally; label1_TextChanged repeats this whenever the text
            // changes.
            base.setPosHorizontalCenter(this, this.label1);
            base.registerApplyContol(this.button1);
        }
        #endregion


        #region Read

        /// <summary>
        /// The request built here only passes its TIDs to SendRequest, which then builds the job it
        /// actually sends through getReqMj.
        /// </summary>
        public void WAN_IF_read()
        {
            RequestGenerator reqGen = new RequestGenerator();
            TID_List RequestTIDs;
            XmlDocument xmlDoc = reqGen.Build_WANIfRead_Request(
                                    MUC_ref.ServerID, 
                                    MUC_ref.Username, 
                                    MUC_ref.Password, 
                                    out RequestTIDs);
            SendRequest(xmlDoc, RequestTIDs);
        }

        /// <summary>
        /// The doc argument is not sent; the job comes from getReqMj, which generates a fresh read
        /// request, so RequestTID_ref ends up holding that request's TIDs.
        /// </summary>
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
        {
            RequestTID_ref = RequestTIDs;
            // Resets the parser to the read search list and State to READING, so the reply is
            // parsed as a read even if the last action was a write.
            setSearchList();
            // Inputs stay disabled until a reply, a timeout or a reconnect during writing enables
            // them again.
            InputEnable(false);
            Msg msg = new Msg(eCommandID.CP_COMAND_INIT_MPRO);
            msg.userCtrlPage = this;
            // The "R" suffix and kind mark this as the page's read job; button1_Click uses "W" for
            // writes.
            DeviceJob dj = new DeviceJob(pageID + "R", "R", this);
            dj.RootMsgReference = msg;
            MsgJob reqMJ = getReqMj();
            dj.addMsgJob(reqMJ);
            msg.deviceJob = dj;
            Wizard.PrettyPrintXML(reqMJ.XSmlReqDoc, Encoding.Unicode);
            State = eResponseState.READING;
            // Connecting makes refresh skip further reads until this request finishes or times
            // out.
            Status = UCtrlPage.eState.Connecting;
            // From here the wizard owns the job; its completion arrives as
            // CP_COMMAND_SEND_DJ_COMPLD in onWizardToUCtrlPage.
            this.onUCtrlPageToWizard(msg);

        }

        /// <summary>
        /// Wraps a request document in a MsgJob with an id from GenerateId(6), owned by this page
        /// and carrying the request's TIDs.
        /// </summary>
        private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(CommonData.CommonResources.GenerateId(6),
                            this, 
                            RequestTIDs)
            {
                XSmlReqDoc = doc
            };
        }

        /// <summary>
        /// Besides returning the job, this replaces RequestTID_ref, so a caller building a job here
        /// also changes which TIDs the next reply is matched against.
        /// </summary>
        public MsgJob getReqMj()
        {
            RequestGenerator reqGen = new RequestGenerator();
            TID_List RequestTIDs;
            XmlDocument xmlDoc = reqGen.Build_WANIfRead_Request(
                                    MUC_ref.ServerID,
                                    MUC_ref.Username,
                                    MUC_ref.Password,
                                    out RequestTIDs);
            RequestTID_ref = RequestTIDs;
            return BuildReqMj(xmlDoc, RequestTIDs);
        }

        public void setSearchList()
        {
            SearchList Search_List1 = ParserObj.BuildReadWANIFSearchList();
            ParserObj.SetSearchList(Search_List1);
            State = eResponseState.READING;
        }
        #endregion


        #region onDataFromWizard
        /// <summary>
        /// Everything runs inside a catch-all, so any exception ends handling silently and later
        /// steps, such as enabling inputs or raising completion events, are then skipped.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            try
            {
                switch (msg.CommandID)
                {
                    case eCommandID.CP_COMMAND_SEND_DJ_COMPLD:
                        DeviceJob dj = (DeviceJob)msg.deviceJob;
                        // Resets the handled-job cursor and takes the first handled MsgJob; only
                        // that one reply is processed.
                        dj.resetSeeking_NextHandledIMsgJob();
                        MsgJob mj = dj.getNextHandledMsgJob();
                        if (mj != null)
                        {
                            Wizard.PrettyPrintXML(mj.XSmlResDoc, Encoding.Unicode);
                            switch (State)
                            {
                                case eResponseState.READING:
                                    bool retRead = false;
                                    // The read path passes true as the third argument while the
                                    // write path omits it.
                                    retRead = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);
                                    if (retRead)
                                    {
                                        Status = UCtrlPage.eState.finishedOK;
                                        
                                        CheckReadResponse(ParserObj);

                                        // Cleared so every read rebuilds all three records from
                                        // this reply alone; an interface missing from the reply
                                        // stays null.
                                        landslObj = null;
                                        gsmObj = null;
                                        gprsObj = null;
                                       
                                        try
                                        {
                                            ObisObj obisItemLevel0 = ParserObj.result.TryGetObisObj("List_IF_Root");

                                            if (obisItemLevel0 != null && obisItemLevel0.ValueIsValid == true)
                                            {
                                                // Each valid entry with child nodes or a sequence
                                                // becomes one WanIf record.
                                                foreach (ObisObj wanIfEntry in ((ObisList)obisItemLevel0.value).ElementList.Values)
                                                {
                                                    if (wanIfEntry.ValueIsValid == true)
                                                    {
                                                        if (wanIfEntry.HasChildNodes == true || wanIfEntry.IsSequence == true)
                                                        {
                                                            int index = -1;
                                                            try {
                                                                string oid = wanIfEntry.path.obisNr;
                                                                // The last two hex digits of the entry's OBIS number
                                                                // become the index: an obisNr ending in "02" gives
                                                                // 2. A short or non-hex string leaves index at -1.
                                                                // getWriteReqMj rebuilds the number from index with
                                                                // "X2", so 2 turns back into a name ending "02".
                                                                string indexStr = oid.Substring(oid.Length - 2, 2);
                                                                index = Converter.HexStringToSInt(indexStr);
                                                            } catch { }
                                                            WanIf if1 = new WanIf();
                                                            if1.index = index;

                                                            try
                                                            {
                                                                ObisObj procParVal = null;
                                                                ObisObj child_List = null;
                                                                // Only sequence entries supply procParVal and
                                                                // child_List; an entry that has child nodes but is
                                                                // not a sequence produces a record that is never
                                                                // stored.
                                                                if (wanIfEntry.IsSequence == true)
                                                                {
                                                                    procParVal = ((ObisList)wanIfEntry.value).ElementList["procParVal"];
                                                                    child_List = ((ObisList)wanIfEntry.value).ElementList["child_List"];
                                                                }
                                                                if (procParVal != null)
                                                                {
                                                                    // The procParVal value decides which of the three
                                                                    // fields receives the record; an unmatched value
                                                                    // leaves the record unstored, though its children
                                                                    // are still read into it. If two entries carry the
                                                                    // same value, the later one wins.
                                                                    switch (procParVal.value.ToString())
                                                                    {
                                                                        case "0x8148170700FF":
                                                                            landslObj = if1;
                                                                            break;
                                                                        case "0x8104020700FF":
                                                                            gsmObj = if1;
                                                                            break;
                                                                        case "0x81040D0700FF":
                                                                            gprsObj = if1;
                                                                            break;
                                                                    }
                                                                }
                                                                
                                                                if (child_List != null)
                                                                {
                                                                    foreach (ObisObj item in ((ObisList)child_List.value).ElementList.Values)
                                                                    {
                                                                        switch (item.path.obisNr)
                                                                        {
                                                                            case "0x8181C79401FF":
                                                                                if1.isValid = true;
                                                                                // The name arrives as hex text; "0x" is stripped
                                                                                // before HexStr2OctetStr converts it. isValid is set
                                                                                // only when this child is present, so a record
                                                                                // without a name child never drives the selection.
                                                                                if1.interfacename = item.value.ToString().Replace("0x", "");
                                                                                if1.interfacename = Converter.HexStr2OctetStr(if1.interfacename);
                                                                                break;
                                                                            case "0x8181C79402FF":          // Enabled
                                                                                // Activation is true only when the value text is
                                                                                // exactly "True"; any other text clears it.
                                                                                if (item.value.ToString() == "True")
                                                                                    if1.isActivated = true;
                                                                                else
                                                                                    if1.isActivated = false;
                                                                                break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch { }

                                        // Checks run in order and later ones overwrite earlier
                                        // ones: an active landsl record selects 0, an active gsm
                                        // or gprs record selects 1, so if several are active the
                                        // last matching check wins. If records exist but none is
                                        // both valid and active, the previous selection stays.
                                        if(landslObj != null && landslObj.isValid == true && landslObj.isActivated == true)
                                        {
                                            comboBox1.SelectedIndex = 0;
                                        }
                                        if (gsmObj != null && gsmObj.isValid == true && gsmObj.isActivated == true)
                                        {
                                            comboBox1.SelectedIndex = 1;
                                        }
                                        if (gprsObj != null && gprsObj.isValid == true && gprsObj.isActivated == true)
                                        {
                                            comboBox1.SelectedIndex = 1;
                                        }
                                        // With no record at all, the selection is cleared to -1,
                                        // which ExportXml writes as an empty name.
                                        if (landslObj == null && gsmObj == null && gprsObj == null)
                                        {
                                            comboBox1.SelectedIndex = -1;
                                        }
                                        
                                        // Runs after the selection is set; a changed SelectedIndex
                                        // raises comboBox1_SelectedIndexChanged first, which marks
                                        // the tag changed if one is already set.
                                        SetGuiObjTag(comboBox1, mj.ReadSource, null);

                                        InputEnable(true);
                                        Status = UCtrlPage.eState.finishedOK;

                                        if (OnReadComplete != null)
                                            OnReadComplete(1);
                                    }
                                    break;

                                case eResponseState.WRITING:
                                    bool retWrite = false;
                                    // Parses the reply with the write search list that
                                    // setWriteSearchList installed before sending.
                                    retWrite = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref);
                                    if (retWrite)
                                    {
                                        Status = UCtrlPage.eState.finishedOK;
                                        bool check = CheckWriteResponse(ParserObj);
                                        // Clears the changed flag so the same selection is not
                                        // written again until the user changes it.
                                        resetChangedTags();
                                        InputEnable(true);
                                        Status = UCtrlPage.eState.finishedOK;

                                        if (OnWriteComplete != null)
                                            OnWriteComplete();
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                        break;

                    // Puts the page back to Idle, which lets refresh start reads.
                    case eCommandID.CP_COMAND_INIT_APPL_DONE:
                        Status = UCtrlPage.eState.Idle;
                        break;

                }
            }
            catch { }
        }
        #endregion onDataFromWizard


        #region Language
        /// <summary>
        /// Both language branches are empty; for any id the visible texts are refreshed only by
        /// refreshComponentLanguages.
        /// </summary>
        public override void switchToLanguage(string lanId)
        {
            switch (lanId)
            {
                case "DE":
                    break;
                default:
                case "EN":
                    break;
            }
            CommonResources.refreshComponentLanguages(this, null);
        }
        #endregion Language


        #region Write
        /// <summary>
        /// getWriteReqMj returns null when the selection has not changed; then nothing is sent and
        /// state and inputs stay as they are.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            MsgJob reqMJ = getWriteReqMj();
            if (reqMJ != null)
            {
                // Must run after getWriteReqMj, because the write search list is built from
                // ValuesToWrite and WanObisList, which that call fills.
                setWriteSearchList();
                Msg msg = new Msg(eCommandID.CP_COMAND_INIT_MPRO);
                msg.userCtrlPage = this;
                DeviceJob dj = new DeviceJob(pageID + "W", "W", this);
                dj.RootMsgReference = msg;
                dj.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.ret;
                dj.addMsgJob(reqMJ);
                msg.deviceJob = dj;
                // State becomes WRITING before the job leaves, so its reply takes the write branch
                // of onWizardToUCtrlPage.
                setWritingState();
                this.onUCtrlPageToWizard(msg);
            }
        }

        public void setWritingState()
        {
            InputEnable(false);
            State = eResponseState.WRITING;
            Status = UCtrlPage.eState.Connecting;
        }
        
        /// <summary>
        /// Depends on getWriteReqMj having filled ValuesToWrite and WanObisList.
        /// </summary>
        public void setWriteSearchList()
        {
            SearchList Search_List1 = ParserObj.BuildWriteWANIFSearchList(ValuesToWrite, WanObisList);
            ParserObj.SetSearchList(Search_List1);
        }

        private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            return new MsgJob(CommonData.CommonResources.GenerateId(6),
                            this,
                            RequestTIDs)
            {
                XSmlReqDoc = doc
            };
        }

        /// <summary>
        /// Builds a tree: a root object (0x8181C79400FF) holds a list with one entry keyed by its
        /// indexed number; that entry holds procParVal, carrying the interface id, and child_List,
        /// holding one enable flag set to "True". ValuesToWrite stays an empty list. A request is
        /// built only when the tag is marked changed and the selection is 0 or 1; otherwise null is
        /// returned.
        /// </summary>
        public MsgJob getWriteReqMj()
        {
            bool changed = false;
            RequestGenerator reqGen = new RequestGenerator();
            ValuesToWrite = new Value_List();
            TID_List RequestTIDs = null;

            WanIf ifObj = null;
            WanObisList = new List<ObisObj>();
            ObisObj child = new ObisObj();
            SearchPath path = new SearchPath();
            path.obisNr = "0x8181C79400FF";
            child.path = path;
            child.FriendlyName = child.path.obisNr;
            child.type = "data";
            ObisList if_List = new ObisList();
            // Until a read or an import has set the tag, nothing can be written.
            if (comboBox1.Tag != null)
            {
                if (((StatusTag)comboBox1.Tag).changed == true)
                {
                    if (comboBox1.SelectedIndex == 0)
                    {
                        // A record not seen in a read is created with default index 1 here and 2
                        // for the gsm branch, giving entry numbers ending "01" and "02".
                        if (landslObj == null)
                        {
                            landslObj = new WanIf();
                            landslObj.index = 1;
                        }
                        landslObj.interfaceid = "0x8148170700FF";
                        ifObj = landslObj;
                    }
                    else if (comboBox1.SelectedIndex == 1)
                    {
                        if (gsmObj == null)
                        {
                            gsmObj = new WanIf();
                            gsmObj.index = 2;
                        }
                        gsmObj.interfaceid = "0x8104020700FF";
                        ifObj = gsmObj;
                    }
                }
            }

            if (ifObj != null)
            {
                ObisObj obisItemLevel0 = new ObisObj();
                ObisList entryCompound = new ObisList();
                ObisObj procParVal = new ObisObj();
                ObisObj child_List = new ObisObj();
                ObisList child_List_compound = new ObisList();
                SearchPath path1 = new SearchPath();
                path1.path1 = "0x8181C79400FF";
                // Example: index 1 gives "0x8181C7940001"; the entry, procParVal and child_List
                // all share this path.
                path1.obisNr = "0x8181C79400" + ifObj.index.ToString("X2");
                procParVal.path = path1;
                procParVal.FriendlyName = path1.obisNr;
                procParVal.value = ifObj.interfaceid;
                procParVal.HasChildNodes = false;
                procParVal.ValueIsValid = true;
                procParVal.type = "data";

                child_List.path = path1;
                child_List.FriendlyName = path1.obisNr;
                child_List.value = child_List_compound;
                child_List.HasChildNodes = true;
                child_List.ValueIsValid = true;

                ObisObj child1 = new ObisObj();
                SearchPath path2 = new SearchPath();
                path2.obisNr = "0x8181C79402FF";
                child1.path = path2;
                child1.FriendlyName = child1.path.obisNr;
                // The flag is always "True": the write only enables the chosen interface and sends
                // nothing for the others.
                child1.value = true.ToString();
                child1.ValueIsValid = true;
                child1.type = "bool";

                child_List_compound.ElementList.Add(child1.FriendlyName, child1);
                entryCompound.ElementList.Add("procParVal", procParVal);
                entryCompound.ElementList.Add("child_List", child_List);
                obisItemLevel0.path = path1;
                obisItemLevel0.FriendlyName = path1.obisNr;
                obisItemLevel0.value = entryCompound;
                obisItemLevel0.IsSequence = true;
                obisItemLevel0.HasChildNodes = true;
                obisItemLevel0.ValueIsValid = true;
                // Keyed by the indexed number, so the list holds exactly the one entry built
                // above.
                if_List.ElementList.Add(obisItemLevel0.path.obisNr, obisItemLevel0);

                changed = true;
            }

            if (changed == true)
            {
                child.value = if_List;
                child.HasChildNodes = true;
                child.ValueIsValid = true;
                WanObisList.Add(child);
            }
            
            if (changed == true) {
                
                // Builds the write request from the device credentials and the tree, returning the
                // TIDs that the reply will be matched against.
                XmlDocument xmlDoc = reqGen.Build_WANIfWrite_Request(
                                        ValuesToWrite,
                                        WanObisList,
                                        MUC_ref.ServerID,
                                        MUC_ref.Username,
                                        MUC_ref.Password,
                                        out RequestTIDs);
                Wizard.PrettyPrintXML(xmlDoc, Encoding.Unicode);

                // Stored so the write reply is parsed against this request's TIDs.
                RequestTID_ref = RequestTIDs;
                return BuildWriteReqMj(xmlDoc, RequestTID_ref);
            }

            return null;
        }

        public void resetChangedTags()
        {
            ((StatusTag)comboBox1.Tag).changed = false;
        }

        /// <summary>
        /// The requested values are kept in lastWriteVisible and lastWriteEnabled first; the button
        /// is shown only when the base page allows it and visible is true, and enabled only when
        /// allowed and enabled is true.
        /// </summary>
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;

            if (IsWriteVisibleAllowed() && visible != false)
            {
                button1.Visible = visible;
            }
            else
            {
                button1.Visible = false;
            }
            if (IsWriteEnabledAllowed())
            {
                if (enabled == true)
                {
                    button1.Enabled = enabled;
                }
                else
                {
                    button1.Enabled = false;
                }
            }
            else
            {
                button1.Enabled = false;
            }
        }

        #endregion Write

        #region Cyclic Read
        /// <summary>
        /// Refreshes Interface
        /// </summary>
        public override void refresh()
        {
            // A read starts only when no request is in flight, so cyclic refreshes never overlap a
            // pending read or write.
            if (Status == UCtrlPage.eState.finishedOK ||
                Status == UCtrlPage.eState.finishedError ||
                Status == UCtrlPage.eState.Idle)
            {
                StatusTag.StatusTagChange(this);
                WAN_IF_read();
            }
        }
        #endregion Cyclic Read


        #region Read Write Buttons

        /// <summary>
        /// Enables or disables user inputs
        /// </summary>
        public void InputEnable(bool enable)
        {
            // Keeps the write button visible and ties its enabled state, and the drop-down's, to
            // the same flag.
            WriteButtonEnableVisible(true, enable);
            comboBox1.Enabled = enable;
        }
        #endregion Read Write Buttons


        #region WatchDog
        /// <summary>
        /// After a timeout, inputs come back and finishedError lets refresh start a new read.
        /// </summary>
        public override void onTimeoutOccored(object barker)
        {
            InputEnable(true);
            Status = UCtrlPage.eState.finishedError;
        }

        public override void OnConnectionStatusChanged(bool connected)
        {
            // After a reconnect, inputs come back only while a write is pending; a pending read
            // keeps them disabled.
            if(connected){
                if (State == eResponseState.WRITING)
                {
                    InputEnable(true);
                }
            }
        }
        #endregion WatchDog

        #region inputValidation

        private void inputValidation()
        {
            bool valid = true;

            if (valid)
            {
                this.WriteButtonEnableVisible(true, true);
            }
            else
            {
                this.WriteButtonEnableVisible(true, false);
            }
        }
        
        /// <summary>
        /// Marks the selection as changed so the next click builds a write request; this also fires
        /// when code sets SelectedIndex to a new value, as after a read or an import.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1.Tag != null)
            {
                ((StatusTag)comboBox1.Tag).changed = true;
            }
            InputEnable(true);
        }

        #endregion inputValidation


        #region XmlImportExport
        public void SaveXml(TextWriter tw)
        {
            ExportXml(tw);
        }


        /// <summary>
        /// Index 0 is written as "DSL", 1 as "GPRS", and anything else, such as -1, as an empty
        /// name.
        /// </summary>
        public void ExportXml(TextWriter tw)
        {
            string name = "";
            switch (comboBox1.SelectedIndex)
            {
                case 0:
                    name = "DSL";
                    break;
                case 1:
                    name = "GPRS";
                    break;
            }
            tw.WriteLine("\t<WANIF>");
            tw.WriteLine("\t\t<InterfaceName>" + name + "</InterfaceName>");
            tw.WriteLine("\t</WANIF>");
        }

        public void ExportXmlStatus(TextWriter tw)
        {
        }

        /// <summary>
        /// Wraps the WANIF element in a PANEL of type WanIF; LoadData reads back the first WANIF
        /// element it finds.
        /// </summary>
        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<PANEL Type=\"WanIF\">");
            this.SaveXml(tw);
            this.ExportXmlStatus(tw);
            tw.WriteLine("</PANEL>");
        }

        public override void LoadData(string xml)
        {
            IsImported = true;

            // The tag is set before the selection changes, so the change handler can mark the
            // imported value as changed and a later click writes it.
            SetGuiObjTag(comboBox1, CommonData.eReadSource.XmlImport, null);

            string nameStr = "";

            XmlDocument Doc = new XmlDocument();
            // Without a resolver, external resources named in the imported XML are not fetched.
            Doc.XmlResolver = null;
            Doc.LoadXml(xml);
            XmlNodeList nodelist = Doc.GetElementsByTagName("WANIF");
            if (nodelist.Count > 0)
            {
                // Only the first WANIF element is read; if it has several InterfaceName children,
                // the last one wins.
                foreach (XmlNode node in nodelist[0].ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "InterfaceName":
                            nameStr = node.InnerText;
                            break;
                    }
                }
                // "GSM" and "GPRS" both select 1, so either name loads, though ExportXml writes
                // only "GPRS"; an unknown or empty name leaves the selection unchanged.
                switch (nameStr)
                {
                    case "DSL":
                        comboBox1.SelectedIndex = 0;
                        break;
                    case "GSM":
                    case "GPRS":
                        comboBox1.SelectedIndex = 1;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion XmlImportExport

        /// <summary>
        /// Keeps label1 centered after its text changes, for example after a language switch.
        /// </summary>
        private void label1_TextChanged(object sender, EventArgs e)
        {
            setPosHorizontalCenter(this, this.label1);
        }

        /// <summary>
        /// Shared by the read and write paths; whichever search list was set last decides how the
        /// next reply is parsed.
        /// </summary>
        private MUC_Cfg_ResponseParser.ResponseParser ParserObj;
        /// <summary>
        /// One WAN interface as reported by the device or prepared for a write.
        /// </summary>
        public class WanIf
        {
            public WanIf()
            {
            }
            public string interfacename = "";
            public string interfaceid = "";
            /// <summary>
            /// From the last two hex digits of the entry number when read, -1 if that parse fails,
            /// or 1 or 2 when created for a write.
            /// </summary>
            public int index;
            public bool isValid = false;
            public bool isActivated = false;
        }

        /// <summary>
        /// Filled by getWriteReqMj and read by setWriteSearchList and by the write request builder.
        /// </summary>
        private CommonData.Value_List ValuesToWrite;
        private List<ObisObj> WanObisList;

        /// <summary>
        /// Null until a read reply names this interface or a write creates the record.
        /// </summary>
        private WanIf landslObj;
        private WanIf gsmObj;
        /// <summary>
        /// Set only by reads; it can select index 1 but is never written back.
        /// </summary>
        private WanIf gprsObj;
    }
}
