/*
 * Sends the season-rule model edited on this page to the device, and fills the rule-definition
 * grid and confirmation texts in German or English. DoWrite starts a fresh request TID list and
 * registers a search list for parsing the replies. It then collects one message job per changed
 * model section through getWriteReqMj and hands them to the wizard inside a single device job.
 * Each get…WriteReqMj method turns the IsNew, Edited and ToBeRemoved flags of one section into a
 * request document and adds the TIDs it gets back to the shared RequestTID_ref. Once all jobs
 * exist, getWriteReqMj drops removed items and resets the flags of the rest, before the job is
 * handed on. BuildSeasonProgrammObject and BuildTagesProgrammObject turn a season or day program
 * into a nested ObisObj tree whose node paths start from PathList templates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CommonData;
using MUCcontrol_DeviceHandler;
using System.Xml;
using System.IO;
using ProcessMonitor;

namespace MUCcontrol
{
    public partial class UC_SaisonRules : UCtrlPage
    {

        /// <summary>
        /// Sets the remove-confirmation texts for the chosen language, then re-translates every
        /// component on the page through CommonResources.refreshComponentLanguages.
        /// </summary>
        public override void switchToLanguage(string lanId)
        {
           
            // Only "EN" and "DE" change the confirmation texts; any other id keeps the previous
            // messageBox_Title and messageBox_Info, and the component refresh below still runs.
            switch (lanId)
            {
                case "EN":
                    messageBox_Title = "Are you sure?";
                    messageBox_Info = "Do you want to remove the selected record from this view?\n\nNote:\nThe record will be deleted, after you have pressed Apply.\n";
                    break;

                case "DE":
                    messageBox_Title = "Sind Sie sich sicher?";
                    messageBox_Info = "Wollen Sie den ausgewählten Datensatz aus dieser Ansicht entfernen?\n\nHinweis:\nDer Datensatz wird erst mit \"Übernehmen\" endgültig gelöscht.\n";
                    break;
            }
            
            //Translate all components which have a valid CommonData.Language.obj assigned to their attribute LanguageTag 
            //Components: Buttons, Labels, Checkboxes, GroupBoxes, Tabpages
            CommonResources.refreshComponentLanguages(this, null);
        }

        /// <summary>
        /// Rebuilds the rule-definition grid from ListOfRuleDefinitions, one row per definition not
        /// marked for removal, with columns index, kind, description and an edit label. If rdFocus
        /// is among the shown definitions, its row is selected and scrolled into view. The add and
        /// remove buttons are re-enabled according to that focus and to the row count.
        /// </summary>
        void fillRuleDefs(RuleDefinition rdFocus)
        {
            // rowFocus stays -1 when rdFocus is null or not among the listed definitions; in that
            // case nothing is selected and the remove button stays disabled.
            int rowFocus = -1, rowCurrent = -1;
            dataGridViewRuleDefinitions.Rows.Clear();
            // Both buttons are disabled up front, so every exit path starts from a known state
            // before the checks at the end re-enable them.
            buttonAddRule.Enabled = false; buttonRemoveRule.Enabled = false;

            foreach (RuleDefinition rd in ListOfRuleDefinitions.Values)
            {
                // Each definition is built inside its own try; an exception for one definition
                // skips only that one, and the loop continues with the next.
                try
                {
                    string rIndex = "", sAutomatik = "", sEintrag = "", sOperation = "";
                    // Definitions flagged ToBeRemoved are hidden from the grid, but they stay in
                    // ListOfRuleDefinitions until the write removes them on the device.
                    if (rd.Status.ToBeRemoved == false)
                    {
                        switch (rd.RuleType)
                        {
                            case RuleDefinition.eRuleType.Static:
                                // "DE" gives German texts; any other language id falls through to
                                // the English default.
                                switch (CurrentLanguageID)
                                {
                                    case "DE": 
                                        rIndex = "Regel-Index"; sAutomatik = "Statisches Ergebnis"; sEintrag = "Statisches Ergebnis der Regel: " + (rd.rDef_Static.StatisticResult ? "TRUE" : "FALSE"); sOperation = "Bearbeiten"; 
                                        break;
                                    default: 
                                        rIndex = "Rule index"; sAutomatik = "Static result"; sEintrag = "Static result of rule: " + (rd.rDef_Static.StatisticResult ? "TRUE" : "FALSE"); sOperation = "Edit"; 
                                        break;
                                }
                                break;
                            case RuleDefinition.eRuleType.Timed:
                                // Trigger and reset values are converted by
                                // Converter.UintUTCToDateTime and shown only as 24-hour clock
                                // time, so a rule from 06:00:00 to 22:30:00 shows "06:00:00 to
                                // 22:30:00" (or "bis" in German); the date part is dropped.
                                String triggerTime = Converter.UintUTCToDateTime(rd.rDef_Timed.TriggerTimeValue).ToString("HH:mm:ss");
                                String resetTime = Converter.UintUTCToDateTime((uint)rd.rDef_Timed.ResetTimeValue).ToString("HH:mm:ss");
                                switch (CurrentLanguageID)
                                {
                                    case "DE": rIndex = "Regel-Index"; sAutomatik = "Zeitbezug"; sEintrag = triggerTime + " bis " + resetTime; sOperation = "Bearbeiten"; break;
                                    default: rIndex = "Rule index"; sAutomatik = "Time reference"; sEintrag = triggerTime + " to " + resetTime; sOperation = "Edit"; break;
                                }
                                break;
                            case RuleDefinition.eRuleType.Signalinput:
                                switch (CurrentLanguageID)
                                {
                                    case "DE": 
                                        rIndex = "Regel-Index"; sAutomatik = "Signal-Eingang"; 
                                        // Flank_StateOfArt 1 to 4 map to rising edge, falling
                                        // edge, active state and inactive state; any other value
                                        // leaves the description empty.
                                        if (rd.rDef_SignalInput.Flank_StateOfArt == 1) sEintrag = "Steigende Flanke";
                                        else if (rd.rDef_SignalInput.Flank_StateOfArt == 2) sEintrag = "Fallende Flanke";
                                        else if (rd.rDef_SignalInput.Flank_StateOfArt == 3) sEintrag = "Eingangszustand \"aktiv\"";
                                        else if (rd.rDef_SignalInput.Flank_StateOfArt == 4) sEintrag = "Eingangszustand \"inaktiv\"";
                                        sOperation = "Bearbeiten"; 
                                        break;
                                    default: 
                                        rIndex = "Rule index"; sAutomatik = "Signal-Input";
                                        if (rd.rDef_SignalInput.Flank_StateOfArt == 1) sEintrag = "Rising edge";
                                        else if (rd.rDef_SignalInput.Flank_StateOfArt == 2) sEintrag = "Falling edge";
                                        else if (rd.rDef_SignalInput.Flank_StateOfArt == 3) sEintrag = "Input-state \"active\"";
                                        else if (rd.rDef_SignalInput.Flank_StateOfArt == 4) sEintrag = "Input-state \"inactive\"";
                                        sOperation = "Edit"; 
                                        break;
                                }
                                break;
                            case RuleDefinition.eRuleType.Threshold:	//Ifstatement
                                switch (CurrentLanguageID)
                                {
                                    case "DE":
                                        rIndex = "Regel-Index"; sAutomatik = "Schwelle";
                                        // Condition 0 to 4 select equal, greater, smaller,
                                        // greater-or-equal and smaller-or-equal against the upper
                                        // or lower threshold; any other value leaves the
                                        // description empty.
                                        if (rd.rDef_Threashold.Condition == 0)
                                            sEintrag = "Gleich oberer Schwelle";
                                        else if (rd.rDef_Threashold.Condition == 1)
                                            sEintrag = "Größer oberer Schwelle";
                                        else if (rd.rDef_Threashold.Condition == 2)
                                            sEintrag = "Kleiner unterer Schwelle";
                                        else if (rd.rDef_Threashold.Condition == 3)
                                            sEintrag = "Gr.-gleich oberer Schwelle";
                                        else if (rd.rDef_Threashold.Condition == 4)
                                            sEintrag = "Kl.-gleich unterer Schwelle";
                                        sOperation = "Bearbeiten";
                                        break;
                                    default:
                                        rIndex = "Rule index"; sAutomatik = "Threshold";
                                        if (rd.rDef_Threashold.Condition == 0)
                                            sEintrag = "Equal to upper threshold";
                                        else if (rd.rDef_Threashold.Condition == 1)
                                            sEintrag = "Larger than upper threshold";
                                        else if (rd.rDef_Threashold.Condition == 2)
                                            sEintrag = "Smaller than lower threshold";
                                        else if (rd.rDef_Threashold.Condition == 3)
                                            sEintrag = "Greater or equal to upper threshold";
                                        else if (rd.rDef_Threashold.Condition == 4)
                                            sEintrag = "Smaller or equal to lower threshold";
                                        sOperation = "Edit";
                                        break;
                                }
                                break;
                        }
                        // Tag holds the same text as the row as one string; for example, a timed
                        // rule with index 3 in English gives "Rule index 3: Time reference -
                        // 06:00:00 to 22:30:00".
                        rd.Tag = rIndex + " " + rd.index + ": " + sAutomatik + " - " + sEintrag;
                        // Rows.Add returns the index of the new row, which is kept so the focus
                        // definition can be selected after the loop.
                        rowCurrent = dataGridViewRuleDefinitions.Rows.Add(rd.index, sAutomatik, sEintrag, sOperation);
                    }
                    if (rd == rdFocus)
                        rowFocus = rowCurrent;

                }
                catch { }
            }
            // Adding rows can select one by default, so selection is cleared first; only the focus
            // row, if any, ends up selected.
            dataGridViewRuleDefinitions.ClearSelection();
            if (rowFocus >= 0)
            {
                dataGridViewRuleDefinitions.Rows[rowFocus].Selected = true;
                dataGridViewRuleDefinitions.FirstDisplayedScrollingRowIndex = rowFocus;
                // Removal is offered only when a definition is selected.
                buttonRemoveRule.Enabled = true;
            }
            // Rows are sorted ascending by the first column, which holds rd.index.
            dataGridViewRuleDefinitions.Sort(dataGridViewRuleDefinitions.Columns[0], ListSortDirection.Ascending);
            // New rules may be added only while fewer than 254 rows are shown: with 253 rows the
            // add button is enabled, and with 254 it is disabled.
            if (dataGridViewRuleDefinitions.RowCount < 254) buttonAddRule.Enabled = true;
            else buttonAddRule.Enabled = false;
        }

        /**************** TEST-FUNKTION FÜR ADD OF MULTIPLE PROFILES *************************/
        public void SaisonRules_write_test()
        {
            
        }

        /// <summary>
        /// Replaces the request TID list with an empty one, so that TIDs from an earlier request no
        /// longer reach the TID list used for later requests.
        /// </summary>
        public void resetTIDList()
        {
            RequestTID_ref = new TID_List();
        }

        #region WRITE
        /// <summary>
        /// Builds and dispatches one device write job that holds every pending change. The search
        /// list is set up before getWriteReqMj runs, so it is built from the same model state, with
        /// removed items and change flags still present, as the request documents are.
        /// </summary>
        public void DoWrite()
        {
            //Build Request
            RequestTID_ref = new TID_List();

            //build SearchList für die zu TID-Antworten zugehörige ObisListe - die wird in GetData_Response_EventHandler nachlauf-geparst
            setWriteSearchList();

            // The Msg carries the write command and a back-reference to this page, so the reply
            // can be routed to it.
            Msg MsgClassObj = new Msg(CommonData.eCommandID.WMCMD_WRITE_LIST);
            MsgClassObj.userCtrlPage = this;
            // The job id is the page id plus "W", and "W" marks it as a write job.
            DeviceJob DeviceReadListJob = new DeviceJob(this.pageID + "W", "W", this);
            DeviceReadListJob.RootMsgReference = MsgClassObj; //A new deviceMessage object which contains all other jobs

            // If the connection drops while the job runs, the device handler is told to reconnect
            // rather than give up.
            DeviceReadListJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.reconnect;

            // getWriteReqMj also removes items marked for removal from the local model and resets
            // all change flags, even when it returns no jobs.
            List<MsgJob> ReqMsgJobs = getWriteReqMj();
            // When nothing has changed, no message is sent and the page keeps its current state
            // and editable input.
            if (ReqMsgJobs.Count > 0)
            {
                //Füge alle MsgJobs in Job ein
                foreach (MsgJob mj in ReqMsgJobs)
                {
                    Wizard.PrettyPrintXML(mj.XSmlReqDoc, Encoding.Unicode);
                    DeviceReadListJob.addMsgJob(mj);
                }

                //Starte Job
                MsgClassObj.deviceJob = DeviceReadListJob; //deviceMessage object contains DeviceJob object
                // Input is locked and the state set to WRITING before the message leaves, so the
                // model cannot be edited while the job is in progress.
                setWritingState();
                onUCtrlPageToWizard(MsgClassObj); //Send message to Wizard-Main which passes the message to MUC-Contoller for handling   
            }
        }
        
        /// <summary>
        /// Starts a write of all pending changes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DoWrite();
        }

        /// <summary>
        /// Disables all input, sets the response state to WRITING and shows the page status as a
        /// warning until the write is answered.
        /// </summary>
        public void setWritingState()
        {
            InputEnable(false);
            State = eResponseState.WRITING;
            this.Status = eState.clWarning;
        }

        /// <summary>
        /// Registers with the parser the search entries for every section that can be written.
        /// Sections are added in the same order in which getWriteReqMj builds its jobs: actions,
        /// rule definitions, rule parameters, then per rule its server ids, season programs, day
        /// programs and rule-action lists.
        /// </summary>
        public void setWriteSearchList()
        {
            SearchList SearchObj = new SearchList();
            // Each Build… call receives the SearchList built so far and returns it extended, so
            // the reassignment chains all sections into one list.
            SearchObj = ParserObj.BuildWriteAktionenDefinitionSearchList(ListOfActions, SearchObj);
            SearchObj = ParserObj.BuildWriteRegelDefinitionenSearchList(ListOfRuleDefinitions, SearchObj);
            SearchObj = ParserObj.BuildWriteRuleParamsSearchList(ListOfRules, SearchObj);
            foreach (RuleParameters rp in ListOfRules.Values)
            {
                SearchObj = ParserObj.BuildWriteSrvIdListSearchList(rp, SearchObj);
            }
            foreach (RuleParameters rp in ListOfRules.Values)
            {
                SearchObj = ParserObj.BuildWriteSeasonprogSearchList(rp, SearchObj);
            }
            foreach (RuleParameters rp in ListOfRules.Values)
            {
                SearchObj = ParserObj.BuildWriteTagesprogSearchList(rp, SearchObj);
            }
            foreach (RuleParameters rp in ListOfRules.Values)
            {
                SearchObj = ParserObj.BuildWriteRegelAktionenListeSearchList(rp, SearchObj);
            }
            // The combined list is stored in the parser only after all sections have been added.
            ParserObj.SetSearchList(SearchObj);
        }

        //-------------------------------------------------------------------
        //-------------  BUILD MSGJOB FOR WRITING -------------------
        //-------------------------------------------------------------------
        MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            // Wraps a request document in a message job with an id from
            // CommonResources.GenerateId(6); the caller passes the TID list that the job uses to
            // match replies.
            MsgJob MyMsgJob = new MsgJob(CommonResources.GenerateId(6), this, RequestTIDs);
            MyMsgJob.XSmlReqDoc = doc;
            return MyMsgJob;
        }


        // Daten holen, die zum Schreiben in Baum einprogrammiert und zur Anzeige über Filter auswählbar sein sollen
        public List<MsgJob> getWriteReqMj()
        {
            // Builds the jobs in a fixed order: actions, rule definitions and the rule list first,
            // then for each rule its server id list, its season programs, each day program and
            // each rule-action list. Only sections with something to write add a job, because the
            // builders return null otherwise.
            List<MsgJob> ret = new List<MsgJob>();

            MsgJob m;

            m = getAktionenDefinitionWriteReqMj();
            if (m != null) ret.Add(m);

            m = getRegelDefinitionenWriteReqMj();
            if (m != null) ret.Add(m);

            m = getRuleListWriteReqMj();
            if (m != null) ret.Add(m);

            // Each section type runs its own full pass over all rules, so all jobs of one type
            // come before any job of the next type.
            foreach (RuleParameters rp in ListOfRules.Values)
            {
                m = getSrvIdListWriteReqMj(rp);
                if (m != null) ret.Add(m);
            }

            foreach (RuleParameters rp in ListOfRules.Values)
            {
                m = getSeasonprogWriteReqMj(rp);
                if (m != null) ret.Add(m);
            }

            foreach (RuleParameters rp in ListOfRules.Values)
            {
                foreach (SeasonProgramm sprog in rp.SeasonProgList.Values)
                {
                    // Day programs are addressed by the rule's Obis_Id plus the season program,
                    // because the day-program builder needs both parent ids.
                    m = getTagesprogWriteReqMj(rp.Obis_Id, sprog);
                    if (m != null) ret.Add(m);
                }
            }

            foreach (RuleParameters rp in ListOfRules.Values)
            {
                foreach (SeasonProgramm sprog in rp.SeasonProgList.Values)
                {
                    foreach (Tagesprogramm tprog in sprog.TagesprogrammListe.Values)
                    {
                        m = getRegelAktionenListeWriteReqMj(rp.Obis_Id, sprog.Obis_Id, tprog);
                        if (m != null) ret.Add(m);
                    }
                }
            }

            // Runs only after every job has been built, since the builders read the IsNew, Edited
            // and ToBeRemoved flags that this pass clears. Each level is walked over a ToList
            // copy, so removing entries does not change the sequence being enumerated.
            foreach (RuleParameters rp in ListOfRules.Values.ToList())
            {
                // A removed rule is dropped from ListOfRules; its child collections below are
                // still walked, but only through the rule object still held by rp.
                if (rp.Status.ToBeRemoved)
                    ListOfRules.Remove(rp.Obis_Id);
                else rp.Status.Reset();
                foreach (RuleSetServerId rssi in rp.ServerIdList.Values.ToList())
                {
                    if (rssi.Status.ToBeRemoved)
                        rp.ServerIdList.Remove(rssi.Obis_Id);
                    else rssi.Status.Reset();
                }
                foreach (SeasonProgramm sp in rp.SeasonProgList.Values.ToList())
                {
                    // The same rule holds at each nesting level: entries marked for removal are
                    // deleted from their parent collection, and all others get their change flags
                    // reset so the next write sends only new edits.
                    if (sp.Status.ToBeRemoved)
                        rp.SeasonProgList.Remove(sp.Obis_Id);
                    else
                        sp.Status.Reset();
                    foreach (TarifPreisKombination tps in sp.TarifPreisListe.Values.ToList())
                    {
                        if (tps.Status.ToBeRemoved)
                            sp.TarifPreisListe.Remove(tps.Obis_Id);
                        else tps.Status.Reset();
                    }
                    foreach (Tagesprogramm tp in sp.TagesprogrammListe.Values.ToList())
                    {
                        if (tp.Status.ToBeRemoved)
                            sp.TagesprogrammListe.Remove(tp.Obis_Id);
                        else tp.Status.Reset();
                        foreach (RegelUndAktionslisten rsi in tp.ListeRegelnAktionen.Values.ToList())
                        {
                            if (rsi.Status.ToBeRemoved)
                                tp.ListeRegelnAktionen.Remove(rsi.Obis_Id);
                            else rsi.Status.Reset();
                            foreach (RegelAktion ra in rsi.ListeAktionen.Values.ToList())
                            {
                                if (ra.Status.ToBeRemoved)
                                    rsi.ListeAktionen.Remove(ra.Obis_Id);
                                else ra.Status.Reset();
                            }
                        }
                    }
                }
            }

            return ret;
        }

        //-------------------------------------------------------------------
        //-------------  BUILD WRITE REQUEST - RULEPARAMETER ----------------
        //-------------------------------------------------------------------
        public MsgJob getRuleListWriteReqMj()
        {
            // Collects rule-parameter changes for one write request: new or edited rules become
            // name/value pairs keyed by Obis_Id with their Freitext, and removed rules become
            // numeric ids. Returns null when no rule changed.
            RequestGenerator Rgen = new RequestGenerator();
            XmlDocument doc = null;
            TID_List TIDs;
            Value_List val_list = new Value_List();
            List<int> ids = new List<int>();
            ObisObj TMP = null;
            bool anythingToWrite = false;

            //get TID and update global TID_List

            // write RequestTIDs for writing to values
            foreach (RuleParameters rp in ListOfRules.Values)
            {
                // ListOfRules entries are removed by Obis_Id, so the Obis_Id keys added here are
                // distinct within one call.
                if (rp.Status.IsNew || rp.Status.Edited)
                {
                    NameValue nv = new NameValue();
                    nv.FriendlyName = rp.Obis_Id;
                    nv.Value = rp.Freitext.ToString();
                    val_list.Values.Add(nv.FriendlyName, nv);
                    anythingToWrite = true;
                }
                // A rule that was never written to the device has nothing to delete there, so only
                // rules not flagged IsNew produce a delete id.
                if (rp.Status.ToBeRemoved && !rp.Status.IsNew) // don't delete objects which haven't been created yet
                {
                    // The fixed prefix is stripped from Obis_Id and the remaining hex digits are
                    // converted by Converter.HexStringToSInt into the numeric id that the delete
                    // request expects.
                    ids.Add(Converter.HexStringToSInt(rp.Obis_Id.Replace("0x8181C7A001", "")));
                    anythingToWrite = true;
                }
            }

            if (anythingToWrite)
            {
                // The generator returns the request document and, through out TIDs, the TIDs it
                // assigned to the request.
                doc = Rgen.Build_RuleParams_Write_Request(val_list, TMP, ids, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TIDs);

                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                // The TIDs are added to the page-wide RequestTID_ref, so replies to every job in
                // this write can be looked up through one list.
                foreach (string key in TIDs.Requests.Keys)
                {
                    NameToTID value = TIDs.Requests[key];
                    this.RequestTID_ref.Requests.Add(key, value);
                }

                // The job gets the shared RequestTID_ref rather than the TIDs of this request
                // alone.
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            // null tells getWriteReqMj to add no job for this section.
            return null;
        }

        /// <summary>
        /// Builds the write request for the server id list of one rule. It works like
        /// getRuleListWriteReqMj: new or edited entries send their ServerId under their Obis_Id,
        /// existing entries marked for removal send a numeric id, and the result is null when
        /// nothing changed. A rule whose ServerIdList is null produces no job.
        /// </summary>
        public MsgJob getSrvIdListWriteReqMj(RuleParameters rp)
        {
            RequestGenerator Rgen = new RequestGenerator();
            XmlDocument doc = null;
            TID_List TIDs;
            Value_List val_list = new Value_List();
            List<int> ids = new List<int>();
            ObisObj TMP = null;
            bool anythingToWrite = false;

            //get TID and update global TID_List

            // write RequestTIDs for writing to values
            if (rp.ServerIdList != null)
            {
                // The IsNew and Edited check runs independently of the removal check; only entries
                // not flagged IsNew can produce a delete id.
                foreach (RuleSetServerId rssi in rp.ServerIdList.Values)
                {
                    if (rssi.Status.IsNew || rssi.Status.Edited)
                    {
                        NameValue nv = new NameValue();
                        nv.FriendlyName = rssi.Obis_Id;
                        nv.Value = rssi.ServerId;
                        val_list.Values.Add(nv.FriendlyName, nv);
                        anythingToWrite = true;
                    }
                    if (rssi.Status.ToBeRemoved && !rssi.Status.IsNew)
                    {
                        // The server-id prefix is stripped before the remaining hex digits are
                        // converted, in the same way as for rule ids.
                        ids.Add(Converter.HexStringToSInt(rssi.Obis_Id.Replace("0x8181C7A002", "")));
                        anythingToWrite = true;
                    }
                }
            }

            if (anythingToWrite)
            {
                // Unlike the rule-list request, this request also takes the rule's Obis_Id, which
                // places the list under that rule.
                doc = Rgen.Build_SrvIdList_Write_Request(rp.Obis_Id, val_list, TMP, ids, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TIDs);

                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                foreach (string key in TIDs.Requests.Keys)
                {
                    NameToTID value = TIDs.Requests[key];
                    this.RequestTID_ref.Requests.Add(key, value);
                }

                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            return null;
        }

        /// <summary>
        /// Builds the ObisObj tree for one season program of a rule. The tree has three children:
        /// the start time, the single-action flag and a tariff list. Leaf paths take path2 from the
        /// rule id and path1 from the season program id, while the root's path has obisNr set to
        /// the season program and path1 to the rule.
        /// </summary>
        public ObisObj BuildSeasonProgrammObject(String RuleObis_ID, SeasonProgramm sprog)
        {
            ObisObj sprog_obj = new ObisObj();
            ObisList TopList = new ObisList();

            ObisObj start_time_obj = new ObisObj();
            start_time_obj.FriendlyName = "Rules_Saison_Startzeitpunkt";
            start_time_obj.subtype = "2";
            // Each path starts from a Copy() of the PathList template for the friendly name, and
            // then the program-specific path1 and path2 are set on it.
            SearchPath start_time_path = PathList.Path[start_time_obj.FriendlyName].Copy();
            start_time_path.path2 = RuleObis_ID;
            start_time_path.path1 = sprog.Obis_Id;
            start_time_obj.path = start_time_path;
            start_time_obj.type = start_time_path.type;
            start_time_obj.value = sprog.Startzeitpunkt.ToString();
            start_time_obj.HasChildNodes = false;
            start_time_obj.ValueIsValid = true;

            ObisObj aktion_obj = new ObisObj();
            aktion_obj.FriendlyName = "Rules_Saison_Einzelaktion";
            SearchPath aktion_path = PathList.Path[aktion_obj.FriendlyName].Copy();
            aktion_path.path2 = RuleObis_ID;
            aktion_path.path1 = sprog.Obis_Id;
            aktion_obj.path = aktion_path;
            aktion_obj.type = aktion_path.type;
            // The bool is sent as the text "True" or "False".
            if (sprog.Einzelaktion) aktion_obj.value = "True";
            else aktion_obj.value = "False";
            aktion_obj.HasChildNodes = false;
            aktion_obj.ValueIsValid = true;

            ObisList preis_list = new ObisList();

            foreach (TarifPreisKombination tpk in sprog.TarifPreisListe.Values)
            {
                // Only new or edited tariff/price pairs are included; unchanged pairs are left out
                // of the tariff list, and if none changed the list is sent empty.
                if (tpk.Status.IsNew || tpk.Status.Edited)
                {
                    ObisList MidList = new ObisList();
                    ObisObj tarif_obj = new ObisObj();
                    tarif_obj.FriendlyName = "Rules_Saison_Tarifnummer";
                    SearchPath tarif_path = PathList.Path[tarif_obj.FriendlyName].Copy();
                    tarif_path.path2 = RuleObis_ID;
                    tarif_path.path1 = sprog.Obis_Id;
                    tarif_obj.path = tarif_path;
                    tarif_obj.type = tarif_path.type;
                    tarif_obj.value = tpk.Tarifnummer;
                    tarif_obj.HasChildNodes = false;
                    tarif_obj.ValueIsValid = true;

                    // The price is sent with subtype "10", while the start time above uses subtype
                    // "2".
                    ObisObj preis_obj = new ObisObj();
                    preis_obj.FriendlyName = "Rules_Saison_Preis";
                    preis_obj.subtype = "10";
                    SearchPath preis_path = PathList.Path[preis_obj.FriendlyName].Copy();
                    preis_path.path2 = RuleObis_ID;
                    preis_path.path1 = sprog.Obis_Id;
                    preis_obj.path = preis_path;
                    preis_obj.type = preis_path.type;
                    preis_obj.value = tpk.Preis;
                    preis_obj.HasChildNodes = false;
                    preis_obj.ValueIsValid = true;
                    
                    MidList.ElementList.Add(tarif_obj.FriendlyName, tarif_obj);
                    MidList.ElementList.Add(preis_obj.FriendlyName, preis_obj);

                    // Each pair becomes a "data" node named after its own Obis_Id, which holds the
                    // tariff number and price as children, under the same rule and season program
                    // path.
                    ObisObj preis_kombination_obj = new ObisObj();
                    preis_kombination_obj.FriendlyName = tpk.Obis_Id;
                    SearchPath preis_kombination_path = new SearchPath();
                    preis_kombination_path.obisNr = tpk.Obis_Id;
                    preis_kombination_path.type = "data";
                    preis_kombination_path.path2 = RuleObis_ID;
                    preis_kombination_path.path1 = sprog.Obis_Id;
                    preis_kombination_obj.path = preis_kombination_path;
                    preis_kombination_obj.type = preis_kombination_path.type;
                    preis_kombination_obj.value = MidList;
                    preis_kombination_obj.HasChildNodes = true;
                    preis_kombination_obj.ValueIsValid = true;

                    preis_list.ElementList.Add(preis_kombination_obj.FriendlyName, preis_kombination_obj);
                }
            }

            ObisObj preis_list_obj = new ObisObj();
            preis_list_obj.FriendlyName = "Rules_Saison_Liste_Tarife";
            SearchPath preis_list_path = PathList.Path[preis_list_obj.FriendlyName].Copy();
            preis_list_path.path2 = RuleObis_ID;
            preis_list_path.path1 = sprog.Obis_Id;
            preis_list_obj.path = preis_list_path;
            preis_list_obj.type = preis_list_path.type;
            preis_list_obj.value = preis_list;
            preis_list_obj.HasChildNodes = true;
            preis_list_obj.ValueIsValid = true;

            TopList.ElementList.Add(start_time_obj.FriendlyName, start_time_obj);
            TopList.ElementList.Add(aktion_obj.FriendlyName, aktion_obj);
            TopList.ElementList.Add(preis_list_obj.FriendlyName, preis_list_obj);

            // The root path points at the season program, with the rule as its parent; the child
            // paths above supply path2 as well.
            SearchPath r = new SearchPath();
            r.obisNr = sprog.Obis_Id;
            r.path1 = RuleObis_ID;

            sprog_obj.path = r;
            sprog_obj.value = TopList;
            // The friendly name joins both ids, so rule "R" with season program "S" gives "SPR;S".
            sprog_obj.FriendlyName = "SP" + RuleObis_ID + ";" + sprog.Obis_Id;
            sprog_obj.HasChildNodes = true;
            sprog_obj.ValueIsValid = true;
            
            return sprog_obj;

        }

        /// <summary>
        /// Builds the ObisObj tree for one day program. The tree holds a single definition node,
        /// which contains the day priority and, depending on DefinitionType, a weekday, date or
        /// offset/reference part. The root's path sets obisNr to the day program, path1 to the
        /// season program and path2 to the rule.
        /// </summary>
        public ObisObj BuildTagesProgrammObject(String RuleObis_ID, String SeasonProgObis_ID, Tagesprogramm tprog)
        {
            ObisObj tprog_obj = new ObisObj();
            ObisList TopList = new ObisList();

            ObisList DefinitionList = new ObisList();

            ObisObj tagesPrio_obj = new ObisObj();
            tagesPrio_obj.FriendlyName = "Rules_Saison_Tag_Prio";
            // Leaves inside the definition keep their template paths without path1 or path2; only
            // the enclosing definition node and the root get program-specific ids.
            SearchPath tagesPrio_path = PathList.Path[tagesPrio_obj.FriendlyName].Copy();
            tagesPrio_obj.path = tagesPrio_path;
            tagesPrio_obj.type = tagesPrio_path.type;
            tagesPrio_obj.value = tprog.TagesPrio.ToString();
            tagesPrio_obj.HasChildNodes = false;
            tagesPrio_obj.ValueIsValid = true;
            
            DefinitionList.ElementList.Add(tagesPrio_obj.FriendlyName, tagesPrio_obj);

            // A DefinitionType that matches none of the three cases leaves the definition with
            // only the day priority.
            switch(tprog.DefinitionType)
            {
                case "0x8181C7A00DFF": { //Rules_Saison_Tag_Wochentag
                    ObisObj wochentag_obj = new ObisObj();
                    wochentag_obj.FriendlyName = "Rules_Saison_Tag_Wochentag";
                    SearchPath wochentag_path = PathList.Path[wochentag_obj.FriendlyName].Copy();
                    wochentag_obj.path = wochentag_path;
                    wochentag_obj.type = wochentag_path.type;
                    // The weekday selection is sent as the number held in WochenTag.Bitcoding.
                    wochentag_obj.value = tprog.WochenTag.Bitcoding.ToString();
                    wochentag_obj.HasChildNodes = false;
                    wochentag_obj.ValueIsValid = true;
                    DefinitionList.ElementList.Add(wochentag_obj.FriendlyName, wochentag_obj);
                    break; }
                case "0x8181C7A00EFF": { //Rules_Saison_Tag_Datum
                    ObisObj datum_obj = new ObisObj();
                    datum_obj.FriendlyName = "Rules_Saison_Tag_Datum";
                    SearchPath datum_path = PathList.Path[datum_obj.FriendlyName].Copy();
                    datum_obj.path = datum_path;
                    datum_obj.type = datum_path.type;
                    datum_obj.value = tprog.Datum.value.ToString();
                    // The date keeps its own subtype from the model instead of a fixed one.
                    datum_obj.subtype = tprog.Datum.subtype;
                    datum_obj.HasChildNodes = false;
                    datum_obj.ValueIsValid = true;
                    DefinitionList.ElementList.Add(datum_obj.FriendlyName, datum_obj);
                    break; }
                case "0x8181C7A00FFF": { //Rules_Saison_Tag_Offset_Ref
                    ObisList ParentVaLi = new ObisList();
                    ObisObj Offset = new ObisObj();
                    Offset.FriendlyName = "Rules_Saison_Tag_Offset_Ref_Offset";
                    SearchPath Offset_path = PathList.Path[Offset.FriendlyName].Copy();
                    Offset.path = Offset_path;
                    Offset.type = Offset_path.type;
                    Offset.value = tprog.Referenz.Offset;
                    Offset.HasChildNodes = false;
                    Offset.ValueIsValid = true;
                    ObisList MidVaLi = new ObisList();
                    // Bedeutung is included only when it is greater than zero, so zero leaves it
                    // out of the reference; Zeitpunkt below follows the same rule.
                    if (tprog.Referenz.Referenz.Bedeutung > 0)
                    {
                        ObisObj Bedeutung = new ObisObj();
                        Bedeutung.FriendlyName = "Rules_Saison_Tag_Offset_Ref_Bedeutung";
                        SearchPath Bedeutung_path = PathList.Path[Bedeutung.FriendlyName].Copy();
                        Bedeutung.path = Bedeutung_path;
                        Bedeutung.type = Bedeutung_path.type;
                        Bedeutung.value = tprog.Referenz.Referenz.Bedeutung;
                        Bedeutung.HasChildNodes = false;
                        Bedeutung.ValueIsValid = true;
                        MidVaLi.ElementList.Add(Bedeutung.FriendlyName, Bedeutung);
                    }
                    if (tprog.Referenz.Referenz.Zeitpunkt > 0)
                    {
                        ObisObj Zeitpunkt = new ObisObj();
                        Zeitpunkt.FriendlyName = "Rules_Saison_Tag_Offset_Ref_Referenzzeitpunkt";
                        SearchPath Zeitpunkt_path = PathList.Path[Zeitpunkt.FriendlyName].Copy();
                        Zeitpunkt.path = Zeitpunkt_path;
                        Zeitpunkt.type = Zeitpunkt_path.type;
                        Zeitpunkt.value = tprog.Referenz.Referenz.Zeitpunkt;
                        Zeitpunkt.HasChildNodes = false;
                        Zeitpunkt.ValueIsValid = true;
                        MidVaLi.ElementList.Add(Zeitpunkt.FriendlyName, Zeitpunkt);
                    }
                    // The reference node wraps whichever of Bedeutung and Zeitpunkt were added,
                    // and it may therefore be empty; it sits next to Offset inside the
                    // Rules_Saison_Tag_Offset_Ref list.
                    ObisObj Referenz = new ObisObj();
                    Referenz.FriendlyName = "Rules_Saison_Tag_Offset_Ref_Def";
                    SearchPath Referenz_path = PathList.Path[Referenz.FriendlyName].Copy();
                    Referenz.path = Referenz_path;
                    Referenz.type = Referenz_path.type;
                    Referenz.value = MidVaLi;
                    Referenz.HasChildNodes = true;
                    Referenz.ValueIsValid = true;
                    ParentVaLi.ElementList.Add(Offset.FriendlyName, Offset);
                    ParentVaLi.ElementList.Add(Referenz.FriendlyName, Referenz);
                    ObisObj RefList = new ObisObj();
                    RefList.FriendlyName = "Rules_Saison_Tag_Offset_Ref";
                    SearchPath RefList_path = PathList.Path[RefList.FriendlyName].Copy();
                    RefList.path = RefList_path;
                    RefList.type = RefList_path.type;
                    RefList.value = ParentVaLi;
                    RefList.HasChildNodes = true;
                    RefList.ValueIsValid = true;
                    DefinitionList.ElementList.Add(RefList.FriendlyName, RefList);
                    break;  }
            }

            // Unlike the season program, the definition node takes path1 from the day program id,
            // with path2 still set to the rule.
            ObisObj tagesdef_obj = new ObisObj();
            tagesdef_obj.FriendlyName = "Rules_Saison_Tag_Definition";
            tagesdef_obj.subtype = "2";
            SearchPath tagesdef_path = PathList.Path[tagesdef_obj.FriendlyName].Copy();
            tagesdef_path.path2 = RuleObis_ID;
            tagesdef_path.path1 = tprog.Obis_Id;
            tagesdef_obj.path = tagesdef_path;
            tagesdef_obj.type = tagesdef_path.type;
            tagesdef_obj.value = DefinitionList;
            tagesdef_obj.HasChildNodes = true;
            tagesdef_obj.ValueIsValid = true;

            TopList.ElementList.Add(tagesdef_obj.FriendlyName, tagesdef_obj);

            // The root path gives the full chain: the day program as obisNr, then the season
            // program and the rule as parents.
            SearchPath r = new SearchPath();
            r.obisNr = tprog.Obis_Id;
            r.path1 = SeasonProgObis_ID;
            r.path2 = RuleObis_ID;

            tprog_obj.path = r;
            tprog_obj.value = TopList;
            // For rule "R", season program "S" and day program "T", the friendly name is
            // "TPR;S;T".
            tprog_obj.FriendlyName = "TP" + RuleObis_ID + ";" + SeasonProgObis_ID + ";" + tprog.Obis_Id;
            tprog_obj.HasChildNodes = true;
            tprog_obj.ValueIsValid = true;

            return tprog_obj;
        } 

        #endregion
    }
}
