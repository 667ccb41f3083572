/*
 * Triggers a restart of the MUC through one UC_MUC_reset page under the function id "RESET". init
 * builds the page with one German and English station point and info text. Start calls SendDummyDJ
 * with RS_REMOTE_nologin_notime while WizStart is true. LoadData applies XML to the page and then
 * calls SendDummyDJ with RS_FILE. SaveData writes only the page's own output, with no WIZZARD
 * element around it.
 */
namespace MUCcontrol.Wizards
{
    using CommonData;
    using MUCcontrol;
    using ProcessMonitor;
    using System.IO;

    public class Wizard_MUC_reset : Wizard
    {
        private MUC_Device MUC_ref;
        private ProcessMonitor.StationPoint sPoint_Start;
        private MUCcontrol.UCtrlPage ucStart;
        private MUCcontrol.UsCtrlInfo ucStart_Info;
        /// <summary>
        /// True by default; the two-argument constructor can set it false so Start does nothing.
        /// </summary>
        private bool WizStart = true;

        public Wizard_MUC_reset(MUC_Device muc)
        {
            this.MUC_ref = muc;
            this.init();
        }

        public Wizard_MUC_reset(MUC_Device muc, bool start)
        {
            this.MUC_ref = muc;
            this.WizStart = start;
            this.init();
        }

        public override bool LoadData(string xml)
        {
            // A missing tree node returns false before the page is touched.
            if (base.treeNode == null)
            {
                return false;
            }
            this.ucStart.LoadData(xml);
            // The file source RS_FILE is used here, while Start uses RS_REMOTE_nologin_notime.
            this.ucStart.SendDummyDJ(eReadSource.RS_FILE);
            return true;
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public override void SaveData(TextWriter tw)
        {
            // The page's output goes straight to the writer, so the saved XML holds no WIZZARD
            // element from this wizard.
            this.ucStart.SaveData(tw);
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
            base.functionItemId = "RESET";
            // MUC_ref has been set by the constructor before this line runs.
            this.ucStart = new UC_MUC_reset("ucMUCreset", this.MUC_ref);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(base.userCtrlProcessMonitor);
            base.AddPage(this.ucStart);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "Reset", "MUC Reset", "Neustart des MUC");
            this.sPoint_Start.addStationPointInfo("EN", "Reset", "MUC Reset", "Restart the MUC");
            this.ucStart.setStationPointRef(this.sPoint_Start);
            this.ucStart_Info = new MUCcontrol.UsCtrlInfo();
            this.ucStart_Info.addInfo("DE", "MUC Reset\n\n", "Auslösen eines Neustarts", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "MUC Reset\n\n", "Trigger a restart of the MUC", System.Drawing.Color.Blue);
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            // The single station point becomes stationPoints, and that same array is given to
            // buildStationPoints.
            ProcessMonitor.StationPoint[] pointArray1 = new ProcessMonitor.StationPoint[] { this.sPoint_Start };
            base.stationPoints = pointArray1;
            base.userCtrlProcessMonitor.buildStationPoints(base.stationPoints);
            base.CurrentPage = this.ucStart;
            base.CurrentPage.focusStationPoint(false);
        }
    }
}
