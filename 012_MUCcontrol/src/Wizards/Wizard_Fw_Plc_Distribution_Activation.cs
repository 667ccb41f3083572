/*
 * Sets up a one-page wizard around a UC_FW_Dist_Activatation page for distributing or activating
 * PLC firmware. The page gets a single station point and help text in German and English. Start
 * delegates entirely to the page's own Start, and station point clicks are ignored.
 */
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol.Wizards
{
    public class Wizard_Fw_Plc_Distribution_Activation : Wizard 
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart;
        private ProcessMonitor.StationPoint sPoint_Start;
        private UsCtrlInfo ucStart_Info;

        public Wizard_Fw_Plc_Distribution_Activation(MUC_Device muc)
        {
            MUC_ref = muc;
            this.init();
        }
        public override void Start()
        {
            ((UC_FW_Dist_Activatation)ucStart).Start();
        }
        private void init()
        {
            functionItemId = "FWPLCDISTACTIVATION";
            // The page gets the device reference, a link back to this wizard and the shared
            // process monitor before it is added.
            this.ucStart = new UC_FW_Dist_Activatation("ucFwDistAct", MUC_ref);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(this.userCtrlProcessMonitor);
            this.AddPage(ucStart);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "Verwalten", "PLC-Verteil-Firmware", "PLC-Firmware verteilen oder aktivieren");
            this.sPoint_Start.addStationPointInfo("EN", "Management", "PLC-distrib.-firmware", "Distribute or activate the PLC-firmware");
            // The single station point is attached without an index, unlike the numbered points of
            // the upload wizard.
            ucStart.setStationPointRef(this.sPoint_Start);
            this.ucStart_Info = new UsCtrlInfo();
            this.ucStart_Info.addInfo("DE", "Verteil-Firmware\n\n", "Hier kann die PLC-Firmware verteilt oder aktiviert werden.", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "Distribution firmware\n\n", "You can distribute or activate the PLC-firmware.", System.Drawing.Color.Blue);
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            // The process monitor is built from this one station point.
            this.stationPoints = new ProcessMonitor.StationPoint[] { sPoint_Start };
            this.userCtrlProcessMonitor.buildStationPoints(this.stationPoints);
            this.CurrentPage = ucStart;
            // As in the DSL wizard, focus is set with false.
            this.CurrentPage.focusStationPoint(false);
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }
    }

}
