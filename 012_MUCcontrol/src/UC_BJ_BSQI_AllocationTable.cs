using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The allocation table of the KNX radio interface: its login (user, password) and the mapped
    /// collectors with the measured value each maps, entry by entry
    /// (RequestGenerator.Build_BJBSQIMappedDataRead_Request / Build_BJBSQIMappedDataWrite_Request).
    /// A changed table is written whole, a deleted row as an empty entry.
    /// </summary>
    public partial class UC_BJ_BSQI_AllocationTable : UC_ParamPage
    {
        private UC_BJ_BSQI bsqi;
        private bool tableChanged;
        private List<int> deviceEntries = new List<int>();

        public UC_BJ_BSQI_AllocationTable(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            AddField("BJBSQI_Username", lb_BJBSQI_Username, tb_BJBSQI_Username, true, "Benutzer");
            AddField("BJBSQI_Passwort", lb_BJBSQI_Passwort, tb_BJBSQI_Passwort, true, "Passwort");
            gridMapping.CellValueChanged += new DataGridViewCellEventHandler(table_Changed);
            gridMapping.UserDeletedRow += new DataGridViewRowEventHandler(table_Changed);
            buttonBack.Click += new EventHandler(buttonBack_Click);
            InitPage(label1, "KNX-Funk Zuordnung", button1, panelInputs, "BSQI_Allocation");
            Status = eState.NONE; // not read yet (IDLE is a read page's state)
        }

        public void setUCReference(UC_BJ_BSQI page)
        {
            bsqi = page;
        }

        public void BSQIMapped_read()
        {
            Read(eReadSource.MUC);
        }

        protected override XmlDocument BuildReadRequest(RequestGenerator rg, out TID_List tids)
        {
            return rg.Build_BJBSQIMappedDataRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        protected override XmlDocument BuildWriteRequest(RequestGenerator rg, Value_List values, ObisObj list, out TID_List tids)
        {
            List<ObisObj> collectors = null, meters = null;
            if (list != null)
            {
                collectors = new List<ObisObj> { ListChild(list, "BJBSQI_MappedCollectors") };
                meters = new List<ObisObj> { ListChild(list, "BJBSQI_MappedMeters") };
            }
            return rg.Build_BJBSQIMappedDataWrite_Request(values, collectors, meters, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
        }

        private void table_Changed(object sender, EventArgs e)
        {
            if (!filling) tableChanged = true;
        }

        /// <summary>
        /// One row per entry number: the collector and the measured value of that number.
        /// </summary>
        protected override void ShowLists()
        {
            SortedDictionary<int, string[]> rows = new SortedDictionary<int, string[]>();
            Take(rows, ParserObj.result.TryGetObisObj("BJBSQI_MappedCollectors"), 0);
            Take(rows, ParserObj.result.TryGetObisObj("BJBSQI_MappedMeters"), 1);
            gridMapping.Rows.Clear();
            deviceEntries.Clear();
            foreach (KeyValuePair<int, string[]> r in rows)
            {
                gridMapping.Rows.Add(r.Key, r.Value[0], r.Value[1]);
                deviceEntries.Add(r.Key);
            }
            tableChanged = false;
        }

        private static void Take(SortedDictionary<int, string[]> rows, ObisObj list, int col)
        {
            foreach (ObisObj e in ListEntries(list))
            {
                if (!e.ValueIsValid || e.path.obisNr.Length < 4) continue;
                int index = Converter.HexStringToSInt(e.path.obisNr.Substring(e.path.obisNr.Length - 2));
                if (!rows.ContainsKey(index)) rows[index] = new string[] { "", "" };
                rows[index][col] = e.value == null ? "" : e.value.ToString();
            }
        }

        private static string Cell(DataGridViewRow row, int col)
        {
            object v = row.Cells[col].Value;
            return v == null ? "" : v.ToString().Trim();
        }

        /// <summary>
        /// Both values of an entry are OBIS numbers in hex.
        /// </summary>
        protected override void CheckList(StringBuilder de, StringBuilder en)
        {
            if (!tableChanged) return;
            foreach (DataGridViewRow row in gridMapping.Rows)
            {
                if (row.IsNewRow) continue;
                for (int col = 1; col <= 2; col++)
                {
                    string h = Cell(row, col).Replace("0x", "");
                    bool hex = h.Length > 0 && h.Length % 2 == 0;
                    foreach (char c in h) hex &= Uri.IsHexDigit(c);
                    if (!hex)
                    {
                        de.Append("\"" + Cell(row, col) + "\": keine OBIS-Kennzahl (hex).\n");
                        en.Append("\"" + Cell(row, col) + "\": not an OBIS number (hex).\n");
                    }
                }
            }
        }

        protected override ObisObj GetWriteList()
        {
            if (!tableChanged) return null;
            ObisList collectors = new ObisList(), meters = new ObisList();
            List<int> used = new List<int>();
            foreach (DataGridViewRow row in gridMapping.Rows)
            {
                int index;
                if (row.IsNewRow) continue;
                if (!int.TryParse(Cell(row, 0), out index))
                {
                    index = 1;
                    foreach (DataGridViewRow r in gridMapping.Rows)
                    {
                        int n;
                        if (!r.IsNewRow && int.TryParse(Cell(r, 0), out n) && n >= index) index = n + 1;
                    }
                    row.Cells[0].Value = index;
                }
                used.Add(index);
                Entry(collectors, PathList.OBIS_BJ_BSQI_MappedCollector_NN + index.ToString("X2"), CommonResources.get0xHexNumber(Cell(row, 1)));
                Entry(meters, PathList.OBIS_BJ_BSQI_MappedMeasureValue_NN + index.ToString("X2"), CommonResources.get0xHexNumber(Cell(row, 2)));
            }
            foreach (int index in deviceEntries)
            {
                if (used.Contains(index)) continue;
                Entry(collectors, PathList.OBIS_BJ_BSQI_MappedCollector_NN + index.ToString("X2"), null);
                Entry(meters, PathList.OBIS_BJ_BSQI_MappedMeasureValue_NN + index.ToString("X2"), null);
            }
            ObisList both = new ObisList();
            both.ElementList.Add("BJBSQI_MappedCollectors", NewNode("BJBSQI_MappedCollectors", RootPath("BJBSQI_MappedCollectors", PathList.OBIS_BJ_BSQI_MappedCollector), collectors));
            both.ElementList.Add("BJBSQI_MappedMeters", NewNode("BJBSQI_MappedMeters", RootPath("BJBSQI_MappedMeters", PathList.OBIS_BJ_BSQI_MappedMeasureValue), meters));
            return NewNode("BSQI_Allocation", new SearchPath(), both);
        }

        /// <summary>
        /// An entry with its value; without one an empty entry, which removes it.
        /// </summary>
        private static void Entry(ObisList list, string obis, string value)
        {
            ObisObj o = NewNode(obis, new SearchPath(obis), value ?? "");
            o.ValueIsValid = value != null;
            list.ElementList.Add(obis, o);
        }

        protected override void ListWritten()
        {
            tableChanged = false;
            deviceEntries.Clear();
            foreach (DataGridViewRow row in gridMapping.Rows)
                if (!row.IsNewRow) deviceEntries.Add(int.Parse(Cell(row, 0)));
        }

        public override void switchToLanguage(string lanId)
        {
            base.switchToLanguage(lanId);
            bool de = lanId == "DE";
            buttonBack.Text = de ? "Zurück" : "Back";
            colCollector.HeaderText = de ? "Sammler (OBIS)" : "Collector (OBIS)";
            colValue.HeaderText = de ? "Messwert (OBIS)" : "Measured value (OBIS)";
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            if (bsqi == null) return;
            wizard.CurrentFocusedPage = bsqi;
            wizard.CurrentPage = bsqi;
            Msg wizMsg = new Msg(eCommandID.CC_WR_ADD_REFERENCES_OF_NEXT_PAGES);
            wizMsg.obj = wizard;
            onUCtrlPageToWizard(wizMsg);
        }
    }
}
