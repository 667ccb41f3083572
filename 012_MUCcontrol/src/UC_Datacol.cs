/*
 * Reads, edits and writes a device's data collectors. The fields step, writing, AllDevices and
 * AllDataMirrors carry state between calls. Step 1 fills AllDevices, and step 2 builds its
 * requests from that list, so DATACOL_read must finish before DATACOL_read2. OnAnswer routes each
 * parsed answer by writing and then by step, and raises OnReadComplete or OnWriteComplete. A write
 * runs setWriteSearchList, resetTIDList and getWriteReqMjobs in that order. Written clears the
 * change marks only after CheckWriteResponse accepts the answer. SaveData and LoadData move the
 * table to and from a PANEL XML fragment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;

namespace MUCcontrol
{
    /// <summary>
    /// The data collectors of the meters the device records (its data mirrors): step 1 reads the
    /// active meters (RequestGenerator.Build_ActiveDevicesRead_Request), step 2 each meter's data
    /// mirror and collectors (Build_DataCol_Request, one job per meter). The table shows one
    /// collector a row; a changed row is deleted and written anew, a deleted row deleted, a new row
    /// added at the meter's next free position (Build_WriteDataCol_Request, one job per meter). The
    /// collector wizard sends the page's jobs itself (setSearchList, getReqMjList,
    /// setWriteSearchList, getWriteReqMjobs) and shows only the meter it selected (setServerIdFilter).
    /// </summary>
    public partial class UC_Datacol : UC_DevicePage
    {
        /// <summary>
        /// Raised with the step just taken, 1 or 2. getReqMjList also raises it for step 2 when
        /// there is no meter to read.
        /// </summary>
        public delegate void OnReadComplete_Delegate(int step);
        public event OnReadComplete_Delegate OnReadComplete;
        /// <summary>
        /// Raised after a write answer is parsed, whether or not CheckWriteResponse accepts it, and
        /// also when getWriteReqMjobs has nothing to send.
        /// </summary>
        public delegate void OnWriteComplete_Delegate();
        public event OnWriteComplete_Delegate OnWriteComplete;

        /// <summary>
        /// OnAnswer treats answers as the meter list when this is 1 and as collector data for any
        /// other value.
        /// </summary>
        private int step = 1;
        /// <summary>
        /// Distinct, sorted server IDs from step 1. Step 2 sends one request per entry, and
        /// ReadMirrors looks up the answers by them.
        /// </summary>
        private List<string> AllDevices = new List<string>();
        /// <summary>
        /// Collectors per meter, keyed by server ID. The grid rows' Tags point into it, and write
        /// jobs are built from its change marks.
        /// </summary>
        private MirrorPerServerID AllDataMirrors = new MirrorPerServerID();
        /// <summary>
        /// Meter set by setServerIdFilter; null means no filter.
        /// </summary>
        private string serverIdFilter;
        /// <summary>
        /// Set by setFilteredServerId; DefaultValuesNeeded prefills new rows only while it is true.
        /// </summary>
        private bool filtered;
        /// <summary>
        /// ApplyGrid's result from the last setWriteSearchList; getWriteReqMjobs builds no job
        /// while it is false.
        /// </summary>
        private bool inputOk;

        public UC_Datacol(string pageID, MUC_Device muc, bool disableApply) : base(pageID, muc)
        {
            InitializeComponent();
            ApplyButton_ForceInvisible = disableApply;
            button1.Click += new EventHandler(button1_Click);
            dataGridView1.UserDeletingRow += new DataGridViewRowCancelEventHandler(dataGridView1_UserDeletingRow);
            dataGridView1.DefaultValuesNeeded += new DataGridViewRowEventHandler(dataGridView1_DefaultValuesNeeded);
            registerApplyContol(button1);
            OnUCtrlLoaded();
        }

        #region read
        /// <summary>
        /// Step 1: the active meters; its answer raises OnReadComplete(1).
        /// </summary>
        public void DATACOL_read()
        {
            // setSearchList comes first because it sets step and clears writing, and OnAnswer
            // reads both to route the answer.
            setSearchList(1);
            SendMsgJobs(getReqMjList(1), false, eReadSource.MUC);
        }

        /// <summary>
        /// Step 2: the data mirror and collectors of each active meter; OnReadComplete(2).
        /// </summary>
        public void DATACOL_read2()
        {
            setSearchList(2);
            List<MsgJob> jobs = getReqMjList(2);
            // With no jobs, getReqMjList has already raised OnReadComplete(2), so nothing is sent.
            if (jobs.Count > 0) SendMsgJobs(jobs, false, eReadSource.MUC);
        }

        public void setSearchList(int step)
        {
            this.step = step;
            writing = false;
            // The step 2 search list is built from AllDevices, so step 1 must have filled it
            // first.
            ParserObj.SetSearchList(step == 1 ? ParserObj.BuildActiveReadDevicesSearchList() : ParserObj.BuildReadDataColSearchList(AllDevices));
        }

        /// <summary>
        /// The read jobs of a step; with no meter to read in step 2 there are none, and the step
        /// is complete at once.
        /// </summary>
        public List<MsgJob> getReqMjList(int step)
        {
            RequestGenerator rg = new RequestGenerator();
            List<MsgJob> jobs = new List<MsgJob>();
            // RequestTID_ref is replaced on each call, so OnAnswer parses against this call's
            // requests only.
            RequestTID_ref = new TID_List();
            TID_List tids;
            if (step == 1)
            {
                XmlDocument doc = rg.Build_ActiveDevicesRead_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
                RequestTID_ref.Append(tids);
                jobs.Add(BuildReqMj(doc, tids));
            }
            else
            {
                foreach (string devId in AllDevices)
                {
                    // Each request is addressed to the meter's own server ID, whereas step 1 uses
                    // the device's ID.
                    XmlDocument doc = rg.Build_DataCol_Request(devId, MUC_ref.Username, MUC_ref.Password, out tids);
                    RequestTID_ref.Append(tids);
                    jobs.Add(BuildReqMj(doc, tids));
                }
                // No request means no answer will come, so the table is emptied and completion is
                // signalled here, before the empty list is returned.
                if (jobs.Count == 0)
                {
                    AllDataMirrors.Clear();
                    FillGrid();
                    if (OnReadComplete != null) OnReadComplete(2);
                }
            }
            return jobs;
        }

        /// <summary>
        /// Takes the answers of the current step (or write) once all have come.
        /// </summary>
        protected override bool OnAnswer(MsgJob mj)
        {
            // When parsing fails, false is returned before any status, field or event changes.
            if (!ParserObj.ParseWithSearchList(mj.XSmlResDoc, RequestTID_ref, true)) return false;
            // Status and input are restored before any handler runs, whichever branch follows.
            Status = eState.DATA_READY;
            InputEnable(true);
            // writing is checked before step, so a write answer is never taken as meter or
            // collector data.
            if (writing)
            {
                // Only the change marks wait for an accepted write; OnWriteComplete is raised
                // either way.
                if (CheckWriteResponse(ParserObj)) Written();
                if (OnWriteComplete != null) OnWriteComplete();
            }
            else if (step == 1)
            {
                ReadDevices();
                if (OnReadComplete != null) OnReadComplete(1);
            }
            else
            {
                ReadMirrors();
                if (OnReadComplete != null) OnReadComplete(2);
            }
            return true;
        }

        /// <summary>
        /// The server IDs of the active meters (each entry of the list holds one).
        /// </summary>
        private void ReadDevices()
        {
            AllDevices.Clear();
            // A refused read leaves AllDevices empty, and the check below then reports it as no
            // active meters.
            if (CheckReadResponse(ParserObj)) CollectServerIds(ParserObj.result.TryGetObisObj("AktiveSensoren_Root"), AllDevices);
            // Sorted so that step 2 sends its requests in server ID order.
            AllDevices.Sort();
            // An empty list puts the page in the error state; OnAnswer still raises
            // OnReadComplete(1) afterwards.
            if (AllDevices.Count == 0)
            {
                Status = eState.Error;
                if (uCtrlInfo != null)
                {
                    uCtrlInfo.addInfo("DE", "Lesen\n\n", "Keine aktiven Zähler.", System.Drawing.Color.DarkRed);
                    uCtrlInfo.addInfo("EN", "Read\n\n", "No active meters.", System.Drawing.Color.DarkRed);
                    uCtrlInfo.switchToLanguage();
                }
            }
        }

        /// <summary>
        /// Walks the tree depth first. An entry holding a server ID is taken when it is valid,
        /// non-null and not yet listed, and any other entry is searched below. An ID found in two
        /// branches is listed once.
        /// </summary>
        private static void CollectServerIds(ObisObj node, List<string> ids)
        {
            foreach (ObisObj child in ListEntries(node))
            {
                if (Is(child, PathList.OBIS_AktiveSensoren_ServerID))
                {
                    if (child.ValueIsValid && child.value != null && !ids.Contains(child.value.ToString())) ids.Add(child.value.ToString());
                }
                else CollectServerIds(child, ids);
            }
        }

        /// <summary>
        /// The data mirror (class, manufacturer) and collectors of each meter; a meter the device
        /// answers with an error has none.
        /// </summary>
        private void ReadMirrors()
        {
            AllDataMirrors.Clear();
            foreach (string devId in AllDevices)
            {
                DataMirror dm = new DataMirror();
                dm.ServerID = devId;
                // Answers are found under "Mirror_" and "Coll_" plus the server ID. A missing node
                // gives no entries, so the meter still gets an empty DataMirror.
                ObisObj mirror = ParserObj.result.TryGetObisObj("Mirror_" + devId);
                foreach (ObisObj item in ListEntries(mirror))
                {
                    // The class is taken as text. The manufacturer arrives as hex text, and its 0x
                    // is removed before HexStr2OctetStr converts it.
                    if (Is(item, "0x8181C78202FF")) dm.GeraeteKlasse = Text(item);
                    else if (Is(item, "0x8181C78203FF")) dm.Hersteller = Converter.HexStr2OctetStr(Text(item).Replace("0x", ""));
                }
                foreach (ObisObj coll in ListEntries(ParserObj.result.TryGetObisObj("Coll_" + devId)))
                {
                    string obis = coll.path != null ? coll.path.obisNr : "";
                    // Only valid entries whose OBIS number is 14 characters long and begins with
                    // the collector root head count as collectors; any other entry is skipped.
                    if (obis.Length != 14 || !obis.StartsWith(PathList.OBIS_Datensammler_Root_Head, StringComparison.OrdinalIgnoreCase) || !coll.ValueIsValid) continue;
                    DataCollector dc = new DataCollector();
                    // The last two characters hold the position, the inverse of the write side's
                    // ToString("X2"): position 10 is written as "0A" and read back from it.
                    dc.position = Converter.HexStringToSInt(obis.Substring(12, 2));
                    foreach (ObisObj item in ListEntries(coll))
                    {
                        // Active is true only for the exact text "True". A failed TryParse sets
                        // PeriodCount or Periods to 0.
                        if (Is(item, PathList.OBIS_Datensammler_active)) dc.active = Text(item) == "True";
                        else if (Is(item, PathList.OBIS_Datensammler_PeriodCount)) int.TryParse(Text(item), out dc.PeriodCount);
                        else if (Is(item, PathList.OBIS_Datensammler_Periods)) int.TryParse(Text(item), out dc.Periods);
                        else if (Is(item, PathList.OBIS_Datensammler_Obis_Id)) dc.Obis_Id = Text(item);
                        else if (Is(item, PathList.OBIS_Datensammler_Obis_List))
                            foreach (ObisObj value in ListEntries(item))
                                if (value.ValueIsValid && value.path.obisNr.Length == 14)
                                    dc.Obis_List.Add(new MeterValue { position = Converter.HexStringToSInt(value.path.obisNr.Substring(12, 2)), Obis_Id = Text(value) });
                    }
                    // When a position repeats, the first collector found is kept.
                    if (!dm.Collectors.ContainsKey(dc.position)) dm.Collectors.Add(dc.position, dc);
                }
                AllDataMirrors.Add(devId, dm);
            }
            FillGrid();
        }

        private static bool Is(ObisObj o, string obis)
        {
            // Hex digits match in either case; an entry without a path never matches.
            return o.path != null && string.Equals(o.path.obisNr, obis, StringComparison.OrdinalIgnoreCase);
        }

        private static string Text(ObisObj o)
        {
            // Invalid or null values read as the empty string, so callers need no null check.
            return o.ValueIsValid && o.value != null ? o.value.ToString() : "";
        }

        private static IEnumerable<ObisObj> ListEntries(ObisObj list)
        {
            // Anything that is not a list, null included, yields no entries, so callers can loop
            // without a check.
            if (list != null && list.value is ObisList) return ((ObisList)list.value).ElementList.Values;
            return new ObisObj[0];
        }
        #endregion read

        #region table
        /// <summary>
        /// One row a collector, by meter and position.
        /// </summary>
        private void FillGrid()
        {
            // The table is rebuilt from scratch. Each row's Tag holds its DataCollector, so
            // ApplyGrid and row deletion can reach it.
            dataGridView1.Rows.Clear();
            foreach (DataMirror dm in AllDataMirrors.Values)
            {
                foreach (DataCollector dc in dm.Collectors.Values)
                {
                    // Collectors marked for removal but not yet written stay out of the table.
                    if (dc.Status.ToBeRemoved) continue;
                    List<string> values = new List<string>();
                    foreach (MeterValue mv in dc.Obis_List) values.Add(mv.Obis_Id);
                    int i = dataGridView1.Rows.Add(dm.ServerID, dc.position, dc.active, dc.Obis_Id, dc.PeriodCount.ToString(), dc.Periods.ToString(), string.Join(";", values.ToArray()));
                    dataGridView1.Rows[i].Tag = dc;
                }
            }
            // Rows are added visible, so the filter is applied again after the rebuild.
            setFilteredServerId();
        }

        private void dataGridView1_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // New rows take the filtered meter, with Periods 1 and PeriodCount 0 as defaults.
            if (filtered && serverIdFilter != null) e.Row.Cells[colServerId.Index].Value = serverIdFilter;
            e.Row.Cells[colPeriods.Index].Value = "1";
            e.Row.Cells[colPeriodCount.Index].Value = "0";
        }

        private void dataGridView1_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataCollector dc = e.Row.Tag as DataCollector;
            DataMirror dm;
            // Only rows backed by a collector of a known meter are marked. The collector stays in
            // its mirror as ToBeRemoved until Written drops it. A new row that was never applied
            // just goes away.
            if (dc != null && AllDataMirrors.TryGetValue(Cell(e.Row, colServerId), out dm))
            {
                dc.Status.ToBeRemoved = true;
                dm.changed = true;
            }
        }

        private static string Cell(DataGridViewRow row, DataGridViewColumn col)
        {
            object v = row.Cells[col.Index].Value;
            return v == null ? "" : v.ToString().Trim();
        }

        /// <summary>
        /// Accepts text that, once every "0x" is removed, is a non-empty, even-length run of hex
        /// digits: "0x0A" and "ab12" pass, "0xA" and "" fail.
        /// </summary>
        private static bool IsHex(string s)
        {
            string h = s.Replace("0x", "");
            if (h.Length == 0 || h.Length % 2 != 0) return false;
            foreach (char c in h) if (!Uri.IsHexDigit(c)) return false;
            return true;
        }

        /// <summary>
        /// Takes the rows into the collectors: a row that differs from its collector marks it
        /// edited, a new row adds a collector. A refused value (unknown meter, OBIS number not in
        /// hex, count not a whole number) is named in the info panel and nothing is taken.
        /// </summary>
        private bool ApplyGrid()
        {
            // The first pass only validates and collects messages in both languages, so nothing
            // changes unless every row passes.
            StringBuilder de = new StringBuilder(), en = new StringBuilder();
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.IsNewRow) continue;
                string id = Cell(row, colServerId);
                int n;
                string at = " (" + id + ", " + Cell(row, colPosition) + ")";
                if (!AllDataMirrors.ContainsKey(id)) { de.Append("Zähler unbekannt" + at + "\n"); en.Append("Unknown meter" + at + "\n"); }
                if (!IsHex(Cell(row, colObisId))) { de.Append("OBIS-Kennzahl nicht hexadezimal" + at + "\n"); en.Append("OBIS number not hexadecimal" + at + "\n"); }
                // Both counts must parse as whole numbers of at least 0, and one message covers a
                // failure of either.
                if (!int.TryParse(Cell(row, colPeriodCount), out n) || n < 0 || !int.TryParse(Cell(row, colPeriods), out n) || n < 0)
                { de.Append("Periodenanzahl keine ganze Zahl >= 0" + at + "\n"); en.Append("Period count not a whole number >= 0" + at + "\n"); }
                // Empty pieces from doubled or trailing semicolons are skipped, and each other
                // piece must be hex.
                foreach (string v in Cell(row, colValues).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    if (!IsHex(v.Trim())) { de.Append("Messwert \"" + v + "\" nicht hexadezimal" + at + "\n"); en.Append("Value \"" + v + "\" not hexadecimal" + at + "\n"); }
            }
            if (de.Length > 0)
            {
                ReportRefused("Eingabe abgelehnt:\n" + de, "Input refused:\n" + en);
                return false;
            }
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.IsNewRow) continue;
                // The first pass has already refused unknown meters, so this lookup finds the
                // mirror.
                DataMirror dm = AllDataMirrors[Cell(row, colServerId)];
                DataCollector dc = row.Tag as DataCollector;
                if (dc == null)
                {
                    dc = new DataCollector();
                    // A new collector takes the lowest free position from 1 up: with 1, 2 and 4
                    // taken it gets 3.
                    dc.position = 1;
                    while (dm.Collectors.ContainsKey(dc.position)) dc.position++;
                    dc.Status.IsNew = true;
                    dm.Collectors.Add(dc.position, dc);
                    row.Tag = dc;
                    row.Cells[colPosition.Index].Value = dc.position;
                }
                List<MeterValue> values = new List<MeterValue>();
                foreach (string v in Cell(row, colValues).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    values.Add(new MeterValue { position = values.Count + 1, Obis_Id = CommonResources.get0xHexNumber(v.Trim()) });
                // A cell that does not hold a bool, such as an untouched new row, counts as
                // inactive.
                bool active = row.Cells[colActive.Index].Value is bool && (bool)row.Cells[colActive.Index].Value;
                string obisId = CommonResources.get0xHexNumber(Cell(row, colObisId));
                int periodCount = int.Parse(Cell(row, colPeriodCount)), periods = int.Parse(Cell(row, colPeriods));
                // A new collector always counts as changed. The OBIS number and the values compare
                // without regard to case, so retyping in another case is no change.
                if (dc.Status.IsNew || dc.active != active || !string.Equals(dc.Obis_Id, obisId, StringComparison.OrdinalIgnoreCase) || dc.PeriodCount != periodCount ||
                    dc.Periods != periods || ValuesText(dc.Obis_List) != ValuesText(values))
                {
                    dc.active = active;
                    dc.Obis_Id = obisId;
                    dc.PeriodCount = periodCount;
                    dc.Periods = periods;
                    dc.Obis_List = values;
                    dc.Status.Edited = true;
                    dm.changed = true;
                }
            }
            return true;
        }

        private static string ValuesText(List<MeterValue> values)
        {
            StringBuilder sb = new StringBuilder();
            // Each entry is followed by ';', so ["A","B"] gives "A;B;" and ["AB"] gives "AB;", and
            // the two never match.
            foreach (MeterValue mv in values) sb.Append(mv.Obis_Id.ToUpperInvariant()).Append(';');
            return sb.ToString();
        }

        public void setServerIdFilter(string serverId)
        {
            serverIdFilter = serverId;
        }

        /// <summary>
        /// Shows only the collectors of the meter set by setServerIdFilter; new rows belong to it.
        /// </summary>
        public void setFilteredServerId()
        {
            // Rows compare by exact trimmed text, and the new-row placeholder stays visible.
            filtered = serverIdFilter != null;
            dataGridView1.CurrentCell = null;
            foreach (DataGridViewRow row in dataGridView1.Rows)
                if (!row.IsNewRow) row.Visible = !filtered || Cell(row, colServerId) == serverIdFilter;
        }

        public void removeServerIdFilter()
        {
            serverIdFilter = null;
            setFilteredServerId();
        }
        #endregion table

        #region write
        /// <summary>
        /// Takes the table's changes for the write; getWriteReqMjobs sets the search list of the
        /// requests it builds.
        /// </summary>
        public void setWriteSearchList()
        {
            // writing is set even when ApplyGrid refused the input; inputOk keeps the verdict for
            // getWriteReqMjobs.
            inputOk = ApplyGrid();
            writing = true;
        }

        public void resetTIDList()
        {
            // Must run before getWriteReqMjobs, which appends to RequestTID_ref rather than
            // replacing it.
            RequestTID_ref = new TID_List();
        }

        /// <summary>
        /// One write job per changed meter: its edited and removed collectors deleted, its edited
        /// ones written anew. With nothing to write, or the table's input refused, there is no job
        /// and the write is complete at once.
        /// </summary>
        public List<MsgJob> getWriteReqMjobs()
        {
            List<MsgJob> jobs = new List<MsgJob>();
            RequestGenerator rg = new RequestGenerator();
            foreach (DataMirror dm in AllDataMirrors.Values)
            {
                // Refused input or an unchanged meter yields no job.
                if (!inputOk || !dm.changed) continue;
                ObisList deletes = new ObisList(), writes = new ObisList();
                foreach (DataCollector dc in dm.Collectors.Values)
                {
                    // The collector's OBIS number is the root head plus the position in two hex
                    // digits, e.g. 10 gives "0A".
                    string obis = PathList.OBIS_Datensammler_Root_Head + dc.position.ToString("X2");
                    // Edited collectors are deleted and then written again, while removed ones are
                    // only deleted. A new collector is marked edited, so its position is deleted
                    // before its first write.
                    if (dc.Status.ToBeRemoved || dc.Status.Edited) deletes.ElementList.Add(obis, Node(obis, null, null));
                    if (dc.Status.ToBeRemoved || !dc.Status.Edited) continue;
                    ObisList items = new ObisList(), values = new ObisList();
                    Add(items, PathList.OBIS_Datensammler_active, "bool", dc.active ? "True" : "False");
                    Add(items, PathList.OBIS_Datensammler_PeriodCount, "uint", dc.PeriodCount.ToString());
                    Add(items, PathList.OBIS_Datensammler_Periods, "uint", dc.Periods.ToString());
                    Add(items, PathList.OBIS_Datensammler_Obis_Id, "data", dc.Obis_Id);
                    foreach (MeterValue mv in dc.Obis_List)
                        Add(values, PathList.OBIS_Datensammler_Obis_List_Head + mv.position.ToString("X2"), "data", mv.Obis_Id);
                    // The value list is attached even when it has no entries.
                    items.ElementList.Add(PathList.OBIS_Datensammler_Obis_List, Node(PathList.OBIS_Datensammler_Obis_List, null, values));
                    writes.ElementList.Add(obis, Node(obis, null, items));
                }
                // A changed meter whose collectors carry no marks sends nothing.
                if (deletes.ElementList.Count == 0 && writes.ElementList.Count == 0) continue;
                TID_List tids;
                // The request holds an empty mirror node plus the writes and the deletes, each
                // under the collector root, and is addressed to the meter.
                XmlDocument doc = rg.Build_WriteDataCol_Request(Node(PathList.OBIS_Datenspiegel_Root, null, new ObisList()), Node(PathList.OBIS_Datensammler_Root, null, writes),
                    Node(PathList.OBIS_Datensammler_Root, null, deletes), dm.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
                RequestTID_ref.Append(tids);
                jobs.Add(BuildReqMj(doc, tids));
            }
            // The search list covers every TID appended in this round, so the answers of all
            // meters are parsed against it.
            ParserObj.SetSearchList(SearchListOf(RequestTID_ref));
            // No job means no answer will come, so completion is signalled here; writing stays
            // set.
            if (jobs.Count == 0 && OnWriteComplete != null) OnWriteComplete();
            return jobs;
        }

        /// <summary>
        /// A node of a write: a list (value an ObisList), a leaf of type type, or with neither an
        /// empty entry, which deletes it.
        /// </summary>
        private static ObisObj Node(string obis, string type, object value)
        {
            ObisObj o = new ObisObj();
            o.FriendlyName = obis;
            o.path = new SearchPath(obis);
            o.type = type ?? "";
            // A missing type or value is stored as an empty string, and ValueIsValid is false only
            // when no value was given.
            o.value = value ?? "";
            o.HasChildNodes = value is ObisList;
            o.ValueIsValid = value != null;
            return o;
        }

        private static void Add(ObisList list, string obis, string type, string value)
        {
            list.ElementList.Add(obis, Node(obis, type, value));
        }

        /// <summary>
        /// The device took the write: the collectors are as the table shows them.
        /// </summary>
        private void Written()
        {
            foreach (DataMirror dm in AllDataMirrors.Values)
            {
                List<int> removed = new List<int>();
                foreach (DataCollector dc in dm.Collectors.Values)
                {
                    // Removed positions are collected first and dropped after the loop, so
                    // Collectors is not changed while it is enumerated.
                    if (dc.Status.ToBeRemoved) removed.Add(dc.position);
                    dc.Status.Reset();
                }
                foreach (int pos in removed) dm.Collectors.Remove(pos);
                dm.changed = false;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            setWriteSearchList();
            // The input was refused and the info panel already names the rows, so nothing is sent.
            if (!inputOk) return;
            resetTIDList();
            List<MsgJob> jobs = getWriteReqMjobs();
            // With no job, getWriteReqMjobs has already raised OnWriteComplete.
            if (jobs.Count > 0) SendMsgJobs(jobs, true, eReadSource.MUC);
        }
        #endregion write

        #region base
        public override void InputEnable(bool enable)
        {
            base.InputEnable(enable);
            dataGridView1.Enabled = enable;
        }

        public override void refresh()
        {
            // No new read is started while a request is pending.
            if (Status != eState.WAITING)
            {
                base.refresh();
                // A refresh only starts step 1; DATACOL_read2 is not called here.
                DATACOL_read();
            }
        }

        public override void switchToLanguage(string lanId)
        {
            // Any language ID other than "DE" gets the English texts.
            bool de = lanId == "DE";
            label1.Text = de ? "Datenspiegel und Sammler" : "Data mirrors and collectors";
            button1.Text = de ? "Übernehmen" : "Apply";
            colServerId.HeaderText = de ? "Zähler (Server-ID)" : "Meter (server ID)";
            colActive.HeaderText = de ? "Aktiv" : "Active";
            colObisId.HeaderText = de ? "OBIS-Kennzahl" : "OBIS number";
            colPeriodCount.HeaderText = de ? "Periodenanzahl" : "Period count";
            colPeriods.HeaderText = de ? "Perioden" : "Periods";
            colValues.HeaderText = de ? "Messwerte (;)" : "Values (;)";
        }

        /// <summary>
        /// The collectors as the table holds them, one Collector element each.
        /// </summary>
        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<PANEL Type=\"Mirror\">");
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.IsNewRow) continue;
                // Text is escaped for XML attributes. Active is written as the bool text "True" or
                // "False", which LoadData compares against.
                tw.WriteLine("\t<Collector ServerId=\"" + SecurityElement.Escape(Cell(row, colServerId)) + "\" Active=\"" + (row.Cells[colActive.Index].Value is bool && (bool)row.Cells[colActive.Index].Value) +
                    "\" ObisId=\"" + SecurityElement.Escape(Cell(row, colObisId)) + "\" PeriodCount=\"" + SecurityElement.Escape(Cell(row, colPeriodCount)) + "\" Periods=\"" +
                    SecurityElement.Escape(Cell(row, colPeriods)) + "\" Values=\"" + SecurityElement.Escape(Cell(row, colValues)) + "\"/>");
            }
            tw.WriteLine("</PANEL>");
        }

        /// <summary>
        /// Shows the saved collectors as new ones of their meters: the next write puts them on
        /// the device.
        /// </summary>
        public override void LoadData(string xml)
        {
            IsImported = true;
            XmlDocument doc = new XmlDocument();
            // With no XmlResolver, external resources named in the file are not fetched.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            AllDevices.Clear();
            AllDataMirrors.Clear();
            dataGridView1.Rows.Clear();
            foreach (XmlElement c in doc.GetElementsByTagName("Collector"))
            {
                string id = c.GetAttribute("ServerId");
                // Each server ID gets one empty mirror however many rows it has. Every loaded row
                // has no Tag, so ApplyGrid treats it as new.
                if (!AllDataMirrors.ContainsKey(id))
                {
                    AllDevices.Add(id);
                    AllDataMirrors.Add(id, new DataMirror { ServerID = id });
                }
                // The position is left empty; ApplyGrid assigns it at the next apply.
                dataGridView1.Rows.Add(id, null, c.GetAttribute("Active") == "True", c.GetAttribute("ObisId"), c.GetAttribute("PeriodCount"), c.GetAttribute("Periods"), c.GetAttribute("Values"));
            }
            setFilteredServerId();
        }
        #endregion base
    }
}
