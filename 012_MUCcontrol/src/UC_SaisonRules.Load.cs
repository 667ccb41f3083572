/*
 * Rebuilds the page's rule definitions, actions and rule sets from an XML switching-program
 * document, replacing whatever the three collections held before. LoadData walks every
 * SwitchingPrg element and sends its Rules, Actions and Rulesets children to three parsing
 * branches. Each branch builds objects keyed by an Obis_Id made of a fixed prefix plus the
 * element's numeric id in hex, and rule sets refer to rules and actions through text built the
 * same way. After the rules and after the actions, fillRuleDefs and fillActionDefs run; once
 * everything is parsed, input is enabled and the optional RefreshController callback is asked for
 * MODE_GET_RULES. Each element is parsed inside its own try block, so a malformed value drops only
 * the smallest enclosing piece and parsing continues.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

using CommonData;


namespace MUCcontrol
{
    public partial class UC_SaisonRules : UCtrlPage
    {
        /*********************************************************************/
        public override void LoadData(string xml)
        {
            // IsImported is set before the try block. It therefore reads true even when the XML
            // cannot be parsed and nothing gets loaded.
            this.IsImported = true;
            try
            {
                // All three collections are emptied before any parsing starts. If LoadXml then
                // throws, the page is left with empty lists, and the outer catch skips InputEnable
                // and the refresh callback as well.
                this.ListOfRuleDefinitions.Clear();
                this.ListOfActions.Clear();
                this.ListOfRules.Clear();
                XmlDocument responseXml = new XmlDocument();
                // LoadXml throws on text that is not well-formed XML. That exception bypasses
                // every inner catch and lands in the outermost one at the end of the method.
                responseXml.LoadXml(xml);

                // GetElementsByTagName searches the whole document at any depth. SwitchingPrg
                // elements are found wherever they sit, and all of them are handled in document
                // order.
                XmlNodeList n = responseXml.GetElementsByTagName("SwitchingPrg");
                // When the document has no SwitchingPrg element, the lists stay empty, but
                // InputEnable and the refresh callback still run after this block.
                if (n.Count > 0)
                {
                    // The working variables are declared once here and reused for every element.
                    // Each branch resets the ones whose old value would otherwise leak, such as
                    // index, index2, index3 and sT, before it reads the attributes of a new
                    // element.
                    int index = 0;
                    RuleDefinition ruleDef;
                    UInt32 val;
                    DateTime zeit2;
                    UInt32 val2;
                    int index2 = 0;
                    ActionProperty tempActionProperty;
                    int index3 = 0;
                    String sT;
                    RuleParameters tempSaisonRule;
                    RuleSetServerId tempServerId;
                    SeasonProgramm tempSeasonProg;
                    DateTime Nullzeit;
                    TarifPreisKombination tempPreisKombi;
                    Tagesprogramm tempDoD;
                    RegelUndAktionslisten tempRegAkt;
                    RegelAktion tempRegel;
                    Tag_Wochentag tempWocheTag;
                    bool eventMatched;
                    DateTime val3;
                    Tag_Referenz tempref;
                    bool monthMatched;
                    // The lists are not cleared between SwitchingPrg elements. Entries from
                    // several such elements accumulate in the same collections, and each one goes
                    // through the same Add calls.
                    foreach (XmlNode nOuter in n)
                    {
                        // This try covers one whole SwitchingPrg element. It only catches what the
                        // finer-grained try blocks inside let through, so a failure here abandons
                        // the rest of this element but not the following ones.
                        try
                        {
                        if (nOuter.HasChildNodes)
                        {
                            // Children are dispatched by exact element name. Names other than
                            // Rules, Actions and Rulesets are ignored, and a container without
                            // child nodes is skipped by the HasChildNodes tests, so its fill
                            // method is not called either.
                            foreach (XmlNode nInner in nOuter.ChildNodes)
                            {
                                // One try per container child, so an unexpected failure in one
                                // container does not prevent the next Rules, Actions or Rulesets
                                // element from being parsed.
                                try
                                {
                                // The Rules branch turns each Rule child into one RuleDefinition
                                // and stores it in ListOfRuleDefinitions under its Obis_Id.
                                if (nInner.Name == "Rules" && nInner.HasChildNodes)
                                {
                                    foreach (XmlNode rule in nInner.ChildNodes)
                                    {
                                        // Each Rule is parsed under its own try, so an exception
                                        // while building or adding one rule drops only that rule
                                        // and the loop moves on to the next child.
                                        try
                                        {
                                        // Only elements named Rule are parsed. Whitespace,
                                        // comments or other element names under Rules fall through
                                        // without creating anything.
                                        if (rule.Name == "Rule")
                                        {
                                            // index is reset to -1 for every rule. A Rule whose
                                            // ruleid attribute is missing or unreadable therefore
                                            // still gets an id, -1, rather than the id of the
                                            // previous rule.
                                            index = -1;
                                            if (rule.Attributes != null)
                                            {
                                                // Attributes are matched by name inside the loop, so
                                                // their order in the XML does not matter and any
                                                // unknown attribute is ignored.
                                                foreach (XmlNode info in rule.Attributes)
                                                {
                                                    try
                                                    {
                                                    if (info.Name == "ruleid")
                                                    {
                                                        // Convert.ToInt32 throws FormatException for
                                                        // non-integer text and OverflowException for values
                                                        // outside the Int32 range. The catch just below
                                                        // absorbs both and leaves index at -1.
                                                        index = Convert.ToInt32(info.Value);
                                                    }
                                                    else if (info.Name == "ruletype")
                                                    {
                                                        String type = info.Value;
                                                    }
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // A fresh RuleDefinition is created for every Rule
                                            // element and marked as new through Status.IsNew. The
                                            // same marking is applied to every object this method
                                            // creates.
                                            ruleDef = new RuleDefinition();
                                            ruleDef.Status.IsNew = true;
                                            ruleDef.index = index;
                                            // The key is the fixed prefix plus index in uppercase
                                            // hex with at least two digits. ruleid 5 gives "05"
                                            // and the key "0x8181C7A03505", 200 gives "C8", and
                                            // 300 gives "12C", which makes the key one character
                                            // longer. An index of -1 is formatted as "FFFFFFFF".
                                            ruleDef.Obis_Id = "0x8181C7A035" + ruleDef.index.ToString("X2");

                                            if (rule.HasChildNodes)
                                            {
                                                // Each child element names the kind of rule. The
                                                // matching branch sets RuleType and fills only the
                                                // sub-object for that kind. If more than one kind is
                                                // present, the last one processed decides RuleType,
                                                // while sub-objects filled earlier keep their
                                                // values.
                                                foreach (XmlNode ChildNode in rule.ChildNodes)
                                                {
                                                    try
                                                    {
                                                    // The data element must have children to count. An
                                                    // empty ThresholdData leaves RuleType unchanged,
                                                    // just like an unknown element name.
                                                    if (ChildNode.Name == "ThresholdData" && ChildNode.HasChildNodes)
                                                    {
                                                        ruleDef.RuleType = RuleDefinition.eRuleType.Threshold;
                                                        // The inner children of the data element carry the
                                                        // individual settings. Each is read in its own try
                                                        // block, so a bad value skips only that setting.
                                                        foreach (XmlNode ChildChildNode in ChildNode.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                            // Values are read from LastChild, the last node
                                                            // inside the element, which for a simple element is
                                                            // its text. An empty element has no LastChild and is
                                                            // skipped, leaving the field as the constructor set
                                                            // it.
                                                            if (ChildChildNode.Name == "SourceServerID")
                                                            {
                                                                if (ChildChildNode.LastChild != null)
                                                                {
                                                                    // The server id text goes through
                                                                    // CommonResources.get0xHexNumber before it is
                                                                    // stored. The same conversion is applied to every
                                                                    // server id and obis value read in this method.
                                                                    ruleDef.rDef_Threashold.ServerId = CommonResources.get0xHexNumber(ChildChildNode.LastChild.Value);
                                                                }
                                                            }
                                                            else if (ChildChildNode.Name == "SourceObis")
                                                            {
                                                                if (ChildChildNode.LastChild != null)
                                                                {
                                                                    // The source obis name is converted and stored the
                                                                    // same way as the server id, in the threshold
                                                                    // sub-object's ObjName.
                                                                    ruleDef.rDef_Threashold.ObjName = CommonResources.get0xHexNumber(ChildChildNode.LastChild.Value);
                                                                }
                                                            }
                                                            else if (ChildChildNode.Name == "UpperThreshold")
                                                            {
                                                                if (ChildChildNode.LastChild != null)
                                                                {
                                                                    // Each threshold is wrapped in a new PeriodEntry
                                                                    // built from the element text together with a fixed
                                                                    // identifier, "4" and "uint". The upper and lower
                                                                    // thresholds differ only in that identifier.
                                                                    ruleDef.rDef_Threashold.UpperThreshold = new PeriodEntry(ChildChildNode.LastChild.Value, "0x8181C7A03803", "4", "uint");
                                                                }
                                                            }
                                                            else if (ChildChildNode.Name == "LowerThreshold")
                                                            {
                                                                if (ChildChildNode.LastChild != null)
                                                                {
                                                                    ruleDef.rDef_Threashold.LowerThreshold = new PeriodEntry(ChildChildNode.LastChild.Value, "0x8181C7A03804", "4", "uint");
                                                                }
                                                            }
                                                            else if (ChildChildNode.Name == "Condition")
                                                            {
                                                                if (ChildChildNode.LastChild != null)
                                                                {
                                                                    // The five condition names map to the codes 0 to 4
                                                                    // in the order listed. An unrecognised name matches
                                                                    // no case and leaves Condition unchanged without
                                                                    // raising an error.
                                                                    switch (ChildChildNode.LastChild.Value)
                                                                    {
                                                                        case "EQUAL_TO_UPPER_THRESHOLD": ruleDef.rDef_Threashold.Condition = 0; break;
                                                                        case "LAGER_THAN_UPPER_THRESHOLD": ruleDef.rDef_Threashold.Condition = 1; break;
                                                                        case "SMALLER_THAN_LOWER_THRESHOLD": ruleDef.rDef_Threashold.Condition = 2; break;
                                                                        case "GREATER_OR_EQUAL_TO_UPPER_THRESHOLD": ruleDef.rDef_Threashold.Condition = 3; break;
                                                                        case "SMALLER_OR_EQUAL_TO_LOWER_THRESHOLD": ruleDef.rDef_Threashold.Condition = 4; break;
                                                                    }
                                                                }
                                                            }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    else if (ChildNode.Name == "SignalInputData" && ChildNode.HasChildNodes)
                                                    {
                                                        // A signal-input rule reads the same source server
                                                        // and obis elements as a threshold rule, but stores
                                                        // them in rDef_SignalInput, together with a trigger
                                                        // code.
                                                        ruleDef.RuleType = RuleDefinition.eRuleType.Signalinput;
                                                        foreach (XmlNode ChildChildNode in ChildNode.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                            if (ChildChildNode.Name == "SourceServerID")
                                                            {
                                                                if (ChildChildNode.LastChild != null)
                                                                {
                                                                    // The conversion is the same as for threshold
                                                                    // sources. Only the target sub-object differs.
                                                                    ruleDef.rDef_SignalInput.ServerId = CommonResources.get0xHexNumber(ChildChildNode.LastChild.Value);
                                                                }
                                                            }
                                                            else if (ChildChildNode.Name == "SourceObis")
                                                            {
                                                                if (ChildChildNode.LastChild != null)
                                                                {
                                                                    ruleDef.rDef_SignalInput.ObjName = CommonResources.get0xHexNumber(ChildChildNode.LastChild.Value);
                                                                }
                                                            }
                                                            else if (ChildChildNode.Name == "SignalInputTrigger")
                                                            {
                                                                if (ChildChildNode.LastChild != null)
                                                                {
                                                                    // The four trigger names map to the codes 1 to 4 in
                                                                    // Flank_StateOfArt. Any other text leaves the
                                                                    // previous value in place.
                                                                    switch (ChildChildNode.LastChild.Value)
                                                                    {
                                                                        case "RISING_SLOPE": ruleDef.rDef_SignalInput.Flank_StateOfArt = 1; break;
                                                                        case "FALLING_SLOPE": ruleDef.rDef_SignalInput.Flank_StateOfArt = 2; break;
                                                                        case "INPUTSTATE_ACTIVE": ruleDef.rDef_SignalInput.Flank_StateOfArt = 3; break;
                                                                        case "INPUTSTATE_INACTIVE": ruleDef.rDef_SignalInput.Flank_StateOfArt = 4; break;
                                                                    }
                                                                }
                                                            }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    else if (ChildNode.Name == "TimedData" && ChildNode.HasChildNodes)
                                                    {
                                                        // A timed rule carries a start and an end time of
                                                        // day. Both are reduced to a count of seconds, as
                                                        // shown below.
                                                        ruleDef.RuleType = RuleDefinition.eRuleType.Timed;
                                                        foreach (XmlNode ChildChildNode in ChildNode.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                            if (ChildChildNode.Name == "StartTime")
                                                            {
                                                                if (ChildChildNode.LastChild != null)
                                                                {
                                                                    // DateTime.TryParse never throws. For text it cannot
                                                                    // read, it returns false and the trigger time keeps
                                                                    // its previous value. A time-only string such as
                                                                    // "14:30" parses onto the current date, and only its
                                                                    // time part is used.
                                                                    if (DateTime.TryParse(ChildChildNode.LastChild.Value, out val3))
                                                                    {
                                                                        // The time of day is turned into seconds since
                                                                        // midnight from hours and minutes only, so the
                                                                        // seconds of the parsed value are dropped.
                                                                        // "14:30:45" gives 14*3600 + 30*60 = 52200. The
                                                                        // largest possible result, 23:59, is 86340 and fits
                                                                        // easily in UInt32.
                                                                        val = (UInt32)(val3.Minute * 60 + val3.Hour * 3600);
                                                                        ruleDef.rDef_Timed.TriggerTimeValue = val;
                                                                    }
                                                                }
                                                            }
                                                            else if (ChildChildNode.Name == "EndTime")
                                                            {
                                                                // EndTime uses the same conversion with the null
                                                                // check and the parse folded into one condition. The
                                                                // short-circuit && calls TryParse only when
                                                                // LastChild exists.
                                                                if ((ChildChildNode.LastChild != null) && (DateTime.TryParse(ChildChildNode.LastChild.Value, out zeit2)))
                                                                {
                                                                    // Example: an EndTime of "06:15" gives 6*3600 +
                                                                    // 15*60 = 22500 seconds, stored as ResetTimeValue.
                                                                    val2 = (UInt32)(zeit2.Minute * 60 + zeit2.Hour * 3600);
                                                                    ruleDef.rDef_Timed.ResetTimeValue = val2;
                                                                }
                                                            }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    else if (ChildNode.Name == "StaticData" && ChildNode.HasChildNodes)
                                                    {
                                                        // A static rule carries a single fixed boolean
                                                        // result and nothing else.
                                                        ruleDef.RuleType = RuleDefinition.eRuleType.Static;
                                                        foreach (XmlNode ChildChildNode in ChildNode.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                            if (ChildChildNode.Name == "StaticResult")
                                                            {
                                                                if (ChildChildNode.LastChild != null)
                                                                {
                                                                    // Convert.ToBoolean on a string accepts only "true"
                                                                    // or "false" in any letter case, with surrounding
                                                                    // white space allowed. Text such as "1" or "yes"
                                                                    // throws FormatException; the catch below absorbs it
                                                                    // and StatisticResult keeps its previous value.
                                                                    ruleDef.rDef_Static.StatisticResult = Convert.ToBoolean(ChildChildNode.LastChild.Value);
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
                                            // The rule is added even when none of its data
                                            // elements was recognised, in which case RuleType
                                            // stays as constructed. If Add throws, the per-rule
                                            // catch drops only this rule.
                                            this.ListOfRuleDefinitions.Add(ruleDef.Obis_Id, ruleDef);
                                        }
                                        }
                                        catch { }
                                    }
                                    // fillRuleDefs runs once for each Rules element, after all its
                                    // Rule children have been handled. It also runs when every
                                    // Rule under that element failed to parse.
                                    this.fillRuleDefs();
                                }
                                else if (nInner.Name == "Actions" && nInner.HasChildNodes)
                                {
                                    // The Actions branch follows the same pattern as the Rules
                                    // branch. Each Action child becomes one ActionProperty stored
                                    // in ListOfActions under its Obis_Id.
                                    foreach (XmlNode Whole_Action in nInner.ChildNodes)
                                    {
                                        try
                                        {
                                        // Only elements named Action are parsed here. Anything
                                        // else under Actions is ignored.
                                        if (Whole_Action.Name == "Action")
                                        {
                                            // index2 is reset to -1 for every action, so a missing
                                            // or unreadable actionid gives -1 and never reuses the
                                            // previous action's id.
                                            index2 = -1;
                                            if (Whole_Action.Attributes != null)
                                            {
                                                foreach (XmlNode info in Whole_Action.Attributes)
                                                {
                                                    try
                                                    {
                                                    if (info.Name == "actionid")
                                                    {
                                                        // A non-integer or out-of-range actionid throws, and
                                                        // the catch below keeps index2 at -1.
                                                        index2 = Convert.ToInt32(info.Value);
                                                    }
                                                    else if (info.Name == "actiontype")
                                                    {
                                                        String type = info.Value;
                                                    }
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // The action object is created and flagged as new
                                            // before its children are read. Its key depends only
                                            // on the actionid attribute.
                                            tempActionProperty = new ActionProperty();
                                            tempActionProperty.Status.IsNew = true;
                                            tempActionProperty.index = index2;
                                            // The key is the prefix plus the id in
                                            // at-least-two-digit uppercase hex, so actionid 3
                                            // gives "0x8181C7A01503". Rule sets build their action
                                            // references with the same prefix and format, so a
                                            // reference equals this key whenever the ids agree.
                                            tempActionProperty.Obis_Id = "0x8181C7A015" + tempActionProperty.index.ToString("X2");

                                            if (Whole_Action.HasChildNodes)
                                            {
                                                foreach (XmlNode Action in Whole_Action.ChildNodes)
                                                {
                                                    try
                                                    {
                                                    // Only a RegOnOffData element with children is
                                                    // recognised as action content. ActionType is set to
                                                    // its fixed identifier only in that case; otherwise
                                                    // it stays as constructed.
                                                    if (Action.Name == "RegOnOffData" && Action.HasChildNodes)
                                                    {
                                                        tempActionProperty.ActionType = "0x8181C7A016FF";
                                                        // Each register description under RegOnOffData is
                                                        // handled in its own try, so an error in one does
                                                        // not stop the other from being read.
                                                        foreach (XmlNode ChildNode in Action.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                            // The register target is either RegisterEDL40 or
                                                            // RegisterExtern. Each sets RegType to its own
                                                            // identifier and fills its own sub-object. If both
                                                            // are present, the one later in document order
                                                            // decides RegType.
                                                            if (ChildNode.Name == "RegisterEDL40" && ChildNode.HasChildNodes)
                                                            {
                                                                tempActionProperty.RegisterOnOff.RegType = "0x8181C7A01DFF";
                                                                foreach (XmlNode ChildChildNode in ChildNode.ChildNodes)
                                                                {
                                                                    try
                                                                    {
                                                                    // The EDL40 register takes a target server id and
                                                                    // two obis names, a total and a tariff register. All
                                                                    // three go through get0xHexNumber.
                                                                    if (ChildChildNode.Name == "TargetServerID")
                                                                    {
                                                                        if (ChildChildNode.LastChild != null)
                                                                        {
                                                                            tempActionProperty.RegisterOnOff.RegisterEDL40.ServerId = CommonResources.get0xHexNumber(ChildChildNode.LastChild.Value);
                                                                        }
                                                                    }
                                                                    else if (ChildChildNode.Name == "TotalObis")
                                                                    {
                                                                        if (ChildChildNode.LastChild != null)
                                                                        {
                                                                            // TotalObis fills NameTotalReg, and TariffObis below
                                                                            // fills NameTarifReg. Both are converted in the same
                                                                            // way as the server id.
                                                                            tempActionProperty.RegisterOnOff.RegisterEDL40.NameTotalReg = CommonResources.get0xHexNumber(ChildChildNode.LastChild.Value);
                                                                        }
                                                                    }
                                                                    else if (ChildChildNode.Name == "TariffObis")
                                                                    {
                                                                        if (ChildChildNode.LastChild != null)
                                                                        {
                                                                            tempActionProperty.RegisterOnOff.RegisterEDL40.NameTarifReg = CommonResources.get0xHexNumber(ChildChildNode.LastChild.Value);
                                                                        }
                                                                    }
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                            else if (ChildNode.Name == "RegisterExtern" && ChildNode.HasChildNodes)
                                                            {
                                                                // The external register sets its own RegType and
                                                                // fills RegisterExtern with a server id, one obis
                                                                // name, tariff information and a retrigger period.
                                                                tempActionProperty.RegisterOnOff.RegType = "0x8181C7A01CFF";
                                                                foreach (XmlNode ChildChildNode in ChildNode.ChildNodes)
                                                                {
                                                                    try
                                                                    {
                                                                    if (ChildChildNode.Name == "TargetServerID")
                                                                    {
                                                                        if (ChildChildNode.LastChild != null)
                                                                        {
                                                                            tempActionProperty.RegisterOnOff.RegisterExtern.ServerId = CommonResources.get0xHexNumber(ChildChildNode.LastChild.Value);
                                                                        }
                                                                    }
                                                                    else if (ChildChildNode.Name == "TargetObis")
                                                                    {
                                                                        if (ChildChildNode.LastChild != null)
                                                                        {
                                                                            // TargetObis is stored in the external register's
                                                                            // Name after the usual hex conversion.
                                                                            tempActionProperty.RegisterOnOff.RegisterExtern.Name = CommonResources.get0xHexNumber(ChildChildNode.LastChild.Value);
                                                                        }
                                                                    }
                                                                    else if (ChildChildNode.Name == "TariffInfo")
                                                                    {
                                                                        if (ChildChildNode.LastChild != null)
                                                                        {
                                                                            // TariffInfo is parsed as a decimal UInt32.
                                                                            // Negative, fractional or non-numeric text throws,
                                                                            // and TarifInformation keeps its previous value.
                                                                            tempActionProperty.RegisterOnOff.RegisterExtern.TarifInformation = Convert.ToUInt32(ChildChildNode.LastChild.Value);
                                                                        }
                                                                    }
                                                                    else if (ChildChildNode.Name == "RetriggerPeriod")
                                                                    {
                                                                        if (ChildChildNode.LastChild != null)
                                                                        {
                                                                            // RetriggerPeriod is parsed as a decimal UInt32. If
                                                                            // parsing throws, neither the assignment nor the
                                                                            // minimum check below takes place, and the previous
                                                                            // value stays.
                                                                            tempActionProperty.RegisterOnOff.RegisterExtern.RetriggerPeriod = Convert.ToUInt32(ChildChildNode.LastChild.Value);
                                                                            // The retrigger period has a floor of 30000. "5000"
                                                                            // is stored as 30000, while "45000" is kept as it
                                                                            // is. A value of exactly 30000 is left unchanged.
                                                                            if (tempActionProperty.RegisterOnOff.RegisterExtern.RetriggerPeriod < 30000)
                                                                            {
                                                                                tempActionProperty.RegisterOnOff.RegisterExtern.RetriggerPeriod = 30000;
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
                                                    catch { }
                                                }
                                            }
                                            // The action is added even when it had no
                                            // RegOnOffData, with ActionType and the register
                                            // objects left as constructed.
                                            this.ListOfActions.Add(tempActionProperty.Obis_Id, tempActionProperty);
                                        }
                                        }
                                        catch { }
                                    }
                                    // fillActionDefs runs once per Actions element, after all of
                                    // its Action children have been added to ListOfActions.
                                    this.fillActionDefs();
                                }
                                else if (nInner.Name == "Rulesets" && nInner.HasChildNodes)
                                {
                                    // The Rulesets branch builds one RuleParameters per Ruleset
                                    // element. Each holds a ServerIdList and a SeasonProgList, and
                                    // is stored in ListOfRules under its Obis_Id.
                                    foreach (XmlNode Whole_RuleSet in nInner.ChildNodes)
                                    {
                                        try
                                        {
                                        // Only elements named Ruleset are parsed. Each is wrapped
                                        // in its own try so one broken rule set does not stop the
                                        // rest.
                                        if (Whole_RuleSet.Name == "Ruleset")
                                        {
                                            // index3 and sT are reset for every rule set, so a
                                            // missing rulesetid or programnumber never inherits
                                            // the value from the rule set before it.
                                            index3 = -1;
                                            sT = "";
                                            if (Whole_RuleSet.Attributes != null)
                                            {
                                                foreach (XmlNode info in Whole_RuleSet.Attributes)
                                                {
                                                    try
                                                    {
                                                    if (info.Name == "rulesetid")
                                                    {
                                                        // An unreadable rulesetid throws, and index3 stays
                                                        // -1 for this rule set.
                                                        index3 = Convert.ToInt32(info.Value);
                                                    }
                                                    else if (info.Name == "programnumber")
                                                    {
                                                        // The programnumber is kept as raw text here and
                                                        // only converted when Freitext is set below.
                                                        sT = info.Value;
                                                    }
                                                    }
                                                    catch { }
                                                }
                                            }
                                            tempSaisonRule = new RuleParameters();
                                            tempSaisonRule.Status.IsNew = true;
                                            tempSaisonRule.index = index3;
                                            // The key uses the same prefix-plus-X2 scheme as the
                                            // other objects, so rulesetid 1 gives
                                            // "0x8181C7A00101".
                                            tempSaisonRule.Obis_Id = "0x8181C7A001" + tempSaisonRule.index.ToString("X2");
                                            // Freitext is "0x" followed by what
                                            // Converter.OctetStr2HexStr returns for the
                                            // programnumber text.
                                            tempSaisonRule.Freitext = "0x" + Converter.OctetStr2HexStr(sT);

                                            // A Ruleset can hold a ServerIDList and
                                            // SeasonPrograms. Both are optional and may appear in
                                            // either order; other children are ignored.
                                            if (Whole_RuleSet.HasChildNodes)
                                            {
                                                foreach (XmlNode ChildNode in Whole_RuleSet.ChildNodes)
                                                {
                                                    try
                                                    {
                                                    // The server list is only read when the ServerIDList
                                                    // element has children, each expected to be a
                                                    // ServerEntry.
                                                    if (ChildNode.Name == "ServerIDList" && ChildNode.HasChildNodes)
                                                    {
                                                        foreach (XmlNode ServerID in ChildNode.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                            // A ServerEntry is read only from its attributes,
                                                            // and only when it has some. Its child nodes, if
                                                            // any, are ignored.
                                                            if (ServerID.Name == "ServerEntry" && ServerID.Attributes != null)
                                                            {
                                                                // A new RuleSetServerId is created per entry. Its
                                                                // index and serverid attributes may come in any
                                                                // order.
                                                                tempServerId = new RuleSetServerId();
                                                                tempServerId.Status.IsNew = true;
                                                                foreach (XmlNode info in ServerID.Attributes)
                                                                {
                                                                    try
                                                                    {
                                                                    if (info.Name == "index")
                                                                    {
                                                                        tempServerId.index = Convert.ToInt32(info.Value);
                                                                        // Obis_Id is set only after index parses. If the
                                                                        // index attribute is missing or unreadable, Obis_Id
                                                                        // keeps whatever the RuleSetServerId constructor
                                                                        // gave it, and that value becomes the key below.
                                                                        tempServerId.Obis_Id = "0x8181C7A002" + tempServerId.index.ToString("X2");
                                                                    }
                                                                    else if (info.Name == "serverid")
                                                                    {
                                                                        // The server id attribute is converted with
                                                                        // get0xHexNumber, like every other server id in this
                                                                        // method.
                                                                        tempServerId.ServerId = CommonResources.get0xHexNumber(info.Value);
                                                                    }
                                                                    }
                                                                    catch { }
                                                                }
                                                                // Each entry goes into the rule set's own
                                                                // ServerIdList. If Add throws, the per-entry catch
                                                                // drops only this server entry.
                                                                tempSaisonRule.ServerIdList.Add(tempServerId.Obis_Id, tempServerId);
                                                            }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    else if (ChildNode.Name == "SeasonPrograms" && ChildNode.HasChildNodes)
                                                    {
                                                        // Each SeasonProgram becomes a SeasonProgramm with
                                                        // its own tariff price list and day program list. It
                                                        // is stored in the rule set's SeasonProgList under
                                                        // its Obis_Id.
                                                        foreach (XmlNode SaisonProgramme in ChildNode.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                            if (SaisonProgramme.Name == "SeasonProgram")
                                                            {
                                                                // The season program is created before its
                                                                // attributes are read. Its Obis_Id is set only by a
                                                                // readable seasonprogid.
                                                                tempSeasonProg = new SeasonProgramm();
                                                                tempSeasonProg.Status.IsNew = true;
                                                                if (SaisonProgramme.Attributes != null)
                                                                {
                                                                    foreach (XmlNode info in SaisonProgramme.Attributes)
                                                                    {
                                                                        try
                                                                        {
                                                                        if (info.Name == "seasonprogid")
                                                                        {
                                                                            tempSeasonProg.index = Convert.ToInt32(info.Value);
                                                                            // The key follows the usual scheme: seasonprogid 2
                                                                            // gives "0x8181C7A00302".
                                                                            tempSeasonProg.Obis_Id = "0x8181C7A003" + tempSeasonProg.index.ToString("X2");
                                                                        }
                                                                        else if (info.Name == "starttime")
                                                                        {
                                                                            // An unparseable starttime leaves Startzeitpunkt
                                                                            // unchanged. A parsed value is passed to
                                                                            // Converter.DateTimeUintUTC and its result is
                                                                            // stored.
                                                                            if (DateTime.TryParse(info.Value, out val3))
                                                                            {
                                                                                tempSeasonProg.Startzeitpunkt = Converter.DateTimeUintUTC(val3);
                                                                            }
                                                                        }
                                                                        else if (info.Name == "singleshot")
                                                                        {
                                                                            // singleshot uses Convert.ToBoolean, so only "true"
                                                                            // or "false" in any letter case is accepted. Other
                                                                            // text throws and leaves Einzelaktion unchanged.
                                                                            tempSeasonProg.Einzelaktion = Convert.ToBoolean(info.Value);
                                                                        }
                                                                        }                                                                        
                                                                        catch { }
                                                                    }
                                                                }
                                                                // The child elements of a season program are
                                                                // Pricing, holding Tariff entries, and DayProgs,
                                                                // holding DayProg entries. Both lists are filled
                                                                // before the count methods run below.
                                                                if (SaisonProgramme.HasChildNodes)
                                                                {
                                                                    foreach (XmlNode PriceAndDayProgr in SaisonProgramme.ChildNodes)
                                                                    {
                                                                        try
                                                                        {
                                                                        if (PriceAndDayProgr.Name == "Pricing" && PriceAndDayProgr.HasChildNodes)
                                                                        {
                                                                            foreach (XmlNode Tarif in PriceAndDayProgr.ChildNodes)
                                                                            {
                                                                                try
                                                                                {
                                                                                // A Tariff is read only from its attributes, and
                                                                                // only when it has any. Child nodes of a Tariff are
                                                                                // ignored.
                                                                                if (Tarif.Name == "Tariff" && Tarif.Attributes != null)
                                                                                {
                                                                                    tempPreisKombi = new TarifPreisKombination();
                                                                                    tempPreisKombi.Status.IsNew = true;
                                                                                    // The price PeriodEntry gets a fixed ObjName, value
                                                                                    // type and unit before the attributes are read.
                                                                                    // Those three are therefore the same for every
                                                                                    // tariff, and only Value and Scaler come from the
                                                                                    // XML.
                                                                                    tempPreisKombi.Preis = new PeriodEntry();
                                                                                    tempPreisKombi.Preis.ObjName = "0x8181C7A009FF";
                                                                                    tempPreisKombi.Preis.ValueType = "uint";
                                                                                    tempPreisKombi.Preis.UnitVal = "10";
                                                                                    foreach (XmlNode info in Tarif.Attributes)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                        if (info.Name == "tariffid")
                                                                                        {
                                                                                            tempPreisKombi.index = Convert.ToInt32(info.Value);
                                                                                            // The key follows the usual scheme: tariffid 1 gives
                                                                                            // "0x8181C7A00701".
                                                                                            tempPreisKombi.Obis_Id = "0x8181C7A007" + tempPreisKombi.index.ToString("X2");
                                                                                        }
                                                                                        else if (info.Name == "tariffnumber")
                                                                                        {
                                                                                            // The tariff number attribute goes through
                                                                                            // get0xHexNumber, like the server ids.
                                                                                            tempPreisKombi.Tarifnummer = CommonResources.get0xHexNumber(info.Value);
                                                                                        }
                                                                                        else if (info.Name == "price")
                                                                                        {
                                                                                            // Price and scaler are stored as the raw attribute
                                                                                            // text, with no numeric parsing or range check at
                                                                                            // this point.
                                                                                            tempPreisKombi.Preis.Value = info.Value;
                                                                                        }
                                                                                        else if (info.Name == "scaler")
                                                                                        {
                                                                                            tempPreisKombi.Preis.Scaler = info.Value;
                                                                                        }
                                                                                        }
                                                                                        catch { }
                                                                                    }
                                                                                    // The tariff goes into the season program's
                                                                                    // TarifPreisListe. If Add throws, only this tariff
                                                                                    // is dropped.
                                                                                    tempSeasonProg.TarifPreisListe.Add(tempPreisKombi.Obis_Id, tempPreisKombi);
                                                                                }
                                                                                }
                                                                                catch { }
                                                                            }
                                                                        }
                                                                        else if (PriceAndDayProgr.Name == "DayProgs" && PriceAndDayProgr.HasChildNodes)
                                                                        {
                                                                            // Each DayProg becomes a Tagesprogramm, keyed by its
                                                                            // dayprogid. Its children are RulesAndActions, which
                                                                            // links rules to actions, and DayDefinition, which
                                                                            // says on which days it applies.
                                                                            foreach (XmlNode DayPlan in PriceAndDayProgr.ChildNodes)
                                                                            {
                                                                                try
                                                                                {
                                                                                if (DayPlan.Name == "DayProg")
                                                                                {
                                                                                    tempDoD = new Tagesprogramm();
                                                                                    tempDoD.Status.IsNew = true;
                                                                                    if (DayPlan.Attributes != null)
                                                                                    {
                                                                                        foreach (XmlNode info in DayPlan.Attributes)
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                            if (info.Name == "dayprogid")
                                                                                            {
                                                                                                tempDoD.index = Convert.ToInt32(info.Value);
                                                                                                // The key follows the usual scheme: dayprogid 4
                                                                                                // gives "0x8181C7A00604".
                                                                                                tempDoD.Obis_Id = "0x8181C7A006" + tempDoD.index.ToString("X2");
                                                                                            }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                    if (DayPlan.HasChildNodes)
                                                                                    {
                                                                                        foreach (XmlNode children in DayPlan.ChildNodes)
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                            // RulesAndActions holds RuleAndActions elements.
                                                                                            // Each one pairs a single rule reference with a list
                                                                                            // of action references.
                                                                                            if (children.Name == "RulesAndActions" && children.HasChildNodes)
                                                                                            {
                                                                                                foreach (XmlNode RulesActionCombi in children.ChildNodes)
                                                                                                {
                                                                                                    try
                                                                                                    {
                                                                                                    if (RulesActionCombi.Name == "RuleAndActions")
                                                                                                    {
                                                                                                        // A new RegelUndAktionslisten is created per
                                                                                                        // RuleAndActions element and keyed by its
                                                                                                        // ruleactionid.
                                                                                                        tempRegAkt = new RegelUndAktionslisten();
                                                                                                        tempRegAkt.Status.IsNew = true;
                                                                                                        if (RulesActionCombi.Attributes != null)
                                                                                                        {
                                                                                                            foreach (XmlNode info in RulesActionCombi.Attributes)
                                                                                                            {
                                                                                                                try
                                                                                                                {
                                                                                                                if (info.Name == "ruleactionid")
                                                                                                                {
                                                                                                                    tempRegAkt.index = Convert.ToInt32(info.Value);
                                                                                                                    // The key follows the usual scheme: ruleactionid 1
                                                                                                                    // gives "0x8181C7A00A01".
                                                                                                                    tempRegAkt.Obis_Id = "0x8181C7A00A" + tempRegAkt.index.ToString("X2");
                                                                                                                }
                                                                                                                }
                                                                                                                catch { }
                                                                                                            }
                                                                                                        }
                                                                                                        if (RulesActionCombi.HasChildNodes)
                                                                                                        {
                                                                                                            foreach (XmlNode ruleslist in RulesActionCombi.ChildNodes)
                                                                                                            {
                                                                                                                try
                                                                                                                {
                                                                                                                // Inside a RuleAndActions element, every Action
                                                                                                                // child becomes a RegelAktion entry, while a Rule
                                                                                                                // child sets the single rule reference. A later Rule
                                                                                                                // element overwrites an earlier one.
                                                                                                                if (ruleslist.Name == "Action")
                                                                                                                {
                                                                                                                    // Each RegelAktion has two identifiers: its own
                                                                                                                    // Obis_Id from the actionid attribute, and AktionId,
                                                                                                                    // taken from the nested Action element, which points
                                                                                                                    // into ListOfActions.
                                                                                                                    tempRegel = new RegelAktion();
                                                                                                                    tempRegel.Status.IsNew = true;
                                                                                                                    if (ruleslist.Attributes != null)
                                                                                                                    {
                                                                                                                        foreach (XmlNode info in ruleslist.Attributes)
                                                                                                                        {
                                                                                                                            try
                                                                                                                            {
                                                                                                                            if (info.Name == "actionid")
                                                                                                                            {
                                                                                                                                tempRegel.index = Convert.ToInt32(info.Value);
                                                                                                                                // The entry's own key uses a prefix different from
                                                                                                                                // the one used for the referenced action below, so
                                                                                                                                // the two identifiers never coincide.
                                                                                                                                tempRegel.Obis_Id = "0x8181C7A014" + tempRegel.index.ToString("X2");
                                                                                                                            }
                                                                                                                            }
                                                                                                                            catch { }
                                                                                                                        }
                                                                                                                    }
                                                                                                                    if (ruleslist.HasChildNodes)
                                                                                                                    {
                                                                                                                        foreach (XmlNode ActionValues in ruleslist.ChildNodes)
                                                                                                                        {
                                                                                                                            try
                                                                                                                            {
                                                                                                                            // The nested Action element's text is the id of the
                                                                                                                            // referenced action. Convert.ToUInt32 throws on
                                                                                                                            // negative or non-numeric text, which leaves
                                                                                                                            // AktionId unset for this entry.
                                                                                                                            if (ActionValues.Name == "Action" && ActionValues.LastChild != null)
                                                                                                                            {
                                                                                                                                // The reference is formatted with the same prefix
                                                                                                                                // and X2 format as the ActionProperty keys. Action
                                                                                                                                // id 3 gives "0x8181C7A01503", the same key the
                                                                                                                                // Actions branch stores for actionid 3.
                                                                                                                                tempRegel.AktionId = "0x8181C7A015" + Convert.ToUInt32(ActionValues.LastChild.Value).ToString("X2");
                                                                                                                            }
                                                                                                                            }
                                                                                                                            catch { }
                                                                                                                        }
                                                                                                                    }
                                                                                                                    // The entry is added even when no nested Action
                                                                                                                    // reference could be read. A failing Add drops only
                                                                                                                    // this entry.
                                                                                                                    tempRegAkt.ListeAktionen.Add(tempRegel.Obis_Id, tempRegel);
                                                                                                                }
                                                                                                                else if (ruleslist.Name == "Rule" && ruleslist.LastChild != null)
                                                                                                                {
                                                                                                                    // The rule reference is built the same way as a
                                                                                                                    // RuleDefinition's Obis_Id. Rule id 10 gives
                                                                                                                    // "0x8181C7A0350A", which matches the
                                                                                                                    // ListOfRuleDefinitions key for ruleid 10. Text that
                                                                                                                    // is not a valid UInt32 throws and leaves Regel
                                                                                                                    // unchanged.
                                                                                                                    tempRegAkt.Regel = "0x8181C7A035" + Convert.ToUInt32(ruleslist.LastChild.Value).ToString("X2");
                                                                                                                }
                                                                                                                }
                                                                                                                catch { }
                                                                                                            }
                                                                                                        }
                                                                                                        // The finished rule-and-action combination goes into
                                                                                                        // the day program's ListeRegelnAktionen under its
                                                                                                        // ruleactionid key.
                                                                                                        tempDoD.ListeRegelnAktionen.Add(tempRegAkt.Obis_Id, tempRegAkt);
                                                                                                    }
                                                                                                    }
                                                                                                    catch { }
                                                                                                }
                                                                                            }
                                                                                            else if (children.Name == "DayDefinition")
                                                                                            {
                                                                                                if (children.Attributes != null)
                                                                                                {
                                                                                                    foreach (XmlNode info in children.Attributes)
                                                                                                    {
                                                                                                        try
                                                                                                        {
                                                                                                        if (info.Name == "daytype")
                                                                                                        {
                                                                                                            String daytype = info.Value;
                                                                                                        }
                                                                                                        else if (info.Name == "dayprio")
                                                                                                        {
                                                                                                            // dayprio is parsed as a decimal UInt32 into
                                                                                                            // TagesPrio. Negative or non-numeric text throws and
                                                                                                            // leaves the priority as constructed.
                                                                                                            tempDoD.TagesPrio = Convert.ToUInt32(info.Value);
                                                                                                        }
                                                                                                        }
                                                                                                        catch { }
                                                                                                    }
                                                                                                }
                                                                                                if (children.HasChildNodes)
                                                                                                {
                                                                                                    // The children of DayDefinition choose how the day
                                                                                                    // is defined: WeekdayData, FixedDateData or
                                                                                                    // ReferenceData. Each sets DefinitionType to its own
                                                                                                    // identifier, and the last one in document order
                                                                                                    // decides.
                                                                                                    foreach (XmlNode tagData in children.ChildNodes)
                                                                                                    {
                                                                                                        try
                                                                                                        {
                                                                                                        if (tagData.Name == "WeekdayData")
                                                                                                        {
                                                                                                            tempDoD.DefinitionType = "0x8181C7A00DFF";
                                                                                                            // tempWocheTag is read from tempDoD.WochenTag, and
                                                                                                            // its Bitcoding collects the selected weekdays
                                                                                                            // below.
                                                                                                            tempWocheTag = tempDoD.WochenTag;
                                                                                                            if (tagData.HasChildNodes)
                                                                                                            {
                                                                                                                // eventMatched lets EveryWeekDay end the loop. The
                                                                                                                // break inside that case only leaves the switch, so
                                                                                                                // the flag is tested at the top of the next
                                                                                                                // iteration to stop reading further WeekDay
                                                                                                                // elements.
                                                                                                                eventMatched = false;
                                                                                                                foreach (XmlNode wochentag in tagData.ChildNodes)
                                                                                                                {
                                                                                                                    if (eventMatched)
                                                                                                                    {
                                                                                                                        break;
                                                                                                                    }
                                                                                                                    try
                                                                                                                    {
                                                                                                                    // Each WeekDay element names one day, or
                                                                                                                    // EveryWeekDay. Elements with other names or no
                                                                                                                    // content are skipped.
                                                                                                                    if (wochentag.Name == "WeekDay" && wochentag.LastChild != null)
                                                                                                                    {
                                                                                                                        switch (wochentag.LastChild.Value)
                                                                                                                        {
                                                                                                                            case "EveryWeekDay":
                                                                                                                                {
                                                                                                                                    // 127 is the OR of all seven day bits, 1 through 64.
                                                                                                                                    // EveryWeekDay therefore selects every day and
                                                                                                                                    // overwrites any days ORed in before it.
                                                                                                                                    tempWocheTag.Bitcoding = 127;
                                                                                                                                    eventMatched = true;
                                                                                                                                    break;
                                                                                                                                }
                                                                                                                            // Individual days OR one bit each onto the existing
                                                                                                                            // Bitcoding, from Monday 1 up to Sunday 64. Monday
                                                                                                                            // and Friday on a Bitcoding that starts at zero give
                                                                                                                            // 1 | 16 = 17. Naming a day twice changes nothing,
                                                                                                                            // and unknown names leave the mask unchanged.
                                                                                                                            case "Monday":
                                                                                                                                tempWocheTag.Bitcoding = tempWocheTag.Bitcoding | 1;
                                                                                                                                break;
                                                                                                                            case "Tuesday":
                                                                                                                                tempWocheTag.Bitcoding = tempWocheTag.Bitcoding | 2;
                                                                                                                                break;
                                                                                                                            case "Wednesday":
                                                                                                                                tempWocheTag.Bitcoding = tempWocheTag.Bitcoding | 4;
                                                                                                                                break;
                                                                                                                            case "Thursday":
                                                                                                                                tempWocheTag.Bitcoding = tempWocheTag.Bitcoding | 8;
                                                                                                                                break;
                                                                                                                            case "Friday":
                                                                                                                                tempWocheTag.Bitcoding = tempWocheTag.Bitcoding | 16;
                                                                                                                                break;
                                                                                                                            case "Saturday":
                                                                                                                                tempWocheTag.Bitcoding = tempWocheTag.Bitcoding | 32;
                                                                                                                                break;
                                                                                                                            case "Sunday":
                                                                                                                                tempWocheTag.Bitcoding = tempWocheTag.Bitcoding | 64;
                                                                                                                                break;
                                                                                                                        }
                                                                                                                    }
                                                                                                                    }
                                                                                                                    catch { }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        else if (tagData.Name == "FixedDateData")
                                                                                                        {
                                                                                                            // A fixed-date day program is tied to one calendar
                                                                                                            // date, read from the Date children below.
                                                                                                            tempDoD.DefinitionType = "0x8181C7A00EFF";
                                                                                                            if (tagData.HasChildNodes)
                                                                                                            {
                                                                                                                foreach (XmlNode datum in tagData.ChildNodes)
                                                                                                                {
                                                                                                                    try
                                                                                                                    {
                                                                                                                    // Each Date that parses overwrites Datum.value, so
                                                                                                                    // when several are given, the last readable one
                                                                                                                    // wins. Unreadable dates are skipped without error.
                                                                                                                    if (datum.Name == "Date" && datum.LastChild != null)
                                                                                                                    {
                                                                                                                        if (DateTime.TryParse(datum.LastChild.Value, out Nullzeit))
                                                                                                                        {
                                                                                                                            // The parsed date is passed to
                                                                                                                            // Converter.DateTimeUintUTC, the same conversion
                                                                                                                            // used for the season program start time.
                                                                                                                            tempDoD.Datum.value = Converter.DateTimeUintUTC(Nullzeit);
                                                                                                                        }
                                                                                                                    }
                                                                                                                    }
                                                                                                                    catch { }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        else if (tagData.Name == "ReferenceData" && tagData.HasChildNodes)
                                                                                                        {
                                                                                                            // A reference day definition combines an offset, a
                                                                                                            // reference day and a month mask, all written into
                                                                                                            // tempref, which is read from tempDoD.Referenz.
                                                                                                            tempDoD.DefinitionType = "0x8181C7A00FFF";
                                                                                                            tempref = tempDoD.Referenz;
                                                                                                            foreach (XmlNode dateTime in tagData.ChildNodes)
                                                                                                            {
                                                                                                                try
                                                                                                                {
                                                                                                                if (dateTime.Name == "Offset" && dateTime.LastChild != null)
                                                                                                                {
                                                                                                                    // Offset is parsed as a signed Int32, so negative
                                                                                                                    // offsets are accepted. Non-numeric text throws and
                                                                                                                    // keeps the previous offset.
                                                                                                                    tempref.Offset = Convert.ToInt32(dateTime.LastChild.Value);
                                                                                                                }
                                                                                                                else if (dateTime.Name == "ReferenceDay" && dateTime.LastChild != null)
                                                                                                                {
                                                                                                                    // The nine reference day names map to Bedeutung
                                                                                                                    // codes 1 to 9 in the order listed. Any other name
                                                                                                                    // leaves Bedeutung unchanged.
                                                                                                                    switch (dateTime.LastChild.Value)
                                                                                                                    {
                                                                                                                        case "StartOfMonth":
                                                                                                                            tempref.Referenz.Bedeutung = 1;
                                                                                                                            break;
                                                                                                                        case "EndOfMonth":
                                                                                                                            tempref.Referenz.Bedeutung = 2;
                                                                                                                            break;
                                                                                                                        case "FirstSundayOfMonth":
                                                                                                                            tempref.Referenz.Bedeutung = 3;
                                                                                                                            break;
                                                                                                                        case "LastSundayOfMonth":
                                                                                                                            tempref.Referenz.Bedeutung = 4;
                                                                                                                            break;
                                                                                                                        case "EasterSunday":
                                                                                                                            tempref.Referenz.Bedeutung = 5;
                                                                                                                            break;
                                                                                                                        case "FirstOfJanuary":
                                                                                                                            tempref.Referenz.Bedeutung = 6;
                                                                                                                            break;
                                                                                                                        case "FirstWorkdayOfMonth":
                                                                                                                            tempref.Referenz.Bedeutung = 7;
                                                                                                                            break;
                                                                                                                        case "LastWorkdayOfMonth":
                                                                                                                            tempref.Referenz.Bedeutung = 8;
                                                                                                                            break;
                                                                                                                        case "PrayerAndRepentance":
                                                                                                                            tempref.Referenz.Bedeutung = 9;
                                                                                                                            break;
                                                                                                                    }
                                                                                                                }
                                                                                                                else if (dateTime.Name == "ReferenceMonths" && dateTime.HasChildNodes)
                                                                                                                {
                                                                                                                    // monthMatched plays the same role as eventMatched
                                                                                                                    // for weekdays: once EveryMonth is seen, it stops
                                                                                                                    // the loop at the start of the next iteration,
                                                                                                                    // because the break in that case only exits the
                                                                                                                    // switch.
                                                                                                                    monthMatched = false;
                                                                                                                    foreach (XmlNode month in dateTime.ChildNodes)
                                                                                                                    {
                                                                                                                        if (monthMatched)
                                                                                                                        {
                                                                                                                            break;
                                                                                                                        }
                                                                                                                        try
                                                                                                                        {
                                                                                                                        if (month.Name == "Month" && month.LastChild != null)
                                                                                                                        {
                                                                                                                            switch (month.LastChild.Value)
                                                                                                                            {
                                                                                                                                case "EveryMonth":
                                                                                                                                    {
                                                                                                                                        // 4095 is 0x0FFF, the OR of all twelve month bits.
                                                                                                                                        // EveryMonth therefore selects every month and
                                                                                                                                        // overwrites months set before it.
                                                                                                                                        tempref.Referenz.Zeitpunkt = 4095;
                                                                                                                                        monthMatched = true;
                                                                                                                                        break;
                                                                                                                                    }
                                                                                                                                case "January":
                                                                                                                                    // Months set one bit each, from 0x0001 for January
                                                                                                                                    // up to 0x0800 for December, ORed onto the existing
                                                                                                                                    // value. January and March on a Zeitpunkt that
                                                                                                                                    // starts at zero give 0x0005.
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0001;
                                                                                                                                    break;
                                                                                                                                case "February":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0002;
                                                                                                                                    break;
                                                                                                                                case "March":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0004;
                                                                                                                                    break;
                                                                                                                                case "April":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0008;
                                                                                                                                    break;
                                                                                                                                case "May":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0010;
                                                                                                                                    break;
                                                                                                                                case "June":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0020;
                                                                                                                                    break;
                                                                                                                                case "July":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0040;
                                                                                                                                    break;
                                                                                                                                case "August":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0080;
                                                                                                                                    break;
                                                                                                                                case "September":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0100;
                                                                                                                                    break;
                                                                                                                                case "October":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0200;
                                                                                                                                    break;
                                                                                                                                case "November":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0400;
                                                                                                                                    break;
                                                                                                                                case "December":
                                                                                                                                    tempref.Referenz.Zeitpunkt = tempref.Referenz.Zeitpunkt | 0x0800;
                                                                                                                                    break;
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
                                                                                                        catch { }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                    // The day program is added to the season program's
                                                                                    // TagesprogrammListe even when none of its children
                                                                                    // were recognised. Its key comes from dayprogid.
                                                                                    tempSeasonProg.TagesprogrammListe.Add(tempDoD.Obis_Id, tempDoD);
                                                                                }
                                                                                }
                                                                                catch { }
                                                                            }
                                                                        }
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                // The count methods run only after all Pricing and
                                                                // DayProgs children have been parsed, and before the
                                                                // season program is added to the rule set.
                                                                tempSeasonProg.countTarifPreisListe();
                                                                tempSeasonProg.countTagesprogrammListe();
                                                                // The season program goes into the rule set's
                                                                // SeasonProgList. If Add throws, only this season
                                                                // program is lost.
                                                                tempSaisonRule.SeasonProgList.Add(tempSeasonProg.Obis_Id, tempSeasonProg);
                                                            }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // The rule set is added with everything nested inside
                                            // it already filled in, so ListOfRules holds complete
                                            // objects.
                                            this.ListOfRules.Add(tempSaisonRule.Obis_Id, tempSaisonRule);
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
                        catch { }
                    }
                }
                // InputEnable(true) runs after every SwitchingPrg element has been handled,
                // including when there were none. It is skipped only when the XML fails to load or
                // something else throws outside the per-element catches.
                InputEnable(true);

                // RefreshController is optional. The null check means a page without a listener
                // simply loads the data, while a page with one is asked to refresh in
                // MODE_GET_RULES after all three lists are rebuilt.
                if (this.RefreshController != null)
                {
                    this.RefreshController(UCtrlPage.CommandMode.MODE_GET_RULES);
                }
            }
            catch { }
        }
    }
}
