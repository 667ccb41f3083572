/*
 * Models access control as eight fixed roles, each holding users keyed by name; each user holds
 * server-id groups, and each group holds rights keyed by OBIS id. The role numbers 1 to 8 connect
 * the indexer, the enumerator and the RoleIndex values used when reading the templates. The Copy
 * methods run down this hierarchy, and each level copies the level beneath it. AccessObisRights
 * fills one shared dictionary, OBIS_Rights, in two ways. AddNode builds a tree of nodes looked up
 * through PathList. Read_AuthC_file picks an XML template by version comparison and loads the flat
 * rights of one role from it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace MUCcontrol
{
    /// <summary>
    /// Each of the eight role fields is also listed in ALLRoles in index order. The indexer and the
    /// enumerator map the same numbers to the same fields.
    /// </summary>
    public class AccessUserRightRoles
    {
        /// <summary>
        /// foreach over AccessUserRightRoles uses this type through C#'s pattern-based foreach.
        /// This works because it exposes MoveNext and Current without implementing IEnumerator.
        /// </summary>
        public class MyEnumerator
        {

            private AccessUserRightRoles Roles;
            private AccessRole CurrentRole;
            /// <summary>
            /// nIndex starts at 0 and counts the roles already handed out. It also selects the next
            /// role in the switch.
            /// </summary>
            private int nIndex;
            public MyEnumerator(AccessUserRightRoles Roles_)
            {
                Roles = Roles_;
                CurrentRole = null;
            }
            public bool MoveNext()
            {
                // The first call hands out Gastzugang and sets nIndex to 1, so the switch carries
                // on from Endanwender.
                if (CurrentRole == null)
                {
                    CurrentRole = Roles.Gastzugang;
                    nIndex++;
                }
                else
                {
                    switch (nIndex)
                    {
                        case 1:
                            CurrentRole = Roles.Endanwender;
                            nIndex++;
                            break;
                        case 2:
                            CurrentRole = Roles.MucBetreiber;
                            nIndex++;
                            break;
                        case 3:
                            CurrentRole = Roles.MessStellenbetreiber;
                            nIndex++;
                            break;
                        case 4:
                            CurrentRole = Roles.MessDienstleiter;
                            nIndex++;
                            break;
                        case 5:
                            CurrentRole = Roles.Lieferenten;
                            nIndex++;
                            break;
                        case 6:
                            CurrentRole = Roles.Reserved;
                            nIndex++;
                            break;
                        case 7:
                            CurrentRole = Roles.Hersteller;
                            nIndex++;
                            break;
                        // After Hersteller, nIndex is 8, and this call only raises it to 9 so
                        // MoveNext returns false. Current stays on Hersteller, and later calls
                        // fall to default and keep returning false.
                        case 8:
                            nIndex++;
                            break;
                        default:
                            break;
                    }
                }
                // Trace: calls one to eight return true with nIndex 1 to 8, giving the eight roles
                // in order, and the ninth call returns false.
                return (nIndex < 9);
            }
            public AccessRole Current
            {
                get
                {
                    return CurrentRole;
                }
            }
        }

        /// <summary>
        /// Holds the same objects as the named fields, so a change to a role's Users is seen
        /// through both.
        /// </summary>
        public List<AccessRole> ALLRoles = new List<AccessRole>();

        public AccessRole Gastzugang;
        public AccessRole Endanwender;
        public AccessRole MucBetreiber;
        public AccessRole MessStellenbetreiber;
        public AccessRole MessDienstleiter;
        public AccessRole Lieferenten;
        public AccessRole Reserved;
        public AccessRole Hersteller;

        /// <summary>
        /// Each role gets index 1 to 8 in field order, matching the indexer cases and the RoleIndex
        /// values tested in Read_AuthC_file.
        /// </summary>
        public AccessUserRightRoles()
        {
            Gastzugang = new AccessRole(1);
            ALLRoles.Add(Gastzugang);
            Endanwender = new AccessRole(2);
            ALLRoles.Add(Endanwender);
            MucBetreiber = new AccessRole(3);
            ALLRoles.Add(MucBetreiber);
            MessStellenbetreiber = new AccessRole(4);
            ALLRoles.Add(MessStellenbetreiber);
            MessDienstleiter = new AccessRole(5);
            ALLRoles.Add(MessDienstleiter);
            Lieferenten = new AccessRole(6);
            ALLRoles.Add(Lieferenten);
            Reserved = new AccessRole(7);
            ALLRoles.Add(Reserved);
            Hersteller = new AccessRole(8);
            ALLRoles.Add(Hersteller);

        }
        /// <summary>
        /// The index runs 1 to 8 like AccessRole.index, so this[3] is MucBetreiber. 0 or any value
        /// outside that range gives null instead of throwing.
        /// </summary>
        public AccessRole this[int index]
        {
            get
            {
                AccessRole Role = null;
                switch (index)
                {
                    case 1:
                        Role = Gastzugang;
                        break;
                    case 2:
                        Role = Endanwender;
                        break;
                    case 3:
                        Role = MucBetreiber;
                        break;
                    case 4:
                        Role = MessStellenbetreiber;
                        break;
                    case 5:
                        Role = MessDienstleiter;
                        break;
                    case 6:
                        Role = Lieferenten;
                        break;
                    case 7:
                        Role = Reserved;
                        break;
                    case 8:
                        Role = Hersteller;
                        break;
                    default:
                        break;
                }
                return Role;
            }
        }
        /// <summary>
        /// A new enumerator is returned on each call, so every foreach starts again at Gastzugang.
        /// </summary>
        public MyEnumerator GetEnumerator() { return new MyEnumerator(this); }
        /// <summary>
        /// The copy's role fields are replaced by copies, and its ALLRoles is rebuilt to list
        /// those same copies in index order.
        /// </summary>
        public AccessUserRightRoles Copy()
        {
            // The constructor builds fresh roles that are replaced just below. As a result, the
            // copy shares no role, user or group object with the source.
            AccessUserRightRoles copied = new AccessUserRightRoles();

            copied.Gastzugang = Gastzugang.Copy();
            copied.Endanwender = Endanwender.Copy();
            copied.MucBetreiber = MucBetreiber.Copy();
            copied.MessStellenbetreiber = MessStellenbetreiber.Copy();
            copied.MessDienstleiter = MessDienstleiter.Copy();
            copied.Lieferenten = Lieferenten.Copy();
            copied.Reserved = Reserved.Copy();
            copied.Hersteller = Hersteller.Copy();
            copied.ALLRoles = new List<AccessRole> { copied.Gastzugang, copied.Endanwender, copied.MucBetreiber, copied.MessStellenbetreiber, copied.MessDienstleiter, copied.Lieferenten, copied.Reserved, copied.Hersteller };

            return copied;
        }
    }
    /// <summary>
    /// Holds the right for one OBIS id: three permission flags, plus flags recording where the
    /// right was set and whether it changed.
    /// </summary>
    public class AccesRight
    {
        public string obisId = "";
        public bool read;
        public bool write;
        public bool execute;
        public bool setbyMUC;
        public bool setbyAuthC;
        public bool changed;

        /// <summary>
        /// Only read, write and execute are compared; obisId, setbyMUC, setbyAuthC and changed are
        /// ignored. So rights for two different ids can count as equal. A null argument throws.
        /// </summary>
        public bool CompareRights(AccesRight ar)
        {

            bool is_equal = true;
            if (read != ar.read) is_equal = false;
            if (write != ar.write) is_equal = false;
            if (execute != ar.execute) is_equal = false;

            return is_equal;
        }




        /// <summary>
        /// Copies all seven fields. The others are value types and obisId is an immutable string,
        /// so the result has no state tied to the source.
        /// </summary>
        public AccesRight Copy()
        {
            AccesRight copied = new AccesRight();
            copied.obisId = obisId;
            copied.read = read;
            copied.write = write;
            copied.execute = execute;
            copied.setbyMUC = setbyMUC;
            copied.setbyAuthC = setbyAuthC;
            copied.changed = changed;
            return copied;
        }


    }
    /// <summary>
    /// Holds the rights of one server id, keyed by OBIS id; index is -1 until set.
    /// </summary>
    public class AccessSIdGroup
    {
        public int index = -1;
        public string serverId = "";
        public Dictionary<string, AccesRight> Rights = new Dictionary<string, AccesRight>();
        public bool changed = false;
        public bool isNew;
        public bool forceDelete;

        public AccessSIdGroup Copy()
        {
            AccessSIdGroup copied = new AccessSIdGroup();

            copied.index = index;
            copied.serverId = serverId;
            copied.changed = changed;
            copied.isNew = isNew;
            copied.forceDelete = forceDelete;

            // Each right is copied under its own key, so editing a right in the copy leaves the
            // source's right unchanged.
            foreach (string obisId in Rights.Keys)
            {
                AccesRight ar;
                bool result = false;
                result = Rights.TryGetValue(obisId, out ar);
                if (result)
                {
                    AccesRight copied_ar = ar.Copy();
                    copied.Rights.Add(obisId, copied_ar);
                }
            }

            return copied;
        }


    }
    /// <summary>
    /// A user within a role; SIdGroups is keyed by server id.
    /// </summary>
    public class AccessUser
    {
        public int index = 0;
        public string Username = "";
        public string Password = "";
        public string PublicKey = "";
        public string Usermethod = "Klartext";
        public uint UserLen = 12;
        public string Passmethod = "Klartext";
        public uint Passlen = 12;
        public string GenPwd = "";
        public AccessRole accessRoleRef;
        public int duplicateUsers;
        public Dictionary<string, AccessSIdGroup> SIdGroups = new Dictionary<string, AccessSIdGroup>();

        /// <summary>
        /// Only index, Username, Password and SIdGroups carry over. PublicKey, GenPwd, the method
        /// and length fields, accessRoleRef and duplicateUsers keep the defaults of a new
        /// AccessUser, for example "Klartext" and 12.
        /// </summary>
        public AccessUser Copy()
        {
            AccessUser copied = new AccessUser();
            copied.index = index;
            copied.Username = Username;
            copied.Password = Password;

            foreach (string serverId in SIdGroups.Keys)
            {
                AccessSIdGroup group;
                bool result = false;
                result = SIdGroups.TryGetValue(serverId, out group);
                if (result)
                {
                    AccessSIdGroup copied_group = group.Copy();
                    copied.SIdGroups.Add(serverId, copied_group);
                }
            }
            return copied;
        }
        public override string ToString()
        {
            return Username;
        }

    }
    /// <summary>
    /// index numbers the role 1 to 8 as assigned in AccessUserRightRoles, and Users is keyed by
    /// user name.
    /// </summary>
    public class AccessRole
    {
        public int index = 0;
        public Dictionary<string, AccessUser> Users = new Dictionary<string, AccessUser>();

        public AccessRole(int index_)
        {
            index = index_;
        }

        /// <summary>
        /// Users are copied through AccessUser.Copy, so the copied users hold only the fields that
        /// method keeps.
        /// </summary>
        public AccessRole Copy()
        {
            AccessRole copied = new AccessRole(index);
            foreach (string UserName in Users.Keys)
            {
                AccessUser user;
                bool result = false;
                result = Users.TryGetValue(UserName, out user);
                if (result)
                {
                    AccessUser copied_user = user.Copy();
                    copied.Users.Add(UserName, copied_user);
                }
            }
            return copied;
        }
    }
    /// <summary>
    /// A tree node for one OBIS right. Name maps a language key such as "DE" or "EN" to a display
    /// name, and GUI_ref holds any object.
    /// </summary>
    public class AccessObisNode
    {
        public AccessObisNode ParentNode = null;
        public List<AccessObisNode> ChildNodes = new List<AccessObisNode>();
        public AccesRight Right = new AccesRight();
        public Dictionary<string, string> Name = new Dictionary<string, string>();
        public object GUI_ref =null;
    }
    /// <summary>
    /// OBIS_Rights is the one store filled by both AddNode and Read_AuthC_file, keyed by the OBIS
    /// id string of each node's right.
    /// </summary>
    public class AccessObisRights
    {

        public Dictionary<string, AccessObisNode> OBIS_Rights = new Dictionary<string, AccessObisNode>();

        /// <summary>
        /// Both friendly names are resolved through PathList.Path before a node is built. An
        /// unknown new name adds nothing, and so does a parent name that is given but not found. A
        /// null parent makes a root node.
        /// </summary>
        public void AddNode(string NewNode_FriendlyName, string ParentNode_FriendlyName)
        {
            bool pathRes = false;
            bool parentRes = false;

            ObisObj NewObisObj = new ObisObj();
            SearchPath NewObisPath;
            ObisObj ParentObisObj = new ObisObj();

            //Prüfung, ob im Searchpath vorhanden, also sinnvolle Obis
            pathRes = PathList.Path.TryGetValue(NewNode_FriendlyName, out NewObisPath);
            if (pathRes)
            {

                NewObisObj.FriendlyName = NewNode_FriendlyName;
                NewObisObj.path = NewObisPath;

                if (ParentNode_FriendlyName != null)
                {
                    SearchPath ParentObisPath;
                    parentRes = PathList.Path.TryGetValue(ParentNode_FriendlyName, out ParentObisPath);
                    if (parentRes)
                    {
                        ParentObisObj.FriendlyName = ParentNode_FriendlyName;
                        ParentObisObj.path = ParentObisPath;

                        AddNode(NewObisObj, ParentObisObj);
                    }
                }
                else
                {
                    AddNode(NewObisObj, null);
                }
            }
        }
        /// <summary>
        /// The parent link is made only if the parent's obisNr is already a key in OBIS_Rights, so
        /// parents must be added before their children. Otherwise the node is stored with no
        /// parent.
        /// </summary>
        private void AddNode(ObisObj NewNodeObj, ObisObj ParentNodeObj)
        {
            AccessObisNode NewRightNodeObj = new AccessObisNode();
            AccesRight Right = new AccesRight();
            Right.obisId = NewNodeObj.path.obisNr;
            NewRightNodeObj.Right = Right;

            if (ParentNodeObj != null)
            {
                AccessObisNode ParentRightNodeObj = null;
                bool parentRes = false;

                parentRes = OBIS_Rights.TryGetValue(ParentNodeObj.path.obisNr, out ParentRightNodeObj);
                if (parentRes)
                {
                    NewRightNodeObj.ParentNode = ParentRightNodeObj;
                    ParentRightNodeObj.ChildNodes.Add(NewRightNodeObj);
                }
            }

            if (NewNodeObj.path != null)
            {
                string Name;
                // For DE and for EN, the path's own name is used when getName returns non-null;
                // otherwise the friendly name is used.
                if ((Name = NewNodeObj.path.getName("DE")) != null)
                {
                    NewRightNodeObj.Name.Add("DE", Name);
                }
                else
                {
                    NewRightNodeObj.Name.Add("DE", NewNodeObj.FriendlyName);
                }
                if ((Name = NewNodeObj.path.getName("EN")) != null)
                {
                    NewRightNodeObj.Name.Add("EN", Name);
                }
                else
                {
                    NewRightNodeObj.Name.Add("EN", NewNodeObj.FriendlyName);
                }

            }
            else
            {
                NewRightNodeObj.Name.Add("EN", NewNodeObj.FriendlyName);
            }
            // A node whose obisId is already present is not stored. By this point, though, it has
            // already been attached to its parent's ChildNodes.
            if (!OBIS_Rights.ContainsKey(NewRightNodeObj.Right.obisId))
            {
                OBIS_Rights.Add(NewRightNodeObj.Right.obisId, NewRightNodeObj);
            }
        }

        /// <summary>
        /// Loads one role's rights from an XML template in the executable's directory and adds them
        /// to the existing OBIS_Rights. RoleIndex uses the same numbers as AccessUserRightRoles.
        /// </summary>
        public void Read_AuthC_file(int RoleIndex, string MUC_Version)
        {
            string AuthCTemplateName = "";
            int result1301;
            int result1310;
            int result2100;

            result1301 = CommonData.CommonResources.CompareVersion(MUC_Version, "1.301");
            result1310 = CommonData.CommonResources.CompareVersion(MUC_Version, "1.310");
            result2100 = CommonData.CommonResources.CompareVersion(MUC_Version, "2.100");

            // The checks run in order, and the first comparison that returns a negative value
            // picks the template. If none does, the 2.100 template is used. For example, a version
            // that compares negative against "1.310" but not against "1.301" gets
            // authctemplate.xml.
            if (result1301 < 0)
            {
                AuthCTemplateName = "alt_authctemplate.xml";
            }
            else if (result1310 < 0)
            {
                AuthCTemplateName = "authctemplate.xml";
            }
            else if (result2100 < 0)
            {
                AuthCTemplateName = "authctemplate1310.xml";
            }
            else
            {
                AuthCTemplateName = "authctemplate_2100.xml";
            }
            string filename_incl_path = System.IO.Path.GetDirectoryName
                (System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);


            XmlTextReader reader = new XmlTextReader(filename_incl_path + "//"+AuthCTemplateName);
            // With no resolver set, any external DTD or entity that the template refers to is not
            // fetched.
            reader.XmlResolver = null;

            // Any exception, such as a missing file, bad XML or a duplicate id, ends the reading
            // silently. OBIS_Rights keeps whatever entries were added before the failure.
            try
            {
               while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;
                    // Each role tag pairs with one RoleIndex: guests 1, users 2, mucoperators 3,
                    // mpoperators 4, metcontractors 5, distributors 6, manufacturers 8. Index 7
                    // has no tag, so nothing is loaded for it.
                    if ((nType == XmlNodeType.Element) && (String.Compare(reader.Name, "record") != 0))
                    {
                        if ((String.Compare(reader.Name, "distributors") == 0) && (RoleIndex == 6))
                        {
                            getObisRightList(reader);
                        }
                        else if ((String.Compare(reader.Name, "guests") == 0) && (RoleIndex == 1))
                        {
                            getObisRightList(reader);
                        }
                        else if ((String.Compare(reader.Name, "manufacturers") == 0) && (RoleIndex == 8))
                        {
                            getObisRightList(reader);
                        }
                        else if ((String.Compare(reader.Name, "metcontractors") == 0) && (RoleIndex == 5))
                        {
                            getObisRightList(reader);
                        }
                        else if ((String.Compare(reader.Name, "mpoperators") == 0)&&(RoleIndex==4))
                        {
                            getObisRightList(reader);
                        }
                        else if ((String.Compare(reader.Name, "mucoperators") == 0) && (RoleIndex == 3))
                        {
                            getObisRightList(reader);
                        }
                        else if ((String.Compare(reader.Name, "users") == 0) && (RoleIndex == 2))
                        {
                            getObisRightList(reader);
                        }
                    }

                }
                reader.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// ReadOuterXml takes the whole role element and moves the reader past it. The element is
        /// then parsed on its own, and each child is read as a record with the OBIS number in its
        /// first child and the rights bitmask in its second.
        /// </summary>
        private void getObisRightList(XmlReader reader)
        {
            XmlDocument MyXmlDoc = new XmlDocument();
            string xmlStr = reader.ReadOuterXml();

            MyXmlDoc.LoadXml(xmlStr);
            foreach (XmlElement element in MyXmlDoc.ChildNodes[0].ChildNodes)
            {
                // The decimal id becomes uppercase hex with a "0x" prefix and no padding, so "256"
                // becomes "0x100". That string is the key used in OBIS_Rights.
                string ObisIndex = element.ChildNodes[0].ChildNodes[0].Value.ToString();
                //Zahl muss in Hexzahl gewandelt werden
                ObisIndex = "0x" + UInt64.Parse(ObisIndex).ToString("X");

                // Bit 0 is read, bit 1 is write and bit 2 is execute; higher bits are ignored. For
                // example, 5 gives read and execute but not write.
                UInt64 Values = UInt64.Parse(element.ChildNodes[1].ChildNodes[0].Value.ToString());
                AccessObisNode ObisRightsNode = new AccessObisNode();
                AccesRight Accright = new AccesRight();
                Accright.obisId = ObisIndex;
                Accright.read = ((Values & 0x0001) == 0x0001);
                Accright.write = ((Values & 0x0002) == 0x0002);
                Accright.execute = ((Values & 0x0004) == 0x0004);
                ObisRightsNode.Right = Accright;
                // Add throws on an id already present, and the catch in Read_AuthC_file turns that
                // into a silent stop. Nodes made here get no parent, children or names.
                OBIS_Rights.Add(ObisIndex, ObisRightsNode);
            }
        }



    }
}
