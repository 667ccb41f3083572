/*
 * Runs the rights-configuration step of the device controller as a state machine. It reads the
 * users, roles and per-server-ID access groups from the device, merges rights from an XML template
 * into the entry of the user named by MUC_ref.Username, and writes the changed groups back.
 * Process handles two kinds of message. RIGHTS_CTRL_INTERN messages, which it re-posts to itself,
 * move StatusRights from Idle through ReadingRights, SettingRights and WritingRights. DevCtrl_Res
 * replies are routed by the inherited State field (READING, READING2, WRITING). The static Roles
 * tree and SkipNextReading outlive each instance, so after a successful write a later pass can
 * skip reading and go straight to loading the template. Errors, timeouts and a pause hand control
 * to a new CtrlStateStart.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using CommonData;
using MUC_Cfg_ResponseParser;
using MUCcontrol_DeviceHandler;
using MUCcontrol.Template;

namespace MUCcontrol
{
    /// <summary>
    /// A state object for the controller context. Control enters through Process, which either
    /// advances StatusRights or parses a device reply. It leaves by replacing context.CurrentState
    /// with a new CtrlStateStart.
    /// </summary>
    public class CtrlStateRights : CtrlState
    {
        /// <summary>
        /// Internal steps of the rights workflow, driven by RIGHTS_CTRL_INTERN messages. This is
        /// separate from the inherited eResponseState, which tells which reply a DevCtrl_Res
        /// carries.
        /// </summary>
        enum eStatusRights
        {
            /// <summary>
            /// Idle is 0, so it is the default value of StatusRights. A fresh instance therefore
            /// starts here on its first RIGHTS_CTRL_INTERN.
            /// </summary>
            Idle = 0,
            ReadingRights = 1,
            SettingRights = 2,
            WritingRights = 3,
            Error = 4
        };

        /// <summary>
        /// Timer values passed to watchdog.EnableWatchdog. Reading and Writing are recomputed in
        /// every constructor call. Miscs is fixed at 25 000 and is armed at the start of every
        /// RIGHTS_CTRL_INTERN.
        /// </summary>
        public static int WatchdogTimerValue_Reading;
        public static int WatchdogTimerValue_Miscs = 1000 * 25;
        public static int WatchdogTimerValue_Writing;

        /// <summary>
        /// Current internal step. It is set before each self-posted RIGHTS_CTRL_INTERN so that the
        /// next Process call picks the matching branch.
        /// </summary>
        private eStatusRights StatusRights;
        /// <summary>
        /// Static, so it survives the switch to CtrlStateStart. When true and Roles is still
        /// loaded, the Idle branch skips both device reads and goes straight to SettingRights. It
        /// is set true after a successful write or a completed read, and cleared before each write
        /// and on a rejected write.
        /// </summary>
        public static bool SkipNextReading = false;

        /// <summary>
        /// Static tree of roles, users and access groups. The READING reply rebuilds it, and
        /// READING2 and LoadData complete it. getWriteReqMj then walks it, so it must be non-null
        /// before WritingRights runs.
        /// </summary>
        private static AccessUserRightRoles Roles;
        /// <summary>
        /// Both maps are keyed by a string whose first character must be a decimal role digit (see
        /// getWriteReqMj). Both are emptied whenever a write reply parses.
        /// </summary>
        private Dictionary<string, AccessUser> NewUsersList = new Dictionary<string, AccessUser>();
        private Dictionary<string, AccessUser> UserRemoveList = new Dictionary<string, AccessUser>();

        /// <summary>
        /// Server IDs gathered from the first read reply. DeviceList_serverIDs holds every ID from
        /// both device lists. ActiveDeviceList_serverIDs holds only the IDs from the second list.
        /// </summary>
        private List<string> DeviceList_serverIDs;
        private List<string> ActiveDeviceList_serverIDs;

        /// <summary>
        /// Filled by getWriteReqMj and read by setWriteSearchList. The search list therefore
        /// matches exactly the group objects put into the write request.
        /// </summary>
        private List<ObisObj> SIdGroupObjectList;

        /// <summary>
        /// Creates a fresh ResponseParser for this state and recomputes the shared reading and
        /// writing timer values.
        /// </summary>
        public CtrlStateRights(IUserCtrl TW_REF)
            : base(TW_REF)
        {
            // ParserObj holds the search list and the parse result between sending a request and
            // handling its reply.
            ParserObj = new ResponseParser();
            // Example: Timeout_All 30 and Timeout_Factor 2 give 30 * 2 * 1000 = 60 000 for both
            // timers.
            WatchdogTimerValue_Reading = CommonResources.Timeout_All * CommonResources.Timeout_Factor * 1000;
            WatchdogTimerValue_Writing = CommonResources.Timeout_All * CommonResources.Timeout_Factor * 1000;
        }

        #region actions
        #region READING

        // READING RIGHTS
        public void RIGHTS_read()
        {
            // Sends the first read request, built from step 1 of getReqMj, with the FILE read
            // source.
            SendRequest(eReadSource.FILE);
        }

        /// <summary>
        /// Sends the second read request, which asks for the rights of the groups found in the
        /// first reply. It depends on Roles having been rebuilt by the READING branch.
        /// </summary>
        public void RIGHTS_read2()
        {
            SendRequest2(eReadSource.FILE, Roles);
        }
        #endregion

        #region MSG-JOB

        /// <summary>
        /// Wraps a request document in a MsgJob with an id from GenerateId(6) and the TIDs the
        /// generator reported. The XML is pretty-printed in Unicode before return.
        /// </summary>
        private MsgJob BuildReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MsgJob mjReq = new MsgJob(CommonResources.GenerateId(6), TW_REF, RequestTIDs);
            mjReq.XSmlReqDoc = doc;

            Wizard.PrettyPrintXML(mjReq.XSmlReqDoc, Encoding.Unicode);
            return mjReq;
        }

        /// <summary>
        /// Builds the read request for step 1 (users and device lists) or step 2 (rights per user
        /// from Roles). The generator writes the request TIDs into RequestTID_ref, and
        /// ParseWithSearchList later uses them to match the reply. For any other step the document
        /// stays null and RequestTID_ref is not changed.
        /// </summary>
        public MsgJob getReqMj(int step)
        {
            RequestGenerator rg = new RequestGenerator();

            XmlDocument doc = null;
            switch (step)
            {
                case 1:
                    // Step 1 needs only the MUC server ID and credentials.
                    doc = rg.Build_Rights_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTID_ref);
                    break;
                case 2:
                    // Step 2 takes the static Roles tree, so the READING reply must already have
                    // filled it.
                    doc = rg.Build_RightsUser_Request(Roles, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTID_ref);
                    break;
                default:
                    break;
            }
            // Every step, including an unknown one, returns a MsgJob.
            return BuildReqMj(doc, RequestTID_ref);
        }
        #endregion
        #endregion

        #region Searchlist
        /// <summary>
        /// Installs the parser search list that matches the request about to be sent, and sets
        /// State to the response state the reply will be routed by. Any step other than 1 or 2
        /// changes neither.
        /// </summary>
        public void setSearchList(int step)
        {
            SearchList searchList;
            switch (step)
            {
                case 1:
                    searchList = ParserObj.BuildReadRightsSearchList();
                    ParserObj.SetSearchList(searchList);
                    // READING tells the DevCtrl_Res branch to treat the next reply as the first
                    // read.
                    State = eResponseState.READING;
                
                    break;
                case 2:
                    searchList = ParserObj.BuildReadUsersSearchList(Roles);
                    ParserObj.SetSearchList(searchList);
                    // READING2 routes the next reply to the rights-parsing branch.
                    State = eResponseState.READING2;

                    break;
                default:
                    searchList=null;

                    break;
            }

            
        }
        #endregion

        #region SEND-REQUEST

        /// <summary>
        /// Sends the first read. The search list is set before the request is built, and both must
        /// agree for ParseWithSearchList to match the reply. The request travels inside a DeviceJob
        /// inside a DEV_CTRL_REQ Msg handed to the wizard.
        /// </summary>
        public void SendRequest(eReadSource source)
        {
            setSearchList(1);

            Msg Msg = new Msg(eCommandID.DEV_CTRL_REQ);
            Msg.userCtrlPage = TW_REF;

            // Job id is pageID with "R" appended; the second read uses "R2" and the write uses
            // "W".
            DeviceJob DevJob = new DeviceJob(pageID + "R", "R", TW_REF);
            DevJob.SML_File_Delay = SML_File_Delay;
            // Both request and response caching are turned off, so each read goes to the source
            // again.
            DevJob.Cacheable_Res = false;
            DevJob.Cacheable_Req = false;
            DevJob.RootMsgReference = Msg;
            // OwnerReference points back to this state object.
            DevJob.OwnerReference = this;

            // getReqMj(1) also fills RequestTID_ref, which the READING branch passes to
            // ParseWithSearchList.
            MsgJob MsgJob = getReqMj(1);
            MsgJob.ReadSource = source;
            DevJob.addMsgJob(MsgJob);

            Msg.deviceJob = DevJob;
            
            // Repeats the State set by setSearchList(1) just before the message leaves.
            State = eResponseState.READING;
            onUCtrlPageToWizard(Msg);
        }

        /// <summary>
        /// Same flow as SendRequest, but with search list and request step 2 and State READING2.
        /// getReqMj(2) reads the static Roles field rather than this parameter; RIGHTS_read2 passes
        /// that same field.
        /// </summary>
        public void SendRequest2(eReadSource source, AccessUserRightRoles Roles)
        {
            setSearchList(2);

            Msg Msg = new Msg(eCommandID.DEV_CTRL_REQ);
            Msg.userCtrlPage = TW_REF;

            DeviceJob DevJob = new DeviceJob(pageID + "R2", "R2", TW_REF);
            DevJob.SML_File_Delay = SML_File_Delay;
            DevJob.Cacheable_Res = false;
            DevJob.Cacheable_Req = false;
            DevJob.RootMsgReference = Msg;
            DevJob.OwnerReference = this;

            // Fills RequestTID_ref for the READING2 parse.
            MsgJob MsgJob = getReqMj(2);
            MsgJob.ReadSource = source;
            DevJob.addMsgJob(MsgJob);

            Msg.deviceJob = DevJob;

            State = eResponseState.READING2;
            onUCtrlPageToWizard(Msg);
        }
        #endregion

        /// <summary>
        /// Ensures every user in every role has an access group for the MUC's own server ID and for
        /// each server ID in DeviceList_serverIDs. A missing group is added with isNew set and the
        /// lowest free index, so a later write treats it as a group not yet on the device. Nothing
        /// happens when Roles is null.
        /// </summary>
        private void initUserroles()
        {
            if (Roles != null)
            {
                foreach (AccessRole role in Roles)
                {
                    foreach (AccessUser user in role.Users.Values)
                    {
                        // The MUC server ID is turned into its 0x-prefixed hex form and used as
                        // the dictionary key, matching the form used for other group keys.
                        string newServerID = CommonResources.get0xHexNumber(MUC_ref.ServerID);
                        if (!user.SIdGroups.ContainsKey(newServerID))
                        {
                            AccessSIdGroup sIdGroup = new AccessSIdGroup();
                            sIdGroup.isNew = true;
                            sIdGroup.serverId = newServerID;
                            sIdGroup.index = generateSIdGroup_Index(user);
                            user.SIdGroups.Add(newServerID, sIdGroup);
                        }

                        // DeviceList_serverIDs must be non-null here. Both callers run after the
                        // READING branch has assigned it.
                        foreach (string newDeviceID in DeviceList_serverIDs)
                        {
                            if (!user.SIdGroups.ContainsKey(newDeviceID))
                            {
                                AccessSIdGroup sIdGroup = new AccessSIdGroup();
                                sIdGroup.isNew = true;
                                sIdGroup.serverId = newDeviceID;
                                sIdGroup.index = generateSIdGroup_Index(user);
                                user.SIdGroups.Add(newDeviceID, sIdGroup);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the lowest index from 1 to 254 not used by any of the user's groups, or -1 if
        /// all are taken. Example: existing indexes 1, 2 and 4 give 3. Each candidate scans every
        /// group, so the cost is the group count times the first free index.
        /// </summary>
        private int generateSIdGroup_Index(AccessUser user)
        {
            int index = -1;
            // Index 0 is never handed out. The loop stops before 255, so 254 is the highest
            // result.
            for (int i = 1; i < 255; i++)
            {
                bool free = true;
                foreach (AccessSIdGroup sIdGroup in user.SIdGroups.Values)
                {
                    if (sIdGroup.index == i)
                    {
                        free = false;
                        break;
                    }
                }

                if (free)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        #region WRITING

        #region MSG-JOB

        /// <summary>
        /// Wraps the write document in a MsgJob like BuildReqMj, but does not pretty-print;
        /// getWriteReqMj does that itself before calling.
        /// </summary>
        private MsgJob BuildWriteReqMj(XmlDocument doc, TID_List RequestTIDs)
        {
            MsgJob mjReq = new MsgJob(CommonResources.GenerateId(6), TW_REF, RequestTIDs);
            mjReq.XSmlReqDoc = doc;
            return mjReq;
        }

        /// <summary>
        /// Builds the write request from three object lists: users to delete, users to add, and
        /// access groups marked changed. It then installs the matching write search list and
        /// returns the MsgJob. Any exception, for example a removal key that does not start with a
        /// digit, is swallowed and null is returned. The WritingRights branch then switches to
        /// Error.
        /// </summary>
        public MsgJob getWriteReqMj()
        {
            try
            {
                RequestGenerator rg = new RequestGenerator();

                List<ObisObj> UserRemoveObjectList = new List<ObisObj>();
                // Removal entries carry an empty ObisList as value; the "D" prefix in FriendlyName
                // marks them apart from the "N" entries for new users.
                foreach (string roleIndex in UserRemoveList.Keys)
                {
                    AccessUser user = UserRemoveList[roleIndex];
                    // Only the first character of the key is parsed, as a decimal digit, and used
                    // as role number. Example: role 3 and user.index 10 give obisNr
                    // "0x81818160030A" and path1 "0x8181816003FF".
                    int tmp1 = int.Parse(roleIndex.Substring(0, 1));
                    int tmp2 = user.index;
                    ObisObj subValue = new ObisObj();
                    SearchPath path = new SearchPath();
                    // Role and user index are each written as two upper-case hex digits, so values
                    // above 255 would widen the address.
                    path.obisNr = "0x81818160" + tmp1.ToString("X2") + tmp2.ToString("X2");
                    path.path1 = "0x81818160" + tmp1.ToString("X2") + "FF";
                    path.path2 = "0x81818160" + "FFFF";
                    subValue.path = path;
                    subValue.FriendlyName = "D" + subValue.path.path1 + ";" + subValue.path.obisNr;

                    ObisList oList = new ObisList();
                    subValue.value = oList;
                    subValue.HasChildNodes = true;
                    subValue.ValueIsValid = true;
                    UserRemoveObjectList.Add(subValue);
                }

                // New users get the same address scheme as removals. Their value holds two child
                // data objects, the username and the password.
                List<ObisObj> NewUserObjectList = new List<ObisObj>();
                foreach (string roleIndex in NewUsersList.Keys)
                {
                    AccessUser user = NewUsersList[roleIndex];
                    int tmp1 = int.Parse(roleIndex.Substring(0, 1));
                    int tmp2 = user.index;
                    ObisObj subValue = new ObisObj();
                    SearchPath path = new SearchPath();
                    path.obisNr = "0x81818160" + tmp1.ToString("X2") + tmp2.ToString("X2");
                    path.path1 = "0x81818160" + tmp1.ToString("X2") + "FF";
                    path.path2 = "0x81818160" + "FFFF";
                    subValue.path = path;
                    subValue.FriendlyName = "N" + subValue.path.path1 + ";" + subValue.path.obisNr;

                    ObisList oList = new ObisList();

                    // The username child is keyed by its own obisNr inside the list.
                    ObisObj obj_1 = new ObisObj();
                    SearchPath path_1 = new SearchPath();
                    path_1.obisNr = "0x81818161FFFF";
                    obj_1.path = path_1;
                    obj_1.FriendlyName = obj_1.path.obisNr;
                    obj_1.type = "data";
                    obj_1.value = (object)user.Username;
                    obj_1.ValueIsValid = true;
                    oList.ElementList.Add(obj_1.path.obisNr, obj_1);

                    ObisObj obj_2 = new ObisObj();
                    SearchPath path_2 = new SearchPath();
                    path_2.obisNr = "0x81818162FFFF";
                    obj_2.path = path_2;
                    obj_2.FriendlyName = obj_2.path.obisNr;
                    obj_2.type = "data";
                    obj_2.value = (object)user.Password;
                    obj_2.ValueIsValid = true;
                    oList.ElementList.Add(obj_2.path.obisNr, obj_2);

                    subValue.value = oList;
                    subValue.HasChildNodes = true;
                    subValue.ValueIsValid = true;
                    NewUserObjectList.Add(subValue);
                }

                // Rebuilt on every call, so only groups whose changed flag is set at this moment
                // are written. Roles must be non-null or the loop throws and the method returns
                // null.
                SIdGroupObjectList = new List<ObisObj>();
                foreach (AccessRole role in Roles)
                {
                    foreach (AccessUser user in role.Users.Values)
                    {
                        foreach (AccessSIdGroup sIdGroup in user.SIdGroups.Values)
                        {
                            // Groups cleared by a successful write (changed false) are skipped
                            // here.
                            if (sIdGroup.changed)
                            {
                                // A group already on the device (isNew false, set when READING2
                                // read its rights) first gets a removal object. That object is a
                                // list holding only a "procParVal" entry with no value, placed
                                // before the object with the new content. New groups skip this
                                // step.
                                if (!sIdGroup.isNew)
                                {//ist bereits vorhanden
                                    ObisObj RemoveObj = new ObisObj();
                                    ObisObj AddObj = new ObisObj();

                                    ObisObj RemoveObj_value = new ObisObj();
                                    ObisList RemoveObj_value_oList = new ObisList();

                                    ObisList AddObj_oList = new ObisList();

                                    // Example: role 2, user 1, group 3 give FriendlyName
                                    // "0x81818160020103", path1 "0x818181600201", path2
                                    // "0x8181816002FF" and obisNr "0x818181640103".
                                    RemoveObj.FriendlyName = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2") + sIdGroup.index.ToString("X2");
                                    SearchPath RemoveObj_path = new SearchPath();
                                    RemoveObj_path.path3 = "0x81818160" + "FFFF";
                                    RemoveObj_path.path2 = "0x81818160" + role.index.ToString("X2") + "FF";
                                    RemoveObj_path.path1 = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2") ;
                                    RemoveObj_path.obisNr = "0x8181816401" + sIdGroup.index.ToString("X2");
                                    RemoveObj.path = RemoveObj_path;

                                    RemoveObj_value.FriendlyName = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2") + sIdGroup.index.ToString("X2");
                                    SearchPath RemoveObj_value_path = new SearchPath();
                                    RemoveObj_value_path.path2 = "0x81818160" + "FFFF";
                                    RemoveObj_value_path.path1 = "0x81818160" + role.index.ToString("X2") + "FF";
                                    RemoveObj_value_path.obisNr = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2") ;
                                    RemoveObj_value.path = RemoveObj_value_path;

                                    // The "procParVal" key is the same key the READING parser
                                    // looks up when a group entry is a sequence.
                                    RemoveObj_value_oList.ElementList.Add("procParVal", RemoveObj);

                                    RemoveObj_value.value = RemoveObj_value_oList;
                                    RemoveObj_value.IsSequence = false;
                                    RemoveObj_value.HasChildNodes = true;
                                    RemoveObj_value.ValueIsValid = true;

                                    SIdGroupObjectList.Add(RemoveObj_value);
                                }
                                // body ---------------------------------------------
                                ObisObj ServerIdObj = new ObisObj();
                                ObisObj RightsObj = new ObisObj();

                                ObisObj Rest_Value = new ObisObj();

                                ObisList Level1List = new ObisList();
                                ObisList Level2List1 = new ObisList();

                                // Each right becomes a uint object keyed by its obis id, with
                                // value read = 1, write = 2 and execute = 4 added together.
                                foreach (AccesRight right in sIdGroup.Rights.Values)
                                {
                                    ObisObj rightObj = new ObisObj();
                                    SearchPath path_rightObj = new SearchPath();
                                    path_rightObj.obisNr = right.obisId;
                                    rightObj.path = path_rightObj;
                                    rightObj.FriendlyName = right.obisId;
                                    int rightValue = 0;
                                    // Example: read and write set, execute not set, give 0x01 +
                                    // 0x02 = 3. READING2 decodes these same bits.
                                    if (right.read) { rightValue += 0x01; }
                                    if (right.write) { rightValue += 0x02; }
                                    if (right.execute) { rightValue += 0x04; }
                                    rightObj.value = rightValue;
                                    rightObj.ValueIsValid = true;
                                    rightObj.type = "uint";
                                    Level2List1.ElementList.Add(rightObj.FriendlyName, rightObj);
                                }

                                // The server ID object and the rights list share the group's
                                // address. They differ only by their keys in Level1List.
                                ServerIdObj.FriendlyName = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2") + sIdGroup.index.ToString("X2");
                                SearchPath path_ServerIdObj = new SearchPath();
                                path_ServerIdObj.path3 = "0x81818160" + "FFFF";
                                path_ServerIdObj.path2 = "0x81818160" + role.index.ToString("X2") + "FF";
                                path_ServerIdObj.path1 = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2");
                                path_ServerIdObj.obisNr = "0x8181816401" + sIdGroup.index.ToString("X2");
                                ServerIdObj.path = path_ServerIdObj;
                                ServerIdObj.value = sIdGroup.serverId;
                                ServerIdObj.HasChildNodes = false;
                                ServerIdObj.ValueIsValid = true;
                                ServerIdObj.type = "data";

                                RightsObj.FriendlyName = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2") + sIdGroup.index.ToString("X2");
                                SearchPath path_RightsObj = new SearchPath();
                                path_RightsObj.path3 = "0x81818160" + "FFFF";
                                path_RightsObj.path2 = "0x81818160" + role.index.ToString("X2") + "FF";
                                path_RightsObj.path1 = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2");
                                path_RightsObj.obisNr = "0x8181816401" + sIdGroup.index.ToString("X2");
                                RightsObj.path = path_RightsObj;
                                RightsObj.value = Level2List1;
                                RightsObj.HasChildNodes = true;
                                RightsObj.ValueIsValid = true;

                                // The key order here, "procParVal" then "child_List", matches the
                                // keys READING2 reads back from a sequence value.
                                Level1List.ElementList.Add("procParVal", ServerIdObj);
                                Level1List.ElementList.Add("child_List", RightsObj);

                                Rest_Value.FriendlyName = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2") + sIdGroup.index.ToString("X2");
                                SearchPath path_Rest_Value = new SearchPath();
                                path_Rest_Value.path3 = "0x81818160" + "FFFF";
                                path_Rest_Value.path2 = "0x81818160" + role.index.ToString("X2") + "FF";
                                path_Rest_Value.path1 = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2") ;
                                path_Rest_Value.obisNr = "0x8181816401" + sIdGroup.index.ToString("X2");
                                Rest_Value.path = path_Rest_Value;
                                Rest_Value.value = Level1List;
                                // Marked as a sequence, so the server ID and rights list form one
                                // element in the request.
                                Rest_Value.IsSequence = true;
                                Rest_Value.HasChildNodes = true;
                                Rest_Value.ValueIsValid = true;

                                SIdGroupObjectList.Add(Rest_Value);
                            }
                        }
                    }
                }

                // The write search list must be built after SIdGroupObjectList is filled, since it
                // is derived from it.
                setWriteSearchList();
                XmlDocument doc = rg.Build_RightsWrite_Request(SIdGroupObjectList, UserRemoveObjectList, NewUserObjectList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out RequestTID_ref);

                Wizard.PrettyPrintXML(doc, Encoding.Unicode);
                return BuildWriteReqMj(doc, RequestTID_ref);
            }
            catch
            {
            }
            // Reached only when the try block threw.
            return null;
        }

        /// <summary>
        /// Builds the parser search list for the write reply from the group objects and the two
        /// user maps, and installs it in ParserObj.
        /// </summary>
        public void setWriteSearchList()
        {
            SearchList searchList = ParserObj.BuildWriteRightsSearchList(SIdGroupObjectList, UserRemoveList, NewUsersList);

            ParserObj.SetSearchList(searchList);
        }

        #endregion

        #endregion

        #region LOAD-XML

        /// <summary>
        /// Reads the XML template at filepath. For each template user it looks in the device-read
        /// Roles for the first user named MUC_ref.Username and makes sure that user has a group for
        /// the current device's server ID, marked changed. If the template user has a
        /// "PLACEHOLDER_METER_SERVERID" group, that group's rights are assigned to it. StatusRights
        /// becomes WritingRights only if such a group was found, otherwise Error. A
        /// RIGHTS_CTRL_INTERN is then always posted.
        /// </summary>
        public void LoadData(String filepath)
        {
            // Becomes true as soon as any template user supplies a "PLACEHOLDER_METER_SERVERID"
            // group and a matching device user exists. An exception later in the try keeps
            // whatever value it had reached.
            bool saveFineGrade = false;

            try
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreComments = true;
                // Comments are skipped so that ChildNodes and attribute lookups below see only
                // elements and text.
                using (XmlReader reader = XmlReader.Create(filepath, settings))
                {
                    System.Xml.XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(reader);

                    // Every "Role" element anywhere in the document is visited, however deep.
                    XmlNodeList Roles_xmlNodeList = xmldoc.GetElementsByTagName("Role");

                    if (Roles_xmlNodeList != null)
                    {
                        AccessUserRightRoles tmpRoles = new AccessUserRightRoles();
                        foreach (XmlNode Role_xmlNode in Roles_xmlNodeList)
                        {
                            // The role name is taken from the first attribute, whatever that
                            // attribute is called. A Role with no attributes throws, ending the
                            // whole load through the catch below.
                            string index = Role_xmlNode.Attributes[0].Value.ToString();
                            AccessRole role = null;
                            switch (index)
                            {
                                case "guests":
                                    role = tmpRoles.Gastzugang;
                                    break;
                                case "users":
                                    role = tmpRoles.Endanwender;
                                    break;
                                case "mucoperators":
                                    role = tmpRoles.MucBetreiber;
                                    break;
                                case "mpoperators":
                                    role = tmpRoles.MessStellenbetreiber;
                                    break;
                                case "metcontractors":
                                    role = tmpRoles.Gastzugang;
                                    break;
                                case "distributors":
                                    role = tmpRoles.Lieferenten;
                                    break;
                                case "reserved":
                                    role = tmpRoles.Reserved;
                                    break;
                                case "manufactors":
                                    role = tmpRoles.Hersteller;
                                    break;
                                case "PLACEHOLDER_RIGHTS_ROLE_TYPE":
                                    role = tmpRoles.Reserved;
                                    break;
                                default:
                                    break;
                            }

                            // GetElementsByTagName on the role element also finds User elements
                            // nested deeper inside it.
                            XmlNodeList User_xmlNodeList = ((XmlElement)Role_xmlNode).GetElementsByTagName("User");
                            foreach (XmlNode User_xmlNode in User_xmlNodeList)
                            {

                                // userMethode and passwordMethode are never filled from the XML,
                                // so they stay empty.
                                string userName = "";
                                string userMethode = "";
                                string passOrHash = "";
                                string passwordMethode = "";
                                XmlNodeList UserName_xmlNodeList = ((XmlElement)User_xmlNode).GetElementsByTagName("UserAccess");
                                if (UserName_xmlNodeList.Count > 0)
                                {
                                    XmlNode UserName_xmlNode = UserName_xmlNodeList[0]; //there is only one Access for each User element

                                    foreach (XmlNode Element in UserName_xmlNode.ChildNodes)
                                    {
                                        switch (Element.Name)
                                        {
                                            case "Name":
                                                // Placeholder names and passwords are replaced by
                                                // the credentials of the current MUC connection; any
                                                // other text is taken as written.
                                                if (Element.InnerText == "PLACEHOLDER_RIGHTS_USERACCESS_NAME")
                                                {
                                                    userName = MUC_ref.Username;
                                                }
                                                else
                                                {
                                                    userName = Element.InnerText;
                                                }
                                                break;
                                            case "Password":
                                                if (Element.InnerText == "PLACEHOLDER_RIGHTS_USERACCESS_PASS")
                                                {
                                                    passOrHash = MUC_ref.Password;
                                                }
                                                else
                                                {
                                                    passOrHash = Element.InnerText;
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }

                                // A user object is built from the template for each User element.
                                // Its access groups are read below.
                                AccessUser user = new AccessUser();
                                user.Username = userName;
                                user.Usermethod = userMethode;
                                user.Password = passOrHash;
                                user.Passmethod = passwordMethode;

                                string serverId = "";
                                XmlNodeList User_SIdGroup_xmlNodeList = ((XmlElement)User_xmlNode).GetElementsByTagName("SIdGroup");
                                if (User_SIdGroup_xmlNodeList.Count > 0)
                                {
                                    foreach (XmlNode User_SIdGroup_xmlNode in User_SIdGroup_xmlNodeList)
                                    {
                                        AccessSIdGroup sIdGroup = new AccessSIdGroup();

                                        // The group key is the first attribute's value, for
                                        // example "PLACEHOLDER_METER_SERVERID". A second group
                                        // with the same value throws on Add.
                                        serverId = User_SIdGroup_xmlNode.Attributes[0].Value.ToString();
                                        sIdGroup.serverId = serverId;

                                        XmlNodeList Grant_xmlNodeList = ((XmlElement)User_SIdGroup_xmlNode).GetElementsByTagName("Grant");
                                        foreach (XmlNode Grant in Grant_xmlNodeList)
                                        {
                                            string obis = Grant.InnerText;
                                            AccesRight Right = new AccesRight();
                                            Right.obisId = Grant.Attributes[0].Value.ToString();
                                            // The grant text is checked by substring. Example:
                                            // "read write" sets read and write and leaves execute
                                            // false. The obis id comes from the Grant's first
                                            // attribute.
                                            Right.read = obis.Contains("read");
                                            Right.write = obis.Contains("write");
                                            Right.execute = obis.Contains("execute");
                                            Right.changed = true;
                                            sIdGroup.Rights.Add(Right.obisId, Right);
                                        }
                                        sIdGroup.changed = true;
                                        user.SIdGroups.Add(serverId, sIdGroup);
                                    }
                                }

                                // When Roles is null, for example after a failed read, nothing is
                                // merged and saveFineGrade stays false unless set earlier.
                                if (Roles != null)
                                {
                                    bool foundSIdGroup = false;
                                    foreach (AccessRole tmp_Role in Roles)
                                    {
                                        foreach (AccessUser tmp_User in tmp_Role.Users.Values)
                                        {
                                            // Only the first user found with this name, in the
                                            // order roles and users are enumerated, is updated.
                                            // The two breaks below stop the search after it.
                                            if (tmp_User.Username == MUC_ref.Username)
                                            {
                                                AccessSIdGroup newSIdGroup;
                                                // The group is looked up by the current device's
                                                // server ID as given, without the 0x conversion used
                                                // in initUserroles. If missing, it is created as new
                                                // with the lowest free index.
                                                if (!tmp_User.SIdGroups.TryGetValue(CommonTemplateProperties.CurrentDevice.ServerId, out newSIdGroup))
                                                {
                                                    newSIdGroup = new AccessSIdGroup();
                                                    newSIdGroup.isNew = true;
                                                    newSIdGroup.serverId = CommonTemplateProperties.CurrentDevice.ServerId;
                                                    newSIdGroup.index = generateSIdGroup_Index(tmp_User);
                                                    tmp_User.SIdGroups.Add(newSIdGroup.serverId, newSIdGroup);
                                                }

                                                if (newSIdGroup != null)
                                                {
                                                    newSIdGroup.changed = true;
                                                    AccessSIdGroup tmpAccess;
                                                    // The template's placeholder group supplies the
                                                    // rights for the real device ID. A template without
                                                    // it still marks the group changed but leaves
                                                    // saveFineGrade unchanged.
                                                    if (user.SIdGroups.TryGetValue("PLACEHOLDER_METER_SERVERID", out tmpAccess))
                                                    {
                                                        newSIdGroup.Rights = tmpAccess.Rights;
                                                        saveFineGrade = true;
                                                    }
                                                    foundSIdGroup = true;
                                                }
                                            }

                                            if (foundSIdGroup)
                                            {
                                                break;
                                            }
                                        }
                                        if (foundSIdGroup)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        saveFineGrade = false;
                    }
                }
            }
            catch
            {
            }

            // Without a merged placeholder group there is nothing to write, so the workflow goes
            // to Error instead of WritingRights.
            if (saveFineGrade)
            {
                StatusRights = eStatusRights.WritingRights;
            }
            else
            {
                StatusRights = eStatusRights.Error;
            }

            {
                // Always posted, even after an exception, so the state machine carries on with
                // whichever step was chosen.
                Msg msg = new Msg(eCommandID.RIGHTS_CTRL_INTERN);
                context.Process(msg, 10);
            }
        }
        #endregion

        #region PROCESS
        /// <summary>
        /// Returns false only for command ids this state does not handle. Every handled id, and an
        /// exception, returns true. A set PAUSE flag hands over to CtrlStateStart before any
        /// message is looked at.
        /// </summary>
        public override bool Process(Msg msg)
        {
            bool restart = true;
            // Pause-Statemachine handler
            if (CommonTemplateProperties.PAUSE == true)
            {
                // A pause ends this state at once: a new CtrlStateStart receives RIGHTS_CTRL_EXIT.
                Msg tmpMsg = new Msg(eCommandID.RIGHTS_CTRL_EXIT);
                context.CurrentState = new CtrlStateStart(TW_REF);
                context.Process(tmpMsg);
                return restart;
            }

            try
            {
                switch (msg.CommandID)
                {
                    case eCommandID.RIGHTS_CTRL_TIMEOUT:
                    case eCommandID.MISCS_CTRL_TIMEOUT:
                        // Both the rights timer and the 25 000 timer armed at each
                        // RIGHTS_CTRL_INTERN arrive here. Only the first one in this state is
                        // acted on.
                        if (timeoutOccored)
                        {
                            //dont process multiple time out events in this state
                        }
                        else
                        {
                            timeoutOccored = true;
                            // Asks for the SML parser to be renewed. The device is marked Timeout,
                            // "TIMEOUT RIGHTS" is logged to the access file, and control passes to
                            // CtrlStateStart.
                            CommonResources.RENEW_SML_PARSER = true;

                            CommonTemplateProperties.CurrentDevice.StateRights = CommonData.Device.eStatus.Timeout;
                            TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.Timeout);
                            addStatusToFile(CommonTemplateProperties.CurrentDevice, "TIMEOUT RIGHTS", CommonTemplateProperties.AccessFilepath);
                            
                            Msg tmpMsg = new Msg(eCommandID.RIGHTS_CTRL_RES);
                            context.CurrentState = new CtrlStateStart(TW_REF);
                            context.Process(tmpMsg);
                        }
                        break;


                    case eCommandID.RIGHTS_CTRL_INTERN:
                        // Armed first on every internal step. The ReadingRights and WritingRights
                        // branches then re-arm it with their own values.
                        watchdog.EnableWatchdog(WatchdogTimerValue_Miscs); // watchdog enable

                        TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnRights);
                        // Each branch either sends a request and waits for DevCtrl_Res, or sets
                        // the next StatusRights and posts another RIGHTS_CTRL_INTERN with the
                        // argument 10.
                        switch (StatusRights)
                        {
                            case eStatusRights.Idle:
                                // Roles and SkipNextReading are static. A new instance starting in
                                // Idle can therefore reuse the tree from an earlier pass and skip
                                // both reads.
                                if (SkipNextReading&&Roles!=null)
                                {
                                    StatusRights = eStatusRights.SettingRights;
                                    Msg tmpMsg = new Msg(eCommandID.RIGHTS_CTRL_INTERN);
                                    context.Process(tmpMsg, 10);
                                    break;
                                }
                                // Otherwise the cached tree is dropped so the READING reply builds
                                // it from scratch.
                                SkipNextReading = false;
                                Roles = null;
                                StatusRights = eStatusRights.ReadingRights;

                                Msg statusMsg = new Msg(eCommandID.RIGHTS_CTRL_INTERN);
                                context.Process(statusMsg, 10);
                                break;
                            // Marks the device NotOK (if one is current) and logs "RIGHTS ERROR"
                            // to the access file. Control then moves to CtrlStateStart.
                            case eStatusRights.Error:
                                StatusRights = eStatusRights.Error;


                                if (CommonTemplateProperties.CurrentDevice != null)
                                {
                                    CommonTemplateProperties.CurrentDevice.StateRights = CommonData.Device.eStatus.NotOK;
                                    addStatusToFile(CommonTemplateProperties.CurrentDevice, "RIGHTS ERROR", CommonTemplateProperties.AccessFilepath);
                                }
                                TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnRights);
                                TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.NotOK);

                                // The new state receives RIGHTS_CTRL_INTERN immediately through
                                // context.Process without the extra argument.
                                Msg tmpMsg2 = new Msg(eCommandID.RIGHTS_CTRL_INTERN);
                                context.CurrentState = new CtrlStateStart(TW_REF);
                                context.Process(tmpMsg2);
                                break;
                            case eStatusRights.ReadingRights:
                                // Re-arms with the reading timer before sending the first read.
                                watchdog.EnableWatchdog(WatchdogTimerValue_Reading);
                                RIGHTS_read();
                                break;
                            case eStatusRights.SettingRights:
                                // LoadData sets the next StatusRights itself and posts the
                                // follow-up message.
                                LoadData(CommonTemplateProperties.XMLTemplateFilepath);
                                break;
                            case eStatusRights.WritingRights:
                                // The write job uses the writing timer and, unlike the reads, sets
                                // a connection-lost behaviour.
                                watchdog.EnableWatchdog(WatchdogTimerValue_Writing);
                                Msg WriteMsg = new Msg(eCommandID.DEV_CTRL_REQ);
                                WriteMsg.userCtrlPage = TW_REF;

                                DeviceJob WriteDevJob = new DeviceJob(pageID + "W", "W", TW_REF);
                                WriteDevJob.SML_File_Delay = SML_File_Delay;
                                WriteDevJob.Cacheable_Res = false;
                                WriteDevJob.Cacheable_Req = false;
                                WriteDevJob.RootMsgReference = WriteMsg;
                                WriteDevJob.OwnerReference = this;
                                WriteDevJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.Progress0Percent;

                                // A null MsgJob means getWriteReqMj threw. No request is sent and
                                // the workflow turns to Error.
                                MsgJob mj2 = getWriteReqMj();
                                if (mj2 != null)
                                {
                                    // The write uses the globally current read source, while both
                                    // reads use FILE.
                                    mj2.ReadSource = CommonResources.CurrentReadSource;
                                    WriteDevJob.addMsgJob(mj2);
                                    WriteMsg.deviceJob = WriteDevJob;

                                    // Cleared before sending, so only a confirmed write
                                    // (SkipNextReading set true in the WRITING branch) lets a
                                    // later Idle skip the reads.
                                    SkipNextReading = false;
                                    State = eResponseState.WRITING;
                                    onUCtrlPageToWizard(WriteMsg);
                                }
                                else
                                {
                                    StatusRights = eStatusRights.Error;

                                    Msg statusMsg2 = new Msg(eCommandID.RIGHTS_CTRL_INTERN);
                                    context.Process(statusMsg2, 10);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    case eCommandID.DevCtrl_Res:
                        // The reply carries the DeviceJob that sent the request. Each of its
                        // handled MsgJobs is parsed according to the current State.
                        DeviceJob devJob = (DeviceJob)msg.deviceJob;

                        // Resets the job's internal cursor so the loop below starts from its first
                        // handled MsgJob.
                        devJob.resetSeeking_NextHandledIMsgJob();
                        MsgJob mj;

                        bool startNextState = false;
                        // startNextState is set by a completed read. It is acted on once, after
                        // all handled jobs have been processed.
                        while ((mj = devJob.getNextHandledMsgJob()) != null)
                        {
                            Wizard.PrettyPrintXML(mj.XSmlResDoc, Encoding.Unicode);
                            switch (State)
                            {
                                case eResponseState.READING:
                                    watchdog.EnableWatchdog(WatchdogTimerValue_Reading);
                                    try
                                    {
                                        bool parseSuccessfull = false;
                                        // The TIDs stored when the request was built are used to
                                        // match the reply. A failed parse leaves everything
                                        // unchanged and posts no follow-up from here.
                                        parseSuccessfull = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);
                                        if (parseSuccessfull)
                                        {
                                            bool status_tag_Sensoren_Root_found = false;

                                            // Each child of the list root holds a list of devices.
                                            // Each device holds its server ID under the key
                                            // "0x8181C78204FF". A missing key or a non-list value
                                            // throws, and the catch at the end of this case ends
                                            // handling of this reply.
                                            DeviceList_serverIDs = new List<string>();
                                            {
                                                ObisObj devicesRoot = ParserObj.result.TryGetObisObj("SichtbareSensoren_Root");

                                                if ((devicesRoot!=null)&&(devicesRoot.ValueIsValid) && (devicesRoot.value is ObisList))
                                                {
                                                        foreach (ObisObj o in ((ObisList)devicesRoot.value).ElementList.Values)
                                                        {
                                                            if (o.value != null)
                                                            {
                                                                foreach (ObisObj d in ((ObisList)o.value).ElementList.Values)
                                                                {
                                                                    string p = ((ObisList)d.value).ElementList["0x8181C78204FF"].value.ToString();

                                                                    if (!DeviceList_serverIDs.Contains(p))
                                                                    {
                                                                        DeviceList_serverIDs.Add(p);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                }
                                            }

                                            // Server IDs from the second list go into both lists,
                                            // so DeviceList_serverIDs ends up as the union of the
                                            // two roots without repeats.
                                            ActiveDeviceList_serverIDs = new List<string>();
                                            {
                                                ObisObj devicesRoot = ParserObj.result.TryGetObisObj("AktiveSensoren_Root");

                                                if ((devicesRoot!=null)&&(devicesRoot.ValueIsValid) && (devicesRoot.value is ObisList))
                                                {
                                                        foreach (ObisObj o in ((ObisList)devicesRoot.value).ElementList.Values)
                                                        {
                                                            if (o.value != null)
                                                            {
                                                                foreach (ObisObj d in ((ObisList)o.value).ElementList.Values)
                                                                {
                                                                    string p = ((ObisList)d.value).ElementList["0x8181C78204FF"].value.ToString();
                                                                    if (!DeviceList_serverIDs.Contains(p))
                                                                    {
                                                                        DeviceList_serverIDs.Add(p);
                                                                    }
                                                                    if (!ActiveDeviceList_serverIDs.Contains(p))
                                                                    {
                                                                        ActiveDeviceList_serverIDs.Add(p);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                }
                                            }

                                            List<AccessUser> duplicateUsers = new List<AccessUser>();
                                            // Roles is replaced before parsing. A failure inside
                                            // the inner try leaves a partly filled tree.
                                            Roles = new AccessUserRightRoles();
                                            try
                                            {
                                                ObisObj benutzerRechteRoot = ParserObj.result.TryGetObisObj("Benutzerrechte_Root");

                                                if ((benutzerRechteRoot!=null)&&(benutzerRechteRoot.ValueIsValid) && (benutzerRechteRoot.value is ObisList))
                                                {
                                                        foreach (ObisObj o in ((ObisList)benutzerRechteRoot.value).ElementList.Values)
                                                        {
                                                            AccessRole role = null;
                                                            // The role is chosen by the exact obisNr of each
                                                            // child of the user-rights root. Children with any
                                                            // other obisNr are skipped with their users.
                                                            switch (o.path.obisNr)
                                                            {
                                                                case "0x8181816001FF":
                                                                    role = Roles.Gastzugang;
                                                                    break;
                                                                case "0x8181816002FF":
                                                                    role = Roles.Endanwender;
                                                                    break;
                                                                case "0x8181816003FF":
                                                                    role = Roles.MucBetreiber;
                                                                    break;
                                                                case "0x8181816004FF":
                                                                    role = Roles.MessStellenbetreiber;
                                                                    break;
                                                                case "0x8181816005FF":
                                                                    role = Roles.MessDienstleiter;
                                                                    break;
                                                                case "0x8181816006FF":
                                                                    role = Roles.Lieferenten;
                                                                    break;
                                                                case "0x8181816007FF":
                                                                    role = Roles.Reserved;
                                                                    break;
                                                                case "0x8181816008FF":
                                                                    role = Roles.Hersteller;
                                                                    break;
                                                                default:
                                                                    break;
                                                            }

                                                            // o.value is cast to ObisList here. Any other value
                                                            // type throws into the inner catch and stops the
                                                            // rest of the tree walk.
                                                            if ((role != null)&&(o.value!=null))
                                                            {
                                                                foreach (ObisObj oo in ((ObisList)o.value).ElementList.Values)
                                                                {
                                                                    // Example: obisNr "0x818181600203" loses its prefix
                                                                    // to become "0203", and characters 2 and 3, "03",
                                                                    // give user index 3.
                                                                    int userIndex = Converter.HexStringToSInt(oo.path.obisNr.Replace("0x81818160", "").Substring(2,2));
                                                                    string username = "";
                                                                    try
                                                                    {
                                                                        // The username is stored as a hex string and turned
                                                                        // into text. If that fails the username stays empty
                                                                        // and the entry is skipped.
                                                                        string usernameHexstr = ((ObisObj)((ObisList)oo.value).ElementList["0x81818161FFFF"]).value.ToString();
                                                                        username = Converter.HexStr2OctetStr(usernameHexstr);
                                                                    }
                                                                    catch
                                                                    { }

                                                                    // Users with an empty name are not added to the
                                                                    // tree.
                                                                    if (username != "")
                                                                    {
                                                                        AccessUser newUser = new AccessUser();
                                                                        newUser.index = userIndex;
                                                                        newUser.Username = username;
                                                                        newUser.accessRoleRef = role;

                                                                        // The first entry for a name wins. A later entry
                                                                        // with the same name in the same role only increases
                                                                        // the existing user's duplicateUsers count, and its
                                                                        // groups are not read.
                                                                        if (!role.Users.ContainsKey(username))
                                                                        {
                                                                            role.Users.Add(username, newUser);

                                                                            foreach (ObisObj entryObis in ((ObisList)oo.value).ElementList.Values)
                                                                            {
                                                                                // Only entries whose obisNr starts with the
                                                                                // 12-character group prefix are treated as access
                                                                                // groups. An obisNr shorter than 12 characters
                                                                                // throws into the inner catch.
                                                                                if (entryObis.path.obisNr.Substring(0, "0x8181816401".Length) == "0x8181816401")
                                                                                {
                                                                                    // Example: "0x818181640103" with the prefix removed
                                                                                    // gives "03", so group index 3.
                                                                                    int sIdGroupIndex = Converter.HexStringToSInt(entryObis.path.obisNr.Replace("0x8181816401", ""));
                                                                                    if (entryObis.value != null)
                                                                                    {
                                                                                        // A sequence entry keeps its server ID under
                                                                                        // "procParVal", the same layout getWriteReqMj
                                                                                        // produces. A plain entry holds the ID itself.
                                                                                        string sIdGroupServerId = (entryObis.IsSequence ? ((ObisList)entryObis.value).ElementList["procParVal"] : entryObis).value.ToString();

                                                                                        AccessSIdGroup sIdGroup = new AccessSIdGroup();
                                                                                        sIdGroup.isNew = true;
                                                                                        sIdGroup.index = sIdGroupIndex;
                                                                                        sIdGroup.serverId = sIdGroupServerId;
                                                                                        if (!newUser.SIdGroups.ContainsKey(sIdGroupServerId))
                                                                                        {
                                                                                            newUser.SIdGroups.Add(sIdGroupServerId, sIdGroup);
                                                                                        }

                                                                                        // At least one group with a value was found, so a
                                                                                        // second read for the rights is needed.
                                                                                        status_tag_Sensoren_Root_found = true;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // The new user object built above is discarded in
                                                                            // this branch.
                                                                            AccessUser existingUser;
                                                                            if (role.Users.TryGetValue(username, out existingUser))
                                                                            {
                                                                                existingUser.duplicateUsers++;
                                                                                duplicateUsers.Add(existingUser);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                }
                                            }
                                            catch
                                            { }

                                            // Without any group there are no rights to read. The
                                            // roles are completed with the MUC and device IDs and
                                            // the template step follows. The break leaves the
                                            // State switch and skips the second read.
                                            if (!status_tag_Sensoren_Root_found)
                                            {
                                                initUserroles();
                                                startNextState = true;
                                                break;
                                            }
                                            // Sends the second request. The loop then continues
                                            // with any other handled job, and State is now
                                            // READING2.
                                            RIGHTS_read2();
                                        }
                                    }
                                    catch
                                    {}
                                    break;

                                case eResponseState.READING2:
                                    watchdog.EnableWatchdog(WatchdogTimerValue_Reading);
                                    try
                                    {
                                        bool parseSuccessfull = false;
                                        // Each search-list entry that matched is one access group
                                        // sequence or value, addressed by role and user in path1.
                                        parseSuccessfull = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true);
                                        if (parseSuccessfull)
                                        {
                                            foreach(ObisObj x in ParserObj.result.searchList.Entry.Values)
                                            {
                                                // Example: path1 "0x818181600203" gives roleType
                                                // "02" = 2. Removing "0x8181816002" leaves "03", so
                                                // userIndex 3.
                                                int roleType = Converter.HexStringToSInt(x.path.path1.Replace("0x81818160", "").Substring(0, 2));
                                                int userIndex = Converter.HexStringToSInt(x.path.path1.Replace("0x81818160" + roleType.ToString("X2"), ""));
                                                string sIdGroupString = "";
                                                ObisObj child_List = null;
                                                ObisObj Param_ObisId_SIdGroupStringRepresentation = null;
                                                // Only a sequence carries a child_List of rights.
                                                // For a plain value sIdGroupString is still read,
                                                // but no rights are added.
                                                if (x.IsSequence)
                                                {
                                                    Param_ObisId_SIdGroupStringRepresentation = ((ObisList)x.value).ElementList["procParVal"];
                                                    child_List = ((ObisList)x.value).ElementList["child_List"];
                                                    sIdGroupString = Param_ObisId_SIdGroupStringRepresentation.value.ToString();
                                                }
                                                else
                                                {
                                                    sIdGroupString = x.value.ToString();
                                                }
                                                // Roles is indexed by the role number read from the
                                                // path. The user is then found by index, not by
                                                // name.
                                                AccessRole role = Roles[roleType];
                                                foreach (AccessUser user in role.Users.Values)
                                                {
                                                    if (user.index == userIndex)
                                                    {
                                                        if (child_List != null)
                                                        {
                                                            foreach (ObisObj right in ((ObisList)child_List.value).ElementList.Values)
                                                            {
                                                                AccesRight newRight = new AccesRight();
                                                                newRight.obisId = right.path.obisNr;
                                                                // Decodes the same bits getWriteReqMj encodes.
                                                                // Example: a value of 5 sets read and execute and
                                                                // leaves write false.
                                                                newRight.read = (int.Parse(right.value.ToString()) & 0x01) == 0x01;
                                                                newRight.write = (int.Parse(right.value.ToString()) & 0x02) == 0x02;
                                                                newRight.execute = (int.Parse(right.value.ToString()) & 0x04) == 0x04;
                                                                // The group must already exist under this server ID
                                                                // from the READING pass. Otherwise the indexer
                                                                // throws and the catch ends this reply without
                                                                // setting startNextState. isNew turns false once any
                                                                // right is added, so a later write sends a removal
                                                                // object for it first.
                                                                if (!user.SIdGroups[sIdGroupString].Rights.ContainsKey(newRight.obisId))
                                                                {
                                                                    user.SIdGroups[sIdGroupString].Rights.Add(newRight.obisId, newRight);
                                                                    user.SIdGroups[sIdGroupString].isNew = false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // Completes every user's groups with the MUC and
                                            // device IDs before the template step.
                                            initUserroles();
                                            startNextState = true;
                                        }
                                    }
                                    catch
                                    { }
                                    break;

                                case eResponseState.WRITING:
                                    watchdog.EnableWatchdog(WatchdogTimerValue_Writing);
                                    bool parseSuccessfull1 = false;
                                    // Unlike the read branches, this parse call passes no third
                                    // argument.
                                    parseSuccessfull1 = ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref);
                                    if (parseSuccessfull1)
                                    {
                                        // Both user maps are emptied once the write reply parses,
                                        // whatever CheckWriteResponse then decides.
                                        NewUsersList.Clear();
                                        UserRemoveList.Clear();

                                        // The page checks the parsed reply. Only then are the
                                        // written groups treated as stored.
                                        bool res = TW_REF.CheckWriteResponse(ParserObj);
                                        if (res)
                                        {
                                            try
                                            {

                                                foreach (AccessRole role in Roles)
                                                {
                                                    foreach (AccessUser user in role.Users.Values)
                                                    {
                                                        foreach (AccessSIdGroup sIdGroup in user.SIdGroups.Values)
                                                        {
                                                            // Only groups for the current device's server ID are
                                                            // cleared. Changed groups for other IDs stay marked
                                                            // and are written again on the next write.
                                                            if (sIdGroup.serverId == CommonTemplateProperties.CurrentDevice.ServerId)
                                                            {
                                                                sIdGroup.changed = false;
                                                            }
                                                        }
                                                    }
                                                }
                                                // Lets the next pass reuse the static Roles tree
                                                // without reading the device again. It is not
                                                // reached if clearing the flags threw.
                                                SkipNextReading = true;
                                            }
                                            catch
                                            {
                                            }
                                            if (CommonTemplateProperties.CurrentDevice != null)
                                            {
                                                CommonTemplateProperties.CurrentDevice.StateRights = Device.eStatus.OK;
                                                TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnRights);
                                            }

                                            // After a confirmed write, control returns to
                                            // CtrlStateStart with RIGHTS_CTRL_INTERN.
                                            Msg tmpMsg = new Msg(eCommandID.RIGHTS_CTRL_INTERN);
                                            context.CurrentState = new CtrlStateStart(TW_REF);
                                            context.Process(tmpMsg);

                                        }
                                        else
                                        {
                                            // A rejected write forces the next pass to read the
                                            // device again, and this pass continues through the
                                            // Error step.
                                            SkipNextReading = false;
                                            if (CommonTemplateProperties.CurrentDevice != null)
                                            {
                                                CommonTemplateProperties.CurrentDevice.StateRights = Device.eStatus.NotOK;
                                                TW_REF.SetCurrentDevStatus(CommonTemplateProperties.CurrentDevice, Device.eStatus.WorkingOnRights);
                                            }

                                            // The Error branch then logs the failure and leaves
                                            // for CtrlStateStart.
                                            StatusRights = eStatusRights.Error;
                                            Msg statusMsg2 = new Msg(eCommandID.RIGHTS_CTRL_INTERN);
                                            context.Process(statusMsg2, 10);
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }

                        // Reached after a completed first or second read. SkipNextReading is set
                        // so that a later Idle in a new instance can go straight to SettingRights
                        // with the tree just read.
                        if (startNextState)
                        {
                            SkipNextReading = true;
                            StatusRights = eStatusRights.SettingRights;
                            Msg statusMsg2 = new Msg(eCommandID.RIGHTS_CTRL_INTERN);
                            context.Process(statusMsg2, 10);
                        }

                        break;

                    // Handled as a known command with no action, so Process still returns true.
                    case eCommandID.Timeout_SmlLogin:
                        break;
                    default:
                        // Any other command is left unhandled, and false is returned to the
                        // caller.
                        restart = false;
                        break;
                }
            }
            catch
            {
                // Any exception not caught inside a branch switches to Error. The posted message
                // then marks the device NotOK and leaves the state.
                StatusRights = eStatusRights.Error;
                Msg statusMsg2 = new Msg(eCommandID.RIGHTS_CTRL_INTERN);
                context.Process(statusMsg2, 10);
            }
            return restart;
        }

        #endregion
        
    }
}
