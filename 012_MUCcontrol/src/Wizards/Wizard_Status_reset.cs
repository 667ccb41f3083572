/*
 * Shows a single page for resetting the global status word of one MUC_Device. The constructors
 * store the device and call init. init builds a UC_Status_reset page with a German/English station
 * point and info panel and registers the station point with the process monitor. Start calls
 * SendDummyDJ on the page with the StatusRead source unless WizStart is false. The class defines
 * no SaveData or LoadData of its own.
 */
using System.Windows.Forms;
using ProcessMonitor;
using System.Drawing;

using CommonData;

namespace MUCcontrol.Wizards
{
    public class Wizard_Status_reset : Wizard
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart;

        private ProcessMonitor.StationPoint sPoint_Start;

        private MUCcontrol.UsCtrlInfo ucStart_Info;


        /// <summary>
        /// True by default; passing false to the two-argument constructor makes Start send nothing.
        /// </summary>
        private bool WizStart = true;
        public Wizard_Status_reset(MUC_Device muc)
        {
            MUC_ref = muc;
            init();
        }


        public Wizard_Status_reset(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }


        public override void Start()
        {
            if (WizStart)
            {
                // Called through the base UCtrlPage type, so no cast to UC_Status_reset is needed;
                // the request is tagged with the StatusRead source.
                ucStart.SendDummyDJ(eReadSource.StatusRead);
            }
        }


        private void init()
        {
            functionItemId = "STATUSRESET";
            ucStart = new UC_Status_reset("ucStatusReset", MUC_ref);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
            AddPage(ucStart);

            sPoint_Start = new StationPoint();
            // Both languages use "Reset" and "Status Reset" and leave the description empty.
            sPoint_Start.addStationPointInfo("DE", "Reset", "Status Reset", "");
            sPoint_Start.addStationPointInfo("EN", "Reset", "Status Reset", "");

            ucStart.setStationPointRef(sPoint_Start);


            ucStart_Info = new MUCcontrol.UsCtrlInfo();
            ucStart_Info.addInfo("DE", "Status Reset\n" + "" + "\n", "Zurücksetzen des Globalen Statuswort.", Color.Black);
            ucStart_Info.addInfo("EN", "Status Reset\n" + "" + "\n", "Reset the global Statusword.", Color.Blue);
            ucStart_Info.switchToLanguage();


            ucStart.setUCtrlInfoRef(ucStart_Info);


            StationPoint[] sPoints = { sPoint_Start};
            stationPoints = sPoints;

            // Built from the one-element array just stored in stationPoints.
            userCtrlProcessMonitor.buildStationPoints(stationPoints);


            CurrentPage = ucStart;
            CurrentPage.focusStationPoint(false);
        }


        /// <summary>
        /// Clicks on the only station point are ignored.
        /// </summary>
        public override void onStationPointClicked(StationPoint sp)
        {
        }
    }
}
