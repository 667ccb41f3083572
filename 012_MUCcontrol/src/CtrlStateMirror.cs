/*
 * Runs one device through reading, updating and writing its data-mirror settings, as one state of
 * a message-driven controller. Each MIC message posted back through the context runs the current
 * StatusMirror step. A first request lists the device ids. A second reads each id's mirror and
 * collector settings into the static AllDevices and AllDataMirrors caches. LoadData then merges
 * the own-meter entry of the XML template into that cache, and getWriteReqMjobs turns changed
 * mirrors into write requests. Device answers arrive as GlSTATE_READ_CHANGE_CONNECTION and are
 * handled by the inherited State value, which the send methods set beforehand. Errors, pauses and
 * finished writes hand control to a new CtrlStateStart.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using MUCcontrol_DeviceHandler;
using MUCcontrol.Template;
using CommonData;
using MUC_Cfg_ResponseParser;
using MUCcontrol;

namespace MUCcontrol
{
    /// <summary>
    /// Members used here without a declaration, such as ParserObj, RequestTID_ref, State, watchdog,
    /// context, TW_REF, MUC_ref, pageID and SML_File_Delay, come from the CtrlState base. The data
    /// this state works on lives in static fields, so it outlives any single instance; a new
    /// instance starts its own StatusMirror at Idle and can still reuse what an earlier one cached.
    /// </summary>
    public class CtrlStateMirror : CtrlState
    {
        /// <summary>
        /// Watchdog period armed on every MIC message before the step for that message runs. Unlike
        /// the reading and writing periods, the constructor leaves it alone, so it keeps this fixed
        /// value unless code elsewhere assigns it.
        /// </summary>
        public static int WatchdogTimerValue_Miscs = 25000;
        /// <summary>
        /// Set by the constructor to Timeout_All * Timeout_Factor * 1000; with Timeout_All 30 and
        /// Timeout_Factor 2 it becomes 60000. Because the field is static, every new instance
        /// overwrites the value seen by all instances. It is armed when the device list is
        /// requested and again for each handled read answer.
        /// </summary>
        public static int WatchdogTimerValue_Reading;
        /// <summary>
        /// Computed the same way as the reading period. It is armed when the write job is sent and
        /// again for each handled write answer, replacing the misc period armed at the start of the
        /// MIC message.
        /// </summary>
        public static int WatchdogTimerValue_Writing;

        ProfileListResponses CompleteProfile = new ProfileListResponses();
        ProfileListResponses CompleteLogProfile = new ProfileListResponses();

        /// <summary>
        /// Steps run on MIC messages. Idle chooses between a fresh read and reuse of the caches.
        /// ReadingMirror requests the device list. SettingMirror runs LoadData. WritingMirror sends
        /// the write job, and Error reports the failure and returns to CtrlStateStart.
        /// </summary>
        private enum eStatusMirror
        {
            Idle = 0,
            ReadingMirror,
            SettingMirror,
            WritingMirror,
            Error
        }
        
        /// <summary>
        /// Only the MIC handling reads this value. DATACOL_read2, LoadData, the write step, the
        /// write-answer handler, the end of the answer loop and the outer catch in Process move it
        /// on, each followed by a MIC that runs the new step.
        /// </summary>
        private eStatusMirror StatusMirror = eStatusMirror.Idle;

        /// <summary>
        /// Set by the device-list parse when any entry can't be cast or no device id is found, and
        /// cleared when that parse succeeds. DATACOL_read2 checks it to choose between starting the
        /// second read and going to Error.
        /// </summary>
        public bool Read_failed = false;

        /// <summary>
        /// Sorted device ids from the first read. It is static, so a later instance can reuse it
        /// when SkipNextReading is set. The second read removes ids whose mirror entry comes back
        /// flagged ATTENTION, so after that read it holds only devices that answered usably.
        /// </summary>
        private static List<string> AllDevices = null;

        /// <summary>
        /// Collector as read from the template file. The nullable fields record whether Active,
        /// PeriodCount and Periods appeared at all. The merge in LoadData then overwrites only the
        /// values the file actually gives, and an absent element leaves the device's current value
        /// alone.
        /// </summary>
        public class DataCollectorExt : DataCollector
        {
            /// <summary>
            /// null means the file had no Active element for this collector; any Active element,
            /// whatever its text, makes it true or false.
            /// </summary>
            public Nullable<bool> active = null;
            public Nullable<int> PeriodCount = null;
            public Nullable<int> Periods = null;
            /// <summary>
            /// Declared with new, so it hides the base Copy and runs only through a
            /// DataCollectorExt reference, as in the add step of LoadData. The clone takes
            /// everything from base.Copy, then each nullable value that is set overrides the
            /// clone's field; unset ones keep what the base copy produced.
            /// </summary>
            public new DataCollector Copy()
            {
                DataCollector clone = base.Copy();
                if (active != null)
                    clone.active = (bool)active;
                if (PeriodCount != null)
                    clone.PeriodCount = (int)PeriodCount;
                if (Periods != null)
                    clone.Periods = (int)Periods;

                return clone;
            }
        }

        /// <summary>
        /// Attached to a parsed collector's Tag so that a fact found while reading the file reaches
        /// the merge step: RemoveMeterList true makes the merge clear the matching existing
        /// collector's meter list.
        /// </summary>
        private class TagCollector
        {
            public bool RemoveMeterList = false;
        }

        /// <summary>
        /// Idle skips both reads only when this is set and both caches exist. It is set after a
        /// successful second read and after a confirmed write. It is cleared when writing starts,
        /// when a write is rejected and when Idle rebuilds the caches.
        /// </summary>
        public static bool SkipNextReading = false;

        /// <summary>
        /// Gives this instance its own ResponseParser and recomputes the static reading and writing
        /// watchdog periods from the current CommonResources timeout settings, so a change to those
        /// settings takes effect with the next instance.
        /// </summary>
        public CtrlStateMirror(IUserCtrl TW_REF)
            : base(TW_REF)
        {
            ParserObj = new ResponseParser();
            WatchdogTimerValue_Reading = CommonResources.Timeout_All * CommonResources.Timeout_Factor * 1000;
            WatchdogTimerValue_Writing = CommonResources.Timeout_All * CommonResources.Timeout_Factor * 1000;
        }

        /// <summary>
        /// First read: builds the request for the list of active devices with the MUC's ServerID
        /// and credentials. SendRequest then arms the step-1 search list and the READING state
        /// before sending, so the answer is parsed by the device-list branch of Process.
        /// </summary>
        public void DATACOL_read()
        {
            RequestGenerator GenerateRequest = new RequestGenerator();

            CommonData.TID_List RequestTIDs;
            XmlDocument xdoc = GenerateRequest.Build_ActiveDevicesRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
            SendRequest(xdoc, RequestTIDs);
        }

        /// <summary>
        /// Mirror settings per device id, filled by the second read and edited by LoadData; static
        /// like AllDevices. getWriteReqMjobs builds the write requests from it, and a confirmed
        /// write resets its change flags so it can be reused as the starting point of a later pass.
        /// </summary>
        private static CommonData.MirrorPerServerID AllDataMirrors;
        

        /// <summary>
        /// Runs right after the device-list answer is handled, including when that answer was
        /// unusable. With a good list it starts the second read over AllDevices; otherwise it
        /// switches to Error and posts a MIC so the error step reports the failure and leaves this
        /// state.
        /// </summary>
        public void DATACOL_read2()
        {
            if (!Read_failed)
            {
                // This is cleared before the second read and set once READING2 completes, so a
                // later Idle pass can reuse AllDevices and AllDataMirrors without querying the device again.
                SkipNextReading = false;
                SendRequest2(eReadSource.NEW, AllDevices);
            }
            else
            {
                // Here Read_failed is true, for example when no device id was found, so no second
                // request is sent.
                StatusMirror = eStatusMirror.Error;
                Msg msg = new Msg(eCommandID.MIC);
                context.Process(msg, 10);
            }
        }

        /// <summary>
        /// Returns request jobs for a step without sending them: step 1 gives a single rights
        /// request, step 2 one data-collector request per cached device id, and any other step
        /// null. Step 1 replaces RequestTID_ref through the out argument, while step 2 adds to the
        /// existing RequestTID_ref, so that list must already exist before step 2 is asked for.
        /// </summary>
        public List<MsgJob> getReqMjList(int step)
        {
            RequestGenerator GenerateRequest = new RequestGenerator();
            XmlDocument xdoc;
            List<MsgJob> MjList;
            MsgJob SearchMsgJob;
            switch (step)
            {
                case 1:
                    MjList = new List<MsgJob>();

                    xdoc = GenerateRequest.Build_Rights_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTID_ref);
                    SearchMsgJob = BuildReqMj(xdoc, RequestTID_ref);
                    MjList.Add(SearchMsgJob);

                    break;
                case 2:

                    // generateMsgJobs merges its TIDs into RequestTID_ref without clearing it
                    // first, so TIDs left from earlier requests stay in the list.
                    MjList = generateMsgJobs();

                    break;
                default:
                    MjList = null;
                    break;
            }
            return MjList;
        }

        /// <summary>
        /// Loads the parser with the search list that fits the next answer and sets State so
        /// Process handles that answer in the matching branch. Step 2 builds its list from
        /// AllDevices, so the ids must be known before it is called. Any other step changes neither
        /// the parser nor State.
        /// </summary>
        public void setSearchList(int step)
        {
            SearchList sl;
            switch (step)
            {
                case 1:
                    sl = ParserObj.BuildActiveReadDevicesSearchList();
                    ParserObj.SetSearchList(sl);
                    State = eResponseState.READING;
                    break;
                case 2:
                    sl = ParserObj.BuildReadDataColSearchList(AllDevices);
                    ParserObj.SetSearchList(sl);
                    State = eResponseState.READING2;
                    break;
                default:
                    sl = null;
                    break;
            }
        }

        /// <summary>
        /// Wraps a request document in a MsgJob with a fresh id from the MIRROR read source and the
        /// given TID list; the job is returned unsent.
        /// </summary>
        private MsgJob BuildReqMj(XmlDocument doc, CommonData.TID_List RequestTIDs)
        {
            MsgJob SearchMsgJob = new MsgJob(CommonData.CommonResources.GenerateId((int)eReadSource.MIRROR), TW_REF, RequestTIDs);
            SearchMsgJob.XSmlReqDoc = doc;
            return SearchMsgJob;
        }

        /// <summary>
        /// Sends one request as its own device job. RequestTID_ref is set before the search list is
        /// loaded so that the parse of the answer can match its TIDs. Repeating the READING
        /// assignment after setSearchList(1) keeps State at READING just before the message leaves.
        /// </summary>
        public void SendRequest(XmlDocument doc, CommonData.TID_List RequestTIDs)
        {
            RequestTID_ref = RequestTIDs;
            this.setSearchList(1);

            Msg msg = new Msg(eCommandID.SEND_RECIEVE);
            msg.userCtrlPage = TW_REF;
            // The device job id is the page id plus R; the second read uses R2 and the write W, so
            // the three jobs of one pass have different ids.
            MUCcontrol_DeviceHandler.DeviceJob deviceJob = new DeviceJob(this.pageID + "R", "R", TW_REF);
            deviceJob.SML_File_Delay = SML_File_Delay;
            deviceJob.Cacheable_Res = false;
            deviceJob.Cacheable_Req = false;

            deviceJob.RootMsgReference = msg;
            deviceJob.OwnerReference = this;
            // A single MsgJob carries the document; unlike SendRequest2, the first read has only
            // one request.
            MsgJob SearchMsgJob = new MsgJob(CommonData.CommonResources.GenerateId((int)eReadSource.MIRROR), TW_REF, RequestTIDs);
            deviceJob.addMsgJob(SearchMsgJob);
            SearchMsgJob.XSmlReqDoc = doc;

            msg.deviceJob = deviceJob;

            this.State = eResponseState.READING;
            onUCtrlPageToWizard(msg);
        }

        /// <summary>
        /// Second read: replaces RequestTID_ref with an empty list before setSearchList(2) and
        /// generateMsgJobs fill in the search list and the TIDs. It then puts one job per device id
        /// into a single device job. Every job is stamped with the source argument; DATACOL_read2
        /// passes NEW.
        /// </summary>
        public void SendRequest2(eReadSource source, List<string> DeviceList)
        {
            RequestTID_ref = new CommonData.TID_List();
            this.setSearchList(2);

            Msg msg = new Msg(eCommandID.SEND_RECIEVE);
            msg.userCtrlPage = TW_REF;
            MUCcontrol_DeviceHandler.DeviceJob deviceJob = new DeviceJob(this.pageID + "R2", "R2", TW_REF);
            deviceJob.SML_File_Delay = SML_File_Delay;
            deviceJob.Cacheable_Res = false;
            deviceJob.Cacheable_Req = false;

            deviceJob.RootMsgReference = msg;
            deviceJob.OwnerReference = this;

            // Each job's TIDs are merged into RequestTID_ref here, which is why the list was
            // replaced just above: the answer is matched only against the TIDs of this round.
            List<MsgJob> ListOfMsgJobs = generateMsgJobs();
            foreach (MsgJob SearchMsgJob in ListOfMsgJobs)
            {
                SearchMsgJob.ReadSource = source;
                deviceJob.addMsgJob(SearchMsgJob);
            }

            // More than 10 requests switch the job to the cascade variant. With 10 or fewer,
            // the default variant is kept.
            if (ListOfMsgJobs.Count > 10)
            {
                deviceJob.msgComVariant = CommonResources.eMsgComVariant.Variant_Cascade;
            }

            msg.deviceJob = deviceJob;

            // State was already set by setSearchList(2); it is set again just before sending, as
            // in SendRequest.
            this.State = eResponseState.READING2;
            onUCtrlPageToWizard(msg);
        }



        /// <summary>
        /// Builds one data-collector request per id in AllDevices, in list order, which the first
        /// read made sorted. Each request's TIDs are merged into RequestTID_ref so that one parse
        /// can match answers from all devices. An empty AllDevices gives an empty list; a null one
        /// makes the foreach throw.
        /// </summary>
        private List<MsgJob> generateMsgJobs()
        {
            List<MsgJob> mjList = new List<MsgJob>();
            CommonData.TID_List tmpTIDList;
            foreach (string DevId in AllDevices)
            {
                // A new generator is made for each device id, and each request is built with the
                // MUC credentials but the device id in place of the server id.
                RequestGenerator GenerateRequest = new RequestGenerator();
                XmlDocument xdoc = GenerateRequest.Build_DataCol_Request(DevId, MUC_ref.Username, MUC_ref.Password, out tmpTIDList);
                foreach (string TID in tmpTIDList.Requests.Keys)
                {
                    CommonData.NameToTID NTT = tmpTIDList.Requests[TID];
                    RequestTID_ref.Requests.Add(TID, NTT);
                }

                // The job keeps its own per-device TID list, while RequestTID_ref holds the merged
                // one.
                MsgJob SearchMsgJob = new MsgJob(CommonData.CommonResources.GenerateId((int)eReadSource.MIRROR), TW_REF, tmpTIDList);
                SearchMsgJob.XSmlReqDoc = xdoc;
                mjList.Add(SearchMsgJob);
            }
            return mjList;
        }

        /// <summary>
        /// Builds write jobs from AllDataMirrors. For each mirror marked changed, it gathers the
        /// basic mirror entries, the collector deletions and the collector recreations into one
        /// request. The job is kept only if an entry was actually added. Any exception discards
        /// everything and returns null, which the writing step treats as an error; an empty list
        /// means there is nothing to write.
        /// </summary>
        public List<MsgJob> getWriteReqMjobs()
        {
            try
            {
                bool tmp_changed;
                List<MsgJob> mjList = new List<MsgJob>();

                // The write search list and a fresh TID list are set up before any request is
                // built, so the write answer is parsed against the TIDs of these requests alone.
                SearchList sl = ParserObj.BuildWriteDataColSearchList(AllDataMirrors);
                ParserObj.SetSearchList(sl);
                RequestTID_ref = new CommonData.TID_List();

                RequestGenerator GenerateRequest = new RequestGenerator();

                foreach (CommonData.DataMirror DevMirror in AllDataMirrors.Values)
                {
                    // Mirrors with changed false are skipped; only LoadData and the second-read
                    // merge mark mirrors changed, and a confirmed write clears the mark.
                    if (DevMirror.changed)
                    {
                        ObisObj DataMirrorList = new ObisObj();
                        ObisList DataMirrorDescription = new ObisList();

                        ObisObj DatenCollectorList = new ObisObj();
                        List<ObisObj> DataCollectorDescriptions = new List<ObisObj>();

                        // Becomes true once any entry below is added. A changed mirror with no new
                        // or edited basic value and no removed or edited collector still has its
                        // document built, but its job is not queued.
                        tmp_changed = false;

                        // create obj list
                        if (DevMirror.basicMirrordataChanged)
                        {
                            // Each of the three basic values goes out only when the mirror's basic
                            // data is marked changed and the value itself is new or edited, as
                            // LoadData marks them for the own mirror. Each entry takes its path
                            // and type from a copy of the named PathList entry and is keyed by
                            // that path's obisNr.
                            if (DevMirror.AES_Key.Status.IsNew || DevMirror.AES_Key.Status.Edited)
                            {
                                ObisObj Datenspiegel_AES_Key = new ObisObj();
                                SearchPath PathOfDatenspiegel_AES_Key = PathList.Path["Datenspiegel_AES_Key"].Copy();
                                Datenspiegel_AES_Key.path = PathOfDatenspiegel_AES_Key;
                                Datenspiegel_AES_Key.type = PathOfDatenspiegel_AES_Key.type;
                                Datenspiegel_AES_Key.value = DevMirror.AES_Key.value;
                                Datenspiegel_AES_Key.ValueIsValid = true;
                                DataMirrorDescription.ElementList.Add(Datenspiegel_AES_Key.path.obisNr, Datenspiegel_AES_Key);
                                tmp_changed = true;
                            }
                            if (DevMirror.UserName.Status.IsNew || DevMirror.UserName.Status.Edited)
                            {
                                ObisObj Datenspiegel_UserName = new ObisObj();
                                SearchPath PathOfDatenspiegel_UserName = PathList.Path["Datenspiegel_UserName"].Copy();
                                Datenspiegel_UserName.path = PathOfDatenspiegel_UserName;
                                Datenspiegel_UserName.type = PathOfDatenspiegel_UserName.type;
                                Datenspiegel_UserName.value = DevMirror.UserName.value;
                                Datenspiegel_UserName.ValueIsValid = true;
                                DataMirrorDescription.ElementList.Add(Datenspiegel_UserName.path.obisNr, Datenspiegel_UserName);
                                tmp_changed = true;
                            }
                            if (DevMirror.Password.Status.IsNew || DevMirror.Password.Status.Edited)
                            {
                                ObisObj Datenspiegel_Password = new ObisObj();
                                SearchPath PathOfDatenspiegel_Password = PathList.Path["Datenspiegel_Password"].Copy();
                                Datenspiegel_Password.path = PathOfDatenspiegel_Password;
                                Datenspiegel_Password.type = PathOfDatenspiegel_Password.type;
                                Datenspiegel_Password.value = DevMirror.Password.value;
                                Datenspiegel_Password.ValueIsValid = true;
                                DataMirrorDescription.ElementList.Add(Datenspiegel_Password.path.obisNr, Datenspiegel_Password);
                                tmp_changed = true;
                            }
                        }

                        // Datensammlungsliste carries the recreated collectors and goes to the
                        // request builder as its own argument. The deletions go into
                        // DatenDescription, which is wrapped into DatenCollectorList further down.
                        ObisObj Datensammlungsliste = new ObisObj();
                        SearchPath Datensammlungslist_obisNr = new SearchPath();
                        Datensammlungsliste.path = Datensammlungslist_obisNr;
                        Datensammlungsliste.path.obisNr = "0x8181C78620FF";

                        ObisList Datensammlungen = new ObisList();
                        
                        ObisObj Daten = new ObisObj();
                        SearchPath Daten_obisNr = new SearchPath();
                        Daten.path = Daten_obisNr;
                        Daten.path.obisNr = "0x8181C78620FF";

                        ObisList DatenDescription = new ObisList();

                        // A collector's position becomes the last two hex digits of its path:
                        // position 10 gives 0x8181C78620 followed by 0A. A collector marked for
                        // removal is handled first, so its Edited flag is not looked at.
                        foreach (CommonData.DataCollector dataCol in DevMirror.Collectors.Values)
                        {
                            // Removal sends only a deletion entry: the collector's path with an
                            // empty value and ValueIsValid false.
                            if (dataCol.Status.ToBeRemoved)
                            {
                                ObisObj Datensammlung = new ObisObj();
                                SearchPath Datensammlung_obisNr = new SearchPath();
                                Datensammlung.path = Datensammlung_obisNr;
                                Datensammlung.path.obisNr = "0x8181C78620" + dataCol.position.ToString("X2");
                                Datensammlung.value = "";
                                Datensammlung.ValueIsValid = false;
                                DatenDescription.ElementList.Add(Datensammlung.path.obisNr, Datensammlung);

                                tmp_changed = true;
                            }
                            else if (dataCol.Status.Edited)
                            {
                                // "Datensammlung löschen"
                                ObisObj Datensammlung = new ObisObj();
                                SearchPath Datensammlung_obisNr = new SearchPath();
                                Datensammlung.path = Datensammlung_obisNr;
                                Datensammlung.path.obisNr = "0x8181C78620" + dataCol.position.ToString("X2");
                                Datensammlung.value = "";
                                Datensammlung.ValueIsValid = false;
                                DatenDescription.ElementList.Add(Datensammlung.path.obisNr, Datensammlung);

                                // "Datensammlung neu anlegen"
                                Datensammlung = new ObisObj();
                                // An edited collector is replaced rather than patched. The
                                // deletion entry above, with empty value and ValueIsValid false,
                                // goes to DatenDescription. This recreation under the same path
                                // goes to Datensammlungen with all its fields: active,
                                // PeriodCount, Periods, Obis_Id and the meter list.
                                Datensammlung_obisNr = new SearchPath();
                                Datensammlung.path = Datensammlung_obisNr;
                                Datensammlung.path.obisNr = "0x8181C78620" + dataCol.position.ToString("X2");

                                ObisList DatensammlungDescription = new ObisList();

                                ObisObj active = new ObisObj();
                                SearchPath active_path = PathList.Path["Datensammler_active"].Copy();
                                active.path = active_path;
                                active.type = active_path.type;
                                // The flag is written as the text True or False, the same text the
                                // second read compares against when it parses collectors.
                                active.value = dataCol.active ? "True" : "False";
                                active.ValueIsValid = true;
                                DatensammlungDescription.ElementList.Add(active.path.obisNr, active);

                                ObisObj PeriodCount = new ObisObj();
                                SearchPath PeriodCount_path = PathList.Path["Datensammler_PeriodCount"].Copy();
                                PeriodCount.path = PeriodCount_path;
                                PeriodCount.type = PeriodCount_path.type;
                                // PeriodCount and Periods are sent as decimal text, and the second
                                // read parses them back with int.Parse.
                                PeriodCount.value = dataCol.PeriodCount.ToString();
                                PeriodCount.ValueIsValid = true;
                                DatensammlungDescription.ElementList.Add(PeriodCount.path.obisNr, PeriodCount);

                                ObisObj Periods = new ObisObj();
                                SearchPath Periods_path = PathList.Path["Datensammler_Periods"].Copy();
                                Periods.path = Periods_path;
                                Periods.type = Periods_path.type;
                                Periods.value = dataCol.Periods.ToString();
                                Periods.ValueIsValid = true;
                                DatensammlungDescription.ElementList.Add(Periods.path.obisNr, Periods);

                                ObisObj Obis_Id = new ObisObj();
                                SearchPath Obis_Id_path = PathList.Path["Datensammler_Obis_Id"].Copy();
                                Obis_Id.path = Obis_Id_path;
                                Obis_Id.type = Obis_Id_path.type;
                                Obis_Id.value = dataCol.Obis_Id;
                                Obis_Id.ValueIsValid = true;
                                DatensammlungDescription.ElementList.Add(Obis_Id.path.obisNr, Obis_Id);

                                ObisObj ObisList = new ObisObj();
                                ObisList ObisListObis = new ObisList();
                                // Each meter entry's path ends in its position as two hex digits,
                                // so position 2 gives 0x8181C78A2302. The Obis_Id is both the
                                // value and the friendly name, and the type is fixed as data
                                // rather than taken from PathList.
                                foreach (CommonData.MeterValue meterObis in dataCol.Obis_List)
                                {
                                    ObisObj meter = new ObisObj();
                                    SearchPath meter_path = new SearchPath();
                                    meter_path.obisNr = "0x8181C78A23" + meterObis.position.ToString("X2");
                                    meter.path = meter_path;
                                    meter.type = "data";
                                    meter.FriendlyName = meterObis.Obis_Id;
                                    meter.value = meterObis.Obis_Id;
                                    meter.ValueIsValid = true;
                                    ObisListObis.ElementList.Add(meter.path.obisNr, meter);
                                }
                                // The meter entries are nested as one child list under a path of
                                // their own inside the collector description; an empty Obis_List
                                // still produces that list, with no children.
                                SearchPath Obis_List_path = new SearchPath();
                                Obis_List_path.obisNr = "0x8181C78A23FF";
                                ObisList.path = Obis_List_path;
                                ObisList.HasChildNodes = true;
                                ObisList.value = ObisListObis;
                                ObisList.ValueIsValid = true;
                                DatensammlungDescription.ElementList.Add(ObisList.path.obisNr, ObisList);

                                // The whole description becomes the value of the recreation entry,
                                // marked as having child nodes so it is written as a nested list.
                                Datensammlung.value = DatensammlungDescription;
                                Datensammlung.HasChildNodes = true;
                                Datensammlung.ValueIsValid = true;
                                Datensammlungen.ElementList.Add(Datensammlung.path.obisNr, Datensammlung);
                                tmp_changed = true;
                            }
                        }
                        Datensammlungsliste.value = Datensammlungen;

                        // DataMirrorList carries the basic entries and goes to the request builder
                        // even when no basic value was added, with HasChildNodes and ValueIsValid
                        // set either way.
                        DataMirrorList.FriendlyName = "0x8181C78600FF";
                        SearchPath datenspiegelliste_obisNr = new SearchPath();
                        datenspiegelliste_obisNr.obisNr = "0x8181C78600FF";
                        DataMirrorList.path = datenspiegelliste_obisNr; //obisNr = list
                        DataMirrorList.value = DataMirrorDescription;
                        DataMirrorList.HasChildNodes = true;
                        DataMirrorList.ValueIsValid = true;

                        // DatenCollectorList holds the deletion entries gathered above; like
                        // DataMirrorList it is built even when empty.
                        DatenCollectorList.FriendlyName = "0x8181C78620FF";
                        SearchPath datensammlungslist_obisNr = new SearchPath();
                        datensammlungslist_obisNr.obisNr = "0x8181C78620FF";
                        DatenCollectorList.path = datensammlungslist_obisNr; //obisNr = list
                        DatenCollectorList.value = DatenDescription;
                        DatenCollectorList.HasChildNodes = true;
                        DatenCollectorList.ValueIsValid = true;

                        CommonData.TID_List tmpTIDList = null;
                        // The device's ServerID from the mirror addresses the request, together
                        // with the MUC credentials.
                        XmlDocument xdoc = GenerateRequest.Build_WriteDataCol_Request(DataMirrorList, Datensammlungsliste, DatenCollectorList, DevMirror.ServerID, MUC_ref.Username, MUC_ref.Password, out tmpTIDList);
                        // This request's TIDs are added to RequestTID_ref, which gathers the TIDs
                        // of every mirror in this call and is what the write answer is parsed
                        // against.
                        foreach (string TID in tmpTIDList.Requests.Keys)
                        {
                            CommonData.NameToTID NTT = tmpTIDList.Requests[TID];
                            RequestTID_ref.Requests.Add(TID, NTT);
                        }

                        MsgJob SearchMsgJob = BuildWriteReqMj(xdoc, this.RequestTID_ref);
                        // The document and job are built for every changed mirror, but the job
                        // joins the list only when tmp_changed shows that some entry was added.
                        if (tmp_changed)
                        {
                            mjList.Add(SearchMsgJob);
                        }
                    }
                }
                return mjList;
            }
            catch
            {
                // Any failure, for example a PathList name that can't be found, ends here; the
                // caller can't tell which mirror caused it.
                return null;
            }
        }

        /// <summary>
        /// Same wrapping as BuildReqMj: a MIRROR-source MsgJob that holds the write document and
        /// the TID list it is given.
        /// </summary>
        private MsgJob BuildWriteReqMj(XmlDocument doc, CommonData.TID_List RequestTIDs)
        {
            MsgJob SearchMsgJob = new MsgJob(CommonData.CommonResources.GenerateId((int)eReadSource.MIRROR), TW_REF, RequestTIDs);
            SearchMsgJob.XSmlReqDoc = doc;
            return SearchMsgJob;
        }

        /// <summary>
        /// Reads the XML template at filepath and parses every Mirror element into a temporary map.
        /// It then merges only the entry whose serverid is the literal PLACEHOLDER_METER_SERVERID
        /// into the cached mirror of the current device. Any exception ends in Error, for example a
        /// missing file, bad XML or a PeriodCount that isn't an integer; so does a file without
        /// that entry. A successful merge moves on to WritingMirror.
        /// </summary>
        public void LoadData(string filepath)
        {
            bool changed = false;

            try
            {
                XmlReaderSettings xmlSettings = new XmlReaderSettings();
                // Comments are ignored at read time, so no comment node turns up among the
                // children parsed below.
                xmlSettings.IgnoreComments = true;
                using (XmlReader XMLReader = XmlReader.Create(filepath, xmlSettings))
                {

                    XmlDocument xdoc = new XmlDocument();
                    xdoc.Load(XMLReader);

                    // GetElementsByTagName finds Mirror elements at any depth, in document order.
                    XmlNodeList MirrorList = xdoc.GetElementsByTagName("Mirror");
                    if (MirrorList != null)
                    {
                        // Every parsed mirror ends up here keyed by server id; when two Mirror
                        // elements share a server id, the first one wins.
                        CommonData.MirrorPerServerID ParsedMirror = new CommonData.MirrorPerServerID();

                        foreach (XmlNode Mirror in MirrorList)
                        {
                            DataMirror mirrorItem = new DataMirror();
                            
                            // Only the serverid and tags attributes are read; any other attribute
                            // is ignored.
                            foreach (XmlAttribute attr in Mirror.Attributes)
                            {
                                switch (attr.Name)
                                {
                                    case "serverid":
                                        mirrorItem.ServerID = attr.Value;
                                        break;
                                    case "tags":
                                        mirrorItem.Tags = attr.Value;
                                        break;
                                }
                            }
                            
                            // Parsed collectors are keyed 0, 1, 2 and so on in file order. These
                            // keys only hold the parsed list; real positions on the device are
                            // chosen during the merge when new collectors are added.
                            int fallBackCurrentPos = 0;
                            foreach (XmlNode ChildNode in Mirror.ChildNodes)
                            {
                                switch (ChildNode.Name)
                                {
                                    case "DeviceType":
                                        mirrorItem.GeraeteKlasse = ChildNode.InnerText;
                                        break;
                                    case "Manufactor":
                                        mirrorItem.Hersteller = ChildNode.InnerText;
                                        break;
                                    case "Statusword":
                                        mirrorItem.LastStatus = ChildNode.InnerText;
                                        break;
                                    case "Bitmask":
                                        mirrorItem.Bitmask = ChildNode.InnerText;
                                        break;
                                    case "PubKey":
                                        mirrorItem.PublicKey = ChildNode.InnerText;
                                        break;
                                    case "AesKey":
                                        // The literal PLACEHOLDER_MIRROR_AES stands for the
                                        // current device's key. Either source is passed through
                                        // get0xHexNumber, and the key is marked new.
                                        if (ChildNode.InnerText == "PLACEHOLDER_MIRROR_AES")
                                            mirrorItem.AES_Key.value = CommonResources.get0xHexNumber(MUCcontrol.Template.CommonTemplateProperties.CurrentDevice.AES_KEY);
                                        else
                                            mirrorItem.AES_Key.value = CommonResources.get0xHexNumber(ChildNode.InnerText);
                                        mirrorItem.AES_Key.Status.IsNew = true;
                                        break;
                                    case "Username":
                                        // The username and password placeholders are swapped for
                                        // the current device's values the same way, but without
                                        // hex formatting, and are also marked new.
                                        if (ChildNode.InnerText == "PLACEHOLDER_MIRROR_USERNAME")
                                            mirrorItem.UserName.value = MUCcontrol.Template.CommonTemplateProperties.CurrentDevice.Username;
                                        else
                                            mirrorItem.UserName.value = ChildNode.InnerText;
                                        mirrorItem.UserName.Status.IsNew = true;
                                        break;
                                    case "Password":
                                        if (ChildNode.InnerText == "PLACEHOLDER_MIRROR_PASSWORD")
                                            mirrorItem.Password.value = MUCcontrol.Template.CommonTemplateProperties.CurrentDevice.Password;
                                        else
                                            mirrorItem.Password.value = ChildNode.InnerText;
                                        mirrorItem.Password.Status.IsNew = true;
                                        break;
                                    case "LastData":
                                        mirrorItem.UTC = ChildNode.InnerText;
                                        break;
                                    case "AverageTime":
                                        mirrorItem.AverageTime = ChildNode.InnerText;
                                        break;
                                    case "Collector":

                                        // Each file collector is a DataCollectorExt with its
                                        // TagCollector attached. That lets the merge cast it back
                                        // and read both the nullable values and the meter-list
                                        // flag.
                                        CtrlStateMirror.DataCollectorExt dataCol = new CtrlStateMirror.DataCollectorExt();
                                        TagCollector tagCol = new TagCollector();
                                        dataCol.Tag = tagCol;

                                        foreach (XmlAttribute attr in ChildNode.Attributes)
                                        {
                                            switch (attr.Name)
                                            {
                                                case "tags":
                                                    dataCol.Tags = attr.Value;
                                                    break;
                                            }
                                        }

                                        foreach (XmlNode InnerChildNode in ChildNode.ChildNodes)
                                        {
                                            switch (InnerChildNode.Name)
                                            {
                                                case "ObisId":
                                                    dataCol.Obis_Id = InnerChildNode.InnerText;
                                                    break;
                                                case "Active":
                                                    // Any text other than TRUE in any letter case,
                                                    // including empty text, counts as false, but the
                                                    // value is still set, so it will overwrite on merge.
                                                    if (InnerChildNode.InnerText.ToUpper() == "TRUE")
                                                        dataCol.active = true;
                                                    else
                                                        dataCol.active = false;
                                                    break;
                                                case "PeriodCount":
                                                    // int.Parse throws on text that isn't an integer;
                                                    // the outer catch then gives up the whole load and
                                                    // the step ends in Error.
                                                    dataCol.PeriodCount = int.Parse(InnerChildNode.InnerText);
                                                    break;
                                                case "Periods":
                                                    dataCol.Periods = int.Parse(InnerChildNode.InnerText);
                                                    break;
                                                case "ObisList":
                                                    // Each child with an attribute collection becomes a
                                                    // meter value: the first attribute's value, read as
                                                    // a decimal integer, is its position, and its inner
                                                    // text is the Obis_Id. A child whose first attribute
                                                    // is missing or not a number is passed over by the
                                                    // empty catch. Text nodes have no attribute
                                                    // collection and are skipped.
                                                    if (InnerChildNode.HasChildNodes)
                                                    {
                                                        foreach (XmlNode x in InnerChildNode.ChildNodes)
                                                        {
                                                            try
                                                            {
                                                                if (x.Attributes != null)
                                                                {
                                                                    MeterValue MVtemp = new MeterValue();
                                                                    MVtemp.position = int.Parse(x.Attributes[0].Value.ToString());
                                                                    MVtemp.Obis_Id = x.InnerText;
                                                                    dataCol.Obis_List.Add(MVtemp);
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                    }
                                                    // An ObisList element with no usable entries flags
                                                    // the collector so that the merge clears the
                                                    // existing meter list. Without any ObisList element
                                                    // the flag stays false and the merge keeps the
                                                    // existing list.
                                                    if (dataCol.Obis_List.Count == 0)
                                                    {
                                                        tagCol.RemoveMeterList = true;
                                                    }
                                                    break;
                                            }
                                        }
                                        // Every parsed collector is marked edited, so once it is
                                        // merged or added the write rebuilds it.
                                        dataCol.Status.Edited = true;
                                        mirrorItem.Collectors.Add(fallBackCurrentPos++, dataCol);
                                        break;
                                }
                            }

                            // Each parsed mirror is marked changed, though only the placeholder
                            // entry is used afterwards.
                            mirrorItem.changed = true;
                            if (!ParsedMirror.ContainsKey(mirrorItem.ServerID))
                            {
                                ParsedMirror.Add(mirrorItem.ServerID, mirrorItem);
                            }
                        }

                        // integrate "own device settings" in file
                        DataMirror ownParsedMirror;
                        // The placeholder entry targets the cached mirror under the current
                        // device's ServerId, which is created empty when the second read brought
                        // none. AllDataMirrors is set up by the Idle step before either path
                        // reaches SettingMirror.
                        if (ParsedMirror.TryGetValue("PLACEHOLDER_METER_SERVERID", out ownParsedMirror))
                        {
                            DataMirror ownMirror;
                            if (!AllDataMirrors.TryGetValue(CommonTemplateProperties.CurrentDevice.ServerId, out ownMirror))
                            {
                                ownMirror = new DataMirror();
                                ownMirror.ServerID = CommonTemplateProperties.CurrentDevice.ServerId;
                                AllDataMirrors.Add(CommonTemplateProperties.CurrentDevice.ServerId, ownMirror);
                            }

                            // The basic values come straight from the current device, not from the
                            // placeholder mirror in the file, and only when they are non-null.
                            // Each one marks the mirror's basic data changed so getWriteReqMjobs
                            // includes it.
                            if (CommonTemplateProperties.CurrentDevice.AES_KEY != null)
                            {
                                ownMirror.AES_Key.value = CommonTemplateProperties.CurrentDevice.AES_KEY;
                                ownMirror.AES_Key.Status.IsNew = true;
                                ownMirror.basicMirrordataChanged = true;
                            }
                            if (CommonTemplateProperties.CurrentDevice.Username != null)
                            {
                                ownMirror.UserName.value = CommonTemplateProperties.CurrentDevice.Username;
                                ownMirror.UserName.Status.IsNew = true;
                                ownMirror.basicMirrordataChanged = true;
                            }
                            if (CommonTemplateProperties.CurrentDevice.Password != null)
                            {
                                ownMirror.Password.value = CommonTemplateProperties.CurrentDevice.Password;
                                ownMirror.Password.Status.IsNew = true;
                                ownMirror.basicMirrordataChanged = true;
                            }

                            // delete old Collectors?
                            if (ownParsedMirror.Tags != null && ownParsedMirror.Tags.ToUpper().Contains("OVERWRITE_COLLECTORS"))
                            {
                                // With an OVERWRITE_COLLECTORS tag in any letter case, every
                                // existing collector is first marked for removal. Those matched by
                                // Obis_Id below are unmarked again, so collectors missing from the
                                // file get deleted. For example, with existing collectors A and B
                                // and a file that lists only A, B stays marked for removal.
                                foreach (CommonData.DataCollector ownCollector in ownMirror.Collectors.Values)
                                {
                                    // delete this collector
                                    ownCollector.Status.ToBeRemoved = true;
                                }
                            }

                            // The keys are copied into a list first so that entries can be removed
                            // from the parsed collectors inside the loop. A DELETE_COLLECTOR tag
                            // marks every existing collector with the same Obis_Id for removal and
                            // drops the file entry, so it is neither merged nor added.
                            List<int> ownCollectors = new List<int>(ownParsedMirror.Collectors.Keys);
                            foreach (int ownCollIndex in ownCollectors)
                            {
                                CommonData.DataCollector ownCollector = ownParsedMirror.Collectors[ownCollIndex];
                                if (ownCollector.Tags != null && ownCollector.Tags.ToUpper().Contains("DELETE_COLLECTOR"))
                                {
                                    foreach (CommonData.DataCollector col in ownMirror.Collectors.Values)
                                    {
                                        if (col.Obis_Id == ownCollector.Obis_Id)
                                        {
                                            // delete this collector
                                            col.Status.ToBeRemoved = true;
                                        }
                                    }
                                    ownParsedMirror.Collectors.Remove(ownCollIndex);
                                }
                            }

                            // for all own Collectors
                            List<CtrlStateMirror.DataCollectorExt> newCollectors = new List<CtrlStateMirror.DataCollectorExt>();
                            // Each remaining file collector updates the first existing collector
                            // with the same Obis_Id. The cast always succeeds here, because
                            // parsing creates only DataCollectorExt objects. Only values present
                            // in the file overwrite. The match is marked edited and kept even if
                            // OVERWRITE_COLLECTORS had marked it for removal; file collectors
                            // without a match are added afterwards.
                            foreach (CommonData.DataCollector ownCollector in ownParsedMirror.Collectors.Values)
                            {
                                CtrlStateMirror.DataCollectorExt ownCollectorExt = ownCollector as CtrlStateMirror.DataCollectorExt;
                                bool knownExist = false;
                                foreach (CommonData.DataCollector col in ownMirror.Collectors.Values)
                                {
                                    if (col.Obis_Id == ownCollectorExt.Obis_Id)
                                    {
                                        if (ownCollectorExt.active != null)
                                        {
                                            col.active = (bool)ownCollectorExt.active;
                                        }
                                        if (ownCollectorExt.PeriodCount != null)
                                        {
                                            col.PeriodCount = (int)ownCollectorExt.PeriodCount;
                                        }
                                        if (ownCollectorExt.Periods != null)
                                        {
                                            col.Periods = (int)ownCollectorExt.Periods;
                                        }
                                        col.Obis_Id = ownCollectorExt.Obis_Id;
                                        TagCollector tagCol = ownCollectorExt.Tag as TagCollector;
                                        if (tagCol != null)
                                        {
                                            // RemoveMeterList clears the meter list. Otherwise a
                                            // non-empty file list replaces it with copies of the
                                            // file's entries, and an empty one leaves the existing
                                            // list as it is.
                                            if (tagCol.RemoveMeterList)
                                            {
                                                col.Obis_List.Clear();
                                            }
                                            else if (ownCollectorExt.Obis_List.Count > 0)
                                            {
                                                col.Obis_List.Clear();

                                                foreach (MeterValue mv in ownCollectorExt.Obis_List)
                                                {
                                                    MeterValue newMV = mv.Copy();
                                                    col.Obis_List.Add(newMV);
                                                }
                                            }
                                        }

                                        col.Status.Edited = true;
                                        col.Status.ToBeRemoved = false;
                                        knownExist = true;
                                        break;
                                    }
                                }
                                if (!knownExist)
                                {
                                    newCollectors.Add(ownCollectorExt);
                                }
                            }
                            // now add new collectors
                            foreach (CtrlStateMirror.DataCollectorExt newCollector in newCollectors)
                            {
                                // Searches positions 1 to 100 for the first free slot. A slot
                                // whose collector is marked for removal is emptied and reused.
                                // Example: with positions 1 and 2 in use and 3 marked for removal,
                                // the new collector gets 3 and the old one leaves the map. When
                                // all 100 are taken by kept collectors, currentPos stays -1 and
                                // the collector is not added.
                                int currentPos = -1;
                                int i = 0;
                                for (i = 1; i <= 100; i++)
                                {
                                    // reuse collrctor position which was planned for deleting
                                    CommonData.DataCollector temp;
                                    if (ownMirror.Collectors.TryGetValue(i, out temp))
                                    {
                                        if (temp.Status.ToBeRemoved)
                                        {
                                            ownMirror.Collectors.Remove(i);
                                        }
                                    }
                                    bool isUsed = ownMirror.Collectors.ContainsKey(i);
                                    if (!isUsed)
                                    {
                                        currentPos = i;
                                        break;
                                    }
                                }

                                if (currentPos >= 0)
                                {
                                    // Copy runs through the DataCollectorExt reference, so the
                                    // file's nullable values are laid onto a plain DataCollector;
                                    // the position is set before it is stored under that same key.
                                    CommonData.DataCollector newCol = newCollector.Copy();
                                    newCol.position = currentPos;
                                    ownMirror.Collectors.Add(newCol.position, newCol);
                                }
                            }
                            // Marking the mirror changed lets getWriteReqMjobs look at it; the
                            // local flag moves the state to WritingMirror below.
                            ownMirror.changed = true;
                            changed = true;
                        }
                    }
                    else
                    {
                        changed = false;
                    }
                }
            }
            catch
            {
            }

            // This point is reached after success and after a swallowed exception alike. changed
            // is set only at the very end of a full merge, so any failure leaves it false.
            if (changed)
            {
                StatusMirror = eStatusMirror.WritingMirror;
            }
            else
            {
                StatusMirror = eStatusMirror.Error;
            }
            {
                // This MIC is posted in every case, so the step chosen above runs next.
                Msg msg = new Msg(eCommandID.MIC);
                context.Process(msg, 10);
            }            
        }

        /// <summary>
        /// Handles each message while this state is current. MIC runs the StatusMirror step,
        /// GlSTATE_READ_CHANGE_CONNECTION carries device answers handled according to State, and a
        /// lost connection ends the state once. The result is false for unknown connection
        /// commands, PAUSE and unlisted commands, and true otherwise. An exception that escapes the
        /// cases sends the state to Error.
        /// </summary>
        public override bool Process(Msg msg)
        {
            // own wd timer

            bool bContinue = true;

            // A set PAUSE flag takes priority over whatever message arrived: control passes to a
            // new CtrlStateStart with a PAUSE message, and this message is not handled.
            if (MUCcontrol.Template.CommonTemplateProperties.PAUSE)
            {
                Msg msg2 = new Msg(eCommandID.PAUSE);
                context.CurrentState = new CtrlStateStart(TW_REF);
                context.Process(msg2);
                return true;
            }

            try
            {
                switch (msg.CommandID)
                {
                    case eCommandID.GlSTATE_APPLICATION_CAUSED_DISCONNECT:
                    case eCommandID.GlSTATE_APPLICATION_CAUSED_CONNECTION_LOST:
                        // timeoutOccored makes only the first disconnect or connection-lost
                        // message count, and later ones do nothing. The first one marks the device
                        // as timed out, sets RENEW_SML_PARSER, logs TIMEOUT MIRROR to the access
                        // file and hands an ERROR message to a new CtrlStateStart.
                        if (!this.timeoutOccored)
                        {
                            this.timeoutOccored = true;
                            CommonData.CommonResources.RENEW_SML_PARSER = true;
                            MUCcontrol.Template.CommonTemplateProperties.CurrentDevice.StateDataMirror = CommonData.Device.eStatus.Timeout;
                            TW_REF.SetCurrentDevStatus(MUCcontrol.Template.CommonTemplateProperties.CurrentDevice, CommonData.Device.eStatus.Timeout);
                            addStatusToFile(MUCcontrol.Template.CommonTemplateProperties.CurrentDevice, "TIMEOUT MIRROR", MUCcontrol.Template.CommonTemplateProperties.AccessFilepath);
                            
                            Msg msg2 = new Msg(eCommandID.ERROR);
                            context.CurrentState = new CtrlStateStart(TW_REF);
                            context.Process(msg2);
                        }
                        break;
                    case eCommandID.MIC:
                        // Each MIC rearms the misc watchdog first; the reading and writing steps
                        // then rearm it with their own periods.
                        watchdog.EnableWatchdog(WatchdogTimerValue_Miscs);
                        TW_REF.SetCurrentDevStatus(MUCcontrol.Template.CommonTemplateProperties.CurrentDevice, CommonData.Device.eStatus.WorkingOnDataMirror);

                        switch (StatusMirror)
                        {
                            case eStatusMirror.Idle:
                                // Reuse needs all three: the flag and both caches. Otherwise both
                                // caches are replaced by empty ones and the device list is read
                                // again, which also puts the flag back to false.
                                if (SkipNextReading && AllDevices != null && AllDataMirrors != null)
                                {
                                    this.StatusMirror = eStatusMirror.SettingMirror;
                                    Msg msg2 = new Msg(eCommandID.MIC);
                                    context.Process(msg2, 10);
                                }
                                else
                                {
                                    SkipNextReading = false;
                                    AllDevices = new List<string>();
                                    AllDataMirrors = new MirrorPerServerID();

                                    this.StatusMirror = eStatusMirror.ReadingMirror;
                                    Msg msg2 = new Msg(eCommandID.MIC);
                                    context.Process(msg2, 10);
                                }
                                break;
                            case eStatusMirror.Error:
                                // Records NotOK on the device and logs DATACOL ERROR when a
                                // current device exists. It then reports WorkingOnDataMirror and
                                // NotOK to the page and hands a MIC to a new CtrlStateStart,
                                // leaving this state.
                                StatusMirror = eStatusMirror.Error;

                                if (MUCcontrol.Template.CommonTemplateProperties.CurrentDevice != null)
                                {
                                    MUCcontrol.Template.CommonTemplateProperties.CurrentDevice.StateDataMirror = CommonData.Device.eStatus.NotOK;
                                    addStatusToFile(MUCcontrol.Template.CommonTemplateProperties.CurrentDevice, "DATACOL ERROR", MUCcontrol.Template.CommonTemplateProperties.AccessFilepath);
                                }
                                TW_REF.SetCurrentDevStatus(MUCcontrol.Template.CommonTemplateProperties.CurrentDevice, CommonData.Device.eStatus.WorkingOnDataMirror);
                                TW_REF.SetCurrentDevStatus(MUCcontrol.Template.CommonTemplateProperties.CurrentDevice, CommonData.Device.eStatus.NotOK);
                                Msg msg3 = new Msg(eCommandID.MIC);
                                context.CurrentState = new CtrlStateStart(TW_REF);
                                context.Process(msg3);
                                break;
                            case eStatusMirror.ReadingMirror:
                                // The read gets the reading watchdog period in place of the misc
                                // one armed for every MIC.
                                watchdog.EnableWatchdog(WatchdogTimerValue_Reading);
                                DATACOL_read();
                                break;
                            case eStatusMirror.SettingMirror:
                                // LoadData posts a MIC of its own, so the next step is
                                // WritingMirror or Error.
                                LoadData(MUCcontrol.Template.CommonTemplateProperties.XMLTemplateFilepath);
                                break;
                            case eStatusMirror.WritingMirror:
                                watchdog.EnableWatchdog(WatchdogTimerValue_Writing);
                                Msg msg4 = new Msg(eCommandID.SEND_RECIEVE);
                                msg4.userCtrlPage = TW_REF;

                                // The write job has the same setup as the read jobs and, in
                                // addition, a first-transfer delay of 3500 and the
                                // Progress100Percent behaviour when the connection is lost.
                                MUCcontrol_DeviceHandler.DeviceJob deviceJob = new DeviceJob(this.pageID + "W", "W", TW_REF);
                                deviceJob.SML_File_Delay = SML_File_Delay;
                                deviceJob.First_Transfer_Delay = 3500;
                                deviceJob.Cacheable_Res = false;
                                deviceJob.Cacheable_Req = false;

                                deviceJob.RootMsgReference = msg4;
                                deviceJob.OwnerReference = this;

                                deviceJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.Progress100Percent;

                                // Three outcomes. Jobs to send start the write and clear
                                // SkipNextReading. An empty list means nothing changed, so the
                                // device is reported OK and control returns to CtrlStateStart.
                                // null means building failed and leads to Error.
                                List<MsgJob> ListOfMsgJobs = getWriteReqMjobs();
                                if (ListOfMsgJobs != null && ListOfMsgJobs.Count > 0)
                                {
                                    foreach (MsgJob SearchMsgJob in ListOfMsgJobs)
                                    {
                                        deviceJob.addMsgJob(SearchMsgJob);
                                    }
                                    msg4.deviceJob = deviceJob;
                                    SkipNextReading = false;

                                    this.State = eResponseState.WRITING;
                                    onUCtrlPageToWizard(msg4);
                                }
                                else if (ListOfMsgJobs != null && ListOfMsgJobs.Count == 0)
                                {
                                    if ((CommonData.Device)MUCcontrol.Template.CommonTemplateProperties.CurrentDevice != null)
                                    {
                                        MUCcontrol.Template.CommonTemplateProperties.CurrentDevice.StateDataMirror = CommonData.Device.eStatus.OK;
                                        TW_REF.SetCurrentDevStatus(MUCcontrol.Template.CommonTemplateProperties.CurrentDevice, CommonData.Device.eStatus.WorkingOnDataMirror);
                                    }
                                    Msg msg2 = new Msg(eCommandID.MIC);
                                    context.CurrentState = new CtrlStateStart(TW_REF);
                                    context.Process(msg2);
                                }
                                else
                                {
                                    this.StatusMirror = eStatusMirror.Error;
                                    Msg msg2 = new Msg(eCommandID.MIC);
                                    context.Process(msg2, 10);
                                }

                                break;
                        }
                        break;
                    case eCommandID.GlSTATE_READ_CHANGE_CONNECTION:
                        // Every handled job of the device job is processed in the branch chosen by
                        // the current State; recevieCtr only counts them.
                        DeviceJob deviceJob1 = (DeviceJob)msg.deviceJob;

                        deviceJob1.resetSeeking_NextHandledIMsgJob();

                        int recevieCtr = 0;
                        // Set only by a successful second read. After the loop it moves the state
                        // to SettingMirror so that the merge runs next.
                        bool AnotherDatacolReadPhase = false;

                        MsgJob iMsgJob;
                        while ((iMsgJob = deviceJob1.getNextHandledMsgJob()) != null)
                        {
                            recevieCtr++;
                            switch (State)
                            {
                                case eResponseState.READING:
                                    watchdog.EnableWatchdog(WatchdogTimerValue_Reading);
                                    try
                                    {
                                        bool tmp_parse_success = false;
                                        // The device-list answer is parsed against the step-1
                                        // search list; a failed parse does nothing further here.
                                        tmp_parse_success = ParserObj.ParseWithSearchList(iMsgJob.XSmlResDoc, RequestTID_ref, true);

                                        if (tmp_parse_success)
                                        {
                                            // The list is refilled from scratch for each
                                            // successful parse, so ids from an earlier answer
                                            // don't linger.
                                            AllDevices.Clear();
                                            Read_failed = false;

                                            try
                                            {
                                                // Each id comes from the entry with path
                                                // 0x8181C78204FF inside an active-device
                                                // description; a description without that entry adds
                                                // an empty id. The nested catches set Read_failed
                                                // for any entry that can't be cast but keep the ids
                                                // already collected.
                                                ObisObj tmp_root = ParserObj.result.TryGetObisObj("AktiveSensoren_Root");
                                                if (tmp_root != null && tmp_root.type != "EMPTY")
                                                {
                                                    ObisList tmp_list = (ObisList)tmp_root.value;
                                                    try
                                                    {
                                                        foreach (ObisObj TopListObj in tmp_list.ElementList.Values)
                                                        {
                                                            try
                                                            {
                                                                if (TopListObj.ValueIsValid)
                                                                {
                                                                    ObisList actDevList = (ObisList)TopListObj.value;
                                                                    foreach (ObisObj ActiveSensorsListObis in actDevList.ElementList.Values)
                                                                    {
                                                                        try
                                                                        {
                                                                            string devId = "";
                                                                            ObisList actDevDescList = (ObisList)ActiveSensorsListObis.value;
                                                                            foreach (ObisObj foundMirror in actDevDescList.ElementList.Values)
                                                                            {
                                                                                if (foundMirror.path.obisNr == "0x8181C78204FF")
                                                                                {
                                                                                    devId = foundMirror.value.ToString();
                                                                                }
                                                                            }
                                                                            AllDevices.Add(devId);
                                                                        }
                                                                        catch
                                                                        {
                                                                            // invalid mirror
                                                                            this.Read_failed = true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                // invalid list
                                                                this.Read_failed = true;
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        // invalid list
                                                        this.Read_failed = true;
                                                    }
                                                    // Sorting fixes the order of the per-device requests
                                                    // in the second read. An empty list fails the read,
                                                    // and DATACOL_read2 then goes to Error instead of
                                                    // sending.
                                                    AllDevices.Sort();
                                                    if (AllDevices.Count == 0)
                                                    {
                                                        // error
                                                        this.Read_failed = true;
                                                        TW_REF.SetStatus(UCtrlPage.eState.Error);
                                                    }
                                                    this.DATACOL_read2();
                                                }
                                                else
                                                {
                                                    // error
                                                    this.Read_failed = true;
                                                    // An EMPTY or missing root also fails the read, and
                                                    // DATACOL_read2 is still called so that the Error
                                                    // step runs.
                                                    this.DATACOL_read2();
                                                    TW_REF.SetStatus(UCtrlPage.eState.Error);
                                                }
                                            }
                                            catch
                                            {
                                                // error
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // error
                                    }
                                    break;
                                case eResponseState.READING2:
                                    watchdog.EnableWatchdog(WatchdogTimerValue_Reading);
                                    
                                    try
                                    {
                                        bool tmp_parse_success = false;
                                        // Each answer rebuilds AllDataMirrors from the entries
                                        // named Mirror_ and Coll_ followed by the device id, which
                                        // the step-2 search list holds for every device.
                                        tmp_parse_success = ParserObj.ParseWithSearchList(iMsgJob.XSmlResDoc, RequestTID_ref, true);

                                        if (tmp_parse_success)
                                        {
                                            TW_REF.SetStatus(UCtrlPage.eState.FinishOk);

                                            AllDataMirrors.Clear();

                                            // Loops over a copy because an id whose mirror entry
                                            // is ATTENTION is removed from AllDevices inside the
                                            // loop. An EMPTY entry leaves the id in the list but
                                            // stores no mirror for it.
                                            foreach (string DevId in new List<string>(AllDevices))
                                            {
                                                try
                                                {
                                                    ListOfPushJobs tmpPushjob = new ListOfPushJobs();
                                                    if (ParserObj.result.searchList.Entry["Mirror_" + DevId].type != "EMPTY" &&
                                                        ParserObj.result.searchList.Entry["Mirror_" + DevId].type != "ATTENTION")
                                                    {
                                                        DataMirror tmpDataMirror = new DataMirror();

                                                        foreach (ObisObj devMirror in ((ObisList)ParserObj.result.searchList.Entry["Mirror_" + DevId].value).ElementList.Values)
                                                        {
                                                            try
                                                            {
                                                                if (devMirror.ValueIsValid)
                                                                {
                                                                    // Only valid entries are mapped and unknown paths
                                                                    // are ignored; a failure in one entry skips just
                                                                    // that field.
                                                                    switch (devMirror.path.obisNr)
                                                                    {
                                                                        case "0x8181C78204FF":
                                                                            tmpDataMirror.ServerID = devMirror.value.ToString();
                                                                            break;
                                                                        case "0x8181C78202FF":
                                                                            // Type, status word and bitmask are normalised the
                                                                            // same way. Text with 0x is read as hex and other
                                                                            // text as decimal; the number is written back as hex
                                                                            // and passed through get0xHexNumber, so 255 and 0xFF
                                                                            // end up in one form. Text that is empty after
                                                                            // removing 0x leaves the field unset, and text that
                                                                            // fails to parse is stored unchanged.
                                                                            string typ = devMirror.value.ToString();
                                                                            try
                                                                            {
                                                                                if (typ.Replace("0x", "").Length > 0)
                                                                                {
                                                                                    if (typ.Contains("0x"))
                                                                                    {
                                                                                        tmpDataMirror.GeraeteKlasse = CommonData.Converter.ULongToHexString(CommonData.Converter.HexStringToULong(typ));
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        tmpDataMirror.GeraeteKlasse = CommonData.Converter.ULongToHexString(System.Convert.ToUInt64(typ));
                                                                                    }
                                                                                    tmpDataMirror.GeraeteKlasse = CommonResources.get0xHexNumber(tmpDataMirror.GeraeteKlasse);
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                tmpDataMirror.GeraeteKlasse = typ;
                                                                            }
                                                                            break;
                                                                        case "0x8181C78203FF":
                                                                            // Manufacturer, public key, key, username and
                                                                            // password arrive as hex text and are turned into
                                                                            // strings with HexStr2OctetStr.
                                                                            tmpDataMirror.Hersteller = CommonData.Converter.HexStr2OctetStr(devMirror.value.ToString());
                                                                            break;
                                                                        case "0x810060050000":
                                                                            string stat = devMirror.value.ToString();
                                                                            try
                                                                            {
                                                                                if (stat.Replace("0x", "").Length > 0)
                                                                                {
                                                                                    if (stat.Contains("0x"))
                                                                                    {
                                                                                        tmpDataMirror.LastStatus = CommonData.Converter.ULongToHexString(CommonData.Converter.HexStringToULong(stat));
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        tmpDataMirror.LastStatus = CommonData.Converter.ULongToHexString(System.Convert.ToUInt64(stat));
                                                                                    }
                                                                                    tmpDataMirror.LastStatus = CommonResources.get0xHexNumber(tmpDataMirror.LastStatus);
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                tmpDataMirror.LastStatus = stat;
                                                                            }
                                                                            break;
                                                                        case "0x8181C78601FF":
                                                                            string bmask = devMirror.value.ToString();
                                                                            try
                                                                            {
                                                                                if (bmask.Replace("0x", "").Length > 0)
                                                                                {
                                                                                    if (bmask.Contains("0x"))
                                                                                    {
                                                                                        tmpDataMirror.Bitmask = CommonData.Converter.ULongToHexString(CommonData.Converter.HexStringToULong(bmask));
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        tmpDataMirror.Bitmask = CommonData.Converter.ULongToHexString(System.Convert.ToUInt64(bmask));
                                                                                    }
                                                                                    tmpDataMirror.Bitmask = CommonResources.get0xHexNumber(tmpDataMirror.Bitmask);
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                tmpDataMirror.Bitmask = bmask;
                                                                            }
                                                                            break;
                                                                        case "0x8181C78602FF":
                                                                            tmpDataMirror.AverageTime = devMirror.value.ToString();
                                                                            break;
                                                                        case "0x10000090B00":
                                                                            // The time value is formatted by the page's
                                                                            // FormatToTime before it is stored.
                                                                            tmpDataMirror.UTC = TW_REF.FormatToTime(devMirror.value.ToString());
                                                                            break;
                                                                        case "0x600800FF":
                                                                            tmpDataMirror.BSK = devMirror.value.ToString();
                                                                            break;
                                                                        case "0x8181C78205FF":
                                                                            tmpDataMirror.PublicKey = CommonData.Converter.HexStr2OctetStr(devMirror.value.ToString());
                                                                            break;
                                                                        case "0x8181C78603FF":
                                                                            tmpDataMirror.AES_Key.value = CommonData.Converter.HexStr2OctetStr(devMirror.value.ToString());
                                                                            break;
                                                                        case "0x8181613C01FF":
                                                                            tmpDataMirror.UserName.value = CommonData.Converter.HexStr2OctetStr(devMirror.value.ToString());
                                                                            break;
                                                                        case "0x8181613C02FF":
                                                                            tmpDataMirror.Password.value = CommonData.Converter.HexStr2OctetStr(devMirror.value.ToString());
                                                                            break;
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {

                                                            }
                                                        }

                                                        // The mirror is stored under the device id used in
                                                        // the request, not under the ServerID value parsed
                                                        // from its entries.
                                                        AllDataMirrors.Add(DevId, tmpDataMirror);
                                                    }
                                                    else if(ParserObj.result.searchList.Entry["Mirror_" + DevId].type != "EMPTY")
                                                    {
                                                        AllDevices.Remove(DevId);
                                                    }
                                                }
                                                catch
                                                {
                                                    // error
                                                }
                                            }

                                            // Collectors are read for each id still in AllDevices
                                            // and attached to that id's mirror.
                                            foreach (string DevId in AllDevices)
                                            {
                                                try
                                                {
                                                    ListOfPushJobs tmpPushjob = new ListOfPushJobs();
                                                    if (ParserObj.result.searchList.Entry["Coll_" + DevId].type != "EMPTY" &&
                                                        ParserObj.result.searchList.Entry["Coll_" + DevId].type != "ATTENTION")
                                                    {
                                                        foreach (ObisObj devCollection in ((ObisList)ParserObj.result.searchList.Entry["Coll_" + DevId].value).ElementList.Values)
                                                        {
                                                            try
                                                            {
                                                                // Only entries whose path starts with 0x8181C78620
                                                                // count as collectors. The two characters after that
                                                                // prefix are read as hex to give the position, so
                                                                // 0x8181C7862003 becomes collector 3. A path shorter
                                                                // than that makes Substring throw, and the catch
                                                                // skips the entry.
                                                                if (devCollection.path.obisNr.Substring(0, 12) == "0x8181C78620" && devCollection.ValueIsValid)
                                                                {
                                                                    int CollNr = CommonData.Converter.HexStringToSInt(devCollection.path.obisNr.Substring(12, 2));
                                                                    DataCollector dataCol = new DataCollector();
                                                                    dataCol.position = CollNr;

                                                                    foreach (ObisObj collItem in ((ObisList)devCollection.value).ElementList.Values)
                                                                    {
                                                                        try
                                                                        {
                                                                            switch (collItem.path.obisNr)
                                                                            {
                                                                                case "0x8181C78621FF":
                                                                                    try
                                                                                    {
                                                                                        // active is true only for the exact text True;
                                                                                        // PeriodCount and Periods fall back to 0 when the
                                                                                        // text isn't an integer.
                                                                                        dataCol.active = collItem.value.ToString() == "True";
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                        dataCol.active = false;
                                                                                    }
                                                                                    break;
                                                                                case "0x8181C78622FF":
                                                                                    try
                                                                                    {
                                                                                        dataCol.PeriodCount = int.Parse(collItem.value.ToString());
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                        dataCol.PeriodCount = 0;
                                                                                    }
                                                                                    break;
                                                                                case "0x8181C78781FF":
                                                                                    try
                                                                                    {
                                                                                        dataCol.Periods = int.Parse(collItem.value.ToString());
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                        dataCol.Periods = 0;
                                                                                    }
                                                                                    break;
                                                                                case "0x8181C78A83FF":
                                                                                    dataCol.Obis_Id = collItem.value.ToString();
                                                                                    break;
                                                                                case "0x8181C78A23FF":
                                                                                    if (collItem.ValueIsValid)
                                                                                    {
                                                                                        // Meter values take their position from the two hex
                                                                                        // digits after the twelve-character prefix. A later
                                                                                        // meter with an Obis_Id already in the list is
                                                                                        // dropped, so the first one wins.
                                                                                        foreach (ObisObj ObisElem in ((ObisList)collItem.value).ElementList.Values)
                                                                                        {
                                                                                            if (ObisElem.ValueIsValid)
                                                                                            {
                                                                                                string val = ObisElem.value.ToString();
                                                                                                MeterValue newMV = new MeterValue();
                                                                                                newMV.Obis_Id = val;
                                                                                                newMV.position = CommonData.Converter.HexStringToSInt(ObisElem.path.obisNr.Substring(12, 2));

                                                                                                bool isDouble = false;
                                                                                                foreach (MeterValue MVtemp in dataCol.Obis_List)
                                                                                                {
                                                                                                    if (MVtemp.Obis_Id == newMV.Obis_Id)
                                                                                                        isDouble = true;
                                                                                                }
                                                                                                if (!isDouble)
                                                                                                    dataCol.Obis_List.Add(newMV);
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    break;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                    }
                                                                    AllDataMirrors[DevId].Collectors.Add(dataCol.position, dataCol);
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                // error
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    // error
                                                }
                                            }
                                            
                                            // FinishOk is reported again after the collectors are
                                            // read. SkipNextReading is set so that a later Idle
                                            // pass can go straight to the merge with these caches.
                                            TW_REF.SetStatus(UCtrlPage.eState.FinishOk);

                                            AnotherDatacolReadPhase = true;
                                            SkipNextReading = true;
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    break;
                                case eResponseState.WRITING:
                                    watchdog.EnableWatchdog(WatchdogTimerValue_Writing);
                                    {
                                        bool tmp_parse_success = false;
                                        // The write answer is parsed against the write TIDs, and
                                        // the page judges it with CheckWriteResponse. A parse that
                                        // fails takes no further step here apart from the rearmed
                                        // watchdog.
                                        tmp_parse_success = ParserObj.ParseWithSearchList(iMsgJob.XSmlResDoc, RequestTID_ref);

                                        if (tmp_parse_success)
                                        {
                                            bool check = TW_REF.CheckWriteResponse(ParserObj);

                                            if (check)
                                            {
                                                try
                                                {
                                                    // A confirmed write resets every mirror's change
                                                    // flags and every collector's status, so the cache
                                                    // counts as written and a later pass can reuse it
                                                    // through SkipNextReading.
                                                    foreach (DataMirror Mirror in AllDataMirrors.Values)
                                                    {
                                                        Mirror.changed = false;
                                                        Mirror.basicMirrordataChanged = false;
                                                        foreach (DataCollector dc in Mirror.Collectors.Values)
                                                        {
                                                            dc.Status.Reset();
                                                        }
                                                    }
                                                    SkipNextReading = true;
                                                }
                                                catch
                                                {
                                                }

                                                if ((CommonData.Device)MUCcontrol.Template.CommonTemplateProperties.CurrentDevice != null)
                                                {
                                                    MUCcontrol.Template.CommonTemplateProperties.CurrentDevice.StateDataMirror = CommonData.Device.eStatus.OK;
                                                    TW_REF.SetCurrentDevStatus(MUCcontrol.Template.CommonTemplateProperties.CurrentDevice, CommonData.Device.eStatus.WorkingOnDataMirror);
                                                }
                                                Msg msg2 = new Msg(eCommandID.MIC);
                                                context.CurrentState = new CtrlStateStart(TW_REF);
                                                context.Process(msg2);
                                            }
                                            else
                                            {
                                                // A rejected write turns off cache reuse so that the
                                                // next Idle pass reads the device again, marks the
                                                // device NotOK and moves to Error.
                                                SkipNextReading = false;

                                                if ((CommonData.Device)MUCcontrol.Template.CommonTemplateProperties.CurrentDevice != null)
                                                {
                                                    MUCcontrol.Template.CommonTemplateProperties.CurrentDevice.StateDataMirror = CommonData.Device.eStatus.NotOK;
                                                    TW_REF.SetCurrentDevStatus(MUCcontrol.Template.CommonTemplateProperties.CurrentDevice, CommonData.Device.eStatus.WorkingOnDataMirror);
                                                }

                                                StatusMirror = eStatusMirror.Error;
                                                Msg msg2 = new Msg(eCommandID.MIC);
                                                context.Process(msg2, 10);
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                        // Only a successful second read continues to the merge; the other branches
                        // have already chosen their next step or take none here.
                        if (!AnotherDatacolReadPhase)
                            break;
                        
                        this.StatusMirror = eStatusMirror.SettingMirror;
                        Msg msg1 = new Msg(eCommandID.MIC);
                        context.Process(msg1, 10);
                        break;
                    case eCommandID.GlSTATE_UNKOWN_CONNECTION_COMMAND:
                        // Unknown connection commands, PAUSE and unlisted commands return false;
                        // GlSTATE_NO_CONNECTION is accepted without any action.
                        bContinue = false;
                        break;
                    case eCommandID.PAUSE:
                        bContinue = false;
                        break;
                    case eCommandID.GlSTATE_NO_CONNECTION:
                        break;
                    default:
                        bContinue = false;
                        break;
                }
            }
            catch
            {
                // Any exception that escapes the cases leads to the Error step, for example when
                // the message's device job isn't a DeviceJob.
                StatusMirror = eStatusMirror.Error;
                Msg msg2 = new Msg(eCommandID.MIC);
                context.Process(msg2, 10);
            }


            return bContinue;
        }



    }
}
