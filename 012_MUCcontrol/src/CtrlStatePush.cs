/*
 * Runs the push-configuration step of a device session as one state of a context state machine. It
 * reads the list of active sensors, then the push jobs of each sensor, loads push jobs from the
 * XML template, merges them into what was read, and writes the changed ones back. Process is the
 * only entry point: PROCESS messages advance StatusPush (Idle, ReadingPush, SettingPush,
 * WritingPush, Error), while DEVICE_JOB_RESPONSE messages are handled according to the inherited
 * response State (READING, READING2, READING3, WRITING). Requests leave as DeviceJob messages
 * through onUCtrlPageToWizard, and the parser's search list and RequestTID_ref must be set before
 * the matching reply is parsed. AllDevices, AllPushJobs and SkipNextReading are static, so a later
 * instance can reuse data read by an earlier one and go straight to loading the template. Success,
 * failure, timeout and pause all hand control to a new CtrlStateStart.
 */
using CommonData;
using MUC_Cfg_ResponseParser;
using MUCcontrol.Template;
using MUCcontrol_DeviceHandler;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;

namespace MUCcontrol
{
    /// <summary>
    /// Holds one read, merge and write cycle. StatusPush is not set in the constructor, so every
    /// new instance starts at Idle, the enum's first member.
    /// </summary>
    public class CtrlStatePush : CtrlState
    {
        /// <summary>
        /// Watchdog value for the reading steps. Every constructor call rewrites it, so all
        /// instances share the value computed by the most recent construction.
        /// </summary>
        static public int WatchdogTimerValue_Reading;
        /// <summary>
        /// Watchdog value for the writing step. It is computed from the same factors as the reading
        /// value, so both are currently equal.
        /// </summary>
        static public int WatchdogTimerValue_Writing;
        /// <summary>
        /// Armed on every PROCESS message. Reading and writing steps then replace it with their own
        /// value.
        /// </summary>
        public static int WatchdogTimerValue_Miscs = 25000;

        /// <summary>
        /// Set after a completed per-device read and after a confirmed write. When it is true and
        /// both static collections exist, Idle skips reading and goes straight to SettingPush. Idle
        /// clears it when it has to read again, and a rejected write clears it as well.
        /// </summary>
        public static bool SkipNextReading = false;

        /// <summary>
        /// Codes stored in DevPushJob.source. LoadData maps the template's source names to them,
        /// and getWriteReqMjobs maps them to the source OBIS strings.
        /// </summary>
        public static int INDEX_PROFILE = 1;
        public static int INDEX_VISIBLE = 2;
        public static int INDEX_ACTIVE = 3;
        public static int INDEX_INSTALL = 4;
        public static int INDEX_DEVINFOS = 5;

        /// <summary>
        /// Codes stored in DevPushJob.service. Note that SML is 3 and KNX_RF is 2, and that the
        /// template names IPT, SML and KNX map onto them in LoadData.
        /// </summary>
        public static int INDEX_D_SERVICE_IPT = 1;
        public static int INDEX_D_SERVICE_KNX_RF = 2;
        public static int INDEX_D_SERVICE_SML = 3;

        DevPushJob JobInstall = new DevPushJob(false);
        DevPushJob JobVisible = new DevPushJob(false);
        DevPushJob JobActive = new DevPushJob(false);
        public CtrlStatePush(IUserCtrl TW_REF)
            : base(TW_REF)
        {
            // Each instance gets its own parser, whose search list is replaced before every
            // request.
            ParserObj = new ResponseParser();
            // Both values are Timeout_All times Timeout_Factor times 1000; for example, 10 and 3
            // give 30000.
            WatchdogTimerValue_Reading = CommonResources.Timeout_All * CommonResources.Timeout_Factor * 1000;
            WatchdogTimerValue_Writing = CommonResources.Timeout_All * CommonResources.Timeout_Factor * 1000;
        }

        /// <summary>
        /// Steps driven by PROCESS messages. The phase of each outstanding request is tracked
        /// separately in the inherited State.
        /// </summary>
        enum eStatusPush
        {
            Idle,
            ReadingPush,
            SettingPush,
            WritingPush,
            Error
        }
        private eStatusPush StatusPush;

        /// <summary>
        /// Replaced with an empty list before each write search list is built, and handed to the
        /// parser together with it.
        /// </summary>
        private Value_List ValuesToWrite;
        /// <summary>
        /// Server IDs found by the active-sensor read, each a string prefixed with "0x", sorted.
        /// After a successful read it always includes the MUC's own ID.
        /// </summary>
        private static List<string> AllDevices;
        /// <summary>
        /// Push jobs keyed by server ID. Each value is a ListOfPushJobs keyed by position, with a
        /// RemoveList of positions to delete. It is rebuilt by every successful per-device read and
        /// extended by LoadData.
        /// </summary>
        private static PushPerServerID AllPushJobs;

        //------------------ Push_read ------------------ 
        #region Push_read

        public void Push_read() //AKTIVE Sensoren lesen
        {
            // Builds the active-sensor read for the MUC's own server ID with its credentials.
            RequestGenerator gen = new RequestGenerator();
            TID_List RequestTIDs;
            // The generator fills RequestTIDs; SendRequest stores it in RequestTID_ref so the
            // READING branch can match the reply.
            XmlDocument doc = gen.
                Build_ActiveDevicesRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
            SendRequest(doc, RequestTIDs, eReadSource.Push);
        }

        /// <summary>
        /// Set by the READING response when no device ID was collected. Push_read2 then skips the
        /// per-device read and goes to the global read instead.
        /// </summary>
        public bool Read_failed = false;
        public void Push_read2() //Push Infos für Aktive sensoren lesen
        {
            // The per-device read needs AllDevices, which the active-sensor reply has just filled.
            if (!Read_failed)
            {
                SendRequest2((eReadSource.Push));
            }
            else
                Push_read3();
        }

        /// <summary>
        /// Gates the global push value read. While it is false, Push_read3 sends nothing.
        /// </summary>
        public bool PushPropertyEnabled = false;
        public void Push_read3() //Globalen Paramater lesen
        {
            if (PushPropertyEnabled)
                SendRequest3((eReadSource.Push));
        }
        #endregion Push_read

        //------------------ ------------------------------------
        //------------------ Get_ ------------------ 
        public List<MsgJob> getReqMjList(int step)
        {
            // Returns the message jobs for one read step without sending them. Step 1 is the
            // active-sensor read, step 2 one job per AllDevices entry, step 3 the global value
            // read, and any other step returns null.
            RequestGenerator gen = new RequestGenerator();
            XmlDocument doc = null;
            List<MsgJob> mj_list;
            MsgJob mj;
            switch (step)
            {
                case 1: //REQ_1
                    {
                        mj_list = new List<MsgJob>();
                        // Replaces RequestTID_ref through out, so step 1 starts a fresh TID list.
                        doc = gen.Build_ActiveDevicesRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTID_ref);
                        mj = BuildReqMj(doc, RequestTID_ref);
                        mj_list.Add(mj);
                        break;
                    }
                case 2: //Push per Device
                    {
                        // Appends every device's TIDs to RequestTID_ref, so the list must be
                        // non-null. SendRequest2 resets it first; this path does not.
                        mj_list = generateMsgJobs(false);
                        break;
                    }
                case 3: //Global Push Values
                    {
                        // Replaces RequestTID_ref with the TIDs of the single global request.
                        mj_list = generateMsgJobs(true);
                        break;
                    }
                default:
                    {
                        mj_list = null;
                        break;
                    }
            }
            return mj_list;
        }

