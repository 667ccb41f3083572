using CommonData;
using MUCcontrol;

namespace MUC_Cfg_ResponseParser
{
    /// <summary>
    /// Search lists of the switching programs (CtrlStateSwitchingRule). Each entry is named as the
    /// request that it answers names its TID (RequestGenerator): the read stages by the OBIS
    /// numbers read, the writes by the write requests' names ("SP", "TP", "RA", "AD", "RD" for a
    /// written element, "SPR", "SPTR", "TPR", "RAR", "RAAR", "ADR", "RDR" for a removed one).
    /// </summary>
    public partial class ResponseParser
    {
        /// <summary>
        /// Adds an entry for the answer of the request named name, with the path that request
        /// reads or writes; a name already in the list is kept.
        /// </summary>
        static void AddEntry(SearchList sl, string name, SearchPath path)
        {
            if (sl.Entry.ContainsKey(name)) return;
            ObisObj entry = new ObisObj();
            entry.FriendlyName = name;
            entry.path = path;
            sl.Entry.Add(name, entry);
        }

        /// <summary>
        /// An entry for a request of PathList's friendly name (its path when PathList has it).
        /// </summary>
        static void AddNamed(SearchList sl, string friendlyName)
        {
            SearchPath path;
            if (!PathList.Path.TryGetValue(friendlyName, out path)) path = new SearchPath();
            AddEntry(sl, friendlyName, path);
        }

        static SearchPath Path(string obisNr, params string[] outerFirst)
        {
            SearchPath p = new SearchPath(obisNr);
            string[] levels = new string[6];
            for (int i = 0; i < outerFirst.Length && i < 6; i++) levels[outerFirst.Length - 1 - i] = outerFirst[i];
            p.path1 = levels[0] ?? ""; p.path2 = levels[1] ?? ""; p.path3 = levels[2] ?? "";
            p.path4 = levels[3] ?? ""; p.path5 = levels[4] ?? ""; p.path6 = levels[5] ?? "";
            return p;
        }

        static bool Written(EditStatus s) { return s.IsNew || s.Edited; }
        static bool Removed(EditStatus s) { return s.ToBeRemoved && !s.IsNew; }

        /// <summary>
        /// Stage 1: the lists of rule sets, action descriptions and rule definitions.
        /// </summary>
        public SearchList BuildReadRuleListSearchList()
        {
            SearchList sl = new SearchList();
            AddNamed(sl, "Rules_Rulelist_Root");
            AddNamed(sl, "Aktion_Aktionsbeschreibungen_Root");
            AddNamed(sl, "Rules_RuleDefList_Root");
            return sl;
        }

        /// <summary>
        /// Stage 2: each rule set, action and rule definition by its OBIS number.
        /// </summary>
        public SearchList BuildGetRuleParamSearchList(RuleList rules, ActionList actions, RuleDefineList ruleDefinitions)
        {
            SearchList sl = new SearchList();
            foreach (RuleParameters rp in rules.Values) AddEntry(sl, rp.Obis_Id, Path(rp.Obis_Id));
            foreach (ActionProperty ap in actions.Values) AddEntry(sl, ap.Obis_Id, Path(ap.Obis_Id, "0x8181C7A015FF"));
            foreach (RuleDefinition rd in ruleDefinitions.Values) AddEntry(sl, rd.Obis_Id, Path(rd.Obis_Id, "0x8181C7A035FF"));
            return sl;
        }

        /// <summary>
        /// Stage 3: each season program, as "rule set;season program".
        /// </summary>
        public SearchList BuildGetSeasonProgsSearchList(RuleList rules)
        {
            SearchList sl = new SearchList();
            foreach (RuleParameters rp in rules.Values)
                foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                    AddEntry(sl, rp.Obis_Id + ";" + sp.Obis_Id, Path(sp.Obis_Id, rp.Obis_Id));
            return sl;
        }

        /// <summary>
        /// Stage 4: each day program, as "rule set;season program;day program".
        /// </summary>
        public SearchList BuildGetTagesProgsSearchList(RuleList rules)
        {
            SearchList sl = new SearchList();
            foreach (RuleParameters rp in rules.Values)
                foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                    foreach (Tagesprogramm tp in sp.TagesprogrammListe.Values)
                        AddEntry(sl, rp.Obis_Id + ";" + sp.Obis_Id + ";" + tp.Obis_Id, Path(tp.Obis_Id, rp.Obis_Id, sp.Obis_Id));
            return sl;
        }

        public SearchList BuildWriteAktionenDefinitionSearchList(ActionList actions, SearchList sl)
        {
            foreach (ActionProperty ap in actions.Values)
            {
                if (Written(ap.Status)) AddEntry(sl, "AD" + ap.Obis_Id, Path(ap.Obis_Id, "0x8181C7A015FF"));
                if (Removed(ap.Status)) AddEntry(sl, "ADR" + ap.Obis_Id, Path(ap.Obis_Id, "0x8181C7A015FF"));
            }
            return sl;
        }

