/*
 * Reads the device's answers for the rules page in a fixed order of stages and turns them into the
 * page's collections of rules, actions and rule definitions. onWizardToUCtrlPage takes a finished
 * device job, walks its answered message jobs and, depending on this.State, parses each one with
 * ParserObj against RequestTID_ref before copying the values into ListOfRules, ListOfActions and
 * ListOfRuleDefinitions. The first read stage creates the entries from three root lists. The
 * second, third and fourth stages fill those entries in depth, each looking up keys built from
 * entries the previous stage created, so the stages only work in that order. Progress goes out
 * through readComplete with a stage number; OnReadCompleteHandler reacts to numbers 2 and 4 by
 * refilling grids and enabling buttons, and fillActionDefs rebuilds the action grid from
 * ListOfActions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CommonData;
using MUC_Cfg_ResponseParser;
using MUCcontrol_DeviceHandler;


namespace MUCcontrol
{
    public partial class UC_SaisonRules : UCtrlPage
    {
        /// <summary>
        /// Entry point for messages passed from the wizard to this page. A JobCompleteMsg is
        /// handled by pulling every answered message job out of the device job and dispatching each
        /// one on this.State; UC_PageInit only resets Status, and other commands are ignored. Every
        /// step runs inside one try whose catch discards the exception, so a failed UInt32.Parse, a
        /// failed cast or a failed lookup ends the handling of the whole message at that point: the
        /// remaining message jobs are not read and no stage callback is made for it.
        /// </summary>
        public override void onWizardToUCtrlPage(Msg msg)
        {
            // the stage callbacks as subscribed when the message arrives
            OnReadComplete_Delegate readComplete = OnReadComplete;
            OnWriteComplete_Delegate writeComplete = OnWriteComplete;
            try
            {
                switch (msg.CommandID)
                {
                    #region JobCompleteMsg
                    case eCommandID.JobCompleteMsg:
                        {
                            // The job travels in msg.deviceJob and is cast to DeviceJob here; if
                            // the object has another type the cast throws and handling ends in the
                            // outer catch without touching any collection.
                            MUCcontrol_DeviceHandler.DeviceJob _djob = (MUCcontrol_DeviceHandler.DeviceJob)msg.deviceJob;
                            MUCcontrol_DeviceHandler.MsgJob _msgJob = null;

                            int msgJobCount = 0;
                            // readStep stays 0 unless stage two or three parsed successfully and a
                            // read callback is present. It delays the callback for those two
                            // stages until the loop over message jobs has ended, while stages one
                            // and four call readComplete directly inside the loop.
                            int readStep = 0;

                            // Response Message  - handling starts here
                            while ((_msgJob = _djob.getNextHandledMsgJob()) != null)
                            {
                                msgJobCount++;

                                // this.State is read again for each message job, so the branch
                                // taken is whatever stage the page is in when that job is handled.
                                switch (this.State)
                                {
                                    case eResponseState.READING:
                                        {
                                            // bOk is the result of the parse below; everything
                                            // else in this branch depends on it being true.
                                            bool bOk = false;
                                            ObisObj _objD;

                                            // ParseWithSearchList fills ParserObj.result from the
                                            // job's XSmlResDoc, matched against RequestTID_ref.
                                            // The names looked up below, such as
                                            // Rules_Rulelist_Root, are entries of
                                            // result.searchList produced by this call; the same
                                            // ParserObj is used by every stage.
                                            bOk = ParserObj.ParseWithSearchList(_msgJob.XSmlResDoc, RequestTID_ref, true);

                                            // If the parse fails, nothing is updated and readComplete is not
                                            // called. The next stage is then never reported.
                                            if (bOk)
                                            {
                                                // Status and CheckReadResponse run before any
                                                // collection is changed, so they are already set
                                                // when a later step of this branch throws.
                                                this.Status = eState.LoadingFinishedSuccessfull;
                                                this.CheckReadResponse(ParserObj);
                                                // Each successfully parsed job in this stage empties
                                                // all three collections before refilling them. With
                                                // two parsed jobs in one device job, the entries of
                                                // the first are discarded and only the second one's
                                                // remain, together with any nested data that earlier
                                                // reads attached to them.
                                                ListOfRuleDefinitions.Clear();
                                                ListOfActions.Clear();
                                                ListOfRules.Clear();

                                                // The rule root is fetched with TryGetObisObj and
                                                // checked for null; only an entry whose type is
                                                // neither EMPTY nor ATTENTION is treated as a list,
                                                // its value cast to ObisList and each element turned
                                                // into one RuleParameters.
                                                _objD = ParserObj.result.TryGetObisObj("Rules_Rulelist_Root");
                                                if ((_objD != null) && (_objD.type != "EMPTY") && (_objD.type != "ATTENTION"))
                                                {
                                                    // Elements are taken in ElementList.Values order.
                                                    // Each creates one entry keyed by its full obisNr,
                                                    // and later stages reuse exactly that key when they
                                                    // build their search keys.
                                                    foreach (ObisObj _obj in ((ObisList)_objD.value).ElementList.Values)
                                                    {
                                                        // idx starts at -1 and keeps that value whenever the
                                                        // index cannot be derived, so the entry is still
                                                        // added with index -1.
                                                        int idx = -1;
                                                        try
                                                        {
                                                            string _obisNr = _obj.path.obisNr;
                                                            // The index comes from the last two characters of
                                                            // the obisNr: for "0x8181C7A00A03" the suffix is
                                                            // "03", which is handed to
                                                            // Converter.HexStringToSInt. A key shorter than two
                                                            // characters makes Substring throw, and that or any
                                                            // error of the conversion is swallowed by the empty
                                                            // catch.
                                                            string _indexHex = _obisNr.Substring((_obisNr.Length - 2), 2);
                                                            idx = Converter.HexStringToSInt(_indexHex);
                                                        }
                                                        catch { }
                                                        // Only index and Obis_Id are set at this point; the
                                                        // server ID and season program lists of the rule are
                                                        // filled in stage two.
                                                        RuleParameters _ruleParams = new RuleParameters();
                                                        _ruleParams.index = idx;
                                                        _ruleParams.Obis_Id = _obj.path.obisNr;
                                                        // The collection is keyed by obisNr, not by idx, so
                                                        // two elements whose suffix could not be converted
                                                        // both carry index -1 but still get distinct keys.
                                                        ListOfRules.Add(_obj.path.obisNr, _ruleParams);
                                                    }
                                                }
                                                else
                                                {
                                                    // When the rule root is null, EMPTY or ATTENTION, no
                                                    // RuleParameters is created and the type of the
                                                    // searchList entry for that name is stored in
                                                    // ListOfRules.Attention.
                                                    this.ListOfRules.Attention = ParserObj.result.searchList.Entry["Rules_Rulelist_Root"].type;
                                                }

                                                // Action descriptions follow the same pattern as the
                                                // rules, but the root is read straight from
                                                // searchList.Entry by name instead of through
                                                // TryGetObisObj.
                                                if ((ParserObj.result.searchList.Entry["Aktion_Aktionsbeschreibungen_Root"].type != "EMPTY") && (ParserObj.result.searchList.Entry["Aktion_Aktionsbeschreibungen_Root"].type != "ATTENTION"))
                                                {
                                                    foreach (ObisObj _obj in ((ObisList)ParserObj.result.searchList.Entry["Aktion_Aktionsbeschreibungen_Root"].value).ElementList.Values)
                                                    {
                                                        int idx = -1;
                                                        try
                                                        {
                                                            string _obisNr = _obj.path.obisNr;
                                                            string _indexHex = _obisNr.Substring((_obisNr.Length - 2), 2);
                                                            idx = Converter.HexStringToSInt(_indexHex);
                                                        }
                                                        catch { }
                                                        // Each ActionProperty gets only index and Obis_Id
                                                        // here; ActionType and the register fields are
                                                        // filled in stage two from the children of its own
                                                        // entry.
                                                        ActionProperty _actProps = new ActionProperty();
                                                        _actProps.index = idx;
                                                        _actProps.Obis_Id = _obj.path.obisNr;
                                                        ListOfActions.Add(_obj.path.obisNr, _actProps);
                                                    }
                                                }
                                                else
                                                {
                                                    this.ListOfRules.Attention = ParserObj.result.searchList.Entry["Aktion_Aktionsbeschreibungen_Root"].type;
                                                }


                                                // Rule definitions are created the same way as rules
                                                // and actions; their RuleType and the type-specific
                                                // fields are decided in stage two by which child
                                                // keys appear under each definition.
                                                if ((ParserObj.result.searchList.Entry["Rules_RuleDefList_Root"].type != "EMPTY") && (ParserObj.result.searchList.Entry["Rules_RuleDefList_Root"].type != "ATTENTION"))
                                                {
                                                    foreach (ObisObj _obj in ((ObisList)ParserObj.result.searchList.Entry["Rules_RuleDefList_Root"].value).ElementList.Values)
                                                    {
                                                        int idx = -1;
                                                        try
                                                        {
                                                            string _obisNr = _obj.path.obisNr;
                                                            string _indexHex = _obisNr.Substring((_obisNr.Length - 2), 2);
                                                            idx = Converter.HexStringToSInt(_indexHex);
                                                        }
                                                        catch { }
                                                        // The new RuleDefinition carries only index and key
                                                        // until stage two reads its entry.
                                                        RuleDefinition _rDef = new RuleDefinition();
                                                        _rDef.index = idx;
                                                        _rDef.Obis_Id = _obj.path.obisNr;
                                                        ListOfRuleDefinitions.Add(_obj.path.obisNr, _rDef);
                                                    }
                                                }
                                                else
                                                {
                                                    this.ListOfRules.Attention = ParserObj.result.searchList.Entry["Rules_RuleDefList_Root"].type;
                                                }

                                                // Stage one reports from inside the loop, once for
                                                // each successfully parsed job: a device job with
                                                // two parsed jobs in this stage calls
                                                // readComplete(1) twice, while stages two and three
                                                // report once after the loop.
                                                if (readComplete != null)
                                                {
                                                    readComplete(1);
                                                }
                                            }

                                            break;
                                        }
                                    case eResponseState.READING2:
                                        {
                                            bool bOk = false;
                                            ObisObj _objD;

                                            // Stage two expects the search list to hold one entry
                                            // for each rule, action and rule definition created in
                                            // stage one, keyed by their Obis_Id; the loops below
                                            // walk the collections and look up each entry by that
                                            // key.
                                            bOk = ParserObj.ParseWithSearchList(_msgJob.XSmlResDoc, RequestTID_ref, true);


                                            if (bOk)
                                            {
                                                
                                                this.Status = eState.LoadingFinishedSuccessfull;
                                                this.CheckReadResponse(ParserObj);

                                                // For each rule from stage one its entry is looked
                                                // up by Obis_Id. An entry that is EMPTY or ATTENTION
                                                // only stores its type in the rule's Attention, and
                                                // the server ID and season program lists of that
                                                // rule stay as they are.
                                                foreach (RuleParameters _ruleParams in ListOfRules.Values)
                                                {
                                                    if ((ParserObj.result.searchList.Entry[_ruleParams.Obis_Id].type != "EMPTY") && (ParserObj.result.searchList.Entry[_ruleParams.Obis_Id].type != "ATTENTION"))
                                                    {

                                                        _objD = null;
                                                        // A sequence entry wraps the rule's data in two
                                                        // named children: procParVal supplies Freitext and
                                                        // child_List holds the same children that a plain
                                                        // entry holds directly. Either way _objD ends up
                                                        // pointing at the list that the loop below scans.
                                                        if (ParserObj.result.searchList.Entry[_ruleParams.Obis_Id].IsSequence)
                                                        {
                                                            // Sonderfall bei Regelsatz-Sequenz
                                                            ObisObj _valObj = ((ObisList)ParserObj.result.searchList.Entry[_ruleParams.Obis_Id].value).ElementList["procParVal"];
                                                            if (_valObj.ValueIsValid)
                                                            {
                                                                // Freitext is set only when procParVal has a valid
                                                                // value; otherwise it keeps its current value.
                                                                _ruleParams.Freitext = _valObj.value.ToString();
                                                            }
                                                            _objD = ((ObisList)ParserObj.result.searchList.Entry[_ruleParams.Obis_Id].value).ElementList["child_List"];
                                                        }
                                                        else
                                                        {
                                                            _objD = ParserObj.result.searchList.Entry[_ruleParams.Obis_Id];
                                                        }

                                                        // Children are matched by their exact obisNr string;
                                                        // a child with any other key is passed over without
                                                        // effect.
                                                        foreach (ObisObj _obj in ((ObisList)_objD.value).ElementList.Values)
                                                        {
                                                            switch (_obj.path.obisNr)
                                                            {
                                                                // This child holds the rule's server ID list. Each
                                                                // valid element becomes a RuleSetServerId keyed by
                                                                // the element's obisNr; invalid elements are
                                                                // skipped, so the indices stored in ServerIdList can
                                                                // have gaps.
                                                                case "0x8181C7A002FF":
                                                                    {
                                                                        if (_obj.ValueIsValid)
                                                                        {
                                                                            foreach (ObisObj _serverObj in ((ObisList)_obj.value).ElementList.Values)
                                                                            {
                                                                                if (_serverObj.ValueIsValid)
                                                                                {
                                                                                    // Same two-character suffix rule as for the root
                                                                                    // lists, with -1 kept when the suffix cannot be
                                                                                    // converted.
                                                                                    int idx = -1;
                                                                                    try
                                                                                    {
                                                                                        string _obisNr = _serverObj.path.obisNr;
                                                                                        string _indexHex = _obisNr.Substring((_obisNr.Length - 2), 2);
                                                                                        idx = Converter.HexStringToSInt(_indexHex);
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                    }
                                                                                    RuleSetServerId _serverId = new RuleSetServerId();
                                                                                    _serverId.index = idx;
                                                                                    _serverId.Obis_Id = _serverObj.path.obisNr;
                                                                                    // ServerId is the element's value as text, taken
                                                                                    // through ToString without further conversion.
                                                                                    _serverId.ServerId = _serverObj.value.ToString();
                                                                                    _ruleParams.ServerIdList.Add(_serverObj.path.obisNr, _serverId);
                                                                                }
                                                                            }
                                                                        }

                                                                        break;
                                                                    }
                                                                // This child holds the season program list. Unlike
                                                                // the server IDs, the elements are not checked with
                                                                // ValueIsValid; each becomes a SeasonProgramm with
                                                                // index and Obis_Id only, and its contents are read
                                                                // in stage three under a key built from the rule's
                                                                // and this element's Obis_Id.
                                                                case "0x8181C7A003FF":
                                                                    {
                                                                        if (_obj.ValueIsValid)
                                                                        {
                                                                            foreach (ObisObj _seasonObj in ((ObisList)_obj.value).ElementList.Values)
                                                                            {
                                                                                int idx = -1;
                                                                                try
                                                                                {
                                                                                    string _obisNr = _seasonObj.path.obisNr;
                                                                                    string _indexHex = _obisNr.Substring((_obisNr.Length - 2), 2);
                                                                                    idx = Converter.HexStringToSInt(_indexHex);
                                                                                }
                                                                                catch
                                                                                {
                                                                                }
                                                                                // The new season program is empty apart from index
                                                                                // and key; Startzeitpunkt, Einzelaktion and its two
                                                                                // lists come from stage three.
                                                                                SeasonProgramm _seasonProg = new SeasonProgramm();
                                                                                _seasonProg.index = idx;
                                                                                _seasonProg.Obis_Id = _seasonObj.path.obisNr;
                                                                                _ruleParams.SeasonProgList.Add(_seasonObj.path.obisNr, _seasonProg);
                                                                            }
                                                                        }

                                                                        break;
                                                                    }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _ruleParams.Attention = ParserObj.result.searchList.Entry[_ruleParams.Obis_Id].type;
                                                    }
                                                }

                                                // Actions are processed only when their entry is
                                                // neither EMPTY nor ATTENTION. Unlike rules, an
                                                // action whose entry is EMPTY or ATTENTION gets no
                                                // Attention value here and keeps the defaults it was
                                                // created with.
                                                foreach (ActionProperty _actionProps in ListOfActions.Values)
                                                {
                                                    ObisObj _objA = ParserObj.result.searchList.Entry[_actionProps.Obis_Id];
                                                    if ((_objA.type != "EMPTY") && (_objA.type != "ATTENTION"))
                                                    {
                                                        foreach (ObisObj _obj in ((ObisList)_objA.value).ElementList.Values)
                                                        {
                                                            // ActionType is set to the key of the child that
                                                            // matched. If an entry held more than one of these
                                                            // children, the last one in element order decides
                                                            // the type.
                                                            switch (_obj.path.obisNr)
                                                            {
                                                                // Only this action type carries parameters: its
                                                                // sequence is scanned for one of two register
                                                                // variants, and the variant found fills
                                                                // RegisterOnOff.
                                                                case "0x8181C7A016FF":
                                                                    {
                                                                        _actionProps.ActionType = "0x8181C7A016FF";
                                                                        foreach (ObisObj _seqObj in ((ObisList)_obj.value).ElementList.Values)
                                                                        {
                                                                            switch (_seqObj.path.obisNr)
                                                                            {
                                                                                // This child is recognized and passed over; nothing
                                                                                // is stored for it.
                                                                                case "0x8181C7A01BFF":
                                                                                    {
                                                                                        break;
                                                                                    }
                                                                                // When this variant is valid, RegType records its
                                                                                // obisNr; fillActionDefs later converts that key
                                                                                // with HexStringToULong to choose the label text.
                                                                                // Its four children fill Name, RetriggerPeriod,
                                                                                // ServerId and TarifInformation of RegisterExtern.
                                                                                case "0x8181C7A01CFF":
                                                                                    {
                                                                                        if (_seqObj.ValueIsValid)
                                                                                        {
                                                                                            _actionProps.RegisterOnOff.RegType = _seqObj.path.obisNr;
                                                                                            foreach (ObisObj _regObj in ((ObisList)_seqObj.value).ElementList.Values)
                                                                                            {
                                                                                                switch (_regObj.path.obisNr)
                                                                                                {
                                                                                                    case "0x8181C7A020FF":
                                                                                                        {
                                                                                                            if (_regObj.ValueIsValid)
                                                                                                            {
                                                                                                                _actionProps.RegisterOnOff.RegisterExtern.Name = _regObj.value.ToString();
                                                                                                            }
                                                                                                            break;
                                                                                                        }
                                                                                                    case "0x8181C7A021FF":
                                                                                                        {
                                                                                                            if (_regObj.ValueIsValid)
                                                                                                            {
                                                                                                                // UInt32.Parse runs outside any inner try: text that
                                                                                                                // is not a whole number within the UInt32 range
                                                                                                                // throws, and handling of the whole device job ends
                                                                                                                // in the outer catch. TarifInformation below is
                                                                                                                // parsed the same way.
                                                                                                                _actionProps.RegisterOnOff.RegisterExtern.RetriggerPeriod = UInt32.Parse(_regObj.value.ToString());
                                                                                                            }
                                                                                                            break;
                                                                                                        }
                                                                                                    case "0x8181C7A022FF":
                                                                                                        {
                                                                                                            if (_regObj.ValueIsValid)
                                                                                                            {
                                                                                                                _actionProps.RegisterOnOff.RegisterExtern.ServerId = _regObj.value.ToString();
                                                                                                            }
                                                                                                            break;
                                                                                                        }
                                                                                                    case "0x8181C7A023FF":
                                                                                                        {
                                                                                                            if (_regObj.ValueIsValid)
                                                                                                            {
                                                                                                                _actionProps.RegisterOnOff.RegisterExtern.TarifInformation = UInt32.Parse(_regObj.value.ToString());
                                                                                                            }
                                                                                                            break;
                                                                                                        }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        break;
                                                                                    }
                                                                                // When this variant is valid, RegType is overwritten
                                                                                // with its key, so if both variants were present the
                                                                                // later one in element order wins. Its three
                                                                                // children fill NameTotalReg, NameTarifReg and
                                                                                // ServerId of RegisterEDL40.
                                                                                case "0x8181C7A01DFF":
                                                                                    {
                                                                                        if (_seqObj.ValueIsValid)
                                                                                        {
                                                                                            _actionProps.RegisterOnOff.RegType = _seqObj.path.obisNr;
                                                                                            foreach (ObisObj _regObj in ((ObisList)_seqObj.value).ElementList.Values)
                                                                                            {
                                                                                                switch (_regObj.path.obisNr)
                                                                                                {
                                                                                                    case "0x8181C7A024FF":
                                                                                                        {
                                                                                                            if (_regObj.ValueIsValid)
                                                                                                            {
                                                                                                                _actionProps.RegisterOnOff.RegisterEDL40.NameTotalReg = _regObj.value.ToString();
                                                                                                            }
                                                                                                            break;
                                                                                                        }
                                                                                                    case "0x8181C7A025FF":
                                                                                                        {
                                                                                                            if (_regObj.ValueIsValid)
                                                                                                            {
                                                                                                                _actionProps.RegisterOnOff.RegisterEDL40.NameTarifReg = _regObj.value.ToString();
                                                                                                            }
                                                                                                            break;
                                                                                                        }
                                                                                                    case "0x8181C7A026FF":
                                                                                                        {
                                                                                                            if (_regObj.ValueIsValid)
                                                                                                            {
                                                                                                                _actionProps.RegisterOnOff.RegisterEDL40.ServerId = _regObj.value.ToString();
                                                                                                            }
                                                                                                            break;
                                                                                                        }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        break;
                                                                                    }
                                                                            }
                                                                        }
                                                                        break;
                                                                    }
                                                                // The remaining action types only record their key
                                                                // in ActionType; no parameters are read for them.
                                                                case "0x8181C7A017FF":
                                                                    {
                                                                        _actionProps.ActionType = "0x8181C7A017FF";
                                                                        break;
                                                                    }
                                                                case "0x8181C7A018FF":
                                                                    {
                                                                        _actionProps.ActionType = "0x8181C7A018FF";
                                                                        break;
                                                                    }
                                                                case "0x8181C7A019FF":
                                                                    {
                                                                        _actionProps.ActionType = "0x8181C7A019FF";
                                                                        break;
                                                                    }
                                                                case "0x8181C7A01AFF":
                                                                    {
                                                                        _actionProps.ActionType = "0x8181C7A01AFF";
                                                                        break;
                                                                    }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Each rule definition's RuleType is decided by
                                                // which valid child keys are present. Every matching
                                                // case overwrites RuleType, so the last match in
                                                // element order decides it: a trigger-time child
                                                // followed by a threshold list leaves RuleType at
                                                // Threshold, although the trigger time fields stay
                                                // filled.
                                                foreach (RuleDefinition _ruleDef in ListOfRuleDefinitions.Values)
                                                {
                                                    ObisObj _objR = ParserObj.result.searchList.Entry[_ruleDef.Obis_Id];
                                                    if ((_objR.type != "EMPTY") && (_objR.type != "ATTENTION"))
                                                    {
                                                        foreach (ObisObj _obj in ((ObisList)_objR.value).ElementList.Values)
                                                        {
                                                            switch (_obj.path.obisNr)
                                                            {
                                                                case "0x8181C7A037FF":
                                                                    {
                                                                        if (_obj.ValueIsValid)
                                                                        {
                                                                            // The trigger time is parsed without an inner try,
                                                                            // so non-numeric text aborts the device job; the
                                                                            // child's subtype is stored next to the parsed
                                                                            // number.
                                                                            _ruleDef.rDef_Timed.TriggerTimeValue = UInt32.Parse(_obj.value.ToString());
                                                                            _ruleDef.rDef_Timed.TriggerTimeSubtype = _obj.subtype;
                                                                            _ruleDef.RuleType = RuleDefinition.eRuleType.Timed;
                                                                        }
                                                                        break;
                                                                    }
                                                                case "0x8181C7A03DFF":
                                                                    {
                                                                        if (_obj.ValueIsValid)
                                                                        {
                                                                            // The reset time is stored the same way as the
                                                                            // trigger time, number and subtype side by side, and
                                                                            // it also sets RuleType to Timed.
                                                                            _ruleDef.rDef_Timed.ResetTimeValue = UInt32.Parse(_obj.value.ToString());
                                                                            _ruleDef.rDef_Timed.ResetTimeSubtype = _obj.subtype;
                                                                            _ruleDef.RuleType = RuleDefinition.eRuleType.Timed;
                                                                        }
                                                                        break;
                                                                    }
                                                                case "0x8181C7A03BFF":
                                                                    {
                                                                        if (_obj.ValueIsValid)
                                                                        {
                                                                            // The value is compared with the text "True", the
                                                                            // text a boolean value gives through ToString; any
                                                                            // other text sets StatisticResult to false.
                                                                            if (_obj.value.ToString() == "True")
                                                                            {
                                                                                _ruleDef.rDef_Static.StatisticResult = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                _ruleDef.rDef_Static.StatisticResult = false;
                                                                            }
                                                                            _ruleDef.RuleType = RuleDefinition.eRuleType.Static;
                                                                        }

                                                                        break;
                                                                    }
                                                                case "0x8181C7A038FF":
                                                                    {
                                                                        // Threshold rules: each child is matched by its full
                                                                        // key and each field is set only when its own child
                                                                        // is valid. RuleType is set to Threshold once the
                                                                        // list itself is valid, even if none of its children
                                                                        // matched.
                                                                        if (_obj.ValueIsValid)
                                                                        {
                                                                            foreach (ObisObj _level in ((ObisList)_obj.value).ElementList.Values)
                                                                            {
                                                                                switch (_level.path.obisNr)
                                                                                {
                                                                                    case "0x8181C7A03801":
                                                                                        {
                                                                                            if (_level.ValueIsValid)
                                                                                            {
                                                                                                _ruleDef.rDef_Threashold.ServerId = _level.value.ToString();
                                                                                            }
                                                                                            break;
                                                                                        }
                                                                                    case "0x8181C7A03802":
                                                                                        {
                                                                                            if (_level.ValueIsValid)
                                                                                            {
                                                                                                _ruleDef.rDef_Threashold.ObjName = _level.value.ToString();
                                                                                            }
                                                                                            break;
                                                                                        }
                                                                                    case "0x8181C7A03803":
                                                                                        {
                                                                                            if (_level.ValueIsValid)
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    // The upper threshold is a cast to PeriodEntry
                                                                                                    // inside a try, so a value of another type leaves
                                                                                                    // the field as it was instead of ending the device
                                                                                                    // job; the lower threshold and the condition below
                                                                                                    // are guarded the same way.
                                                                                                    _ruleDef.rDef_Threashold.UpperThreshold = (PeriodEntry)_level.value;
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            break;
                                                                                        }
                                                                                    case "0x8181C7A03804":
                                                                                        {
                                                                                            if (_level.ValueIsValid)
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    _ruleDef.rDef_Threashold.LowerThreshold = (PeriodEntry)_level.value;
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            break;
                                                                                        }
                                                                                    case "0x8181C7A03805":
                                                                                        {
                                                                                            if (_level.ValueIsValid)
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    _ruleDef.rDef_Threashold.Condition = UInt32.Parse(_level.value.ToString());
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            break;
                                                                                        }
                                                                                }
                                                                            }
                                                                            _ruleDef.RuleType = RuleDefinition.eRuleType.Threshold;
                                                                        }
                                                                        break;
                                                                    }
                                                                case "0x8181C7A039FF":
                                                                    {
                                                                        // Signal input rules follow the threshold pattern:
                                                                        // ServerId and ObjName are taken as text,
                                                                        // Flank_StateOfArt is parsed inside a try, and
                                                                        // RuleType becomes Signalinput whenever the list is
                                                                        // valid.
                                                                        if (_obj.ValueIsValid)
                                                                        {
                                                                            foreach (ObisObj _level in ((ObisList)_obj.value).ElementList.Values)
                                                                            {
                                                                                switch (_level.path.obisNr)
                                                                                {
                                                                                    case "0x8181C7A03901":
                                                                                        {
                                                                                            if (_level.ValueIsValid)
                                                                                            {
                                                                                                _ruleDef.rDef_SignalInput.ServerId = _level.value.ToString();
                                                                                            }
                                                                                            break;
                                                                                        }
                                                                                    case "0x8181C7A03902":
                                                                                        {
                                                                                            if (_level.ValueIsValid)
                                                                                            {
                                                                                                _ruleDef.rDef_SignalInput.ObjName = _level.value.ToString();
                                                                                            }
                                                                                            break;
                                                                                        }
                                                                                    case "0x8181C7A03903":
                                                                                        {
                                                                                            if (_level.ValueIsValid)
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    _ruleDef.rDef_SignalInput.Flank_StateOfArt = UInt32.Parse(_level.value.ToString());
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            break;
                                                                                        }
                                                                                }
                                                                            }
                                                                            _ruleDef.RuleType = RuleDefinition.eRuleType.Signalinput;
                                                                        }
                                                                        break;
                                                                    }
                                                            }
                                                        }

                                                    }
                                                }

                                                // Stage two does not call the callback here; it only
                                                // records 2 so that readComplete(2) runs once after
                                                // the loop. A device job with three parsed jobs in
                                                // this stage fills the entries three times but
                                                // reports 2 once, and a failed parse leaves readStep
                                                // at 0 and reports nothing.
                                                if (readComplete != null)
                                                {
                                                    readStep = 2;
                                                }
                                            }
                                            

                                            break;
                                        }
                                    case eResponseState.READING3:
                                        {
                                            bool bOk = false;
                                            ObisObj _objD;

                                            // Stage three reads each season program created in
                                            // stage two under a composite key: the rule's Obis_Id
                                            // and the season program's Obis_Id joined by a
                                            // semicolon.
                                            bOk = ParserObj.ParseWithSearchList(_msgJob.XSmlResDoc, RequestTID_ref, true);


                                            if (bOk)
                                            {

                                                this.Status = eState.LoadingFinishedSuccessfull;
                                                this.CheckReadResponse(ParserObj);

                                                foreach (RuleParameters _ruleParams in ListOfRules.Values)
                                                {
                                                    foreach (SeasonProgramm _seasonProg in _ruleParams.SeasonProgList.Values)
                                                    {
                                                        // For a rule keyed A holding a season program keyed
                                                        // B, the entry read is "A;B"; the parse above has to
                                                        // produce entries under keys of exactly this form.
                                                        string _readerObisID = _ruleParams.Obis_Id + ";" + _seasonProg.Obis_Id;
                                                        if ((ParserObj.result.searchList.Entry[_readerObisID].type != "EMPTY") && (ParserObj.result.searchList.Entry[_readerObisID].type != "ATTENTION"))
                                                        {

                                                            _objD = ParserObj.result.searchList.Entry[_readerObisID];
                                                            
                                                            foreach (ObisObj _obj in ((ObisList)_objD.value).ElementList.Values)
                                                            {
                                                                switch (_obj.path.obisNr)
                                                                {
                                                                    // The start time is parsed as UInt32 from the
                                                                    // value's text when the child is valid; non-numeric
                                                                    // text throws into the outer catch.
                                                                    case "0x8181C7A004FF":
                                                                        {
                                                                            if (_obj.ValueIsValid)
                                                                            {
                                                                                _seasonProg.Startzeitpunkt = UInt32.Parse(_obj.value.ToString());
                                                                            }
                                                                            break;
                                                                        }
                                                                    case "0x8181C7A005FF":
                                                                        {
                                                                            if (_obj.ValueIsValid)
                                                                            {
                                                                                // Same "True" text comparison as for the static rule
                                                                                // result; any other valid value sets Einzelaktion to
                                                                                // false.
                                                                                if (_obj.value.ToString() == "True")
                                                                                {
                                                                                    _seasonProg.Einzelaktion = true;
                                                                                }
                                                                                else
                                                                                {
                                                                                    _seasonProg.Einzelaktion = false;
                                                                                }
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Day program list: each element becomes a
                                                                    // Tagesprogramm with index and Obis_Id only, keyed
                                                                    // by its obisNr, and its contents are read in stage
                                                                    // four. countTagesprogrammListe runs once, after all
                                                                    // elements of the list were added.
                                                                    case "0x8181C7A006FF":
                                                                        {
                                                                            if (_obj.ValueIsValid)
                                                                            {
                                                                                foreach (ObisObj _tagesprogObj in ((ObisList)_obj.value).ElementList.Values)
                                                                                {
                                                                                    int idx = -1;
                                                                                    try 
                                                                                    {
                                                                                        string _obisNr = _tagesprogObj.path.obisNr;
                                                                                        string _indexHex = _obisNr.Substring((_obisNr.Length - 2), 2);
                                                                                        idx = Converter.HexStringToSInt(_indexHex);
                                                                                    }
                                                                                    catch { }
                                                                                    Tagesprogramm _tprogNew = new Tagesprogramm();
                                                                                    _tprogNew.index = idx;
                                                                                    _tprogNew.Obis_Id = _tagesprogObj.path.obisNr;
                                                                                    _seasonProg.TagesprogrammListe.Add(_tagesprogObj.path.obisNr, _tprogNew);
                                                                                }
                                                                                _seasonProg.countTagesprogrammListe();
                                                                            }
                                                                            break;
                                                                        }
                                                                    // Tariff and price list: each element's children
                                                                    // give Tarifnummer as text and Preis as a
                                                                    // PeriodEntry. Neither child is checked with
                                                                    // ValueIsValid and the cast has no try, so a value
                                                                    // that is not a PeriodEntry ends the device job in
                                                                    // the outer catch. An element lacking these children
                                                                    // is still added, with those fields left at their
                                                                    // defaults.
                                                                    case "0x8181C7A007FF":
                                                                        {
                                                                            if (_obj.ValueIsValid)
                                                                            {
                                                                                foreach (ObisObj _tarifPreisObj in ((ObisList)_obj.value).ElementList.Values)
                                                                                {
                                                                                    int idx = -1;
                                                                                    try 
                                                                                    {
                                                                                        string _obisNr = _tarifPreisObj.path.obisNr;
                                                                                        string _indexHex = _obisNr.Substring((_obisNr.Length - 2), 2);
                                                                                        idx = Converter.HexStringToSInt(_indexHex);
                                                                                    }
                                                                                    catch { }
                                                                                    TarifPreisKombination _tarifPNew = new TarifPreisKombination();
                                                                                    _tarifPNew.index = idx;
                                                                                    _tarifPNew.Obis_Id = _tarifPreisObj.path.obisNr;
                                                                                    foreach (ObisObj _valObj in ((ObisList)_tarifPreisObj.value).ElementList.Values)
                                                                                    {
                                                                                        switch (_valObj.path.obisNr)
                                                                                        {
                                                                                            case "0x8181C7A008FF":
                                                                                                {
                                                                                                    _tarifPNew.Tarifnummer = _valObj.value.ToString();
                                                                                                    break;
                                                                                                }
                                                                                            case "0x8181C7A009FF":
                                                                                                {
                                                                                                    // Direct cast: the value must already be a
                                                                                                    // PeriodEntry, no conversion from text is attempted.
                                                                                                    _tarifPNew.Preis = (PeriodEntry)_valObj.value;
                                                                                                    break;
                                                                                                }
                                                                                        }
                                                                                    }

                                                                                    _seasonProg.TarifPreisListe.Add(_tarifPreisObj.path.obisNr, _tarifPNew);
                                                                                }
                                                                                // countTarifPreisListe runs once after the whole
                                                                                // tariff list has been added to TarifPreisListe.
                                                                                _seasonProg.countTarifPreisListe();
                                                                            }
                                                                            break;
                                                                        }
                                                                }
                                                            }

                                                        }
                                                        else
                                                        {
                                                            // A season program whose entry is EMPTY or ATTENTION
                                                            // keeps only its index and key, with the entry type
                                                            // stored in its Attention; stage four then finds no
                                                            // day programs under it.
                                                            _seasonProg.Attention = ParserObj.result.searchList.Entry[_readerObisID].type;
                                                        }
                                                    }
                                                }
                                                // As in stage two, only 3 is recorded here and
                                                // readComplete(3) runs once after the loop.
                                                if (readComplete != null)
                                                {
                                                    readStep = 3;
                                                }
                                            }


                                            break;
                                        }
                                    // Stage four goes one level deeper than stage three: the key
                                    // joins the rule, season program and day program Obis_Id with
                                    // semicolons, such as "A;B;C", so it only finds entries for
                                    // day programs that stage three created.
                                    case eResponseState.READING4:
                                        {
                                            bool bOk = false;
                                            ObisObj _objD2;

                                            bOk = ParserObj.ParseWithSearchList(_msgJob.XSmlResDoc, RequestTID_ref, true);


                                            if (bOk)
                                            {

                                                this.Status = eState.LoadingFinishedSuccessfull;
                                                this.CheckReadResponse(ParserObj);

                                                foreach (RuleParameters _ruleParams in ListOfRules.Values)
                                                {
                                                    foreach (SeasonProgramm _seasonProg in _ruleParams.SeasonProgList.Values)
                                                    {
                                                        foreach (Tagesprogramm _tges in _seasonProg.TagesprogrammListe.Values)
                                                        {
                                                            string _readerObisID = _ruleParams.Obis_Id + ";" + _seasonProg.Obis_Id + ";" + _tges.Obis_Id;
                                                            if ((ParserObj.result.searchList.Entry[_readerObisID].type != "EMPTY") && (ParserObj.result.searchList.Entry[_readerObisID].type != "ATTENTION"))
                                                            {
                                                                _objD2 = ParserObj.result.searchList.Entry[_readerObisID];
                                                                foreach (ObisObj _obj in ((ObisList)_objD2.value).ElementList.Values)
                                                                {

                                                                    switch (_obj.path.obisNr)
                                                                    {
                                                                        // Rule-and-action lists of the day program. Each
                                                                        // element becomes a RegelUndAktionslisten keyed by
                                                                        // its obisNr; one child supplies Regel as text and
                                                                        // the other the list of its actions. This list is
                                                                        // not checked with ValueIsValid before its value is
                                                                        // cast.
                                                                        case "0x8181C7A00AFF":
                                                                            {
                                                                                foreach (ObisObj _ralListObj in ((ObisList)_obj.value).ElementList.Values)
                                                                                {
                                                                                    int idx = -1;
                                                                                    try
                                                                                    {
                                                                                        string _obisNr = _ralListObj.path.obisNr;
                                                                                        string _indexHex = _obisNr.Substring((_obisNr.Length - 2), 2);
                                                                                        idx = Converter.HexStringToSInt(_indexHex);
                                                                                    }
                                                                                    catch { }
                                                                                    RegelUndAktionslisten _ralNew = new RegelUndAktionslisten();
                                                                                    _ralNew.index = idx;
                                                                                    _ralNew.Obis_Id = _ralListObj.path.obisNr;
                                                                                    foreach (ObisObj _regelObj in ((ObisList)_ralListObj.value).ElementList.Values)
                                                                                    {
                                                                                        switch (_regelObj.path.obisNr)
                                                                                        {
                                                                                            case "0x8181C7A013FF":
                                                                                                {
                                                                                                    if (_regelObj.ValueIsValid)
                                                                                                    {
                                                                                                        _ralNew.Regel = _regelObj.value.ToString();
                                                                                                    }
                                                                                                    break;
                                                                                                }
                                                                                            // Each valid action element becomes a RegelAktion
                                                                                            // whose AktionId is the element's value as text;
                                                                                            // invalid elements are skipped, leaving gaps in the
                                                                                            // stored indices.
                                                                                            case "0x8181C7A014FF":
                                                                                                {
                                                                                                    foreach (ObisObj _aktionObj in ((ObisList)_regelObj.value).ElementList.Values)
                                                                                                    {
                                                                                                        if (_aktionObj.ValueIsValid)
                                                                                                        {
                                                                                                            // A second name is needed because idx of the
                                                                                                            // enclosing list element is still in scope, and C#
                                                                                                            // does not allow redeclaring it in a nested block.
                                                                                                            int idx2 = -1;
                                                                                                            try
                                                                                                            {
                                                                                                                string _obisNr = _aktionObj.path.obisNr;
                                                                                                                string _indexHex = _obisNr.Substring((_obisNr.Length - 2), 2);
                                                                                                                idx2 = Converter.HexStringToSInt(_indexHex);
                                                                                                            }
                                                                                                            catch { }
                                                                                                            RegelAktion _aktionNew = new RegelAktion();
                                                                                                            _aktionNew.index = idx2;
                                                                                                            _aktionNew.Obis_Id = _aktionObj.path.obisNr;
                                                                                                            _aktionNew.AktionId = _aktionObj.value.ToString();
                                                                                                            _ralNew.ListeAktionen.Add(_aktionObj.path.obisNr, _aktionNew);
                                                                                                        }
                                                                                                    }
                                                                                                    break;
                                                                                                }
                                                                                        }
                                                                                    }
                                                                                    // The rule-and-action entry is added only after all
                                                                                    // its children were read, keyed by the element's
                                                                                    // obisNr.
                                                                                    _tges.ListeRegelnAktionen.Add(_ralListObj.path.obisNr, _ralNew);
                                                                                }
                                                                                break;
                                                                            }
                                                                        // Time reference of the day program: TagesPrio plus
                                                                        // one of three definitions, WochenTag bit coding,
                                                                        // Datum or Referenz. DefinitionType holds the key of
                                                                        // the definition child that was read, so when more
                                                                        // than one is present the last in element order
                                                                        // wins.
                                                                        case "0x8181C7A00BFF":
                                                                            {
                                                                                foreach (ObisObj _zRefObj in ((ObisList)_obj.value).ElementList.Values)
                                                                                {
                                                                                    switch (_zRefObj.path.obisNr)
                                                                                    {
                                                                                        case "0x8181C7A00CFF":
                                                                                            {
                                                                                                if (_zRefObj.ValueIsValid)
                                                                                                {
                                                                                                    // TagesPrio is parsed only when the child is valid;
                                                                                                    // non-numeric text still throws into the outer
                                                                                                    // catch.
                                                                                                    _tges.TagesPrio = UInt32.Parse(_zRefObj.value.ToString());
                                                                                                }
                                                                                                break;
                                                                                            }
                                                                                        case "0x8181C7A00DFF":
                                                                                            {
                                                                                                // The weekday definition is not checked with
                                                                                                // ValueIsValid; text that UInt32.Parse rejects ends
                                                                                                // the device job in the outer catch. The date case
                                                                                                // below is handled the same way and also keeps the
                                                                                                // child's subtype.
                                                                                                _tges.DefinitionType = _zRefObj.path.obisNr;
                                                                                                _tges.WochenTag.Bitcoding = UInt32.Parse(_zRefObj.value.ToString());
                                                                                                break;
                                                                                            }
                                                                                        case "0x8181C7A00EFF":
                                                                                            {
                                                                                                _tges.DefinitionType = _zRefObj.path.obisNr;
                                                                                                _tges.Datum.value = UInt32.Parse(_zRefObj.value.ToString());
                                                                                                _tges.Datum.subtype = _zRefObj.subtype;
                                                                                                break;
                                                                                            }
                                                                                        case "0x8181C7A00FFF":
                                                                                            {
                                                                                                // Reference definition: Offset is parsed as a signed
                                                                                                // Int32, so unlike the other numeric fields it may
                                                                                                // be negative; the nested list under 0x8181C7A011FF
                                                                                                // supplies Bedeutung and Zeitpunkt of Referenz.
                                                                                                _tges.DefinitionType = _zRefObj.path.obisNr;
                                                                                                foreach (ObisObj _refObj in ((ObisList)_zRefObj.value).ElementList.Values)
                                                                                                {
                                                                                                    switch (_refObj.path.obisNr)
                                                                                                    {
                                                                                                        case "0x8181C7A010FF":
                                                                                                            {
                                                                                                                if (_zRefObj.ValueIsValid)
                                                                                                                {
                                                                                                                    _tges.Referenz.Offset = Int32.Parse(_refObj.value.ToString());
                                                                                                                }
                                                                                                                break;
                                                                                                            }
                                                                                                        case "0x8181C7A011FF":
                                                                                                            {
                                                                                                                foreach (ObisObj _ref2Obj in ((ObisList)_refObj.value).ElementList.Values)
                                                                                                                {
                                                                                                                    switch (_ref2Obj.path.obisNr)
                                                                                                                    {
                                                                                                                        case "0x8181C7A01101":
                                                                                                                            {
                                                                                                                                if (_ref2Obj.ValueIsValid)
                                                                                                                                {
                                                                                                                                    _tges.Referenz.Referenz.Bedeutung = UInt32.Parse(_ref2Obj.value.ToString());
                                                                                                                                }
                                                                                                                                break;
                                                                                                                            }
                                                                                                                        case "0x8181C7A01102":
                                                                                                                            {
                                                                                                                                _tges.Referenz.Referenz.Zeitpunkt = UInt32.Parse(_ref2Obj.value.ToString());
                                                                                                                                break;
                                                                                                                            }
                                                                                                                    }

                                                                                                                }
                                                                                                                break;
                                                                                                            }
                                                                                                    }
                                                                                                }
                                                                                                break;
                                                                                            }
                                                                                    }
                                                                                }

                                                                                break;
                                                                            }
                                                                    }
                                                                }

                                                            }
                                                            else
                                                            {
                                                                // A day program whose entry is EMPTY or ATTENTION
                                                                // keeps only index and key, with the type stored in
                                                                // its Attention.
                                                                _tges.Attention = ParserObj.result.searchList.Entry[_readerObisID].type;
                                                            }
                                                        }
                                                    }
                                                }

                                                // Input is enabled again only when this last stage
                                                // parsed successfully; a failed parse here skips
                                                // both InputEnable(true) and readComplete(4).
                                                InputEnable(true);
                                                if (readComplete != null)
                                                {
                                                    // Stage four reports from inside the loop, like
                                                    // stage one, after input was enabled.
                                                    readComplete(4);
                                                }
                                            }


                                            break;
                                        }
                                    case eResponseState.WRITING:
                                        {
                                            bool bOk = false;
                                            bool bSuccess = false;

                                            // Each message job of the write is answered on its
                                            // own: the answers are gathered as in the read stages.
                                            bOk = ParserObj.ParseWithSearchList(_msgJob.XSmlResDoc, RequestTID_ref, true);


                                            if (bOk)
                                            {
                                                // The write answer is parsed through the same search
                                                // list mechanism as the reads before its result is
                                                // checked.
                                                this.Status = eState.LoadingFinishedSuccessfull;
                                                // The result of CheckWriteResponse is kept but not
                                                // used. Input is enabled again and writeComplete is called
                                                // whether the write succeeded or not.
                                                bSuccess = this.CheckWriteResponse(ParserObj);
                                                this.InputEnable(true);
                                                if (writeComplete != null)
                                                {
                                                    writeComplete();
                                                }
                                            }
                                            break;
                                        }
                                }
                            }
                            // The next stage is requested once, after all responses of this stage
                            // have been parsed.
                            if (readStep > 0)
                                readComplete(readStep);
                            break;
                        }
                    #endregion JobCompleteMsg

                    #region UC_PageInit
                    // Page initialization only resets Status to Init; the collections and the
                    // grids are left as they are.
                    case eCommandID.UC_PageInit:
                        {
                            Status = eState.Init;
                            break;
                        }
                    #endregion UC_PageInit

                    #region default
                    default:
                        {
                            break;
                        }
                    #endregion default
                }
            }
            catch
            {

            }
        }

        #region Delegates



        /// <summary>
        /// Receives the stage number passed to readComplete. Only stage 2, which fills the tables, and stage
        /// 4, which enables editing, have any effect.
        /// </summary>
        private void OnReadCompleteHandler(int step)
        {
            switch (step)
            {
                // At step 2 the action types and rule types set in stage two are available, so
                // both definition grids are refilled here without a focused entry.
                case 2:
                    {
                        fillActionDefs();
                        fillRuleDefs();
                        break;
                    }
                //endmessage
                case 4:
                    {
                        // Rule set editing and adding rules and actions become available only at
                        // step 4, after the season and day program data has been read.
                        buttonRulesets.Enabled = true;
                        buttonAddRule.Enabled = true;
                        buttonAddAction.Enabled = true;
                        // refresh Controllist from Rulesets, if open
                        if (ruleSets != null)
                        {
                            // The three collections are handed to the open window before Refresh,
                            // so it redraws from the data just read; when no window is open
                            // nothing else happens.
                            ruleSets.ListOfRulesSets = ListOfRules;
                            ruleSets.ruleDefineList = ListOfRuleDefinitions;
                            ruleSets.actionDefineList = ListOfActions;
                            ruleSets.Refresh();
                            
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Refills the action grid with no focused action, so no row ends up selected.
        /// </summary>
        private void fillActionDefs()
        {
            fillActionDefs(null);
        }

        /// <summary>
        /// Rebuilds dataGridViewActionDefinitions from ListOfActions and selects the row of acFocus
        /// when one is given. Both buttons are disabled first; remove is enabled again only when
        /// the focused action got a row, and add only while the grid stays under the row limit
        /// checked at the end.
        /// </summary>
        private void fillActionDefs(ActionProperty acFocus)
        {
            // Rows.Clear runs first so the grid never holds rows from an earlier fill next to the
            // new ones.
            dataGridViewActionDefinitions.Rows.Clear();
            int focusRow = -1;
            int tmpRow = -1;
            buttonAddAction.Enabled = false;
            buttonRemoveAction.Enabled = false;            

            // Actions marked ToBeRemoved stay in ListOfActions but get no row. An exception for
            // one action is caught inside the loop, so that action is left out and the rest are
            // still listed.
            foreach (ActionProperty _actionProps in ListOfActions.Values)
            {
                try
                {
                    if (!_actionProps.Status.ToBeRemoved)
                    {
                        string iD = "";
                        string tmp = "";
                        string type = "";

                        // CurrentLanguageID "DE" selects German labels and the button text
                        // "Bearbeiten"; every other value gets the English labels and "Edit". In
                        // both branches the default case matches the 0x8181C7A016FF case, so every
                        // action gets the Register OnOff label.
                        switch (CurrentLanguageID)
                        {
                            case "DE":
                                {
                                    switch (_actionProps.ActionType)
                                    {
                                        case "0x8181C7A016FF":
                                            {
                                                iD = "Aktionsdef. index";
                                                type = "Register OnOff";
                                                // RegType holds the key of the register variant read
                                                // in stage two; HexStringToULong turns it into a
                                                // number and registerOnOffType gives the text shown
                                                // in the third column.
                                                tmp = CommonData.Languages.registerOnOffType(Converter.HexStringToULong(_actionProps.RegisterOnOff.RegType));
                                                break;
                                            }
                                        default:
                                            {
                                                iD = "Aktionsdef. index";
                                                type = "Register OnOff";
                                                tmp = CommonData.Languages.registerOnOffType(Converter.HexStringToULong(_actionProps.RegisterOnOff.RegType));
                                                break;
                                            }
                                    }
                                    // Tag is built from the parts above; for index 3 it reads
                                    // "Aktionsdef. index 3: Register OnOff - " followed by the
                                    // variant text.
                                    _actionProps.Tag = iD + " " + _actionProps.index + ": " + type + " - " + tmp;
                                    // The first cell is the index, which is the sort column below;
                                    // Rows.Add returns the new row's position, kept in tmpRow for
                                    // the focus check.
                                    tmpRow = dataGridViewActionDefinitions.Rows.Add(_actionProps.index, type, tmp, "Bearbeiten");

                                    break;
                                }
                            default:
                                {
                                    switch (_actionProps.ActionType)
                                    {
                                        case "0x8181C7A016FF":
                                            {
                                                iD = "Action def. index";
                                                type = "Register OnOff";
                                                tmp = CommonData.Languages.registerOnOffType(Converter.HexStringToULong(_actionProps.RegisterOnOff.RegType));
                                                break;
                                            }
                                        default:
                                            {
                                                iD = "Action def. index";
                                                type = "Register OnOff";
                                                tmp = CommonData.Languages.registerOnOffType(Converter.HexStringToULong(_actionProps.RegisterOnOff.RegType));
                                                break;
                                            }
                                    }
                                    // English counterpart of the German Tag, such as "Action def.
                                    // index 3: Register OnOff - " followed by the variant text.
                                    _actionProps.Tag = iD + " " + _actionProps.index + ": " + type + " - " + tmp;
                                    tmpRow = dataGridViewActionDefinitions.Rows.Add(_actionProps.index, type, tmp, "Edit");

                                    break;
                                }
                        }
                    }
                    // The focused action is matched by reference to the object passed in, not by
                    // its index or key.
                    if (_actionProps == acFocus)
                    {
                        focusRow = tmpRow;
                    }
                }
                catch { }
            }
            // Selection is cleared so that only the focused row, if there is one, ends up
            // selected; with no focus nothing is selected.
            dataGridViewActionDefinitions.ClearSelection();
            if (focusRow >= 0)
            {
                dataGridViewActionDefinitions.Rows[focusRow].Selected = true;
                // The grid is scrolled so the focused row is the first one shown, and only then
                // does removing become possible.
                dataGridViewActionDefinitions.FirstDisplayedScrollingRowIndex = focusRow;
                buttonRemoveAction.Enabled = true;
            }
            // Rows are added in ListOfActions order and only afterwards sorted ascending by the
            // index in the first column.
            dataGridViewActionDefinitions.Sort(dataGridViewActionDefinitions.Columns[0], ListSortDirection.Ascending);

            // With 253 rows the add button is enabled, at 254 or more it stays disabled; actions
            // marked ToBeRemoved have no row and so do not count toward this limit.
            if (dataGridViewActionDefinitions.RowCount < 254)
            {
                buttonAddAction.Enabled = true;
            }
            else
            {
                buttonAddAction.Enabled = false;
            }
        }

        /// <summary>
        /// Calls the overload with null, in the same way as fillActionDefs(), so no rule definition
        /// is selected after the refill.
        /// </summary>
        private void fillRuleDefs()
        {
            fillRuleDefs(null);
        }

        #endregion Delegates
    }
}
