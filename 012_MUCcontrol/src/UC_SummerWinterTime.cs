/*
 * Shows the summer/winter time changes read from the device in a grid, one row per change, checks
 * edited values against per-column ranges, and turns the grid into a node tree for the write
 * request. The rows can also be saved as and loaded from XML Change elements. All of this shares
 * one gridChanged flag: edits outside filling and LoadList set it, ShowLists and ListWritten clear
 * it. CheckList and GetWriteList do nothing while it is false; once it is set, every row is
 * checked and written, not only the edited ones.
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
    /// The summer/winter time changes the device holds (SummerWinter_Root): per change the offset
    /// to apply, the month, day of month, day of week and minute of day it happens at; read with
    /// RequestGenerator.Build_ReadSummerWinter_Request, the changed rows written with
    /// Build_WriteSummerWinter_Request.
    /// </summary>
    public partial class UC_SummerWinterTime : UC_ParamPage
    {
        /// <summary>
        /// The OBIS numbers of a change's values (the grid's columns 1 to 5), with their ranges.
        /// </summary>
        private static readonly string[] Obis = { PathList.OBIS_OffsetOfCurrentTime_SummerWinter, PathList.OBIS_MonthOfTimeChange_SummerWinter,
            PathList.OBIS_DayOfMonthForTimeChange_SummerWinter, PathList.OBIS_DayOfWeekForTimeChange_SummerWinter, PathList.OBIS_MinuteOfDayForTimeChange_SummerWinter };
        /// <summary>
        /// Min and Max line up by index with Obis and the grid's columns 1 to 5, so the offset
        /// allows -1440 to 1440 and MinuteOfDay allows 0 to 1439; a MinuteOfDay of 1440 fails
        /// CheckList.
        /// </summary>
        private static readonly long[] Min = { -1440, 1, 0, 0, 0 };
        private static readonly long[] Max = { 1440, 12, 31, 7, 1439 };
        private bool gridChanged;

        public UC_SummerWinterTime(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            // Column Names double as XML attribute names in SaveList and LoadList, so renaming one
            // breaks loading files saved earlier; switchToLanguage changes only HeaderText.
            dataGridViewSW.Columns.Add("Entry", "Entry");
            dataGridViewSW.Columns[0].ReadOnly = true;
            foreach (string name in new string[] { "Offset", "Month", "DayOfMonth", "DayOfWeek", "MinuteOfDay" })
                dataGridViewSW.Columns.Add(name, name);
            dataGridViewSW.CellValueChanged += new DataGridViewCellEventHandler(dataGridViewSW_CellValueChanged);
            InitPage(label1, "Sommer-/Winterzeit", buttonApply, dataGridViewSW, "DaylightSavingTimes");
        }

        public void SummerWinter_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_ReadSummerWinter_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        /// <summary>
        /// One row per change: the root's entries that hold the values, or the root itself when it
        /// holds them directly.
        /// </summary>
        protected override void ShowLists()
        {
            // If the root is missing or invalid, the grid keeps whatever it showed before.
            ObisObj root = ParserObj.result.TryGetObisObj("SummerWinter_Root");
            if (root == null || !root.ValueIsValid) return;
            dataGridViewSW.Rows.Clear();
            List<ObisObj> changes = new List<ObisObj>();
            foreach (ObisObj entry in ListEntries(root))
                if (entry.HasChildNodes) changes.Add(entry);
            // With no child entries, the root itself holds the values and becomes the single row,
            // shown with an empty Entry cell.
            if (changes.Count == 0) changes.Add(root);
            foreach (ObisObj change in changes)
            {
                object[] cells = new object[6];
                // The empty Entry marks the root row; GetWriteList turns it back into the root's
                // own path.
                cells[0] = change == root ? "" : change.path.obisNr;
                for (int i = 0; i < Obis.Length; i++) cells[i + 1] = NodeText(ListChild(change, Obis[i]));
                dataGridViewSW.Rows.Add(cells);
            }
            // The rows now match the device, so nothing is pending for the next apply.
            gridChanged = false;
        }

        private void dataGridViewSW_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!filling) gridChanged = true;
        }

        /// <summary>
        /// Every value must be a whole number in its range.
        /// </summary>
        protected override void CheckList(StringBuilder de, StringBuilder en)
        {
            if (!gridChanged) return;
            foreach (DataGridViewRow row in dataGridViewSW.Rows)
            {
                for (int i = 0; i < Obis.Length; i++)
                {
                    long n;
                    // A null cell becomes "", which fails TryParse and is reported. Example: Month
                    // "13" gives "only 1 to 12 allowed". The row number is 1-based.
                    string v = Convert.ToString(row.Cells[i + 1].Value).Trim();
                    if (!long.TryParse(v, out n) || n < Min[i] || n > Max[i])
                    {
                        string column = dataGridViewSW.Columns[i + 1].HeaderText;
                        de.Append("\"" + column + "\" (Zeile " + (row.Index + 1) + "): nur " + Min[i] + " bis " + Max[i] + " zulässig.\n");
                        en.Append("\"" + column + "\" (row " + (row.Index + 1) + "): only " + Min[i] + " to " + Max[i] + " allowed.\n");
                    }
                }
            }
        }

        /// <summary>
        /// The rows as the list of changes to write, each at its place below the root.
        /// </summary>
        protected override ObisObj GetWriteList()
        {
            // Null means there is nothing to write for the list.
            if (!gridChanged) return null;
            SearchPath rootPath = RootPath("SummerWinter_Root", PathList.OBIS_SummerWinter_Root);
            ObisList changes = new ObisList();
            foreach (DataGridViewRow row in dataGridViewSW.Rows)
            {
                string entry = Convert.ToString(row.Cells[0].Value);
                // A row with an Entry gets that OBIS number with the root as path1; the root row
                // writes at the root's own number.
                SearchPath path = new SearchPath(entry == "" ? rootPath.obisNr : entry);
                if (entry != "") path.path1 = rootPath.obisNr;
                ObisList values = new ObisList();
                for (int i = 0; i < Obis.Length; i++)
                {
                    ObisObj value = NewNode(Obis[i], new SearchPath(Obis[i]), Convert.ToString(row.Cells[i + 1].Value).Trim());
                    // The offset may be negative and is sent as int; the other four values go as
                    // uint.
                    value.type = i == 0 ? "int" : "uint";
                    values.ElementList.Add(Obis[i], value);
                }
                changes.ElementList.Add(path.obisNr, NewNode(path.obisNr, path, values));
            }
            return NewNode("SummerWinter_Root", rootPath, changes);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            // Passes the change nodes in the order of ElementList.Values, or null when
            // GetWriteList had nothing to write.
            List<ObisObj> swList = list == null ? null : new List<ObisObj>(((ObisList)list.value).ElementList.Values);
            return rg.Build_WriteSummerWinter_Request(values, swList, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override void ListWritten()
        {
            // After this, the next apply sends no list until the grid is edited again.
            gridChanged = false;
        }

        protected override void SaveList(TextWriter tw)
        {
            foreach (DataGridViewRow row in dataGridViewSW.Rows)
            {
                // Writes one element per row with every column as an attribute, for example
                // <Change Entry="" Offset="60" Month="3" .../>, with values escaped by
                // SecurityElement.Escape.
                tw.Write("\t<Change");
                for (int i = 0; i < row.Cells.Count; i++)
                    tw.Write(" " + dataGridViewSW.Columns[i].Name + "=\"" + SecurityElement.Escape(Convert.ToString(row.Cells[i].Value)) + "\"");
                tw.WriteLine("/>");
            }
        }

        /// <summary>
        /// Loaded rows differ from the device's: they are written with the next apply.
        /// </summary>
        protected override void LoadList(XmlDocument doc)
        {
            XmlNodeList changes = doc.GetElementsByTagName("Change");
            // A file without Change elements leaves the current rows untouched.
            if (changes.Count == 0) return;
            dataGridViewSW.Rows.Clear();
            foreach (XmlNode change in changes)
            {
                object[] cells = new object[dataGridViewSW.Columns.Count];
                for (int i = 0; i < cells.Length; i++)
                {
                    XmlAttribute a = change.Attributes[dataGridViewSW.Columns[i].Name];
                    // A missing attribute becomes an empty cell. In a value column, CheckList then
                    // rejects it; in Entry, it makes the row the root row.
                    cells[i] = a == null ? "" : a.Value;
                }
                dataGridViewSW.Rows.Add(cells);
            }
            // The whole loaded grid counts as changed and goes to the device with the next apply.
            gridChanged = true;
        }

        public override void switchToLanguage(string lanId)
        {
            base.switchToLanguage(lanId);
            bool de = lanId == "DE";
            string[] headers = de ? new string[] { "Eintrag", "Versatz (min)", "Monat", "Tag", "Wochentag", "Minute des Tages" }
                                  : new string[] { "Entry", "Offset (min)", "Month", "Day", "Day of week", "Minute of day" };
            // The bound on Columns.Count guards against a header list longer than the grid.
            for (int i = 0; i < headers.Length && i < dataGridViewSW.Columns.Count; i++) dataGridViewSW.Columns[i].HeaderText = headers[i];
        }
    }
}