        public SearchList BuildWriteRegelDefinitionenSearchList(RuleDefineList ruleDefinitions, SearchList sl)
        {
            foreach (RuleDefinition rd in ruleDefinitions.Values)
            {
                if (Written(rd.Status)) AddEntry(sl, "RD" + rd.Obis_Id, Path(rd.Obis_Id, "0x8181C7A035FF"));
                if (Removed(rd.Status)) AddEntry(sl, "RDR" + rd.Obis_Id, Path(rd.Obis_Id, "0x8181C7A035FF"));
            }
            return sl;
        }

        /// <summary>
        /// A rule set's program number is written, and a rule set removed, under its OBIS number.
        /// </summary>
        public SearchList BuildWriteRuleParamsSearchList(RuleList rules, SearchList sl)
        {
            foreach (RuleParameters rp in rules.Values)
                if (Written(rp.Status) || Removed(rp.Status)) AddEntry(sl, rp.Obis_Id, Path(rp.Obis_Id));
            return sl;
        }

        public SearchList BuildWriteSrvIdListSearchList(RuleParameters rp, SearchList sl)
        {
            foreach (RuleSetServerId rssi in rp.ServerIdList.Values)
            {
                if (Written(rssi.Status)) AddEntry(sl, "S" + rp.Obis_Id, Path("0x8181C7A002FF", rp.Obis_Id)); // one list write per rule set
                if (Removed(rssi.Status)) AddEntry(sl, "SR" + rp.Obis_Id + ";" + rssi.Obis_Id, Path(rssi.Obis_Id, rp.Obis_Id));
            }
            return sl;
        }

        public SearchList BuildWriteSeasonprogSearchList(RuleParameters rp, SearchList sl)
        {
            foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
            {
                if (Written(sp.Status)) AddEntry(sl, "SP" + rp.Obis_Id + ";" + sp.Obis_Id, Path(sp.Obis_Id, rp.Obis_Id));
                if (Removed(sp.Status)) AddEntry(sl, "SPR" + rp.Obis_Id + ";" + sp.Obis_Id, Path(sp.Obis_Id, rp.Obis_Id));
                if (!sp.Status.ToBeRemoved && !sp.Status.IsNew)
                    foreach (TarifPreisKombination tpr in sp.TarifPreisListe.Values)
                        if (Removed(tpr.Status))
                            AddEntry(sl, "SPTR" + rp.Obis_Id + ";" + sp.Obis_Id + ";" + tpr.Obis_Id, Path(tpr.Obis_Id, rp.Obis_Id, sp.Obis_Id));
            }
            return sl;
        }

        public SearchList BuildWriteTagesprogSearchList(RuleParameters rp, SearchList sl)
        {
            foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                foreach (Tagesprogramm tp in sp.TagesprogrammListe.Values)
                {
                    if (Written(tp.Status)) AddEntry(sl, "TP" + rp.Obis_Id + ";" + sp.Obis_Id + ";" + tp.Obis_Id, Path(tp.Obis_Id, rp.Obis_Id, sp.Obis_Id));
                    if (Removed(tp.Status)) AddEntry(sl, "TPR" + rp.Obis_Id + ";" + sp.Obis_Id + ";" + tp.Obis_Id, Path(tp.Obis_Id, rp.Obis_Id, sp.Obis_Id));
                }
            return sl;
        }

        public SearchList BuildWriteRegelAktionenListeSearchList(RuleParameters rp, SearchList sl)
        {
            foreach (SeasonProgramm sp in rp.SeasonProgList.Values)
                foreach (Tagesprogramm tp in sp.TagesprogrammListe.Values)
                    foreach (RegelUndAktionslisten ral in tp.ListeRegelnAktionen.Values)
                    {
                        string key = rp.Obis_Id + ";" + sp.Obis_Id + ";" + tp.Obis_Id + ";" + ral.Obis_Id;
                        if (Written(ral.Status)) AddEntry(sl, "RA" + key, Path(ral.Obis_Id, rp.Obis_Id, sp.Obis_Id, tp.Obis_Id));
                        if (Removed(ral.Status)) AddEntry(sl, "RAR" + key, Path(ral.Obis_Id, rp.Obis_Id, sp.Obis_Id, tp.Obis_Id));
                        if (!ral.Status.ToBeRemoved && !ral.Status.IsNew)
                            foreach (RegelAktion ra in ral.ListeAktionen.Values)
                                if (Removed(ra.Status))
                                    AddEntry(sl, "RAAR" + key + ";" + ra.Obis_Id, Path(ra.Obis_Id, rp.Obis_Id, sp.Obis_Id, tp.Obis_Id, ral.Obis_Id));
                    }
            return sl;
        }
    }
}
