/*
 * Lists the device's WAN supervisor entries with their reaction time and action, and keeps the
 * edited rows in changedRows. Only those rows are checked and written: each becomes a node named
 * by its Entry text under the supervisor root. ShowLists, LoadList and ListWritten reset the set.
 * Every row loaded from a file is marked as edited, so the next apply writes it.
 */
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
    /// The WAN supervisor: one row per supervisor entry of the device, with its reaction time and
    /// action; the changed rows are written.
    /// </summary>
    public partial class UC_WAN_Supervisor : UC_ParamPage
    {
        /// <summary>
        /// Holds row objects, so a row edited twice is written once; the set must be cleared
        /// whenever the rows are replaced.
        /// </summary>
        private HashSet<DataGridViewRow> changedRows = new HashSet<DataGridViewRow>();

        public UC_WAN_Supervisor(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            dg_WAN_Supervisor_Root.CellValueChanged += new DataGridViewCellEventHandler(dg_CellValueChanged);
            InitPage(label1, "WAN-Überwachung", button1, tableLayoutPanel1, "WAN_Supervisor");
        }

        public void WAN_Supervisor_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_WANSupervisor_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            return rg.Build_WriteWANSupervisor_Request(values, list, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        private void dg_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex below 0 is the header row. Changes made while filling are not user edits.
            if (!filling && e.RowIndex >= 0) changedRows.Add(dg_WAN_Supervisor_Root.Rows[e.RowIndex]);
        }

        private void AddRow(string entry, string reactionTime, string action)
        {
            dg_WAN_Supervisor_Root.Rows.Add(entry, reactionTime, action);
        }

        protected override void ShowLists()
        {
            dg_WAN_Supervisor_Root.Rows.Clear();
            changedRows.Clear();
            foreach (ObisObj entry in ListEntries(ParserObj.result.TryGetObisObj("WAN_Supervisor_Root")))
            {
                // The entry's FriendlyName fills the read-only Entry cell, and GetWriteList later
                // uses that same text as the node key and path.
                AddRow(entry.FriendlyName, NodeText(ListChild(entry, PathList.OBIS_WAN_Supervisor_ReactionTime)),
                    NodeText(ListChild(entry, PathList.OBIS_WAN_Supervisor_Action)));
            }
        }

        static string Cell(DataGridViewRow row, string column)
        {
            object v = row.Cells[column].Value;
            // A null cell reads as "", which CheckCell then rejects as not a number.
            return v == null ? "" : v.ToString().Trim();
        }

        protected override void CheckList(StringBuilder de, StringBuilder en)
        {
            // Rows that were not edited are not checked, even if they hold values out of range.
            foreach (DataGridViewRow row in changedRows)
            {
                CheckCell(row, "colReactionTime", 65535, de, en);
                CheckCell(row, "colAction", 255, de, en);
            }
        }

        void CheckCell(DataGridViewRow row, string column, long max, StringBuilder de, StringBuilder en)
        {
            long n;
            // "300" in Action fails because it exceeds 255. With entry E1, the message names "E1
            // Action (0..255)", taken from the entry and the header text.
            if (!long.TryParse(Cell(row, column), out n) || n < 0 || n > max)
            {
                string name = Cell(row, "colEntry") + " " + dg_WAN_Supervisor_Root.Columns[column].HeaderText;
                de.Append("\"" + name + "\": nur 0 bis " + max + " zulässig.\n");
                en.Append("\"" + name + "\": only 0 to " + max + " allowed.\n");
            }
        }

        /// <summary>
        /// The changed entries with their two values below the supervisor list.
        /// </summary>
        protected override ObisObj GetWriteList()
        {
            // Null means no entries are to be written.
            if (changedRows.Count == 0) return null;
            ObisList entries = new ObisList();
            foreach (DataGridViewRow row in changedRows)
            {
                string entry = Cell(row, "colEntry");
                ObisList values = new ObisList();
                values.ElementList.Add(PathList.OBIS_WAN_Supervisor_ReactionTime, Leaf(PathList.OBIS_WAN_Supervisor_ReactionTime, Cell(row, "colReactionTime")));
                values.ElementList.Add(PathList.OBIS_WAN_Supervisor_Action, Leaf(PathList.OBIS_WAN_Supervisor_Action, Cell(row, "colAction")));
                // The entry's path carries only its own text; it sits below the supervisor root
                // only through the enclosing root node.
                entries.ElementList.Add(entry, NewNode(entry, new SearchPath(entry), values));
            }
            return NewNode("WAN_Supervisor_Root", RootPath("WAN_Supervisor_Root", PathList.OBIS_WAN_Supervisor_Root), entries);
        }

        static ObisObj Leaf(string obis, string value)
        {
            ObisObj o = NewNode(obis, new SearchPath(obis), value);
            // Both supervisor values are sent as uint.
            o.type = "uint";
            return o;
        }

        protected override void ListWritten()
        {
            // Once cleared, the next apply writes no list until a row is edited again.
            changedRows.Clear();
        }

        protected override void SaveList(TextWriter tw)
        {
            foreach (DataGridViewRow row in dg_WAN_Supervisor_Root.Rows)
            {
                // Saves every row, not only the edited ones.
                tw.WriteLine("\t<Supervisor Entry=\"" + SecurityElement.Escape(Cell(row, "colEntry")) + "\" ReactionTime=\"" +
                    SecurityElement.Escape(Cell(row, "colReactionTime")) + "\" Action=\"" + SecurityElement.Escape(Cell(row, "colAction")) + "\"/>");
            }
        }

        /// <summary>
        /// The saved entries replace the rows shown and are marked for the next write.
        /// </summary>
        protected override void LoadList(XmlDocument doc)
        {
            // The file's entries replace the grid even when it has none, which leaves the grid
            // empty.
            dg_WAN_Supervisor_Root.Rows.Clear();
            changedRows.Clear();
            foreach (XmlElement e in doc.GetElementsByTagName("Supervisor"))
            {
                AddRow(e.GetAttribute("Entry"), e.GetAttribute("ReactionTime"), e.GetAttribute("Action"));
                // The row just added is the last one and is marked for the next write.
                changedRows.Add(dg_WAN_Supervisor_Root.Rows[dg_WAN_Supervisor_Root.Rows.Count - 1]);
            }
        }
    }
}
