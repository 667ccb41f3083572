/*
 * Reads a device's seasonal rule configuration in four stages and keeps the results in lists that
 * drive later stages. The first stage requests the rule list; each later stage installs a matching
 * parser search list and builds one request per item read so far: rules, actions and rule
 * definitions, then season programs, then day programs. Each stage wraps its requests in a
 * DeviceJob under a root Msg and hands it on through onUCtrlPageToWizard, with State set to that
 * stage. When a later stage has nothing to request, it raises OnReadComplete with a stage value
 * instead of sending anything. RequestTID_ref gathers the transaction ids of the stage being sent.
 */
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using MUCcontrol_DeviceHandler;
using CommonData;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    public partial class UC_SaisonRules : UCtrlPage
    {
        /// <summary>
        /// Device whose ServerID, Username and Password go into every request built here.
        /// </summary>
        private MUC_Device MUC_ref;
		/// <summary>
		/// Parser whose search list is replaced at the start of each stage, so that it matches the
		/// responses that stage expects.
		/// </summary>
		private ResponseParser ParserObj;
		/// <summary>
		/// Transaction ids for the current stage. generateMsgJobs adds every request's ids to it,
		/// so it must be non-null before that runs.
		/// </summary>
		private TID_List RequestTID_ref;
        /// <summary>
        /// Rules read so far. Stages 2 to 4 walk this list and its nested season and day programs
        /// to decide which requests to build.
        /// </summary>
        private RuleList ListOfRules;
        /// <summary>
        /// Along with the rule definitions list below, this adds one request per entry in stage 2;
        /// both start empty in the constructor.
        /// </summary>
        private ActionList ListOfActions;
        private RuleDefineList ListOfRuleDefinitions;
        private RuleDefinition selectedRuleDefinition;
        private ActionProperty selectedActionProperty;
        public bool Read_failed;


        #region external delegates
        /// <summary>
        /// Raised with a stage value cast to int. SendRequest2, SendRequest3 and SendRequest4 raise
        /// it themselves when their stage has no requests to send.
        /// </summary>
        public event OnReadComplete_Delegate OnReadComplete;
        public delegate void OnReadComplete_Delegate(int a);

        public event OnWriteComplete_Delegate OnWriteComplete;
        public delegate void OnWriteComplete_Delegate();
        #endregion

        #region resources
        string messageBox_Title = "";
        string messageBox_Info = "";
        #endregion

        /// <summary>
        /// Current read stage. setSearchList and the SendRequest methods set it together with the
        /// parser's search list.
        /// </summary>
        private eResponseState State;

        private RuleSets ruleSets;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonRemoveAction;
        private System.Windows.Forms.Button buttonAddAction;
        private System.Windows.Forms.Button buttonRemoveRule;
        private System.Windows.Forms.Button buttonAddRule;
        private System.Windows.Forms.DataGridView dataGridViewRuleDefinitions;
        private System.Windows.Forms.DataGridView dataGridViewActionDefinitions;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonRulesets;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnActionIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnActionType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnActionInfo;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnActionEdit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRuleIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRuleTriggerTimeValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRuleInfo;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnRuleDefEdit;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// READING to READING4 are the four read stages; their int values are the step numbers
        /// passed to setSearchList, getReqMjList, generateMsgJobs and OnReadComplete.
        /// </summary>
        enum eResponseState { 
            IDLE,
            READING,
            READING2,
            READING3,
            READING4,
            WAITFORREQUEST,
            RECEIVED,
            WAITFORRESPONSE,
            WRITING
        }

        /// <summary>
        /// Builds the page for one device, with empty rule, action and definition lists and a
        /// parser already set for the first stage's rule-list response.
        /// </summary>
        public UC_SaisonRules(string pageID, MUC_Device muc)
            : base(pageID)
        {
            MUC_ref = muc;

            // Required to initialize variables
            InitializeComponent();

            // The lists start empty, so stages 2 to 4 build no requests until a rule-list response
            // has filled them.
            ListOfRules = new RuleList();
            ListOfActions = new ActionList();
            ListOfRuleDefinitions = new RuleDefineList();

            ParserObj = new ResponseParser();
            SearchList sl = ParserObj.BuildReadRuleListSearchList();
            ParserObj.SetSearchList(sl);

            // Subscribes the page's own handler to its event, so stage completions raised here
            // also reach this page.
            this.OnReadComplete += OnReadCompleteHandler;
            this.Disposed += OnDisposed;

            OnUCtrlLoaded();
            setPosHorizontalCenter(this, label1);
             
            registerApplyContol(button1);
            switchToLanguage(CurrentLanguageID);
        }

        /// <summary>
        /// Starts stage 1 by building the rule-list request and its transaction ids, then sending
        /// them through SendRequest.
        /// </summary>
        public void SaisonRules_read()
        {
            RequestGenerator reqGen = new RequestGenerator();
			TID_List requestTIDs;
            XmlDocument doc = reqGen.Build_RuleListRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out requestTIDs);

            SendRequest(doc, requestTIDs);
        }

        /// <summary>
        /// The three methods below start stages 2, 3 and 4, reading from source MC and passing the
        /// current rule list.
        /// </summary>
        public void SaisonRules_read2()
        {
            SendRequest2(CommonData.eReadSource.MC, ListOfRules);
        }

        public void SaisonRules_read3()
        {
            SendRequest3(CommonData.eReadSource.MC, ListOfRules);
        }

         public void SaisonRules_read4()
        {
            SendRequest4(CommonData.eReadSource.MC, ListOfRules);
        }

        /// <summary>
        /// Sends one stage-1 request. The parser is reset to the rule-list search list, so a new
        /// read also works after a later stage has changed it.
        /// </summary>
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
        {
			RequestTID_ref = RequestTIDs;
            SearchList sl = ParserObj.BuildReadRuleListSearchList();
            ParserObj.SetSearchList(sl);

            // Input stays disabled while the request is in flight; the stage 3 and 4 paths with
            // nothing to send turn it back on.
            InputEnable(false);
            
            // prepare MsgJob
            Msg rootMsg = new Msg(eCommandID.MC);
            rootMsg.userCtrlPage = this;

            // The job id is the page id plus "R"; stages 2 to 4 use "R2", "R3" and "R4" in the
            // same way.
            DeviceJob djob = new DeviceJob(pageID + "R", "R", this);
            djob.RootMsgReference = rootMsg;


            MsgJob mj_SeasonProg = new MsgJob(CommonResources.GenerateId(6), (object)this, RequestTIDs);
            djob.addMsgJob(mj_SeasonProg);

            mj_SeasonProg.XSmlReqDoc = doc;

            rootMsg.deviceJob = djob;
            // State and Status are set before the message is handed on, so they already show
            // READING and BUSY when the response arrives.
            State = eResponseState.READING;

            Status = eState.BUSY;
            onUCtrlPageToWizard(rootMsg);
        }

        /// <summary>
        /// Stage 2: one request for each rule, each action and each rule definition. For example, 2
        /// rules, 1 action and 3 definitions give 6 message jobs in one DeviceJob.
        /// </summary>
        public void SendRequest2(eReadSource source, RuleList rulelist)
        {            
            // A fresh id list is needed here, because generateMsgJobs adds every new request's ids
            // to RequestTID_ref.
            RequestTID_ref = new TID_List();
            // The search list is built from the current rule, action and definition lists, so it
            // must be set after those lists are filled and before the responses arrive.
            setSearchList((int)eResponseState.READING2);

            Msg rootMsg = new Msg(eCommandID.MC);
            rootMsg.userCtrlPage = this;

            DeviceJob djob = new DeviceJob(pageID + "R2", "R2", this);
            djob.RootMsgReference = rootMsg;

            // generateMsgJobs never returns null, but it returns an empty list when all three
            // lists are empty.
            List<MsgJob> mjList = generateMsgJobs((int)eResponseState.READING2);
            if (mjList != null && mjList.Count > 0)
            {
                foreach (MsgJob mj in mjList)
                {
                    mj.ReadSource = source;
                    djob.addMsgJob(mj);
                }

                rootMsg.deviceJob = djob;
                State = eResponseState.READING2;

                Status = eState.BUSY;
                onUCtrlPageToWizard(rootMsg);
            }
            else
            {
                // With nothing to read, the completion is raised with READING3, not READING2, so
                // whatever handles it can go on to the season programs. Input is not re-enabled on
                // this path.
                if (OnReadComplete != null)
                    OnReadComplete((int)eResponseState.READING3);
            }
        }

        /// <summary>
        /// Stage 3: one request for each season program of each rule. For example, 2 rules with 3
        /// season programs each give 6 jobs.
        /// </summary>
        public void SendRequest3(eReadSource source, RuleList rulelist)
        {            
            RequestTID_ref = new TID_List();
            setSearchList((int)eResponseState.READING3);

            // prepare MsgJob
            Msg rootMsg = new Msg(eCommandID.MC);
            rootMsg.userCtrlPage = this;

            DeviceJob djob = new DeviceJob(pageID + "R3", "R3", this);
            djob.RootMsgReference = rootMsg;

            List<MsgJob> mjList = generateMsgJobs((int)eResponseState.READING3);
            if (mjList != null && mjList.Count > 0)
            {
                foreach (MsgJob mj in mjList)
                {
                    mj.ReadSource = source;
                    djob.addMsgJob(mj);
                }

                rootMsg.deviceJob = djob;
                State = eResponseState.READING3;

                Status = eState.BUSY;
                onUCtrlPageToWizard(rootMsg);
            }
            else
            {
                // Nothing is sent on this path, so input is re-enabled here because no response
                // will do it.
                InputEnable(true);

                if (OnReadComplete != null)
                    OnReadComplete((int)eResponseState.READING4);
            }
        }

        /// <summary>
        /// Stage 4: one request for each day program of each season program of each rule. For
        /// example, 2 rules × 3 season programs × 4 day programs give 24 jobs.
        /// </summary>
        public void SendRequest4(eReadSource source, RuleList rulelist)
        {            
            RequestTID_ref = new TID_List();
            setSearchList((int)eResponseState.READING4);

            Msg rootMsg = new Msg(eCommandID.MC);
            rootMsg.userCtrlPage = this;

            DeviceJob djob = new DeviceJob(pageID + "R4", "R4", this);
            djob.RootMsgReference = rootMsg;

            List<MsgJob> mjList = generateMsgJobs((int)eResponseState.READING4);
            if (mjList != null && mjList.Count > 0)
            {
                foreach (MsgJob mj in mjList)
                {
                    mj.ReadSource = source;
                    djob.addMsgJob(mj);
                }

                rootMsg.deviceJob = djob;
                State = eResponseState.READING4;

                Status = eState.BUSY;
                onUCtrlPageToWizard(rootMsg);
            }
            else
            {
                InputEnable(true);

                // The empty path raises READING4, the same value this stage would report after a
                // read.
                if (OnReadComplete != null)
                    OnReadComplete((int)eResponseState.READING4);
            }
        }

        /// <summary>
        /// Returns the message jobs for one stage without sending them, or null for a step outside
        /// READING to READING4.
        /// </summary>
        public List<MsgJob> getReqMjList(int step)
        {
            RequestGenerator reqGen = new RequestGenerator();
            XmlDocument doc;
            List<MsgJob> mjList;
            MsgJob mjR;

            switch (step)
            {
                case (int)eResponseState.READING:
                    mjList = new List<MsgJob>();
                    // For stage 1, the out argument replaces RequestTID_ref with the new request's
                    // ids.
                    doc = reqGen.Build_RuleListRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTID_ref);
                    mjR = BuildReqMj(doc, RequestTID_ref);
                    mjList.Add(mjR);
                    break;
                case (int)eResponseState.READING2:
                    mjList = generateMsgJobs((int)eResponseState.READING2);
                    // For stages 2 to 4, the ids are added to whatever RequestTID_ref already
                    // holds. An empty result re-enables the inputs, allows adding rules and
                    // actions, and disables both remove buttons.
                    if (mjList == null || mjList.Count == 0)
                    {
                        InputEnable(true);
                        buttonRulesets.Enabled = true;
                        buttonAddRule.Enabled = true;
                        buttonRemoveRule.Enabled = false;
                        buttonAddAction.Enabled = true;
                        buttonRemoveAction.Enabled = false;
                    }
                    break;
                case (int)eResponseState.READING3:
                    mjList = generateMsgJobs((int)eResponseState.READING3);
                    if (mjList == null || mjList.Count == 0)
                    {
                        InputEnable(true);
                        buttonRulesets.Enabled = true;
                        buttonAddRule.Enabled = true;
                        buttonRemoveRule.Enabled = false;
                        buttonAddAction.Enabled = true;
                        buttonRemoveAction.Enabled = false;
                    }
                    break;
                case (int)eResponseState.READING4:
                    mjList = generateMsgJobs((int)eResponseState.READING4);
                    if (mjList == null || mjList.Count == 0)
                    {
                        InputEnable(true);
                        buttonRulesets.Enabled = true;
                        buttonAddRule.Enabled = true;
                        buttonRemoveRule.Enabled = false;
                        buttonAddAction.Enabled = true;
                        buttonRemoveAction.Enabled = false;
                    }
                    break;
                default:
                    mjList = null;
                    break;
            }

            return mjList;        
        }

        /// <summary>
        /// Builds one MsgJob per request for the stage. Each request's ids stay on its own job and
        /// are also merged into RequestTID_ref. Any other step gives an empty list.
        /// </summary>
        private List<MsgJob> generateMsgJobs(int step)
        {
            List<MsgJob> mjList = new List<MsgJob>();
           
            switch (step)
            {
                case (int)eResponseState.READING2:                    
                    {
                        // Rule requests come first, then action requests, then rule definition
                        // requests, so the jobs follow that order in the list.
                        foreach (RuleParameters rp in ListOfRules.Values)
                        {                            
                                RequestGenerator reqGen = new RequestGenerator();
                                TID_List requestTIDs;
                                XmlDocument doc = reqGen.Build_RuleParams_Request(rp.Obis_Id, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out requestTIDs);                                
                                    foreach (string tidKey in requestTIDs.Requests.Keys)
                                    { 
                                    NameToTID val = requestTIDs.Requests[tidKey];
                                    // The ids of all requests in the stage share one collection,
                                    // so a transaction id repeated across requests would collide
                                    // here.
                                    RequestTID_ref.Requests.Add(tidKey, val);
                                    }
                                Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);

                                MsgJob mj = new MsgJob(CommonResources.GenerateId(6), (object)this, requestTIDs);
                                mj.XSmlReqDoc = doc;

                                mjList.Add(mj);
                        }

                        // Each action is requested by its own Obis_Id.
                        foreach (ActionProperty ap in ListOfActions.Values)
                        {
                            RequestGenerator reqGen = new RequestGenerator();
                            TID_List requestTIDs;
                            XmlDocument doc = reqGen.Build_ActionsList_Request(ap.Obis_Id, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out requestTIDs);
                            foreach (string tidKey in requestTIDs.Requests.Keys)
                            {
                                NameToTID val = requestTIDs.Requests[tidKey];
                                RequestTID_ref.Requests.Add(tidKey, val);
                            }
                            Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);

                            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), (object)this, requestTIDs);
                            mj.XSmlReqDoc = doc;

                            mjList.Add(mj);
                        }

                        // Each rule definition is requested by its own Obis_Id.
                        foreach (RuleDefinition rd in ListOfRuleDefinitions.Values)
                        {
                            RequestGenerator reqGen = new RequestGenerator();
                            TID_List requestTIDs;
                            XmlDocument doc = reqGen.Build_RuleDef_Request(rd.Obis_Id, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out requestTIDs);
                            foreach (string tidKey in requestTIDs.Requests.Keys)
                            {
                                NameToTID val = requestTIDs.Requests[tidKey];
                                RequestTID_ref.Requests.Add(tidKey, val);
                            }
                            Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);

                            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), (object)this, requestTIDs);
                            mj.XSmlReqDoc = doc;

                            mjList.Add(mj);
                        }
                    }
                    break;

                case (int)eResponseState.READING3:
                    {
                        foreach (RuleParameters rp in ListOfRules.Values)
                        {
                            // The season program request carries both the rule's Obis_Id and the
                            // season program's Obis_Id.
                            foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                            {
                                RequestGenerator reqGen = new RequestGenerator();
                                TID_List requestTIDs;
                                XmlDocument doc = reqGen.Build_SeasonProgs_Request(rp.Obis_Id, sp.Obis_Id, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out requestTIDs);
                                foreach (string tidKey in requestTIDs.Requests.Keys)
                                {
                                    NameToTID val = requestTIDs.Requests[tidKey];
                                    RequestTID_ref.Requests.Add(tidKey, val);
                                }
                                Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);

                                MsgJob mj = new MsgJob(CommonResources.GenerateId(6), (object)this, requestTIDs);
                                mj.XSmlReqDoc = doc;

                                mjList.Add(mj);
                            }
                        }
                    }
                    break;
                case (int)eResponseState.READING4:
                    {
                        foreach (RuleParameters rp in ListOfRules.Values)
                        {
                            foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                            {
                                // The day program request carries the rule, season program and day
                                // program Obis_Ids.
                                foreach (Tagesprogramm tp in sp.TagesprogrammListe.Values)
                                {
                                    RequestGenerator reqGen = new RequestGenerator();
                                    TID_List requestTIDs;
                                    XmlDocument doc = reqGen.Build_Tagesprog_Request(rp.Obis_Id, sp.Obis_Id, tp.Obis_Id, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out requestTIDs);
                                    foreach (string tidKey in requestTIDs.Requests.Keys)
                                    {
                                        NameToTID val = requestTIDs.Requests[tidKey];
                                        RequestTID_ref.Requests.Add(tidKey, val);
                                    }
                                    MsgJob mj = new MsgJob(CommonResources.GenerateId(6), (object)this, requestTIDs);
                                    mj.XSmlReqDoc = doc;

                                    mjList.Add(mj);
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }


            return mjList;
        }

        /// <summary>
        /// Wraps a prepared request document and its transaction ids in a MsgJob with a newly
        /// generated id.
        /// </summary>
        private MsgJob BuildReqMj(XmlDocument doc, CommonData.TID_List RequestTIDs)
        {
            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), (object)this, RequestTIDs);
            mj.XSmlReqDoc = doc;

            return mj;
        }

        /// <summary>
        /// Installs the parser search list for a stage and moves State to that stage. The stage 2
        /// to 4 lists are built from the current rule data.
        /// </summary>
        public void setSearchList(int step)
        {
            SearchList sl;

            switch (step)
            {
                case (int)eResponseState.READING:
                    sl = ParserObj.BuildReadRuleListSearchList();
                    ParserObj.SetSearchList(sl);
                    State = eResponseState.READING;
                    break;
                case (int)eResponseState.READING2:                
                 // The stage 2 search list covers rules, actions and rule definitions together,
                 // matching the mixed jobs that generateMsgJobs builds for READING2.
                 sl = ParserObj.BuildGetRuleParamSearchList(ListOfRules, ListOfActions, ListOfRuleDefinitions);
                    ParserObj.SetSearchList(sl);
                    State = eResponseState.READING2;
                    break;

                case (int)eResponseState.READING3:
                    sl = ParserObj.BuildGetSeasonProgsSearchList(ListOfRules);
                    ParserObj.SetSearchList(sl);
                    State = eResponseState.READING3;
                    break;
                case (int)eResponseState.READING4:
                    sl = ParserObj.BuildGetTagesProgsSearchList(ListOfRules);
                    ParserObj.SetSearchList(sl);
                    State = eResponseState.READING4;
                    break;
                default:
                    // For an unknown step, the parser's search list and State are left unchanged.
                    sl = null;
                    break;
            }

        }
    }
}
