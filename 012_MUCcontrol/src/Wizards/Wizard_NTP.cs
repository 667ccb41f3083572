/*
 * Shows and edits NTP parameters through one UC_DC_NTP page under the function id "NTP". The
 * constructors store the device and an optional start flag before calling init, which builds the
 * page, its German and English station point and info texts, and the process-monitor display.
 * Start calls NTP_read on the page while WizStart is true. LoadData hands XML to the page and then
 * calls SendDummyDJ with RS_FILE. SaveData wraps the page's output in a WIZZARD element of type
 * "NTP".
 */
namespace MUCcontrol.Wizards
{
    using CommonData;
    using MUCcontrol;
    using ProcessMonitor;
    using System;
    using System.IO;

    public class Wizard_NTP : Wizard
    {
        private MUC_Device MUC_ref;
        private ProcessMonitor.StationPoint sPoint_Start;
        private MUCcontrol.UCtrlPage ucStart;
        private MUCcontrol.UsCtrlInfo ucStart_Info;
        /// <summary>
        /// True unless the flag constructor sets false, in which case Start does not read from the
        /// device.
        /// </summary>
        private bool WizStart = true;

        public Wizard_NTP(MUC_Device muc)
        {
            this.MUC_ref = muc;
            this.init();
        }

        public Wizard_NTP(MUC_Device muc, bool start)
        {
            this.MUC_ref = muc;
            this.WizStart = start;
            this.init();
        }

        public override bool LoadData(string xml)
        {
            if (base.treeNode == null)
            {
                // The caller gets false and the page stays unchanged when no tree node is set.
                return false;
            }
            this.ucStart.LoadData(xml);
            // Called only after the page has loaded the XML.
            this.ucStart.SendDummyDJ(eReadSource.RS_FILE);
            return true;
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public override void SaveData(TextWriter tw)
        {
            // Example output: the opening <WIZZARD Type="NTP"> line, then the page's own XML, then
            // </WIZZARD>.
            tw.WriteLine("<WIZZARD Type=\"NTP\">");
            this.ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }

        public override void Start()
        {
            if (this.WizStart)
            {
                ((UC_DC_NTP) this.ucStart).NTP_read();
            }
        }

        private void init()
        {
            base.functionItemId = "NTP";
            // Needs MUC_ref, which the constructor sets before init runs.
            this.ucStart = new UC_DC_NTP("ucDC_NTP", this.MUC_ref);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(base.userCtrlProcessMonitor);
            base.AddPage(this.ucStart);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "Verwalten", "NTP verwalten", "NTP Parameter einsehen oder ändern");
            this.sPoint_Start.addStationPointInfo("EN", "Management", "NTP management", "Look or change NTP parameters");
            this.ucStart.setStationPointRef(this.sPoint_Start);
            this.ucStart_Info = new MUCcontrol.UsCtrlInfo();
            // German text black, English blue; switchToLanguage follows once both are added.
            this.ucStart_Info.addInfo("DE", "NTP\n\n", "NTP Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "NTP\n\n", "NTP parameters can be looked or changed here.", System.Drawing.Color.Blue);
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            ProcessMonitor.StationPoint[] pointArray1 = new ProcessMonitor.StationPoint[] { this.sPoint_Start };
            // That same one-element array is passed to buildStationPoints next.
            base.stationPoints = pointArray1;
            base.userCtrlProcessMonitor.buildStationPoints(base.stationPoints);
            base.CurrentPage = this.ucStart;
            base.CurrentPage.focusStationPoint(false);
        }
    }
}
