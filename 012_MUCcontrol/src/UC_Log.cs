/*
 * Lists the device's logbook entries for a chosen time window. LOG_read turns the period into a
 * begin and end time in seconds since 1970 (UTC), empties the collected profile and sends one read
 * job. OnAnswer parses each answer part into that same profile and redraws the whole grid from it.
 * EventText, with EventsOf, turns each entry's event code into a text. A read started by the
 * remote control stores its target directory in arcDirectory. The first OnAnswer or OnFailed call
 * that finds it set clears it and reports back, OnAnswer after saving the grid as CSV.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CommonData;
using MUCcontrol_DeviceHandler;
using MUC_Cfg_ResponseParser;

namespace MUCcontrol
{
    /// <summary>
    /// Reads the device's operating logbook for the chosen period (last hour, day, week or month)
    /// as a profile (RequestGenerator.Build_ReadDeviceLog_Request) and lists its entries with the
    /// event texts of PathList.LogDefinitions. Remote control (READ_LOGBOOK) reads it into a file.
    /// </summary>
    public partial class UC_Log : UC_DevicePage
    {
        /// <summary>
        /// The row entry with this object name supplies the Event column. Every other entry of the
        /// row goes into the Values column.
        /// </summary>
        private const string OBIS_Log_Event = "0x8181C789E2FF";
        /// <summary>
        /// Collects the rows of all answer parts of one read; only LOG_read empties it.
        /// </summary>
        private ProfileListResponses Profile = new ProfileListResponses();
        /// <summary>
        /// Set only by a remote-control read; non-null means a result must still be sent back.
        /// </summary>
        private string arcDirectory;

        public UC_Log(string pageID, MUC_Device muc) : base(pageID, muc)
        {
            InitializeComponent();
            comboBoxPeriod.Items.AddRange(new object[] { eTimeOption.HOUR, eTimeOption.DAY, eTimeOption.WEEK, eTimeOption.MONTH });
            comboBoxPeriod.SelectedItem = eTimeOption.DAY;
            // Column order matters: OnAnswer adds the cells in this order and SaveCsv reads cells
            // 0 to 3 by position.
            dataGridViewLog.Columns.Add("Time", "Time");
            dataGridViewLog.Columns.Add("Event", "Event");
            dataGridViewLog.Columns.Add("Text", "Text");
            dataGridViewLog.Columns.Add("Values", "Values");
            registerApplyContol(buttonRead);
            OnUCtrlLoaded();
        }

        protected override void OnDummy(eReadSource source)
        {
            LOG_read((eTimeOption)comboBoxPeriod.SelectedItem);
        }

        public void LOG_read(eTimeOption period)
        {
            uint now = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            // HOUR keeps the 3600 default. DAY gives 86400, WEEK 7 × 86400 = 604800, and MONTH 31
            // × 86400 = 2678400, so a month is always 31 days.
            uint span = 3600;
            switch (period)
            {
                case eTimeOption.DAY: span = 86400; break;
                case eTimeOption.WEEK: span = 7 * 86400; break;
                case eTimeOption.MONTH: span = 31 * 86400; break;
            }
            GetProfileListReqSequence sequence = new GetProfileListReqSequence();
            sequence.serverId = MUC_ref.ServerID;
            sequence.username = MUC_ref.Username;
            sequence.password = MUC_ref.Password;
            // The window ends now and begins span seconds earlier; for DAY that is now − 86400.
            sequence.beginTime = now - span;
            sequence.endTime = now;
            TID_List tids;
            XmlDocument doc = new RequestGenerator().Build_ReadDeviceLog_Request(sequence, out tids);
            setReadState(tids, null);
            // Emptied before sending, since OnAnswer lists the whole profile; rows of the previous
            // read would otherwise show again.
            Profile.Clear();
            Profile.Attention = "";
            labelResult.Text = "";
            MsgJob mj = BuildReqMj(doc, tids);
            mj.expectedRspVariant = CommonResources.eExpectedRspVariant.UnknownRspCount;
            SendMsgJob(mj, false, eReadSource.MUC);
        }

        /// <summary>
        /// Each part of the answer (the device handler keeps each answer document as a job of its
        /// own) adds its rows and is taken once; the read is complete with the close answer or an
        /// attention (the device refused the read).
        /// </summary>
        protected override bool OnAnswer(MsgJob mj)
        {
            // A part that does not parse is still taken, leaving the grid and status as they were.
            if (!ParserObj.ParseProfile(mj.XSmlResDoc, Profile)) return true;
            Status = eState.DATA_READY;
            // Rebuilt from the whole profile on each part, so rows from earlier parts are not
            // listed twice.
            dataGridViewLog.Rows.Clear();
            // an empty range is no error: the logbook holds no entry of the period
            bool ok = Profile.Attention == "" || string.Equals(Profile.Attention, Attention.OBIS_SML_ERR_RANGEEMPTY, StringComparison.OrdinalIgnoreCase);
            // Rows are listed only with no attention. A range-empty attention still counts as ok
            // and shows the entry count.
            if (Profile.Attention == "")
            {
                foreach (ProfileRow row in Profile)
                {
                    string code = "", values = "";
                    foreach (List<PeriodEntry> entries in row.period_List.Values)
                        foreach (PeriodEntry pe in entries)
                        {
                            // If a row holds several event entries, the last one wins. For
                            // example, other entries A=1 and B=2 give the Values text "A=1; B=2".
                            if (pe.ObjName == OBIS_Log_Event) code = pe.Value;
                            else values += (values == "" ? "" : "; ") + pe.ObjName + "=" + pe.Value;
                        }
                    dataGridViewLog.Rows.Add(FormatToTime(row.valTime), code, EventText(code), values);
                }
            }
            labelResult.ForeColor = ok ? Color.DarkGreen : Color.DarkRed;
            labelResult.Text = ok ? T(Profile.Count + " Einträge gelesen.", Profile.Count + " entries read.")
                                  : T("Logbuch nicht gelesen!", "Logbook not read!");
            InputEnable(true);
            if (arcDirectory != null)
            {
                // Copied and cleared before saving and reporting, so a later call does not report
                // the same request again.
                string dir = arcDirectory;
                arcDirectory = null;
                // The CSV is written only when the read was ok. "OK" is sent only when both the
                // read and the save succeed.
                SendARCCmdsToARCCtrl(new object[] { this, ok && SaveCsv(dir) ? "OK" : "Error" });
            }
            return true;
        }

        private string EventText(string code)
        {
            ulong no;
            Dictionary<ulong, LogEventText> texts;
            LogEventText text;
            string description;
            // "0x1A" is read as hex, giving 26, and "26" as decimal, also 26. Text that fails both
            // parses, an empty code included, yields "".
            if (code.StartsWith("0x")) { if (!ulong.TryParse(code.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out no)) return ""; }
            else if (!ulong.TryParse(code, out no)) return "";
            // Three lookups in turn: the device type's event section, the code within it, and the
            // text in the current language. A miss at any step yields "".
            if (PathList.LogDefinitions.LogDefByType.TryGetValue(EventsOf(MUC_ref.DeviceType), out texts) && texts.TryGetValue(no, out text) &&
                text.Description.TryGetValue(CurrentLanguageID, out description))
                return description;
            return "";
        }

        /// <summary>
        /// The device type whose events.csv section (PathList.InitEventlist) holds the texts of the
        /// type the connection sets (UC_Connect.DeviceTypeOf); the rights page finds that type's
        /// tree of rights (AccessRightTrees.DeviceTrees) under it too.
        /// </summary>
        internal static eDeviceType EventsOf(eDeviceType type)
        {
            switch (type)
            {
                case eDeviceType.ORIGA_DSL_ETHERNET: return eDeviceType.LANDSL;
                case eDeviceType.ORIGA_GPRS_DEVICE:
                case eDeviceType.ORIGA_DSL_ETHERNET_GPRS: return eDeviceType.GPRS;
                case eDeviceType.ORIGA_PLC_ETHERNET:
                case eDeviceType.ORIGA_PLC_POTS: return eDeviceType.PLC;
                case eDeviceType.ORIGA_DC_DEVICE: return eDeviceType.DC_GPRS;
                // Types with no mapping are looked up under their own value.
                default: return type;
            }
        }

        private bool SaveCsv(string dir)
        {
            try
            {
                // The name joins a local time stamp in yyyy-MM-dd_HH-mm-ss form, "_Logbook_", the
                // device type and the server ID.
                string file = Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "_Logbook_" + MUC_ref.DeviceType + "_" + MUC_ref.ServerID + ".csv");
                StringBuilder sb = new StringBuilder();
                foreach (DataGridViewRow r in dataGridViewLog.Rows)
                    sb.AppendLine(r.Cells[0].Value + ";" + r.Cells[1].Value + ";" + r.Cells[2].Value + ";" + r.Cells[3].Value);
                File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
                return true;
            }
            catch
            {
                // Any exception while building the path or writing the file ends as false,
                // reported back as "Error".
                return false;
            }
        }

        /// <summary>
        /// READING_LOGBOOK from the remote control: cmds[1] the directory, cmds[2] the period.
        /// </summary>
        public override void OnARCCtrlToUCtrlPage(object[] cmds)
        {
            // The command word is compared in upper case, so "read_logbook" matches too. Anything
            // with fewer than three elements is ignored.
            if (cmds != null && cmds.Length >= 3 && cmds[0].ToString().ToUpper() == "READ_LOGBOOK")
            {
                arcDirectory = cmds[1].ToString();
                // cmds[2] must be a boxed eTimeOption, or the cast throws. Selecting it keeps the
                // combo box showing the period that was read.
                comboBoxPeriod.SelectedItem = (eTimeOption)cmds[2];
                LOG_read((eTimeOption)cmds[2]);
            }
        }

        protected override void OnFailed()
        {
            labelResult.ForeColor = Color.DarkRed;
            labelResult.Text = T("Keine Antwort (Timeout).", "No answer (timeout).");
            // Clears the pending directory, so the remote control gets exactly one "Error" for a
            // read that timed out.
            if (arcDirectory != null)
            {
                arcDirectory = null;
                SendARCCmdsToARCCtrl(new object[] { this, "Error" });
            }
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            LOG_read((eTimeOption)comboBoxPeriod.SelectedItem);
        }

        /// <summary>
        /// Reads again (the period chosen on the page) unless a job of the page is still running.
        /// </summary>
        public override void refresh()
        {
            if (Status != eState.WAITING)
            {
                base.refresh();
                LOG_read((eTimeOption)comboBoxPeriod.SelectedItem);
            }
        }

        public override void switchToLanguage(string lanId)
        {
            label1.Text = T("Logbuch", "Logbook");
            labelPeriod.Text = T("Zeitraum", "Period");
            buttonRead.Text = T("Lesen", "Read");
            dataGridViewLog.Columns[0].HeaderText = T("Zeit", "Time");
            dataGridViewLog.Columns[1].HeaderText = T("Ereignis", "Event");
            dataGridViewLog.Columns[2].HeaderText = T("Beschreibung", "Description");
            dataGridViewLog.Columns[3].HeaderText = T("Werte", "Values");
        }
    }
}
