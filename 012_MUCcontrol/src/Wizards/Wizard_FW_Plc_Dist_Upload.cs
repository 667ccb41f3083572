/*
 * Sets up a single-page firmware upload wizard. One UC_FW_Upload page, created with the PLCDIST
 * upload type, carries all four station points shown by the process monitor. The points are
 * attached to the page with indexes 1 to 4 and passed to buildStationPoints in the same order. The
 * monitor therefore shows selecting, checking, uploading and completion as steps within the one
 * page. Start hands control to the page, which reads firmware with the eRead_From_FW_Wiz source.
 * The wizard itself ignores station point clicks.
 */
using System.Windows.Forms;
using CommonData;

namespace MUCcontrol.Wizards
{
    public class Wizard_FW_Plc_Dist_Upload : Wizard 
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart;
        private ProcessMonitor.StationPoint sPoint_Start;
        private ProcessMonitor.StationPoint sPoint_A;
        private ProcessMonitor.StationPoint sPoint_B;
        private ProcessMonitor.StationPoint sPoint_Ende;
        private UsCtrlInfo ucStart_Info;

        public Wizard_FW_Plc_Dist_Upload(MUC_Device muc)
        {
            MUC_ref = muc;
            this.init();
        }
        /// <summary>
        /// The page does the work; the wizard only starts the firmware read and tags it with the
        /// wizard as its source.
        /// </summary>
        public override void Start()
        {
            ((UC_FW_Upload)ucStart).Firmeware_read(eReadSource.eRead_From_FW_Wiz);
        }
        private void init()
        {
            functionItemId = "FWPLCDISTUPLOAD";            
            // The upload type PLCDIST picks the distribution firmware flavour of the shared
            // upload page.
            this.ucStart = new UC_FW_Upload("ucFwDistUpload", MUC_ref,CommonResources.eUploadType.PLCDIST);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(this.userCtrlProcessMonitor);
            this.AddPage(ucStart);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "PLC-Firmware auswählen", "Firmware hochladen", "MUC PLC-Verteil-Firmware auswählen");
            this.sPoint_Start.addStationPointInfo("EN", "Select PLC-firmware", "Firmware upload", "Select MUC PLC-Distribution firmware");
            // The second argument is the point's index on the page. The four points use 1 through
            // 4 in process order.
            ucStart.setStationPointRef(this.sPoint_Start, 1);
            // The page's current station point starts at 0, which is below the first index
            // attached above.
            this.ucStart.CurrentSPointID = 0;
            this.ucStart_Info = new UsCtrlInfo();
            this.ucStart_Info.addInfo("DE", "Firmware hochladen\n\n", "Hier kann die MUC PLC-Verteil-Firmeware an den DC gesendet werden.", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "Firmware upload\n\n", "You can send the MUC PLC-distribution-firmware to the DC.", System.Drawing.Color.Blue);
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            this.sPoint_A = new ProcessMonitor.StationPoint();
            this.sPoint_A.addStationPointInfo("DE", "Firmware überprüfen", "Firmware hochladen", "Überprüfung der MUC PLC-Verteil-Firmware");
            this.sPoint_A.addStationPointInfo("EN", "Check firmware", "Firmware upload", "Checking of the MUC PLC-distribution-firmware");
            ucStart.setStationPointRef(this.sPoint_A, 2);
            this.sPoint_B = new ProcessMonitor.StationPoint();
            this.sPoint_B.addStationPointInfo("DE", "Firmware hochladen", "Firmware hochladen", "MUC PLC-Verteil-Firmware zum MUC DC hochladen");
            this.sPoint_B.addStationPointInfo("EN", "Firmware upload", "Firmware upload", "Upload the MUC PLC-distribution-firmware to the MUC DC");
            ucStart.setStationPointRef(this.sPoint_B, 3);

            // The final point has no separate page; like the others, it is attached to the upload
            // page, here with index 4.
            this.sPoint_Ende = new ProcessMonitor.StationPoint();
            this.sPoint_Ende.addStationPointInfo("DE", "Ende", "Firmware Upload", "Abschluss");
            this.sPoint_Ende.addStationPointInfo("EN", "End", "Firmware upload", "Completion.");
            ucStart.setStationPointRef(this.sPoint_Ende, 4);

            // The array order matches the indexes given to setStationPointRef, so the monitor and
            // the page agree on step order.
            this.stationPoints = new ProcessMonitor.StationPoint[] { sPoint_Start, sPoint_A, sPoint_B, sPoint_Ende };

            this.userCtrlProcessMonitor.buildStationPoints(this.stationPoints);
            
            this.CurrentPage = ucStart;
            // Focus is set with true here, while the DSL and activation wizards pass false.
            this.CurrentPage.focusStationPoint(true);
        }

        /// <summary>
        /// Clicking a station point has no effect in this wizard.
        /// </summary>
        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }
    }

}
