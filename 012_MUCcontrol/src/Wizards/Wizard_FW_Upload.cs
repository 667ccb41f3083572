/*
 * Runs a firmware upload to a MUC through one UC_FW_Upload page created with upload type MUC,
 * under the function id "FWUPLOAD". init attaches four station points to that page, numbered 1 to
 * 4 for selecting, checking and uploading the firmware and for completion, and shows them in that
 * order in the process monitor. Start has no start flag and always asks the page to read the
 * firmware with the source RS_FILE_OR_DC. Every station point carries a German and an English
 * title, heading and description.
 */
namespace MUCcontrol.Wizards
{
    using CommonData;
    using MUCcontrol;
    using ProcessMonitor;

    public class Wizard_FW_Upload : Wizard
    {
        /// <summary>
        /// Device handed to the page in init; it must be set before init is called.
        /// </summary>
        private MUC_Device MUC_ref;
        private ProcessMonitor.StationPoint sPoint_A;
        private ProcessMonitor.StationPoint sPoint_B;
        private ProcessMonitor.StationPoint sPoint_Ende;
        private ProcessMonitor.StationPoint sPoint_Start;
        private MUCcontrol.UCtrlPage ucStart;
        private MUCcontrol.UsCtrlInfo ucStart_Info;

        public Wizard_FW_Upload(MUC_Device muc)
        {
            this.MUC_ref = muc;
            this.init();
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        /// <summary>
        /// Called without any guard, so every Start begins a firmware read.
        /// </summary>
        public override void Start()
        {
            ((UC_FW_Upload) this.ucStart).Firmeware_read(eReadSource.RS_FILE_OR_DC);
        }

        private void init()
        {
            base.functionItemId = "FWUPLOAD";
            this.ucStart = new UC_FW_Upload("ucFwUpload", this.MUC_ref, CommonResources.eUploadType.MUC);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(base.userCtrlProcessMonitor);
            base.AddPage(this.ucStart);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "Firmware auswählen", "Firmware hochladen", "MUC DC Firmware auswählen.");
            this.sPoint_Start.addStationPointInfo("EN", "Select firmware", "Firmware upload", "Select MUC DC firmware.");
            // The number passed with each station point ties it to a stage of the page:
            // sPoint_Start is 1, sPoint_A 2, sPoint_B 3 and sPoint_Ende 4.
            this.ucStart.setStationPointRef(this.sPoint_Start, 1);
            // CurrentSPointID starts at 0, below the lowest number 1 given to any station point.
            this.ucStart.CurrentSPointID = 0;
            this.ucStart_Info = new MUCcontrol.UsCtrlInfo();
            // German info text is drawn in black, the English one in blue.
            this.ucStart_Info.addInfo("DE", "Firmware hochladen\n\n", "Hier kann die Firmeware an den MUC gesendet werden.", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "Firmware upload\n\n", "You can send the firmware to the MUC.", System.Drawing.Color.Blue);
            // switchToLanguage runs only after both languages have been added.
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            this.sPoint_A = new ProcessMonitor.StationPoint();
            this.sPoint_A.addStationPointInfo("DE", "Firmware überprüfen", "Firmware hochladen", "Überprüfung der MUC Firmware.");
            this.sPoint_A.addStationPointInfo("EN", "Check firmware", "Firmware upload", "Checking of the MUC firmware.");
            this.ucStart.setStationPointRef(this.sPoint_A, 2);
            this.sPoint_B = new ProcessMonitor.StationPoint();
            this.sPoint_B.addStationPointInfo("DE", "Firmware hochladen", "Firmware hochladen", "Firmware zum MUC hochladen.");
            this.sPoint_B.addStationPointInfo("EN", "Firmware upload", "Firmware upload", "Upload the firmware to the MUC.");
            this.ucStart.setStationPointRef(this.sPoint_B, 3);
            this.sPoint_Ende = new ProcessMonitor.StationPoint();
            this.sPoint_Ende.addStationPointInfo("DE", "Ende", "Firmware hochladen", "Abschluss");
            this.sPoint_Ende.addStationPointInfo("EN", "End", "Firmware upload", "Completion.");
            this.ucStart.setStationPointRef(this.sPoint_Ende, 4);
            // Array order matches the numbers 1 to 4, so the process monitor lists select, check,
            // upload and end in sequence.
            ProcessMonitor.StationPoint[] pointArray1 = new ProcessMonitor.StationPoint[] { this.sPoint_Start, this.sPoint_A, this.sPoint_B, this.sPoint_Ende };
            base.stationPoints = pointArray1;
            base.userCtrlProcessMonitor.buildStationPoints(base.stationPoints);
            base.CurrentPage = this.ucStart;
            // focusStationPoint is called with true once the page is current and all four station
            // points are built.
            base.CurrentPage.focusStationPoint(true);
        }
    }
}
