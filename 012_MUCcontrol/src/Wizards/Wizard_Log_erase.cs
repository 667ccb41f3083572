/*
 * Lets the user delete the device logbook through one UC_Log_erase page under the function id
 * "LOGBOOKERASE". The constructors set the device and an optional start flag, then init creates
 * the page, its German and English station point and info texts, and the process-monitor display
 * with that one point. Start calls SendDummyDJ on the page with RS_REMOTE_nologin_notime, but only
 * while WizStart is true.
 */
namespace MUCcontrol.Wizards
{
    using CommonData;
    using MUCcontrol;
    using ProcessMonitor;

    public class Wizard_Log_erase : Wizard
    {
        private MUC_Device MUC_ref;
        private ProcessMonitor.StationPoint sPoint_Start;
        private MUCcontrol.UCtrlPage ucStart;
        private MUCcontrol.UsCtrlInfo ucStart_Info;
        /// <summary>
        /// Stays true unless the flag constructor sets it, which decides whether Start contacts the
        /// device.
        /// </summary>
        private bool WizStart = true;

        public Wizard_Log_erase(MUC_Device muc)
        {
            this.MUC_ref = muc;
            this.init();
        }

        public Wizard_Log_erase(MUC_Device muc, bool start)
        {
            // The flag is stored before init, although init itself does not read it.
            this.MUC_ref = muc;
            this.WizStart = start;
            this.init();
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public override void Start()
        {
            if (this.WizStart)
            {
                this.ucStart.SendDummyDJ(eReadSource.RS_REMOTE_nologin_notime);
            }
        }

        private void init()
        {
            base.functionItemId = "LOGBOOKERASE";
            // The page receives the device reference set in the constructor.
            this.ucStart = new UC_Log_erase("ucLogErase", this.MUC_ref);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(base.userCtrlProcessMonitor);
            base.AddPage(this.ucStart);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "Löschen", "Logbuch löschen", "");
            this.sPoint_Start.addStationPointInfo("EN", "Delete", "Delete Logbook", "");
            this.ucStart.setStationPointRef(this.sPoint_Start);
            this.ucStart_Info = new MUCcontrol.UsCtrlInfo();
            // German text is black and English blue; switchToLanguage runs after both are added.
            this.ucStart_Info.addInfo("DE", "Logbuch löschen\n\n", "Hier können Sie das Betriebslogbuch löschen", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "Delete Logbook\n\n", "Here you may delete the device logbook.", System.Drawing.Color.Blue);
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            ProcessMonitor.StationPoint[] pointArray1 = new ProcessMonitor.StationPoint[] { this.sPoint_Start };
            // The one-element array becomes stationPoints before buildStationPoints receives it.
            base.stationPoints = pointArray1;
            base.userCtrlProcessMonitor.buildStationPoints(base.stationPoints);
            base.CurrentPage = this.ucStart;
            base.CurrentPage.focusStationPoint(false);
        }
    }
}
