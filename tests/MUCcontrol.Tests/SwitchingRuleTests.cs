/*
 * Runs the MUC control states without a device and checks what they would send to it. A stub page
 * records each message a state hands to the wizard, and the tests take the DeviceJob out of that
 * message. They drain its message jobs and check the SML tree paths, the search-list keys and the
 * state that follows. The switching-rule test loads a saved program and round-trips every write
 * request through the SML encoder and parser. The push tests run the reading step first, then load
 * a template or feed in a hand-built answer. Each state and its CtrlStateContext refer to each
 * other, so the context is assigned to the state after both exist, and each test turns off the
 * context watchdog before it ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using CommonData;
using MUC_Cfg_ResponseParser;
using MUCcontrol;
using MUCcontrol_DeviceHandler;
using Xunit;

namespace MUCcontrol.Tests
{
    public class SwitchingRuleTests
    {
        /// <summary>The page the control state reports to: keeps what it hands to the wizard.</summary>
        class Page : IUserCtrl
        {
            /// <summary>
            /// Written under a lock because the state may report from another thread; the tests
            /// read it only after Sent has fired.
            /// </summary>
            public readonly List<Msg> ToWizard = new List<Msg>();
            /// <summary>
            /// Manual-reset, so it stays set after the first message: tests call Reset and clear
            /// ToWizard between steps so that the next WaitOne waits for a new message.
            /// </summary>
            public readonly ManualResetEvent Sent = new ManualResetEvent(false);
            public void SymbolsAlignment(List<CtrlState.eTemplateTags> tags) { }
            public void doPause() { }
            public DeviceList GetSelectedDevices() { return new DeviceList(); }
            public string GetSourceDirPath() { return Path.GetTempPath(); }
            public string GetPageID() { return "uc_Template_Working"; }
            public void SetCurrentDevStatus(Device dev, Device.eStatus currentStatus) { }
            /// <summary>
            /// The message is added before Sent is set, so a test woken by Sent always finds it in
            /// the list.
            /// </summary>
            public void onUCtrlPageToWizard(Msg msg) { lock (ToWizard) ToWizard.Add(msg); Sent.Set(); }
            public void SetStatus(UCtrlPage.eState status) { }
            /// <summary>
            /// Reports every write response as accepted, so the states under test never see a
            /// failed write from the page.
            /// </summary>
            public bool CheckWriteResponse(ResponseParser parserObj) { return true; }
            public string FormatToTime(string str) { return str; }
        }

        // A switching program as the season-rule page saves it (UC_SaisonRules.ExportXml): one
        // timed rule, one register action, and a rule set with a season program whose Monday day
        // program runs that rule with that action.
        const string SavedProgram =
            "<SwitchingPrg>" +
            "<Rules><Rule ruleid=\"1\" ruletype=\"TIMED\"><TimedData><StartTime>06:30</StartTime><EndTime>22:00</EndTime></TimedData></Rule></Rules>" +
            "<Actions><Action actionid=\"1\" actiontype=\"REG-ON/OFF\"><RegOnOffData><RegisterExtern><TargetServerID>0A01495452000012AB</TargetServerID>" +
            "<TargetObis>0100010800FF</TargetObis><TariffInfo>2</TariffInfo><RetriggerPeriod>60</RetriggerPeriod></RegisterExtern></RegOnOffData></Action></Actions>" +
            "<Rulesets><Ruleset rulesetid=\"1\" programnumber=\"P1\"><SeasonPrograms>" +
            "<SeasonProgram seasonprogid=\"1\" starttime=\"2026-03-01T00:00:00.0000000Z\" singleshot=\"false\">" +
            "<Pricing><Tariff tariffid=\"1\" tariffnumber=\"01\" price=\"2599\" scaler=\"-2\"/></Pricing>" +
            "<DayProgs><DayProg dayprogid=\"1\"><RulesAndActions><RuleAndActions ruleactionid=\"1\"><Rule>1</Rule>" +
            "<Action actionid=\"1\"><Action>1</Action></Action></RuleAndActions></RulesAndActions>" +
            "<DayDefinition daytype=\"WEEKDAY\" dayprio=\"4\"><WeekdayData><WeekDay>Monday</WeekDay></WeekdayData></DayDefinition>" +
            "</DayProg></DayProgs></SeasonProgram></SeasonPrograms></Ruleset></Rulesets>" +
            "</SwitchingPrg>";

        /// <summary>
        /// Gathers every parTreePath element in the request, at any depth and in document order, as
        /// the list of its child elements' Value attributes. For example, a request with one path
        /// of three parName nodes yields one list of three hex strings.
        /// </summary>
        static List<List<string>> Paths(XmlDocument request)
        {
            List<List<string>> paths = new List<List<string>>();
            foreach (XmlElement path in request.GetElementsByTagName("parTreePath"))
                paths.Add(path.ChildNodes.OfType<XmlElement>().Select(e => e.GetAttribute("Value")).ToList());
            return paths;
        }

        [Fact]
        public void SavedSeasonProgramIsLoadedAndWrittenToTheDevice()
        {
            // A GUID in the name keeps runs from sharing a file; the finally block deletes it.
            string file = Path.Combine(Path.GetTempPath(), "switchingprg-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, SavedProgram);
            try
            {
                // Fills PathList.Path, which the request builders and the hand-built answer below
                // rely on.
                PathList.InitPathList();
                Page page = new Page();
                MUC_Device muc = new MUC_Device();
                muc.ServerID = "0A01495452000012AB";
                muc.Username = "operator";
                muc.Password = "secret";
                CtrlStateSwitchingRule state = new CtrlStateSwitchingRule(page);
                CtrlStateContext context = new CtrlStateContext(state, muc);
                // The state cannot get its context in the constructor because the context is built
                // from the state.
                state.context = context;

                state.LoadData(file);
                // The write job is awaited with a timeout rather than assumed to be posted when
                // LoadData returns.
                Assert.True(page.Sent.WaitOne(10000), "no write job");
                // Single also asserts that loading sent exactly one message to the wizard.
                Msg root = page.ToWizard.Single();
                Assert.Equal(eCommandID.COM_DEVICE_JOB_START, root.CommandID);
                DeviceJob job = (DeviceJob)root.deviceJob;
                List<XmlDocument> requests = new List<XmlDocument>();
                MsgJob mj;
                while ((mj = job.getNextMsgJob()) != null) requests.Add(mj.XSmlReqDoc);
                // All requests are joined into one string so that a value can be searched for
                // without knowing which request carries it.
                string all = string.Join("", requests.Select(r => r.OuterXml));
                List<List<string>> paths = requests.SelectMany(Paths).ToList();

                // the rule definition (in the list of definitions), the action and the rule set
                // (index 1 each)
                XmlDocument ruleDefs = requests.Single(r => Paths(r).Any(p => p.SequenceEqual(new[] { "0x8181C7A035FF" })));
                // Within the request whose only path is the list node, the definition of rule 1
                // must appear as a uint64 parName.
                Assert.Contains("<parName Type=\"uint64\" Value=\"0x8181C7A03501\"", ruleDefs.OuterXml);
                Assert.Contains(paths, p => p.Last() == "0x8181C7A01501");
                Assert.Contains(paths, p => p.Last() == "0x8181C7A00101");
                // the season program under the rule set, its start time in UTC seconds
                Assert.Contains(paths, p => p.Contains("0x8181C7A00101") && p.Last() == "0x8181C7A00301");
                // The expected start time is computed with the same Converter the state uses, so
                // the test does not hardcode the seconds value.
                uint start = Converter.DateTimeUintUTC(DateTime.Parse("2026-03-01T00:00:00.0000000Z"));
                Assert.Contains("Value=\"" + start + "\"", all);
                // the day program under the season program, and its rule with the action
                Assert.Contains(paths, p => p.Contains("0x8181C7A00301") && p.Last() == "0x8181C7A00601");
                Assert.Contains(paths, p => p.Contains("0x8181C7A00601") && p.Last() == "0x8181C7A00A01");
                // The search starts at the first rule-and-action node, so the test only passes if
                // rule 1 is referenced after it. The assertion above guarantees IndexOf finds that
                // node.
                Assert.Contains("0x8181C7A03501", all.Substring(all.IndexOf("0x8181C7A00A01", StringComparison.Ordinal)));

                // every write request turns into SML that reads back with the same paths
                foreach (XmlDocument request in requests)
                {
                    byte[] data;
                    System.Collections.ArrayList streams;
                    // Each request must encode to SML bytes, and the bytes must parse back into
                    // exactly one document.
                    Assert.True(new SMLInteropt.SML().XMLToSML(request.DocumentElement, out data, out streams));
                    List<XmlDocument> back;
                    Assert.True(new SMLInteropt.SML().SmlFileParser(data, data.Length, out back));
                    // Paths are compared as ulong values, so differences in hex spelling, such as
                    // letter case or leading zeros, between the request and the parsed bytes do
                    // not count.
                    Assert.Equal(Paths(request).Select(p => p.Select(Converter.HexStringToULong)), Paths(back.Single()).Select(p => p.Select(Converter.HexStringToULong)));
                }

                // the write is parsed against the search list the state set for it
                Assert.Equal(CtrlState.eResponseState.WRITING, state.State);
                // The search-list keys are a prefix, SP for the season program and TP for the day
                // program, followed by the tree path joined with semicolons. The write's answers
                // are matched against these keys.
                Assert.True(state.ParserObj.result.searchList.Entry.ContainsKey("SP0x8181C7A00101;0x8181C7A00301"));
                Assert.True(state.ParserObj.result.searchList.Entry.ContainsKey("TP0x8181C7A00101;0x8181C7A00301;0x8181C7A00601"));
                // Stops the context's timer so that it cannot fire into the state after the test
                // has finished.
                context.watchdog.DisableWatchdog();
            }
            finally
            {
                File.Delete(file);
            }
        }

        // a value of a day program is written under its season program, and a value of a rule
        // list under its day program
        [Fact]
        public void DayProgramAndRuleValuesAreWrittenUnderTheirSeasonAndDayProgram()
        {
            // The builders take the parent nodes' path and the values, and return the request; the
            // transaction ids come back through tids.
            RequestGenerator gen = new RequestGenerator();
            TID_List tids;
            Value_List day = new Value_List();
            day.Values.Add("0x8181C7A00601", new NameValue { FriendlyName = "0x8181C7A00601", Value = "01" });
            XmlDocument dayReq = gen.Build_Tagesprog_Write_Request("0x8181C7A00101", "0x8181C7A00301", day, null, null, "0A01495452000012AB", "operator", "secret", out tids);
            // The value's own name stays out of the path: the path runs rule set, then season
            // program, then the day-program list node.
            Assert.Equal(new[] { "0x8181C7A00101", "0x8181C7A00301", "0x8181C7A006FF" }, Paths(dayReq).Single());

            Value_List rules = new Value_List();
            rules.Values.Add("0x8181C7A00A01", new NameValue { FriendlyName = "0x8181C7A00A01", Value = "01" });
            XmlDocument ruleReq = gen.Build_RegelUndAktionen_Write_Request("0x8181C7A00101", "0x8181C7A00301", "0x8181C7A00601", rules, null, null, null, "0A01495452000012AB", "operator", "secret", out tids);
            // Same pattern one level deeper: the rule list is addressed under rule set, season
            // program and day program.
            Assert.Equal(new[] { "0x8181C7A00101", "0x8181C7A00301", "0x8181C7A00601", "0x8181C7A00AFF" }, Paths(ruleReq).Single());
        }

        // a template push job without position for a server whose job 1 the template also
        // gives: it is written at the next free position, and its answer is awaited there
        [Fact]
        public void PushJobWithoutPositionIsWrittenAtAFreePosition()
        {
            string file = Path.Combine(Path.GetTempPath(), "push-" + Guid.NewGuid().ToString("N") + ".xml");
            // Position 1 is taken by the first job, so the second job, which has no position
            // attribute, must go elsewhere for the same server.
            File.WriteAllText(file, "<Template><Push><Server serverid=\"0x0A01495452000012AB\">" +
                "<PushJob position=\"1\" intervall=\"900\" delay=\"0\" pushtarget=\"push-target\" service=\"IPT\" source=\"Active\"/>" +
                "<PushJob intervall=\"3600\" delay=\"0\" pushtarget=\"push-target\" service=\"IPT\" source=\"Visible\"/>" +
                "</Server></Push></Template>");
            try
            {
                PathList.InitPathList();
                Page page = new Page();
                MUC_Device muc = new MUC_Device();
                muc.ServerID = "0A01495452000012AB";
                muc.Username = "operator";
                muc.Password = "secret";
                CtrlStatePush state = new CtrlStatePush(page);
                CtrlStateContext context = new CtrlStateContext(state, muc);
                state.context = context;
                // the step first reads the device's jobs (no device answers here)
                state.Process(new Msg(eCommandID.PROCESS));
                Assert.True(page.Sent.WaitOne(10000), "no read job");
                // Clears the read job so that the next wait and Single see only the write job.
                page.Sent.Reset();
                page.ToWizard.Clear();

                state.LoadData(file);
                Assert.True(page.Sent.WaitOne(10000), "no write job");
                DeviceJob job = (DeviceJob)page.ToWizard.Single().deviceJob;
                // The expected path ends in 02, the first position after the template's position
                // 1.
                Assert.Contains("0x8181C78A0102", job.getNextMsgJob().XSmlReqDoc.OuterXml);
                // The write key is "Wr_", the server id with its 0x prefix, a semicolon, and the
                // job's path.
                Assert.True(state.ParserObj.result.searchList.Entry.ContainsKey("Wr_0x0A01495452000012AB;0x8181C78A0102"));
                context.watchdog.DisableWatchdog();
            }
            finally
            {
                File.Delete(file);
            }
        }

        // the gateway reports no active meters: its own push jobs are read all the same
        [Fact]
        public void GatewayWithoutMetersHasItsOwnPushJobsRead()
        {
            PathList.InitPathList();
            Page page = new Page();
            MUC_Device muc = new MUC_Device();
            muc.ServerID = "0A01495452000012AB";
            muc.Username = "operator";
            muc.Password = "secret";
            CtrlStatePush state = new CtrlStatePush(page);
            CtrlStateContext context = new CtrlStateContext(state, muc);
            state.context = context;
            // Starts the reading step; no device answers, so the answer is built by hand below.
            state.Process(new Msg(eCommandID.PROCESS));
            Assert.True(page.Sent.WaitOne(10000), "no read job");
            DeviceJob job = (DeviceJob)page.ToWizard.Single().deviceJob;
            MsgJob read = job.getNextMsgJob();
            // Marking the message job Done with a response stands in for the device's reply.
            read.current_status = DeviceStatusId.Done;
            read.XSmlResDoc = new XmlDocument();
            // The answer echoes the transaction id of the state's only open request, so the state
            // can match it. Its parTree holds only the active-sensor root name with no children,
            // which is how an empty meter list looks.
            read.XSmlResDoc.LoadXml("<SmlFile><SmlMessage><SmlMsgHeader><transactionId Type=\"data\" Value=\"" +
                state.RequestTID_ref.Requests.Values.Single().TID + "\"/></SmlMsgHeader><SmlGetProcParameterRes><parTree>" +
                "<parName Type=\"data\" Value=\"" + PathList.Path["AktiveSensoren_Root"].obisNr + "\"/></parTree></SmlGetProcParameterRes></SmlMessage></SmlFile>");
            page.Sent.Reset();
            page.ToWizard.Clear();

            Msg answer = new Msg(eCommandID.DEVICE_JOB_RESPONSE);
            answer.deviceJob = job;
            // Delivers the completed job as though the device handler had returned it.
            state.Process(answer);

            // The watchdog is turned off before the assertions so that a failing assertion cannot
            // leave it running.
            context.watchdog.DisableWatchdog();
            DeviceJob next = (DeviceJob)Assert.Single(page.ToWizard).deviceJob;
            // The next read asks for the gateway's own push-job list instead of stopping because
            // there are no meters.
            Assert.Contains("0x8181C78A01FF", next.getNextMsgJob().XSmlReqDoc.OuterXml);
            Assert.Equal(CtrlState.eResponseState.READING2, state.State);
            // Only the gateway's own server id is left to search for.
            Assert.Equal(new[] { "0x0A01495452000012AB" }, state.ParserObj.result.searchList.Entry.Keys);
        }

        // push jobs for two servers, written in one job per server: the write is confirmed
        // once the answers of both are in
        [Fact]
        public void PushJobsWrittenToTwoServersAreConfirmedOnce()
        {
            string file = Path.Combine(Path.GetTempPath(), "push-" + Guid.NewGuid().ToString("N") + ".xml");
            // Two servers, each with one job at position 1, so the write produces one message job
            // per server.
            File.WriteAllText(file, "<Template><Push>" +
                "<Server serverid=\"0x0A01495452000012AB\"><PushJob position=\"1\" intervall=\"900\" delay=\"0\" pushtarget=\"push-target\" service=\"IPT\" source=\"Active\"/></Server>" +
                "<Server serverid=\"0x0A01495452000012AC\"><PushJob position=\"1\" intervall=\"900\" delay=\"0\" pushtarget=\"push-target\" service=\"IPT\" source=\"Active\"/></Server>" +
                "</Push></Template>");
            try
            {
                PathList.InitPathList();
                Page page = new Page();
                MUC_Device muc = new MUC_Device();
                muc.ServerID = "0A01495452000012AB";
                muc.Username = "operator";
                muc.Password = "secret";
                CtrlStatePush state = new CtrlStatePush(page);
                CtrlStateContext context = new CtrlStateContext(state, muc);
                state.context = context;
                state.Process(new Msg(eCommandID.PROCESS));
                Assert.True(page.Sent.WaitOne(10000), "no read job");
                page.Sent.Reset();
                page.ToWizard.Clear();
                state.LoadData(file);
                Assert.True(page.Sent.WaitOne(10000), "no write job");
                DeviceJob job = (DeviceJob)page.ToWizard.Single().deviceJob;

                // every message of each write is acknowledged
                int writes = 0;
                MsgJob mj;
                while ((mj = job.getNextMsgJob()) != null)
                {
                    writes++;
                    mj.current_status = DeviceStatusId.Done;
                    mj.XSmlResDoc = new XmlDocument();
                    // Builds one attention response for each transactionId in the request, echoing
                    // that id, so every SML message in the write is acknowledged.
                    mj.XSmlResDoc.LoadXml("<SmlFile>" + string.Concat(mj.XSmlReqDoc.GetElementsByTagName("transactionId").Cast<XmlElement>().Select(tid =>
                        "<SmlMessage><SmlMsgHeader>" + tid.OuterXml + "</SmlMsgHeader><SmlAttentionRes><attentionNo Type=\"data\" Value=\"0x8181C7C7FD00\"/></SmlAttentionRes></SmlMessage>")) + "</SmlFile>");
                }
                // Confirms that the write was split per server before the combined answer is
                // processed.
                Assert.Equal(2, writes);
                Msg answer = new Msg(eCommandID.DEVICE_JOB_RESPONSE);
                answer.deviceJob = job;
                state.Process(answer);

                context.watchdog.DisableWatchdog();
                // A single Process of the answer for both servers is enough to end the step in the
                // start state.
                Assert.IsType<CtrlStateStart>(context.CurrentState);
            }
            finally
            {
                // SkipNextReading is static and shared by all CtrlStatePush instances, so it is
                // cleared to keep a value left by this test from changing other tests' reading
                // step.
                CtrlStatePush.SkipNextReading = false;
                File.Delete(file);
            }
        }

        // a timeout in the activation step while no device is current: the step ends and hands
        // control back to the start state
        [Fact]
        public void ActivationWithoutCurrentDeviceReturnsToTheStartState()
        {
            // CurrentDevice is static, so setting it to null here is what puts the activation step
            // in the case under test.
            MUCcontrol.Template.CommonTemplateProperties.CurrentDevice = null;
            CtrlStateActivation state = new CtrlStateActivation(new Page());
            CtrlStateContext context = new CtrlStateContext(state, new MUC_Device());
            state.context = context;

            // The timeout is handled on another path, so the change to the start state is polled
            // for below.
            state.Process(new Msg(eCommandID.CMD_TIMEOUT));

            DateTime end = DateTime.Now.AddSeconds(5);
            while (!(context.CurrentState is CtrlStateStart) && DateTime.Now < end) Thread.Sleep(10);
            context.watchdog.DisableWatchdog();
            Assert.IsType<CtrlStateStart>(context.CurrentState);
        }
    }
}
