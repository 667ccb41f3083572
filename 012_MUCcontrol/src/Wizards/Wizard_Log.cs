/*
 * Reads the device logbook through one UC_Log page registered under the function id "LOGBOOK". Its
 * single station point and info text come in German and English, and the info text gives typical
 * logbook sizes of 8000 entries for DC devices and 4000 for other devices. The constructor builds
 * everything through init, and Start asks the page to run SendDummyDJ with
 * RS_REMOTE_nologin_notime unless the wizard was created with start set to false.
 */
namespace MUCcontrol.Wizards
{
    using CommonData;
    using MUCcontrol;
    using ProcessMonitor;

    public class Wizard_Log : Wizard
    {
        private MUC_Device MUC_ref;
        private ProcessMonitor.StationPoint sPoint_Start;
        private MUCcontrol.UCtrlPage ucStart;
        private MUCcontrol.UsCtrlInfo ucStart_Info;
        /// <summary>
        /// True by default, so only the second constructor can turn it off and make Start do
        /// nothing.
        /// </summary>
        private bool WizStart = true;

        public Wizard_Log(MUC_Device muc)
        {
            // MUC_ref is set before init because init passes it to the UC_Log constructor.
            this.MUC_ref = muc;
            this.init();
        }

        public Wizard_Log(MUC_Device muc, bool start)
        {
            this.MUC_ref = muc;
            this.WizStart = start;
            this.init();
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public override void Start()
        {
            // With WizStart false no request is sent and the page stays as built.
            if (this.WizStart)
            {
                this.ucStart.SendDummyDJ(eReadSource.RS_REMOTE_nologin_notime);
            }
        }

        private void init()
        {
            base.functionItemId = "LOGBOOK";
            this.ucStart = new UC_Log("ucLogRead", this.MUC_ref);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(base.userCtrlProcessMonitor);
            base.AddPage(this.ucStart);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            // Both the German and the English station-point entries end with an empty description.
            this.sPoint_Start.addStationPointInfo("DE", "Lesen", "Logbuch auslesen", "");
            this.sPoint_Start.addStationPointInfo("EN", "Read", "Logbook readout", "");
            this.ucStart.setStationPointRef(this.sPoint_Start);
            this.ucStart_Info = new MUCcontrol.UsCtrlInfo();
            // German text in black, English in blue.
            this.ucStart_Info.addInfo("DE", "Logbuch auslesen\n\n", "Typische max. Grösse eines Logbuchs: DC:8000 Einträge, andere: 4000 Einträge", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "Logbook readout\n\n", "Typical max. size of a logbook: DC:8000 entries, others: 4000 entries", System.Drawing.Color.Blue);
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            ProcessMonitor.StationPoint[] pointArray1 = new ProcessMonitor.StationPoint[] { this.sPoint_Start };
            base.stationPoints = pointArray1;
            // buildStationPoints gets the same one-element array just stored in stationPoints.
            base.userCtrlProcessMonitor.buildStationPoints(base.stationPoints);
            base.CurrentPage = this.ucStart;
            base.CurrentPage.focusStationPoint(false);
        }
    }
}
