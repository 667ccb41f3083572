/*
 * Edits the KNX radio settings. The single fields go through the base page, while displays and
 * meters live in two grids. ShowLists fills the grids from the parsed read and records the entry
 * numbers the device holds. Grid edits set tablesChanged, which gates CheckList and GetWriteList.
 * GetWriteList turns every row into an entry node and adds empty nodes for device entries that are
 * gone from the grid; ListWritten then takes the grid as the device state. SaveList and LoadList
 * keep the rows as XML elements, and the allocation button moves the wizard to the page given by
 * setUCReference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The KNX radio (BSQI) interface: on/off, its KNX RF ID, the displays (KNX ID, active, the
    /// meters shown on each) and the meters it reports (server ID, type, description), with the
    /// device's active meters to choose from (RequestGenerator.Build_BJBSQIRead_Request /
    /// Build_BJBSQIDataWrite_Request). A changed table is written whole; a row deleted is written
    /// as an empty entry, which removes it. Its allocation table is the second page of the wizard.
    /// </summary>
    public partial class UC_BJ_BSQI : UC_ParamPage
    {
        /// <summary>
        /// Null until setUCReference is called; while it is null, the allocation button does
        /// nothing.
        /// </summary>
        private UC_BJ_BSQI_AllocationTable allocationTable;
        /// <summary>
        /// Set by grid edits made while filling is false, and by LoadList when it loads rows;
        /// cleared by ShowLists and ListWritten. CheckList and GetWriteList do nothing while it is
        /// false.
        /// </summary>
        private bool tablesChanged;
        /// <summary>
        /// The entries (OBIS numbers) of the displays and meters the device holds.
        /// </summary>
        private List<string> deviceDisplays = new List<string>(), deviceMeters = new List<string>();

        public UC_BJ_BSQI(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddField("BJBSQI_Schnittstelle_aktiv", lb_BJBSQI_Schnittstelle_aktiv, cb_BJBSQI_Schnittstelle_aktiv, true, "Schnittstelle aktiv");
            AddField("BJBSQI_KNX_RF_Id", lb_BJBSQI_KNX_RF_Id, tb_BJBSQI_KNX_RF_Id, true, "KNX-RF-ID");
            AddField("AktiveSensoren_Root", lb_AktiveSensoren_Root, tb_AktiveSensoren_Root, false, "Aktive Zähler").InValueList = false;
            // Both grids report cell edits and rows deleted by the user to one handler, so a
            // change to either table writes both tables.
            foreach (DataGridView g in new DataGridView[] { gridDisplays, gridMeters })
            {
                g.CellValueChanged += new DataGridViewCellEventHandler(table_Changed);
                g.UserDeletedRow += new DataGridViewRowEventHandler(table_Changed);
            }
            buttonAllocation.Click += new EventHandler(buttonAllocation_Click);
            InitPage(label1, "KNX-Funk", button1, panelInputs, "BSQI");
        }

        public void setUCReference(UC_BJ_BSQI_AllocationTable page)
        {
            allocationTable = page;
        }

        public void BSQI_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_BJBSQIRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        /// <summary>
        /// list holds the display list and the meter list, each only when changed.
        /// </summary>
        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            // Entries named "BJBSQI_Displays" go to displays and every other entry goes to meters;
            // GetWriteList names its two nodes "BJBSQI_Displays" and "BJBSQI_MeterInfo".
            List<ObisObj> displays = new List<ObisObj>(), meters = new List<ObisObj>();
            foreach (ObisObj root in ListEntries(list))
                (root.FriendlyName == "BJBSQI_Displays" ? displays : meters).Add(root);
            return rg.Build_BJBSQIDataWrite_Request(values, displays, meters, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        #region tables
        /// <summary>
        /// Takes EventArgs so it can serve both the cell-changed and the row-deleted events.
        /// CellValueChanged also fires when code fills the grid, so changes made while filling is
        /// set are ignored.
        /// </summary>
        private void table_Changed(object sender, EventArgs e)
        {
            if (!filling) tablesChanged = true;
        }

        protected override void ShowLists()
        {
            // Clearing the grids and both device lists first makes a re-read replace the tables
            // rather than append to them.
            gridDisplays.Rows.Clear();
            gridMeters.Rows.Clear();
            deviceDisplays.Clear();
            deviceMeters.Clear();
            foreach (ObisObj d in ListEntries(ParserObj.result.TryGetObisObj("BJBSQI_Displays")))
            {
                // An entry without a valid value is left out of both the grid and deviceDisplays,
                // so Removed never writes it as empty.
                if (!d.ValueIsValid) continue;
                List<string> assigned = new List<string>();
                // The assigned meters are joined with ";", the separator that CheckList and
                // GetWriteList split on.
                foreach (ObisObj m in ListEntries(ListChild(d, PathList.OBIS_BJ_BSQI_Display_AssignedMeter_List))) assigned.Add(Raw(m));
                string active = NodeText(ListChild(d, PathList.OBIS_BJ_BSQI_Display_Active));
                // The Active cell is ticked only when the node text is exactly "True".
                gridDisplays.Rows.Add(Index(d), NodeText(ListChild(d, PathList.OBIS_BJ_BSQI_Display_ID)), active == "True", string.Join(";", assigned.ToArray()));
                // The key is "0x" plus the OBIS number without its first two characters, in upper
                // case; for example, "xx0a1b" gives "0x0A1B".
                deviceDisplays.Add("0x" + d.path.obisNr.Substring(2).ToUpperInvariant());
            }
            foreach (ObisObj m in ListEntries(ParserObj.result.TryGetObisObj("BJBSQI_MeterInfo")))
            {
                if (!m.ValueIsValid) continue;
                // The server ID is taken through Raw, so it stays in the hex form it came in.
                gridMeters.Rows.Add(Index(m), Raw(ListChild(m, PathList.OBIS_BJ_BSQI_MeterInfo_ServerID)), NodeText(ListChild(m, PathList.OBIS_BJ_BSQI_MeterInfo_Type)),
                    NodeText(ListChild(m, PathList.OBIS_BJ_BSQI_MeterInfo_Description)));
                deviceMeters.Add("0x" + m.path.obisNr.Substring(2).ToUpperInvariant());
            }
            List<string> activeIds = new List<string>();
            CollectServerIds(ParserObj.result.TryGetObisObj("AktiveSensoren_Root"), activeIds);
            tb_AktiveSensoren_Root.Text = string.Join("\r\n", activeIds.ToArray());
            // Reset after filling, so rows loaded from the device do not count as edits.
            tablesChanged = false;
        }

        private static void CollectServerIds(ObisObj node, List<string> ids)
        {
            foreach (ObisObj child in ListEntries(node))
            {
                // A child whose OBIS number matches the server ID, ignoring case, is collected as
                // a leaf; any other child is searched further down.
                if (string.Equals(child.path.obisNr, PathList.OBIS_AktiveSensoren_ServerID, StringComparison.OrdinalIgnoreCase)) ids.Add(Raw(child));
                else CollectServerIds(child, ids);
            }
        }

        /// <summary>
        /// The entry number of a list entry (the last byte of its OBIS number).
        /// </summary>
        private static int Index(ObisObj o)
        {
            // Reads the last two characters, so "...1A" gives 26. AddEntry writes the number back
            // with "X2", giving "1A" again.
            return Converter.HexStringToSInt(o.path.obisNr.Substring(o.path.obisNr.Length - 2));
        }

        /// <summary>
        /// A value as it came (a server ID stays hex).
        /// </summary>
        private static string Raw(ObisObj o)
        {
            // Gives "" for a missing node, an invalid value or a null value.
            return o != null && o.ValueIsValid && o.value != null ? o.value.ToString() : "";
        }

        private static string Cell(DataGridViewRow row, int col)
        {
            object v = row.Cells[col].Value;
            // An empty cell gives "", and any other value is trimmed.
            return v == null ? "" : v.ToString().Trim();
        }

        private static bool IsHex(string s)
        {
            // Every "0x" in the string is removed, not only a leading one. What remains must be
            // non-empty, of even length, and all hex digits in either case: "0x1A2B" passes, while
            // "ABC" and "" fail.
            string h = s.Replace("0x", "");
            if (h.Length == 0 || h.Length % 2 != 0) return false;
            foreach (char c in h) if (!Uri.IsHexDigit(c)) return false;
            return true;
        }

        /// <summary>
        /// A display needs its KNX ID, every server ID must be hex and a meter's type 0..32.
        /// </summary>
        protected override void CheckList(StringBuilder de, StringBuilder en)
        {
            // Tables that have not changed are not checked.
            if (!tablesChanged) return;
            foreach (DataGridViewRow row in gridDisplays.Rows)
            {
                if (row.IsNewRow) continue;
                // Each fault adds one German and one English line, so the two texts stay in step.
                if (Cell(row, 1) == "") { de.Append("Display: KNX-ID fehlt.\n"); en.Append("Display: KNX ID missing.\n"); }
                // Empty pieces are dropped, so "01;;02" is checked as two IDs.
                foreach (string id in Cell(row, 3).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    if (!IsHex(id.Trim())) { de.Append("Display \"" + Cell(row, 1) + "\": Server-ID \"" + id + "\" nicht hexadezimal.\n"); en.Append("Display \"" + Cell(row, 1) + "\": server ID \"" + id + "\" not hexadecimal.\n"); }
            }
            foreach (DataGridViewRow row in gridMeters.Rows)
            {
                if (row.IsNewRow) continue;
                uint type;
                if (!IsHex(Cell(row, 1))) { de.Append("Zähler: Server-ID \"" + Cell(row, 1) + "\" nicht hexadezimal.\n"); en.Append("Meter: server ID \"" + Cell(row, 1) + "\" not hexadecimal.\n"); }
                // An empty, negative or non-numeric type fails the parse, and 33 or more fails the
                // range check.
                if (!uint.TryParse(Cell(row, 2), out type) || type > 32) { de.Append("Zähler \"" + Cell(row, 1) + "\": Typ nur 0 bis 32.\n"); en.Append("Meter \"" + Cell(row, 1) + "\": type only 0 to 32.\n"); }
            }
        }

        /// <summary>
        /// Both tables when one changed: each row an entry (new rows at the next free number), each
        /// entry the device holds and the table no longer does as an empty one.
        /// </summary>
        protected override ObisObj GetWriteList()
        {
            // Returns null when neither table changed.
            if (!tablesChanged) return null;
            ObisList displays = new ObisList(), meters = new ObisList();
            foreach (DataGridViewRow row in gridDisplays.Rows)
            {
                if (row.IsNewRow) continue;
                ObisList items = new ObisList(), assigned = new ObisList();
                // Assigned meters are numbered from 01 in the order they appear in the cell: the
                // third ID gets the list prefix plus "03".
                foreach (string id in Cell(row, 3).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    Leaf(assigned, PathList.OBIS_BJ_BSQI_Display_AssignedMeter_List_NN + (assigned.ElementList.Count + 1).ToString("X2"), "data", CommonResources.get0xHexNumber(id.Trim()));
                Leaf(items, PathList.OBIS_BJ_BSQI_Display_ID, "data", Cell(row, 1));
                // Active is written as "False" when the cell is unticked or was never set.
                Leaf(items, PathList.OBIS_BJ_BSQI_Display_Active, "bool", row.Cells[2].Value is bool && (bool)row.Cells[2].Value ? "True" : "False");
                items.ElementList.Add(PathList.OBIS_BJ_BSQI_Display_AssignedMeter_List, NewNode(PathList.OBIS_BJ_BSQI_Display_AssignedMeter_List, new SearchPath(PathList.OBIS_BJ_BSQI_Display_AssignedMeter_List), assigned));
                AddEntry(displays, PathList.OBIS_BJ_BSQI_Display_List_NN, row, items);
            }
            foreach (DataGridViewRow row in gridMeters.Rows)
            {
                if (row.IsNewRow) continue;
                ObisList items = new ObisList();
                Leaf(items, PathList.OBIS_BJ_BSQI_MeterInfo_Type, "uint", Cell(row, 2));
                Leaf(items, PathList.OBIS_BJ_BSQI_MeterInfo_ServerID, "data", CommonResources.get0xHexNumber(Cell(row, 1)));
                Leaf(items, PathList.OBIS_BJ_BSQI_MeterInfo_Description, "data", Cell(row, 3));
                AddEntry(meters, PathList.OBIS_BJ_BSQI_MeterInfo_List_NN, row, items);
            }
            // Runs after every row is in place, so only device entries that no row produced get an
            // empty node.
            Removed(displays, deviceDisplays);
            Removed(meters, deviceMeters);
            ObisList both = new ObisList();
            both.ElementList.Add("BJBSQI_Displays", NewNode("BJBSQI_Displays", RootPath("BJBSQI_Displays", PathList.OBIS_BJ_BSQI_Display_List), displays));
            both.ElementList.Add("BJBSQI_MeterInfo", NewNode("BJBSQI_MeterInfo", RootPath("BJBSQI_MeterInfo", PathList.OBIS_BJ_BSQI_MeterInfo_List), meters));
            // The root node carries both tables; BuildWriteRequest sorts its children by these
            // names.
            return NewNode("BSQI", new SearchPath(), both);
        }

        private static void Leaf(ObisList list, string obis, string type, string value)
        {
            ObisObj o = NewNode(obis, new SearchPath(obis), value);
            o.type = type;
            list.ElementList.Add(obis, o);
        }

        /// <summary>
        /// The row's entry under its number, a new row's under the next free one.
        /// </summary>
        private static void AddEntry(ObisList list, string head, DataGridViewRow row, ObisList items)
        {
            int index;
            // A row with no number, such as a new or loaded row, gets one more than the highest
            // number in its grid, and at least 1: rows 1 and 3 give 4. The number is written back
            // into the cell, so a later call and ListWritten see it.
            if (!int.TryParse(Cell(row, 0), out index))
            {
                index = 1;
                foreach (DataGridViewRow r in row.DataGridView.Rows)
                {
                    int used;
                    if (!r.IsNewRow && int.TryParse(Cell(r, 0), out used) && used >= index) index = used + 1;
                }
                row.Cells[0].Value = index;
            }
            string obis = head + index.ToString("X2");
            list.ElementList[obis] = NewNode(obis, new SearchPath(obis), items);
        }

        private static void Removed(ObisList list, List<string> onDevice)
        {
            foreach (string obis in onDevice)
            {
                // The match is exact string equality with the keys built by AddEntry. A device
                // entry with no key among them gets an empty node.
                if (list.ElementList.ContainsKey(obis)) continue;
                ObisObj empty = NewNode(obis, new SearchPath(obis), new ObisList());
                list.ElementList.Add(obis, empty);
            }
        }

        /// <summary>
        /// The device holds the tables as shown.
        /// </summary>
        protected override void ListWritten()
        {
            // int.Parse needs a number in column 0 of every row, which AddEntry has written during
            // GetWriteList.
            tablesChanged = false;
            deviceDisplays.Clear();
            deviceMeters.Clear();
            foreach (DataGridViewRow row in gridDisplays.Rows)
                if (!row.IsNewRow) deviceDisplays.Add(PathList.OBIS_BJ_BSQI_Display_List_NN + int.Parse(Cell(row, 0)).ToString("X2"));
            foreach (DataGridViewRow row in gridMeters.Rows)
                if (!row.IsNewRow) deviceMeters.Add(PathList.OBIS_BJ_BSQI_MeterInfo_List_NN + int.Parse(Cell(row, 0)).ToString("X2"));
        }
        #endregion tables

        #region SaveData LoadData
        protected override void SaveList(TextWriter tw)
        {
            foreach (DataGridViewRow row in gridDisplays.Rows)
                if (!row.IsNewRow)
                    tw.WriteLine("\t<Display KnxId=\"" + SecurityElement.Escape(Cell(row, 1)) + "\" Active=\"" + (row.Cells[2].Value is bool && (bool)row.Cells[2].Value) + "\" Meters=\"" + SecurityElement.Escape(Cell(row, 3)) + "\"/>");
            foreach (DataGridViewRow row in gridMeters.Rows)
                if (!row.IsNewRow)
                    tw.WriteLine("\t<Meter ServerId=\"" + SecurityElement.Escape(Cell(row, 1)) + "\" Type=\"" + SecurityElement.Escape(Cell(row, 2)) + "\" Description=\"" + SecurityElement.Escape(Cell(row, 3)) + "\"/>");
        }

        /// <summary>
        /// The saved rows as new ones: the next write puts them on the device.
        /// </summary>
        protected override void LoadList(XmlDocument doc)
        {
            gridDisplays.Rows.Clear();
            gridMeters.Rows.Clear();
            // Column 0 is left null, so AddEntry gives the rows new numbers on the next write.
            // deviceDisplays and deviceMeters are not touched, so that write still compares
            // against the entries last read or written.
            foreach (XmlElement d in doc.GetElementsByTagName("Display"))
                gridDisplays.Rows.Add(null, d.GetAttribute("KnxId"), d.GetAttribute("Active") == "True", d.GetAttribute("Meters"));
            foreach (XmlElement m in doc.GetElementsByTagName("Meter"))
                gridMeters.Rows.Add(null, m.GetAttribute("ServerId"), m.GetAttribute("Type"), m.GetAttribute("Description"));
            // True only when at least one Display or Meter element was loaded.
            tablesChanged = doc.GetElementsByTagName("Display").Count + doc.GetElementsByTagName("Meter").Count > 0;
        }
        #endregion SaveData LoadData

        public override void switchToLanguage(string lanId)
        {
            base.switchToLanguage(lanId);
            // Any language ID other than "DE" gives the English texts.
            bool de = lanId == "DE";
            buttonAllocation.Text = de ? "Zuordnung" : "Allocation";
            lbDisplays.Text = de ? "Anzeigen" : "Displays";
            lbMeters.Text = de ? "Zähler" : "Meters";
            colKnxId.HeaderText = de ? "KNX-ID" : "KNX ID";
            colActive.HeaderText = de ? "Aktiv" : "Active";
            colAssigned.HeaderText = de ? "Zähler (Server-IDs, ;)" : "Meters (server IDs, ;)";
            colType.HeaderText = de ? "Typ (0..32)" : "Type (0..32)";
            colDescription.HeaderText = de ? "Beschreibung" : "Description";
        }

        /// <summary>
        /// Shows the allocation table, read unless it was.
        /// </summary>
        private void buttonAllocation_Click(object sender, EventArgs e)
        {
            // With no page set, the wizard is left unchanged. Otherwise the wizard shows the page,
            // is sent the message, and the page is read only while its status is still NONE.
            if (allocationTable == null) return;
            wizard.CurrentFocusedPage = allocationTable;
            wizard.CurrentPage = allocationTable;
            Msg wizMsg = new Msg(eCommandID.CC_WR_ADD_REFERENCES_OF_NEXT_PAGES);
            wizMsg.obj = wizard;
            onUCtrlPageToWizard(wizMsg);
            if (allocationTable.Status == eState.NONE) allocationTable.BSQIMapped_read();
        }
    }
}
