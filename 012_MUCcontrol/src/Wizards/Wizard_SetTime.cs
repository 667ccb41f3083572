/*
 * Builds a one-page wizard that, according to its info text, takes the PC's UTC time over to the
 * device. init creates the UC_SetTime page, connects it to this wizard and the process monitor,
 * and attaches a station point and German/English info text. It then makes the page current. Start
 * builds no request; when WizStart is true it calls the page's SendDummyDJ with
 * FILESYSTEM_CONNEXION.
 */
using System.Windows.Forms;
using ProcessMonitor;

using CommonData;
using MUCcontrol;
using MUCcontrol.Wizards;

//For XML

namespace MUCcontrol.Wizards
{
    public class Wizard_SetTime : Wizard
    {
        MUC_Device MUC_ref;

        UCtrlPage ucStart;

        StationPoint sPoint_Start;

        UsCtrlInfo ucStart_Info;

        /// <summary>
        /// Defaults to true, so the one-argument constructor always lets Start trigger the page.
        /// </summary>
        private bool WizStart = true;

        public Wizard_SetTime(MUC_Device muc)
        {
            MUC_ref = muc;

            init();
        }

        public Wizard_SetTime(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }

        public override void Start()
        {
            if (WizStart)
            {
                // The page is triggered through SendDummyDJ with FILESYSTEM_CONNEXION rather than
                // through a read request.
                ucStart.SendDummyDJ(eReadSource.FILESYSTEM_CONNEXION);
            }
        }

        private void init()
        {
            functionItemId = "UTCTIME";
            //Create UserControl
            ucStart = new UC_SetTime("ucSetTime", MUC_ref);
            ucStart.Enabled = true;

            //Connect "child"-UserControl to this Wizard
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);

            //Add "child"-UserControl to Wizard-structure
            AddPage(ucStart);


            // -----
            sPoint_Start = new StationPoint();
            // The station point's description text is empty in both languages.
            sPoint_Start.addStationPointInfo("DE", "Lesen", "UTC Zeit setzen", "");
            sPoint_Start.addStationPointInfo("EN", "Read", "Set UTC time", "");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new MUCcontrol.UsCtrlInfo();
            ucStart_Info.addInfo("DE", "UTC Zeit setzen\n\n", "UTC Zeit des PC übernehmen.", System.Drawing.Color.Black);
            ucStart_Info.addInfo("EN", "Set UTC Time\n\n", "Transfer the PCs time to UTC time.", System.Drawing.Color.Blue);

            ucStart_Info.switchToLanguage();
            ucStart.setUCtrlInfoRef(ucStart_Info);
            // -----

            // build Build StationPoints
            StationPoint[] sp = {sPoint_Start};
            stationPoints = sp;
            userCtrlProcessMonitor.buildStationPoints(stationPoints);

            //Define Current Page:
            CurrentPage = ucStart;

            // Set focus on page and stationpoint
            CurrentPage.focusStationPoint(false);
        }

        /// <summary>
        /// The override is empty, so clicking the station point has no effect here.
        /// </summary>
        public override void onStationPointClicked(StationPoint sp)
        {
        }
    }
}
