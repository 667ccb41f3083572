/*
 * Turns locally edited season programs, day programs, rule-and-action lists, rule definitions and
 * action definitions into nested ObisObj trees, then wraps them in device write requests. Each
 * get...WriteReqMj method scans one collection for items flagged new, edited or to be removed. It
 * builds the changed items with the matching Build...Object method, collects numeric indexes for
 * removed items, and hands both to a RequestGenerator method. The transaction IDs that come back
 * are merged into the shared RequestTID_ref table before BuildWriteReqMj turns the XML into a
 * message job, and null is returned when nothing changed. The remaining members gate the write
 * button and reload data on refresh.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    public partial class UC_SaisonRules
    {
        /// <summary>
        /// Builds one rule-and-action-list entry of a day program: a list holding the rule node and
        /// an Aktionen node with the actions as children, wrapped in an object addressed by the
        /// rule, season and day IDs. Only actions flagged new or edited are included, so an
        /// unchanged list still yields an Aktionen node whose child list is empty.
        /// </summary>
        public ObisObj BuildRegelAktionsListeProgrammObject(string RuleObis_ID, string SeasonObis_ID,
            string TagObis_ID,CommonData.RegelUndAktionslisten ral)
        {
            ObisObj Olist = new ObisObj();

            ObisList EList = new ObisList();
            ObisObj Regel = new ObisObj();
            Regel.FriendlyName = "Rules_Saison_Tag_Regel";
            // The rule node starts from the PathList template for its friendly name; path1 takes
            // the season ID and path2 the rule ID, unlike the outer address built further down,
            // which puts the season in path3 and the rule in path4.
            SearchPath sp = PathList.Path[Regel.FriendlyName].Copy();
            sp.path2 = RuleObis_ID;
            sp.path1 = SeasonObis_ID;
            Regel.path = sp;
            Regel.type = sp.type;
            Regel.value = ral.Regel;
            Regel.HasChildNodes = false;
            Regel.ValueIsValid = true;

            ObisList AList = new ObisList();
            foreach (CommonData.RegelAktion aelement in ral.ListeAktionen.Values)
            {
                // Only new or edited actions are written here; removed actions travel as index
                // pairs collected by getRegelAktionenListeWriteReqMj.
                if (aelement.Status.IsNew || aelement.Status.Edited)
                {
                    ObisObj Aktion = new ObisObj();
                    Aktion.FriendlyName = "Rules_Saison_Tag_Aktionen";
                    // Unlike the other nodes, each action path is built from scratch rather than
                    // from a PathList template: its obisNr is the action's own ID and its type is
                    // fixed to data.
                    SearchPath spa = new SearchPath();
                    spa.obisNr = aelement.Obis_Id;
                    spa.type = "data";
                    Aktion.path = spa;
                    Aktion.type = spa.type;
                    Aktion.value = aelement.AktionId;
                    Aktion.HasChildNodes = false;
                    Aktion.ValueIsValid = true;
                    // Action entries are keyed by obisNr, which here is the action ID.
                    AList.ElementList.Add(Aktion.path.obisNr, Aktion);
                }
            }
            // The Aktionen container has the same friendly name as the single actions but takes
            // its path from the PathList template, with the same season/rule placement as the rule
            // node.
            ObisObj Aktionen = new ObisObj();
            Aktionen.FriendlyName = "Rules_Saison_Tag_Aktionen";
            SearchPath spalist = PathList.Path[Aktionen.FriendlyName].Copy();
            spalist.path2 = RuleObis_ID;
            spalist.path1 = SeasonObis_ID;
            Aktionen.path = spalist;
            Aktionen.type = spalist.type;
            Aktionen.value = AList;
            Aktionen.HasChildNodes = true;
            Aktionen.ValueIsValid = true;
            // The two children are keyed by friendly name, not by obisNr as the action entries
            // inside AList are.
            EList.ElementList.Add(Regel.FriendlyName, Regel);
            EList.ElementList.Add(Aktionen.FriendlyName, Aktionen);

            // Outer address of the entry: obisNr is the rule-and-action-list ID, path1 a fixed
            // parent ID, then the day, season and rule IDs in path2 to path4.
            SearchPath SPNew = new SearchPath();
            SPNew.obisNr = ral.Obis_Id;
            SPNew.path1 = "0x8181C7A00AFF"; ;
            SPNew.path2 = TagObis_ID;
            SPNew.path3 = SeasonObis_ID;
            SPNew.path4 = RuleObis_ID;

            Olist.path = SPNew;
            Olist.value = EList;
            // The friendly name joins the four IDs; for rule R, season S, day T and list L it
            // becomes "RAR;S;T;L".
            Olist.FriendlyName = "RA" +RuleObis_ID+";"+ SeasonObis_ID+";"+ TagObis_ID+";"+ral.Obis_Id;
            Olist.HasChildNodes = true;
            Olist.ValueIsValid = true;
            return Olist;
        }

        /// <summary>
        /// Builds the write tree for one rule definition. RuleType decides the body: Timed adds
        /// trigger and reset time nodes, Static a true/false result node, and Threshold and
        /// Signalinput each a nested parameter list. Any other RuleType leaves the body list empty.
        /// The body is then wrapped twice: once in a node addressed by the rule's own ID, and once
        /// in an outer node with a fixed obisNr.
        /// </summary>
        public ObisObj BuildRegelDefinitionObject(CommonData.RuleDefinition rd)
        {
            ObisObj Olist = new ObisObj();

            ObisList EList = new ObisList();
            // Timed rules send trigger and reset times as the string form of their values, each
            // with subtype "2"; the trigger node is added first, then the reset node.
            if (rd.RuleType == CommonData.RuleDefinition.eRuleType.Timed)
            {
                ObisObj Trigger = new ObisObj();
                Trigger.FriendlyName = "Rules_RuleDef_Trigger";
                SearchPath sp = PathList.Path[Trigger.FriendlyName].Copy();
                Trigger.path = sp;
                Trigger.type = sp.type;
                Trigger.value = rd.rDef_Timed.TriggerTimeValue.ToString();
                Trigger.subtype = "2";
                Trigger.HasChildNodes = false;
                Trigger.ValueIsValid = true;
                EList.ElementList.Add(Trigger.FriendlyName, Trigger);
            }

            if (rd.RuleType == CommonData.RuleDefinition.eRuleType.Timed)
            {
                ObisObj Reset = new ObisObj();
                Reset.FriendlyName = "Rules_RuleDef_Reset";
                SearchPath sp = PathList.Path[Reset.FriendlyName].Copy();
                Reset.path = sp;
                Reset.type = sp.type;
                Reset.value = rd.rDef_Timed.ResetTimeValue.ToString();
                Reset.subtype = "2";
                Reset.HasChildNodes = false;
                Reset.ValueIsValid = true;
                EList.ElementList.Add(Reset.FriendlyName, Reset);
            }

            // Static rules send the boolean result as the literal strings "True" or "False".
            if (rd.RuleType == CommonData.RuleDefinition.eRuleType.Static)
            {
                ObisObj Stat = new ObisObj();
                Stat.FriendlyName = "Rules_RuleDef_StatResult";
                SearchPath sp = PathList.Path[Stat.FriendlyName].Copy();
                Stat.path = sp;
                Stat.type = sp.type;
                if(rd.rDef_Static.StatisticResult)
                {
                    Stat.value = "True";
                }
                else
                {
                    Stat.value = "False";
                }
                
                Stat.HasChildNodes = false;
                Stat.ValueIsValid = true;
                EList.ElementList.Add(Stat.FriendlyName, Stat);
            }

            // The threshold node gets only a path and child flags; its value is the child list
            // built below, keyed by each child's obisNr from the PathList templates.
            if (rd.RuleType == CommonData.RuleDefinition.eRuleType.Threshold)
            {
                ObisObj Thres = new ObisObj();
                Thres.FriendlyName = "Rules_RuleDef_Threshold";
                SearchPath sp = PathList.Path[Thres.FriendlyName].Copy();

                Thres.path = sp;
                Thres.HasChildNodes = true;
                Thres.ValueIsValid = true;

                // Children are added in this order: server ID, object name, upper bound, lower
                // bound, condition.
                ObisList ThresList = new ObisList();
                ObisObj ServerId = new ObisObj();
                ServerId.FriendlyName = "Rules_RuleDef_Threshold_ServerId";
                SearchPath sp1 = PathList.Path[ServerId.FriendlyName].Copy();
                ServerId.path = sp1;
                ServerId.type = sp1.type;
                ServerId.value = rd.rDef_Threashold.ServerId;
                ServerId.HasChildNodes = false;
                ServerId.ValueIsValid = true;
                ThresList.ElementList.Add(ServerId.path.obisNr, ServerId);

                ObisObj ObjName = new ObisObj();
                ObjName.FriendlyName = "Rules_RuleDef_Threshold_ObjName";
                SearchPath sp2 = PathList.Path[ObjName.FriendlyName].Copy();
                ObjName.path = sp2;
                ObjName.type = sp2.type;
                ObjName.value = rd.rDef_Threashold.ObjName;
                ObjName.HasChildNodes = false;
                ObjName.ValueIsValid = true;
                ThresList.ElementList.Add(ObjName.path.obisNr, ObjName);

                ObisObj UpperThresh = new ObisObj();
                UpperThresh.FriendlyName = "Rules_RuleDef_Threshold_UpperThreshold";
                // Both threshold bounds carry subtype "10", which is set before the template path
                // is copied.
                UpperThresh.subtype = "10";
                SearchPath sp3 = PathList.Path[UpperThresh.FriendlyName].Copy();                
                UpperThresh.path = sp3;
                UpperThresh.type = sp3.type;
                UpperThresh.value = rd.rDef_Threashold.UpperThreshold;
                UpperThresh.HasChildNodes = false;
                UpperThresh.ValueIsValid = true;
                ThresList.ElementList.Add(UpperThresh.path.obisNr, UpperThresh);

                ObisObj LowerThresh = new ObisObj();
                LowerThresh.FriendlyName = "Rules_RuleDef_Threshold_LowerThreshold";
                LowerThresh.subtype = "10";
                SearchPath sp4 = PathList.Path[LowerThresh.FriendlyName].Copy();
                LowerThresh.path = sp4;
                LowerThresh.type = sp4.type;
                LowerThresh.value = rd.rDef_Threashold.LowerThreshold;
                LowerThresh.HasChildNodes = false;
                LowerThresh.ValueIsValid = true;
                ThresList.ElementList.Add(LowerThresh.path.obisNr, LowerThresh);

                ObisObj Condition = new ObisObj();
                Condition.FriendlyName = "Rules_RuleDef_Threshold_Condition";
                SearchPath sp5 = PathList.Path[Condition.FriendlyName].Copy();
                Condition.path = sp5;
                Condition.type = sp5.type;
                Condition.value = rd.rDef_Threashold.Condition;
                Condition.HasChildNodes = false;
                Condition.ValueIsValid = true;
                ThresList.ElementList.Add(Condition.path.obisNr, Condition);

                Thres.value = ThresList;
                EList.ElementList.Add(Thres.FriendlyName, Thres);
            }


            // Signal-input rules follow the threshold layout with server ID, object name and the
            // edge setting as children, but set no subtypes.
            if (rd.RuleType == CommonData.RuleDefinition.eRuleType.Signalinput)
            {
                ObisObj SigInput = new ObisObj();
                SigInput.FriendlyName = "Rules_RuleDef_SignalInput";
                SearchPath sp = PathList.Path[SigInput.FriendlyName].Copy();
                SigInput.path = sp;
                SigInput.HasChildNodes = true;
                SigInput.ValueIsValid = true;
                ObisList SigList = new ObisList();
                ObisObj ServerId = new ObisObj();
                ServerId.FriendlyName = "Rules_RuleDef_SignalInput_ServerId";
                SearchPath sp1 = PathList.Path[ServerId.FriendlyName].Copy();
                ServerId.path = sp1;
                ServerId.type = sp1.type;
                ServerId.value = rd.rDef_SignalInput.ServerId;
                ServerId.HasChildNodes = false;
                ServerId.ValueIsValid = true;
                SigList.ElementList.Add(ServerId.path.obisNr, ServerId);

                ObisObj ObjName = new ObisObj();
                ObjName.FriendlyName = "Rules_RuleDef_SignalInput_ObjName";
                SearchPath sp2 = PathList.Path[ObjName.FriendlyName].Copy();
                ObjName.path = sp2;
                ObjName.type = sp2.type;
                ObjName.value = rd.rDef_SignalInput.ObjName;
                ObjName.HasChildNodes = false;
                ObjName.ValueIsValid = true;
                SigList.ElementList.Add(ObjName.path.obisNr, ObjName);

                ObisObj FlankValue = new ObisObj();
                FlankValue.FriendlyName = "Rules_RuleDef_SignalInput_FlankStateOfArt";
                SearchPath sp3 = PathList.Path[FlankValue.FriendlyName].Copy();
                FlankValue.path = sp3;
                FlankValue.type = sp3.type;
                FlankValue.value = rd.rDef_SignalInput.Flank_StateOfArt;
                FlankValue.HasChildNodes = false;
                FlankValue.ValueIsValid = true;
                SigList.ElementList.Add(FlankValue.path.obisNr, FlankValue);

                SigInput.value = SigList;
                EList.ElementList.Add(SigInput.FriendlyName, SigInput);
            }

            // The inner wrapper addresses the body by the rule's own ID and is the only entry in
            // RaList, keyed by that ID.
            ObisObj RaObj = new ObisObj();
            ObisList RaList = new ObisList();
            SearchPath RaSP = new SearchPath();
            RaSP.obisNr = rd.Obis_Id;
            RaObj.path = RaSP;
            RaObj.value = EList;
            RaObj.FriendlyName = "RD" + rd.Obis_Id;
            RaObj.HasChildNodes = true;
            RaObj.ValueIsValid = true;
            RaList.ElementList.Add(RaObj.path.obisNr, RaObj);

            // The outer node has a fixed obisNr and the same "RD" friendly name as the inner
            // wrapper; because this obisNr is the same for every rule,
            // getRegelDefinitionenWriteReqMj keys these results by rule ID.
            SearchPath SPNew = new SearchPath();
            SPNew.obisNr = "0x8181C7A035FF";

            Olist.path = SPNew;
            Olist.value = RaList;
            Olist.FriendlyName = "RD" +rd.Obis_Id;
            Olist.HasChildNodes = true;
            Olist.ValueIsValid = true;
            return Olist;
        }

        
        /// <summary>
        /// Builds the write tree for one action definition. Only one ActionType value is handled;
        /// for any other value the action list stays empty. The outer node is still returned,
        /// addressed by the action's ID with a fixed parent in path1 and named "AD" plus that ID.
        /// </summary>
        public ObisObj BuildAktionDefinitionObject(CommonData.ActionProperty ap)
        {
            ObisObj Olist = new ObisObj();            

            ObisList ActionList = new ObisList();
            string type = ap.ActionType;
            switch(type)
            {
                case "0x8181C7A016FF":
                    ObisList RegOnOffList = new ObisList();

                    string RegType = ap.RegisterOnOff.RegType;
                    // The register type selects the sub-block: the first case adds no children,
                    // and the next two add an external-register block or an EDL40 block. An
                    // unmatched type, like the first case, leaves RegOnOffList empty.
                    switch(RegType)
                    {
                        case "0x8181C7A01BFF":
                            break;
                        case "0x8181C7A01CFF":
                            ObisList ExternList = new ObisList();

                            ObisObj ExtName = new ObisObj();
                            ExtName.FriendlyName = "Aktion_RegisterOnOff_Extern_Name";
                            // Each field node takes its path and type from the PathList template
                            // named by its friendly name; only the value comes from the action.
                            SearchPath sp1 = PathList.Path[ExtName.FriendlyName].Copy();
                            ExtName.path = sp1;
                            ExtName.type = sp1.type;
                            ExtName.value = ap.RegisterOnOff.RegisterExtern.Name;
                            ExtName.HasChildNodes = false;
                            ExtName.ValueIsValid = true;

                            ObisObj ExtPeriod = new ObisObj();
                            ExtPeriod.FriendlyName = "Aktion_RegisterOnOff_Extern_Period";
                            SearchPath sp2 = PathList.Path[ExtPeriod.FriendlyName].Copy();
                            ExtPeriod.path = sp2;
                            ExtPeriod.type = sp2.type;
                            // Retrigger period and tariff information are sent through ToString(),
                            // while name and server ID are passed through as stored.
                            ExtPeriod.value = ap.RegisterOnOff.RegisterExtern.RetriggerPeriod.ToString();
                            ExtPeriod.HasChildNodes = false;
                            ExtPeriod.ValueIsValid = true;

                            ObisObj ExtServerId = new ObisObj();
                            ExtServerId.FriendlyName = "Aktion_RegisterOnOff_Extern_ServerId";
                            SearchPath sp3 = PathList.Path[ExtServerId.FriendlyName].Copy();
                            ExtServerId.path = sp3;
                            ExtServerId.type = sp3.type;
                            ExtServerId.value = ap.RegisterOnOff.RegisterExtern.ServerId;
                            ExtServerId.HasChildNodes = false;
                            ExtServerId.ValueIsValid = true;

                            ObisObj ExtTarif = new ObisObj();
                            ExtTarif.FriendlyName = "Aktion_RegisterOnOff_Extern_Tarif";
                            SearchPath sp4 = PathList.Path[ExtTarif.FriendlyName].Copy();
                            ExtTarif.path = sp4;
                            ExtTarif.type = sp4.type;
                            ExtTarif.value = ap.RegisterOnOff.RegisterExtern.TarifInformation.ToString();
                            ExtTarif.HasChildNodes = false;
                            ExtTarif.ValueIsValid = true;

                            // The four external-register fields are added in the order name,
                            // period, server ID, tariff, each keyed by its template obisNr.
                            ExternList.ElementList.Add(ExtName.path.obisNr, ExtName);
                            ExternList.ElementList.Add(ExtPeriod.path.obisNr, ExtPeriod);
                            ExternList.ElementList.Add(ExtServerId.path.obisNr, ExtServerId);
                            ExternList.ElementList.Add(ExtTarif.path.obisNr, ExtTarif);


                            ObisObj Extern = new ObisObj();
                            Extern.FriendlyName = "Aktion_RegisterOnOff_Extern";
                            SearchPath spExt = PathList.Path[Extern.FriendlyName].Copy();
                            Extern.path = spExt;
                            Extern.type = spExt.type;
                            Extern.value = ExternList;
                            Extern.HasChildNodes = true;
                            Extern.ValueIsValid = true;
                            RegOnOffList.ElementList.Add(Extern.path.obisNr, Extern);

                            break;
                        case "0x8181C7A01DFF":
                            ObisList EDL40List = new ObisList();

                            ObisObj TotalReg = new ObisObj();
                            TotalReg.FriendlyName = "Aktion_RegisterOnOff_EDL40_Total";
                            SearchPath sp5 = PathList.Path[TotalReg.FriendlyName].Copy();
                            TotalReg.path = sp5;
                            TotalReg.type = sp5.type;
                            TotalReg.value = ap.RegisterOnOff.RegisterEDL40.NameTotalReg;
                            TotalReg.HasChildNodes = false;
                            TotalReg.ValueIsValid = true;

                            ObisObj TarifReg = new ObisObj();
                            TarifReg.FriendlyName = "Aktion_RegisterOnOff_EDL40_Tarif";
                            SearchPath sp6 = PathList.Path[TarifReg.FriendlyName].Copy();
                            TarifReg.path = sp6;
                            TarifReg.type = sp6.type;
                            TarifReg.value = ap.RegisterOnOff.RegisterEDL40.NameTarifReg;
                            TarifReg.HasChildNodes = false;
                            TarifReg.ValueIsValid = true;

                            ObisObj ServerIdEDL = new ObisObj();
                            ServerIdEDL.FriendlyName = "Aktion_RegisterOnOff_EDL40_ServerId";
                            SearchPath sp7 = PathList.Path[ServerIdEDL.FriendlyName].Copy();
                            ServerIdEDL.path = sp7;
                            ServerIdEDL.type = sp7.type;
                            ServerIdEDL.value = ap.RegisterOnOff.RegisterEDL40.ServerId;
                            ServerIdEDL.HasChildNodes = false;
                            ServerIdEDL.ValueIsValid = true;

                            // EDL40 children are added in the order total register, tariff
                            // register, server ID.
                            EDL40List.ElementList.Add(TotalReg.path.obisNr, TotalReg);
                            EDL40List.ElementList.Add(TarifReg.path.obisNr, TarifReg);
                            EDL40List.ElementList.Add(ServerIdEDL.path.obisNr, ServerIdEDL);

                            ObisObj EDL40 = new ObisObj();
                            EDL40.FriendlyName = "Aktion_RegisterOnOff_EDL40_Root";
                            SearchPath spEDL40 = PathList.Path[EDL40.FriendlyName].Copy();
                            EDL40.path = spEDL40;
                            EDL40.type = spEDL40.type;
                            EDL40.value = EDL40List;
                            EDL40.HasChildNodes = true;
                            EDL40.ValueIsValid = true;
                            RegOnOffList.ElementList.Add(EDL40.path.obisNr, EDL40);
                            break;                                                    
                    }

                    // The RegisterOnOff root is added whatever the register type, so its child
                    // list can be empty; path2 of its template copy is set to the action ID.
                    ObisObj RegisterOnOff = new ObisObj();
                    RegisterOnOff.FriendlyName = "Aktion_RegisterOnOff_Root";
                    SearchPath sp13 = PathList.Path[RegisterOnOff.FriendlyName].Copy();
                    sp13.path2 = ap.Obis_Id;
                    RegisterOnOff.path = sp13;
                    RegisterOnOff.type = sp13.type;
                    RegisterOnOff.value = RegOnOffList;
                    RegisterOnOff.HasChildNodes = true;
                    RegisterOnOff.ValueIsValid = true;

                    // This is the only entry ever added to ActionList.
                    ActionList.ElementList.Add(RegisterOnOff.FriendlyName, RegisterOnOff);
                    break;
            }

            
            SearchPath SPNew = new SearchPath();
            SPNew.obisNr = ap.Obis_Id;
            SPNew.path1 = "0x8181C7A015FF";
            Olist.path = SPNew;
            Olist.value = ActionList;
            Olist.FriendlyName = "AD" + ap.Obis_Id;
            Olist.HasChildNodes = true;
            Olist.ValueIsValid = true;
            return Olist;
        }

        /// <summary>
        /// Collects season program changes for rule rp into one write request. New or edited
        /// programs become child entries of SPProgObj, and removed programs already on the device
        /// become integer indexes. For programs that are neither new nor removed, each removed
        /// tariff/price combination becomes a pair of program and tariff indexes. Returns null when
        /// none of these apply or rp.SeasonProgList is null; status flags are read but not reset
        /// here.
        /// </summary>
        public MUCcontrol_DeviceHandler.MsgJob getSeasonprogWriteReqMj(CommonData.RuleParameters rp)
        {
            bool DataToRequest = false;
            RequestGenerator req = new RequestGenerator();

            // Filled by the request generator through its out parameter.
            CommonData.TID_List TidList = null;
            // The value list is passed empty to the generator.
            CommonData.Value_List DummyValList = new CommonData.Value_List();
            List<int> DummySeasonProgList = new List<int>();
            List<CommonData.DoubleInt> DummySeasonTarifList = new List<CommonData.DoubleInt>();

            // These are created on the first changed program, so they stay null when only removals
            // exist and the generator then receives a null tree.
            ObisObj SPProgObj = null;
            ObisList SPProgObjList = null;
            ObisObj SPProgObjEntry = null;
            // A null program list skips all work and the method ends with null.
            if (rp.SeasonProgList != null)
            {
                foreach (CommonData.SeasonProgramm sp1 in rp.SeasonProgList.Values)
                {
                    if (sp1.Status.IsNew || sp1.Status.Edited)
                    {
                        if (SPProgObj == null)
                        {
                            SPProgObj = new ObisObj();
                        }
                        if (SPProgObjList == null)
                        {
                            SPProgObjList = new ObisList();
                        }
                        // Each changed program becomes one entry keyed by its obisNr; the entry's
                        // type is forced to data after it is built.
                        SPProgObjEntry = BuildSeasonProgrammObject(rp.Obis_Id, sp1);
                        SPProgObjEntry.type = "data";
                        SPProgObjList.ElementList.Add(SPProgObjEntry.path.obisNr, SPProgObjEntry);
                        // The wrapper's name, path and value are reassigned for every changed
                        // program, so after the loop its path points at the last changed program
                        // while its value list holds all of them.
                        SPProgObj.FriendlyName = "SP" + rp.Obis_Id;
                        SearchPath sp11 = new SearchPath();
                        sp11.path1 = rp.Obis_Id;
                        sp11.obisNr = sp1.Obis_Id;

                        SPProgObj.path = sp11;

                        SPProgObj.value = SPProgObjList;
                        SPProgObj.HasChildNodes = true;
                        SPProgObj.ValueIsValid = true;
                        DataToRequest = true;
                    }

                    // A program that is new and also marked for removal is skipped. The index is
                    // the program ID with a fixed prefix removed (String.Replace removes every
                    // occurrence), and the rest converted by HexStringToSInt.
                    if (sp1.Status.ToBeRemoved && !sp1.Status.IsNew)
                    {
                        // Read Request of Obis Nr. which is removed and push it to the list of ElementsToRemove
                        DummySeasonProgList.Add(CommonData.Converter.HexStringToSInt(sp1.Obis_Id.Replace("0x8181C7A003", "")));
                        DataToRequest = true;
                    }

                    // Tariff removals are only examined inside programs that are neither new nor
                    // marked for removal.
                    if (!sp1.Status.ToBeRemoved && !sp1.Status.IsNew)
                    {
                        foreach (CommonData.TarifPreisKombination st1 in sp1.TarifPreisListe.Values)
                        {
                            if (st1.Status.ToBeRemoved && !st1.Status.IsNew)
                            {
                                // i1 holds the program index and i2 the tariff index, each derived
                                // by removing its own fixed prefix and converting the rest.
                                CommonData.DoubleInt DI = new CommonData.DoubleInt();
                                DI.i1 = CommonData.Converter.HexStringToSInt(sp1.Obis_Id.Replace("0x8181C7A003", ""));
                                DI.i2 = CommonData.Converter.HexStringToSInt(st1.Obis_Id.Replace("0x8181C7A007", ""));
                                DummySeasonTarifList.Add(DI);
                                DataToRequest = true;   
                            }
                        }
                    }

                }
            }
            // Any change, even a single removal, leads to one combined request built with the
            // MUC_ref server ID and credentials.
            if (DataToRequest)
            {
                System.Xml.XmlDocument xDoc = req.Build_Seasonprog_Write_Request(rp.Obis_Id, DummyValList,
                    SPProgObj, DummySeasonProgList, DummySeasonTarifList,
                    MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TidList);
                Wizard.PrettyPrintXML(xDoc, System.Text.Encoding.Unicode);

                // Every transaction ID from this request is added to the shared RequestTID_ref
                // table, which BuildWriteReqMj then receives along with the XML.
                foreach (string TID in TidList.Requests.Keys)
                {
                    CommonData.NameToTID nTID = TidList.Requests[TID];
                    RequestTID_ref.Requests.Add(TID, nTID);
                }

                return BuildWriteReqMj(xDoc, RequestTID_ref);
            }

            // Null signals that there was nothing to write.
            return null;
        }

        /// <summary>
        /// Same flow as getSeasonprogWriteReqMj one level down: changed day programs of season
        /// program sprog under rule RuleObis_ID are written, and removed ones are collected as
        /// indexes. There is no nested removal pass, and status flags are left unchanged. Returns
        /// null when the day program list is null or nothing changed.
        /// </summary>
        public MUCcontrol_DeviceHandler.MsgJob getTagesprogWriteReqMj(string RuleObis_ID, CommonData.SeasonProgramm sprog)
        {
            bool DataToRequest = false;
            RequestGenerator req = new RequestGenerator();

            CommonData.TID_List TidList = null;
            CommonData.Value_List DummyValList = new CommonData.Value_List();
            List<int> DummyTagesProgList = new List<int>();

            ObisObj TPProgObj = null;
            ObisList TPProgObjList = null;
            ObisObj TPProgObjEntry = null;


            if (sprog.TagesprogrammListe != null)
            {
                foreach (CommonData.Tagesprogramm tp1 in sprog.TagesprogrammListe.Values)
                {
                    if (tp1.Status.IsNew || tp1.Status.Edited)
                    {
                        if (TPProgObj == null)
                        {
                            TPProgObj = new ObisObj();
                        }
                        if (TPProgObjList == null)
                        {
                            TPProgObjList = new ObisList();
                        }
                        // Entries come from BuildTagesProgrammObject with the rule and season IDs;
                        // the wrapper's path holds the season in path1, the rule in path2 and the
                        // last changed day program as obisNr.
                        TPProgObjEntry = BuildTagesProgrammObject(RuleObis_ID,sprog.Obis_Id,tp1);
                        TPProgObjEntry.type = "data";
                        TPProgObjList.ElementList.Add(TPProgObjEntry.path.obisNr, TPProgObjEntry);
                        TPProgObj.FriendlyName = "TP"+RuleObis_ID;
                        SearchPath sp12 = new SearchPath();
                        sp12.path2 = RuleObis_ID;
                        sp12.path1 = sprog.Obis_Id;
                        sp12.obisNr = tp1.Obis_Id;
                        TPProgObj.path = sp12;

                        TPProgObj.value = TPProgObjList;
                        TPProgObj.HasChildNodes = true;
                        TPProgObj.ValueIsValid = true;
                        DataToRequest = true;
                    }

                    // Only day programs that are not new are listed for removal, with the
                    // day-program prefix removed before conversion.
                    if (tp1.Status.ToBeRemoved && !tp1.Status.IsNew)
                    {
                        // Read Request of Obis Nr. which is removed and push it to the list of ElementsToRemove
                        DummyTagesProgList.Add(CommonData.Converter.HexStringToSInt(tp1.Obis_Id.Replace("0x8181C7A006", "")));
                        DataToRequest = true;
                    }
                }
            }
            if (DataToRequest)
            {
                System.Xml.XmlDocument xDoc = req.Build_Tagesprog_Write_Request(RuleObis_ID,sprog.Obis_Id, DummyValList,
                    TPProgObj, DummyTagesProgList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TidList);
                Wizard.PrettyPrintXML(xDoc, System.Text.Encoding.Unicode);

                foreach (string TID in TidList.Requests.Keys)
                {
                    CommonData.NameToTID nTID = TidList.Requests[TID];
                    RequestTID_ref.Requests.Add(TID, nTID);
                }

                return BuildWriteReqMj(xDoc, RequestTID_ref);
            }

            return null;
        }

        /// <summary>
        /// Writes the rule-and-action lists of day program tprog. Changed lists are built with
        /// BuildRegelAktionsListeProgrammObject, and removed lists give single indexes. Inside
        /// lists that stay, removed actions give pairs of list index and action index. The wrapper
        /// address uses the same path layout as the outer node in
        /// BuildRegelAktionsListeProgrammObject.
        /// </summary>
        public MUCcontrol_DeviceHandler.MsgJob getRegelAktionenListeWriteReqMj(string RuleObis_ID, string SeasonObis_ID, CommonData.Tagesprogramm tprog)
        {
            bool DataToRequest = false;
            RequestGenerator req = new RequestGenerator();

            CommonData.TID_List TidList = null;
            CommonData.Value_List DummyValList = new CommonData.Value_List();
            // Holds the indexes of removed rule-and-action lists.
            List<int> DummyTagesProgList = new List<int>();
            // Holds (list index, action index) pairs for removed actions.
            List<CommonData.DoubleInt> DummySeasonTarifList = new List<CommonData.DoubleInt>();


            ObisObj RUALProgObj = null;
            ObisList RUALProgObjList = null;
            ObisObj RUALProgObjEntry = null;


            if (tprog.ListeRegelnAktionen != null)
            {
                foreach (CommonData.RegelUndAktionslisten ral1 in tprog.ListeRegelnAktionen.Values)
                {
                    if (ral1.Status.IsNew || ral1.Status.Edited)
                    {
                        if (RUALProgObj == null)
                        {
                            RUALProgObj = new ObisObj();
                        }
                        if (RUALProgObjList == null)
                        {
                            RUALProgObjList = new ObisList();
                        }
                        RUALProgObjEntry = BuildRegelAktionsListeProgrammObject(RuleObis_ID,SeasonObis_ID,tprog.Obis_Id, ral1);
                        // The entry type is forced to data; the entry's obisNr, which is the list
                        // ID, serves as its key.
                        RUALProgObjEntry.type = "data";
                        RUALProgObjList.ElementList.Add(RUALProgObjEntry.path.obisNr, RUALProgObjEntry);
                        RUALProgObj.FriendlyName = "RA"+RuleObis_ID;
                        SearchPath sp12 = new SearchPath();
                        sp12.path4 = RuleObis_ID;
                        sp12.path3 = SeasonObis_ID;
                        sp12.path2 = tprog.Obis_Id;
                        sp12.path1  = "0x8181C7A00AFF";
                        sp12.obisNr = ral1.Obis_Id;
                        RUALProgObj.path = sp12;

                        RUALProgObj.value = RUALProgObjList;
                        RUALProgObj.HasChildNodes = true;
                        RUALProgObj.ValueIsValid = true;
                        DataToRequest = true;
                    }

                    // Lists that are new are not queued for removal even when marked to be
                    // removed.
                    if (ral1.Status.ToBeRemoved && !ral1.Status.IsNew)
                    {
                        // Read Request of Obis Nr. which is removed and push it to the list of ElementsToRemove
                        DummyTagesProgList.Add(CommonData.Converter.HexStringToSInt(ral1.Obis_Id.Replace("0x8181C7A00A", "")));
                        DataToRequest = true;
                    }

                    // Action removals are only examined in lists that are neither new nor marked
                    // for removal.
                    if (!ral1.Status.ToBeRemoved && !ral1.Status.IsNew)
                    {
                        foreach (CommonData.RegelAktion st1 in ral1.ListeAktionen.Values)
                        {
                            if (st1.Status.ToBeRemoved && !st1.Status.IsNew)
                            {
                                CommonData.DoubleInt DI = new CommonData.DoubleInt();
                                DI.i1 = CommonData.Converter.HexStringToSInt(ral1.Obis_Id.Replace("0x8181C7A00A", ""));
                                DI.i2 = CommonData.Converter.HexStringToSInt(st1.Obis_Id.Replace("0x8181C7A014", ""));
                                DummySeasonTarifList.Add(DI);
                                DataToRequest = true;
                            }
                        }
                    }

                }
            }
            if (DataToRequest)
            {
                System.Xml.XmlDocument xDoc = req.Build_RegelUndAktionen_Write_Request(RuleObis_ID,SeasonObis_ID,tprog.Obis_Id, DummyValList,
                    RUALProgObj, DummyTagesProgList, DummySeasonTarifList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TidList);
                Wizard.PrettyPrintXML(xDoc, System.Text.Encoding.Unicode);

                foreach (string TID in TidList.Requests.Keys)
                {
                    CommonData.NameToTID nTID = TidList.Requests[TID];
                    RequestTID_ref.Requests.Add(TID, nTID);
                }

                return BuildWriteReqMj(xDoc, RequestTID_ref);
            }

            return null;
        }

        /// <summary>
        /// Writes changed action definitions from ListOfActions. Unlike the season and day
        /// variants, it also changes local state: removed definitions are deleted from
        /// ListOfActions, and every visited definition has its status reset, all before the request
        /// is built. A definition marked both new and for removal is neither queued nor deleted,
        /// only reset.
        /// </summary>
        public MUCcontrol_DeviceHandler.MsgJob getAktionenDefinitionWriteReqMj()
        {
            bool DataToRequest = false;
            RequestGenerator req = new RequestGenerator();

            CommonData.TID_List TidList = null;
            CommonData.Value_List DummyValList = new CommonData.Value_List();
            List<int> DummyTagesProgList = new List<int>();
            List<CommonData.DoubleInt> DummySeasonTarifList = new List<CommonData.DoubleInt>();


            ObisObj ADefProg = null;
            ObisList ADefProgObjList = null;
            ObisObj ADefProgObjEntry = null;

            if (ListOfActions != null)
            {
                // Iterates over a copy of the values so that removing entries from ListOfActions
                // inside the loop does not disturb the enumeration.
                foreach (CommonData.ActionProperty ardef in new List<CommonData.ActionProperty>(ListOfActions.Values))
                {
                    if (ardef.Status.IsNew || ardef.Status.Edited)
                    {
                        if (ADefProg == null)
                        {
                            ADefProg = new ObisObj();
                        }
                        if (ADefProgObjList == null)
                        {
                            ADefProgObjList = new ObisList();
                        }
                        // Each built entry's path.obisNr is the action ID, which serves as its
                        // key.
                        ADefProgObjEntry = BuildAktionDefinitionObject(ardef);
                        ADefProgObjEntry.type = "data";
                        ADefProgObjList.ElementList.Add(ADefProgObjEntry.path.obisNr, ADefProgObjEntry);
                        ADefProg.FriendlyName = "AD" + ardef.Obis_Id;
                        SearchPath sp12 = new SearchPath();
                        sp12.path1 = "0x8181C7A015FF";
                        sp12.obisNr = ardef.Obis_Id;
                        ADefProg.path = sp12;

                        ADefProg.value = ADefProgObjList;
                        ADefProg.HasChildNodes = true;
                        ADefProg.ValueIsValid = true;
                        DataToRequest = true;
                    }

                    if (ardef.Status.ToBeRemoved && !ardef.Status.IsNew)
                    {
                        // Read Request of Obis Nr. which is removed and push it to the list of ElementsToRemove
                       
                        DummyTagesProgList.Add(CommonData.Converter.HexStringToSInt(ardef.Obis_Id.Replace("0x8181C7A015", "")));
                        DataToRequest = true;
                        // The local entry is deleted right after its index is queued, so it is
                        // gone whether or not the request is later sent.
                        ListOfActions.Remove(ardef.Obis_Id);
                    }
                    // Reset runs for every definition, changed or not, and clears the flags before
                    // the generator is called.
                    ardef.Status.Reset();
                }
            }

            if (DataToRequest)
            {
                System.Xml.XmlDocument xDoc = req.Build_AktionenDefinition_Write_Request(DummyValList,
                    ADefProg, DummyTagesProgList, DummySeasonTarifList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TidList);
                Wizard.PrettyPrintXML(xDoc, System.Text.Encoding.Unicode);

                foreach (string TID in TidList.Requests.Keys)
                {
                    CommonData.NameToTID nTID = TidList.Requests[TID];
                    RequestTID_ref.Requests.Add(TID, nTID);
                }

                return BuildWriteReqMj(xDoc, RequestTID_ref);
            }

            return null;
        }

        /// <summary>
        /// Writes changed rule definitions with the same flow as getAktionenDefinitionWriteReqMj:
        /// it loops over a copy of ListOfRuleDefinitions, removes deleted definitions locally and
        /// resets every status. The loop runs only when ListOfRules is non-null.
        /// </summary>
        public MUCcontrol_DeviceHandler.MsgJob getRegelDefinitionenWriteReqMj()
        {
            bool DataToRequest = false;
            RequestGenerator req = new RequestGenerator();

            CommonData.TID_List TidList = null;
            CommonData.Value_List DummyValList = new CommonData.Value_List();
            List<int> DummyTagesProgList = new List<int>();
            List<CommonData.DoubleInt> DummySeasonTarifList = new List<CommonData.DoubleInt>();


            ObisObj RDefProg = null;
            ObisList RDefProgObjList = null;
            ObisObj RDefProgObjEntry = null;


            if (ListOfRules != null)
            {
                foreach (CommonData.RuleDefinition rdef in new List<CommonData.RuleDefinition>(ListOfRuleDefinitions.Values))
                {
                    if (rdef.Status.IsNew || rdef.Status.Edited)
                    {
                        if (RDefProg == null)
                        {
                            RDefProg = new ObisObj();
                        }
                        if (RDefProgObjList == null)
                        {
                            RDefProgObjList = new ObisList();
                        }
                        RDefProgObjEntry = BuildRegelDefinitionObject(rdef);
                        RDefProgObjEntry.type = "data";
                        // Keyed by rule ID because every entry from BuildRegelDefinitionObject
                        // carries the same fixed outer obisNr, which would give all entries one
                        // key.
                        RDefProgObjList.ElementList.Add(rdef.Obis_Id, RDefProgObjEntry);
                        RDefProg.FriendlyName = "RD" + rdef.Obis_Id;
                        SearchPath sp12 = new SearchPath();
                        sp12.path1 = "0x8181C7A035";
                        sp12.obisNr = rdef.Obis_Id;
                        RDefProg.path = sp12;

                        RDefProg.value = RDefProgObjList;
                        RDefProg.HasChildNodes = true;
                        RDefProg.ValueIsValid = true;
                        DataToRequest = true;
                    }

                    if (rdef.Status.ToBeRemoved && !rdef.Status.IsNew)
                    {
                        // Read Request of Obis Nr. which is removed and push it to the list of ElementsToRemove

                        DummyTagesProgList.Add(CommonData.Converter.HexStringToSInt(rdef.Obis_Id.Replace("0x8181C7A035", "")));
                        DataToRequest = true;
                        // Removal from the local collection happens inside the loop, which is why
                        // the loop walks a copy.
                        ListOfRuleDefinitions.Remove(rdef.Obis_Id);
                    }

                    rdef.Status.Reset();
                }
            }

            if (DataToRequest)
            {
                System.Xml.XmlDocument xDoc = req.Build_RegelDefinitionen_Write_Request(DummyValList,
                    RDefProg, DummyTagesProgList, DummySeasonTarifList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out TidList);
                Wizard.PrettyPrintXML(xDoc, System.Text.Encoding.Unicode);

                foreach (string TID in TidList.Requests.Keys)
                {
                    CommonData.NameToTID nTID = TidList.Requests[TID];
                    RequestTID_ref.Requests.Add(TID, nTID);
                }

                return BuildWriteReqMj(xDoc, RequestTID_ref);
            }

            return null;
        }

        public void resetChangedTags()
        {
        }

        //Seiten-spezifische Vorgehensweise für das Ansteuern der Buttons
        public override void WriteButtonEnableVisible(bool visible, bool enabled)
        {
            // The requested values are stored before any gating, so they are kept even when the
            // base class forbids showing or enabling the button.
            lastWriteVisible = visible;
            lastWriteEnabled = enabled;

            // button1 is shown only when both the caller and base.IsWriteVisibleAllowed() agree;
            // for example, visible true with the check returning false hides it.
            if (base.IsWriteVisibleAllowed() && visible == true)
            {
                this.button1.Visible = visible;
            }
            else
            {
                this.button1.Visible = false;
            }

            // Enabling follows the same rule using IsWriteEnabledAllowed().
            if (base.IsWriteEnabledAllowed() && enabled == true)
            {
                this.button1.Enabled = enabled;
            }
            else
            {
                this.button1.Enabled = false;
            }

            //Ansteuern der WriteButtons in den Unterfenstern
            if (this.ruleSets != null)
            {
                // The child control receives the requested values, not the ones gated here.
                this.ruleSets.WriteButtonEnableVisible(visible, enabled);
            }
        }


        /// <summary>
        /// Reloads all data only when the control has never loaded or the last load finished,
        /// successfully or not; in any other state the call does nothing.
        /// </summary>
        public override void refresh()
        {
            // The status display is updated before SaisonRules_read starts.
            if (this.Status == eState.CreatedButNeverLoaded || this.Status == eState.LoadingFinishedSuccessfull
                    || this.Status == eState.LoadingFinishedWithError)
            {             

                //Statusanzeige ändern
                StatusTag.StatusTagChange(this);
                
                //Alle Daten neu laden
                this.SaisonRules_read();
            }
        }


        /// <summary>
        /// Exports saison rules to XML
        /// </summary>
        /// <param name="tw">text writer</param>        
        public void SaveXml(System.IO.TextWriter tw)
        { ExportXml(tw, false); }


        /// <summary>
        /// Exports saison rules to XML without reloading
        /// </summary>
        /// <param name="tw">text writer</param>
        public void ExportXml(System.IO.TextWriter tw) { ExportXml(tw, true); }
    }
}