        private List<MsgJob> generateMsgJobs(bool isGlobalPush)
        {
            // In global mode it produces exactly one job. In per-device mode it produces one job
            // per AllDevices entry, in list order, and an empty AllDevices gives an empty list.
            List<MsgJob> mj_list = new List<MsgJob>();
            TID_List RequestTIDs;

            if (isGlobalPush)
            {
                RequestGenerator gen = new RequestGenerator();
                XmlDocument doc = gen.
                    Build_PushGlobalValue_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
                // Global mode overwrites RequestTID_ref instead of merging into it.
                RequestTID_ref = RequestTIDs;

                Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);
                // Each job gets a newly generated ID together with the TIDs of its own request.
                MsgJob mj = new MsgJob(CommonResources.GenerateId(6), TW_REF, RequestTIDs);
                mj.XSmlReqDoc = doc;
                mj_list.Add(mj);
            }
            else
            {
                // Reassigned through out on every iteration, so each job keeps its own TID list.
                TID_List reqTIDs = new TID_List();
                foreach (string serverID in AllDevices)
                {
                    RequestGenerator gen = new RequestGenerator();
                    XmlDocument doc = gen.Build_Push_Request(serverID, MUC_ref.Username, MUC_ref.Password, out reqTIDs);
                    // Each device's TIDs are also copied into the shared RequestTID_ref, so one
                    // parser run can resolve the answers of all jobs.
                    foreach (string key in reqTIDs.Requests.Keys)
                    {
                        NameToTID nTID = reqTIDs.Requests[key];
                        RequestTID_ref.Requests.Add(key, nTID);
                    }
                    Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);

                    MsgJob mj = new MsgJob(CommonResources.GenerateId(6), TW_REF, reqTIDs);
                    mj.XSmlReqDoc = doc;
                    mj_list.Add(mj);
                }
            }
            return mj_list;
        }
        //------------------ setSearchList ------------------ 
        #region setSearchList
        public void setSearchList(int step)
        {
            // Installs the parser search list for a read step and sets State, so
            // DEVICE_JOB_RESPONSE parses the reply in the matching branch.
            SearchList SL;
            switch (step)
            {
                case 1: //REQ_1
                    {
                        SL = ParserObj.BuildActiveReadDevicesSearchList();
                        ParserObj.SetSearchList(SL);
                        State = eResponseState.READING;
                        break;
                    }
                case 2:
                    {
                        // Built from AllDevices, so step 2 must follow a successful active-sensor
                        // read. Otherwise the list is empty or stale.
                        SL = ParserObj.BuildReadPushSearchList(AllDevices);
                        ParserObj.SetSearchList(SL);
                        State = eResponseState.READING2;
                        break;
                    }
                case 3:
                    {
                        // Step 3 does not depend on AllDevices. It reads values that apply to the
                        // MUC as a whole.
                        SL = ParserObj.BuildReadPushGlobalValue();
                        ParserObj.SetSearchList(SL);
                        State = eResponseState.READING3;
                        break;
                    }
                default:
                    {
                        // Other step numbers change neither the parser nor State.
                        SL = null;
                        break;
                    }
            }
        }
        #endregion setSearchList
        //------------------ ------------------------- ------------ ------------------ 
        #region BuildReqMj
        private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            // Wraps a read request document in a new MsgJob with a newly generated ID and the
            // given TIDs.
            MsgJob mj;
            mj = new MsgJob(CommonResources.GenerateId(6), TW_REF, RequestTIDs);
            mj.XSmlReqDoc = doc;

            return mj;
        }
        #endregion BuildReqMj

        /*--------------------------------------------------------
         *********************************************************
         *   S E N D 
         *********************************************************/

        #region Senden
        public void SendRequest(XmlDocument doc, TID_List RequestTIDs, eReadSource source)
        {
            // Stored before sending, so the READING branch parses the reply against these TIDs.
            RequestTID_ref = RequestTIDs;

            // setSearchList(1) already sets State to READING; the assignment further down sets the
            // same value again.
            setSearchList(1);

            Msg Wizard_msg = new Msg(eCommandID.DEVICE_JOB);
            Wizard_msg.userCtrlPage = this.TW_REF;

            // The job ID is pageID followed by "R". The per-device and global reads use "R2" and
            // "R3", and the write uses "W". Request and response caching are both switched off.
            DeviceJob DJ = new DeviceJob(pageID + "R", "R", this.TW_REF);
            DJ.SML_File_Delay = SML_File_Delay;
            DJ.Cacheable_Res = false;
            DJ.Cacheable_Req = false;
            DJ.RootMsgReference = Wizard_msg;
            DJ.OwnerReference = this;

            // The read source is stored on the message job so the reply can be traced back to this
            // push read.
            MsgJob mj = new MsgJob(CommonResources.GenerateId(6), TW_REF, RequestTIDs);
            mj.ReadSource = source;
            DJ.addMsgJob(mj);

            mj.XSmlReqDoc = doc;
            Wizard_msg.deviceJob = DJ;

            State = eResponseState.READING;
            TW_REF.SetStatus(UCtrlPage.eState.Reading);
            // The reply is handled in Process under DEVICE_JOB_RESPONSE, using the State set
            // above.
            onUCtrlPageToWizard(Wizard_msg);
        }

        public void SendRequest2(eReadSource source)
        {
            // Reset because generateMsgJobs(false) appends every device's TIDs to this list.
            RequestTID_ref = new TID_List();

            // Sets State to READING2 and builds the search list from AllDevices. It must run
            // before the jobs are generated, since both rely on the same device list.
            setSearchList(2);

            Msg Wizard_msg = new Msg(eCommandID.DEVICE_JOB);
            Wizard_msg.userCtrlPage = this.TW_REF;

            DeviceJob DJ = new DeviceJob(pageID + "R2", "R2", this.TW_REF);
            DJ.SML_File_Delay = SML_File_Delay;
            DJ.Cacheable_Res = false;
            DJ.Cacheable_Req = false;
            DJ.RootMsgReference = Wizard_msg;
            DJ.OwnerReference = this;

            // One job per entry of AllDevices, each tagged with the read source.
            List<MsgJob> mjList = generateMsgJobs(false);

            foreach (MsgJob mj in mjList)
            {
                mj.ReadSource = source;
                DJ.addMsgJob(mj);
            }
            // With more than 15 request jobs the device job is switched to the step-by-step
            // communication variant.
            if (mjList.Count > 15)
            {
                // For example, 16 known devices give 16 jobs and the step-by-step variant, while
                // 15 devices keep the default variant.
                DJ.msgComVariant = CommonResources.eMsgComVariant.Variant_StepByStep;
            }

            Wizard_msg.deviceJob = DJ;

            State = eResponseState.READING2;
            TW_REF.SetStatus(UCtrlPage.eState.Reading);
            onUCtrlPageToWizard(Wizard_msg);
        }

        public void SendRequest3(eReadSource source)
        {
            // Cleared here, then replaced inside generateMsgJobs(true) by the TIDs of the global
            // request.
            RequestTID_ref = new TID_List();

            setSearchList(3);

            Msg Wizard_msg = new Msg(eCommandID.DEVICE_JOB);
            Wizard_msg.userCtrlPage = this.TW_REF;

            DeviceJob DJ = new DeviceJob(pageID + "R3", "R3", this.TW_REF);
            DJ.SML_File_Delay = SML_File_Delay;
            DJ.Cacheable_Res = false;
            DJ.Cacheable_Req = false;
            DJ.RootMsgReference = Wizard_msg;
            DJ.OwnerReference = this;

            List<MsgJob> mjList = generateMsgJobs(true);

            foreach (MsgJob mj in mjList)
            {
                mj.ReadSource = source;
                DJ.addMsgJob(mj);
            }
            // generateMsgJobs(true) returns one job, so this read keeps the default variant.
            if (mjList.Count > 15)
            {
                DJ.msgComVariant = CommonResources.eMsgComVariant.Variant_StepByStep;
            }

            Wizard_msg.deviceJob = DJ;

            // READING3 replies only update the view status.
            State = eResponseState.READING3;
            TW_REF.SetStatus(UCtrlPage.eState.Reading);
            onUCtrlPageToWizard(Wizard_msg);
        }
        #endregion Senden

        #region getFreeChildNumber

        /// <summary>
        /// Returns the lowest number from 1 to 255 that none of the three jobs uses. Only enabled
        /// jobs count, through both their position and their positionToWrite, so disabled jobs
        /// block nothing. Three jobs block at most six numbers, so the result is at most 7 and -1
        /// is not returned. Example: a enabled at position 1, b enabled with positionToWrite 2 and
        /// c disabled at position 3 give 3.
        /// </summary>
        public int getFreeChildNumber(DevPushJob a, DevPushJob b, DevPushJob c)
        {
            int RetVal = -1;
            for (int i = 1; i <= 255; i++) //255 DevPushJobs are allowed per device
            {
                bool found = true;
                if (a.enabled)
                {
                    if ((a.position == i) || (a.positionToWrite == i))
                        found = false;
                }
                if (b.enabled)
                {
                    if ((b.position == i) || (b.positionToWrite == i))
                        found = false;
                }
                if (c.enabled)
                {
                    if ((c.position == i) || (c.positionToWrite == i))
                        found = false;
                }

                if (found)
                {
                    RetVal = (int)i;
                    break;
                }
            }
            return RetVal;
        }
        #endregion getFreeChildNumber
        //------------------ Write ------------------ 
        #region Write
        public List<MsgJob> getWriteReqMjobs()
        {
            // Collects one write job for each server that has changes. RequestTID_ref starts empty
            // and accumulates the TIDs of every server's request. Any exception makes the method
            // return null, which WritingPush handles like an empty result by moving to Error.
            try
            {
                RequestTID_ref = new TID_List();
                List<MsgJob> mj_list = new List<MsgJob>();
                RequestGenerator gen = new RequestGenerator();
                TID_List RequestTIDs;
                foreach (string server_id in AllPushJobs.Keys)
                {
                    ListOfPushJobs pushList = AllPushJobs[server_id];

                    // One root node per server. Its list collects the position nodes of the
                    // changed jobs.
                    ObisObj Root = new ObisObj();
                    ObisList list = new ObisList();
                    ObisObj PropPush = null;
                    foreach (DevPushJob a in pushList.Values)
                    {
                        // Only jobs flagged as changed are written. After a confirmed write, the
                        // WRITING branch clears the flag on every job.
                        if (a.changed)
                        {
                            // Maps the source code to its OBIS string. A code outside the five
                            // known ones leaves the empty string.
                            string source = "";
                            if (a.source == INDEX_PROFILE)
                                source = "0x8181C78A42FF";
                            else if (a.source == INDEX_VISIBLE)
                                source = "0x8181C78A44FF";
                            else if (a.source == INDEX_ACTIVE)
                                source = "0x8181C78A45FF";
                            else if (a.source == INDEX_INSTALL)
                                source = "0x8181C78A43FF";
                            else if (a.source == INDEX_DEVINFOS)
                                source = "0x8181C78A46FF";

                            // Maps the service code the same way. An unknown code leaves the empty
                            // string.
                            string service = "";
                            if (a.service == INDEX_D_SERVICE_IPT)
                                service = "0x8181C78A21FF";
                            else if (a.service == INDEX_D_SERVICE_SML)
                                service = "0x8181C78A22FF";
                            else if (a.service == INDEX_D_SERVICE_KNX_RF)
                                service = "0x8181C78A23FF";


                            // A job read from the device keeps its stored position. A job with
                            // position -1 gets a free one inside BuildPushObject, which also
                            // records it in positionToWrite.
                            PropPush = BuildPushObject(a.position, a.enabled, source, a.intervall, a.delay, a.PushTarget, service, a);
                            PropPush.ReceivedResponse = false;
                            PropPush.FriendlyName = PropPush.path.obisNr;
                            // Entries are keyed by the position node's OBIS string.
                            list.ElementList.Add(PropPush.path.obisNr, PropPush);
                        }
                    }
                    // A server is written when it has changed jobs or positions queued for
                    // removal. A server with neither gets no job.
                    if ((list.ElementList.Count > 0) || (pushList.RemoveList.Count > 0))
                    {
                        Root.FriendlyName = "TransportEigenschaftenPushVorgaenge_Root";
                        SearchPath sp2 = new SearchPath();
                        // The root path comes from PathList, while the position nodes below it are
                        // built with their own paths.
                        sp2.obisNr = PathList.Path["TransportEigenschaftenPushVorgaenge_Root"].obisNr;
                        Root.path = sp2;
                        Root.value = list;
                        Root.HasChildNodes = true;
                        Root.ValueIsValid = true;
                        // The generator fills RequestTIDs through out.
                        RequestTIDs = null;
                        XmlDocument doc = gen.Build_PushWrite_Request(Root, pushList.RemoveList, server_id, MUC_ref.Username, MUC_ref.Password, out RequestTIDs);
                        // Every server's TIDs go into the shared list that is used to parse the
                        // whole write reply.
                        foreach (string key in RequestTIDs.Requests.Keys)
                        {
                            NameToTID nTID = RequestTIDs.Requests[key];
                            RequestTID_ref.Requests.Add(key, nTID);
                        }

                        Wizard.PrettyPrintXML(doc, System.Text.Encoding.Unicode);


                        // Built with RequestTID_ref rather than with this server's RequestTIDs
                        // alone.
                        MsgJob mjPush = BuildWriteReqMj(doc, RequestTID_ref);
                        mj_list.Add(mjPush);
                    }
                }

                // The write search list is installed before the jobs are sent, so the WRITING
                // branch can parse the reply. It relies on the positionToWrite values assigned in
                // the loop above.
                ValuesToWrite = new Value_List();
                setWriteSearchList();

                return mj_list;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Wraps a write request document in a new MsgJob with a newly generated ID and the given
        /// TIDs.
        /// </summary>
        private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MsgJob mj;
            mj = new MsgJob(CommonResources.GenerateId(6), TW_REF, RequestTIDs);
            mj.XSmlReqDoc = doc;

            return mj;
        }
        
#region Build Push

        /// <summary>
        /// Builds the node for one push job under the position path. A position of -1 marks a new
        /// job. It gets the lowest number from 1 up that no job of its server holds, which is also
        /// stored in positionToWrite.
        /// </summary>
        ObisObj BuildPushObject(int position, bool enabled, string source, string intervall, string delay, string PushTarget, string service, DevPushJob PJ_ref)
        {
            ObisObj PushRoot = new ObisObj();
            ObisList PushList = new ObisList();

            // With keys 1, 2 and 4 in the server list holding PJ_ref, the search stops at 3. If no
            // list holds PJ_ref, the position stays -1.
            if (position == -1)
            {
                foreach (ListOfPushJobs jobs in AllPushJobs.Values)
                    if (jobs.ContainsValue(PJ_ref))
                        for (position = 1; jobs.ContainsKey(position); position++) ;
                PJ_ref.positionToWrite = position;
            }
            // The node name is the position as two upper-case hex digits appended to the prefix:
            // position 3 gives 0x8181C78A0103, and 26 gives 0x8181C78A011A.
            PushRoot.FriendlyName = "0x8181C78A01" + position.ToString("X2");
            SearchPath sp = new SearchPath();
            sp.obisNr = PushRoot.FriendlyName;
            PushRoot.path = sp;
            PushRoot.value = PushList;
            PushRoot.HasChildNodes = true;
            PushRoot.ValueIsValid = true;
            // A disabled job yields only the empty position node, with no interval, delay, target,
            // service or source children.
            if (enabled)
            {
                ((ObisList)PushRoot.value).ElementList.Add("0x8181C78A02FF", BuildValueObject("TransportEigenschaftenPushVorgaenge_Intervall", intervall));
                ((ObisList)PushRoot.value).ElementList.Add("0x8181C78A03FF", BuildValueObject("TransportEigenschaftenPushVorgaenge_Delay", delay));
                ((ObisList)PushRoot.value).ElementList.Add("0x8147170700FF", BuildValueObject("TransportEigenschaftenPushVorgaenge_Ziel", PushTarget));
                ((ObisList)PushRoot.value).ElementList.Add("0x8149000010FF", BuildValueObject("TransportEigenschaftenPushVorgaenge_Dienst", service));
                // The profile source needs a nested structure: a sequence holding the source value
                // and a child list with the profile's server ID, address and OBIS identifiers.
                // Every other source is written as a plain value. This branch requires
                // PJ_ref.ActiveProfile to be set.
                if (source == "0x8181C78A42FF")
                {
                    ObisObj SourceObj = new ObisObj();
                    SourceObj.FriendlyName = "TransportEigenschaftenPushVorgaenge_Quelle";
                    // The same PathList entry supplies the path for the sequence node, the value
                    // node and the child list node.
                    SearchPath spQuelle = PathList.Path["TransportEigenschaftenPushVorgaenge_Quelle"];
                    SourceObj.path = spQuelle;
                    SourceObj.type = spQuelle.type;
                    ObisList proclist = new ObisList();
                    SourceObj.HasChildNodes = true;
                    SourceObj.IsSequence = true;


                    ObisObj procParVal = new ObisObj();
                    procParVal.FriendlyName = "TransportEigenschaftenPushVorgaenge_Quelle";
                    SearchPath spquelle = PathList.Path["TransportEigenschaftenPushVorgaenge_Quelle"];
                    procParVal.path = spquelle;
                    procParVal.type = spquelle.type;
                    // The source OBIS string itself becomes the value of the first sequence
                    // element.
                    procParVal.value = source;
                    procParVal.ValueIsValid = true;


                    ObisObj TR = new ObisObj();
                    TR.FriendlyName = "TransportEigenschaftenPushVorgaenge_Quelle";
                    SearchPath spTR = PathList.Path["TransportEigenschaftenPushVorgaenge_Quelle"];
                    TR.path = spTR;
                    TR.HasChildNodes = true;
                    ObisList TRlist = new ObisList();
                    TR.value = TRlist;
                    TR.ValueIsValid = true;

                    ObisObj Target_Profile = new ObisObj();
                    SearchPath sp1 = new SearchPath();
                    sp1.obisNr = "0x8181C78A81FF";
                    Target_Profile.path = sp1;
                    Target_Profile.type = "data";
                    // Taken from the job's profile. LoadData sets ActiveProfile only when the
                    // template's push element has a child node.
                    Target_Profile.value = PJ_ref.ActiveProfile.SourceServerId;
                    Target_Profile.ValueIsValid = true;
                    TRlist.ElementList.Add(Target_Profile.path.obisNr, Target_Profile);

                    ObisObj Info_Profile = new ObisObj();
                    SearchPath sp2 = new SearchPath();
                    sp2.obisNr = "0x8181C78A83FF";
                    Info_Profile.path = sp2;
                    Info_Profile.type = "data";
                    Info_Profile.value = PJ_ref.ActiveProfile.SourceAddress;
                    Info_Profile.ValueIsValid = true;
                    TRlist.ElementList.Add(Info_Profile.path.obisNr, Info_Profile);


                    ObisObj List_Profile = new ObisObj();
                    SearchPath sp3 = new SearchPath();
                    sp3.obisNr = "0x8181C78A82FF";
                    List_Profile.path = sp3;
                    List_Profile.type = "data";

                    ObisList OBIStList = new ObisList();
                    foreach (MeterValue mv in PJ_ref.ActiveProfile.OBIS_Identifiers)
                    {
                        // Identifiers equal to the all-zero string are left out. Each kept one is
                        // keyed by its position in two hex digits, so position 10 gives
                        // 0x8181C78A820A.
                        if (mv.Obis_Id != "0x000000000000")
                        {
                            ObisObj obis = new ObisObj();
                            SearchPath spObis = new SearchPath();
                            spObis.obisNr = "0x8181C78A82" + mv.position.ToString("X2");
                            obis.path = spObis;
                            obis.type = "data";
                            obis.value = mv.Obis_Id;
                            obis.ValueIsValid = true;
                            OBIStList.ElementList.Add(obis.path.obisNr, obis);
                        }
                    }
                    // Added to TRlist before its value is filled in; the same object is completed
                    // just below.
                    TRlist.ElementList.Add(List_Profile.path.obisNr, List_Profile);
                    List_Profile.value = OBIStList;
                    List_Profile.ValueIsValid = true;
                    List_Profile.HasChildNodes = true;

                    // The keys "procParVal" and "child_List" only name the two parts of the
                    // sequence; the nodes themselves carry the OBIS paths.
                    proclist.ElementList.Add("procParVal", procParVal);
                    proclist.ElementList.Add("child_List", TR);
                    SourceObj.value = proclist;
                    SourceObj.ValueIsValid = true;

                    ((ObisList)PushRoot.value).ElementList.Add("0x8181C78A04FF", SourceObj);
                }
                else
                {
                    ((ObisList)PushRoot.value).ElementList.Add("0x8181C78A04FF", BuildValueObject("TransportEigenschaftenPushVorgaenge_Quelle", source));
                }
            }

            return PushRoot;
        }

        /// <summary>
        /// Builds a leaf from an explicit OBIS number and type instead of a PathList lookup.
        /// </summary>
        ObisObj BuildValueObject(string obisNr, string type, string value)
        {
            ObisObj newObj = new ObisObj();
            SearchPath sp = new SearchPath();
            sp.obisNr = obisNr;
            newObj.path = sp;
            newObj.type = type;
            newObj.value = value;
            newObj.ValueIsValid = true;

            return newObj;
        }

        ObisObj BuildValueObject(string FriendlyName, string value)
        {
            // Looks FriendlyName up in PathList.Path and copies its OBIS number into a new
            // SearchPath and its type onto the node. An unknown name returns an ObisObj with no
            // path or value, on which ValueIsValid is never set.
            ObisObj newObj = new ObisObj();
            SearchPath sp;
            bool exists = false;
            exists = PathList.Path.TryGetValue(FriendlyName, out sp);
            if (exists)
            {
                // A new SearchPath is created here rather than using the PathList entry directly,
                // so the node does not hold that entry itself.
                SearchPath spTemp = new SearchPath();
                spTemp.obisNr = sp.obisNr;
                newObj.path = spTemp;
                newObj.type = sp.type;
                newObj.value = value;
                newObj.ValueIsValid = true;
            }

            return newObj;
        }


#endregion Build Push

        public void setWriteSearchList()
        {
            // Builds the search list for the write reply. It has one pair of server ID and
            // position path per changed job, and one per position in each server's RemoveList. It
            // must run after getWriteReqMjobs has assigned positionToWrite to the new jobs.
            List<DoubleString> changedList = new List<DoubleString>();
            List<DoubleString> removedList = new List<DoubleString>();
            foreach (string server_id in AllPushJobs.Keys)
            {
                ListOfPushJobs pushList = AllPushJobs[server_id];
                foreach (DevPushJob pj in pushList.Values)
                {
                    if (pj.changed)
                    {
                        DoubleString ds = new DoubleString();
                        // s1 holds the server ID and s2 the position node's OBIS path, matching
                        // the nodes written for that server.
                        ds.s1 = server_id;
                        // The path uses the position BuildPushObject wrote the job at, as the
                        // same two-digit hex suffix: positionToWrite for a job without position.
                        ds.s2 = "0x8181C78A01" + (pj.position == -1 ? pj.positionToWrite : pj.position).ToString("X2");
                        changedList.Add(ds);
                    }
                }
                foreach (int pjPos in pushList.RemoveList)
                {
                    DoubleString ds = new DoubleString();
                    ds.s1 = server_id;
                    // Removal paths use the same prefix and two-digit hex suffix, so position 5
                    // gives 0x8181C78A0105.
                    ds.s2 = "0x8181C78A01" + pjPos.ToString("X2");
                    removedList.Add(ds);
                }
            }
            // ValuesToWrite was reset by getWriteReqMjobs just before this call.
            SearchList SL = ParserObj.BuildWritePushSearchList(changedList, removedList, ValuesToWrite);
            ParserObj.SetSearchList(SL);
        }
#endregion Write

        #region Load from file

        /// <summary>
        /// Reads push jobs from the template file, merges them into AllPushJobs, then posts PROCESS
        /// with StatusPush set to WritingPush on success or to Error otherwise. parseOk becomes
        /// true only once a job has been merged or a new server list added. Any job in AllPushJobs
        /// with an empty target, interval or delay turns it false again.
        /// </summary>
        public void LoadData(string filepath)
        {
            bool parseOk = false;
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // Comment nodes are skipped, so they are not taken as push entries or identifiers.
                settings.IgnoreComments = true;

                using (XmlReader xmlReader = XmlReader.Create(filepath, settings))
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(xmlReader);


                    // The first attribute of each Server element is its server ID. Its child
                    // elements are push entries, which are read by attribute name.
                    XmlNodeList servers = xmldoc.GetElementsByTagName("Server");
                    if (servers != null)
                    {
                        // Parsed into a separate dictionary first, so nothing reaches AllPushJobs
                        // until the whole file has been read.
                        PushPerServerID AllPushJobs_temp = new PushPerServerID();

                        foreach (XmlNode server in servers)
                        {
                            string node_server_id = server.Attributes[0].Value.ToString();
                            // A placeholder server ID is replaced with the current device's ID.
                            if (node_server_id == "PLACEHOLDER_METER_SERVERID")
                            {
                                node_server_id = CommonTemplateProperties.CurrentDevice.ServerId;
                            }
                            ListOfPushJobs allLists = new ListOfPushJobs();

                            foreach (XmlNode push in server.ChildNodes)
                            {
                                // Created with true. Attributes missing from the element keep the
                                // constructor's defaults, and unknown service or source names
                                // leave those fields unchanged.
                                DevPushJob new_PJ = new DevPushJob(true);

                                foreach (XmlAttribute attr in push.Attributes)
                                {
                                    switch (attr.Name)
                                    {
                                        case "position":
                                            // int.Parse throws on a malformed number. Since all
                                            // parsing happens before any merge, the outer catch
                                            // then leaves parseOk false.
                                            new_PJ.position = int.Parse(attr.Value.ToString());
                                            break;
                                        case "intervall":
                                            new_PJ.intervall = attr.Value.ToString();
                                            break;
                                        case "delay":
                                            new_PJ.delay = attr.Value.ToString();
                                            break;
                                        case "pushtarget":
                                            new_PJ.PushTarget = attr.Value.ToString();
                                            // A placeholder target is replaced with the current
                                            // device's push target.
                                            if (new_PJ.PushTarget == "PLACEHOLDER_PUSH_TARGET")
                                            {
                                                new_PJ.PushTarget = CommonTemplateProperties.CurrentDevice.PushTarget;
                                            }
                                            break;
                                        case "service":
                                            switch (attr.Value.ToString())
                                            {
                                                case "IPT":
                                                    new_PJ.service = INDEX_D_SERVICE_IPT;
                                                    break;
                                                case "SML":
                                                    new_PJ.service = INDEX_D_SERVICE_SML;
                                                    break;
                                                case "KNX":
                                                    new_PJ.service = INDEX_D_SERVICE_KNX_RF;
                                                    break;
                                            }
                                            break;
                                        case "source":
                                            switch (attr.Value.ToString())
                                            {
                                                case "Profile":
                                                    new_PJ.source = INDEX_PROFILE;
                                                    break;
                                                case "Visible":
                                                    new_PJ.source = INDEX_VISIBLE;
                                                    break;
                                                case "Active":
                                                    new_PJ.source = INDEX_ACTIVE;
                                                    break;
                                                case "Install":
                                                    new_PJ.source = INDEX_INSTALL;
                                                    break;
                                                case "DevInfos":
                                                    new_PJ.source = INDEX_DEVINFOS;
                                                    break;
                                            }
                                            break;
                                    }
                                }

                                // The push entry's first child, if present, describes the source
                                // profile. Attribute 0 is the source server ID and attribute 1 the
                                // address, so the attribute order matters.
                                XmlNode SourceNode = push.FirstChild;
                                if (SourceNode != null)
                                {
                                    PushProfile pp = new PushProfile();
                                    pp.SourceServerId = (SourceNode.Attributes[0].Value.ToString());
                                    if (pp.SourceServerId == "PLACEHOLDER_METER_SERVERID")
                                    {
                                        pp.SourceServerId = CommonTemplateProperties.CurrentDevice.ServerId;
                                    }
                                    pp.SourceAddress = (SourceNode.Attributes[1].Value.ToString());
                                    
                                    foreach (XmlNode ob in SourceNode.ChildNodes)
                                    {
                                        if (ob.Name == "OBIS_Identifier")
                                        {
                                            MeterValue mv = new MeterValue();
                                            // Each OBIS_Identifier carries its position in
                                            // attribute 0 and its OBIS ID in attribute 1. Other
                                            // child names are ignored.
                                            mv.position = int.Parse(ob.Attributes[0].Value.ToString());
                                            mv.Obis_Id = ob.Attributes[1].Value.ToString();
                                            pp.OBIS_Identifiers.Add(mv);
                                        }
                                    }
                                    new_PJ.changed = true;
                                    pp.changed = true;
                                    new_PJ.ActiveProfile = pp;
                                }

                                // Every loaded job is flagged as changed, so it is written whether
                                // it is added or copied into a matching job.
                                new_PJ.changed = true; ;
                                // Keyed by the template's position. The merge below may give a job
                                // another position before it is added to a device list.
                                allLists.Add(new_PJ.position, new_PJ);
                            }
                            AllPushJobs_temp.Add(node_server_id, allLists);
                        }

                        //copy into template
                        foreach (string temp_serverId in AllPushJobs_temp.Keys)
                        {
                            ListOfPushJobs tempListOfPushJobs = AllPushJobs_temp[temp_serverId];

                            foreach (DevPushJob tempPushJob in tempListOfPushJobs.Values)
                            {
                                bool found = false;
                                foreach (string existing_serverId in AllPushJobs.Keys)
                                {
                                    if (existing_serverId == CommonTemplateProperties.CurrentDevice.ServerId)
                                    {
                                        ListOfPushJobs existingListOfPushJobs = AllPushJobs[existing_serverId];
                                        foreach (DevPushJob existingPJ in existingListOfPushJobs.Values)
                                        {
                                            // A match on source, service, target and source
                                            // address updates the existing job's interval, delay
                                            // and profile. Its position stays unchanged. Both jobs
                                            // need an ActiveProfile for this comparison.
                                            if ((existingPJ.source == tempPushJob.source) &&
                                                (existingPJ.service == tempPushJob.service) &&
                                                (existingPJ.PushTarget == tempPushJob.PushTarget) &&
                                                (existingPJ.ActiveProfile.SourceAddress == tempPushJob.ActiveProfile.SourceAddress))
                                            {
                                                existingPJ.intervall = tempPushJob.intervall;
                                                existingPJ.delay = tempPushJob.delay;
                                                existingPJ.ActiveProfile = tempPushJob.ActiveProfile;
                                                existingPJ.changed = true;
                                                found = true;
                                                parseOk = true;
                                            }
                                        }
                                        if (!found)
                                        {
                                            // Otherwise the job goes to the lowest position from 1
                                            // to 100 not used in that list. With positions 1, 2
                                            // and 4 taken, it lands at 3.
                                            int pos = -1;
                                            for (int i = 1; i <= 100; i++) //Maximum Meter Push Entries
                                            {
                                                bool exists = false;
                                                foreach (DevPushJob exPJ in existingListOfPushJobs.Values)
                                                {
                                                    if (exPJ.position == i)
                                                    {
                                                        exists = true;
                                                        break;
                                                    }
                                                }
                                                if (!exists)
                                                {
                                                    pos = i;
                                                    break;
                                                }

                                            }
                                            // If all 100 positions are taken, the job is dropped
                                            // and parseOk is left as it is.
                                            if (pos >= 0)
                                            {
                                                tempPushJob.position = pos;
                                                existingListOfPushJobs.Add(tempPushJob.position, tempPushJob);
                                                parseOk = true;
                                            }
                                        }
                                    }
                                }
                            }

                        }

                        // Servers that appear only in the template are added with their template
                        // lists.
                        foreach (string temp_serverId in AllPushJobs_temp.Keys)
                        {
                            if (!AllPushJobs.ContainsKey(temp_serverId))
                            {
                                AllPushJobs.Add(temp_serverId, AllPushJobs_temp[temp_serverId]);
                                parseOk = true;
                            }
                        }

                        // Validates every job in AllPushJobs, read or loaded. The first one
                        // lacking a target, interval or delay sets parseOk to false and ends both
                        // loops.
                        foreach (ListOfPushJobs loPJ in AllPushJobs.Values)
                        {
                            foreach (DevPushJob pj in loPJ.Values)
                            {
                                if (pj.PushTarget == null || pj.PushTarget == "")
                                {
                                    parseOk = false;
                                }

                                if (pj.intervall == null || pj.intervall == "")
                                {
                                    parseOk = false;
                                }

                                if (pj.delay == null || pj.delay == "")
                                {
                                    parseOk = false;
                                }

                                if (!parseOk)
                                    break;
                            }
                            if (!parseOk)
                                break;
                        }
                    }
                    else
                    {
                        parseOk = false;
                    }

                }
            }
            catch
            {

            }

            // The next PROCESS message carries out the chosen step, so the write or the error
            // report runs from Process.
            if (parseOk)
            {
                StatusPush = eStatusPush.WritingPush;
            }
            else
            {
                StatusPush = eStatusPush.Error;
            }
            Msg mg = new Msg(eCommandID.PROCESS); //Start execution
            context.Process(mg, 10); //Don't issue server command for next step
        }

        #endregion

        //Verarbeitet die eingehende Nachrichten
        public override bool Process(Msg msg)
        {


            // Dispatches incoming messages. Returns false for EXIT, PAUSE and unknown commands,
            // and true otherwise. An exception in handling moves StatusPush to Error and posts
            // PROCESS.
            bool statusOK = true;
            // A pending pause hands control to a new CtrlStateStart with a PAUSE message before
            // the incoming message is handled.
            if (Template.CommonTemplateProperties.PAUSE)
            {
                Msg new_msg = new Msg(eCommandID.PAUSE);
                context.CurrentState = new CtrlStateStart(this.TW_REF);
                context.Process(new_msg);
                return true;
            }

            try
            {
                switch (msg.CommandID)
                {
                    case eCommandID.TIMEOUT_ERR:
                    case eCommandID.CANCEL:
                        // timeoutOccored makes a second timeout or cancel do nothing, so the
                        // status, the log entry and STOP are issued once.
                        if (timeoutOccored)
                            break;
                        
                        timeoutOccored = true;

                            // Requests a fresh SML parser and records the timeout on the device,
                            // in the view and in the access file.
                            CommonResources.RENEW_SML_PARSER = true;
                            CommonTemplateProperties.CurrentDevice.StatePush = Device.eStatus.Timeout;
                            TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.Timeout);
                            addStatusToFile(CommonTemplateProperties.CurrentDevice, "TIMEOUT PUSH", Template.CommonTemplateProperties.AccessFilepath);

                        // STOP goes to the new start state instead of to this one.
                        Msg new_msg = new Msg(eCommandID.STOP);
                        context.CurrentState = new CtrlStateStart(this.TW_REF);
                        context.Process(new_msg);
                        break;

                    case eCommandID.PROCESS:
                        {
                            // Every PROCESS arms the general watchdog first. Reading and writing
                            // steps then replace it with their own value.
                            watchdog.EnableWatchdog(WatchdogTimerValue_Miscs);
                            TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnPush);
                            switch (StatusPush)
                            {
                                case eStatusPush.Idle:
                                    {
                                        // When data from an earlier read is still held in the
                                        // static fields, reading is skipped. Otherwise both
                                        // collections are recreated and the flag is cleared before
                                        // reading starts.
                                        if (SkipNextReading && AllDevices != null && AllPushJobs != null)
                                        {
                                            StatusPush = eStatusPush.SettingPush;
                                            Msg mg1 = new Msg(eCommandID.PROCESS); //Start execution
                                            context.Process(mg1, 10); //Don't issue server command for next step
                                        }
                                        else
                                        {
                                            SkipNextReading = false;
                                            AllDevices = new List<string>();
                                            AllPushJobs = new PushPerServerID();
                                            StatusPush = eStatusPush.ReadingPush;
                                            Msg mg = new Msg(eCommandID.PROCESS); //Start execution
                                            context.Process(mg, 10); //Don't issue server command for next step
                                        }
                                    }
                                    break;

                                case eStatusPush.Error:
                                    {
                                        // Reports the failure. The device's push state becomes
                                        // NotOK and is logged when a current device exists. The
                                        // view is set to WorkingOnPush and then to NotOK, and
                                        // control returns to CtrlStateStart.
                                        StatusPush = eStatusPush.Error;
                                        if (CommonTemplateProperties.CurrentDevice != null)
                                        {
                                            CommonTemplateProperties.CurrentDevice.StatePush = Device.eStatus.NotOK;
                                            addStatusToFile(CommonTemplateProperties.CurrentDevice, "PUSH ERROR", Template.CommonTemplateProperties.AccessFilepath);
                                        }
                                        TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnPush);
                                        TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.NotOK);
                                        Msg process_msg = new Msg(eCommandID.PROCESS);
                                        context.CurrentState = new CtrlStateStart(this.TW_REF);
                                        context.Process(process_msg);
                                    }
                                    break;

                                case eStatusPush.ReadingPush:
                                    {
                                        // Push_read sends the active-sensor read. The READING
                                        // branch continues from its reply.
                                        watchdog.EnableWatchdog(WatchdogTimerValue_Reading);
                                        Push_read();
                                    }
                                    break;

                                case eStatusPush.SettingPush:
                                    {
                                        // LoadData posts the next PROCESS itself, with WritingPush
                                        // or Error.
                                        LoadData(CommonTemplateProperties.XMLTemplateFilepath);
                                    }
                                    break;

                                case eStatusPush.WritingPush:
                                    {
                                        watchdog.EnableWatchdog(WatchdogTimerValue_Writing);
                                        Msg Wizard_msg = new Msg(eCommandID.DEVICE_JOB);
                                        Wizard_msg.userCtrlPage = this.TW_REF;

                                        DeviceJob DJ = new DeviceJob(pageID + "W", "W", this.TW_REF);
                                        DJ.SML_File_Delay = SML_File_Delay;
                                        DJ.Cacheable_Res = false;
                                        DJ.Cacheable_Req = false;
                                        DJ.RootMsgReference = Wizard_msg;
                                        DJ.OwnerReference = this;
                                        // The connection-loss behavior is set only on the write
                                        // job; the read jobs leave it at its default.
                                        DJ.behaviorOnConnectionLost = CommonData.CommonResources.eBehaviorOnConnectionLost.Usually;

                                        // The list is null after an exception and empty when
                                        // nothing changed; both lead to Error.
                                        List<MsgJob> mj_list = getWriteReqMjobs();
                                        if (mj_list != null && mj_list.Count > 0)
                                        {
                                            foreach (MsgJob mj in mj_list)
                                            {
                                                DJ.addMsgJob(mj);
                                            }

                                            Wizard_msg.deviceJob = DJ;
                                            // Cleared before sending; only a confirmed write sets
                                            // it again.
                                            SkipNextReading = false;

                                            State = eResponseState.WRITING;
                                            onUCtrlPageToWizard(Wizard_msg);
                                        }
                                        else
                                        {
                                            StatusPush = eStatusPush.Error;
                                            Msg mg = new Msg(eCommandID.PROCESS); //Start execution
                                            context.Process(mg, 10); //Don't issue server command for next step
                                        }
                                    }
                                    break;
                            }
                            break;
                        }

                    case eCommandID.DEVICE_JOB_RESPONSE:
                        {
                            DeviceJob DJ = (DeviceJob)msg.deviceJob;
                            // Resets the cursor over handled jobs, so the loop visits every
                            // handled job of this device job from the start.
                            DJ.resetSeeking_NextHandledIMsgJob();
                            int i = 0;
                            bool Abschluss = false;
                            MsgJob mj;
                            // Each handled job's reply is evaluated according to the current
                            // State. Per-device reads and multi-server writes return several jobs
                            // at once.
                            while ((mj = DJ.getNextHandledMsgJob()) != null)
                            {
                                i++;
                                Wizard.PrettyPrintXML(mj.XSmlResDoc, System.Text.Encoding.Unicode);
                                switch (State)
                                {
                                    case eResponseState.READING:
                                        {
                                            watchdog.EnableWatchdog(WatchdogTimerValue_Reading);
                                            try
                                            {
                                                bool result = false;

                                                // Parses against RequestTID_ref and the search list
                                                // set by setSearchList(1).
                                                result = ParserObj.ParseWithSearchList(mj.XSmlResDoc,
                                                    RequestTID_ref, true);
                                                if (result == true)
                                                {
                                                    Read_failed = false;

                                                    // Collects device IDs. For each valid device, only
                                                    // the first entry of each of its value lists is
                                                    // checked, and its value is taken when its OBIS
                                                    // number matches.
                                                    ObisObj SlaveMeterRoot = ParserObj.result.searchList.Entry["AktiveSensoren_Root"];
                                                    AllDevices.Clear();
                                                    // A root typed EMPTY means no sensors were reported,
                                                    // so only the MUC's own ID is added below.
                                                    if (SlaveMeterRoot.type != "EMPTY")
                                                    {
                                                        foreach (ObisObj device in ((ObisList)SlaveMeterRoot.value).ElementList.Values)
                                                        {
                                                            if (device.ValueIsValid)
                                                            {
                                                                foreach (ObisObj MedOrDiagValue in ((ObisList)device.value).ElementList.Values)
                                                                {
                                                                    string value = null;
                                                                    foreach (ObisObj entry in ((ObisList)MedOrDiagValue.value).ElementList.Values)
                                                                    {
                                                                        if (entry.path.obisNr == "0x8181C78204FF")
                                                                        {
                                                                            string val = entry.value.ToString();
                                                                            // On a PRIVAVIO_CONTROL MUC, only IDs whose hex
                                                                            // digits start with 7F0001 once "0x" is dropped are
                                                                            // kept.
                                                                            if (MUC_ref.DeviceType == eDeviceType.PRIVAVIO_CONTROL)
                                                                            {
                                                                                if (val.Replace("0x", "").StartsWith("7F0001"))
                                                                                    value = val;
                                                                            }
                                                                            else
                                                                            {
                                                                                value = val;
                                                                            }
                                                                        }
                                                                        break;
                                                                    }
                                                                    if (value != null)
                                                                        AllDevices.Add(value);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (AllDevices.Count >= 0) //MU-PRIVAVIO mit Funk-Version muss seinen eigenen Push auslesen können
                                                    {
                                                        // The own ID is added with a "0x" prefix, like the
                                                        // parsed IDs. The sort then orders all IDs as
                                                        // strings.
                                                        if (!AllDevices.Contains("0x" + (MUC_ref.ServerID)))
                                                            AllDevices.Add("0x" + (MUC_ref.ServerID));

                                                        AllDevices.Sort();
                                                    }
                                                    if (AllDevices.Count == 0)
                                                    {
                                                        Read_failed = true;
                                                    }
                                                    // Starts the per-device read right away, or the
                                                    // global read when Read_failed is set.
                                                    Push_read2(); //einzelne Push-information für gefundene Zähler lesen
                                                }
                                            }
                                            catch { }
                                        }
                                        break;

                                    case eResponseState.READING2:
                                        {
                                            watchdog.EnableWatchdog(WatchdogTimerValue_Reading);
                                            try
                                            {
                                                bool result = false;
                                                result = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);
                                                if (result == true)
                                                {
                                                    TW_REF.SetStatus(UCtrlPage.eState.ReadyToShow);

                                                    // Each successful parse rebuilds AllPushJobs from
                                                    // the parser result. A device with entries gets one
                                                    // DevPushJob per entry, keyed by position. A device
                                                    // typed EMPTY gets an empty list, and a device typed
                                                    // ATTENTION gets no entry at all.
                                                    AllPushJobs.Clear();
                                                    foreach (string device in AllDevices)
                                                    {
                                                        ListOfPushJobs doubleList = new ListOfPushJobs();
                                                        if (ParserObj.result.searchList.Entry[device].type != "EMPTY" &&
                                                            ParserObj.result.searchList.Entry[device].type != "ATTENTION")
                                                        {
                                                            foreach (ObisObj entry in ((ObisList)ParserObj.result.searchList.Entry[device].value).ElementList.Values)
                                                            {
                                                                DevPushJob AddPushJob = new DevPushJob(entry,
                                                                    INDEX_INSTALL, INDEX_VISIBLE, INDEX_ACTIVE, INDEX_DEVINFOS, INDEX_PROFILE,
                                                                    INDEX_D_SERVICE_IPT, INDEX_D_SERVICE_SML, INDEX_D_SERVICE_KNX_RF);
                                                                doubleList.Add(AddPushJob.position, AddPushJob);
                                                            }
                                                            AllPushJobs.Add(device, doubleList);
                                                        }
                                                        else if (ParserObj.result.searchList.Entry[device].type == "EMPTY")
                                                        {
                                                            AllPushJobs.Add(device, doubleList);
                                                        }
                                                    }

                                                    TW_REF.SetStatus(UCtrlPage.eState.ReadyToShow);
                                                    // Marks the read as complete. After the loop, this
                                                    // moves on to loading the template.
                                                    Abschluss = true;
                                                }
                                            }
                                            catch { }
                                        }
                                        break;

                                    case eResponseState.READING3:
                                        {
                                            watchdog.EnableWatchdog(WatchdogTimerValue_Reading);
                                            try
                                            {
                                                bool result = false;
                                                result = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);
                                                // The global read only updates the view status and
                                                // does not set Abschluss, so no further step is
                                                // posted from here.
                                                if (result == true)
                                                {
                                                    TW_REF.SetStatus(UCtrlPage.eState.ReadyToShow);
                                                }
                                            }
                                            catch { }
                                        }
                                        break;

                                    case eResponseState.WRITING:
                                        {
                                            watchdog.EnableWatchdog(WatchdogTimerValue_Writing);
                                            bool result = false;

                                            // If the reply does not parse, nothing happens here
                                            // beyond refreshing the watchdog.
                                            result = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);

                                            if (result == true)
                                            {
                                                // The view checks, through the parser's result,
                                                // whether the write reply reports success.
                                                bool responseOK = TW_REF.CheckWriteResponse(ParserObj);

                                                if (responseOK)
                                                {
                                                    try
                                                    {
                                                        foreach (string server_id in AllPushJobs.Keys)
                                                        {
                                                            ListOfPushJobs pushList = AllPushJobs[server_id];
                                                            foreach (DevPushJob pj in pushList.Values)
                                                            {
                                                                // Clears the changed flag on every job so the next
                                                                // cycle writes only new changes. SkipNextReading
                                                                // lets that cycle reuse these jobs without reading
                                                                // again.
                                                                pj.changed = false;
                                                            }
                                                        }
                                                        SkipNextReading = true;
                                                    }
                                                    catch { }

                                                    if (Template.CommonTemplateProperties.CurrentDevice != null)
                                                    {
                                                        // The device's push state becomes OK before control
                                                        // returns to CtrlStateStart.
                                                        Template.CommonTemplateProperties.CurrentDevice.StatePush = Device.eStatus.OK;
                                                        TW_REF.SetCurrentDevStatus(Template.CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnPush);
                                                    }
                                                    Msg process_msg = new Msg(eCommandID.PROCESS);
                                                    context.CurrentState = new CtrlStateStart(this.TW_REF);
                                                    context.Process(process_msg);
                                                }
                                                else
                                                {
                                                    // A rejected write forces a fresh read next time and
                                                    // moves to Error, which reports NotOK.
                                                    SkipNextReading = false;
                                                    if (Template.CommonTemplateProperties.CurrentDevice != null)
                                                    {
                                                        Template.CommonTemplateProperties.CurrentDevice.StatePush = Device.eStatus.NotOK;
                                                        TW_REF.SetCurrentDevStatus(Template.CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnPush);
                                                    }
                                                    StatusPush = eStatusPush.Error;
                                                    Msg mg = new Msg(eCommandID.PROCESS); //Start execution
                                                    context.Process(mg, 10); //Don't issue server command for next step
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            // Set only by a successful per-device parse. The flag keeps the read
                            // data, and the next PROCESS loads the template through SettingPush.
                            if (Abschluss)
                            {
                                SkipNextReading = true;
                                StatusPush = eStatusPush.SettingPush;
                                Msg mg = new Msg(eCommandID.PROCESS); //Start execution
                                context.Process(mg, 10); //Don't issue server command for next step
                            }
                        }
                        break;
                    // EXIT, PAUSE and unknown commands return false to the caller. NO_STATECHANGE
                    // returns true and does nothing.
                    case eCommandID.EXIT:
                        statusOK = false;
                        break;
                    case eCommandID.PAUSE:
                        statusOK = false;
                        break;
                    case eCommandID.NO_STATECHANGE:
                        break;
                    default:
                        statusOK = false;
                        break;
                }
            }
            catch
            {
                // Exceptions caught inside the READING, READING2 and READING3 branches do not
                // reach this catch. Any other exception moves to Error, which returns control to
                // CtrlStateStart.
                StatusPush = eStatusPush.Error;
                Msg mg = new Msg(eCommandID.PROCESS); //Start execution
                context.Process(mg, 10); //Don't issue server command for next step
            }
            return statusOK;
        }
    }
}
