/*
 * Builds an XML text for the season-rule page's switching program by writing tab-indented lines
 * straight to a TextWriter. ExportXml works through three dictionaries in turn: rule definitions,
 * actions, and then rule sets. Inside each rule set it descends through server IDs, season
 * programs, pricing, day programs and their rule/action links, and skips entries whose Status is
 * flagged ToBeRemoved. SaveData wraps the output of SaveXml and ExportXmlStatus in a PANEL
 * element, so those calls must stay between its opening and closing lines. InputEnable and the
 * timeout override switch the page's controls, and the timeout also moves Status to Error.
 */
using System;
using System.Data.Common;
using System.Diagnostics.Contracts;
using System.IO;
using System.Windows.Forms;
using CommonData;
using MUCcontrol.Properties;

namespace MUCcontrol
{
    public partial class UC_SaisonRules : UCtrlPage
    {
        /// <summary>
        /// Writes one SwitchingPrg root and emits each of the three top-level sections only when
        /// its dictionary is non-empty, so a page with no data yields just the root pair. isReadALL
        /// decides whether a source server ID equal to the device's own ID is dropped; with it
        /// false, every threshold and signal-input rule carries its SourceServerID. Indentation is
        /// made of literal tab characters matching nesting depth, so a new element should copy the
        /// tab count of its siblings. No XML writer is involved, so each line appears exactly as
        /// concatenated.
        /// </summary>
        private void ExportXml(TextWriter tw, bool isReadALL) 
        {
            // The root opened here is closed only by the method's final line; every section below
            // nests inside it.
            tw.WriteLine("<SwitchingPrg>");
            // Rules
            if (ListOfRuleDefinitions.Count > 0)
            {
                tw.WriteLine("\t<Rules>");
                // Output order follows the enumeration order of ListOfRuleDefinitions.Values; the
                // entry's index field, not its position, becomes the ruleid attribute.
                foreach (RuleDefinition RuleDef in ListOfRuleDefinitions.Values)
                {
                    if (!RuleDef.Status.ToBeRemoved)
                    {
                        // Each rule type opens a Rule element with a ruletype attribute and one
                        // type-specific data child; a RuleType outside these four cases writes
                        // nothing for that rule.
                        switch (RuleDef.RuleType)
                        {
                            case RuleDefinition.eRuleType.Threshold:
                                tw.WriteLine("\t\t<Rule ruleid=\"" + RuleDef.index + "\" ruletype=\"THRESHOLD\">");
                                tw.WriteLine("\t\t\t<ThresholdData>");
                                // Both IDs are compared after every "0x" substring is removed, so
                                // "0x0A01" and "0A01" count as equal. Example: with isReadALL
                                // true, a source of "0x0A01" and MUC_ref.ServerID "0A01",
                                // SourceServerID is left out; with isReadALL false it is written
                                // whatever the IDs are.
                                if (!isReadALL || RuleDef.rDef_Threashold.ServerId.Replace("0x", "") != MUC_ref.ServerID.Replace("0x", ""))
                                {
                                    tw.WriteLine("\t\t\t\t<SourceServerID>" + RuleDef.rDef_Threashold.ServerId.Replace("0x", "") + "</SourceServerID>");
                                }                               
                                // SourceObis is ObjName with "0x" removed and no other formatting.
                                tw.WriteLine("\t\t\t\t<SourceObis>" + RuleDef.rDef_Threashold.ObjName.Replace("0x", "") + "</SourceObis>");
                                // Decimal ToString follows the current culture, so a value
                                // rendered as "12,5" under a comma-decimal culture is turned into
                                // "12.5"; the replace keeps threshold numbers point-separated
                                // whatever culture the process runs under.
                                tw.WriteLine("\t\t\t\t<UpperThreshold>" + RuleDef.rDef_Threashold.UpperThreshold.getDecimalValue().ToString().Replace(',', '.') + "</UpperThreshold>");
                                tw.WriteLine("\t\t\t\t<LowerThreshold>" + RuleDef.rDef_Threashold.LowerThreshold.getDecimalValue().ToString().Replace(',', '.') + "</LowerThreshold>");
                                // Condition is stored as a uint and matched against
                                // ThresholdCondition members cast to uint; a value matching none
                                // of the five cases leaves the Condition element out entirely.
                                switch (RuleDef.rDef_Threashold.Condition)
                                {
                                    case (uint)ThresholdCondition.EqualToUpper:
                                        tw.WriteLine("\t\t\t\t<Condition>EQUAL_TO_UPPER_THRESHOLD</Condition>");
                                        break;
                                    case (uint)ThresholdCondition.LargerThanUpper:
                                        tw.WriteLine("\t\t\t\t<Condition>LAGER_THAN_UPPER_THRESHOLD</Condition>");
                                        break;
                                    case (uint)ThresholdCondition.SmallerThanLower:
                                        tw.WriteLine("\t\t\t\t<Condition>SMALLER_THAN_LOWER_THRESHOLD</Condition>");
                                        break;
                                    case (uint)ThresholdCondition.EqualLargerUpper:
                                        tw.WriteLine("\t\t\t\t<Condition>GREATER_OR_EQUAL_TO_UPPER_THRESHOLD</Condition>");
                                        break;
                                    case (uint)ThresholdCondition.EqualSmallerLower:
                                        tw.WriteLine("\t\t\t\t<Condition>SMALLER_OR_EQUAL_TO_LOWER_THRESHOLD</Condition>");
                                        break;
                                }
                                tw.WriteLine("\t\t\t</ThresholdData>");
                                tw.WriteLine("\t\t</Rule>");
                                break;
                            // Signal-input rules mirror the threshold layout: an optional
                            // SourceServerID under the same isReadALL test, then SourceObis, then
                            // a trigger element in place of the two thresholds.
                            case RuleDefinition.eRuleType.Signalinput:
                                tw.WriteLine("\t\t<Rule ruleid=\"" + RuleDef.index + "\" ruletype=\"SIGNALINPUT\">");
                                tw.WriteLine("\t\t\t<SignalInputData>");
                                if (!isReadALL || RuleDef.rDef_SignalInput.ServerId.Replace("0x", "") != MUC_ref.ServerID.Replace("0x", ""))
                                {
                                    tw.WriteLine("\t\t\t\t<SourceServerID>" + RuleDef.rDef_SignalInput.ServerId.Replace("0x", "") + "</SourceServerID>");
                                }
                                tw.WriteLine("\t\t\t\t<SourceObis>" + RuleDef.rDef_SignalInput.ObjName.Replace("0x", "") + "</SourceObis>");
                                // Same pattern as the threshold condition: Flank_StateOfArt is
                                // compared with StateOfArtSignal members cast to uint, and an
                                // unmatched value writes no SignalInputTrigger element.
                                switch (RuleDef.rDef_SignalInput.Flank_StateOfArt)
                                {
                                    case (uint)StateOfArtSignal.RisingSlope :
                                        tw.WriteLine("\t\t\t\t<SignalInputTrigger>RISING_SLOPE</SignalInputTrigger>");
                                        break;
                                    case (uint)StateOfArtSignal.FallingSlope:
                                        tw.WriteLine("\t\t\t\t<SignalInputTrigger>FALLING_SLOPE</SignalInputTrigger>");
                                        break;
                                    case (uint)StateOfArtSignal.InputstateActive:
                                        tw.WriteLine("\t\t\t\t<SignalInputTrigger>INPUTSTATE_ACTIVE</SignalInputTrigger>");
                                        break;
                                    case (uint)StateOfArtSignal.InputstateInactive:
                                        tw.WriteLine("\t\t\t\t<SignalInputTrigger>INPUTSTATE_INACTIVE</SignalInputTrigger>");
                                        break;
                                }
                                tw.WriteLine("\t\t\t</SignalInputData>");
                                tw.WriteLine("\t\t</Rule>");
                                break;
                            case RuleDefinition.eRuleType.Static:
                                tw.WriteLine("\t\t<Rule ruleid=\"" + RuleDef.index + "\" ruletype=\"STATIC\">");
                                tw.WriteLine("\t\t\t<StaticData>");
                                // StatisticResult goes through ToString and then ToLower, so a
                                // value rendering as "True" is written as "true".
                                tw.WriteLine("\t\t\t\t<StaticResult>" + RuleDef.rDef_Static.StatisticResult.ToString().ToLower() + "</StaticResult>");
                                tw.WriteLine("\t\t\t</StaticData>");
                                tw.WriteLine("\t\t</Rule>");
                                break;
                            case RuleDefinition.eRuleType.Timed:
                                tw.WriteLine("\t\t<Rule ruleid=\"" + RuleDef.index + "\" ruletype=\"TIMED\">");
                                tw.WriteLine("\t\t\t<TimedData>");
                                // Trigger and reset times are stored as uint values and turned
                                // into DateTime by Converter.UintUTCToDateTime. Only the time of
                                // day is written, through ToShortTimeString, whose format follows
                                // the current culture; the date part of both values does not
                                // appear in the output.
                                DateTime st = Converter.UintUTCToDateTime(RuleDef.rDef_Timed.TriggerTimeValue);
                                tw.WriteLine("\t\t\t\t<StartTime>" + st.ToShortTimeString() + "</StartTime>");
                                DateTime end = Converter.UintUTCToDateTime(RuleDef.rDef_Timed.ResetTimeValue);
                                tw.WriteLine("\t\t\t\t<EndTime>" + end.ToShortTimeString() + "</EndTime>");
                                tw.WriteLine("\t\t\t</TimedData>");
                                tw.WriteLine("\t\t</Rule>");
                                break;
                        }
                    }
                }
                tw.WriteLine("\t</Rules>");
            }

            // Actions
            if (ListOfActions.Count > 0)
            {
                tw.WriteLine("\t<Actions>");
                // Actions follow the same ToBeRemoved filter and enumeration-order rules as the
                // rule definitions above.
                foreach (ActionProperty AP in ListOfActions.Values)
                {
                    if (!AP.Status.ToBeRemoved)
                    {
                        // ActionType is a hex string compared literally, including its "0x" prefix
                        // and letter case; only this one code produces output, and any other
                        // action type is passed over without writing anything.
                        switch (AP.ActionType)
                        {
                            case "0x8181C7A016FF":
                                tw.WriteLine("\t\t<Action actionid=\"" + AP.index + "\" actiontype=\"REG-ON/OFF\">");
                                tw.WriteLine("\t\t\t<RegOnOffData>");
                                if (AP.RegisterOnOff != null)
                                {
                                    // RegType selects one of two register layouts by exact string
                                    // match; an unmatched RegType writes neither RegisterExtern
                                    // nor RegisterEDL40, but RegOnOffData and Action are still
                                    // closed after the switch.
                                    switch (AP.RegisterOnOff.RegType)
                                    {
                                        case "0x8181C7A01CFF":
                                            tw.WriteLine("\t\t\t\t<RegisterExtern>");
                                            // TargetServerID is optional here: it is written only
                                            // when ServerId is non-null and non-empty, unlike the
                                            // rule sources above, which depend on isReadALL.
                                            if (AP.RegisterOnOff.RegisterExtern.ServerId != null && AP.RegisterOnOff.RegisterExtern.ServerId.Length > 0)
                                            {
                                                tw.WriteLine("\t\t\t\t\t<TargetServerID>" + AP.RegisterOnOff.RegisterExtern.ServerId.Replace("0x","") + "</TargetServerID>");

                                            }
                                            tw.WriteLine("\t\t\t\t\t<TargetObis>" + AP.RegisterOnOff.RegisterExtern.Name.Replace("0x", "") + "</TargetObis>");
                                            // TarifInformation and RetriggerPeriod are written
                                            // through their default string conversion, with no
                                            // culture handling or prefix stripping.
                                            tw.WriteLine("\t\t\t\t\t<TariffInfo>" + AP.RegisterOnOff.RegisterExtern.TarifInformation + "</TariffInfo>");
                                            tw.WriteLine("\t\t\t\t\t<RetriggerPeriod>" + AP.RegisterOnOff.RegisterExtern.RetriggerPeriod + "</RetriggerPeriod>");
                                            tw.WriteLine("\t\t\t\t</RegisterExtern>");
                                            break;
                                        case "0x8181C7A01DFF":
                                            tw.WriteLine("\t\t\t\t<RegisterEDL40>");
                                            // Same optional TargetServerID rule as the external
                                            // register branch: skipped when ServerId is null or
                                            // empty.
                                            if (AP.RegisterOnOff.RegisterEDL40.ServerId != null && AP.RegisterOnOff.RegisterEDL40.ServerId.Length > 0)
                                            {
                                                tw.WriteLine("\t\t\t\t\t<TargetServerID>" + AP.RegisterOnOff.RegisterEDL40.ServerId.Replace("0x", "") + "</TargetServerID>");

                                            }
                                            // The EDL40 layout carries two OBIS names, one for the
                                            // total register and one for the tariff register, each
                                            // with "0x" stripped.
                                            tw.WriteLine("\t\t\t\t\t<TotalObis>" + AP.RegisterOnOff.RegisterEDL40.NameTotalReg.Replace("0x", "") + "</TotalObis>");
                                            tw.WriteLine("\t\t\t\t\t<TariffObis>" + AP.RegisterOnOff.RegisterEDL40.NameTarifReg.Replace("0x", "") + "</TariffObis>");
                                            tw.WriteLine("\t\t\t\t</RegisterEDL40>");
                                            break;
                                    }
                                    tw.WriteLine("\t\t\t</RegOnOffData>");
                                    tw.WriteLine("\t\t</Action>");
                                }
                                break;
                        }
                    }
                }
                tw.WriteLine("\t</Actions>");
            }
            // Rule sets are the deepest section. Each Ruleset holds an optional ServerIDList and
            // an optional SeasonPrograms block, and each season program in turn holds optional
            // Pricing and DayProgs blocks, each gated by its own Count check.
            if (ListOfRules.Count > 0)
            {
                tw.WriteLine("\t<Rulesets>");
                foreach (RuleParameters RuleSet in ListOfRules.Values)
                {
                    if (!RuleSet.Status.ToBeRemoved)
                    {
                        // rulesetid is the entry's index; programnumber is Freitext after
                        // conversion by Converter.HexStr2OctetStr.
                        tw.WriteLine("\t\t<Ruleset rulesetid=\"" + RuleSet.index + "\" programnumber=\"" + Converter.HexStr2OctetStr(RuleSet.Freitext) + "\">");
                        if (RuleSet.ServerIdList.Count > 0)
                        {
                            tw.WriteLine("\t\t\t<ServerIDList>");
                            foreach (RuleSetServerId Server in RuleSet.ServerIdList.Values)
                            {
                                if (!Server.Status.ToBeRemoved)
                                {
                                    // ServerEntry is self-closing and carries both the entry index
                                    // and the server ID with "0x" removed as attributes.
                                    tw.WriteLine("\t\t\t\t<ServerEntry index=\"" + Server.index + "\" serverid=\"" + Server.ServerId.Replace("0x","") + "\"/>");
                                }
                            }
                            tw.WriteLine("\t\t\t</ServerIDList>");
                        }
                        if (RuleSet.SeasonProgList.Count > 0)
                        {
                            tw.WriteLine("\t\t\t<SeasonPrograms>");
                            foreach (SeasonProgramm SeasonProg in RuleSet.SeasonProgList.Values)
                            {
                                if (!SeasonProg.Status.ToBeRemoved)
                                {
                                    // Startzeitpunkt is a uint value turned into a DateTime by the
                                    // same converter used for timed rules.
                                    DateTime tS = Converter.UintUTCToDateTime(SeasonProg.Startzeitpunkt);

                                    // ToUniversalTime returns a UTC-kind value, so the "o"
                                    // round-trip format ends in "Z" and keeps seven
                                    // fractional-second digits. Einzelaktion is lowered like
                                    // StaticResult, giving "true" or "false".
                                    tw.WriteLine("\t\t\t\t<SeasonProgram seasonprogid=\"" + SeasonProg.index + "\" starttime=\"" + tS.ToUniversalTime().ToString("o") + "\" singleshot=\"" + SeasonProg.Einzelaktion.ToString().ToLower() + "\">");
                                    if (SeasonProg.TarifPreisListe.Count > 0)
                                    {
                                        // Pricing is written only when TarifPreisListe is
                                        // non-empty; flagged entries are skipped but still count
                                        // toward that check, so an empty Pricing element can
                                        // appear.
                                        tw.WriteLine("\t\t\t\t\t<Pricing>");
                                        foreach (TarifPreisKombination TarifPreisKb in SeasonProg.TarifPreisListe.Values)
                                        {
                                            if (!TarifPreisKb.Status.ToBeRemoved)
                                            {
                                                // Price and scaler go out as two separate attributes
                                                // straight from Preis.Value and Preis.Scaler;
                                                // nothing here combines them into one number.
                                                tw.WriteLine("\t\t\t\t\t\t<Tariff tariffid=\"" + TarifPreisKb.index + "\" tariffnumber=\"" + TarifPreisKb.Tarifnummer.Replace("0x", "") + "\" price=\"" + TarifPreisKb.Preis.Value + "\" scaler=\"" + TarifPreisKb.Preis.Scaler + "\"/>");

                                            }
                                        }
                                        tw.WriteLine("\t\t\t\t\t</Pricing>");
                                    }
                                    if (SeasonProg.TagesprogrammListe.Count > 0)
                                    {
                                        // <DayProgs>
                                        tw.WriteLine("\t\t\t\t\t<DayProgs>");
                                        // <DayProg>
                                        foreach (Tagesprogramm DayProg in SeasonProg.TagesprogrammListe.Values)
                                        {
                                            if (!DayProg.Status.ToBeRemoved)
                                            {
                                                tw.WriteLine("\t\t\t\t\t\t<DayProg dayprogid=\"" + DayProg.index + "\">");
                                                if (DayProg.ListeRegelnAktionen.Count > 0)
                                                {
                                                    // <RulesAndActions>
                                                    tw.WriteLine("\t\t\t\t\t\t\t<RulesAndActions>");
                                                    // <RuleAndActions>
                                                    foreach (RegelUndAktionslisten RlAct in DayProg.ListeRegelnAktionen.Values)
                                                    {
                                                        if (!RlAct.Status.ToBeRemoved)
                                                        {
                                                            tw.WriteLine("\t\t\t\t\t\t\t\t<RuleAndActions ruleactionid=\"" + RlAct.index + "\">");
                                                            // Regel is a hex string, and only its last two
                                                            // characters are passed to
                                                            // Converter.HexStringToSInt; for example, a Regel
                                                            // ending in "0A" sends "0A". A Regel shorter than
                                                            // two characters makes Substring throw
                                                            // ArgumentOutOfRangeException, which stops the
                                                            // export with part of the text already written to
                                                            // tw.
                                                            tw.WriteLine("\t\t\t\t\t\t\t\t\t<Rule>" + Converter.HexStringToSInt(RlAct.Regel.Substring(RlAct.Regel.Length - 2, 2)) + "</Rule>");
                                                            if (RlAct.ListeAktionen.Count > 0)
                                                            {
                                                                // <Action>
                                                                foreach (RegelAktion RulAct in RlAct.ListeAktionen.Values)
                                                                {
                                                                    // Each linked action becomes an outer Action element
                                                                    // holding the link's index, wrapping an inner Action
                                                                    // element with the parsed action id; AktionId
                                                                    // follows the same last-two-characters rule as
                                                                    // Regel.
                                                                    tw.WriteLine("\t\t\t\t\t\t\t\t\t<Action actionid=\"" + RulAct.index+ "\">");
                                                                    tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Action>" + Converter.HexStringToSInt(RulAct.AktionId.Substring(RulAct.AktionId.Length - 2, 2)) + "</Action>");
                                                                    tw.WriteLine("\t\t\t\t\t\t\t\t\t</Action>");
                                                                }
                                                            }
                                                            tw.WriteLine("\t\t\t\t\t\t\t\t</RuleAndActions>");
                                                        }
                                                    }
                                                    tw.WriteLine("\t\t\t\t\t\t\t</RulesAndActions>");
                                                }
                                                // </RulesAndActions>
                                                switch (DayProg.DefinitionType)
                                                {
                                                    case "0x8181C7A00DFF":
                                                        tw.WriteLine("\t\t\t\t\t\t\t<DayDefinition daytype=\"WEEKDAY\" dayprio=\"" + DayProg.TagesPrio + "\">");
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t<WeekdayData>");
                                                        Tag_Wochentag wt = DayProg.WochenTag;
                                                        // Bits 0 to 6 of Bitcoding mark Monday to Sunday.
                                                        // When all seven are set, the single value
                                                        // EveryWeekDay replaces the list; otherwise one
                                                        // WeekDay element is written per set bit, Monday
                                                        // first. Examples: 0x05 gives Monday then Wednesday,
                                                        // 0x7F gives EveryWeekDay, and 0x00 leaves
                                                        // WeekdayData empty. Bits above 0x40 are not
                                                        // examined.
                                                        if ((wt.Bitcoding & 0x7F) == 0x7F)
                                                        {
                                                            tw.WriteLine("\t\t\t\t\t\t\t\t\t<WeekDay>EveryWeekDay</WeekDay>");
                                                        } 
                                                        else
                                                        {
                                                            if ((wt.Bitcoding & 0x01) == 0x01)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t<WeekDay>Monday</WeekDay>");
                                                            }
                                                            if ((wt.Bitcoding & 0x02) == 0x02)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t<WeekDay>Tuesday</WeekDay>");
                                                            }
                                                            if ((wt.Bitcoding & 0x04) == 0x04)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t<WeekDay>Wednesday</WeekDay>");
                                                            }
                                                            if ((wt.Bitcoding & 0x08) == 0x08)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t<WeekDay>Thursday</WeekDay>");
                                                            }
                                                            if ((wt.Bitcoding & 0x10) == 0x10)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t<WeekDay>Friday</WeekDay>");
                                                            }
                                                            if ((wt.Bitcoding & 0x20) == 0x20)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t<WeekDay>Saturday</WeekDay>");
                                                            }
                                                            if ((wt.Bitcoding & 0x40) == 0x40)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t<WeekDay>Sunday</WeekDay>");
                                                            }
                                                        }
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t</WeekdayData>");
                                                        tw.WriteLine("\t\t\t\t\t\t\t</DayDefinition>");
                                                        break;
                                                    case "0x8181C7A00EFF":
                                                        tw.WriteLine("\t\t\t\t\t\t\t<DayDefinition daytype=\"FIXEDDATE\" dayprio=\"" + DayProg.TagesPrio + "\">");
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t<FixedDateData>");
                                                        // Datum.value goes through the same uint-to-DateTime
                                                        // conversion and UTC round-trip format as the season
                                                        // program start, so the full date and time are
                                                        // written, not just the day.
                                                        DateTime fD = Converter.UintUTCToDateTime(DayProg.Datum.value);
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t\t<Date>" + fD.ToUniversalTime().ToString("o") + "</Date>");
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t</FixedDateData>");
                                                        tw.WriteLine("\t\t\t\t\t\t\t</DayDefinition>");
                                                        break;
                                                    case "0x8181C7A00FFF":
                                                        tw.WriteLine("\t\t\t\t\t\t\t<DayDefinition daytype=\"REFERENCE\" dayprio=\"" + DayProg.TagesPrio + "\">");
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t<ReferenceData>");
                                                        // Offset is written as-is, taken straight from
                                                        // DayProg.Referenz, ahead of the reference day and
                                                        // months.
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t\t<Offset>" + DayProg.Referenz.Offset + "</Offset>");
                                                        Tag_Referenz rf = DayProg.Referenz;
                                                        string day = "";
                                                        // Bedeutung values 1 through 9 map to fixed day
                                                        // names; any other value leaves day as an empty
                                                        // string, so ReferenceDay is written empty rather
                                                        // than omitted.
                                                        switch (rf.Referenz.Bedeutung)
                                                        {
                                                            case 1:
                                                                day = "StartOfMonth";
                                                                break;
                                                            case 2:
                                                                day = "EndOfMonth";
                                                                break;
                                                            case 3:
                                                                day = "FirstSundayOfMonth";
                                                                break;
                                                            case 4:
                                                                day = "LastSundayOfMonth";
                                                                break;
                                                            case 5:
                                                                day = "EasterSunday";
                                                                break;
                                                            case 6:
                                                                day = "FirstOfJanuary";
                                                                break;
                                                            case 7:
                                                                day = "FirstWorkdayOfMonth";
                                                                break;
                                                            case 8:
                                                                day = "LastWorkdayOfMonth";
                                                                break;
                                                            case 9:
                                                                day = "PrayerAndRepentance";
                                                                break;
                                                        }
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t\t<ReferenceDay>" + day + "</ReferenceDay>");
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t\t<ReferenceMonths>");
                                                        // The low twelve bits of Zeitpunkt mark January
                                                        // (0x001) through December (0x800). When all twelve
                                                        // are set, EveryMonth is written alone; otherwise
                                                        // each set bit adds a Month element in calendar
                                                        // order. Example: 0x801 writes January then
                                                        // December, and 0x000 leaves ReferenceMonths empty.
                                                        // Bits above 0x800 are not examined.
                                                        if ((rf.Referenz.Zeitpunkt & 0xFFF) == 0xFFF)
                                                        {
                                                            tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>EveryMonth</Month>");
                                                        }
                                                        else
                                                        {
                                                            if ((rf.Referenz.Zeitpunkt & 0x001) == 0x001)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>January</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x002) == 0x002)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>February</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x004) == 0x004)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>March</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x008) == 0x008)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>April</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x010) == 0x010)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>May</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x020) == 0x020)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>June</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x040) == 0x040)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>July</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x080) == 0x080)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>August</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x100) == 0x100)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>September</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x200) == 0x200)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>October</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x400) == 0x400)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>November</Month>");
                                                            }
                                                            if ((rf.Referenz.Zeitpunkt & 0x800) == 0x800)
                                                            {
                                                                tw.WriteLine("\t\t\t\t\t\t\t\t\t\t<Month>December</Month>");
                                                            }
                                                        }
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t\t</ReferenceMonths>");
                                                        tw.WriteLine("\t\t\t\t\t\t\t\t</ReferenceData>");
                                                        tw.WriteLine("\t\t\t\t\t\t\t</DayDefinition>");
                                                        break;
                                                }
                                                // DayProg closes after its optional rules block and
                                                // its day definition, so in the output
                                                // RulesAndActions, when present, always comes before
                                                // DayDefinition.
                                                tw.WriteLine("\t\t\t\t\t\t</DayProg>");
                                            }
                                        }
                                        tw.WriteLine("\t\t\t\t\t</DayProgs>");
                                    }
                                    tw.WriteLine("\t\t\t\t</SeasonProgram>");
                                }
                            }
                            tw.WriteLine("\t\t\t</SeasonPrograms>");
                        }
                        tw.WriteLine("\t\t</Ruleset>");
                    }
                }
                tw.WriteLine("\t</Rulesets>");
            }
            tw.WriteLine("</SwitchingPrg>");
        }

        public void ExportXmlStatus(TextWriter tw)
        {
        }

        /// <summary>
        /// Passes true as the first argument and the requested state as the second to
        /// WriteButtonEnableVisible, then mirrors the state onto ruleSets. The null check lets the
        /// call run without throwing while ruleSets is null.
        /// </summary>
        public void InputEnable( bool enable)
        {
            WriteButtonEnableVisible(true, enable);
            if (ruleSets != null)
            {
                ruleSets.Enabled = enable;
            }
        }

        /// <summary>
        /// Controls are re-enabled first so input is not left locked after the timeout, and then
        /// Status becomes eState.Error; the barker argument is not read.
        /// </summary>
        public override void onTimeoutOccored(object barker)
        {
            InputEnable(true);
            Status = eState.Error;

        }

        /// <summary>
        /// Brackets the page's output in a PANEL element of type SwitchingPrg. SaveXml and then
        /// ExportXmlStatus write between the opening and closing lines, so the closing line must
        /// stay last for the element to balance.
        /// </summary>
        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<PANEL Type=\"SwitchingPrg\">");
            SaveXml(tw);           
            ExportXmlStatus(tw);

            tw.WriteLine("</PANEL>");
        }
    }
}
