/*
 * Builds a function tree panel with the tree of menu nodes on top and the functions of the chosen
 * collection listed below. The tree comes from the TopNodeDef array given to the constructor, and
 * each collection node takes its texts from collectionTexts. Choosing a collection fills the list
 * from ListOfFunctions_Ref. Choosing a function maps it to a wizard class through wizardNames and
 * creates that class by reflection, keeps it under "collection/item" and sends it on through
 * sendToInvoker; the plug-ins' collection is passed to PluginHandler.ShowPlugin instead. SaveData
 * and LoadData write out the cached wizards and later bring them back, using savedTypes to map
 * each saved block to its function.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// Function tree of one device type (the UserControlTreeView_* classes): a tree of menu nodes,
    /// one per function collection of FormMSCfg.CreateStdListOfFunctions that the device type
    /// has, above the list of that collection's functions. Selecting a function creates its
    /// wizard (one per function, kept until removeWizard) and hands it to the main window to show.
    /// </summary>
    public abstract class FunctionTreeView : UCtrlTreeView
    {
        /// <summary>
        /// A top node of the tree: its texts and the function collections under it, in order.
        /// </summary>
        protected class TopNodeDef
        {
            /// <summary>
            /// DE is also the text each top node starts with in getMenuTopNode, before the switch
            /// to the current language.
            /// </summary>
            public string DE, EN;
            /// <summary>
            /// The order of Collections sets both the order of the nodes in the tree and which
            /// collection findCollection finds first.
            /// </summary>
            public string[] Collections;
            public TopNodeDef(string de, string en, params string[] collections)
            {
                DE = de; EN = en; Collections = collections;
            }
        }

        // Texts of a collection's node, by the collection name without its device suffix.
        private static readonly Dictionary<string, string[]> collectionTexts = new Dictionary<string, string[]>
        {
            { "GSM", new[] { "GSM", "GSM" } },
            { "GPRS", new[] { "GPRS", "GPRS" } },
            { "IPT", new[] { "IPT", "IPT" } },
            { "PLC", new[] { "PLC", "PLC" } },
            { "LAN", new[] { "LAN/DSL", "LAN/DSL" } },
            { "WmBus", new[] { "wM-Bus", "wM-Bus" } },
            { "BJ", new[] { "IP-I3", "IP-I3" } },
            { "Interfaces", new[] { "Schnittstellen", "Interfaces" } },
            { "Firmware", new[] { "Firmware", "Firmware" } },
            { "NTP", new[] { "Zeit", "Time" } },
            { "Rights", new[] { "Rechte", "Rights" } },
            { "Misc", new[] { "Sonstiges", "Miscellaneous" } },
            { "Push", new[] { "Push", "Push" } },
            { "General", new[] { "Allgemein", "General" } },
            { "GeneralDC", new[] { "Allgemein", "General" } },
            { "Devices", new[] { "Zähler", "Meters" } },
            { "EDL", new[] { "Schaltprogramme", "Switching programs" } },
            { "MeterData", new[] { "Zählerdaten", "Meter data" } },
            { "MeterDataDC", new[] { "Zählerdaten", "Meter data" } },
            { "Installation", new[] { "Installation", "Installation" } },
        };

        // The wizard of a function (item name), "collection/item" first for the items whose wizard
        // depends on the device type.
        private static readonly Dictionary<string, string> wizardNames = new Dictionary<string, string>
        {
            { "PLC_DC/PLC", "Wizard_DC_PLC_Status" },
            { "NTP_PLC/NTP", "Wizard_NTP_PLC" },
            { "GSM", "Wizard_GSM" }, { "GPRS", "Wizard_GPRS" }, { "IPT", "Wizard_IPT" }, { "DSL", "Wizard_DSL" },
            { "PLC", "Wizard_PLC" }, { "PLCDC", "Wizard_DC_PLC" }, { "PLCTOPOLOGY", "Wizard_PLC_Topo" },
            { "FWMANAGEMENT", "Wizard_FW_Management" }, { "FWUPLOAD", "Wizard_FW_Upload" },
            { "FWPLCDISTUPLOAD", "Wizard_FW_Plc_Dist_Upload" }, { "FWPLCDISTACTIVATION", "Wizard_Fw_Plc_Distribution_Activation" },
            { "FWDCPLCFW", "Wizard_DC_PLCFw" },
            { "INTERFACE", "Wizard_User_IF" }, { "METERINTERFACE", "Wizard_1107" }, { "WANIF", "Wizard_WAN_IF" },
            { "NTP", "Wizard_NTP" }, { "UTCTIME", "Wizard_SetTime" }, { "RIGHTS", "Wizard_Rights" },
            { "BJ_SQI", "Wizard_BJ_SQI" }, { "BJ_XQI", "Wizard_BJ_XQI" }, { "BJ_BSQI", "Wizard_BJ_BSQI" },
            { "MISCELLENOUS", "Wizard_Misc" }, { "WANSUPERVISOR", "Wizard_WAN_Supervisor" },
            { "PUSH", "Wizard_Push" }, { "PUSHSECURITY", "Wizard_PushSecurity" },
            { "METERLIST", "Wizard_MeterList" }, { "METERLISTEDL", "Wizard_EDLMeterList" }, { "METERTEMPLATE", "Wizard_Template" },
            { "WMBUS", "Wizard_WMBUS" },
            { "STATUS", "Wizard_Status" }, { "STATUSRESET", "Wizard_Status_reset" }, { "LOGBOOK", "Wizard_Log" },
            { "LOGBOOKERASE", "Wizard_Log_erase" }, { "SNAPSHOT", "Wizard_Snapshot" }, { "SUMMERWINTERTIME", "Wizard_SummerWinterTime" },
            { "SWEEPMIRROR", "Wizard_DC_SweepMirror" }, { "FILETRANSFER", "Wizard_File_Transfer" }, { "RESET", "Wizard_MUC_reset" },
            { "SEASONRULES", "Wizard_SaisonRules" }, { "COLLECTOR", "Wizard_Datacol" }, { "COLLECTORWIZARD", "Wizard_Datacol_Wiz" },
        };

        // The function a saved WIZZARD block (its Type, as the wizards' SaveData write it) belongs to.
        private static readonly Dictionary<string, string> savedTypes = new Dictionary<string, string>
        {
            { "GSM", "GSM" }, { "GPRS", "GPRS" }, { "IPT", "IPT" }, { "DSL", "DSL" }, { "PLC", "PLC" },
            { "PLCNetwork", "PLCDC" }, { "PLC_TOPO", "PLCTOPOLOGY" }, { "DC_PLCFirmware", "FWDCPLCFW" },
            { "UserIF", "INTERFACE" }, { "MeterIF", "METERINTERFACE" }, { "WanIF", "WANIF" }, { "NTP", "NTP" },
            { "Rights", "RIGHTS" }, { "SQI", "BJ_SQI" }, { "XQI", "BJ_XQI" }, { "BSQI", "BJ_BSQI" }, { "Misc", "MISCELLENOUS" },
            { "WAN_Supervisor", "WANSUPERVISOR" }, { "DcPush", "PUSH" }, { "Push", "PUSH" }, { "PushSecurities", "PUSHSECURITY" },
            { "DeviceList", "METERLIST" }, { "DeviceListMeter", "METERLISTEDL" }, { "Template", "METERTEMPLATE" },
            { "WMBUS", "WMBUS" }, { "Status", "STATUS" }, { "DaylightSavingTimes", "SUMMERWINTERTIME" },
            { "SwitchingPrg", "SEASONRULES" }, { "Mirror", "COLLECTOR" }, { "Meter_Collector", "COLLECTORWIZARD" },
        };

        /// <summary>
        /// Passed to every wizard that CreateWizard builds.
        /// </summary>
        protected MUC_Device MUC;
        /// <summary>
        /// Null until setContainerControl is called; while it is null, choosing a plug-in function
        /// does nothing.
        /// </summary>
        protected Control containerControl;
        private TreeView treeView;
        private ListViewDerived listView;
        /// <summary>
        /// Cached menu, null only until the constructor's first build; getMenuTopNode(true)
        /// replaces it and addMenuTopNode extends it.
        /// </summary>
        private MenuTopNode[] menuTopNodes;
        private readonly TopNodeDef[] topNodeDefs;
        /// <summary>
        /// Tag of the collection shown last; while it is null, no list selection is acted on.
        /// </summary>
        private string currentCollection;
        // the wizards created so far, by "collection/item"
        private readonly Dictionary<string, Wizard> wizards = new Dictionary<string, Wizard>();

        /// <summary>
        /// topNodes drives both the tree built in getMenuTopNode and the search order of
        /// findCollection.
        /// </summary>
        protected FunctionTreeView(ItemList listOfFunctions, MUC_Device muc, params TopNodeDef[] topNodes)
        {
            ListOfFunctions_Ref = listOfFunctions;
            MUC = muc;
            topNodeDefs = topNodes;

            treeView = new TreeView();
            treeView.Dock = DockStyle.Top;
            treeView.Height = 260;
            treeView.HideSelection = false;
            treeView.AfterSelect += treeView_AfterSelect;

            listView = new ListViewDerived();
            listView.Dock = DockStyle.Fill;
            listView.View = View.List;
            listView.MultiSelect = false;
            listView.HideSelection = false;
            listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);

            // WinForms docks controls in reverse order of adding, so the tree (added second) takes
            // the top 260 pixels first and the list fills the rest.
            Controls.Add(listView);
            Controls.Add(treeView);
            Dock = DockStyle.Fill;

            // Builds the menu at once, so the tree's nodes exist before selectMenuNode or
            // addMenuTopNode is first called.
            getMenuTopNode(true);
        }

        /// <summary>
        /// Hands a message (the wizard to show) to the main window through the tree's own static
        /// event.
        /// </summary>
        protected abstract void sendToInvoker(Msg msg);

        public void setContainerControl(Control containerControl)
        {
            this.containerControl = containerControl;
        }

        public override TreeView getTree()
        {
            return treeView;
        }

        public override ListView getListView()
        {
            return listView;
        }

        /// <summary>
        /// The tree's menu; forceRebuild builds its nodes anew (dropping nodes added since).
        /// </summary>
        public override MenuTopNode[] getMenuTopNode(bool forceRebuild)
        {
            if (menuTopNodes == null || forceRebuild)
            {
                // A rebuild also removes from the tree any top node added through addMenuTopNode,
                // such as the plug-ins' node.
                treeView.Nodes.Clear();
                List<MenuTopNode> tops = new List<MenuTopNode>();
                foreach (TopNodeDef def in topNodeDefs)
                {
                    MenuTopNode top = new MenuTopNode();
                    top.THISNODE = new TreeNode(def.DE);
                    top.addInfo("DE", def.DE);
                    top.addInfo("EN", def.EN);
                    foreach (string collection in def.Collections)
                    {
                        MenuNode node = new MenuNode();
                        node.Name = collection;
                        node.Tag = collection;
                        node.UsingType = MenuNode.eUsingType.USE_TYPE_BOTH;
                        // CollectionStem only returns keys of collectionTexts, falling back to
                        // "General", so this lookup cannot miss.
                        string[] texts = collectionTexts[CollectionStem(collection)];
                        node.addInfo("DE", texts[0]);
                        node.addInfo("EN", texts[1]);
                        TreeNodeDerived tn = new TreeNodeDerived();
                        tn.Name = collection;
                        tn.Tag = collection;
                        // The German text is only a start value; the switch to CurrentLanguageID
                        // below may replace it.
                        tn.Text = texts[0];
                        node.THISNODE = tn;
                        top.THISNODE.Nodes.Add(tn);
                        top.SubNodes.Add(node);
                    }
                    treeView.Nodes.Add(top.THISNODE);
                    top.switchToLanguage(CurrentLanguageID);
                    foreach (MenuNode node in top.SubNodes) node.switchToLanguage(CurrentLanguageID);
                    tops.Add(top);
                }
                menuTopNodes = tops.ToArray();
            }
            return menuTopNodes;
        }

        /// <summary>
        /// Adds a top node (with its menu nodes) to the tree, as the plug-ins do.
        /// </summary>
        public void addMenuTopNode(MenuTopNode top)
        {
            // Passing false uses the cached menu and builds it only if none exists, so nodes added
            // earlier are kept.
            List<MenuTopNode> tops = new List<MenuTopNode>(getMenuTopNode(false));
            tops.Add(top);
            menuTopNodes = tops.ToArray();
            // The Contains check stops the same TreeNode from being added to the tree a second
            // time.
            if (top.THISNODE != null && !treeView.Nodes.Contains(top.THISNODE)) treeView.Nodes.Add(top.THISNODE);
        }

        // "Interfaces_DC_DSL" -> "Interfaces", "BJ_SQI" -> "BJ", "LAN_DSL" -> "LAN"
        private static string CollectionStem(string collection)
        {
            // An exact key wins first, e.g. "GeneralDC" keeps its own entry instead of being cut
            // down to a stem.
            if (collectionTexts.ContainsKey(collection)) return collection;
            int i = collection.IndexOf('_');
            // "NTP_PLC" gives index 3 and stem "NTP". A name starting with '_' gives index 0, so
            // the whole name is used, and an unknown name ends in "General".
            string stem = i > 0 ? collection.Substring(0, i) : collection;
            return collectionTexts.ContainsKey(stem) ? stem : "General";
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Top nodes are created without a Tag, so selecting one leaves the list unchanged.
            if (e.Node == null || e.Node.Tag == null) return;
            showCollection((string)e.Node.Tag);
        }

        private void showCollection(string collection)
        {
            // Set even for a collection the function list lacks; the list is then just emptied.
            currentCollection = collection;
            if (ListOfFunctions_Ref != null && ListOfFunctions_Ref.GetFunctionCollection(collection) != null)
            {
                ListOfFunctions_Ref.ShowItemList(CurrentLanguageID, collection, listView);
            }
            else
            {
                listView.Items.Clear();
            }
        }

        public override void selectMenuNode(string nodeName, string nodeTagId)
        {
            // Searches every level by node Name and takes the first match.
            TreeNode[] found = treeView.Nodes.Find(nodeName, true);
            if (found.Length > 0)
            {
                // Setting SelectedNode raises AfterSelect only when the selection changes, so the
                // explicit showCollection below also covers a node that is already selected.
                treeView.SelectedNode = found[0];
                showCollection(nodeTagId ?? nodeName);
            }
        }

        public override void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stops when the check fails, when nothing is selected, or when no collection has been
            // shown yet.
            if (!checkSelectedIndexChanged(treeView, listView) || listView.SelectedItems.Count == 0 || currentCollection == null)
                return;
            ListViewItem item = listView.SelectedItems[0];
            listView.currentName = item.Name;
            // If selectedItemChanged returns false and the wizard kept for that selection is still
            // valid, that wizard is reopened without another lookup.
            if (!selectedItemChanged(currentCollection, item.Name) && SelectedWizard != null && SelectedWizard.IsValid)
            {
                openWizard(SelectedWizard);
                return;
            }
            // Plug-in items carry the plug-in's full type name as their Name, which is what
            // ShowPlugin compares against; this collection has no wizards.
            if (currentCollection == PluginHandler.COLLECTION_NAME)
            {
                if (containerControl != null) PluginHandler.ShowPlugin(item.Name, containerControl);
                return;
            }
            // start is true here because the user picked the function.
            Wizard wz = getWizard(currentCollection, item.Name, true);
            if (wz != null)
            {
                SelectedWizard = wz;
                openWizard(wz);
            }
        }

        private void openWizard(Wizard wz)
        {
            Msg msg = new Msg(eCommandID.CMD_MCC_MGUI_OpenNearestWizard);
            msg.obj = wz;
            msg.wizard = wz;
            sendToInvoker(msg);
        }

        /// <summary>
        /// The wizard of a function of a collection: the one created before, else a new one
        /// (started when start is true) that knows its place in the tree. Null when the function
        /// has no wizard in the program.
        /// </summary>
        public Wizard getWizard(string collection, string itemName, bool start)
        {
            // E.g. collection "GSM" and item "GSM" give the key "GSM/GSM".
            string key = collection + "/" + itemName;
            Wizard wz;
            // A cached wizard that is no longer valid is replaced, and the new one overwrites its
            // entry.
            if (wizards.TryGetValue(key, out wz) && wz.IsValid) return wz;
            wz = CreateWizard(collection, itemName, start);
            if (wz == null) return null;
            wizards[key] = wz;
            wz.functionItemId = itemName;
            // Finds the collection's node by Name at any depth; the wizard gets null when the tree
            // lacks it.
            TreeNode[] nodes = treeView.Nodes.Find(collection, true);
            ListViewItem lvi = null;
            // A list item is passed only when this collection is the one currently listed and
            // holds the item.
            if (collection == currentCollection && listView.Items.ContainsKey(itemName)) lvi = listView.Items[itemName];
            wz.setReferences(this, nodes.Length > 0 ? nodes[0] : null, collection, lvi, ListOfFunctions_Ref);
            return wz;
        }

        /// <summary>
        /// Creates the wizard class named for the function (see wizardNames); a function whose
        /// wizard is not part of the program gets none.
        /// </summary>
        public Wizard CreateWizard(string collection, string itemName, bool start)
        {
            string name;
            // The "collection/item" key is tried first: "PLC_DC" with "PLC" gives
            // Wizard_DC_PLC_Status, while "PLC" in any other collection falls back to Wizard_PLC.
            if (!wizardNames.TryGetValue(collection + "/" + itemName, out name) && !wizardNames.TryGetValue(itemName, out name))
                return null;
            // The class is looked up only in this assembly, under MUCcontrol.Wizards; if it is not
            // found, no wizard is made.
            Type t = typeof(FunctionTreeView).Assembly.GetType("MUCcontrol.Wizards." + name);
            if (t == null) return null;
            // The (MUC_Device, bool) constructor is preferred; otherwise start is ignored and a
            // (MUC_Device) constructor is used, and Activator throws if that is missing too.
            if (t.GetConstructor(new[] { typeof(MUC_Device), typeof(bool) }) != null)
                return (Wizard)Activator.CreateInstance(t, MUC, start);
            return (Wizard)Activator.CreateInstance(t, MUC);
        }

        public override bool removeWizard(Wizard wz)
        {
            // Removing inside the foreach is fine because the method returns right away and the
            // enumeration does not go on.
            foreach (KeyValuePair<string, Wizard> kv in wizards)
            {
                if (kv.Value == wz)
                {
                    wizards.Remove(kv.Key);
                    if (SelectedWizard == wz) SelectedWizard = null;
                    // Release is called only after the wizard is out of the cache and no longer
                    // the selected one.
                    wz.Release();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes every open wizard's data (its WIZZARD block).
        /// </summary>
        public override void SaveData(TextWriter tw)
        {
            // Covers every cached wizard, including ones loaded by LoadData but never shown.
            foreach (Wizard wz in wizards.Values)
            {
                wz.SaveData(tw);
            }
        }

        /// <summary>
        /// Opens again the wizards a file written by SaveData holds: for each WIZZARD block the
        /// wizard of its function in this tree, not started, loads the block.
        /// </summary>
        public override void LoadData(string xml)
        {
            // Text that is not valid XML loads nothing and throws no exception.
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(xml);
            }
            catch
            {
                return;
            }
            // GetElementsByTagName finds WIZZARD elements at any depth.
            foreach (XmlNode block in doc.GetElementsByTagName("WIZZARD"))
            {
                XmlAttribute type = block.Attributes["Type"];
                string itemName;
                // Blocks with no Type, or a Type not in savedTypes, are skipped; both "DcPush" and
                // "Push" map to PUSH.
                if (type == null || !savedTypes.TryGetValue(type.Value, out itemName)) continue;
                // Uses the first collection in tree order that holds the function; a tree without
                // it skips the block.
                string collection = findCollection(itemName);
                if (collection == null) continue;
                string key = collection + "/" + itemName;
                // Created unstarted, or the valid cached wizard is reused, which then loads the
                // block on top of its state.
                Wizard wz = getWizard(collection, itemName, false);
                if (wz == null) continue;
                try
                {
                    // A wizard that rejects its block or throws while loading is dropped from the
                    // cache, so the next selection creates a new one.
                    if (!wz.LoadData(block.OuterXml)) wizards.Remove(key);
                }
                catch
                {
                    wizards.Remove(key);
                }
            }
        }

        // the first collection of this tree that holds the function
        private string findCollection(string itemName)
        {
            // With no function list, no collection can be found, so LoadData skips every block.
            if (ListOfFunctions_Ref == null) return null;
            foreach (TopNodeDef def in topNodeDefs)
                foreach (string collection in def.Collections)
                    if (ListOfFunctions_Ref.GetFunctionItem(collection, itemName) != null)
                        return collection;
            return null;
        }
    }
}
