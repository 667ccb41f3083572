/*
 * Single-page wizard for reading a MUC's firmware list or activating a firmware. Construction
 * creates one UC_FW_Management page bound to the device, the wizard and the process monitor,
 * labels it with German and English texts, and makes it the current page. Start then asks the page
 * to read the firmware, unless the wizard was built with start set to false.
 */
using System.Windows.Forms;

using System.Drawing;

using CommonData;
using ProcessMonitor;
using MUCcontrol.Remoting;

namespace MUCcontrol.Wizards
{
    public class Wizard_FW_Management : Wizard
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart = null;
        private ProcessMonitor.StationPoint sPoint_Start = null;
        private UsCtrlInfo ucStart_Info = null;
        private bool WizStart = true;

        public Wizard_FW_Management(MUC_Device muc)
        {
            // Set before init, because init hands MUC_ref to the page constructor.
            this.MUC_ref = muc;
            init();
        }

        public Wizard_FW_Management(MUC_Device muc, bool start)
        {
            this.MUC_ref = muc;
            this.WizStart = start;
            init();
        }
        public override void Start()
        {
            // With WizStart false, the wizard is only built and no firmware read is issued.
            if (WizStart == true)
            {
                ((UC_FW_Management)ucStart).Firmeware_read();
            }
        }

        private void init()
        {
            functionItemId = "FWMANAGEMENT";

            ucStart = new UC_FW_Management("ucFwManagement", this.MUC_ref);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
            AddPage(ucStart);

            // Each set of station point texts is keyed by a language code, here DE and EN.
            sPoint_Start = new ProcessMonitor.StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "Firmware-Verwaltung", "Firmware auslesen oder aktivieren");
            sPoint_Start.addStationPointInfo("EN", "Management", "Firmware management", "Look or activate the firmware");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new UsCtrlInfo();
            ucStart_Info.addInfo("DE", "Firmware verwalten\n\n", "Hier kann die Firmewareliste des MUCs ausgelesen oder eine Firmware aktiviert werden.", Color.Black);
            ucStart_Info.addInfo("EN", "Firmware management\n\n", "You can look the firmeware list or activate a firmware.", Color.Blue);
            ucStart_Info.switchToLanguage();
            ucStart.setUCtrlInfoRef(ucStart_Info);

            // Only one station point exists, so the empty onStationPointClicked leaves nothing to
            // navigate to.
            stationPoints = new ProcessMonitor.StationPoint[] { sPoint_Start};
            userCtrlProcessMonitor.buildStationPoints(stationPoints);

            CurrentPage = ucStart;
            CurrentPage.focusStationPoint(false);
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
            //do nothing
        }
    }
}
