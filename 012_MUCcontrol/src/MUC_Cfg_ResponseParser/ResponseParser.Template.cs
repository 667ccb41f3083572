using System.Collections.Generic;
using CommonData;
using MUCcontrol;

namespace MUC_Cfg_ResponseParser
{
    /// <summary>
    /// Search lists of the template run's other control states (activation, data mirror, push,
    /// rights), named as their requests name their TIDs (RequestGenerator).
    /// </summary>
    public partial class ResponseParser
    {
        /// <summary>
        /// The list of active devices (sensors).
        /// </summary>
        public SearchList BuildActiveReadDevicesSearchList()
        {
            SearchList sl = new SearchList();
            AddNamed(sl, "AktiveSensoren_Root");
            return sl;
        }

        /// <summary>
        /// Activation, deactivation and removal of devices: one write per device entry, named
        /// "path2;path1;OBIS number" of its path.
        /// </summary>
        public SearchList BuildDevListWriteSearchList(List<ObisObj> delRootObjList, List<ObisObj> actRootObjList, List<ObisObj> deactRootObjList)
        {
            SearchList sl = new SearchList();
            foreach (List<ObisObj> list in new List<ObisObj>[] { actRootObjList, deactRootObjList, delRootObjList })
                if (list != null)
                    foreach (ObisObj obj in list)
                        AddEntry(sl, obj.path.path2 + ";" + obj.path.path1 + ";" + obj.path.obisNr, obj.path);
            return sl;
        }

        /// <summary>
        /// The data mirror ("Mirror_") and data collections ("Coll_") of each device.
        /// </summary>
        public SearchList BuildReadDataColSearchList(List<string> devices)
        {
            SearchList sl = new SearchList();
            if (devices != null)
                foreach (string devId in devices)
                {
                    AddEntry(sl, "Mirror_" + devId, Path("0x8181C78600FF"));
                    AddEntry(sl, "Coll_" + devId, Path("0x8181C78620FF"));
                }
            return sl;
        }

        /// <summary>
        /// The writes of each changed data mirror: its basic data ("Mirror_") when changed, the
        /// collections that are edited or removed ("Del_") and the edited ones written anew
        /// ("Coll_").
        /// </summary>
        public SearchList BuildWriteDataColSearchList(MirrorPerServerID mirrors)
        {
            SearchList sl = new SearchList();
            if (mirrors == null) return sl;
            foreach (DataMirror dm in mirrors.Values)
            {
                if (!dm.changed) continue;
                if (dm.basicMirrordataChanged && (Written(dm.AES_Key.Status) || Written(dm.UserName.Status) || Written(dm.Password.Status)))
                    AddEntry(sl, "Mirror_" + dm.ServerID, Path("0x8181C78600FF"));
                foreach (DataCollector dc in dm.Collectors.Values)
                {
                    if (dc.Status.ToBeRemoved || dc.Status.Edited)
                        AddEntry(sl, "Del_" + dm.ServerID, Path("0x8181C78620FF"));
                    if (!dc.Status.ToBeRemoved && dc.Status.Edited)
                        AddEntry(sl, "Coll_" + dm.ServerID, Path("0x8181C78620FF"));
                }
            }
            return sl;
        }

        /// <summary>
        /// The push jobs of each device, named by its server ID.
        /// </summary>
        public SearchList BuildReadPushSearchList(List<string> devices)
        {
            SearchList sl = new SearchList();
            if (devices != null)
                foreach (string serverId in devices) AddEntry(sl, serverId, Path("0x8181C78A01FF"));
            return sl;
        }

        /// <summary>
        /// The push settings common to all push jobs.
        /// </summary>
        public SearchList BuildReadPushGlobalValue()
        {
            SearchList sl = new SearchList();
            AddNamed(sl, "TransportEigenschaftenPushVorgaenge_SignedValues");
            return sl;
        }

        /// <summary>
        /// Push job writes: a changed job is removed ("Del_server;job") and written anew
        /// ("Wr_server;job"), a removed one only removed; values by their friendly names.
        /// </summary>
        public SearchList BuildWritePushSearchList(List<DoubleString> changedList, List<DoubleString> removedList, Value_List valuesToWrite)
        {
            SearchList sl = new SearchList();
            if (changedList != null)
                foreach (DoubleString ds in changedList)
                {
                    AddEntry(sl, "Del_" + ds.s1 + ";" + ds.s2, Path(ds.s2));
                    AddEntry(sl, "Wr_" + ds.s1 + ";" + ds.s2, Path(ds.s2));
                }
            if (removedList != null)
                foreach (DoubleString ds in removedList) AddEntry(sl, "Del_" + ds.s1 + ";" + ds.s2, Path(ds.s2));
            if (valuesToWrite != null)
                foreach (NameValue nv in valuesToWrite.Values.Values) AddNamed(sl, nv.FriendlyName);
            return sl;
        }

        /// <summary>
        /// The visible and active devices and the users' rights.
        /// </summary>
        public SearchList BuildReadRightsSearchList()
        {
            SearchList sl = new SearchList();
            AddNamed(sl, "SichtbareSensoren_Root");
            AddNamed(sl, "AktiveSensoren_Root");
            AddNamed(sl, "Benutzerrechte_Root");
            return sl;
        }

        /// <summary>
        /// Each server ID group of each user of each role, named "user;group" by their OBIS
        /// numbers.
        /// </summary>
        public SearchList BuildReadUsersSearchList(AccessUserRightRoles roles)
        {
            SearchList sl = new SearchList();
            if (roles != null)
                foreach (AccessRole role in roles)
                    foreach (AccessUser user in role.Users.Values)
                        foreach (AccessSIdGroup group in user.SIdGroups.Values)
                        {
                            string path1 = "0x81818160" + role.index.ToString("X2") + user.index.ToString("X2");
                            string path2 = "0x8181816401" + group.index.ToString("X2");
                            AddEntry(sl, path1 + ";" + path2, Path(path2, "0x81818160" + role.index.ToString("X2") + "FF", path1));
                        }
            return sl;
        }

        /// <summary>
        /// Rights writes: removed users ("D"), new users ("N") — both keyed by the role digit
        /// that starts the list key — and each written server ID group.
        /// </summary>
        public SearchList BuildWriteRightsSearchList(List<ObisObj> sIdGroupObjectList, Dictionary<string, AccessUser> userRemoveList, Dictionary<string, AccessUser> newUsersList)
        {
            SearchList sl = new SearchList();
            AddUsers(sl, "D", userRemoveList);
            AddUsers(sl, "N", newUsersList);
            if (sIdGroupObjectList != null)
                foreach (ObisObj obj in sIdGroupObjectList)
                    AddEntry(sl, obj.path.path1 + ";" + obj.path.obisNr + ";" + obj.FriendlyName, obj.path);
            return sl;
        }

        static void AddUsers(SearchList sl, string prefix, Dictionary<string, AccessUser> users)
        {
            if (users == null) return;
            foreach (KeyValuePair<string, AccessUser> u in users)
            {
                int role = int.Parse(u.Key.Substring(0, 1));
                string path1 = "0x81818160" + role.ToString("X2") + "FF";
                string obisNr = "0x81818160" + role.ToString("X2") + u.Value.index.ToString("X2");
                AddEntry(sl, prefix + path1 + ";" + obisNr, Path(obisNr, path1));
            }
        }
    }
}
