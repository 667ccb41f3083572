/*
 * Drives the read-merge-write cycle for a device's switching programs as one state of a control
 * context. Process reacts to context messages. A GETSWITCHINGRULE message advances the
 * eStatusSwitchingRule stage. The device's rules, action definitions and rule definitions are read
 * in four device-job stages (READING to READING4), and each stage's requests are built from the
 * objects parsed in the stage before. LoadData then merges an XML template into those in-memory
 * lists. The write stage turns every entry flagged new, edited or to-be-removed into write request
 * jobs, and the flags are cleared before any response arrives.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using CommonData;
using MUC_Cfg_ResponseParser;
using System.IO;
using MUCcontrol_DeviceHandler;
using MUCcontrol.Template;
using System.Diagnostics;
using System.Windows.Forms;

namespace MUCcontrol
{
    /// <summary>
    /// Holds the in-memory model in three lists: rules with their server ids, season programs, day
    /// programs and rule-action lists; action definitions; and rule definitions. It also holds two
    /// independent stage markers. StatusSwitchingRule selects what a GETSWITCHINGRULE message does.
    /// The inherited State selects how COM_RES_ALLDONE parses the responses of the last device job.
    /// Lists and markers are shared by the read, merge and write paths, so any call that changes
    /// State also changes how the next response is interpreted.
    /// </summary>
    public class CtrlStateSwitchingRule : CtrlState
    {
        /// <summary>
        /// Watchdog value armed on every GETSWITCHINGRULE message before a stage-specific value may
        /// replace it; 25 * 1000 gives 25000. It is a static initializer, so all instances share it
        /// and it is never recomputed.
        /// </summary>
        public static int WatchdogTimerValue_Miscs = 25 * 1000;
        /// <summary>
        /// Static, but assigned in every constructor call from CommonResources, so the most
        /// recently constructed instance decides the value for all of them. It is re-armed when the
        /// read stage starts and again for every read response handled.
        /// </summary>
        public static int WatchdogTimerValue_Reading;
        /// <summary>
        /// Computed with the same formula as the reading value, so the two are equal unless one is
        /// assigned elsewhere. It is armed when the write job starts and again for each write
        /// response.
        /// </summary>
        public static int WatchdogTimerValue_Writing;
        public bool Read_failed;
        /// <summary>
        /// Starts with empty rule, action and rule-definition lists, which only the READING stages
        /// and LoadData fill. Both watchdog statics become Timeout_All * Timeout_Factor * 1000; for
        /// example, 30 * 2 * 1000 = 60000.
        /// </summary>
        public CtrlStateSwitchingRule(IUserCtrl TW_REF)
            : base(TW_REF)
        {
            ListOfRules = new RuleList();
            ListOfActions = new ActionList();
            ListOfRuleDefinitions = new RuleDefineList();

            // Each state instance gets a fresh parser. Every stage installs its own search list on
            // it with SetSearchList before the matching responses arrive, and COM_RES_ALLDONE
            // reads the parse result back through ParserObj.result.
            this.ParserObj = new ResponseParser();
            CtrlStateSwitchingRule.WatchdogTimerValue_Reading = CommonResources.Timeout_All * CommonResources.Timeout_Factor * 1000;
            CtrlStateSwitchingRule.WatchdogTimerValue_Writing = CommonResources.Timeout_All * CommonResources.Timeout_Factor * 1000;
        }

        /// <summary>
        /// Liest alle Programme aus
        /// </summary>
        public void SaisonRules_read()
        {
            RequestGenerator ReqBuilder = new RequestGenerator();
            TID_List RequestTIDs;
            // Stage 1 request: it asks for the top-level rule, action and rule-definition lists.
            // The generator returns the transaction ids it used through RequestTIDs, and
            // SendRequest stores them as RequestTID_ref so the parser can match the response to
            // this request.
            XmlDocument doc = ReqBuilder.Build_RuleListRead_Request(this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
            SendRequest(doc, RequestTIDs);
        }

        /// <summary>
        /// Liest alle Regelparameter
        /// </summary>
        public void SaisonRules_read2()
        {
            // Stage 2 entry point, called from the READING response handler once the three
            // top-level lists are rebuilt. The ReadSource of every job it creates is WAVENIS.
            SendRequest2(eReadSource.WAVENIS, this.ListOfRules);
        }
        public void SaisonRules_read3()
        {
            // Stage 3 entry point, run once after all READING2 responses of a device job are
            // parsed, through the read3Pending flag in Process.
            SendRequest3(eReadSource.WAVENIS, this.ListOfRules);
        }
        public void SaisonRules_read4()
        {
            // Stage 4 entry point, run once after all READING3 responses are parsed, through
            // read4Pending.
            SendRequest4(eReadSource.WAVENIS, this.ListOfRules);
        }
        /// <summary>
        /// Sends the single stage-1 request. Unlike SendRequest2 to 4 it always starts a job,
        /// because its request does not depend on the lists. It stores the caller's TID list itself
        /// as RequestTID_ref instead of building a fresh one.
        /// </summary>
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs)
        {
            //Sende Anfrage
            this.RequestTID_ref = RequestTIDs;

            // The rule-list search list must be installed before the job starts. The READING
            // handler reads Rules_Rulelist_Root, Aktion_Aktionsbeschreibungen_Root and
            // Rules_RuleDefList_Root from the result this search list produces.
            SearchList sl = ParserObj.BuildReadRuleListSearchList();
            ParserObj.SetSearchList(sl);

            // The root message carries the device job to the wizard side. The job keeps references
            // back to this message (RootMsgReference) and to this state (OwnerReference).
            Msg rootMsgRef = new Msg(eCommandID.COM_DEVICE_JOB_START);
            rootMsgRef.userCtrlPage = this.TW_REF;
            //------------------------------------------
            //start a Device-Job
            DeviceJob devJob = new DeviceJob(pageID+"R", "R", TW_REF);
            // SML_File_Delay comes from the base class and both cache flags are cleared. Every
            // device job built in this class, read or write, sets the same three values.
            devJob.SML_File_Delay = SML_File_Delay;
            devJob.Cacheable_Res = false;
            devJob.Cacheable_Req = false;
            //------------------------------------------
            devJob.RootMsgReference = rootMsgRef;
            devJob.OwnerReference = this;
            // Exactly one MsgJob is added here, so the READING branch of Process runs once per
            // stage-1 job. That is why it can call SaisonRules_read2 from inside the response
            // loop. The job id comes from CommonResources.GenerateId(6).
            MsgJob newMsgJob = new MsgJob(CommonResources.GenerateId(6), TW_REF, RequestTIDs);
            devJob.addMsgJob(newMsgJob);
            newMsgJob.XSmlReqDoc = doc;
            rootMsgRef.deviceJob = devJob;
            // Set before the job is handed over, so the response goes to the READING branch.
            // TW_REF is put into OPERATE here and back to READY when a response parses.
            State = eResponseState.READING;
            this.TW_REF.SetStatus(UCtrlPage.eState.OPERATE);
            // Hands the root message, and with it the device job, to the wizard side. Nothing else
            // happens in this state until a COM_RES_ALLDONE, timeout or other message arrives.
            onUCtrlPageToWizard(rootMsgRef);
        }
        /// <summary>
        /// Stage 2 sends one MsgJob per rule, per action and per rule definition found in stage 1,
        /// each asking for that item's parameters. The jobs come from this.ListOfRules and the two
        /// sibling lists.
        /// </summary>
        public void SendRequest2(eReadSource source, RuleList rulelist)
        {
            // A new TID list is created for this stage, and generateMsgJobs appends every
            // request's TIDs to it. The parser therefore sees this stage's TIDs rather than those
            // of stage 1.
            this.RequestTID_ref = new TID_List();

            // Builds the stage-2 search list from the current three lists and already sets State
            // to READING2. The lists must still be as stage 1 left them, since generateMsgJobs
            // walks the same lists right after.
            setSearchList(2);

            Msg rootMsgRef = new Msg(eCommandID.COM_DEVICE_JOB_START);
            rootMsgRef.userCtrlPage = this.TW_REF;
            //------------------------------------------
            //start a Device-Job
            DeviceJob devJob = new DeviceJob(pageID + "R2", "R2", TW_REF);
            devJob.SML_File_Delay = SML_File_Delay;
            devJob.Cacheable_Res = false;
            devJob.Cacheable_Req = false;
            //------------------------------------------
            devJob.RootMsgReference = rootMsgRef;
            devJob.OwnerReference = this;
            // Gives one job per list entry. With all three lists empty the result is empty, and
            // the else branch skips straight to template handling.
            List<MsgJob> mjList = generateMsgJobs(2);
            // generateMsgJobs never returns null, so in practice only the Count test decides
            // between sending and skipping.
            if (mjList != null && mjList.Count > 0)
            {
                foreach (MsgJob mj in mjList)
                {
                    // Every job of the stage gets the read source passed in by SaisonRules_read2.
                    mj.ReadSource = source;
                    devJob.addMsgJob(mj);
                }
                rootMsgRef.deviceJob = devJob;
                // Repeats what setSearchList(2) already set; either assignment alone routes the
                // responses to the READING2 branch.
                State = eResponseState.READING2;
                this.TW_REF.SetStatus(UCtrlPage.eState.OPERATE);
                onUCtrlPageToWizard(rootMsgRef);
            }
            else
            {
                // Nothing to read in detail: the page goes back to READY, and StatusSwitchingRule
                // jumps to SettingSwitchingRule. A new GETSWITCHINGRULE message goes to the
                // context with the argument 10, so Process calls LoadData without running stages 3
                // and 4.
                this.TW_REF.SetStatus(UCtrlPage.eState.READY);
                this.StatusSwitchingRule = eStatusSwitchingRule.SettingSwitchingRule;
                Msg m = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
                this.context.Process(m, 10);
            }
        }
        /// <summary>
        /// Stage 3 sends one MsgJob per season program of every rule, built from the keys READING2
        /// stored. Apart from the step number, the job id suffix R3 and State READING3, it works
        /// like SendRequest2.
        /// </summary>
        public void SendRequest3(eReadSource source, RuleList rulelist)
        {
            this.RequestTID_ref = new TID_List();

            // The READING3 handler looks up entries under rule obis + ";" + season obis, for
            // example "A;B". This search list is built from the same ListOfRules that
            // generateMsgJobs(3) walks.
            setSearchList(3);

            Msg rootMsgRef = new Msg(eCommandID.COM_DEVICE_JOB_START);
            rootMsgRef.userCtrlPage = this.TW_REF;
            //------------------------------------------
            //start a Device-Job
            DeviceJob devJob = new DeviceJob(pageID+"R3", "R3", TW_REF);
            devJob.SML_File_Delay = SML_File_Delay;
            devJob.Cacheable_Res = false;
            devJob.Cacheable_Req = false;
            //------------------------------------------
            devJob.RootMsgReference = rootMsgRef;
            devJob.OwnerReference = this;
            List<MsgJob> mjList = generateMsgJobs(3);
            // If no rule has a season program, no job is sent and the else branch moves on to the
            // template stage.
            if (mjList != null && mjList.Count > 0)
            {
                foreach (MsgJob mj in mjList)
                {
                    mj.ReadSource = source;
                    devJob.addMsgJob(mj);
                }
                rootMsgRef.deviceJob = devJob;
                State = eResponseState.READING3;
                this.TW_REF.SetStatus(UCtrlPage.eState.OPERATE);
                onUCtrlPageToWizard(rootMsgRef);
            }
            else
            {
                // Same fall-through as in SendRequest2: a device whose rules have no season
                // programs goes straight to SettingSwitchingRule and LoadData.
                this.TW_REF.SetStatus(UCtrlPage.eState.READY);
                this.StatusSwitchingRule = eStatusSwitchingRule.SettingSwitchingRule;
                Msg m = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
                this.context.Process(m, 10);
            }
        }
        /// <summary>
        /// Stage 4 sends one MsgJob per day program of every season program of every rule, using
        /// the day-program keys READING3 stored. Its responses go to READING4, which ends the read
        /// phase.
        /// </summary>
        public void SendRequest4(eReadSource source, RuleList rulelist)
        {
            this.RequestTID_ref = new TID_List();

            // READING4 looks up entries under rule;season;day, for example "A;B;C", in the search
            // list built here.
            setSearchList(4);

            Msg rootMsgRef = new Msg(eCommandID.COM_DEVICE_JOB_START);
            rootMsgRef.userCtrlPage = this.TW_REF;
            //------------------------------------------
            //start a Device-Job
            DeviceJob devJob = new DeviceJob(pageID+"R4", "R4", TW_REF);
            devJob.SML_File_Delay = SML_File_Delay;
            devJob.Cacheable_Res = false;
            devJob.Cacheable_Req = false;
            //------------------------------------------
            devJob.RootMsgReference = rootMsgRef;
            devJob.OwnerReference = this;
            // Three nested loops in generateMsgJobs(4) produce the jobs; a rule with two season
            // programs of three day programs each yields 2 * 3 = 6 jobs.
            List<MsgJob> mjList = generateMsgJobs(4);
            if (mjList != null && mjList.Count > 0)
            {
                foreach (MsgJob mj in mjList)
                {
                    mj.ReadSource = source;
                    devJob.addMsgJob(mj);
                }
                rootMsgRef.deviceJob = devJob;
                State = eResponseState.READING4;
                this.TW_REF.SetStatus(UCtrlPage.eState.OPERATE);
                onUCtrlPageToWizard(rootMsgRef);
            }
            else
            {
                // No day programs anywhere: skip to template loading, exactly as stages 2 and 3
                // do.
                this.TW_REF.SetStatus(UCtrlPage.eState.READY);
                this.StatusSwitchingRule = eStatusSwitchingRule.SettingSwitchingRule;
                Msg m = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
                this.context.Process(m, 10);
            }
        }

        /// <summary>
        /// Returns the request MsgJobs for one read step without starting a device job or setting
        /// State. A step outside 1 to 4 returns null. Step 1 replaces RequestTID_ref through the
        /// out argument, while steps 2 to 4 append to whatever RequestTID_ref holds at call time,
        /// because generateMsgJobs adds into it.
        /// </summary>
        public List<MsgJob> getReqMjList(int step)
        {
            List<MsgJob> mjList = null;
            RequestGenerator ReqBuilder;
            XmlDocument doc;
            MsgJob mjRequest;
            switch (step)
            {
                case 1:
                    mjList = new List<MsgJob>();
                    ReqBuilder = new RequestGenerator();
                    // The out argument writes the new TID list straight into RequestTID_ref, so
                    // the previous list is replaced rather than extended.
                    doc = ReqBuilder.Build_RuleListRead_Request(this.MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out this.RequestTID_ref);
                    mjRequest = BuildReqMj(doc, this.RequestTID_ref);
                    mjList.Add(mjRequest);
                    break;
                case 2:
                    mjList = generateMsgJobs(2);
                    break;
                case 3:
                    mjList = generateMsgJobs(3);
                    break;
                case 4:
                    mjList = generateMsgJobs(4);
                    break;
            }
            return mjList;
        }
        /// <summary>
        /// Builds one request per item at the level named by step: 2 covers rules, actions and rule
        /// definitions, 3 season programs, 4 day programs. Each request's TIDs are copied into
        /// RequestTID_ref, so one shared TID list covers every job of the stage while each MsgJob
        /// keeps its own. Any other step returns an empty list.
        /// </summary>
        private List<MsgJob> generateMsgJobs(int step)
        {
            List<MsgJob> newMsgJobs = new List<MsgJob>();
            switch (step)
            {
                case 2:
                    {
                        // Each request is addressed by the item's Obis_Id plus the device's
                        // ServerID, Username and Password from MUC_ref. A new RequestGenerator is
                        // created per request.
                        foreach (RuleParameters rp in this.ListOfRules.Values)
                        {
                            TID_List TIDs;
                            RequestGenerator ReqBuilder = new RequestGenerator();
                            XmlDocument doc = ReqBuilder.Build_RuleParams_Request(rp.Obis_Id, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out TIDs);
                            // Copies each tid and its NameToTID entry into the shared
                            // RequestTID_ref, which the response handler passes to
                            // ParseWithSearchList.
                            foreach (string tid in TIDs.Requests.Keys)
                            {
                                NameToTID n2tid = TIDs.Requests[tid];
                                this.RequestTID_ref.Requests.Add(tid, n2tid);
                            }
                            // The MsgJob keeps this request's own TIDs, with TW_REF as owner page
                            // as in stage 1.
                            MsgJob newMsgJob = new MsgJob(CommonResources.GenerateId(6), TW_REF, TIDs);

                            newMsgJob.XSmlReqDoc = doc;
                            newMsgJobs.Add(newMsgJob);
                        }
                        // Action definitions come after the rules, one Build_ActionsList_Request
                        // per action.
                        foreach (ActionProperty ap in this.ListOfActions.Values)
                        {
                            TID_List TIDs;
                            RequestGenerator ReqBuilder = new RequestGenerator();
                            XmlDocument doc = ReqBuilder.Build_ActionsList_Request(ap.Obis_Id, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out TIDs);
                            foreach (string tid in TIDs.Requests.Keys)
                            {
                                NameToTID n2tid = TIDs.Requests[tid];
                                this.RequestTID_ref.Requests.Add(tid, n2tid);
                            }
                            MsgJob newMsgJob = new MsgJob(CommonResources.GenerateId(6), TW_REF, TIDs);

                            newMsgJob.XSmlReqDoc = doc;
                            newMsgJobs.Add(newMsgJob);
                        }

                        // Rule definitions come last, so the job list is ordered rules, actions,
                        // definitions.
                        foreach (RuleDefinition rd in this.ListOfRuleDefinitions.Values)
                        {
                            TID_List TIDs;
                            RequestGenerator ReqBuilder = new RequestGenerator();
                            XmlDocument doc = ReqBuilder.Build_RuleDef_Request(rd.Obis_Id, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out TIDs);
                            foreach (string tid in TIDs.Requests.Keys)
                            {
                                NameToTID n2tid = TIDs.Requests[tid];
                                this.RequestTID_ref.Requests.Add(tid, n2tid);
                            }
                            MsgJob newMsgJob = new MsgJob(CommonResources.GenerateId(6), TW_REF, TIDs);

                            newMsgJob.XSmlReqDoc = doc;
                            newMsgJobs.Add(newMsgJob);
                        }
                    } break;
                case 3:
                    {
                        // A season-program request needs both the rule and the season obis id,
                        // since season programs are only addressed inside their rule.
                        foreach (RuleParameters rp in this.ListOfRules.Values)
                        {
                            foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                            {
                                TID_List TIDs;
                                RequestGenerator ReqBuilder = new RequestGenerator();
                                XmlDocument doc = ReqBuilder.Build_SeasonProgs_Request(rp.Obis_Id, sp.Obis_Id, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out TIDs);
                                foreach (string tid in TIDs.Requests.Keys)
                                {
                                    NameToTID n2tid = TIDs.Requests[tid];
                                    this.RequestTID_ref.Requests.Add(tid, n2tid);
                                }
                                MsgJob newMsgJob = new MsgJob(CommonResources.GenerateId(6), TW_REF, TIDs);

                                newMsgJob.XSmlReqDoc = doc;
                                newMsgJobs.Add(newMsgJob);
                            }
                        }
                    } break;
                case 4:
                    {
                        // Day programs are addressed by rule, season and day obis id. Rules
                        // without season programs, or season programs without day programs, add no
                        // job.
                        foreach (RuleParameters rp in this.ListOfRules.Values)
                        {
                            foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                            {
                                foreach (Tagesprogramm tp in sp.TagesprogrammListe.Values)
                                {
                                    TID_List TIDs;
                                    RequestGenerator ReqBuilder = new RequestGenerator();
                                    XmlDocument doc = ReqBuilder.Build_Tagesprog_Request(rp.Obis_Id, sp.Obis_Id, tp.Obis_Id, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out TIDs);
                                    foreach (string tid in TIDs.Requests.Keys)
                                    {
                                        NameToTID n2tid = TIDs.Requests[tid];
                                        this.RequestTID_ref.Requests.Add(tid, n2tid);
                                    }
                                    MsgJob newMsgJob = new MsgJob(CommonResources.GenerateId(6), TW_REF, TIDs);

                                    newMsgJob.XSmlReqDoc = doc;
                                    newMsgJobs.Add(newMsgJob);
                                }
                            }
                        }
                    } break;
            }
            return newMsgJobs;
        }
        /// <summary>
        /// Wraps an already built request document in a MsgJob owned by TW_REF; getReqMjList step 1
        /// is the only caller.
        /// </summary>
        private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MsgJob newMsgJob = new MsgJob(CommonResources.GenerateId(6), TW_REF, RequestTIDs);
            newMsgJob.XSmlReqDoc = doc;
            return newMsgJob;
        }

        /// <summary>
        /// Installs the search list for a read step on ParserObj and sets State to the matching
        /// READING value. Any other step leaves both untouched. Steps 2 to 4 build their lists from
        /// the current lists, so the previous stage must already have filled them.
        /// </summary>
        public void setSearchList(int step)
        {
            SearchList sl;
            switch (step)
            {
                case 1:
                    sl = ParserObj.BuildReadRuleListSearchList();
                    ParserObj.SetSearchList(sl);
                    State = eResponseState.READING;
                    break;
                case 2:
                    // Needs all three lists because stage 2 asks for rules, actions and rule
                    // definitions in one job set.
                    sl = ParserObj.BuildGetRuleParamSearchList(this.ListOfRules, this.ListOfActions, this.ListOfRuleDefinitions);
                    ParserObj.SetSearchList(sl);
                    State = eResponseState.READING2;
                    break;
                case 3:
                    // Built from ListOfRules alone: season programs are only reached through their
                    // rule.
                    sl = ParserObj.BuildGetSeasonProgsSearchList(this.ListOfRules);
                    ParserObj.SetSearchList(sl);
                    State = eResponseState.READING3;
                    break;
                case 4:
                    sl = ParserObj.BuildGetTagesProgsSearchList(this.ListOfRules);
                    ParserObj.SetSearchList(sl);
                    State = eResponseState.READING4;
                    break;
            }
        }
        #region Write Operations

        /// <summary>
        /// Builds one search list for the whole write job by passing the same SearchList through
        /// each builder in turn. The order matches the requests getWriteReqMj creates: action
        /// definitions, rule definitions, rule parameters, then per rule the server ids, season
        /// programs, day programs and rule-action lists.
        /// </summary>
        public void setWriteSearchList()
        {
            SearchList sl = new SearchList();
            sl = ParserObj.BuildWriteAktionenDefinitionSearchList(this.ListOfActions, sl);
            sl = ParserObj.BuildWriteRegelDefinitionenSearchList(this.ListOfRuleDefinitions, sl);
            sl = ParserObj.BuildWriteRuleParamsSearchList(this.ListOfRules, sl);
            // Each per-rule builder receives the running list and returns it, so sl collects
            // entries for every rule.
            foreach (RuleParameters rp in this.ListOfRules.Values) sl = ParserObj.BuildWriteSrvIdListSearchList(rp, sl);
            foreach (RuleParameters rp in this.ListOfRules.Values) sl = ParserObj.BuildWriteSeasonprogSearchList(rp, sl);
            foreach (RuleParameters rp in this.ListOfRules.Values) sl = ParserObj.BuildWriteTagesprogSearchList(rp, sl);
            foreach (RuleParameters rp in this.ListOfRules.Values) sl = ParserObj.BuildWriteRegelAktionenListeSearchList(rp, sl);
            ParserObj.SetSearchList(sl);
        }
        /// <summary>
        /// Differs from BuildReqMj only in the owner: write jobs get this state rather than TW_REF
        /// as the second MsgJob argument.
        /// </summary>
        private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MsgJob newMsgJob = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            newMsgJob.XSmlReqDoc = doc;
            return newMsgJob;
        }

        /// <summary>
        /// Builds every write request for the current lists and then commits the in-memory model.
        /// Entries flagged ToBeRemoved are taken out and all others get Status.Reset(). It returns
        /// null when anything throws, which the WritingSwitchingRule branch treats like an empty
        /// list and turns into Error. A builder that finds nothing changed contributes no job.
        /// </summary>
        public List<MsgJob> getWriteReqMj()
        {
            List<MsgJob> mjList;
            MsgJob mj;
            //Regelparameter
            try
            {
                mjList = new List<MsgJob>();
                // Fresh TID list for the write job; every get...WriteReqMj call appends its
                // request TIDs to it.
                this.RequestTID_ref = new TID_List();
                // Must come first. It reads the action and rule-definition lists before
                // getAktionenDefinitionWriteReqMj and getRegelDefinitionenWriteReqMj remove
                // ToBeRemoved entries and reset the flags of the rest.
                setWriteSearchList();
                //Aktionen Definition
                mj = getAktionenDefinitionWriteReqMj();
                if (mj != null) mjList.Add(mj);
                //Regel Definitionen
                mj = getRegelDefinitionenWriteReqMj();
                if (mj != null) mjList.Add(mj);
                // The request for the rule list itself follows the two definition requests.
                mj = getRuleListWriteReqMj();
                if (mj != null) mjList.Add(mj);
                // Server id lists, season programs, day programs and rule-action lists are each
                // walked in their own pass. So all server id requests come before any
                // season-program request, and so on down the hierarchy.
                foreach (RuleParameters rp in this.ListOfRules.Values)
                {
                    mj = getSrvIdListWriteReqMj(rp);
                    if (mj != null) mjList.Add(mj);
                }
                foreach (RuleParameters rp in this.ListOfRules.Values)
                {
                    mj = getSeasonprogWriteReqMj(rp);
                    if (mj != null) mjList.Add(mj);
                }
                // Day programs are written per season program, so getTagesprogWriteReqMj gets the
                // rule id and the season program object.
                foreach (RuleParameters rp in this.ListOfRules.Values)
                {
                    foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                    {
                        mj = getTagesprogWriteReqMj(rp.Obis_Id, sp);
                        if (mj != null) mjList.Add(mj);
                    }
                }
                // Rule-action lists are written per day program, with all three parent ids.
                foreach (RuleParameters rp in this.ListOfRules.Values)
                {
                    foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                    {
                        foreach (Tagesprogramm tp in sp.TagesprogrammListe.Values)
                        {
                            mj = getRegelAktionenListeWriteReqMj(rp.Obis_Id, sp.Obis_Id, tp);
                            if (mj != null) mjList.Add(mj);
                        }
                    }
                }
                #region reset_status

                // Iterates a copy of the values so Remove on ListOfRules does not disturb the
                // enumeration. The same copy-then-remove pattern is used at every level below.
                List<RuleParameters> ListeRP = new List<RuleParameters>(this.ListOfRules.Values);
                foreach (RuleParameters rp in ListeRP)
                {
                    // Runs only after all requests are built, because every builder above decides
                    // what to send from these flags; resetting earlier would drop the changes from
                    // the write job.
                    if (rp.Status.ToBeRemoved)
                    {
                        this.ListOfRules.Remove(rp.Obis_Id);
                    }
                    else
                    {
                        rp.Status.Reset();
                    }
                    // The children of a rule are processed even when the rule itself was just
                    // removed, since ListeRP still holds the rule object.
                    List<RuleSetServerId> ListeRSSI = new List<RuleSetServerId>(rp.ServerIdList.Values);
                    foreach (RuleSetServerId rssi in ListeRSSI)
                    {
                        if (rssi.Status.ToBeRemoved)
                        {
                            rp.ServerIdList.Remove(rssi.Obis_Id);
                        }
                        else
                        {
                            rssi.Status.Reset();
                        }
                    }
                    List<SeasonProgramm> ListeSP = new List<SeasonProgramm>(rp.SeasonProgList.Values);
                    foreach (SeasonProgramm sp in ListeSP)
                    {
                        if (sp.Status.ToBeRemoved)
                        {
                            rp.SeasonProgList.Remove(sp.Obis_Id);
                        }
                        else
                        {
                            sp.Status.Reset();
                        }
                        // Tariff entries are cleaned up inside their season program, which is also
                        // where getSeasonprogWriteReqMj collected their removals.
                        List<TarifPreisKombination> ListeTP = new List<TarifPreisKombination>(sp.TarifPreisListe.Values);
                        foreach (TarifPreisKombination tp in ListeTP)
                        {
                            if (tp.Status.ToBeRemoved)
                            {
                                sp.TarifPreisListe.Remove(tp.Obis_Id);
                            }
                            else
                            {
                                tp.Status.Reset();
                            }
                        }
                        // Day programs are cleaned inside their season program, after its tariffs.
                        List<Tagesprogramm> ListeTProg = new List<Tagesprogramm>(sp.TagesprogrammListe.Values);
                        foreach (Tagesprogramm tprog in ListeTProg)
                        {
                            if (tprog.Status.ToBeRemoved)
                            {
                                sp.TagesprogrammListe.Remove(tprog.Obis_Id);
                            }
                            else
                            {
                                tprog.Status.Reset();
                            }
                            // Rule-action lists, and inside them their actions, are the deepest
                            // levels. The same rule holds: ToBeRemoved entries leave the
                            // collection and all others are reset.
                            List<RegelUndAktionslisten> ListeRuA = new List<RegelUndAktionslisten>(tprog.ListeRegelnAktionen.Values);
                            foreach (RegelUndAktionslisten rual in ListeRuA)
                            {
                                if (rual.Status.ToBeRemoved)
                                {
                                    tprog.ListeRegelnAktionen.Remove(rual.Obis_Id);
                                }
                                else
                                {
                                    rual.Status.Reset();
                                }
                                List<RegelAktion> ListeRAktion = new List<RegelAktion>(rual.ListeAktionen.Values);
                                foreach (RegelAktion ral in ListeRAktion)
                                {
                                    if (ral.Status.ToBeRemoved)
                                    {
                                        rual.ListeAktionen.Remove(ral.Obis_Id);
                                    }
                                    else
                                    {
                                        ral.Status.Reset();
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                // Reached only if nothing above threw. The list can be empty when no entry was
                // new, edited or marked for removal.
                return mjList;
            }
            catch
            {
            }
            // Any exception from the builders or the cleanup ends here, and part of the cleanup
            // may already have run.
            return null;
        }
        /// <summary>
        /// Builds one rule-list write request. New or edited rules are written with Freitext as
        /// their value. Rules marked ToBeRemoved that are not new are listed for deletion by
        /// number. It returns null when no rule needs either, so no job is added.
        /// </summary>
        public MsgJob getRuleListWriteReqMj()
        {
            bool existAdd = false;
            RequestGenerator ReqBuilder = new RequestGenerator();
            TID_List RequestTIDs;
            Value_List values = new Value_List();
            List<int> TIDToRemove = new List<int>();

            foreach (RuleParameters mp in this.ListOfRules.Values)
            {
                // A new or edited rule becomes a NameValue keyed by its Obis_Id, carrying Freitext
                // as text.
                if (mp.Status.IsNew || mp.Status.Edited)
                {
                    NameValue nv = new NameValue();
                    nv.FriendlyName = mp.Obis_Id;
                    nv.Value = mp.Freitext.ToString();
                    values.Values.Add(nv.FriendlyName, nv);
                    existAdd = true;
                }
                // A rule that is new and also marked ToBeRemoved stays off the delete list because
                // of the !IsNew test.
                if (mp.Status.ToBeRemoved && !mp.Status.IsNew)
                {
                    // Strips the prefix so only the suffix remains:
                    // "0x8181C7A00105".Replace("0x8181C7A001", "") leaves "05", which
                    // Converter.HexStringToSInt converts for TIDToRemove.
                    TIDToRemove.Add(Converter.HexStringToSInt(mp.Obis_Id.Replace("0x8181C7A001", "")));
                    existAdd = true;
                }
            }

            if (existAdd)
            {
                // The OBIS-object argument stays null for the rule list; only values and removal
                // numbers are sent.
                ObisObj obisValues = null;

                XmlDocument doc = ReqBuilder.Build_RuleParams_Write_Request(values, obisValues, TIDToRemove, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                // Appends this request's TIDs to the shared write TID list built up by
                // getWriteReqMj.
                foreach (string tid in RequestTIDs.Requests.Keys)
                {
                    NameToTID n2tid = RequestTIDs.Requests[tid];
                    this.RequestTID_ref.Requests.Add(tid, n2tid);
                }
                // The MsgJob is given RequestTID_ref, the shared list this method just extended,
                // not the per-request RequestTIDs.
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            return null;
        }
        /// <summary>
        /// Same pattern as getRuleListWriteReqMj, one level down, for one rule. New or edited
        /// server id entries are written with their ServerId as value, and existing entries marked
        /// ToBeRemoved are deleted by number. The request is addressed with the rule's Obis_Id. It
        /// returns null when nothing changed or when ServerIdList is null.
        /// </summary>
        public MsgJob getSrvIdListWriteReqMj(RuleParameters rp)
        {
            bool existAdd = false;
            RequestGenerator ReqBuilder = new RequestGenerator();
            TID_List RequestTIDs;
            Value_List values = new Value_List();
            List<int> TIDToRemove = new List<int>();
            if (rp.ServerIdList != null)
            {
                foreach (RuleSetServerId rssi in rp.ServerIdList.Values)
                {
                    if (rssi.Status.IsNew || rssi.Status.Edited)
                    {
                        NameValue nv = new NameValue();
                        nv.FriendlyName = rssi.Obis_Id;
                        nv.Value = rssi.ServerId;
                        values.Values.Add(nv.FriendlyName, nv);
                        existAdd = true;
                    }
                    if (rssi.Status.ToBeRemoved && !rssi.Status.IsNew)
                    {
                        // Example: "0x8181C7A00203" minus "0x8181C7A002" leaves "03" for
                        // HexStringToSInt.
                        TIDToRemove.Add(Converter.HexStringToSInt(rssi.Obis_Id.Replace("0x8181C7A002", "")));
                        existAdd = true;
                    }
                }
            }

            if (existAdd)
            {
                ObisObj obisValues = null;

                XmlDocument doc = ReqBuilder.Build_SrvIdList_Write_Request(rp.Obis_Id, values, obisValues, TIDToRemove, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                foreach (string tid in RequestTIDs.Requests.Keys)
                {
                    NameToTID n2tid = RequestTIDs.Requests[tid];
                    this.RequestTID_ref.Requests.Add(tid, n2tid);
                }
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            return null;
        }
        /// <summary>
        /// Builds the ObisObj tree for one season program of rule RuleObis_ID: start time,
        /// single-action flag and a tariff list. Each child path carries the season id in path1 and
        /// the rule id in path2. Tariffs that are neither new nor edited are left out, so an
        /// unchanged season program still gets an empty tariff-list node.
        /// </summary>
        public ObisObj BuildSeasonProgrammObject(String RuleObis_ID, SeasonProgramm sprog)
        {
            ObisObj sprogroot = new ObisObj();
            ObisList sprogEList = new ObisList();

            ObisObj obisStartzeit = new ObisObj();
            obisStartzeit.FriendlyName = "Rules_Saison_Startzeitpunkt";
            obisStartzeit.subtype = "2";
            // Each child takes its path from the PathList.Path entry named by its FriendlyName,
            // passed through Copy(), and then sets path1 and path2 on that result rather than on
            // the PathList entry.
            SearchPath spath0 = PathList.Path[obisStartzeit.FriendlyName].Copy();
            spath0.path2 = RuleObis_ID;
            spath0.path1 = sprog.Obis_Id;
            obisStartzeit.path = spath0;
            obisStartzeit.type = spath0.type;
            // The start time is sent as the string of the stored number. Subtype "2" is set on
            // this node and on the rule-definition time nodes.
            obisStartzeit.value = sprog.Startzeitpunkt.ToString();
            obisStartzeit.HasChildNodes = false;
            obisStartzeit.ValueIsValid = true;

            ObisObj obisEinzelaktion = new ObisObj();
            obisEinzelaktion.FriendlyName = "Rules_Saison_Einzelaktion";
            SearchPath spath1 = PathList.Path[obisEinzelaktion.FriendlyName].Copy();
            spath1.path2 = RuleObis_ID;
            spath1.path1 = sprog.Obis_Id;
            obisEinzelaktion.path = spath1;
            obisEinzelaktion.type = spath1.type;
            // Booleans go out as the literal strings "True" and "False", the same text the
            // READING3 handler compares against when reading the flag back.
            if (sprog.Einzelaktion) obisEinzelaktion.value = "True"; else obisEinzelaktion.value = "False";
            obisEinzelaktion.HasChildNodes = false;
            obisEinzelaktion.ValueIsValid = true;

            ObisList obisTarife = new ObisList();
            foreach (TarifPreisKombination tarif in sprog.TarifPreisListe.Values)
            {
                // Only new or edited tariffs get a node. Unchanged ones are not re-sent, and
                // removed ones travel as number pairs from getSeasonprogWriteReqMj.
                if (tarif.Status.IsNew || tarif.Status.Edited)
                {
                    ObisList oListNerT = new ObisList();
                    ObisObj obisTarifnummer = new ObisObj();
                    obisTarifnummer.FriendlyName = "Rules_Saison_Tarifnummer";
                    SearchPath spath2 = PathList.Path[obisTarifnummer.FriendlyName].Copy();
                    spath2.path2 = RuleObis_ID;
                    spath2.path1 = sprog.Obis_Id;
                    obisTarifnummer.path = spath2;
                    obisTarifnummer.type = spath2.type;
                    obisTarifnummer.value = tarif.Tarifnummer;
                    obisTarifnummer.HasChildNodes = false;
                    obisTarifnummer.ValueIsValid = true;
                    ObisObj obisPreis = new ObisObj();
                    obisPreis.FriendlyName = "Rules_Saison_Preis";
                    obisPreis.subtype = "10";
                    SearchPath spath3 = PathList.Path[obisPreis.FriendlyName].Copy();
                    spath3.path2 = RuleObis_ID;
                    spath3.path1 = sprog.Obis_Id;
                    obisPreis.path = spath3;
                    obisPreis.type = spath3.type;
                    obisPreis.value = tarif.Preis;
                    obisPreis.HasChildNodes = false;
                    obisPreis.ValueIsValid = true;
                    oListNerT.ElementList.Add(obisTarifnummer.FriendlyName, obisTarifnummer);
                    oListNerT.ElementList.Add(obisPreis.FriendlyName, obisPreis);
                    // Each tariff becomes a container node named after the tariff's Obis_Id,
                    // holding the number and price nodes. Its path is built by hand with type
                    // "data" rather than taken from PathList.
                    ObisObj _sptarif = new ObisObj();
                    _sptarif.FriendlyName = tarif.Obis_Id;
                    SearchPath spath4 = new SearchPath();
                    spath4.obisNr = tarif.Obis_Id;
                    spath4.type = "data";
                    spath4.path2 = RuleObis_ID;
                    spath4.path1 = sprog.Obis_Id;
                    _sptarif.path = spath4;
                    _sptarif.type = spath4.type;
                    _sptarif.value = oListNerT;
                    _sptarif.HasChildNodes = true;
                    _sptarif.ValueIsValid = true;
                    obisTarife.ElementList.Add(_sptarif.FriendlyName, _sptarif);
                }
            }
            // The tariff container is added even when obisTarife is empty.
            ObisObj definitionTarifs = new ObisObj();
            definitionTarifs.FriendlyName = "Rules_Saison_Liste_Tarife";
            SearchPath spath5 = PathList.Path[definitionTarifs.FriendlyName].Copy();
            spath5.path2 = RuleObis_ID;
            spath5.path1 = sprog.Obis_Id;
            definitionTarifs.path = spath5;
            definitionTarifs.type = spath5.type;
            definitionTarifs.value = obisTarife;
            definitionTarifs.HasChildNodes = true;
            definitionTarifs.ValueIsValid = true;


            sprogEList.ElementList.Add(obisStartzeit.FriendlyName, obisStartzeit);
            sprogEList.ElementList.Add(obisEinzelaktion.FriendlyName, obisEinzelaktion);
            sprogEList.ElementList.Add(definitionTarifs.FriendlyName, definitionTarifs);

            // The root path uses obisNr = season id and path1 = rule id, one level shallower than
            // the children, which carry the season id in path1 and the rule id in path2.
            SearchPath spath7 = new SearchPath();
            spath7.obisNr = sprog.Obis_Id;
            spath7.path1 = RuleObis_ID;
            sprogroot.path = spath7;
            sprogroot.value = sprogEList;
            // Example: rule "A" and season "B" give the FriendlyName "SPA;B".
            sprogroot.FriendlyName = "SP" + RuleObis_ID + ";" + sprog.Obis_Id;
            sprogroot.HasChildNodes = true;
            sprogroot.ValueIsValid = true;

            return sprogroot;
        }
        /// <summary>
        /// Builds the tree for one day program. A day-definition node holds the priority and,
        /// depending on DefinitionType, a weekday mask, a fixed date or a reference-day block. Only
        /// the outer day-definition node sets rule and day ids in its path; the inner nodes use
        /// their copied PathList paths as they are.
        /// </summary>
        public ObisObj BuildTagesProgrammObject(String RuleObis_ID, String SeasonProgObis_ID, Tagesprogramm tprog)
        {
            ObisObj tprogroot = new ObisObj();
            ObisList tprogEList = new ObisList();

            ObisList oListRundT = new ObisList();
            ObisObj dayDefPrio = new ObisObj();
            dayDefPrio.FriendlyName = "Rules_Saison_Tag_Prio";
            SearchPath spath0 = PathList.Path[dayDefPrio.FriendlyName].Copy();
            dayDefPrio.path = spath0;
            dayDefPrio.type = spath0.type;
            // The priority is always sent, whatever the definition type.
            dayDefPrio.value = tprog.TagesPrio.ToString();
            dayDefPrio.HasChildNodes = false;
            dayDefPrio.ValueIsValid = true;
            oListRundT.ElementList.Add(dayDefPrio.FriendlyName, dayDefPrio);

            #region WeekdayData, DateData, TimeformData
            // Only the three DefinitionType values below add data; any other value, including an
            // unset one, sends the priority alone.
            switch (tprog.DefinitionType)
            {
                case "0x8181C7A00DFF":
                    ObisObj dayDefWdayData = new ObisObj();
                    dayDefWdayData.FriendlyName = "Rules_Saison_Tag_Wochentag";
                    SearchPath spath1 = PathList.Path[dayDefWdayData.FriendlyName].Copy();
                    dayDefWdayData.path = spath1;
                    dayDefWdayData.type = spath1.type;
                    // The weekday bit mask is built by LoadData or read in READING4; for example,
                    // Monday and Wednesday give 0x01 | 0x04 = 5, sent as "5".
                    dayDefWdayData.value = tprog.WochenTag.Bitcoding.ToString();
                    dayDefWdayData.HasChildNodes = false;
                    dayDefWdayData.ValueIsValid = true;

                    oListRundT.ElementList.Add(dayDefWdayData.FriendlyName, dayDefWdayData);
                    break;

                case "0x8181C7A00EFF":
                    ObisObj dayDefFixedDate = new ObisObj();
                    dayDefFixedDate.FriendlyName = "Rules_Saison_Tag_Datum";
                    SearchPath spath3 = PathList.Path[dayDefFixedDate.FriendlyName].Copy();
                    dayDefFixedDate.path = spath3;
                    dayDefFixedDate.type = spath3.type;
                    // Fixed date: value and subtype come from tprog.Datum, filled from the device
                    // in READING4 or from the template date in LoadData.
                    dayDefFixedDate.value = tprog.Datum.value.ToString();
                    dayDefFixedDate.subtype = tprog.Datum.subtype;
                    dayDefFixedDate.HasChildNodes = false;
                    dayDefFixedDate.ValueIsValid = true;

                    oListRundT.ElementList.Add(dayDefFixedDate.FriendlyName, dayDefFixedDate);
                    break;
                // Reference day: an offset node plus a reference-definition node, both wrapped in
                // one reference node.
                case "0x8181C7A00FFF":
                    ObisList oListRef = new ObisList();

                    ObisObj dayDefRefOffs = new ObisObj();
                    dayDefRefOffs.FriendlyName = "Rules_Saison_Tag_Offset_Ref_Offset";
                    SearchPath spath10 = PathList.Path[dayDefRefOffs.FriendlyName].Copy();
                    dayDefRefOffs.path = spath10;
                    dayDefRefOffs.type = spath10.type;
                    // The offset is stored as the value itself, not converted to a string as most
                    // other values are.
                    dayDefRefOffs.value = (object)tprog.Referenz.Offset;
                    dayDefRefOffs.HasChildNodes = false;
                    dayDefRefOffs.ValueIsValid = true;

                    ObisList oListRefDef = new ObisList();
                    // Zero values are left out: meaning and month mask are included only when
                    // greater than zero, so a reference block can carry an empty definition list.
                    if (tprog.Referenz.Referenz.Bedeutung > 0)
                    {
                        ObisObj dayDefRefBed = new ObisObj();
                        dayDefRefBed.FriendlyName = "Rules_Saison_Tag_Offset_Ref_Bedeutung";
                        SearchPath spath11 = PathList.Path[dayDefRefBed.FriendlyName].Copy();
                        dayDefRefBed.path = spath11;
                        dayDefRefBed.type = spath11.type;
                        dayDefRefBed.value = (object)tprog.Referenz.Referenz.Bedeutung;
                        dayDefRefBed.HasChildNodes = false;
                        dayDefRefBed.ValueIsValid = true;
                        oListRefDef.ElementList.Add(dayDefRefBed.FriendlyName, dayDefRefBed);
                    }
                    if (tprog.Referenz.Referenz.Zeitpunkt > 0)
                    {
                        ObisObj dayDefRefZeit = new ObisObj();
                        dayDefRefZeit.FriendlyName = "Rules_Saison_Tag_Offset_Ref_Referenzzeitpunkt";
                        SearchPath spath12 = PathList.Path[dayDefRefZeit.FriendlyName].Copy();
                        dayDefRefZeit.path = spath12;
                        dayDefRefZeit.type = spath12.type;
                        dayDefRefZeit.value = (object)tprog.Referenz.Referenz.Zeitpunkt;
                        dayDefRefZeit.HasChildNodes = false;
                        dayDefRefZeit.ValueIsValid = true;
                        oListRefDef.ElementList.Add(dayDefRefZeit.FriendlyName, dayDefRefZeit);
                    }
                    // The definition node is added even when neither of the two values above was
                    // included.
                    ObisObj dayDefRefDef = new ObisObj();
                    dayDefRefDef.FriendlyName = "Rules_Saison_Tag_Offset_Ref_Def";
                    SearchPath spath13 = PathList.Path[dayDefRefDef.FriendlyName].Copy();
                    dayDefRefDef.path = spath13;
                    dayDefRefDef.type = spath13.type;
                    dayDefRefDef.value = oListRefDef;
                    dayDefRefDef.HasChildNodes = true;
                    dayDefRefDef.ValueIsValid = true;

                    oListRef.ElementList.Add(dayDefRefOffs.FriendlyName, dayDefRefOffs);
                    oListRef.ElementList.Add(dayDefRefDef.FriendlyName, dayDefRefDef);

                    ObisObj dayDefRef = new ObisObj();
                    dayDefRef.FriendlyName = "Rules_Saison_Tag_Offset_Ref";
                    SearchPath spath14 = PathList.Path[dayDefRef.FriendlyName].Copy();
                    dayDefRef.path = spath14;
                    dayDefRef.type = spath14.type;
                    dayDefRef.value = oListRef;
                    dayDefRef.HasChildNodes = true;
                    dayDefRef.ValueIsValid = true;

                    oListRundT.ElementList.Add(dayDefRef.FriendlyName, dayDefRef);
                    break;
                default: break;
            }
            #endregion

            // The outer node gets subtype "2", path1 = day id and path2 = rule id.
            ObisObj dayDef = new ObisObj();
            dayDef.FriendlyName = "Rules_Saison_Tag_Definition";
            dayDef.subtype = "2";
            SearchPath spath15 = PathList.Path[dayDef.FriendlyName].Copy();
            spath15.path2 = RuleObis_ID;
            spath15.path1 = tprog.Obis_Id;
            dayDef.path = spath15;
            dayDef.type = spath15.type;
            dayDef.value = oListRundT;
            dayDef.HasChildNodes = true;
            dayDef.ValueIsValid = true;
            tprogEList.ElementList.Add(dayDef.FriendlyName, dayDef);

            // Root path: obisNr = day id, path1 = season id, path2 = rule id.
            SearchPath spath17 = new SearchPath();
            spath17.obisNr = tprog.Obis_Id;
            spath17.path1 = SeasonProgObis_ID;
            spath17.path2 = RuleObis_ID;
            tprogroot.path = spath17;
            tprogroot.value = tprogEList;
            // Example: rule "A", season "B" and day "C" give "TPA;B;C".
            tprogroot.FriendlyName = "TP" + RuleObis_ID + ";" + SeasonProgObis_ID + ";" + tprog.Obis_Id;
            tprogroot.HasChildNodes = true;
            tprogroot.ValueIsValid = true;

            return tprogroot;
        }
        /// <summary>
        /// Builds the tree for one rule-action list of a day program: the referenced rule plus a
        /// list of its new or edited actions. Each action is keyed by its own Obis_Id and carries
        /// its AktionId as value. Unchanged actions are left out; removed ones are sent as number
        /// pairs by getRegelAktionenListeWriteReqMj.
        /// </summary>
        public ObisObj BuildRegelAktionsListeProgrammObject(String RuleObis_ID, String SeasonObis_ID, String TagObis_ID, RegelUndAktionslisten ral)
        {
            ObisObj ralroot = new ObisObj();
            ObisList ralEList = new ObisList();

            ObisObj dayDefRule = new ObisObj();
            dayDefRule.FriendlyName = "Rules_Saison_Tag_Regel";
            // The rule node takes the season id in path1 and the rule id in path2; the day id is
            // not set on it.
            SearchPath spath0 = PathList.Path[dayDefRule.FriendlyName].Copy();
            spath0.path2 = RuleObis_ID;
            spath0.path1 = SeasonObis_ID;
            dayDefRule.path = spath0;
            dayDefRule.type = spath0.type;
            dayDefRule.value = ral.Regel;
            dayDefRule.HasChildNodes = false;
            dayDefRule.ValueIsValid = true;

            ObisList actionsList = new ObisList();
            foreach (RegelAktion raktion in ral.ListeAktionen.Values)
            {
                if (raktion.Status.IsNew || raktion.Status.Edited)
                {
                    ObisObj action = new ObisObj();
                    action.FriendlyName = "Rules_Saison_Tag_Aktionen";
                    SearchPath spath1 = new SearchPath();
                    spath1.obisNr = raktion.Obis_Id;
                    spath1.type = "data";
                    action.path = spath1;
                    action.type = spath1.type;
                    action.value = raktion.AktionId;
                    action.HasChildNodes = false;
                    action.ValueIsValid = true;
                    // Each action is keyed by its path obisNr, which is the action's own Obis_Id.
                    actionsList.ElementList.Add(action.path.obisNr, action);
                }
            }
            // The actions container is added even when no action is new or edited.
            ObisObj dayDefActions = new ObisObj();
            dayDefActions.FriendlyName = "Rules_Saison_Tag_Aktionen";
            SearchPath spath2 = PathList.Path[dayDefActions.FriendlyName].Copy();
            spath2.path2 = RuleObis_ID;
            spath2.path1 = SeasonObis_ID;
            dayDefActions.path = spath2;
            dayDefActions.type = spath2.type;
            dayDefActions.value = actionsList;
            dayDefActions.HasChildNodes = true;
            dayDefActions.ValueIsValid = true;

            ralEList.ElementList.Add(dayDefRule.FriendlyName, dayDefRule);
            ralEList.ElementList.Add(dayDefActions.FriendlyName, dayDefActions);
            // The root path nests four levels: obisNr = list id, path1 = the fixed list id
            // "0x8181C7A00AFF", path2 = day, path3 = season and path4 = rule.
            // getRegelAktionenListeWriteReqMj builds its wrapper path the same way.
            SearchPath spath3 = new SearchPath();
            spath3.obisNr = ral.Obis_Id;
            spath3.path1 = "0x8181C7A00AFF";
            spath3.path2 = TagObis_ID;
            spath3.path3 = SeasonObis_ID;
            spath3.path4 = RuleObis_ID;

            ralroot.path = spath3;
            ralroot.value = ralEList;
            // Example: rule A, season B, day C and list D give "RAA;B;C;D".
            ralroot.FriendlyName = "RA" + RuleObis_ID + ";" + SeasonObis_ID + ";" + TagObis_ID + ";" + ral.Obis_Id;
            ralroot.HasChildNodes = true;
            ralroot.ValueIsValid = true;
            return ralroot;
        }

        /// <summary>
        /// Builds the tree for one rule definition, with children chosen by RuleType. Timed gives
        /// trigger and reset times, and Static the result flag. Threshold gives a nested block of
        /// server id, object name, upper and lower threshold and condition. Signalinput gives a
        /// nested block of server id, object name and edge setting. Any other type leaves the
        /// definition empty. The result is wrapped twice, as shown below.
        /// </summary>
        public ObisObj BuildRegelDefinitionObject(RuleDefinition rd)
        {
            ObisObj root = new ObisObj();
            ObisList rootList = new ObisList();
            if (rd.RuleType == RuleDefinition.eRuleType.Timed)
            {
                ObisObj TriggerTime = new ObisObj();
                TriggerTime.FriendlyName = "Rules_RuleDef_Trigger";
                SearchPath spath0 = PathList.Path[TriggerTime.FriendlyName].Copy();
                TriggerTime.path = spath0;
                TriggerTime.type = spath0.type;
                TriggerTime.value = rd.rDef_Timed.TriggerTimeValue.ToString();
                TriggerTime.subtype = "2";
                TriggerTime.HasChildNodes = false;
                TriggerTime.ValueIsValid = true;
                rootList.ElementList.Add(TriggerTime.FriendlyName, TriggerTime);
            }
            // A second check of the same type, so each Timed definition gets both the trigger and
            // the reset node.
            if (rd.RuleType == RuleDefinition.eRuleType.Timed)
            {
                ObisObj ResetTime = new ObisObj();
                ResetTime.FriendlyName = "Rules_RuleDef_Reset";
                SearchPath spath1 = PathList.Path[ResetTime.FriendlyName].Copy();
                ResetTime.path = spath1;
                ResetTime.type = spath1.type;
                ResetTime.value = rd.rDef_Timed.ResetTimeValue.ToString();
                ResetTime.subtype = "2";
                ResetTime.HasChildNodes = false;
                ResetTime.ValueIsValid = true;
                rootList.ElementList.Add(ResetTime.FriendlyName, ResetTime);
            }
            // Static: the flag is sent as "True" or "False".
            if (rd.RuleType == RuleDefinition.eRuleType.Static)
            {
                ObisObj StatisticResult = new ObisObj();
                StatisticResult.FriendlyName = "Rules_RuleDef_StatResult";
                SearchPath spath2 = PathList.Path[StatisticResult.FriendlyName].Copy();
                StatisticResult.path = spath2;
                StatisticResult.type = spath2.type;
                if (rd.rDef_Static.StatisticResult) StatisticResult.value = "True";
                else StatisticResult.value = "False";
                StatisticResult.HasChildNodes = false;
                StatisticResult.ValueIsValid = true;
                rootList.ElementList.Add(StatisticResult.FriendlyName, StatisticResult);
            }
            // Threshold: the leaves are gathered in ThresholdList and attached as the container's
            // value at the end.
            if (rd.RuleType == RuleDefinition.eRuleType.Threshold)
            {
                ObisObj Threshold = new ObisObj();
                Threshold.FriendlyName = "Rules_RuleDef_Threshold";
                SearchPath spath3 = PathList.Path[Threshold.FriendlyName].Copy();
                Threshold.path = spath3;
                Threshold.HasChildNodes = true;
                Threshold.ValueIsValid = true;

                ObisList ThresholdList = new ObisList();
                ObisObj ServerId = new ObisObj();
                ServerId.FriendlyName = "Rules_RuleDef_Threshold_ServerId";
                SearchPath spath4 = PathList.Path[ServerId.FriendlyName].Copy();
                ServerId.path = spath4;
                ServerId.type = spath4.type;
                ServerId.value = rd.rDef_Threashold.ServerId;
                ServerId.HasChildNodes = false;
                ServerId.ValueIsValid = true;
                // Children of the threshold block are keyed by their path obisNr, not by
                // FriendlyName as the top-level nodes are.
                ThresholdList.ElementList.Add(ServerId.path.obisNr, ServerId);

                ObisObj ObjName = new ObisObj();
                ObjName.FriendlyName = "Rules_RuleDef_Threshold_ObjName";
                SearchPath spath5 = PathList.Path[ObjName.FriendlyName].Copy();
                ObjName.path = spath5;
                ObjName.type = spath5.type;
                ObjName.value = rd.rDef_Threashold.ObjName;
                ObjName.HasChildNodes = false;
                ObjName.ValueIsValid = true;
                ThresholdList.ElementList.Add(ObjName.path.obisNr, ObjName);

                ObisObj UpperThreshold = new ObisObj();
                UpperThreshold.FriendlyName = "Rules_RuleDef_Threshold_UpperThreshold";
                UpperThreshold.subtype = "10";
                SearchPath spath6 = PathList.Path[UpperThreshold.FriendlyName].Copy();
                UpperThreshold.path = spath6;
                UpperThreshold.type = spath6.type;
                // Both thresholds carry subtype "10", and their value is the PeriodEntry object
                // itself, as built by LoadData or read back in READING2.
                UpperThreshold.value = rd.rDef_Threashold.UpperThreshold;
                UpperThreshold.HasChildNodes = false;
                UpperThreshold.ValueIsValid = true;
                ThresholdList.ElementList.Add(UpperThreshold.path.obisNr, UpperThreshold);

                ObisObj LowerThreshold = new ObisObj();
                LowerThreshold.FriendlyName = "Rules_RuleDef_Threshold_LowerThreshold";
                LowerThreshold.subtype = "10";
                SearchPath spath7 = PathList.Path[LowerThreshold.FriendlyName].Copy();
                LowerThreshold.path = spath7;
                LowerThreshold.type = spath7.type;
                LowerThreshold.value = rd.rDef_Threashold.LowerThreshold;
                LowerThreshold.HasChildNodes = false;
                LowerThreshold.ValueIsValid = true;
                ThresholdList.ElementList.Add(LowerThreshold.path.obisNr, LowerThreshold);

                ObisObj Condition = new ObisObj();
                Condition.FriendlyName = "Rules_RuleDef_Threshold_Condition";
                SearchPath spath8 = PathList.Path[Condition.FriendlyName].Copy();
                Condition.path = spath8;
                Condition.type = spath8.type;
                // The condition number from LoadData's text mapping (0 to 4) or from READING2 is
                // passed through as the value.
                Condition.value = (object)rd.rDef_Threashold.Condition;
                Condition.HasChildNodes = false;
                Condition.ValueIsValid = true;
                ThresholdList.ElementList.Add(Condition.path.obisNr, Condition);

                Threshold.value = ThresholdList;
                rootList.ElementList.Add(Threshold.FriendlyName, Threshold);
            }
            // Same shape as the threshold block, with three leaves. The edge value is the number
            // LoadData maps from SignalInputTrigger (1 to 4).
            if (rd.RuleType == RuleDefinition.eRuleType.Signalinput)
            {
                ObisObj SignalInput = new ObisObj();
                SignalInput.FriendlyName = "Rules_RuleDef_SignalInput";
                SearchPath spath9 = PathList.Path[SignalInput.FriendlyName].Copy();
                SignalInput.path = spath9;
                SignalInput.HasChildNodes = true;
                SignalInput.ValueIsValid = true;

                ObisList SignalInputList = new ObisList();
                ObisObj ServerId = new ObisObj();
                ServerId.FriendlyName = "Rules_RuleDef_SignalInput_ServerId";
                SearchPath spath10 = PathList.Path[ServerId.FriendlyName].Copy();
                ServerId.path = spath10;
                ServerId.type = spath10.type;
                ServerId.value = rd.rDef_SignalInput.ServerId;
                ServerId.HasChildNodes = false;
                ServerId.ValueIsValid = true;
                SignalInputList.ElementList.Add(ServerId.path.obisNr, ServerId);

                ObisObj ObjName = new ObisObj();
                ObjName.FriendlyName = "Rules_RuleDef_SignalInput_ObjName";
                SearchPath spath11 = PathList.Path[ObjName.FriendlyName].Copy();
                ObjName.path = spath11;
                ObjName.type = spath11.type;
                ObjName.value = rd.rDef_SignalInput.ObjName;
                ObjName.HasChildNodes = false;
                ObjName.ValueIsValid = true;
                SignalInputList.ElementList.Add(ObjName.path.obisNr, ObjName);

                ObisObj FlankStOfArt = new ObisObj();
                FlankStOfArt.FriendlyName = "Rules_RuleDef_SignalInput_FlankStateOfArt";
                SearchPath spath12 = PathList.Path[FlankStOfArt.FriendlyName].Copy();
                FlankStOfArt.path = spath12;
                FlankStOfArt.type = spath12.type;
                FlankStOfArt.value = rd.rDef_SignalInput.Flank_StateOfArt;
                FlankStOfArt.HasChildNodes = false;
                FlankStOfArt.ValueIsValid = true;
                SignalInputList.ElementList.Add(FlankStOfArt.path.obisNr, FlankStOfArt);

                SignalInput.value = SignalInputList;
                rootList.ElementList.Add(SignalInput.FriendlyName, SignalInput);
            }
            // Inner wrapper: a node whose path obisNr is the definition's own Obis_Id, holding the
            // type-specific children.
            ObisObj definition = new ObisObj();
            ObisList definitionObisList = new ObisList();
            SearchPath path14 = new SearchPath();
            path14.obisNr = rd.Obis_Id;
            definition.path = path14;
            definition.value = rootList;
            definition.FriendlyName = "RD" + rd.Obis_Id;
            definition.HasChildNodes = true;
            definition.ValueIsValid = true;
            definitionObisList.ElementList.Add(definition.path.obisNr, definition);

            // Outer wrapper with the fixed obisNr "0x8181C7A035FF". That obisNr is the same for
            // every definition, so getRegelDefinitionenWriteReqMj keys the result by rd.Obis_Id
            // instead of by path.obisNr.
            SearchPath path15 = new SearchPath();
            path15.obisNr = "0x8181C7A035FF";
            root.path = path15;
            root.value = definitionObisList;
            root.FriendlyName = "RD" + rd.Obis_Id;
            root.HasChildNodes = true;
            root.ValueIsValid = true;

            return root;
        }

        /// <summary>
        /// Builds the tree for one action definition. Only action type "0x8181C7A016FF" produces
        /// content: a register on/off node whose one child depends on RegType. The extern type
        /// gives name, retrigger period, server id and tariff; EDL40 gives total register, tariff
        /// register and server id; the legacy type adds nothing. Every other action type yields a
        /// root with an empty child list.
        /// </summary>
        public ObisObj BuildAktionDefinitionObject(ActionProperty ap)
        {
            ObisObj root = new ObisObj();
            ObisList rootList = new ObisList();
            string apType = ap.ActionType;
            switch (apType)
            {
                case "0x8181C7A016FF": //Register Definition.
                     {
                        ObisList onOffCombi = new ObisList();
                        switch (ap.RegisterOnOff.RegType)
                        {
                            // Legacy register type: the on/off node is still built below, but with
                            // an empty child list.
                            case "0x8181C7A01BFF": //Legacy

                                break;
                            case "0x8181C7A01CFF": //extern
                                {
                                    ObisList ExternPush = new ObisList();
                                    ObisObj ExtName = new ObisObj();
                                    ExtName.FriendlyName = "Aktion_RegisterOnOff_Extern_Name";
                                    SearchPath spath0 = PathList.Path[ExtName.FriendlyName].Copy();
                                    ExtName.path = spath0;
                                    ExtName.type = spath0.type;
                                    ExtName.value = ap.RegisterOnOff.RegisterExtern.Name;
                                    ExtName.HasChildNodes = false;
                                    ExtName.ValueIsValid = true;

                                    ObisObj ExtPeriod = new ObisObj();
                                    ExtPeriod.FriendlyName = "Aktion_RegisterOnOff_Extern_Period";
                                    SearchPath spath1 = PathList.Path[ExtPeriod.FriendlyName].Copy();
                                    ExtPeriod.path = spath1;
                                    ExtPeriod.type = spath1.type;
                                    // Retrigger period and tariff information are numbers
                                    // converted to strings. LoadData raises template periods below
                                    // 30000 to 30000 before they get here.
                                    ExtPeriod.value = ap.RegisterOnOff.RegisterExtern.RetriggerPeriod.ToString();
                                    ExtPeriod.HasChildNodes = false;
                                    ExtPeriod.ValueIsValid = true;

                                    ObisObj ExtSrvID = new ObisObj();
                                    ExtSrvID.FriendlyName = "Aktion_RegisterOnOff_Extern_ServerId";
                                    SearchPath spath2 = PathList.Path[ExtSrvID.FriendlyName].Copy();
                                    ExtSrvID.path = spath2;
                                    ExtSrvID.type = spath2.type;
                                    ExtSrvID.value = ap.RegisterOnOff.RegisterExtern.ServerId;
                                    ExtSrvID.HasChildNodes = false;
                                    ExtSrvID.ValueIsValid = true;

                                    ObisObj ExtTarif = new ObisObj();
                                    ExtTarif.FriendlyName = "Aktion_RegisterOnOff_Extern_Tarif";
                                    SearchPath spath3 = PathList.Path[ExtTarif.FriendlyName].Copy();
                                    ExtTarif.path = spath3;
                                    ExtTarif.type = spath3.type;
                                    ExtTarif.value = ap.RegisterOnOff.RegisterExtern.TarifInformation.ToString();
                                    ExtTarif.HasChildNodes = false;
                                    ExtTarif.ValueIsValid = true;

                                    // Extern children are keyed by their copied path's obisNr.
                                    ExternPush.ElementList.Add(ExtName.path.obisNr, ExtName);
                                    ExternPush.ElementList.Add(ExtPeriod.path.obisNr, ExtPeriod);
                                    ExternPush.ElementList.Add(ExtSrvID.path.obisNr, ExtSrvID);
                                    ExternPush.ElementList.Add(ExtTarif.path.obisNr, ExtTarif);

                                    ObisObj Extern = new ObisObj();
                                    Extern.FriendlyName = "Aktion_RegisterOnOff_Extern";
                                    SearchPath spath4 = PathList.Path[Extern.FriendlyName].Copy();
                                    Extern.path = spath4;
                                    Extern.type = spath4.type;
                                    Extern.value = ExternPush;
                                    Extern.HasChildNodes = true;
                                    Extern.ValueIsValid = true;

                                    onOffCombi.ElementList.Add(Extern.path.obisNr, Extern);
                                }
                                break;
                            case "0x8181C7A01DFF": //EDL40
                                {
                                    ObisList EDL40Push = new ObisList();
                                    ObisObj EDL40TotalReg = new ObisObj();
                                    EDL40TotalReg.FriendlyName = "Aktion_RegisterOnOff_EDL40_Total";
                                    SearchPath spath0 = PathList.Path[EDL40TotalReg.FriendlyName].Copy();
                                    EDL40TotalReg.path = spath0;
                                    EDL40TotalReg.type = spath0.type;
                                    EDL40TotalReg.value = ap.RegisterOnOff.RegisterEDL40.NameTotalReg;
                                    EDL40TotalReg.HasChildNodes = false;
                                    EDL40TotalReg.ValueIsValid = true;

                                    ObisObj EDL40TarifReg = new ObisObj();
                                    EDL40TarifReg.FriendlyName = "Aktion_RegisterOnOff_EDL40_Tarif";
                                    SearchPath spath1 = PathList.Path[EDL40TarifReg.FriendlyName].Copy();
                                    EDL40TarifReg.path = spath1;
                                    EDL40TarifReg.type = spath1.type;
                                    EDL40TarifReg.value = ap.RegisterOnOff.RegisterEDL40.NameTarifReg;
                                    EDL40TarifReg.HasChildNodes = false;
                                    EDL40TarifReg.ValueIsValid = true;

                                    ObisObj EDL40Push_SrvID = new ObisObj();
                                    EDL40Push_SrvID.FriendlyName = "Aktion_RegisterOnOff_EDL40_ServerId";
                                    SearchPath spath2 = PathList.Path[EDL40Push_SrvID.FriendlyName].Copy();
                                    EDL40Push_SrvID.path = spath2;
                                    EDL40Push_SrvID.type = spath2.type;
                                    EDL40Push_SrvID.value = ap.RegisterOnOff.RegisterEDL40.ServerId;
                                    EDL40Push_SrvID.HasChildNodes = false;
                                    EDL40Push_SrvID.ValueIsValid = true;

                                    EDL40Push.ElementList.Add(EDL40TotalReg.path.obisNr, EDL40TotalReg);
                                    EDL40Push.ElementList.Add(EDL40TarifReg.path.obisNr, EDL40TarifReg);
                                    // EDL40 children are keyed the same way, by their copied
                                    // path's obisNr.
                                    EDL40Push.ElementList.Add(EDL40Push_SrvID.path.obisNr, EDL40Push_SrvID);

                                    ObisObj EDL40Push_Root = new ObisObj();
                                    EDL40Push_Root.FriendlyName = "Aktion_RegisterOnOff_EDL40_Root";
                                    SearchPath spath3 = PathList.Path[EDL40Push_Root.FriendlyName].Copy();
                                    EDL40Push_Root.path = spath3;
                                    EDL40Push_Root.type = spath3.type;
                                    EDL40Push_Root.value = EDL40Push;
                                    EDL40Push_Root.HasChildNodes = true;
                                    EDL40Push_Root.ValueIsValid = true;

                                    onOffCombi.ElementList.Add(EDL40Push_Root.path.obisNr, EDL40Push_Root);
                                }
                                break;
                            default: break;
                        }
                        // Built for every register on/off action, whatever RegType is; its path2
                        // is the action's Obis_Id.
                        ObisObj OnOffRoot = new ObisObj();
                        OnOffRoot.FriendlyName = "Aktion_RegisterOnOff_Root";
                        SearchPath spath5 = PathList.Path[OnOffRoot.FriendlyName].Copy();
                        spath5.path2 = ap.Obis_Id;
                        OnOffRoot.path = spath5;
                        OnOffRoot.type = spath5.type;
                        OnOffRoot.value = onOffCombi;
                        OnOffRoot.HasChildNodes = true;
                        OnOffRoot.ValueIsValid = true;
                        rootList.ElementList.Add(OnOffRoot.FriendlyName, OnOffRoot);
                    }
                    break;
                default:
                    break;
            }
            // Root path: obisNr = action id, path1 = the fixed list id "0x8181C7A015FF", matching
            // the wrapper path in getAktionenDefinitionWriteReqMj. Example FriendlyName: "AD"
            // followed by the action id.
            SearchPath path14 = new SearchPath();
            path14.obisNr = ap.Obis_Id;
            path14.path1 = "0x8181C7A015FF";
            root.path = path14;
            root.value = rootList;
            root.FriendlyName = "AD" + ap.Obis_Id;
            root.HasChildNodes = true;
            root.ValueIsValid = true;

            return root;
        }
        /// <summary>
        /// Builds one season-program write request for a rule. New or edited season programs are
        /// sent as full trees, and existing programs marked ToBeRemoved are deleted by number.
        /// Inside every existing program that is kept, tariffs marked ToBeRemoved are deleted as
        /// (program number, tariff number) pairs. It returns null when nothing needs sending.
        /// </summary>
        public MsgJob getSeasonprogWriteReqMj(RuleParameters rp)
        {
            bool existAdd = false;
            RequestGenerator ReqBuilder = new RequestGenerator();
            TID_List RequestTIDs;
            Value_List values = new Value_List();
            List<int> TIDToRemove = new List<int>();
            List<DoubleInt> ListDoubleTIDToRemove = new List<DoubleInt>();

            ObisObj sprogItem = null;
            ObisList sprogRoot = null;
            ObisObj tempObisObj;
            if (rp.SeasonProgList != null)
            {
                foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                {
                    if (sp.Status.IsNew || sp.Status.Edited)
                    {
                        // The wrapper and its list are created on the first changed program and
                        // reused, so all changed programs of the rule go into one sprogRoot.
                        if (sprogItem == null) sprogItem = new ObisObj();
                        if (sprogRoot == null) sprogRoot = new ObisList();

                        tempObisObj = BuildSeasonProgrammObject(rp.Obis_Id, sp);

                        // Sets the root's type to "data"; BuildSeasonProgrammObject does not
                        // assign it.
                        tempObisObj.type = "data";
                        sprogRoot.ElementList.Add(tempObisObj.path.obisNr, tempObisObj);
                        // The wrapper's FriendlyName and path are rewritten for every changed
                        // program, so after the loop the path obisNr names the last changed
                        // program while its list holds all of them.
                        sprogItem.FriendlyName = "SP" + rp.Obis_Id;
                        SearchPath sPath = new SearchPath();
                        sPath.path1 = rp.Obis_Id;
                        sPath.obisNr = sp.Obis_Id;
                        sprogItem.path = sPath;
                        sprogItem.value = sprogRoot;
                        sprogItem.HasChildNodes = true;
                        sprogItem.ValueIsValid = true;
                        existAdd = true;
                    }
                    if (sp.Status.ToBeRemoved && !sp.Status.IsNew)
                    {
                        TIDToRemove.Add(Converter.HexStringToSInt(sp.Obis_Id.Replace("0x8181C7A003", "")));
                        existAdd = true;
                    }
                    // Only programs that are neither new nor being removed are searched for
                    // removed tariffs; a program that is itself removed or new adds no tariff
                    // pairs.
                    if (!sp.Status.ToBeRemoved && !sp.Status.IsNew)
                    {
                        foreach (TarifPreisKombination tpr in sp.TarifPreisListe.Values)
                        {
                            if (tpr.Status.ToBeRemoved && !tpr.Status.IsNew)
                            {
                                // Example: program "0x8181C7A00302" and tariff "0x8181C7A00701"
                                // leave the suffixes "02" and "01", converted into i1 and i2.
                                DoubleInt dint = new DoubleInt();
                                dint.i1 = Converter.HexStringToSInt(sp.Obis_Id.Replace("0x8181C7A003", ""));
                                dint.i2 = Converter.HexStringToSInt(tpr.Obis_Id.Replace("0x8181C7A007", ""));
                                ListDoubleTIDToRemove.Add(dint);
                                existAdd = true;
                            }
                        }
                    }
                }
            }
            // values stays empty here; the changes travel in sprogItem, TIDToRemove and
            // ListDoubleTIDToRemove.
            if (existAdd)
            {
                XmlDocument doc = ReqBuilder.Build_Seasonprog_Write_Request(rp.Obis_Id, values, sprogItem, TIDToRemove, ListDoubleTIDToRemove, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                foreach (string tid in RequestTIDs.Requests.Keys)
                {
                    NameToTID n2tid = RequestTIDs.Requests[tid];
                    this.RequestTID_ref.Requests.Add(tid, n2tid);
                }
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            return null;
        }
        /// <summary>
        /// Builds one day-program write request for one season program. New or edited day programs
        /// are sent as trees in one shared wrapper, and existing ones marked ToBeRemoved are
        /// deleted by number. There is no second-level removal list, because rule-action lists are
        /// handled by getRegelAktionenListeWriteReqMj. It returns null when nothing changed.
        /// </summary>
        public MsgJob getTagesprogWriteReqMj(String RuleObis_ID, SeasonProgramm sprog)
        {
            bool existAdd = false;
            RequestGenerator ReqBuilder = new RequestGenerator();
            TID_List RequestTIDs;
            Value_List values = new Value_List();
            List<int> TIDToRemove = new List<int>();

            ObisObj tprogItem = null;
            ObisList tprogRoot = null;
            ObisObj tempObisObj;
            if (sprog.TagesprogrammListe != null)
            {
                foreach (Tagesprogramm tp in sprog.TagesprogrammListe.Values)
                {
                    if (tp.Status.IsNew || tp.Status.Edited)
                    {
                        if (tprogItem == null) tprogItem = new ObisObj();
                        if (tprogRoot == null) tprogRoot = new ObisList();

                        tempObisObj = BuildTagesProgrammObject(RuleObis_ID, sprog.Obis_Id, tp);
                        tempObisObj.type = "data";
                        tprogRoot.ElementList.Add(tempObisObj.path.obisNr, tempObisObj);
                        // As in the season-program case, the wrapper path is overwritten per
                        // changed day program and ends up naming the last one.
                        tprogItem.FriendlyName = "TP" + RuleObis_ID;
                        SearchPath sPath = new SearchPath();
                        sPath.path2 = RuleObis_ID;
                        sPath.path1 = sprog.Obis_Id;
                        sPath.obisNr = tp.Obis_Id;
                        tprogItem.path = sPath;
                        tprogItem.value = tprogRoot;
                        tprogItem.HasChildNodes = true;
                        tprogItem.ValueIsValid = true;
                        existAdd = true;

                    }

                    if (tp.Status.ToBeRemoved && !tp.Status.IsNew)
                    {
                        // Example: "0x8181C7A00604" leaves "04".
                        TIDToRemove.Add(Converter.HexStringToSInt(tp.Obis_Id.Replace("0x8181C7A006", "")));
                        existAdd = true;
                    }
                }
            }
            if (existAdd)
            {
                XmlDocument doc = ReqBuilder.Build_Tagesprog_Write_Request(RuleObis_ID, sprog.Obis_Id, values, tprogItem, TIDToRemove, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                foreach (string tid in RequestTIDs.Requests.Keys)
                {
                    NameToTID n2tid = RequestTIDs.Requests[tid];
                    this.RequestTID_ref.Requests.Add(tid, n2tid);
                }
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            return null;

        }
        /// <summary>
        /// Builds one rule-action-list write request for a day program. New or edited lists go out
        /// as trees, and removed lists by number. Removed actions inside kept lists go out as (list
        /// number, action number) pairs. It returns null when nothing changed.
        /// </summary>
        public MsgJob getRegelAktionenListeWriteReqMj(String RuleObis_ID, String SeasonObis_ID, Tagesprogramm tprog)
        {
            bool existAdd = false;
            RequestGenerator ReqBuilder = new RequestGenerator();
            TID_List RequestTIDs;
            Value_List values = new Value_List();
            List<int> TIDToRemove = new List<int>();
            List<DoubleInt> ListDoubleTIDToRemove = new List<DoubleInt>();

            ObisObj ralItem = null;
            ObisList ralRoot = null;
            ObisObj tempObisObj;
            if (tprog.ListeRegelnAktionen != null)
            {
                foreach (RegelUndAktionslisten ral in tprog.ListeRegelnAktionen.Values)
                {
                    if (ral.Status.IsNew || ral.Status.Edited)
                    {
                        if (ralItem == null) ralItem = new ObisObj();
                        if (ralRoot == null) ralRoot = new ObisList();

                        tempObisObj = BuildRegelAktionsListeProgrammObject(RuleObis_ID, SeasonObis_ID, tprog.Obis_Id, ral);
                        tempObisObj.type = "data";
                        ralRoot.ElementList.Add(tempObisObj.path.obisNr, tempObisObj);
                        ralItem.FriendlyName = "RA" + RuleObis_ID;

                        // Uses the same four-level path as the root built by
                        // BuildRegelAktionsListeProgrammObject, with the fixed list id in path1.
                        SearchPath sPath = new SearchPath();
                        sPath.path4 = RuleObis_ID;
                        sPath.path3 = SeasonObis_ID;
                        sPath.path2 = tprog.Obis_Id;
                        sPath.path1 = "0x8181C7A00AFF";
                        sPath.obisNr = ral.Obis_Id;
                        ralItem.path = sPath;
                        ralItem.value = ralRoot;
                        ralItem.HasChildNodes = true;
                        ralItem.ValueIsValid = true;
                        existAdd = true;
                    }
                    if (ral.Status.ToBeRemoved && !ral.Status.IsNew)
                    {
                        TIDToRemove.Add(Converter.HexStringToSInt(ral.Obis_Id.Replace("0x8181C7A00A", "")));
                        existAdd = true;
                    }
                    // Action removals are collected only inside lists that are neither new nor
                    // being removed.
                    if (!ral.Status.ToBeRemoved && !ral.Status.IsNew)
                    {
                        foreach (RegelAktion ra in ral.ListeAktionen.Values)
                        {
                            if (ra.Status.ToBeRemoved && !ra.Status.IsNew)
                            {
                                // Example: list "0x8181C7A00A01" and action "0x8181C7A01402" give
                                // i1 from "01" and i2 from "02".
                                DoubleInt dint = new DoubleInt();
                                dint.i1 = Converter.HexStringToSInt(ral.Obis_Id.Replace("0x8181C7A00A", ""));
                                dint.i2 = Converter.HexStringToSInt(ra.Obis_Id.Replace("0x8181C7A014", ""));
                                ListDoubleTIDToRemove.Add(dint);
                                existAdd = true;
                            }
                        }
                    }
                }
            }
            if (existAdd)
            {
                XmlDocument doc = ReqBuilder.Build_RegelUndAktionen_Write_Request(RuleObis_ID, SeasonObis_ID, tprog.Obis_Id, values, ralItem, TIDToRemove, ListDoubleTIDToRemove, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                foreach (string tid in RequestTIDs.Requests.Keys)
                {
                    NameToTID n2tid = RequestTIDs.Requests[tid];
                    this.RequestTID_ref.Requests.Add(tid, n2tid);
                }
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            return null;
        }
        /// <summary>
        /// Erzeugt den Regelwerk Schreib-Request
        /// </summary>
        public MsgJob getAktionenDefinitionWriteReqMj()
        {
            // Builds the action-definition write request and, unlike the other builders, also
            // commits the action list itself. Removed actions are taken out of ListOfActions, and
            // every visited action's status is reset during the loop. getWriteReqMj calls it after
            // setWriteSearchList and does not touch actions again afterwards. It returns null when
            // nothing changed.
            bool existAdd = false;
            RequestGenerator ReqBuilder = new RequestGenerator();
            TID_List RequestTIDs;
            Value_List values = new Value_List();
            List<int> TIDToRemove = new List<int>();
            List<DoubleInt> ListDoubleTIDToRemove = new List<DoubleInt>();

            ObisObj tprogItem = null;
            ObisList tprogRoot = null;
            ObisObj tempObisObj;
            if (this.ListOfActions != null)
            {
                // Iterates a copy of the values so ListOfActions.Remove inside the loop is
                // allowed.
                foreach (ActionProperty ap in new List<ActionProperty>(this.ListOfActions.Values))
                {
                    if (ap.Status.IsNew || ap.Status.Edited)
                    {
                        if (tprogItem == null) tprogItem = new ObisObj();
                        if (tprogRoot == null) tprogRoot = new ObisList();

                        tempObisObj = BuildAktionDefinitionObject(ap);

                        tempObisObj.type = "data";
                        // Each action tree is keyed by its path obisNr, which
                        // BuildAktionDefinitionObject sets to the action's Obis_Id.
                        tprogRoot.ElementList.Add(tempObisObj.path.obisNr, tempObisObj);
                        tprogItem.FriendlyName = "AD" + ap.Obis_Id;
                        SearchPath sPath = new SearchPath();
                        // Wrapper path: path1 is the fixed list id and obisNr the current action.
                        // Like the other wrappers, it is overwritten for each changed action.
                        sPath.path1 = "0x8181C7A015FF";
                        sPath.obisNr = ap.Obis_Id;
                        tprogItem.path = sPath;
                        tprogItem.value = tprogRoot;
                        tprogItem.HasChildNodes = true;
                        tprogItem.ValueIsValid = true;
                        existAdd = true;

                    }
                    if (ap.Status.ToBeRemoved && !ap.Status.IsNew)
                    {
                        TIDToRemove.Add(Converter.HexStringToSInt(ap.Obis_Id.Replace("0x8181C7A015", "")));
                        existAdd = true;
                        // Removed from the model right away; the request built below still carries
                        // its number in TIDToRemove.
                        this.ListOfActions.Remove(ap.Obis_Id);
                    }
                    // Runs for every action, changed or not, including one just removed.
                    ap.Status.Reset();
                }
            }
            if (existAdd)
            {
                XmlDocument doc = ReqBuilder.Build_AktionenDefinition_Write_Request(values, tprogItem, TIDToRemove, ListDoubleTIDToRemove, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                foreach (string tid in RequestTIDs.Requests.Keys)
                {
                    NameToTID n2tid = RequestTIDs.Requests[tid];
                    this.RequestTID_ref.Requests.Add(tid, n2tid);
                }
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            return null;
        }

        /// <summary>
        /// Rule-definition counterpart of getAktionenDefinitionWriteReqMj. It builds the write
        /// request and at the same time removes ToBeRemoved definitions from ListOfRuleDefinitions
        /// and resets every visited definition's status. It returns null when nothing changed.
        /// </summary>
        public MsgJob getRegelDefinitionenWriteReqMj()
        {
            bool existAdd = false;
            RequestGenerator ReqBuilder = new RequestGenerator();
            TID_List RequestTIDs;
            Value_List values = new Value_List();
            List<int> TIDToRemove = new List<int>();
            List<DoubleInt> ListDoubleTIDToRemove = new List<DoubleInt>();

            ObisObj tprogItem = null;
            ObisList tprogRoot = null;
            ObisObj tempObisObj;
            if (this.ListOfRules != null)
            {
                // Iterates a copy so Remove inside the loop is allowed.
                foreach (RuleDefinition rd in new List<RuleDefinition>(this.ListOfRuleDefinitions.Values))
                {
                    if (rd.Status.IsNew || rd.Status.Edited)
                    {
                        if (tprogItem == null) tprogItem = new ObisObj();
                        if (tprogRoot == null) tprogRoot = new ObisList();

                        tempObisObj = BuildRegelDefinitionObject(rd);

                        tempObisObj.type = "data";
                        // Keyed by rd.Obis_Id: the tree from BuildRegelDefinitionObject has the
                        // same path obisNr for every definition, so keying by path obisNr would
                        // put all definitions under one key.
                        tprogRoot.ElementList.Add(rd.Obis_Id, tempObisObj);
                        tprogItem.FriendlyName = "RD" + rd.Obis_Id;
                        SearchPath sPath = new SearchPath();
                        sPath.path1 = "0x8181C7A035";
                        sPath.obisNr = rd.Obis_Id;
                        tprogItem.path = sPath;
                        tprogItem.value = tprogRoot;
                        tprogItem.HasChildNodes = true;
                        tprogItem.ValueIsValid = true;
                        existAdd = true;

                    }
                    if (rd.Status.ToBeRemoved && !rd.Status.IsNew)
                    {
                        // Example: "0x8181C7A03507" leaves "07".
                        TIDToRemove.Add(Converter.HexStringToSInt(rd.Obis_Id.Replace("0x8181C7A035", "")));
                        existAdd = true;
                        this.ListOfRuleDefinitions.Remove(rd.Obis_Id);
                    }
                    // Runs for every definition, changed or not.
                    rd.Status.Reset();
                }
            }
            if (existAdd)
            {
                XmlDocument doc = ReqBuilder.Build_RegelDefinitionen_Write_Request(values, tprogItem, TIDToRemove, ListDoubleTIDToRemove, this.MUC_ref.ServerID, this.MUC_ref.Username, this.MUC_ref.Password, out RequestTIDs);
                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                foreach (string tid in RequestTIDs.Requests.Keys)
                {
                    NameToTID n2tid = RequestTIDs.Requests[tid];
                    this.RequestTID_ref.Requests.Add(tid, n2tid);
                }
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            return null;
        }
        #endregion


        /// <summary>
        /// Guards the SettingSwitchingRule stage, so the template is loaded at most once per
        /// instance of this state even if more GETSWITCHINGRULE messages arrive while that stage is
        /// set.
        /// </summary>
        bool settingSwitchingRuleIsDone = false;
        /// <summary>
        /// Reads the XML template at filepath into fresh temporary lists and merges them into the
        /// lists read from the device. Entries are matched by index: matching definitions, actions
        /// and rules overwrite the device entry, which is marked Edited. The rest get the next free
        /// number and are added with IsNew set. StatusSwitchingRule then becomes
        /// WritingSwitchingRule if the merge completed, or Error otherwise, and a GETSWITCHINGRULE
        /// message keeps the process going.
        /// </summary>
        public void LoadData(String filepath)
        {
            // Stays false unless the merge runs to its end. A missing file, malformed XML, a
            // template without SwitchingPrg elements or an exception during the merge all lead to
            // Error.
            bool lrg = false;
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // The reader skips comments, so a comment node never appears among the child nodes
                // the loops below test by Name.
                settings.IgnoreComments = true;
                using (XmlReader reader = XmlReader.Create(filepath, settings))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    xmlDocument.Load(reader);
                    RuleDefineList ruleDefList = new RuleDefineList();
                    ActionList actList = new ActionList();
                    RuleList rlist = new RuleList();
                    // Every SwitchingPrg element in the document is processed; their Rules,
                    // Actions and Rulesets children all land in the same three temporary lists.
                    XmlNodeList swpList = xmlDocument.GetElementsByTagName("SwitchingPrg");
                    if (swpList != null)
                    {
                        if (swpList.Count > 0)
                        {
                            foreach (XmlNode root in swpList)
                            {
                                // Every level has its own try/catch, so a node that fails to parse
                                // is skipped and the loop moves on to its next sibling. Only
                                // failures outside these blocks reach the outer catch.
                                try
                                {
                                    if (root.HasChildNodes)
                                    {
                                        foreach (XmlNode swp in root.ChildNodes)
                                        {
                                            try
                                            {
                                                if (swp.Name == "Rules")
                                                {

                                                    if (swp.HasChildNodes)
                                                    {
                                                        foreach (XmlNode rules in swp.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                                if (rules.Name == "Rule")
                                                                {
                                                                    // Starts at -1. If the ruleid attribute is missing
                                                                    // or not a number, -1 stays, and ToString("X2")
                                                                    // renders it as "FFFFFFFF", giving a longer Obis_Id.
                                                                    int ruleid = -1;
                                                                    if (rules.Attributes != null)
                                                                    {
                                                                        foreach (XmlNode ruleAttr in rules.Attributes)
                                                                        {
                                                                            try
                                                                            {
                                                                                if (ruleAttr.Name == "ruleid")
                                                                                {
                                                                                    ruleid = Convert.ToInt32(ruleAttr.Value);
                                                                                }
                                                                                else if (ruleAttr.Name == "ruletype")
                                                                                {
                                                                                    String rtype = ruleAttr.Value;
                                                                                }
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    // Template items start with IsNew set. Unmatched
                                                                    // items keep that flag through the merge; matched
                                                                    // ones only copy their fields into the existing
                                                                    // device item.
                                                                    RuleDefinition rd = new RuleDefinition();
                                                                    rd.Status.IsNew = true;
                                                                    rd.index = ruleid;
                                                                    // Example: ruleid 10 gives index 10 and Obis_Id
                                                                    // "0x8181C7A035" + "0A".
                                                                    rd.Obis_Id = "0x8181C7A035" + rd.index.ToString("X2");
                                                                    if (rules.HasChildNodes)
                                                                    {
                                                                        foreach (XmlNode ruleValue in rules.ChildNodes)
                                                                        {
                                                                            try
                                                                            {
                                                                                // RuleType depends on which data child is present
                                                                                // and has children. If several are present, the last
                                                                                // one in document order wins; a rule with none keeps
                                                                                // the RuleDefinition default type.
                                                                                if (ruleValue.Name == "ThresholdData")
                                                                                {
                                                                                    if (ruleValue.HasChildNodes)
                                                                                    {
                                                                                        rd.RuleType = RuleDefinition.eRuleType.Threshold;
                                                                                        foreach (XmlNode thresholdProps in ruleValue.ChildNodes)
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                // Server id and object name go through
                                                                                                // CommonResources.get0xHexNumber. The value is read
                                                                                                // from LastChild.Value, which for an element with
                                                                                                // plain text content is that text; an element
                                                                                                // without a child is skipped.
                                                                                                if (thresholdProps.Name == "SourceServerID" && thresholdProps.LastChild != null)
                                                                                                {
                                                                                                    rd.rDef_Threashold.ServerId = CommonResources.get0xHexNumber(thresholdProps.LastChild.Value);
                                                                                                }
                                                                                                else if (thresholdProps.Name == "SourceObis" && thresholdProps.LastChild != null)
                                                                                                {
                                                                                                    rd.rDef_Threashold.ObjName = CommonResources.get0xHexNumber(thresholdProps.LastChild.Value);
                                                                                                }
                                                                                                else if (thresholdProps.Name == "UpperThreshold" && thresholdProps.LastChild != null)
                                                                                                {
                                                                                                    // Thresholds become PeriodEntry objects with a fixed
                                                                                                    // object name per bound and the extra arguments "4"
                                                                                                    // and "uint". The same object reaches the device
                                                                                                    // through BuildRegelDefinitionObject.
                                                                                                    rd.rDef_Threashold.UpperThreshold = new PeriodEntry(thresholdProps.LastChild.Value, "0x8181C7A03803", "4", "uint");
                                                                                                }
                                                                                                else if (thresholdProps.Name == "LowerThreshold" && thresholdProps.LastChild != null)
                                                                                                {
                                                                                                    rd.rDef_Threashold.LowerThreshold = new PeriodEntry(thresholdProps.LastChild.Value, "0x8181C7A03804", "4", "uint");
                                                                                                }
                                                                                                else if (thresholdProps.Name == "Condition" && thresholdProps.LastChild != null)
                                                                                                {
                                                                                                    // Maps the condition text to 0 to 4; any other text
                                                                                                    // leaves Condition as it was.
                                                                                                    switch (thresholdProps.LastChild.Value)
                                                                                                    {
                                                                                                        case "EQUAL_TO_UPPER_THRESHOLD":
                                                                                                            rd.rDef_Threashold.Condition = 0;
                                                                                                            break;
                                                                                                        case "LAGER_THAN_UPPER_THRESHOLD":
                                                                                                            rd.rDef_Threashold.Condition = 1;
                                                                                                            break;
                                                                                                        case "SMALLER_THAN_LOWER_THRESHOLD":
                                                                                                            rd.rDef_Threashold.Condition = 2;
                                                                                                            break;
                                                                                                        case "GREATER_OR_EQUAL_TO_UPPER_THRESHOLD":
                                                                                                            rd.rDef_Threashold.Condition = 3;
                                                                                                            break;
                                                                                                        case "SMALLER_OR_EQUAL_TO_LOWER_THRESHOLD":
                                                                                                            rd.rDef_Threashold.Condition = 4;
                                                                                                            break;
                                                                                                        default:
                                                                                                            break;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else if (ruleValue.Name == "SignalInputData")
                                                                                {
                                                                                    if (ruleValue.HasChildNodes)
                                                                                    {
                                                                                        rd.RuleType = RuleDefinition.eRuleType.Signalinput;
                                                                                        foreach (XmlNode sigProps in ruleValue.ChildNodes)
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                if (sigProps.Name == "SourceServerID" && sigProps.LastChild != null)
                                                                                                {
                                                                                                    rd.rDef_SignalInput.ServerId = CommonResources.get0xHexNumber(sigProps.LastChild.Value);
                                                                                                }
                                                                                                else if (sigProps.Name == "SourceObis" && sigProps.LastChild != null)
                                                                                                {
                                                                                                    rd.rDef_SignalInput.ObjName = CommonResources.get0xHexNumber(sigProps.LastChild.Value);
                                                                                                }
                                                                                                else if (sigProps.Name == "SignalInputTrigger" && sigProps.LastChild != null)
                                                                                                {
                                                                                                    // Maps the trigger text to 1 to 4; unknown text
                                                                                                    // leaves the value as it was.
                                                                                                    switch (sigProps.LastChild.Value)
                                                                                                    {
                                                                                                        case "RISING_SLOPE":
                                                                                                            rd.rDef_SignalInput.Flank_StateOfArt = 1;
                                                                                                            break;
                                                                                                        case "FALLING_SLOPE":
                                                                                                            rd.rDef_SignalInput.Flank_StateOfArt = 2;
                                                                                                            break;
                                                                                                        case "INPUTSTATE_ACTIVE":
                                                                                                            rd.rDef_SignalInput.Flank_StateOfArt = 3;
                                                                                                            break;
                                                                                                        case "INPUTSTATE_INACTIVE":
                                                                                                            rd.rDef_SignalInput.Flank_StateOfArt = 4;
                                                                                                            break;
                                                                                                        default:
                                                                                                            break;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else if (ruleValue.Name == "TimedData")
                                                                                {
                                                                                    if (ruleValue.HasChildNodes)
                                                                                    {
                                                                                        rd.RuleType = RuleDefinition.eRuleType.Timed;
                                                                                        foreach (XmlNode timeVal in ruleValue.ChildNodes)
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                if (timeVal.Name == "StartTime" && timeVal.LastChild != null)
                                                                                                {
                                                                                                    DateTime dt;

                                                                                                    // TryParse uses the current culture, and text it
                                                                                                    // cannot parse leaves the trigger time as it was.
                                                                                                    if (DateTime.TryParse(timeVal.LastChild.Value, out dt))
                                                                                                    {
                                                                                                        // Only hours and minutes count, as seconds since
                                                                                                        // midnight: "06:30" gives 30 * 60 + 6 * 3600 =
                                                                                                        // 23400. The date part and the seconds are dropped.
                                                                                                        UInt32 ui = (UInt32)(dt.Minute * 60 + dt.Hour * 3600);
                                                                                                        rd.rDef_Timed.TriggerTimeValue = ui;
                                                                                                    }
                                                                                                }
                                                                                                else if (timeVal.Name == "EndTime" && timeVal.LastChild != null)
                                                                                                {
                                                                                                    DateTime dt;
                                                                                                    if (DateTime.TryParse(timeVal.LastChild.Value, out dt))
                                                                                                    {
                                                                                                        // The end time is converted the same way, for
                                                                                                        // example "22:15" gives 15 * 60 + 22 * 3600 = 80100.
                                                                                                        UInt32 ui = (UInt32)(dt.Minute * 60 + dt.Hour * 3600);
                                                                                                        rd.rDef_Timed.ResetTimeValue = ui;
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else if (ruleValue.Name == "StaticData")
                                                                                {
                                                                                    if (ruleValue.HasChildNodes)
                                                                                    {
                                                                                        rd.RuleType = RuleDefinition.eRuleType.Static;
                                                                                        foreach (XmlNode stactProps in ruleValue.ChildNodes)
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                if (stactProps.Name == "StaticResult" && stactProps.LastChild != null)
                                                                                                {
                                                                                                    // Convert.ToBoolean accepts "True" or "False" in any
                                                                                                    // case, with surrounding whitespace. Other text
                                                                                                    // throws, and the catch leaves the flag as it was.
                                                                                                    rd.rDef_Static.StatisticResult = Convert.ToBoolean(stactProps.LastChild.Value);
                                                                                                }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }

                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    // Added under the template's own Obis_Id. The final
                                                                    // number is only settled in the merge, where
                                                                    // unmatched definitions may be renumbered.
                                                                    ruleDefList.Add(rd.Obis_Id, rd);
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                }
                                                else if (swp.Name == "Actions")
                                                {
                                                    if (swp.HasChildNodes)
                                                    {
                                                        foreach (XmlNode actions in swp.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                                if (actions.Name == "Action")
                                                                {
                                                                    // Same -1 default as for rules. ActionType is set by
                                                                    // the RegOnOffData child, not by the actiontype
                                                                    // attribute.
                                                                    int actionid = -1;
                                                                    if (actions.Attributes != null)
                                                                    {
                                                                        foreach (XmlNode actionAttr in actions.Attributes)
                                                                        {
                                                                            try
                                                                            {
                                                                                if (actionAttr.Name == "actionid")
                                                                                {
                                                                                    actionid = Convert.ToInt32(actionAttr.Value);
                                                                                }
                                                                                else if (actionAttr.Name == "actiontype")
                                                                                {
                                                                                    String rtype = actionAttr.Value;
                                                                                }
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    ActionProperty actionprop = new ActionProperty();
                                                                    actionprop.Status.IsNew = true;
                                                                    actionprop.index = actionid;
                                                                    // Example: actionid 3 gives "0x8181C7A015" + "03".
                                                                    actionprop.Obis_Id = "0x8181C7A015" + actionprop.index.ToString("X2");
                                                                    if (actions.HasChildNodes)
                                                                    {
                                                                        foreach (XmlNode action in actions.ChildNodes)
                                                                        {
                                                                            try
                                                                            {
                                                                                if (action.Name == "RegOnOffData")
                                                                                {
                                                                                    if (action.HasChildNodes)
                                                                                    {
                                                                                        // Only RegOnOffData with children sets an action
                                                                                        // type; an action without it keeps whatever
                                                                                        // ActionType the ActionProperty constructor gives
                                                                                        // it.
                                                                                        actionprop.ActionType = "0x8181C7A016FF";
                                                                                        foreach (XmlNode regOnOffProps in action.ChildNodes)
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                if (regOnOffProps.Name == "RegisterEDL40")
                                                                                                {
                                                                                                    if (regOnOffProps.HasChildNodes)
                                                                                                    {
                                                                                                        // The register type follows the child element
                                                                                                        // present; if both RegisterEDL40 and RegisterExtern
                                                                                                        // appear, the later one sets RegType.
                                                                                                        actionprop.RegisterOnOff.RegType = "0x8181C7A01DFF";
                                                                                                        foreach (XmlNode regEDL40Props in regOnOffProps.ChildNodes)
                                                                                                        {
                                                                                                            try
                                                                                                            {
                                                                                                                if (regEDL40Props.Name == "TargetServerID" && regEDL40Props.LastChild != null)
                                                                                                                {
                                                                                                                    actionprop.RegisterOnOff.RegisterEDL40.ServerId = CommonResources.get0xHexNumber(regEDL40Props.LastChild.Value);
                                                                                                                }
                                                                                                                else if (regEDL40Props.Name == "TotalObis" && regEDL40Props.LastChild != null)
                                                                                                                {
                                                                                                                    actionprop.RegisterOnOff.RegisterEDL40.NameTotalReg = CommonResources.get0xHexNumber(regEDL40Props.LastChild.Value);
                                                                                                                }
                                                                                                                else if (regEDL40Props.Name == "TariffObis" && regEDL40Props.LastChild != null)
                                                                                                                {
                                                                                                                    actionprop.RegisterOnOff.RegisterEDL40.NameTarifReg = CommonResources.get0xHexNumber(regEDL40Props.LastChild.Value);
                                                                                                                }
                                                                                                            }
                                                                                                            catch { }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                                else if (regOnOffProps.Name == "RegisterExtern")
                                                                                                {
                                                                                                    if (regOnOffProps.HasChildNodes)
                                                                                                    {
                                                                                                        actionprop.RegisterOnOff.RegType = "0x8181C7A01CFF";
                                                                                                        foreach (XmlNode regExternProps in regOnOffProps.ChildNodes)
                                                                                                        {
                                                                                                            try
                                                                                                            {
                                                                                                                if (regExternProps.Name == "TargetServerID" && regExternProps.LastChild != null)
                                                                                                                {
                                                                                                                    actionprop.RegisterOnOff.RegisterExtern.ServerId = CommonResources.get0xHexNumber(regExternProps.LastChild.Value);
                                                                                                                }
                                                                                                                else if (regExternProps.Name == "TargetObis" && regExternProps.LastChild != null)
                                                                                                                {
                                                                                                                    actionprop.RegisterOnOff.RegisterExtern.Name = CommonResources.get0xHexNumber(regExternProps.LastChild.Value);
                                                                                                                }
                                                                                                                else if (regExternProps.Name == "TariffInfo" && regExternProps.LastChild != null)
                                                                                                                {
                                                                                                                    // Convert.ToUInt32 throws on negative or non-numeric
                                                                                                                    // text, and the catch then leaves the value as it
                                                                                                                    // was.
                                                                                                                    actionprop.RegisterOnOff.RegisterExtern.TarifInformation = Convert.ToUInt32(regExternProps.LastChild.Value);
                                                                                                                }
                                                                                                                else if (regExternProps.Name == "RetriggerPeriod" && regExternProps.LastChild != null)
                                                                                                                {
                                                                                                                    actionprop.RegisterOnOff.RegisterExtern.RetriggerPeriod = Convert.ToUInt32(regExternProps.LastChild.Value);
                                                                                                                    // Minimum retrigger period: a template value of 5000
                                                                                                                    // is raised to 30000, while larger values are kept.
                                                                                                                    if (actionprop.RegisterOnOff.RegisterExtern.RetriggerPeriod < 30000)
                                                                                                                    {
                                                                                                                        actionprop.RegisterOnOff.RegisterExtern.RetriggerPeriod = 30000;
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                            catch { }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }

                                                                    // Added under the template Obis_Id; renumbering may
                                                                    // follow in the merge.
                                                                    actList.Add(actionprop.Obis_Id, actionprop);
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                }
                                                else if (swp.Name == "Rulesets")
                                                {

                                                    if (swp.HasChildNodes)
                                                    {
                                                        foreach (XmlNode rulesets in swp.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                                if (rulesets.Name == "Ruleset")
                                                                {
                                                                    // Ruleset attributes: rulesetid becomes the rule
                                                                    // index and programnumber the rule's Freitext.
                                                                    int rulsetid = -1;
                                                                    string prognumber = "";
                                                                    if (rulesets.Attributes != null)
                                                                    {
                                                                        foreach (XmlNode rulsetAttr in rulesets.Attributes)
                                                                        {
                                                                            try
                                                                            {
                                                                                if (rulsetAttr.Name == "rulesetid")
                                                                                {
                                                                                    rulsetid = Convert.ToInt32(rulsetAttr.Value);
                                                                                }
                                                                                else if (rulsetAttr.Name == "programnumber")
                                                                                {
                                                                                    prognumber = rulsetAttr.Value;
                                                                                }
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    RuleParameters rp = new RuleParameters();
                                                                    rp.Status.IsNew = true;
                                                                    rp.index = rulsetid;
                                                                    // Example: rulesetid 1 gives "0x8181C7A001" + "01".
                                                                    rp.Obis_Id = "0x8181C7A001" + rp.index.ToString("X2");
                                                                    // Freitext is "0x" followed by whatever
                                                                    // Converter.OctetStr2HexStr returns for the
                                                                    // programnumber text. A missing attribute passes the
                                                                    // empty string.
                                                                    rp.Freitext = "0x" + Converter.OctetStr2HexStr(prognumber);
                                                                    if (rulesets.HasChildNodes)
                                                                    {
                                                                        foreach (XmlNode ruleset in rulesets.ChildNodes)
                                                                        {
                                                                            try
                                                                            {
                                                                                if (ruleset.Name == "ServerIDList")
                                                                                {
                                                                                    if (ruleset.HasChildNodes)
                                                                                    {
                                                                                        foreach (XmlNode serverids in ruleset.ChildNodes)
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                // A ServerEntry is only read when it has attributes;
                                                                                                // index and serverid are both attributes.
                                                                                                if (serverids.Name == "ServerEntry" && serverids.Attributes != null)
                                                                                                {
                                                                                                    RuleSetServerId rssi = new RuleSetServerId();
                                                                                                    rssi.Status.IsNew = true;
                                                                                                    foreach (XmlNode serverAttr in serverids.Attributes)
                                                                                                    {
                                                                                                        try
                                                                                                        {
                                                                                                            if (serverAttr.Name == "index")
                                                                                                            {
                                                                                                                rssi.index = Convert.ToInt32(serverAttr.Value);
                                                                                                                // Obis_Id is only set when an index attribute is
                                                                                                                // present, and the entry is added under that key.
                                                                                                                rssi.Obis_Id = "0x8181C7A002" + rssi.index.ToString("X2");
                                                                                                            }
                                                                                                            else if (serverAttr.Name == "serverid")
                                                                                                            {
                                                                                                                String tempVal = serverAttr.Value;
                                                                                                                // The placeholder text is replaced by the ServerId
                                                                                                                // of CommonTemplateProperties.CurrentDevice; other
                                                                                                                // text goes through get0xHexNumber.
                                                                                                                if (tempVal == "PLACEHOLDER_METER_SERVERID")
                                                                                                                    rssi.ServerId = CommonTemplateProperties.CurrentDevice.ServerId;
                                                                                                                else
                                                                                                                    rssi.ServerId = CommonResources.get0xHexNumber(serverAttr.Value);
                                                                                                            }
                                                                                                        }
                                                                                                        catch { }
                                                                                                    }
                                                                                                    rp.ServerIdList.Add(rssi.Obis_Id, rssi);
                                                                                                }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else if (ruleset.Name == "SeasonPrograms")
                                                                                {
                                                                                    if (ruleset.HasChildNodes)
                                                                                    {
                                                                                        foreach (XmlNode seasonprog in ruleset.ChildNodes)
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                if (seasonprog.Name == "SeasonProgram")
                                                                                                {
                                                                                                    SeasonProgramm sprog = new SeasonProgramm();
                                                                                                    sprog.Status.IsNew = true;
                                                                                                    if (seasonprog.Attributes != null)
                                                                                                    {
                                                                                                        foreach (XmlNode spAttr in seasonprog.Attributes)
                                                                                                        {
                                                                                                            try
                                                                                                            {
                                                                                                                if (spAttr.Name == "seasonprogid")
                                                                                                                {
                                                                                                                    // Example: seasonprogid 2 gives "0x8181C7A003" +
                                                                                                                    // "02".
                                                                                                                    sprog.index = Convert.ToInt32(spAttr.Value);
                                                                                                                    sprog.Obis_Id = "0x8181C7A003" + sprog.index.ToString("X2");
                                                                                                                }
                                                                                                                else if (spAttr.Name == "starttime")
                                                                                                                {
                                                                                                                    DateTime dt;
                                                                                                                    // The start time goes through
                                                                                                                    // Converter.DateTimeUintUTC; text that does not
                                                                                                                    // parse leaves it as it was.
                                                                                                                    if (DateTime.TryParse(spAttr.Value, out dt)) sprog.Startzeitpunkt = Converter.DateTimeUintUTC(dt);
                                                                                                                }
                                                                                                                else if (spAttr.Name == "singleshot")
                                                                                                                {
                                                                                                                    // singleshot becomes Einzelaktion, later sent as
                                                                                                                    // "True" or "False".
                                                                                                                    sprog.Einzelaktion = Convert.ToBoolean(spAttr.Value);
                                                                                                                }
                                                                                                            }
                                                                                                            catch { }
                                                                                                        }
                                                                                                    }
                                                                                                    if (seasonprog.HasChildNodes)
                                                                                                    {
                                                                                                        foreach (XmlNode seasonchild in seasonprog.ChildNodes)
                                                                                                        {
                                                                                                            try
                                                                                                            {
                                                                                                                if (seasonchild.Name == "Pricing")
                                                                                                                {
                                                                                                                    if (seasonchild.HasChildNodes)
                                                                                                                    {
                                                                                                                        foreach (XmlNode priceTar in seasonchild.ChildNodes)
                                                                                                                        {
                                                                                                                            try
                                                                                                                            {
                                                                                                                                if (priceTar.Name == "Tariff" && priceTar.Attributes != null)
                                                                                                                                {
                                                                                                                                    // Each Tariff element becomes a new tariff. Preis is
                                                                                                                                    // created up front with a fixed object name,
                                                                                                                                    // ValueType "uint" and UnitVal "10"; only Value and
                                                                                                                                    // Scaler come from the template attributes.
                                                                                                                                    TarifPreisKombination tarifProp = new TarifPreisKombination();
                                                                                                                                    tarifProp.Status.IsNew = true;
                                                                                                                                    tarifProp.Preis = new PeriodEntry();
                                                                                                                                    tarifProp.Preis.ObjName = "0x8181C7A009FF";
                                                                                                                                    tarifProp.Preis.ValueType = "uint";
                                                                                                                                    tarifProp.Preis.UnitVal = "10";
                                                                                                                                    foreach (XmlNode tarifValue in priceTar.Attributes)
                                                                                                                                    {
                                                                                                                                        try
                                                                                                                                        {
                                                                                                                                            if (tarifValue.Name == "tariffid")
                                                                                                                                            {
                                                                                                                                                tarifProp.index = Convert.ToInt32(tarifValue.Value);
                                                                                                                                                tarifProp.Obis_Id = "0x8181C7A007" + tarifProp.index.ToString("X2");
                                                                                                                                            }
                                                                                                                                            else if (tarifValue.Name == "tariffnumber")
                                                                                                                                            {
                                                                                                                                                tarifProp.Tarifnummer = CommonResources.get0xHexNumber(tarifValue.Value);
                                                                                                                                            }
                                                                                                                                            else if (tarifValue.Name == "price")
                                                                                                                                            {
                                                                                                                                                tarifProp.Preis.Value = tarifValue.Value;
                                                                                                                                            }
                                                                                                                                            else if (tarifValue.Name == "scaler")
                                                                                                                                            {
                                                                                                                                                tarifProp.Preis.Scaler = tarifValue.Value;
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                        catch { }
                                                                                                                                    }
                                                                                                                                    // Added under the tariff's Obis_Id; the season
                                                                                                                                    // program's counters are refreshed after all its
                                                                                                                                    // children are read.
                                                                                                                                    sprog.TarifPreisListe.Add(tarifProp.Obis_Id, tarifProp);
                                                                                                                                }
                                                                                                                            }
                                                                                                                            catch { }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                                else if (seasonchild.Name == "DayProgs")
                                                                                                                {
                                                                                                                    if (seasonchild.HasChildNodes)
                                                                                                                    {
                                                                                                                        foreach (XmlNode dayprog in seasonchild.ChildNodes)
                                                                                                                        {
                                                                                                                            try
                                                                                                                            {
                                                                                                                                if (dayprog.Name == "DayProg")
                                                                                                                                {
                                                                                                                                    // A day program comes from a DayProg element: its id
                                                                                                                                    // from dayprogid, its rule-action lists from
                                                                                                                                    // RulesAndActions and its day definition from
                                                                                                                                    // DayDefinition.
                                                                                                                                    Tagesprogramm dayprogprop = new Tagesprogramm();
                                                                                                                                    dayprogprop.Status.IsNew = true;
                                                                                                                                    if (dayprog.Attributes != null)
                                                                                                                                    {
                                                                                                                                        foreach (XmlNode dayAttr in dayprog.Attributes)
                                                                                                                                        {
                                                                                                                                            try
                                                                                                                                            {
                                                                                                                                                if (dayAttr.Name == "dayprogid")
                                                                                                                                                {
                                                                                                                                                    dayprogprop.index = Convert.ToInt32(dayAttr.Value);
                                                                                                                                                    // Example: dayprogid 4 gives "0x8181C7A006" + "04".
                                                                                                                                                    dayprogprop.Obis_Id = "0x8181C7A006" + dayprogprop.index.ToString("X2");
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                            catch { }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                    if (dayprog.HasChildNodes)
                                                                                                                                    {
                                                                                                                                        foreach (XmlNode dayvalues in dayprog.ChildNodes)
                                                                                                                                        {
                                                                                                                                            try
                                                                                                                                            {
                                                                                                                                                if (dayvalues.Name == "RulesAndActions")
                                                                                                                                                {
                                                                                                                                                    if (dayvalues.HasChildNodes)
                                                                                                                                                    {
                                                                                                                                                        foreach (XmlNode ruleAction in dayvalues.ChildNodes)
                                                                                                                                                        {
                                                                                                                                                            try
                                                                                                                                                            {
                                                                                                                                                                if (ruleAction.Name == "RuleAndActions")
                                                                                                                                                                {
                                                                                                                                                                    // Each RuleAndActions element becomes one
                                                                                                                                                                    // rule-action list with a rule reference and a list
                                                                                                                                                                    // of actions.
                                                                                                                                                                    RegelUndAktionslisten rualProp = new RegelUndAktionslisten();
                                                                                                                                                                    rualProp.Status.IsNew = true;
                                                                                                                                                                    if (ruleAction.Attributes != null)
                                                                                                                                                                    {
                                                                                                                                                                        foreach (XmlNode rualAttr in ruleAction.Attributes)
                                                                                                                                                                        {
                                                                                                                                                                            try
                                                                                                                                                                            {
                                                                                                                                                                                if (rualAttr.Name == "ruleactionid")
                                                                                                                                                                                {
                                                                                                                                                                                    rualProp.index = Convert.ToInt32(rualAttr.Value);
                                                                                                                                                                                    rualProp.Obis_Id = "0x8181C7A00A" + rualProp.index.ToString("X2");
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                            catch { }
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                    if (ruleAction.HasChildNodes)
                                                                                                                                                                    {
                                                                                                                                                                        foreach (XmlNode rualElement in ruleAction.ChildNodes)
                                                                                                                                                                        {
                                                                                                                                                                            try
                                                                                                                                                                            {
                                                                                                                                                                                if (rualElement.Name == "Action")
                                                                                                                                                                                {
                                                                                                                                                                                    RegelAktion rel = new RegelAktion();
                                                                                                                                                                                    rel.Status.IsNew = true;
                                                                                                                                                                                    if (rualElement.Attributes != null)
                                                                                                                                                                                    {
                                                                                                                                                                                        foreach (XmlNode relAttr in rualElement.Attributes)
                                                                                                                                                                                        {
                                                                                                                                                                                            try
                                                                                                                                                                                            {
                                                                                                                                                                                                if (relAttr.Name == "actionid")
                                                                                                                                                                                                {
                                                                                                                                                                                                    rel.index = Convert.ToInt32(relAttr.Value);
                                                                                                                                                                                                    // Action entries inside a list get their own Obis_Id
                                                                                                                                                                                                    // from actionid, for example 2 gives "0x8181C7A014"
                                                                                                                                                                                                    // + "02". This is separate from the
                                                                                                                                                                                                    // action-definition number they point to.
                                                                                                                                                                                                    rel.Obis_Id = "0x8181C7A014" + rel.index.ToString("X2");
                                                                                                                                                                                                }
                                                                                                                                                                                            }
                                                                                                                                                                                            catch { }
                                                                                                                                                                                        }
                                                                                                                                                                                    }
                                                                                                                                                                                    if (rualElement.HasChildNodes)
                                                                                                                                                                                    {
                                                                                                                                                                                        foreach (XmlNode relElement in rualElement.ChildNodes)
                                                                                                                                                                                        {
                                                                                                                                                                                            try
                                                                                                                                                                                            {
                                                                                                                                                                                                if (relElement.Name == "Action" && relElement.LastChild != null)
                                                                                                                                                                                                {
                                                                                                                                                                                                    // The nested Action element's text is an
                                                                                                                                                                                                    // action-definition number, turned into that
                                                                                                                                                                                                    // definition's Obis_Id form: "3" gives
                                                                                                                                                                                                    // "0x8181C7A015" + "03", the same form the Actions
                                                                                                                                                                                                    // section uses.
                                                                                                                                                                                                    rel.AktionId = "0x8181C7A015" + Convert.ToUInt32(relElement.LastChild.Value).ToString("X2");
                                                                                                                                                                                                }
                                                                                                                                                                                            }
                                                                                                                                                                                            catch { }
                                                                                                                                                                                        }
                                                                                                                                                                                    }
                                                                                                                                                                                    rualProp.ListeAktionen.Add(rel.Obis_Id, rel);
                                                                                                                                                                                }
                                                                                                                                                                                else if (rualElement.Name == "Rule" && rualElement.LastChild != null)
                                                                                                                                                                                {
                                                                                                                                                                                    // Same for the rule reference: "7" gives
                                                                                                                                                                                    // "0x8181C7A035" + "07", the rule-definition id
                                                                                                                                                                                    // form.
                                                                                                                                                                                    rualProp.Regel = "0x8181C7A035" + Convert.ToUInt32(rualElement.LastChild.Value).ToString("X2");
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                            catch { }
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                    // Added under the list's Obis_Id.
                                                                                                                                                                    dayprogprop.ListeRegelnAktionen.Add(rualProp.Obis_Id, rualProp);
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                            catch { }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                                else if (dayvalues.Name == "DayDefinition")
                                                                                                                                                {
                                                                                                                                                    if (dayvalues.Attributes != null)
                                                                                                                                                    {
                                                                                                                                                        foreach (XmlNode dayProps in dayvalues.Attributes)
                                                                                                                                                        {
                                                                                                                                                            try
                                                                                                                                                            {
                                                                                                                                                                if (dayProps.Name == "daytype")
                                                                                                                                                                {
                                                                                                                                                                    String daytype = dayProps.Value;
                                                                                                                                                                }
                                                                                                                                                                else if (dayProps.Name == "dayprio")
                                                                                                                                                                {
                                                                                                                                                                    // Only dayprio is taken from the DayDefinition
                                                                                                                                                                    // attributes; it becomes TagesPrio, sent as the
                                                                                                                                                                    // day-priority node.
                                                                                                                                                                    dayprogprop.TagesPrio = Convert.ToUInt32(dayProps.Value);
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                            catch { }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                    if (dayvalues.HasChildNodes)
                                                                                                                                                    {
                                                                                                                                                        foreach (XmlNode dayDefinition in dayvalues.ChildNodes)
                                                                                                                                                        {
                                                                                                                                                            try
                                                                                                                                                            {
                                                                                                                                                                // The child element present sets DefinitionType
                                                                                                                                                                // (WeekdayData, FixedDateData or ReferenceData).
                                                                                                                                                                // With several, the last one processed sets it,
                                                                                                                                                                // while earlier ones keep the data they wrote.
                                                                                                                                                                if (dayDefinition.Name == "WeekdayData")
                                                                                                                                                                {
                                                                                                                                                                    dayprogprop.DefinitionType = "0x8181C7A00DFF";
                                                                                                                                                                    Tag_Wochentag twt = dayprogprop.WochenTag;
                                                                                                                                                                    if (dayDefinition.HasChildNodes)
                                                                                                                                                                    {
                                                                                                                                                                        // Weekdays are ORed into a seven-bit mask.
                                                                                                                                                                        // EveryWeekDay sets all seven bits (0x7F) and stops
                                                                                                                                                                        // reading further WeekDay elements.
                                                                                                                                                                        bool skipall = false;
                                                                                                                                                                        foreach (XmlNode wtd in dayDefinition.ChildNodes)
                                                                                                                                                                        {
                                                                                                                                                                            if (skipall) break;
                                                                                                                                                                            try
                                                                                                                                                                            {
                                                                                                                                                                                if (wtd.Name == "WeekDay" && wtd.LastChild != null)
                                                                                                                                                                                {
                                                                                                                                                                                    switch (wtd.LastChild.Value)
                                                                                                                                                                                    {
                                                                                                                                                                                        case "EveryWeekDay":
                                                                                                                                                                                            twt.Bitcoding = 0x7F;
                                                                                                                                                                                            skipall = true;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "Monday":
                                                                                                                                                                                            // Example: Monday, Friday and Sunday give 0x01 |
                                                                                                                                                                                            // 0x10 | 0x40 = 0x51.
                                                                                                                                                                                            twt.Bitcoding |= 0x01;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "Tuesday":
                                                                                                                                                                                            twt.Bitcoding |= 0x02;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "Wednesday":
                                                                                                                                                                                            twt.Bitcoding |= 0x04;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "Thursday":
                                                                                                                                                                                            twt.Bitcoding |= 0x08;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "Friday":
                                                                                                                                                                                            twt.Bitcoding |= 0x10;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "Saturday":
                                                                                                                                                                                            twt.Bitcoding |= 0x20;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "Sunday":
                                                                                                                                                                                            twt.Bitcoding |= 0x40;
                                                                                                                                                                                            break;
                                                                                                                                                                                        default:
                                                                                                                                                                                            break;
                                                                                                                                                                                    }
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                            catch { }
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                                else if (dayDefinition.Name == "FixedDateData")
                                                                                                                                                                {
                                                                                                                                                                    dayprogprop.DefinitionType = "0x8181C7A00EFF";
                                                                                                                                                                    if (dayDefinition.HasChildNodes)
                                                                                                                                                                    {
                                                                                                                                                                        foreach (XmlNode ffdd in dayDefinition.ChildNodes)
                                                                                                                                                                        {
                                                                                                                                                                            try
                                                                                                                                                                            {
                                                                                                                                                                                if (ffdd.Name == "Date" && ffdd.LastChild != null)
                                                                                                                                                                                {
                                                                                                                                                                                    DateTime dt;
                                                                                                                                                                                    if (DateTime.TryParse(ffdd.LastChild.Value, out dt))
                                                                                                                                                                                    {
                                                                                                                                                                                        // The fixed-date value goes through
                                                                                                                                                                                        // Converter.DateTimeUintUTC; the subtype of Datum is
                                                                                                                                                                                        // not set from the template.
                                                                                                                                                                                        dayprogprop.Datum.value = Converter.DateTimeUintUTC(dt);
                                                                                                                                                                                    }
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                            catch { }
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                                else if (dayDefinition.Name == "ReferenceData" && dayDefinition.HasChildNodes)
                                                                                                                                                                {
                                                                                                                                                                    // Only taken when the element has children. Offset,
                                                                                                                                                                    // ReferenceDay and ReferenceMonths fill the Referenz
                                                                                                                                                                    // object.
                                                                                                                                                                    dayprogprop.DefinitionType = "0x8181C7A00FFF";
                                                                                                                                                                    Tag_Referenz tagr = dayprogprop.Referenz;
                                                                                                                                                                    foreach (XmlNode refData in dayDefinition.ChildNodes)
                                                                                                                                                                    {
                                                                                                                                                                        try
                                                                                                                                                                        {
                                                                                                                                                                            if (refData.Name == "Offset" && refData.LastChild != null)
                                                                                                                                                                            {
                                                                                                                                                                                // Convert.ToInt32 also accepts negative offsets.
                                                                                                                                                                                tagr.Offset = Convert.ToInt32(refData.LastChild.Value);
                                                                                                                                                                            }
                                                                                                                                                                            else
                                                                                                                                                                            {
                                                                                                                                                                                if (refData.Name == "ReferenceDay" && refData.LastChild != null)
                                                                                                                                                                                {
                                                                                                                                                                                    // Maps the reference-day name to 1 to 9. An unknown
                                                                                                                                                                                    // name leaves Bedeutung at its previous value;
                                                                                                                                                                                    // BuildTagesProgrammObject omits it when that value
                                                                                                                                                                                    // is zero.
                                                                                                                                                                                    switch (refData.LastChild.Value)
                                                                                                                                                                                    {
                                                                                                                                                                                        case "StartOfMonth":
                                                                                                                                                                                            tagr.Referenz.Bedeutung = 1;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "EndOfMonth":
                                                                                                                                                                                            tagr.Referenz.Bedeutung = 2;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "FirstSundayOfMonth":
                                                                                                                                                                                            tagr.Referenz.Bedeutung = 3;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "LastSundayOfMonth":
                                                                                                                                                                                            tagr.Referenz.Bedeutung = 4;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "EasterSunday":
                                                                                                                                                                                            tagr.Referenz.Bedeutung = 5;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "FirstOfJanuary":
                                                                                                                                                                                            tagr.Referenz.Bedeutung = 6;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "FirstWorkdayOfMonth":
                                                                                                                                                                                            tagr.Referenz.Bedeutung = 7;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "LastWorkdayOfMonth":
                                                                                                                                                                                            tagr.Referenz.Bedeutung = 8;
                                                                                                                                                                                            break;
                                                                                                                                                                                        case "PrayerAndRepentance":
                                                                                                                                                                                            tagr.Referenz.Bedeutung = 9;
                                                                                                                                                                                            break;
                                                                                                                                                                                        default:
                                                                                                                                                                                            break;
                                                                                                                                                                                    }
                                                                                                                                                                                }
                                                                                                                                                                                else if (refData.Name == "ReferenceMonths" && refData.HasChildNodes)
                                                                                                                                                                                {
                                                                                                                                                                                    // Months form a twelve-bit mask. EveryMonth sets
                                                                                                                                                                                    // 4095 (0xFFF, all twelve bits) and stops reading
                                                                                                                                                                                    // further Month elements.
                                                                                                                                                                                    bool skipall = false;
                                                                                                                                                                                    foreach (XmlNode refMonth in refData.ChildNodes)
                                                                                                                                                                                    {
                                                                                                                                                                                        if (skipall) break;
                                                                                                                                                                                        try
                                                                                                                                                                                        {
                                                                                                                                                                                            if (refMonth.Name == "Month" && refMonth.LastChild != null)
                                                                                                                                                                                            {
                                                                                                                                                                                                switch (refMonth.LastChild.Value)
                                                                                                                                                                                                {
                                                                                                                                                                                                    case "EveryMonth":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt = 4095;
                                                                                                                                                                                                        skipall = true;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "January":
                                                                                                                                                                                                        // Example: January and December give 0x001 | 0x800 =
                                                                                                                                                                                                        // 0x801 = 2049.
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x01;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "February":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x02;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "March":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x04;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "April":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x08;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "May":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x10;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "June":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x20;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "July":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x40;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "August":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x80;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "September":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x100;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "October":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x200;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "November":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x400;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    case "December":
                                                                                                                                                                                                        tagr.Referenz.Zeitpunkt |= 0x800;
                                                                                                                                                                                                        break;
                                                                                                                                                                                                    default:
                                                                                                                                                                                                        break;
                                                                                                                                                                                                }
                                                                                                                                                                                            }
                                                                                                                                                                                        }
                                                                                                                                                                                        catch { }
                                                                                                                                                                                    }
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                        }
                                                                                                                                                                        catch { }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                            catch { }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                            catch { }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                    // Added under the day program's Obis_Id.
                                                                                                                                    sprog.TagesprogrammListe.Add(dayprogprop.Obis_Id, dayprogprop);
                                                                                                                                }
                                                                                                                            }
                                                                                                                            catch { }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                            catch { }
                                                                                                        }
                                                                                                    }
                                                                                                    // Counters are refreshed after all children of the
                                                                                                    // season program are in place; READING3 calls the
                                                                                                    // same methods after filling its lists.
                                                                                                    sprog.countTarifPreisListe();
                                                                                                    sprog.countTagesprogrammListe();
                                                                                                    rp.SeasonProgList.Add(sprog.Obis_Id, sprog);
                                                                                                }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    // The rule is added to the temporary list; merging
                                                                    // with the device rules happens after all
                                                                    // SwitchingPrg elements are read.
                                                                    rlist.Add(rp.Obis_Id, rp);
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                                catch { }
                            }
                            //Rule-Definition
                            List<RuleDefinition> noRuleDefFound = new List<RuleDefinition>();
                            // Merge of rule definitions: a template definition whose index equals
                            // that of a device definition takes over that entry. The device entry
                            // gets its type, all four type-specific parts and its Obis_Id, and is
                            // marked Edited. The first match ends the search; unmatched
                            // definitions are collected for numbering.
                            foreach (RuleDefinition rd in ruleDefList.Values)
                            {
                                bool existRD = false;
                                foreach (RuleDefinition rdc in this.ListOfRuleDefinitions.Values)
                                {
                                    if (rdc.index == rd.index)
                                    {
                                        rdc.RuleType = rd.RuleType;
                                        rdc.rDef_SignalInput = rd.rDef_SignalInput;
                                        rdc.rDef_Static = rd.rDef_Static;
                                        rdc.rDef_Threashold = rd.rDef_Threashold;
                                        rdc.rDef_Timed = rd.rDef_Timed;
                                        rdc.Obis_Id = rd.Obis_Id;
                                        rdc.Status.Edited = true;
                                        existRD = true;
                                        break;
                                    }
                                }
                                if (!existRD) noRuleDefFound.Add(rd);
                            }
                            // Unmatched definitions get the number returned by getNextFreeNN for
                            // the prefix and an Obis_Id built from it, for example 5 gives
                            // "0x8181C7A035" + "05". When the call returns a negative number, the
                            // definition is not added.
                            foreach (RuleDefinition rd in noRuleDefFound)
                            {
                                int nextFreeNN;
                                nextFreeNN = this.ListOfRuleDefinitions.getNextFreeNN("0x8181C7A035");
                                if (nextFreeNN >= 0)
                                {
                                    rd.index = nextFreeNN;
                                    rd.Obis_Id = "0x8181C7A035" + nextFreeNN.ToString("X2");
                                    this.ListOfRuleDefinitions.Add(rd.Obis_Id, rd);
                                }
                            }
                            //Actions
                            List<ActionProperty> noActionsFound = new List<ActionProperty>();
                            // Actions merge the same way: a matching index overwrites ActionType,
                            // RegisterOnOff and Obis_Id of the device action and marks it Edited.
                            foreach (ActionProperty ap in actList.Values)
                            {
                                bool existAction = false;
                                foreach (ActionProperty ac in this.ListOfActions.Values)
                                {
                                    if (ac.index == ap.index)
                                    {
                                        ac.ActionType = ap.ActionType;
                                        ac.RegisterOnOff = ap.RegisterOnOff;
                                        ac.Obis_Id = ap.Obis_Id;
                                        ac.Status.Edited = true;
                                        existAction = true;
                                        break;
                                    }
                                }
                                if (!existAction) noActionsFound.Add(ap);
                            }
                            // Unmatched actions are numbered with getNextFreeNN and added, or left
                            // out when it returns a negative number.
                            foreach (ActionProperty ap in noActionsFound)
                            {
                                int nextFreeNN;
                                nextFreeNN = this.ListOfActions.getNextFreeNN("0x8181C7A015");
                                if (nextFreeNN >= 0)
                                {
                                    ap.index = nextFreeNN;
                                    ap.Obis_Id = "0x8181C7A015" + nextFreeNN.ToString("X2");
                                    this.ListOfActions.Add(ap.Obis_Id, ap);
                                }
                            }

                            //Rule
                            List<RuleParameters> noRuleFound = new List<RuleParameters>();
                            // Rules: a matching index copies Attention and Freitext and replaces
                            // the rule's whole SeasonProgList with the template's, whose entries
                            // are all IsNew. Server ids are merged instead of replaced.
                            foreach (RuleParameters rp in rlist.Values)
                            {
                                bool existR = false;
                                foreach (RuleParameters ru in this.ListOfRules.Values)
                                {
                                    if (ru.index == rp.index)
                                    {
                                        ru.Attention = rp.Attention;
                                        ru.Freitext = rp.Freitext;
                                        ru.SeasonProgList = rp.SeasonProgList;
                                        // A template server id is added only when no existing
                                        // entry has the same ServerId text. The match is by value,
                                        // not by index, and the new entry gets the rule's next
                                        // free server-id number.
                                        foreach (RuleSetServerId rssi in rp.ServerIdList.Values)
                                        {
                                            bool existRp = false;
                                            foreach (RuleSetServerId rsserv in ru.ServerIdList.Values)
                                            {
                                                if (rsserv.ServerId == rssi.ServerId) existRp = true;
                                            }
                                            if (!existRp)
                                            {
                                                int nextFreeServerId_NN = ru.getNextFreeServerId_NN("0x8181C7A002");
                                                if (nextFreeServerId_NN >= 0)
                                                {
                                                    rssi.index = nextFreeServerId_NN;
                                                    rssi.Obis_Id = "0x8181C7A002" + nextFreeServerId_NN.ToString("X2");
                                                    ru.ServerIdList.Add(rssi.Obis_Id, rssi);
                                                }
                                            }
                                        }
                                        // Marked Edited so getRuleListWriteReqMj includes it in
                                        // the rule-list request.
                                        ru.Status.Edited = true;
                                        existR = true;
                                        break;
                                    }
                                }
                                if (!existR) noRuleFound.Add(rp);
                            }
                            // Unmatched rules are renumbered and added with their full template
                            // content, or left out when no number is returned.
                            foreach (RuleParameters rp in noRuleFound)
                            {
                                int nextFreeNN;
                                nextFreeNN = this.ListOfRules.getNextFreeNN("0x8181C7A001");
                                if (nextFreeNN >= 0)
                                {
                                    rp.index = nextFreeNN;
                                    rp.Obis_Id = "0x8181C7A001" + nextFreeNN.ToString("X2");
                                    this.ListOfRules.Add(rp.Obis_Id, rp);
                                }
                            }
                            // Set only after the whole merge has run, which sends the process on
                            // to writing.
                            lrg = true;

                        }
                    }
                    else
                        lrg = false;
                }
            }
            catch { }


            // A template without SwitchingPrg elements also ends as Error, since lrg is only set
            // inside the Count > 0 branch.
            if (lrg) this.StatusSwitchingRule = eStatusSwitchingRule.WritingSwitchingRule;
            else this.StatusSwitchingRule = eStatusSwitchingRule.Error;
            // Continues the stage machine through the context: the next GETSWITCHINGRULE either
            // starts the write job or reports the error.
            Msg m = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
            this.context.Process(m, 10);
        }

        /// <summary>
        /// Stages selected by GETSWITCHINGRULE. Idle moves on to ReadingSwitchingRule, which sends
        /// stage 1, and SettingSwitchingRule loads the template. WritingSwitchingRule sends the
        /// write job, and Error reports failure and hands over to CtrlStateStart.
        /// </summary>
        private enum eStatusSwitchingRule
        {
            Idle, ReadingSwitchingRule, SettingSwitchingRule, WritingSwitchingRule, Error
        }
        /// <summary>
        /// Starts at Idle for each new instance, so the first GETSWITCHINGRULE an instance handles
        /// leads to a fresh read.
        /// </summary>
        private eStatusSwitchingRule StatusSwitchingRule = eStatusSwitchingRule.Idle;
        /// <summary>
        /// Filled in stages READING to READING4, extended by LoadData and trimmed while write
        /// requests are built.
        /// </summary>
        private RuleList ListOfRules;
        private ActionList ListOfActions;
        private RuleDefineList ListOfRuleDefinitions;

        /// <summary>
        /// Entry point for all messages while this state is current. It returns false for pause
        /// codes and unknown commands and true otherwise. Exceptions not caught inside a case set
        /// the Error stage, which the next GETSWITCHINGRULE then reports.
        /// </summary>
        public override bool Process(Msg msg)
        {
            bool retVal = true;

            // A global pause overrides any message: the context switches to a new CtrlStateStart
            // and gets a pause message. The incoming message is dropped and true is returned.
            if (CommonTemplateProperties.PAUSE)
            {
                Msg m = new Msg(eCommandID.COM_CTRLPROCESSSTART_PAUSE);
                this.context.CurrentState = new CtrlStateStart(this.TW_REF);
                context.Process(m);
                return true;
            }
            try
            {
                switch (msg.CommandID)
                {
                    #region Timeout
                    case eCommandID.COM_TIMEOUT1:
                    case eCommandID.COM_TIMEOUT2:
                        // Both timeout codes share one handler, and timeoutOccored lets it run
                        // once; any later timeout is ignored.
                        if (this.timeoutOccored) break;
                        this.timeoutOccored = true;
                        // Sets CommonResources.RENEW_SML_PARSER and records Timeout on the current
                        // device, both in its state and through TW_REF. It also appends a status
                        // line to the access file.
                        CommonData.CommonResources.RENEW_SML_PARSER = true;
                        CommonTemplateProperties.CurrentDevice.StateSwitchingRule = Device.eStatus.Timeout;
                        this.TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.Timeout);
                        addStatusToFile(CommonTemplateProperties.CurrentDevice, "TIMEOUT SWITCHING PRG", CommonTemplateProperties.AccessFilepath);

                        Msg m = new Msg(eCommandID.COM_CTRLPROCESS_ALL_DONE);
                        // Leaves this state: a new CtrlStateStart becomes current and receives
                        // COM_CTRLPROCESS_ALL_DONE.
                        this.context.CurrentState = new CtrlStateStart(this.TW_REF);
                        context.Process(m);
                        break;
                    #endregion
                    #region StartProcess
                    case eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE:
                        // The 25000 value is armed for every GETSWITCHINGRULE that reaches this
                        // switch; the reading and writing branches then re-arm with their own
                        // values.
                        this.watchdog.EnableWatchdog(CtrlStateSwitchingRule.WatchdogTimerValue_Miscs);
                        this.TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnSeasonPrg);
                        switch (this.StatusSwitchingRule)
                        {
                            // Idle only moves on to reading and posts GETSWITCHINGRULE again with
                            // argument 10, so the read itself starts on the next message.
                            case eStatusSwitchingRule.Idle:
                                this.StatusSwitchingRule = eStatusSwitchingRule.ReadingSwitchingRule;
                                m = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
                                context.Process(m, 10);
                                break;
                            // Error: marks the device NotOK when there is one and logs a status
                            // line. It sets the page status twice, first to WorkingOnSeasonPrg and
                            // then to NotOK, before handing a GETSWITCHINGRULE message to a new
                            // CtrlStateStart.
                            case eStatusSwitchingRule.Error:
                                this.StatusSwitchingRule = eStatusSwitchingRule.Error;
                                if (CommonTemplateProperties.CurrentDevice != null)
                                {
                                    CommonTemplateProperties.CurrentDevice.StateSwitchingRule = Device.eStatus.NotOK;
                                    addStatusToFile(CommonTemplateProperties.CurrentDevice, "SWITCHINGPRG ERROR", CommonTemplateProperties.AccessFilepath);
                                }
                                this.TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnSeasonPrg);
                                this.TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.NotOK);
                                m = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
                                this.context.CurrentState = new CtrlStateStart(this.TW_REF);
                                context.Process(m);
                                break;
                            // Reading arms the reading watchdog value and sends stage 1;
                            // COM_RES_ALLDONE drives everything after that.
                            case eStatusSwitchingRule.ReadingSwitchingRule:
                                this.watchdog.EnableWatchdog(CtrlStateSwitchingRule.WatchdogTimerValue_Reading);
                                SaisonRules_read();
                                break;
                            case eStatusSwitchingRule.SettingSwitchingRule:
                                // Loads the template once; LoadData posts the next
                                // GETSWITCHINGRULE itself.
                                if (this.settingSwitchingRuleIsDone) break;
                                this.settingSwitchingRuleIsDone = true;
                                this.LoadData(CommonTemplateProperties.XMLTemplateFilepath);
                                break;
                            // Writing: one device job holds every write MsgJob from getWriteReqMj,
                            // and its responses go to the WRITING branch.
                            case eStatusSwitchingRule.WritingSwitchingRule:
                                this.watchdog.EnableWatchdog(CtrlStateSwitchingRule.WatchdogTimerValue_Writing);
                                Msg rootMsgRef_WriteProcess = new Msg(eCommandID.COM_DEVICE_JOB_START);
                                rootMsgRef_WriteProcess.userCtrlPage = this.TW_REF;

                                //------------------------------------------
                                //start a Device-Job
                                DeviceJob devJob = new DeviceJob(pageID + "W", "W", TW_REF);
                                devJob.SML_File_Delay = SML_File_Delay;
                                devJob.Cacheable_Res = false;
                                devJob.Cacheable_Req = false;
                                //------------------------------------------
                                devJob.RootMsgReference = rootMsgRef_WriteProcess;
                                devJob.OwnerReference = this;
                                // Only the write job sets a connection-lost behaviour,
                                // Progress0Percent.
                                devJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.Progress0Percent;
                                // getWriteReqMj also commits the model, removing ToBeRemoved
                                // entries and resetting flags, so that happens before any write
                                // response is known.
                                List<MsgJob> mjList = getWriteReqMj();
                                if (mjList != null && mjList.Count > 0)
                                {
                                    foreach (MsgJob mj in mjList)
                                    {
                                        devJob.addMsgJob(mj);
                                    }
                                    rootMsgRef_WriteProcess.deviceJob = devJob;
                                    State = eResponseState.WRITING;
                                    onUCtrlPageToWizard(rootMsgRef_WriteProcess);
                                }
                                else
                                {
                                    // Null (an exception while building) and an empty list
                                    // (nothing to write) both end as Error.
                                    this.StatusSwitchingRule = eStatusSwitchingRule.Error;
                                    m = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
                                    this.context.Process(m, 10);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    #endregion
                    #region Response
                    // All responses of the finished device job are handled one by one and
                    // dispatched on State, the stage that sent the job. Requests for stages 3 and
                    // 4 and the move to template loading are only triggered after the loop,
                    // through the flags below. Stage 2 is the exception and starts from inside the
                    // loop.
                    case eCommandID.COM_RES_ALLDONE:
                        DeviceJob devj = (DeviceJob)msg.deviceJob;
                        int count = 0;
                        bool successParsedWithProcessNN = false;
                        bool read3Pending = false;
                        bool read4Pending = false;
                        MsgJob mjResponse;
                        // getNextHandledMsgJob returns handled jobs until it gives null; every
                        // READING case re-arms the reading watchdog per response.
                        while ((mjResponse = devj.getNextHandledMsgJob()) != null)
                        {
                            count++;
                            Wizard.PrettyPrintXML(mjResponse.XSmlResDoc, Encoding.Unicode);
                            switch (this.State)
                            {

                                // Stage 1 response: on a successful parse the three lists are
                                // emptied and rebuilt from the root entries, each item holding
                                // only its Obis_Id and index; stage 2 adds the details. A failed
                                // parse sends nothing further, leaving only the armed watchdog.
                                case eResponseState.READING:
                                    this.watchdog.EnableWatchdog(CtrlStateSwitchingRule.WatchdogTimerValue_Reading);
                                    try
                                    {
                                        bool parseSuccess = false;
                                        parseSuccess = ParserObj.ParseWithSearchList(mjResponse.XSmlResDoc, RequestTID_ref, true);
                                        if (parseSuccess)
                                        {
                                            this.TW_REF.SetStatus(UCtrlPage.eState.READY);

                                            // Clearing first keeps entries from an earlier read
                                            // out of the rebuilt lists.
                                            this.ListOfRuleDefinitions.Clear();
                                            this.ListOfActions.Clear();
                                            this.ListOfRules.Clear();
                                            // EMPTY or ATTENTION roots add no items; the type
                                            // string is stored in ListOfRules.Attention, which the
                                            // action and rule-definition roots also write to.
                                            if (ParserObj.result.searchList.Entry["Rules_Rulelist_Root"].type != "EMPTY" && ParserObj.result.searchList.Entry["Rules_Rulelist_Root"].type != "ATTENTION")
                                            {
                                                foreach (ObisObj ob in ((ObisList)ParserObj.result.searchList.Entry["Rules_Rulelist_Root"].value).ElementList.Values)
                                                {
                                                    int IDneu = -1;
                                                    try
                                                    {
                                                        String ObisTempNr = ob.path.obisNr;
                                                        // The index comes from the last two characters of
                                                        // the obisNr: "0x8181C7A0010A" yields "0A" for
                                                        // Converter.HexStringToSInt. If that throws, -1 is
                                                        // kept and the item is still added.
                                                        String temp = ObisTempNr.Substring(ObisTempNr.Length - 2, 2);
                                                        IDneu = Converter.HexStringToSInt(temp);
                                                    }
                                                    catch { }
                                                    RuleParameters rp = new RuleParameters();
                                                    rp.index = IDneu;
                                                    rp.Obis_Id = ob.path.obisNr;
                                                    this.ListOfRules.Add(ob.path.obisNr, rp);
                                                }
                                            }
                                            else
                                            {
                                                this.ListOfRules.Attention = ParserObj.result.searchList.Entry["Rules_Rulelist_Root"].type;
                                            }
                                            if (ParserObj.result.searchList.Entry["Aktion_Aktionsbeschreibungen_Root"].type != "EMPTY" && ParserObj.result.searchList.Entry["Aktion_Aktionsbeschreibungen_Root"].type != "ATTENTION")
                                            {
                                                foreach (ObisObj ob in ((ObisList)ParserObj.result.searchList.Entry["Aktion_Aktionsbeschreibungen_Root"].value).ElementList.Values)
                                                {
                                                    int IDneu = -1;
                                                    try
                                                    {
                                                        String ObisTempNr = ob.path.obisNr;
                                                        String temp = ObisTempNr.Substring(ObisTempNr.Length - 2, 2);
                                                        IDneu = Converter.HexStringToSInt(temp);
                                                    }
                                                    catch { }
                                                    ActionProperty ap = new ActionProperty();
                                                    ap.index = IDneu;
                                                    ap.Obis_Id = ob.path.obisNr;
                                                    this.ListOfActions.Add(ob.path.obisNr, ap);
                                                }
                                            }
                                            else
                                            {
                                                this.ListOfRules.Attention = ParserObj.result.searchList.Entry["Aktion_Aktionsbeschreibungen_Root"].type;
                                            }
                                            if (ParserObj.result.searchList.Entry["Rules_RuleDefList_Root"].type != "EMPTY" && ParserObj.result.searchList.Entry["Rules_RuleDefList_Root"].type != "ATTENTION")
                                            {
                                                foreach (ObisObj ob in ((ObisList)ParserObj.result.searchList.Entry["Rules_RuleDefList_Root"].value).ElementList.Values)
                                                {
                                                    int IDneu = -1;
                                                    try
                                                    {
                                                        String ObisTempNr = ob.path.obisNr;
                                                        String temp = ObisTempNr.Substring(ObisTempNr.Length - 2, 2);
                                                        IDneu = Converter.HexStringToSInt(temp);
                                                    }
                                                    catch { }
                                                    RuleDefinition rd = new RuleDefinition();
                                                    rd.index = IDneu;
                                                    rd.Obis_Id = ob.path.obisNr;
                                                    this.ListOfRuleDefinitions.Add(ob.path.obisNr, rd);
                                                }
                                            }
                                            else
                                            {
                                                this.ListOfRules.Attention = ParserObj.result.searchList.Entry["Rules_RuleDefList_Root"].type;
                                            }
                                            // Called inside the loop, where setSearchList(2)
                                            // switches State to READING2 at once. Stage 1 uses a
                                            // single MsgJob, so no further stage-1 response is
                                            // left in this loop.
                                            SaisonRules_read2();
                                        }
                                    }
                                    catch { }
                                    break;
                                // Stage 2 response: fills the server ids and season-program keys
                                // of every rule, and the details of every action definition and
                                // rule definition. An exception anywhere here skips read3Pending,
                                // so no stage 3 follows.
                                case eResponseState.READING2:
                                    this.watchdog.EnableWatchdog(CtrlStateSwitchingRule.WatchdogTimerValue_Reading);
                                    try
                                    {
                                        bool parseSuccess = false;
                                        parseSuccess = ParserObj.ParseWithSearchList(mjResponse.XSmlResDoc, RequestTID_ref, true);
                                        if (parseSuccess)
                                        {
                                            this.TW_REF.SetStatus(UCtrlPage.eState.READY);
                                            foreach (RuleParameters rp in this.ListOfRules.Values)
                                            {
                                                // Each rule's entry is looked up under its Obis_Id;
                                                // an EMPTY or ATTENTION entry only stores the type
                                                // in the rule's Attention.
                                                if (ParserObj.result.searchList.Entry[rp.Obis_Id].type != "EMPTY" && ParserObj.result.searchList.Entry[rp.Obis_Id].type != "ATTENTION")
                                                {
                                                    ObisObj listToEvaluate = null;
                                                    // A sequence entry holds the rule's parameter value
                                                    // under "procParVal", which becomes Freitext when
                                                    // valid, and its children under "child_List";
                                                    // otherwise the entry itself is the child list.
                                                    if (ParserObj.result.searchList.Entry[rp.Obis_Id].IsSequence)
                                                    {
                                                        ObisObj proc = ((ObisList)ParserObj.result.searchList.Entry[rp.Obis_Id].value).ElementList["procParVal"];
                                                        if (proc.ValueIsValid) rp.Freitext = proc.value.ToString();
                                                        listToEvaluate = ((ObisList)ParserObj.result.searchList.Entry[rp.Obis_Id].value).ElementList["child_List"];
                                                    }
                                                    else
                                                    {
                                                        listToEvaluate = ParserObj.result.searchList.Entry[rp.Obis_Id];
                                                    }
                                                    foreach (ObisObj ob in ((ObisList)listToEvaluate.value).ElementList.Values)
                                                    {
                                                        switch (ob.path.obisNr)
                                                        {
                                                            // Server id list: every valid child becomes a
                                                            // RuleSetServerId, with the index from the last two
                                                            // characters of its obisNr and its value as
                                                            // ServerId.
                                                            case "0x8181C7A002FF":
                                                                if (ob.ValueIsValid)
                                                                {
                                                                    foreach (ObisObj rssl in ((ObisList)ob.value).ElementList.Values)
                                                                    {
                                                                        if (rssl.ValueIsValid)
                                                                        {
                                                                            int IDneu = -1;
                                                                            try
                                                                            {
                                                                                String ObisTempNr = rssl.path.obisNr;
                                                                                String temp = ObisTempNr.Substring(ObisTempNr.Length - 2, 2);
                                                                                IDneu = Converter.HexStringToSInt(temp);
                                                                            }
                                                                            catch { }
                                                                            RuleSetServerId rssi = new RuleSetServerId();
                                                                            rssi.index = IDneu;
                                                                            rssi.Obis_Id = rssl.path.obisNr;
                                                                            rssi.ServerId = rssl.value.ToString();
                                                                            rp.ServerIdList.Add(rssl.path.obisNr, rssi);
                                                                        }
                                                                    }
                                                                }
                                                                break;
                                                            // Season program list: only the keys are stored
                                                            // here, with index and Obis_Id; stage 3 reads their
                                                            // contents.
                                                            case "0x8181C7A003FF":
                                                                if (ob.ValueIsValid)
                                                                {
                                                                    foreach (ObisObj ssl in ((ObisList)ob.value).ElementList.Values)
                                                                    {
                                                                        int IDneu = -1;
                                                                        try
                                                                        {
                                                                            String ObisTempNr = ssl.path.obisNr;
                                                                            String temp = ObisTempNr.Substring(ObisTempNr.Length - 2, 2);
                                                                            IDneu = Converter.HexStringToSInt(temp);
                                                                        }
                                                                        catch { }
                                                                        SeasonProgramm sp = new SeasonProgramm();
                                                                        sp.index = IDneu;
                                                                        sp.Obis_Id = ssl.path.obisNr;
                                                                        rp.SeasonProgList.Add(ssl.path.obisNr, sp);
                                                                    }
                                                                }
                                                                break;

                                                            default: break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // The EMPTY or ATTENTION type is kept on the rule,
                                                    // whose server ids and season programs then stay
                                                    // empty.
                                                    rp.Attention = ParserObj.result.searchList.Entry[rp.Obis_Id].type;
                                                }
                                            }
                                            // Action definitions are looked up under each action's
                                            // Obis_Id. Only the register on/off type carries
                                            // details; the other four known types just set
                                            // ActionType.
                                            foreach (ActionProperty ap in this.ListOfActions.Values)
                                            {
                                                ObisObj aktionsDefinition = ParserObj.result.searchList.Entry[ap.Obis_Id];
                                                if (aktionsDefinition.type != "EMPTY" && aktionsDefinition.type != "ATTENTION")
                                                {
                                                    foreach (ObisObj ao in ((ObisList)aktionsDefinition.value).ElementList.Values)
                                                    {
                                                        switch (ao.path.obisNr)
                                                        {
                                                            case "0x8181C7A016FF":
                                                                {
                                                                    ap.ActionType = "0x8181C7A016FF";
                                                                    foreach (ObisObj regonoff in ((ObisList)ao.value).ElementList.Values)
                                                                    {
                                                                        switch (regonoff.path.obisNr)
                                                                        {
                                                                            case "0x8181C7A01BFF":
                                                                                break;
                                                                            // Extern register: name, retrigger period, server id
                                                                            // and tariff information, each taken only when
                                                                            // valid. The numeric ones use UInt32.Parse, which
                                                                            // throws on non-numeric text and ends stage-2
                                                                            // handling through the surrounding try.
                                                                            case "0x8181C7A01CFF":
                                                                                if (regonoff.ValueIsValid)
                                                                                {
                                                                                    ap.RegisterOnOff.RegType = regonoff.path.obisNr;
                                                                                    foreach (ObisObj regonoffExt in ((ObisList)regonoff.value).ElementList.Values)
                                                                                    {
                                                                                        switch (regonoffExt.path.obisNr)
                                                                                        {
                                                                                            case "0x8181C7A020FF":
                                                                                                if (regonoffExt.ValueIsValid)
                                                                                                {
                                                                                                    ap.RegisterOnOff.RegisterExtern.Name = regonoffExt.value.ToString();
                                                                                                }
                                                                                                break;
                                                                                            case "0x8181C7A021FF":
                                                                                                if (regonoffExt.ValueIsValid)
                                                                                                {
                                                                                                    ap.RegisterOnOff.RegisterExtern.RetriggerPeriod = UInt32.Parse(regonoffExt.value.ToString());
                                                                                                }
                                                                                                break;
                                                                                            case "0x8181C7A022FF":
                                                                                                if (regonoffExt.ValueIsValid)
                                                                                                {
                                                                                                    ap.RegisterOnOff.RegisterExtern.ServerId = regonoffExt.value.ToString();
                                                                                                }
                                                                                                break;
                                                                                            case "0x8181C7A023FF":
                                                                                                if (regonoffExt.ValueIsValid)
                                                                                                {
                                                                                                    ap.RegisterOnOff.RegisterExtern.TarifInformation = UInt32.Parse(regonoffExt.value.ToString());
                                                                                                }
                                                                                                break;
                                                                                            default:
                                                                                                break;
                                                                                        }
                                                                                    }
                                                                                }
                                                                                break;
                                                                            // EDL40 register: total register name, tariff
                                                                            // register name and server id, each taken only when
                                                                            // valid.
                                                                            case "0x8181C7A01DFF":
                                                                                if (regonoff.ValueIsValid)
                                                                                {
                                                                                    ap.RegisterOnOff.RegType = regonoff.path.obisNr;
                                                                                    foreach (ObisObj regonoffE in ((ObisList)regonoff.value).ElementList.Values)
                                                                                    {
                                                                                        switch (regonoffE.path.obisNr)
                                                                                        {
                                                                                            case "0x8181C7A024FF":
                                                                                                if (regonoffE.ValueIsValid)
                                                                                                {
                                                                                                    ap.RegisterOnOff.RegisterEDL40.NameTotalReg = regonoffE.value.ToString();
                                                                                                }
                                                                                                break;
                                                                                            case "0x8181C7A025FF":
                                                                                                if (regonoffE.ValueIsValid)
                                                                                                {
                                                                                                    ap.RegisterOnOff.RegisterEDL40.NameTarifReg = regonoffE.value.ToString();
                                                                                                }
                                                                                                break;
                                                                                            case "0x8181C7A026FF":
                                                                                                if (regonoffE.ValueIsValid)
                                                                                                {
                                                                                                    ap.RegisterOnOff.RegisterEDL40.ServerId = regonoffE.value.ToString();
                                                                                                }
                                                                                                break;
                                                                                            default:
                                                                                                break;
                                                                                        }
                                                                                    }
                                                                                }
                                                                                break;
                                                                            default: break;
                                                                        }
                                                                    }
                                                                } break;
                                                            case "0x8181C7A017FF": //Kategoriezuweisung
                                                                {
                                                                    ap.ActionType = "0x8181C7A017FF";

                                                                } break;
                                                            case "0x8181C7A018FF": //Regelaktivierung
                                                                {
                                                                    ap.ActionType = "0x8181C7A018FF";

                                                                } break;
                                                            case "0x8181C7A019FF": //Zeitbasiszuweisung
                                                                {
                                                                    ap.ActionType = "0x8181C7A019FF";

                                                                } break;
                                                            case "0x8181C7A01AFF": //DateData
                                                                {
                                                                    ap.ActionType = "0x8181C7A01AFF";
                                                                } break;

                                                            default:
                                                                break;
                                                        }
                                                    }
                                                }
                                            }

                                            // Rule definitions: the child obisNr decides which
                                            // part is filled, and each case also sets RuleType. A
                                            // definition with children of several types ends with
                                            // the type of the last one handled.
                                            foreach (RuleDefinition ap in this.ListOfRuleDefinitions.Values)
                                            {
                                                ObisObj ruleDefinition = ParserObj.result.searchList.Entry[ap.Obis_Id];
                                                if (ruleDefinition.type != "EMPTY" && ruleDefinition.type != "ATTENTION")
                                                {
                                                    foreach (ObisObj ao in ((ObisList)ruleDefinition.value).ElementList.Values)
                                                    {
                                                        switch (ao.path.obisNr)
                                                        {
                                                            // Trigger and reset times keep their subtype
                                                            // alongside the value, for the write path.
                                                            case "0x8181C7A037FF":
                                                                {
                                                                    if (ao.ValueIsValid)
                                                                    {
                                                                        ap.rDef_Timed.TriggerTimeValue = UInt32.Parse(ao.value.ToString());
                                                                        ap.rDef_Timed.TriggerTimeSubtype = ao.subtype;
                                                                        ap.RuleType = RuleDefinition.eRuleType.Timed;
                                                                    }
                                                                } break;
                                                            case "0x8181C7A03DFF":
                                                                {
                                                                    if (ao.ValueIsValid)
                                                                    {
                                                                        ap.rDef_Timed.ResetTimeValue = UInt32.Parse(ao.value.ToString());
                                                                        ap.rDef_Timed.ResetTimeSubtype = ao.subtype;
                                                                        ap.RuleType = RuleDefinition.eRuleType.Timed;
                                                                    }
                                                                } break;
                                                            // Static result flag: the text "True" gives true,
                                                            // anything else false.
                                                            case "0x8181C7A03BFF":
                                                                {
                                                                    if (ao.ValueIsValid)
                                                                    {
                                                                        if (ao.value.ToString() == "True")
                                                                        {
                                                                            ap.rDef_Static.StatisticResult = true;
                                                                        }
                                                                        else
                                                                        {
                                                                            ap.rDef_Static.StatisticResult = false;
                                                                        }
                                                                        ap.RuleType = RuleDefinition.eRuleType.Static;
                                                                    }
                                                                } break;
                                                            // Threshold block: the thresholds are taken as the
                                                            // PeriodEntry objects the parser produced; a value
                                                            // of another type is skipped by the inner try.
                                                            case "0x8181C7A038FF":
                                                                {
                                                                    if (ao.ValueIsValid)
                                                                    {
                                                                        foreach (ObisObj tresD in ((ObisList)ao.value).ElementList.Values)
                                                                        {
                                                                            switch (tresD.path.obisNr)
                                                                            {
                                                                                case "0x8181C7A03801":
                                                                                    if (tresD.ValueIsValid)
                                                                                    {
                                                                                        ap.rDef_Threashold.ServerId = tresD.value.ToString();
                                                                                    }
                                                                                    break;
                                                                                case "0x8181C7A03802":
                                                                                    if (tresD.ValueIsValid)
                                                                                    {
                                                                                        ap.rDef_Threashold.ObjName = tresD.value.ToString();
                                                                                    }
                                                                                    break;
                                                                                case "0x8181C7A03803":
                                                                                    if (tresD.ValueIsValid)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            ap.rDef_Threashold.UpperThreshold = (PeriodEntry)tresD.value;
                                                                                        }
                                                                                        catch { }
                                                                                    }
                                                                                    break;
                                                                                case "0x8181C7A03804":
                                                                                    if (tresD.ValueIsValid)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            ap.rDef_Threashold.LowerThreshold = (PeriodEntry)tresD.value;
                                                                                        }
                                                                                        catch { }
                                                                                    }
                                                                                    break;
                                                                                case "0x8181C7A03805":
                                                                                    if (tresD.ValueIsValid)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            ap.rDef_Threashold.Condition = UInt32.Parse(tresD.value.ToString());
                                                                                        }
                                                                                        catch { }
                                                                                    }
                                                                                    break;
                                                                            }
                                                                        }
                                                                        ap.RuleType = RuleDefinition.eRuleType.Threshold;
                                                                    }
                                                                } break;
                                                            // Signal-input block: server id, object name and
                                                            // edge value, each taken only when valid; a
                                                            // non-numeric edge value is skipped by the inner
                                                            // try.
                                                            case "0x8181C7A039FF":
                                                                {
                                                                    if (ao.ValueIsValid)
                                                                    {
                                                                        foreach (ObisObj sigI in ((ObisList)ao.value).ElementList.Values)
                                                                        {
                                                                            switch (sigI.path.obisNr)
                                                                            {
                                                                                case "0x8181C7A03901":
                                                                                    if (sigI.ValueIsValid)
                                                                                    {
                                                                                        ap.rDef_SignalInput.ServerId = sigI.value.ToString();
                                                                                    }
                                                                                    break;
                                                                                case "0x8181C7A03902":
                                                                                    if (sigI.ValueIsValid)
                                                                                    {
                                                                                        ap.rDef_SignalInput.ObjName = sigI.value.ToString();
                                                                                    }
                                                                                    break;
                                                                                case "0x8181C7A03903":
                                                                                    if (sigI.ValueIsValid)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            ap.rDef_SignalInput.Flank_StateOfArt = UInt32.Parse(sigI.value.ToString());
                                                                                        }
                                                                                        catch { }
                                                                                    }
                                                                                    break;
                                                                            }

                                                                        }
                                                                        ap.RuleType = RuleDefinition.eRuleType.Signalinput;
                                                                    }
                                                                } break;
                                                            default:
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Reached only when every rule, action and definition
                                            // was handled without an exception.
                                            read3Pending = true;
                                        }
                                    }
                                    catch { }
                                    break;
                                // Stage 3 response: fills the start time, single-action flag,
                                // day-program keys and tariffs of every season program, looked up
                                // under "rule;season".
                                case eResponseState.READING3:
                                    this.watchdog.EnableWatchdog(CtrlStateSwitchingRule.WatchdogTimerValue_Reading);
                                    try
                                    {
                                        bool parseSuccess = false;
                                        parseSuccess = ParserObj.ParseWithSearchList(mjResponse.XSmlResDoc, RequestTID_ref, true);
                                        if (parseSuccess)
                                        {
                                            this.TW_REF.SetStatus(UCtrlPage.eState.READY);
                                            foreach (RuleParameters rp in this.ListOfRules.Values)
                                            {
                                                foreach (SeasonProgramm spr in rp.SeasonProgList.Values)
                                                {
                                                    // Example: rule "A" and season "B" are looked up as
                                                    // "A;B".
                                                    String obisSearch = rp.Obis_Id + ";" + spr.Obis_Id;
                                                    if (ParserObj.result.searchList.Entry[obisSearch].type != "EMPTY" && ParserObj.result.searchList.Entry[obisSearch].type != "ATTENTION")
                                                    {
                                                        foreach (ObisObj ob in ((ObisList)ParserObj.result.searchList.Entry[obisSearch].value).ElementList.Values)
                                                        {
                                                            switch (ob.path.obisNr)
                                                            {
                                                                // The start time is parsed from the value's text
                                                                // with UInt32.Parse.
                                                                case "0x8181C7A004FF":
                                                                    {
                                                                        if (ob.ValueIsValid)
                                                                        {
                                                                            UInt32 zeitpunkt = UInt32.Parse(ob.value.ToString());
                                                                            spr.Startzeitpunkt = zeitpunkt;
                                                                        }
                                                                    } break;
                                                                case "0x8181C7A005FF":
                                                                    {
                                                                        if (ob.ValueIsValid)
                                                                        {
                                                                            if (ob.value.ToString() == "True")
                                                                            {
                                                                                spr.Einzelaktion = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                spr.Einzelaktion = false;
                                                                            }
                                                                        }
                                                                    } break;
                                                                // Day programs: only keys are stored, then counters
                                                                // are refreshed; stage 4 reads their contents.
                                                                case "0x8181C7A006FF":
                                                                    {
                                                                        if (ob.ValueIsValid)
                                                                        {
                                                                            foreach (ObisObj subRAL in ((ObisList)ob.value).ElementList.Values)
                                                                            {
                                                                                int IDneu = -1;
                                                                                try
                                                                                {
                                                                                    String ObisTempNr = subRAL.path.obisNr;
                                                                                    String temp = ObisTempNr.Substring(ObisTempNr.Length - 2, 2);
                                                                                    IDneu = Converter.HexStringToSInt(temp);
                                                                                }
                                                                                catch { }
                                                                                Tagesprogramm tp = new Tagesprogramm();
                                                                                tp.index = IDneu;
                                                                                tp.Obis_Id = subRAL.path.obisNr;
                                                                                spr.TagesprogrammListe.Add(subRAL.path.obisNr, tp);
                                                                            }
                                                                            spr.countTagesprogrammListe();
                                                                        }
                                                                    } break;
                                                                // Tariffs: each child holds a tariff number and a
                                                                // price. The price is cast to PeriodEntry; a value
                                                                // of another type throws and ends stage-3 handling.
                                                                case "0x8181C7A007FF":
                                                                    {
                                                                        if (ob.ValueIsValid)
                                                                        {
                                                                            foreach (ObisObj subRAL in ((ObisList)ob.value).ElementList.Values)
                                                                            {
                                                                                int IDneu = -1;
                                                                                try
                                                                                {
                                                                                    String ObisTempNr = subRAL.path.obisNr;
                                                                                    String temp = ObisTempNr.Substring(ObisTempNr.Length - 2, 2);
                                                                                    IDneu = Converter.HexStringToSInt(temp);
                                                                                }
                                                                                catch { }
                                                                                TarifPreisKombination tp = new TarifPreisKombination();
                                                                                tp.index = IDneu;
                                                                                tp.Obis_Id = subRAL.path.obisNr;
                                                                                foreach (ObisObj addObj in ((ObisList)subRAL.value).ElementList.Values)
                                                                                {
                                                                                    switch (addObj.path.obisNr)
                                                                                    {
                                                                                        case "0x8181C7A008FF":
                                                                                            tp.Tarifnummer = addObj.value.ToString();
                                                                                            break;
                                                                                        case "0x8181C7A009FF":
                                                                                            {
                                                                                                tp.Preis = (PeriodEntry)addObj.value;
                                                                                            } break;
                                                                                    }
                                                                                }
                                                                                spr.TarifPreisListe.Add(subRAL.path.obisNr, tp);
                                                                            }
                                                                            spr.countTarifPreisListe();
                                                                        }
                                                                    } break;
                                                                default:
                                                                    break;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        spr.Attention = ParserObj.result.searchList.Entry[obisSearch].type;
                                                    }
                                                }
                                            }
                                            // Set only after all rules were handled, so the
                                            // stage-4 request goes out once, after the loop.
                                            read4Pending = true;
                                        }
                                    }
                                    catch { }
                                    break;
                                // Stage 4 response: fills the rule-action lists and day
                                // definitions of every day program, looked up under
                                // "rule;season;day". A successful parse ends the read phase.
                                case eResponseState.READING4:
                                    this.watchdog.EnableWatchdog(CtrlStateSwitchingRule.WatchdogTimerValue_Reading);
                                    try
                                    {
                                        bool parseSuccess = false;
                                        parseSuccess = ParserObj.ParseWithSearchList(mjResponse.XSmlResDoc, RequestTID_ref, true);
                                        if (parseSuccess)
                                        {
                                            this.TW_REF.SetStatus(UCtrlPage.eState.READY);
                                            foreach (RuleParameters rp in this.ListOfRules.Values)
                                            {
                                                foreach (SeasonProgramm spr in rp.SeasonProgList.Values)
                                                {
                                                    foreach (Tagesprogramm tp in spr.TagesprogrammListe.Values)
                                                    {
                                                        // Example: "A;B;C" for rule A, season B and day C.
                                                        String obisSearch = rp.Obis_Id + ";" + spr.Obis_Id + ";" + tp.Obis_Id;
                                                        if (ParserObj.result.searchList.Entry[obisSearch].type != "EMPTY" && ParserObj.result.searchList.Entry[obisSearch].type != "ATTENTION")
                                                        {
                                                            foreach (ObisObj ob in ((ObisList)ParserObj.result.searchList.Entry[obisSearch].value).ElementList.Values)
                                                            {
                                                                switch (ob.path.obisNr)
                                                                {
                                                                    // Rule-action lists: each list gets its rule
                                                                    // reference when valid and its valid actions, with
                                                                    // each action's value stored as AktionId.
                                                                    case "0x8181C7A00AFF":
                                                                        {
                                                                            foreach (ObisObj ral in ((ObisList)ob.value).ElementList.Values)
                                                                            {
                                                                                int IDneu = -1;
                                                                                try
                                                                                {
                                                                                    String ObisTempNr = ral.path.obisNr;
                                                                                    String temp = ObisTempNr.Substring(ObisTempNr.Length - 2, 2);
                                                                                    IDneu = Converter.HexStringToSInt(temp);
                                                                                }
                                                                                catch { }
                                                                                RegelUndAktionslisten rual = new RegelUndAktionslisten();
                                                                                rual.index = IDneu;
                                                                                rual.Obis_Id = ral.path.obisNr;
                                                                                foreach (ObisObj ralValue in ((ObisList)ral.value).ElementList.Values)
                                                                                {
                                                                                    switch (ralValue.path.obisNr)
                                                                                    {
                                                                                        case "0x8181C7A013FF": //Regel Definition
                                                                                            {
                                                                                                if (ralValue.ValueIsValid)
                                                                                                    rual.Regel = ralValue.value.ToString();
                                                                                            } break;
                                                                                        case "0x8181C7A014FF":
                                                                                            {
                                                                                                foreach (ObisObj aktion in ((ObisList)ralValue.value).ElementList.Values)
                                                                                                {
                                                                                                    if (aktion.ValueIsValid)
                                                                                                    {
                                                                                                        IDneu = -1;
                                                                                                        try
                                                                                                        {
                                                                                                            String ObisTempNr = aktion.path.obisNr;
                                                                                                            String temp = ObisTempNr.Substring(ObisTempNr.Length - 2, 2);
                                                                                                            IDneu = Converter.HexStringToSInt(temp);
                                                                                                        }
                                                                                                        catch { }
                                                                                                        RegelAktion ra = new RegelAktion();
                                                                                                        ra.index = IDneu;
                                                                                                        ra.Obis_Id = aktion.path.obisNr;
                                                                                                        ra.AktionId = aktion.value.ToString();
                                                                                                        rual.ListeAktionen.Add(aktion.path.obisNr, ra);
                                                                                                    }
                                                                                                }
                                                                                            } break;

                                                                                        default:
                                                                                            break;
                                                                                    }
                                                                                }
                                                                                tp.ListeRegelnAktionen.Add(ral.path.obisNr, rual);
                                                                            }
                                                                        } break;
                                                                    // Day definition: the priority, plus whichever of
                                                                    // weekday mask, fixed date or reference data is
                                                                    // present; the last one handled sets DefinitionType.
                                                                    case "0x8181C7A00BFF":
                                                                        {
                                                                            foreach (ObisObj tpDefinition in ((ObisList)ob.value).ElementList.Values)
                                                                            {
                                                                                switch (tpDefinition.path.obisNr)
                                                                                {
                                                                                    case "0x8181C7A00CFF":
                                                                                        {
                                                                                            if (tpDefinition.ValueIsValid)
                                                                                                tp.TagesPrio = UInt32.Parse(tpDefinition.value.ToString());
                                                                                        } break;
                                                                                    case "0x8181C7A00DFF":
                                                                                        tp.DefinitionType = tpDefinition.path.obisNr;
                                                                                        tp.WochenTag.Bitcoding = UInt32.Parse(tpDefinition.value.ToString());
                                                                                        break;
                                                                                    case "0x8181C7A00EFF":
                                                                                        tp.DefinitionType = tpDefinition.path.obisNr;
                                                                                        tp.Datum.value = UInt32.Parse(tpDefinition.value.ToString());
                                                                                        tp.Datum.subtype = tpDefinition.subtype;
                                                                                        break;
                                                                                    // Reference data: an offset and a nested block with
                                                                                    // meaning and month mask.
                                                                                    case "0x8181C7A00FFF": //ReferenceData
                                                                                        tp.DefinitionType = tpDefinition.path.obisNr;
                                                                                        foreach (ObisObj rdefName in ((ObisList)tpDefinition.value).ElementList.Values)
                                                                                        {
                                                                                            switch (rdefName.path.obisNr)
                                                                                            {
                                                                                                case "0x8181C7A010FF":
                                                                                                    {
                                                                                                        if (tpDefinition.ValueIsValid)
                                                                                                            tp.Referenz.Offset = Int32.Parse(rdefName.value.ToString());
                                                                                                    } break;
                                                                                                case "0x8181C7A011FF":
                                                                                                    {
                                                                                                        foreach (ObisObj rddDef in ((ObisList)rdefName.value).ElementList.Values)
                                                                                                        {
                                                                                                            switch (rddDef.path.obisNr)
                                                                                                            {
                                                                                                                case "0x8181C7A01101":
                                                                                                                    {
                                                                                                                        if (rddDef.ValueIsValid)
                                                                                                                            tp.Referenz.Referenz.Bedeutung = UInt32.Parse(rddDef.value.ToString());
                                                                                                                    } break;
                                                                                                                case "0x8181C7A01102":
                                                                                                                    {
                                                                                                                        tp.Referenz.Referenz.Zeitpunkt = UInt32.Parse(rddDef.value.ToString());
                                                                                                                    } break;
                                                                                                            }
                                                                                                        }
                                                                                                    } break;
                                                                                            }
                                                                                        } break;

                                                                                }
                                                                            }
                                                                        } break;
                                                                    default:
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            tp.Attention = ParserObj.result.searchList.Entry[obisSearch].type;
                                                        }
                                                    }
                                                }
                                            }
                                            this.TW_REF.SetStatus(UCtrlPage.eState.READY);
                                            // Triggers the move to SettingSwitchingRule after the
                                            // loop.
                                            successParsedWithProcessNN = true;
                                        }
                                    }
                                    catch { }
                                    break;
                                // Write response: parsed against the write search list, then
                                // TW_REF.CheckWriteResponse decides success. No try surrounds this
                                // case, so an exception falls to the outer catch and the Error
                                // stage.
                                case eResponseState.WRITING:
                                    this.watchdog.EnableWatchdog(CtrlStateSwitchingRule.WatchdogTimerValue_Writing);
                                    bool parseSuccessCC = false;
                                    // Called without the third argument the read stages pass. A
                                    // failed parse does nothing further here, leaving only the
                                    // armed writing watchdog.
                                    parseSuccessCC = ParserObj.ParseWithSearchList(mjResponse.XSmlResDoc, RequestTID_ref);
                                    if (parseSuccessCC)
                                    {
                                        bool writeSuccess = this.TW_REF.CheckWriteResponse(ParserObj);

                                        if (writeSuccess)
                                        {
                                            if (CommonTemplateProperties.CurrentDevice != null)
                                            {
                                                CommonTemplateProperties.CurrentDevice.StateSwitchingRule = Device.eStatus.OK;
                                                this.TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnSeasonPrg);
                                            }
                                            // Success: the device state becomes OK and control
                                            // passes to a new CtrlStateStart with a
                                            // GETSWITCHINGRULE message.
                                            Msg m1 = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
                                            this.context.CurrentState = new CtrlStateStart(this.TW_REF);
                                            context.Process(m1);
                                        }
                                        else
                                        {
                                            if (CommonTemplateProperties.CurrentDevice != null)
                                            {
                                                CommonTemplateProperties.CurrentDevice.StateSwitchingRule = Device.eStatus.NotOK;
                                                this.TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnSeasonPrg);
                                            }
                                            // Failure: the device becomes NotOK, and the Error
                                            // stage reports it on the next GETSWITCHINGRULE.
                                            this.StatusSwitchingRule = eStatusSwitchingRule.Error;
                                            Msg m1 = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
                                            this.context.Process(m1, 10);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Stage 3 or 4 is requested once, after all responses of the stage before have been parsed.
                        if (read3Pending) SaisonRules_read3();
                        // Within one device job only one of read3Pending and read4Pending can be
                        // set, because each comes from a different State and State does not change
                        // inside those cases.
                        if (read4Pending) SaisonRules_read4();
                        // Only after stage 4: template loading starts through the next
                        // GETSWITCHINGRULE.
                        if (successParsedWithProcessNN)
                        {
                            this.StatusSwitchingRule = eStatusSwitchingRule.SettingSwitchingRule;
                            Msg m1 = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
                            this.context.Process(m1, 10);
                        }
                        break;
                    #endregion
                    #region ErrorCodes
                    // A false response is accepted without action and returns true; the watchdog
                    // stays armed.
                    case eCommandID.COM_RES_FALSE:
                        break;
                    #endregion
                    #region Fehlerbehandlung
                    // Pause codes and unknown commands are declined with false and leave all state
                    // unchanged.
                    case eCommandID.COM_RES_PAUSE:
                    case eCommandID.COM_CTRLPROCESSSTART_PAUSE:
                    default:
                        retVal = false;
                        break;
                    #endregion
                }
            }
            catch
            {
                // Any exception not caught inside a case sets the Error stage and posts
                // GETSWITCHINGRULE, which reports the failure and hands over to CtrlStateStart.
                this.StatusSwitchingRule = eStatusSwitchingRule.Error;
                Msg m = new Msg(eCommandID.COM_CTRLPROCESS_GETSWITCHINGRULE);
                this.context.Process(m, 10);
            }
            return retVal;
        }
    }
}
