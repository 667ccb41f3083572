namespace MUCcontrol
{
    public static partial class PathList
    {
        /// <summary>
        /// Fills Path, the friendly names the requests and search lists look up, where the program
        /// gives their place: the OBIS constants of PathList (by name) and, for the value type, how
        /// the writers of these values form them. So far: the device identification, the lists of
        /// visible and active devices, and the switching programs (rule sets, season and day
        /// programs, actions and rule definitions, as CtrlStateSwitchingRule reads and writes them).
        /// </summary>
        public static void InitPathList()
        {
            AddPath("GeraeteIdentifikation_Root", "", OBIS_DeviceIdentification_Root, "");
            AddPath("GeraeteIdentifikation_GeraeteKlasse", OBIS_DeviceIdentification_Root, OBIS_DeviceIdentification_Class, "data");
            AddPath("GeraeteIdentifikation_Hersteller", OBIS_DeviceIdentification_Root, OBIS_DeviceIdentification_Manufacturer, "data");
            AddPath("GeraeteIdentifikation_ServerID", OBIS_DeviceIdentification_Root, OBIS_DeviceIdentification_ServerId, "data");
            AddPath("GeraeteIdentifikation_FwListe", OBIS_DeviceIdentification_Root, OBIS_DeviceIdentification_FirmwareList, "");

            AddPath("SichtbareSensoren_Root", "", OBIS_SichtbareSensoren_Root, "");
            AddPath("AktiveSensoren_Root", "", OBIS_AktiveSensoren_Root, "");

            // switching programs: lists of rule sets, action descriptions and rule definitions
            AddPath("Rules_Rulelist_Root", "", OBIS_Regelliste_Regelsaetze_Root, "");
            AddPath("Aktion_Aktionsbeschreibungen_Root", "", OBIS_Aktion_Aktionsbeschreibungen, "");
            AddPath("Rules_RuleDefList_Root", "", OBIS_Rules_RuleDefList, "");
            // season program: start (SmlTime), single shot, tariffs (number, price as period entry)
            AddPath("Rules_Saison_Startzeitpunkt", "", OBIS_Saison_Startzeitpunkt, "record");
            AddPath("Rules_Saison_Einzelaktion", "", OBIS_Saison_Einzelaktion, "bool");
            AddPath("Rules_Saison_Liste_Tarife", "", OBIS_Saison_Liste_Tarife, "");
            AddPath("Rules_Saison_Tarifnummer", "", OBIS_Saison_Tarifnummer, "data");
            AddPath("Rules_Saison_Preis", "", OBIS_Saison_Preis, "record");
            // day program: its rule with the actions, and the day definition
            AddPath("Rules_Saison_Tag_Regel", "", OBIS_Saison_Tag_Regel, "data");
            AddPath("Rules_Saison_Tag_Aktionen", "", OBIS_Saison_Tag_Aktionen, "");
            AddPath("Rules_Saison_Tag_Definition", "", OBIS_Saison_Tag_Definition, "");
            AddPath("Rules_Saison_Tag_Prio", "", OBIS_Saison_Tag_Prio, "uint");
            AddPath("Rules_Saison_Tag_Wochentag", "", OBIS_Saison_Tag_Wochentag, "uint");
            AddPath("Rules_Saison_Tag_Datum", "", OBIS_Saison_Tag_Datum, "record");
            AddPath("Rules_Saison_Tag_Offset_Ref", "", OBIS_Saison_Tag_Offset_Ref, "");
            AddPath("Rules_Saison_Tag_Offset_Ref_Offset", "", OBIS_Saison_Tag_Offset, "int");
            AddPath("Rules_Saison_Tag_Offset_Ref_Def", "", OBIS_Saison_Tag_Ref_Def, "");
            AddPath("Rules_Saison_Tag_Offset_Ref_Bedeutung", "", OBIS_Saison_Tag_Ref_Bedeutung, "uint");
            AddPath("Rules_Saison_Tag_Offset_Ref_Referenzzeitpunkt", "", OBIS_Saison_Tag_Referenzzeitpunkt, "uint");
            // action: switch a register on/off, an external one or an EDL40 meter's
            AddPath("Aktion_RegisterOnOff_Root", OBIS_Aktion_RegisterOnOff, OBIS_Aktion_RegisterOnOff_Intern, "");
            AddPath("Aktion_RegisterOnOff_Extern", "", OBIS_Aktion_RegisterOnOff_Extern, "");
            AddPath("Aktion_RegisterOnOff_Extern_Name", "", OBIS_Aktion_RegisterOnOff_Extern_Name, "data");
            AddPath("Aktion_RegisterOnOff_Extern_Period", "", OBIS_Aktion_RegisterOnOff_Extern_Period, "uint");
            AddPath("Aktion_RegisterOnOff_Extern_ServerId", "", OBIS_Aktion_RegisterOnOff_Extern_ServerId, "data");
            AddPath("Aktion_RegisterOnOff_Extern_Tarif", "", OBIS_Aktion_RegisterOnOff_Extern_Tarif, "uint");
            AddPath("Aktion_RegisterOnOff_EDL40_Root", "", OBIS_Aktion_RegisterOnOff_EDL40, "");
            AddPath("Aktion_RegisterOnOff_EDL40_Total", "", OBIS_Aktion_RegisterOnOff_EDL40_Total, "data");
            AddPath("Aktion_RegisterOnOff_EDL40_Tarif", "", OBIS_Aktion_RegisterOnOff_EDL40_Tarif, "data");
            AddPath("Aktion_RegisterOnOff_EDL40_ServerId", "", OBIS_Aktion_RegisterOnOff_EDL40_ServerId, "data");
            // rule definition: timed, static, threshold or signal input
            AddPath("Rules_RuleDef_Trigger", "", OBIS_Rules_RuleDef_Trigger, "record");
            AddPath("Rules_RuleDef_Reset", "", OBIS_Rules_RuleDef_Reset, "record");
            AddPath("Rules_RuleDef_StatResult", "", OBIS_Rules_RuleDef_StatResult, "bool");
            AddPath("Rules_RuleDef_Threshold", "", OBIS_Rules_RuleDef_Threshold, "");
            AddPath("Rules_RuleDef_Threshold_ServerId", "", OBIS_Rules_RuleDef_Threshold_ServerId, "data");
            AddPath("Rules_RuleDef_Threshold_ObjName", "", OBIS_Rules_RuleDef_Threshold_ObjName, "data");
            AddPath("Rules_RuleDef_Threshold_UpperThreshold", "", OBIS_Rules_RuleDef_Threshold_UpperThreshold, "record");
            AddPath("Rules_RuleDef_Threshold_LowerThreshold", "", OBIS_Rules_RuleDef_Threshold_LowerThreshold, "record");
            AddPath("Rules_RuleDef_Threshold_Condition", "", OBIS_Rules_RuleDef_Threshold_Condition, "uint");
            AddPath("Rules_RuleDef_SignalInput", "", OBIS_Rules_RuleDef_SignalInput, "");
            AddPath("Rules_RuleDef_SignalInput_ServerId", "", OBIS_Rules_RuleDef_SignalInput_ServerId, "data");
            AddPath("Rules_RuleDef_SignalInput_ObjName", "", OBIS_Rules_RuleDef_SignalInput_ObjName, "data");
            AddPath("Rules_RuleDef_SignalInput_FlankStateOfArt", "", OBIS_Rules_RuleDef_SignalInput_FlankStateOfArt, "uint");
        }

        static void AddPath(string friendlyName, string path1, string obisNr, string type)
        {
            SearchPath sp = new SearchPath(obisNr);
            sp.path1 = path1;
            sp.type = type;
            Path[friendlyName] = sp;
        }
    }
}
