/*
 * Reads a device's user rights in two requests, shows them in a grid where only the read, write
 * and execute boxes can be edited, and writes back the groups whose boxes were changed. A read
 * runs as RIGHTS_read, then RIGHTS_read2 once step 1 has filled Roles; OnRead routes each answer
 * by the step field to ReadUsers or ReadRights. Roles is the single model that the grid rows, the
 * write request and SaveData all work from, and each row's Tag points straight at its group and
 * right objects. The changed and isNew flags on each group decide whether it is re-read, cleared
 * or written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;

namespace MUCcontrol
{
    /// <summary>
    /// The device's user rights: step 1 reads the roles with their users and each user's server ID
    /// groups (RequestGenerator.Build_Rights_Request, with the visible and active devices), step 2
    /// the rights of every group (Build_RightsUser_Request). The rights are shown one line per
    /// role, user, server ID and OBIS number; the changed groups are written with
    /// Build_RightsWrite_Request. In the collector wizard the page shows only the chosen meter
    /// (setServerIdFilter) and the connected user (setToCurrentUser). The rights a group may hold
    /// and their names come from AccessRightTrees.
    /// </summary>
    public partial class UC_Rights : UC_DevicePage
    {
        /// <summary>
        /// Raised with 1 after the users are read and with 2 after the rights are shown, including
        /// when step 2 had nothing to request.
        /// </summary>
        public delegate void OnReadComplete_Delegate(int step);
        public event OnReadComplete_Delegate OnReadComplete;
        /// <summary>
        /// Raised after every write answer, whether or not it succeeded.
        /// </summary>
        public delegate void OnWriteComplete_Delegate();
        public event OnWriteComplete_Delegate OnWriteComplete;

        /// <summary>
        /// Key of the child that holds a user's name under each user node in step 1's answer.
        /// </summary>
        private const string OBIS_UserName = "0x81818161FFFF";
        /// <summary>
        /// Key of a device entry's server ID, matched either as a child of the entry or as the
        /// entry itself.
        /// </summary>
        private const string OBIS_Device_ServerID = "0x8181C78204FF";
        /// <summary>
        /// Replaced by each step 1 read and by LoadData, so grid row tags left from before a
        /// replacement point at objects that are no longer in the model.
        /// </summary>
        private AccessUserRightRoles Roles = new AccessUserRightRoles();
        private List<string> DeviceList_serverIDs = new List<string>();
        /// <summary>
        /// Set by setSearchList and read by OnRead to decide which answer has arrived.
        /// </summary>
        private int step;
        /// <summary>
        /// Null or a server ID already normalized by get0xHexNumber, so ShowRights can compare it
        /// case-insensitively with normalized group IDs.
        /// </summary>
        private string serverIdFilter;
        private bool currentUserOnly;
        private readonly bool partOfWizard;
        /// <summary>
        /// True while ShowRights fills the grid, so the CellValueChanged events raised by Rows.Add
        /// do not mark rights as changed.
        /// </summary>
        private bool showing;
        /// <summary>
        /// Created on first use by Tree with the firmware current at that moment and kept
        /// afterwards.
        /// </summary>
        private AccessRightTrees trees;

        public UC_Rights(string pageID, MUC_Device muc, bool partOfWizard) : base(pageID, muc)
        {
            this.partOfWizard = partOfWizard;
            InitializeComponent();
            dataGridViewRights.Columns.Add("Role", "Role");
            dataGridViewRights.Columns.Add("User", "User");
            dataGridViewRights.Columns.Add("ServerId", "Server ID");
            dataGridViewRights.Columns.Add("Obis", "OBIS");
            dataGridViewRights.Columns.Add("Name", "Name");
            foreach (string name in new string[] { "Read", "Write", "Execute" })
                dataGridViewRights.Columns.Add(new DataGridViewCheckBoxColumn() { Name = name, HeaderText = name });
            // Only the three check box columns (indexes 5 to 7) stay editable;
            // dataGridViewRights_CellValueChanged relies on this order.
            for (int i = 0; i < 5; i++) dataGridViewRights.Columns[i].ReadOnly = true;
            dataGridViewRights.CellValueChanged += new DataGridViewCellEventHandler(dataGridViewRights_CellValueChanged);
            // A check box cell stays dirty until it loses focus; committing on the dirty state
            // raises CellValueChanged as soon as the box is clicked.
            dataGridViewRights.CurrentCellDirtyStateChanged += delegate { if (dataGridViewRights.IsCurrentCellDirty) dataGridViewRights.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            // in the collector wizard the wizard's own button writes
            if (partOfWizard) buttonApply.Visible = false;
            else registerApplyContol(buttonApply);
            OnUCtrlLoaded();
        }

        #region read
        /// <summary>
        /// Step 1; the answer reaches OnRead, which fills Roles and raises OnReadComplete(1).
        /// </summary>
        public void RIGHTS_read()
        {
            setSearchList(1);
            SendMsgJob(getReqMj(1), false, eReadSource.MUC);
        }

        /// <summary>
        /// Step 2 needs Roles from step 1, because its search list and request are built from the
        /// groups stored there.
        /// </summary>
        public void RIGHTS_read2()
        {
            setSearchList(2);
            if (ParserObj.result.searchList.Entry.Count == 0)
            {
                // no user holds a group: there are no rights to read
                ShowRights();
                // Signals completion just as OnRead would, so a caller waiting for step 2 is
                // notified even though no request was sent.
                if (OnReadComplete != null) OnReadComplete(2);
                return;
            }
            SendMsgJob(getReqMj(2), false, eReadSource.MUC);
        }

        /// <summary>
        /// Reads again unless a job of the page is still running.
        /// </summary>
        public override void refresh()
        {
            // Skips the read while a job is still waiting, so a second request cannot overwrite
            // the search list and TIDs of the running one.
            if (Status != eState.WAITING)
            {
                base.refresh();
                RIGHTS_read();
            }
        }

        /// <summary>
        /// The request of a step: 1 roles, users and devices, 2 the rights of each user's groups.
        /// </summary>
        public MsgJob getReqMj(int step)
        {
            RequestGenerator rg = new RequestGenerator();
            TID_List tids;
            // Any step other than 1 builds the step 2 request from the current Roles.
            XmlDocument doc = step == 1 ? rg.Build_Rights_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids)
                                        : rg.Build_RightsUser_Request(Roles, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
            // The TIDs are also kept on the page and are replaced by the next read or write
            // request.
            RequestTID_ref = tids;
            return BuildReqMj(doc, tids);
        }

        /// <summary>
        /// The values the answer of a step is looked up by: step 2 by role, user and group, named
        /// as Build_RightsUser_Request names them.
        /// </summary>
        public void setSearchList(int step)
        {
            this.step = step;
            // Each read search list clears the write mode that setWriteSearchList may have left
            // set.
            writing = false;
            SearchList sl = new SearchList();
            if (step == 1)
            {
                foreach (string name in new string[] { "SichtbareSensoren_Root", "AktiveSensoren_Root", "Benutzerrechte_Root" })
                {
                    SearchPath path;
                    // A root missing from PathList gets an empty SearchPath instead of failing.
                    sl.Entry[name] = new ObisObj() { FriendlyName = name, path = PathList.Path.TryGetValue(name, out path) ? path : new SearchPath() };
                }
            }
            else
            {
                foreach (AccessRole role in Roles)
                    foreach (AccessUser user in role.Users.Values)
                        foreach (AccessSIdGroup group in user.SIdGroups.Values)
                        {
                            // A new group is not on the device yet, so no answer is expected for
                            // it.
                            if (group.isNew) continue;
                            SearchPath path = GroupPath(role, user, group);
                            // ReadRights looks the answer up under this same "path1;obisNr" key.
                            string name = path.path1 + ";" + path.obisNr;
                            sl.Entry[name] = new ObisObj() { FriendlyName = name, path = path };
                        }
            }
            ParserObj.SetSearchList(sl);
        }

        /// <summary>
        /// The indexes become two uppercase hex digits; for role 1, user 2 and group 3 it gives
        /// obisNr 0x818181640103, path1 0x818181600102, path2 0x8181816001FF and path3
        /// 0x81818160FFFF.
        /// </summary>
        private static SearchPath GroupPath(AccessRole role, AccessUser user, AccessSIdGroup group)
        {
            SearchPath path = new SearchPath("0x8181816401" + group.index.ToString("X2"));
            path.path1 = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2");
            path.path2 = "0x81818160" + role.index.ToString("X2") + "FF";
            path.path3 = "0x81818160FFFF";
            return path;
        }

        protected override void OnRead(bool ok)
        {
            // The step field decides which parser runs, so setSearchList must have been called for
            // the request that is answering.
            if (step == 1)
            {
                ReadUsers();
                if (OnReadComplete != null) OnReadComplete(1);
            }
            else
            {
                ReadRights();
                ShowRights();
                if (OnReadComplete != null) OnReadComplete(2);
            }
        }

        /// <summary>
        /// Step 1's answer: the devices, and per role its users with their server ID groups.
        /// </summary>
        private void ReadUsers()
        {
            DeviceList_serverIDs.Clear();
            foreach (string root in new string[] { "SichtbareSensoren_Root", "AktiveSensoren_Root" })
                foreach (ObisObj device in Children(ParserObj.result.TryGetObisObj(root)))
                    foreach (ObisObj entry in Children(device))
                    {
                        // A device's server ID is either a child of the entry or the entry itself.
                        ObisObj id = Child(entry, OBIS_Device_ServerID) ?? (entry.path != null && entry.path.obisNr == OBIS_Device_ServerID ? entry : null);
                        // An ID listed under both roots is kept once.
                        if (id != null && id.value != null && !DeviceList_serverIDs.Contains(id.value.ToString())) DeviceList_serverIDs.Add(id.value.ToString());
                    }
            Roles = new AccessUserRightRoles();
            foreach (ObisObj roleObj in Children(ParserObj.result.TryGetObisObj("Benutzerrechte_Root")))
            {
                // Normalizes to uppercase hex with a lowercase prefix; 14 characters means "0x"
                // plus 12 digits, and characters 10 and 11 are the role index, so 0x8181816001FF
                // gives role 1.
                string obis = roleObj.path.obisNr.ToUpper().Replace("0X", "0x");
                if (!obis.StartsWith("0x81818160") || obis.Length != 14) continue;
                AccessRole role = Roles[Converter.HexStringToSInt(obis.Substring(10, 2))];
                // The code skips role indexes for which Roles returns null.
                if (role == null) continue;
                foreach (ObisObj userObj in Children(roleObj))
                {
                    ObisObj nameObj = Child(userObj, OBIS_UserName);
                    if (nameObj == null || nameObj.value == null) continue;
                    AccessUser user = new AccessUser();
                    // Characters 12 and 13 of the user's OBIS number are its index, so
                    // 0x818181600102 gives user 2.
                    user.index = Converter.HexStringToSInt(userObj.path.obisNr.Substring(12, 2));
                    string name = nameObj.value.ToString();
                    // A name sent as "0x" hex is converted to text; if the conversion returns
                    // null, the raw value is kept.
                    user.Username = name.StartsWith("0x") ? Converter.HexStr2OctetStr(name.Substring(2)) ?? name : name;
                    user.accessRoleRef = role;
                    // A user with an empty name is dropped, and for a name repeated within a role
                    // the first one read wins.
                    if (user.Username == "" || role.Users.ContainsKey(user.Username)) continue;
                    role.Users.Add(user.Username, user);
                    foreach (ObisObj groupObj in Children(userObj))
                    {
                        string gObis = groupObj.path.obisNr.ToUpper().Replace("0X", "0x");
                        // Only children with the group prefix and a value become groups.
                        if (!gObis.StartsWith("0x8181816401") || groupObj.value == null) continue;
                        AccessSIdGroup group = new AccessSIdGroup();
                        // Characters 12 and 13 are the group index, so 0x818181640103 gives group
                        // 3.
                        group.index = Converter.HexStringToSInt(gObis.Substring(12, 2));
                        // a group with its rights is a sequence of its server ID and the rights
                        ObisObj id = groupObj.IsSequence ? Child(groupObj, "procParVal") : groupObj;
                        // A missing ID, or one that is itself a list, becomes "", so several
                        // groups of this kind collapse into one key.
                        group.serverId = id == null || id.value == null || id.value is ObisList ? "" : id.value.ToString();
                        // Groups are keyed by server ID, so for a repeated ID the first group read
                        // wins.
                        if (!user.SIdGroups.ContainsKey(group.serverId)) user.SIdGroups.Add(group.serverId, group);
                    }
                }
            }
        }

        /// <summary>
        /// Step 2's answer: each group's rights (read 1, write 2, execute 4 of the value).
        /// </summary>
        private void ReadRights()
        {
            foreach (AccessRole role in Roles)
                foreach (AccessUser user in role.Users.Values)
                    foreach (AccessSIdGroup group in user.SIdGroups.Values)
                    {
                        SearchPath path = GroupPath(role, user, group);
                        ObisObj groupObj = ParserObj.result.TryGetObisObj(path.path1 + ";" + path.obisNr);
                        // A group with no answer keeps its earlier rights instead of being
                        // emptied.
                        if (groupObj == null) continue;
                        group.Rights.Clear();
                        foreach (ObisObj r in Children(groupObj))
                        {
                            int bits;
                            if (r.value == null || !int.TryParse(r.value.ToString(), out bits)) continue;
                            // Example: a value of 5 sets read and execute but not write; a value
                            // that does not parse as an int is skipped.
                            AccesRight right = new AccesRight() { obisId = r.path.obisNr, read = (bits & 1) != 0, write = (bits & 2) != 0, execute = (bits & 4) != 0 };
                            // Keyed by OBIS number, so a repeated number keeps the last value.
                            group.Rights[right.obisId] = right;
                        }
                    }
        }

        /// <summary>
        /// A node's children (of a sequence: its child_List's).
        /// </summary>
        private static IEnumerable<ObisObj> Children(ObisObj o)
        {
            // A sequence keeps its children in its child_List entry.
            if (o != null && o.IsSequence) o = Child(o, "child_List");
            if (o != null && o.value is ObisList) return ((ObisList)o.value).ElementList.Values;
            // A null node or one without a list gives an empty sequence, so callers can iterate
            // without null checks.
            return new ObisObj[0];
        }

        private static ObisObj Child(ObisObj o, string key)
        {
            // procParVal and child_List are direct entries of a sequence; any other key is looked
            // up inside child_List.
            if (o != null && o.IsSequence && key != "procParVal" && key != "child_List") o = Child(o, "child_List");
            if (o == null || !(o.value is ObisList)) return null;
            foreach (KeyValuePair<string, ObisObj> e in ((ObisList)o.value).ElementList)
                if (string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase)) return e.Value;
            return null;
        }
        #endregion

        #region show, filter
        /// <summary>
        /// Shows only the rights of serverId (null: all).
        /// </summary>
        public void setServerIdFilter(string serverId)
        {
            // Normalized once here so that ShowRights compares both sides in the same form.
            serverIdFilter = string.IsNullOrEmpty(serverId) ? null : CommonResources.get0xHexNumber(serverId);
            ShowRights();
        }

        /// <summary>
        /// Shows only the connected user; with a server ID filter the user gets a new group for it
        /// when none exists, holding the rights of a meter's tree (AccessRightTrees, none set).
        /// </summary>
        public void setToCurrentUser()
        {
            currentUserOnly = true;
            // New groups are only created when setServerIdFilter was called before this method.
            if (serverIdFilter != null)
            {
                foreach (AccessRole role in Roles)
                {
                    AccessUser user;
                    // A role is skipped when the connected user is not in it or already has a
                    // group keyed by the filter.
                    if (!role.Users.TryGetValue(MUC_ref.Username, out user) || user.SIdGroups.ContainsKey(serverIdFilter)) continue;
                    // The new group is flagged isNew, so step 2 does not read it and a write sends
                    // it without clearing it first.
                    AccessSIdGroup group = new AccessSIdGroup() { isNew = true, serverId = serverIdFilter, index = FreeGroupIndex(user) };
                    foreach (string obis in Tree(eDeviceType.Meter).Keys)
                        group.Rights[obis] = new AccesRight() { obisId = obis };
                    user.SIdGroups.Add(group.serverId, group);
                }
            }
            ShowRights();
        }

        /// <summary>
        /// The rights a device kind may grant, by OBIS number (none for a kind without a tree).
        /// </summary>
        private Dictionary<string, AccessObisNode> Tree(eDeviceType kind)
        {
            // The device kind falls back to an empty dictionary when AccessRightTrees has no tree
            // for it.
            if (trees == null) trees = new AccessRightTrees(MUC_ref.CurrentFirmware);
            AccessObisRights tree;
            return trees.DeviceTrees.TryGetValue(kind, out tree) ? tree.OBIS_Rights : new Dictionary<string, AccessObisNode>();
        }

        private string RightName(string obis, string serverId)
        {
            AccessObisNode node;
            string name;
            // A group whose server ID equals the device's own ID is the device itself.
            bool own = string.Equals(CommonResources.get0xHexNumber(serverId), CommonResources.get0xHexNumber(MUC_ref.ServerID), StringComparison.OrdinalIgnoreCase);
            // For the device itself, the tree of the kind given by UC_Log.EventsOf is tried first,
            // then the meter tree; for other IDs only the meter tree is used.
            if (((own && Tree(UC_Log.EventsOf(MUC_ref.DeviceType)).TryGetValue(obis, out node)) || Tree(eDeviceType.Meter).TryGetValue(obis, out node)) &&
                node.Name.TryGetValue(CurrentLanguageID, out name))
                return name;
            // An OBIS number not in the trees, or with no name in the current language, gets an
            // empty name.
            return "";
        }

        /// <summary>
        /// Returns the lowest index from 1 to 254 that none of the user's groups use, for example 3
        /// when 1, 2 and 4 are taken, or -1 when all are used.
        /// </summary>
        private static int FreeGroupIndex(AccessUser user)
        {
            for (int i = 1; i < 255; i++)
            {
                bool free = true;
                foreach (AccessSIdGroup g in user.SIdGroups.Values) free &= g.index != i;
                if (free) return i;
            }
            return -1;
        }

        private void ShowRights()
        {
            showing = true;
            // Rows are rebuilt from Roles on every call, so unsaved edits live only in the model
            // objects.
            dataGridViewRights.Rows.Clear();
            foreach (AccessRole role in Roles)
                foreach (AccessUser user in role.Users.Values)
                {
                    if (currentUserOnly && user.Username != MUC_ref.Username) continue;
                    foreach (AccessSIdGroup group in user.SIdGroups.Values)
                    {
                        // The group's ID is normalized the same way as the filter before the
                        // case-insensitive comparison.
                        if (serverIdFilter != null && !string.Equals(CommonResources.get0xHexNumber(group.serverId), serverIdFilter, StringComparison.OrdinalIgnoreCase)) continue;
                        foreach (AccesRight right in group.Rights.Values)
                        {
                            int i = dataGridViewRights.Rows.Add(role.index, user.Username, group.serverId, right.obisId, RightName(right.obisId, group.serverId), right.read, right.write, right.execute);
                            // The tag lets a cell edit reach the group and right objects without
                            // looking them up again.
                            dataGridViewRights.Rows[i].Tag = new object[] { group, right };
                        }
                    }
                }
            showing = false;
        }

        private void dataGridViewRights_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores changes made while filling the grid, header-row events and the read-only
            // columns.
            if (showing || e.RowIndex < 0 || e.ColumnIndex < 5) return;
            object[] tag = (object[])dataGridViewRights.Rows[e.RowIndex].Tag;
            AccessSIdGroup group = (AccessSIdGroup)tag[0];
            AccesRight right = (AccesRight)tag[1];
            bool value = Convert.ToBoolean(dataGridViewRights.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            // Columns 5, 6 and 7 are read, write and execute, in the order the constructor added
            // them.
            if (e.ColumnIndex == 5) right.read = value;
            else if (e.ColumnIndex == 6) right.write = value;
            else right.execute = value;
            right.changed = true;
            // The group flag is what makes getWriteReqMj include the group.
            group.changed = true;
        }
        #endregion

        #region write
        /// <summary>
        /// The write of every changed group: an existing group is first cleared, then written with
        /// its server ID and rights.
        /// </summary>
        public MsgJob getWriteReqMj()
        {
            List<ObisObj> groups = new List<ObisObj>();
            foreach (AccessRole role in Roles)
                foreach (AccessUser user in role.Users.Values)
                    foreach (AccessSIdGroup group in user.SIdGroups.Values)
                    {
                        if (!group.changed) continue;
                        SearchPath path = GroupPath(role, user, group);
                        // Built from path1 and the group index digits; for role 1, user 2 and
                        // group 3 it gives 0x81818160010203.
                        string name = path.path1 + path.obisNr.Substring(path.obisNr.Length - 2);
                        if (!group.isNew)
                        {
                            // The clearing entry is addressed at the user, with the role and root
                            // paths as its parents, and carries the group path without a value.
                            SearchPath userPath = new SearchPath(path.path1) { path1 = path.path2, path2 = path.path3 };
                            ObisList clear = new ObisList();
                            clear.ElementList.Add("procParVal", new ObisObj() { FriendlyName = name, path = path });
                            groups.Add(new ObisObj() { FriendlyName = name, path = userPath, value = clear, HasChildNodes = true, ValueIsValid = true });
                        }
                        ObisList rights = new ObisList();
                        foreach (AccesRight right in group.Rights.Values)
                        {
                            // Packs the flags as ReadRights unpacks them; read and execute give 5.
                            int bits = (right.read ? 1 : 0) + (right.write ? 2 : 0) + (right.execute ? 4 : 0);
                            // Keys cannot repeat, because group.Rights is already keyed by OBIS
                            // number.
                            rights.ElementList.Add(right.obisId, new ObisObj() { FriendlyName = right.obisId, path = new SearchPath(right.obisId), value = bits, type = "uint", ValueIsValid = true });
                        }
                        ObisList sequence = new ObisList();
                        sequence.ElementList.Add("procParVal", new ObisObj() { FriendlyName = name, path = path, value = group.serverId, type = "data", ValueIsValid = true });
                        sequence.ElementList.Add("child_List", new ObisObj() { FriendlyName = name, path = path, value = rights, HasChildNodes = true, ValueIsValid = true });
                        groups.Add(new ObisObj() { FriendlyName = name, path = path, value = sequence, IsSequence = true, HasChildNodes = true, ValueIsValid = true });
                    }
            TID_List tids;
            // Only changed groups are passed, so with none the apply button finds no requests and
            // reports that nothing changed.
            XmlDocument doc = new RequestGenerator().Build_RightsWrite_Request(groups, new List<ObisObj>(), new List<ObisObj>(), MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
            RequestTID_ref = tids;
            return BuildReqMj(doc, tids);
        }

        public void setWriteSearchList()
        {
            // Uses the TIDs that getWriteReqMj just stored, so it must come after that call.
            setWriteState(RequestTID_ref, null);
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            MsgJob mj = getWriteReqMj();
            // getWriteReqMj must run first because it sets RequestTID_ref; this check reads that
            // value.
            if (RequestTID_ref.Requests.Count == 0)
            {
                ReportRefused("Keine Rechte geändert.", "No rights changed.");
                return;
            }
            setWriteSearchList();
            SendMsgJob(mj, true, eReadSource.MUC);
        }

        protected override void OnWritten(bool ok)
        {
            if (ok)
            {
                // On success the written groups count as existing, so the next read includes them
                // and the next write clears them first; after a failure they stay flagged and the
                // next apply sends them again.
                foreach (AccessRole role in Roles)
                    foreach (AccessUser user in role.Users.Values)
                        foreach (AccessSIdGroup group in user.SIdGroups.Values)
                            if (group.changed) { group.changed = false; group.isNew = false; }
            }
            if (OnWriteComplete != null) OnWriteComplete();
        }
        #endregion

        #region SaveData, LoadData
        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<PANEL Type=\"Rights\">");
            foreach (AccessRole role in Roles)
                foreach (AccessUser user in role.Users.Values)
                {
                    // The user name and server ID are escaped for XML; the bools are written as
                    // "True" or "False", which LoadData compares against.
                    tw.WriteLine("\t<User role=\"" + role.index + "\" index=\"" + user.index + "\" name=\"" + SecurityElement.Escape(user.Username) + "\">");
                    foreach (AccessSIdGroup group in user.SIdGroups.Values)
                    {
                        tw.WriteLine("\t\t<SIdGroup index=\"" + group.index + "\" serverId=\"" + SecurityElement.Escape(group.serverId) + "\">");
                        foreach (AccesRight right in group.Rights.Values)
                            tw.WriteLine("\t\t\t<Right obis=\"" + right.obisId + "\" read=\"" + right.read + "\" write=\"" + right.write + "\" execute=\"" + right.execute + "\"/>");
                        tw.WriteLine("\t\t</SIdGroup>");
                    }
                    tw.WriteLine("\t</User>");
                }
            tw.WriteLine("</PANEL>");
        }

        /// <summary>
        /// The saved rights replace the shown ones; their groups are written with the next apply.
        /// </summary>
        public override void LoadData(string xml)
        {
            IsImported = true;
            XmlDocument doc = new XmlDocument();
            // Without a resolver, the loaded text cannot pull in external entities.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            // The loaded rights replace whatever was read from the device.
            Roles = new AccessUserRightRoles();
            foreach (XmlElement u in doc.GetElementsByTagName("User"))
            {
                // int.Parse throws on a missing or non-numeric attribute, so a malformed file
                // stops the load.
                AccessRole role = Roles[int.Parse(u.GetAttribute("role"))];
                if (role == null) continue;
                AccessUser user = new AccessUser() { index = int.Parse(u.GetAttribute("index")), Username = u.GetAttribute("name"), accessRoleRef = role };
                // Unlike ReadUsers, a repeated name here replaces the earlier user.
                role.Users[user.Username] = user;
                foreach (XmlElement g in u.GetElementsByTagName("SIdGroup"))
                {
                    // Marked changed but not new, so the next write clears each group before
                    // writing it.
                    AccessSIdGroup group = new AccessSIdGroup() { index = int.Parse(g.GetAttribute("index")), serverId = g.GetAttribute("serverId"), changed = true };
                    foreach (XmlElement r in g.GetElementsByTagName("Right"))
                    {
                        AccesRight right = new AccesRight() { obisId = r.GetAttribute("obis"), read = r.GetAttribute("read") == "True", write = r.GetAttribute("write") == "True", execute = r.GetAttribute("execute") == "True" };
                        group.Rights[right.obisId] = right;
                    }
                    user.SIdGroups[group.serverId] = group;
                }
            }
            ShowRights();
        }
        #endregion

        public override void switchToLanguage(string lanId)
        {
            // Any language ID other than "DE" gets the English texts.
            bool de = lanId == "DE";
            label1.Text = de ? "Rechte" : "Rights";
            buttonApply.Text = de ? "Übernehmen" : "Apply";
            string[] headers = de ? new string[] { "Rolle", "Benutzer", "Server-ID", "OBIS", "Name", "Lesen", "Schreiben", "Ausführen" }
                                  : new string[] { "Role", "User", "Server ID", "OBIS", "Name", "Read", "Write", "Execute" };
            // The headers follow the constructor's column order; the bound also covers a grid with
            // fewer columns.
            for (int i = 0; i < headers.Length && i < dataGridViewRights.Columns.Count; i++) dataGridViewRights.Columns[i].HeaderText = headers[i];
        }
    }
}
