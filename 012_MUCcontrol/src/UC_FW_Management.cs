/*
 * Lists the device's firmware in a grid and writes firmware activations. Firmeware_read sends the
 * list request. OnRead fills the grid from GeraeteIdentifikation_FwListe, records the version of
 * an active entry whose name contains "CURRENT" and, for a remote READ_FWLIST, adds the rows to
 * the run's CSV file. Activate builds three leaves below the firmware root and sends them as a
 * write job. OnWritten and OnFailed show the outcome and report it to the remote control.
 * arcCommand holds the pending remote command between OnARCCtrlToUCtrlPage and these handlers, and
 * FileCreated is static, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CommonData;

namespace MUCcontrol
{
    /// <summary>
    /// The device's firmware list (name, version, active; RequestGenerator.Build_FwList_Request)
    /// and the activation of one of them: the firmware to activate, the action and its time
    /// written below the firmware root (Build_QuickUpdateFWActivationWrite_Request; the kernel
    /// update the same way with Build_FWSaferKernelUpdateWrite_Request). The remote control reads
    /// the list into a file of the run (READ_FWLIST) or activates (FW_ACTIVATING, FW_KERNELUPDATE).
    /// </summary>
    public partial class UC_FW_Management : UC_DevicePage
    {
        /// <summary>
        /// The run's list file exists: later devices of the run are added to it.
        /// </summary>
        public static bool FileCreated = false;

        /// <summary>
        /// The pending remote command in upper case, or null when none is pending; reportARC clears
        /// it. The directory and start time only form the CSV file name.
        /// </summary>
        private string arcCommand;
        private string arcDirectory;
        private DateTime arcStart;

        public UC_FW_Management(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            // SaveList, the activate button and switchToLanguage use the column indexes 0 (name),
            // 1 (version) and 2 (active).
            dataGridViewFw.Columns.Add("Name", "Name");
            dataGridViewFw.Columns.Add("Version", "Version");
            dataGridViewFw.Columns.Add("Active", "Active");
            registerApplyContol(buttonActivate);
            OnUCtrlLoaded();
        }

        public void Firmeware_read()
        {
            TID_List tids;
            XmlDocument doc = new RequestGenerator().Build_FwList_Request(MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
            SendJob(doc, tids, false, eReadSource.MUC);
        }

        /// <summary>
        /// Reads again unless a job of the page is still running.
        /// </summary>
        public override void refresh()
        {
            if (Status != eState.WAITING)
            {
                base.refresh();
                Firmeware_read();
            }
        }

        protected override void OnRead(bool ok)
        {
            // The grid is cleared even when the read failed, so no rows from an earlier read
            // remain.
            dataGridViewFw.Rows.Clear();
            ObisObj list = ParserObj.result.TryGetObisObj("GeraeteIdentifikation_FwListe");
            if (list != null && list.value is ObisList)
            {
                foreach (ObisObj fw in ((ObisList)list.value).ElementList.Values)
                {
                    // Elements whose value is not a list are skipped.
                    if (!(fw.value is ObisList)) continue;
                    string name = Text(fw, PathList.OBIS_FW_Name), version = Text(fw, PathList.OBIS_FW_Version);
                    string a = Convert.ToString(ObisObj.getValue((ObisList)fw.value, PathList.OBIS_FW_Active));
                    // Example: "TRUE" or "1" means active, while "0" does not; a null value
                    // becomes "" and so counts as inactive.
                    bool active = a.Equals("true", StringComparison.OrdinalIgnoreCase) || a == "1";
                    dataGridViewFw.Rows.Add(name, version, active ? "active" : "");
                    // Example: an active entry named "Current_App" sets CurrentFirmware to its
                    // version; a later matching entry overrides an earlier one.
                    if (active && name.ToUpper().Contains("CURRENT")) MUC_ref.CurrentFirmware = version;
                }
            }
            // Because of short-circuiting, SaveList runs only after a successful read, and "OK"
            // needs both the read and the save to succeed.
            if (arcCommand == "READ_FWLIST") reportARC(ok && SaveList() ? "OK" : "Error");
        }

        private static string Text(ObisObj fw, string obis)
        {
            object v = ObisObj.getValue((ObisList)fw.value, obis);
            if (v == null) return "";
            string s = v.ToString();
            // Values starting with "0x" go without that prefix to Converter.HexStr2OctetStr; a
            // null result falls back to the original string.
            return s.StartsWith("0x") ? Converter.HexStr2OctetStr(s.Substring(2)) ?? s : s;
        }

        /// <summary>
        /// The list of this device joins the run's file (one line per firmware).
        /// </summary>
        private bool SaveList()
        {
            try
            {
                // The file name comes from the run's start time, so every device of the same run
                // writes to the same file.
                string file = Path.Combine(arcDirectory, arcStart.ToString("yyyy-MM-dd_HH-mm-ss") + "_FirmwareList.csv");
                StringBuilder sb = new StringBuilder();
                // The header is written for the first device of a run, or again if the file has
                // gone missing in the meantime.
                if (!FileCreated || !File.Exists(file)) sb.AppendLine("ServerID;Name;Version;Active");
                foreach (DataGridViewRow r in dataGridViewFw.Rows)
                    sb.AppendLine(MUC_ref.ServerID + ";" + r.Cells[0].Value + ";" + r.Cells[1].Value + ";" + r.Cells[2].Value);
                // The first device overwrites any file of that name; later devices append to it,
                // and AppendAllText recreates the file if it is missing.
                if (FileCreated) File.AppendAllText(file, sb.ToString(), Encoding.UTF8);
                else File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
                FileCreated = true;
                return true;
            }
            catch
            {
                // Any exception gives false, which is reported as "Error"; a null directory, for
                // example, makes Path.Combine throw.
                return false;
            }
        }

        /// <summary>
        /// Writes the activation: index 2 activates the firmware of that name, other indexes by
        /// their number; time "" is at once, else its date (local) as seconds since 1970.
        /// </summary>
        public bool Activate(string name, int index, int action, string time, bool kernelUpdate)
        {
            // A number is taken directly as seconds. Other text is parsed as a local date in the
            // current culture and turned into UTC seconds since 1970. Text that fits neither
            // leaves 0, which means at once.
            long at = 0;
            DateTime t;
            if (!string.IsNullOrEmpty(time))
            {
                if (!long.TryParse(time, out at) && DateTime.TryParse(time, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out t))
                    at = (long)(t.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            }
            // Example: time "-5" gives at = -5 and is refused, as is index 2 with an empty name.
            if (index < 0 || action < 0 || at < 0 || (index == 2 && string.IsNullOrEmpty(name)))
            {
                ReportRefused("Firmware, Aktion oder Zeitpunkt ungültig.", "Firmware, action or time invalid.");
                return false;
            }
            ObisList values = new ObisList();
            // Example: index 2 with name "X" writes "X" as data, while index 1 writes the number 1
            // as uint.
            values.ElementList.Add(PathList.OBIS_FW_ToActivate, Leaf(PathList.OBIS_FW_ToActivate, index == 2 ? (object)name : index, index == 2 ? "data" : "uint"));
            values.ElementList.Add(PathList.OBIS_FW_ActionToDo, Leaf(PathList.OBIS_FW_ActionToDo, action, "uint"));
            values.ElementList.Add(PathList.OBIS_FW_ActionToDoAt, Leaf(PathList.OBIS_FW_ActionToDoAt, at, "uint"));
            // The root carries the three leaves as child nodes below PathList.OBIS_FW_Root.
            ObisObj root = new ObisObj() { FriendlyName = "FW_Root", path = new SearchPath(PathList.OBIS_FW_Root), value = values, HasChildNodes = true, ValueIsValid = true };
            RequestGenerator rg = new RequestGenerator();
            TID_List tids;
            // kernelUpdate chooses the builder; both builders get the same root and device
            // credentials.
            XmlDocument doc = kernelUpdate ? rg.Build_FWSaferKernelUpdateWrite_Request(null, root, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids)
                                           : rg.Build_QuickUpdateFWActivationWrite_Request(null, root, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tids);
            // Sent with true, unlike the list read, which sends false.
            SendJob(doc, tids, true, eReadSource.MUC);
            return true;
        }

        private static ObisObj Leaf(string obis, object value, string type)
        {
            return new ObisObj() { FriendlyName = obis, path = new SearchPath(obis), value = value, type = type, ValueIsValid = true };
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            if (dataGridViewFw.CurrentRow == null)
            {
                ReportRefused("Keine Firmware gewählt.", "No firmware chosen.");
                return;
            }
            // The button always activates by name (index 2) with action 1, at once, and never as a
            // kernel update.
            Activate(Convert.ToString(dataGridViewFw.CurrentRow.Cells[0].Value), 2, 1, "", false);
        }

        protected override void OnWritten(bool ok)
        {
            ShowResult(labelResult, ok, "Aktivierung übernommen.", "Activation accepted.", "Aktivierung abgelehnt!", "Activation refused!");
            // A result is reported only if a remote command is pending, and reportARC clears it.
            if (arcCommand != null) reportARC(ok ? "OK" : "Error");
        }

        protected override void OnFailed()
        {
            ShowResult(labelResult, null, "", "", "", "");
            // A failed job is reported to the remote control as "Timeout".
            if (arcCommand != null) reportARC("Timeout");
        }

        /// <summary>
        /// READ_FWLIST (directory, start of the run), FW_ACTIVATING and FW_KERNELUPDATE (name,
        /// index, action, time) from the remote control; an activation that can't be made is
        /// "Impracticable".
        /// </summary>
        public override void OnARCCtrlToUCtrlPage(object[] cmds)
        {
            // Commands with fewer than three entries are ignored, and any pending arcCommand stays
            // as it is.
            if (cmds == null || cmds.Length < 3) return;
            // Upper-casing makes command names case-insensitive.
            arcCommand = cmds[0].ToString().ToUpper();
            switch (arcCommand)
            {
                case "READ_FWLIST":
                    arcDirectory = cmds[1].ToString();
                    // The third entry must be a DateTime, or the cast throws.
                    arcStart = (DateTime)cmds[2];
                    Firmeware_read();
                    break;
                case "FW_ACTIVATING":
                case "FW_KERNELUPDATE":
                    // Activation needs five entries; if there are fewer, or Activate refuses,
                    // "Impracticable" is reported and the pending command is cleared.
                    if (cmds.Length < 5 || !Activate(Convert.ToString(cmds[1]), Convert.ToInt32(cmds[2]), Convert.ToInt32(cmds[3]), Convert.ToString(cmds[4]), arcCommand == "FW_KERNELUPDATE"))
                        reportARC("Impracticable");
                    break;
                default:
                    // Unknown commands clear the pending command, so no later reply is reported
                    // for them.
                    arcCommand = null;
                    break;
            }
        }

        private void reportARC(string result)
        {
            // Cleared before sending, so each command is reported only once.
            arcCommand = null;
            SendARCCmdsToARCCtrl(new object[] { this, result });
        }

        public override void switchToLanguage(string lanId)
        {
            // Any language ID other than "DE" gives English; only the third column header is
            // translated.
            bool de = lanId == "DE";
            label1.Text = de ? "Firmware-Verwaltung" : "Firmware management";
            buttonActivate.Text = de ? "Aktivieren" : "Activate";
            dataGridViewFw.Columns[2].HeaderText = de ? "Aktiv" : "Active";
        }
    }
}
