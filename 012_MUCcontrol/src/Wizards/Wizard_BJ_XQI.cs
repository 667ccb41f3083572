/*
 * Builds a one-page wizard for viewing or changing IP HTTP(S)-I3 parameters of a MUC_Device. Both
 * constructors store the device and call init. init creates the UC_BJ_XQI page, hooks it to this
 * wizard and the process monitor, gives it a German/English station point and info text, and
 * focuses it as the current page. Start triggers the page's read when WizStart is true. SaveData
 * and LoadData pass the page's data through a WIZZARD element with Type XQI.
 */
using System;
using System.Windows.Forms;
using ProcessMonitor;

using CommonData;
using MUCcontrol;
using MUCcontrol.Wizards;

//For XML
using System.IO;

namespace MUCcontrol.Wizards
{
    public class Wizard_BJ_XQI : Wizard
    {
        MUC_Device MUC_ref;

        UCtrlPage ucStart;

        StationPoint sPoint_Start;

        UsCtrlInfo ucStart_Info;

        /// <summary>
        /// Defaults to true, so only a wizard built with start set to false skips the read in
        /// Start.
        /// </summary>
        private bool WizStart = true;

        public Wizard_BJ_XQI(MUC_Device muc)
        {
            MUC_ref = muc;

            init();
        }
        public Wizard_BJ_XQI(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }
        public override void Start()
        {
            // The cast depends on init having assigned a UC_BJ_XQI to ucStart.
            if (WizStart)
            {
                ((UC_BJ_XQI)ucStart).XQI_read();
            }
        }

        private void init()
        {
            functionItemId = "BJ_XQI";
            //Create UserControl
            ucStart = new UC_BJ_XQI("ucBJ_XQI", MUC_ref);
            ucStart.Enabled = true;

            //Connect "child"-UserControl to this Wizard
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);

            //Add "child"-UserControl to Wizard-structure
            AddPage(ucStart);


            // -----
            sPoint_Start = new StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "IP HTTP(S)-I3 verwalten", "IP HTTP(S)-I3 Parameter einsehen oder ändern");
            sPoint_Start.addStationPointInfo("EN", "Management", "IP HTTP(S)-I3 management", "Look or change IP HTTP(S)-I3 parameters");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new MUCcontrol.UsCtrlInfo();
            ucStart_Info.addInfo("DE", "IP HTTP(S)-I3\n\n", "IP HTTP(S)-I3 Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
            ucStart_Info.addInfo("EN", "IP HTTP(S)-I3\n\n", "IP HTTP(S)-I3 parameters can be looked or changed here.", System.Drawing.Color.Blue);

            // switchToLanguage runs once both the DE and EN info entries exist, and the result is
            // then attached to the page.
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
        /// The override is empty, so clicking the station point does nothing here.
        /// </summary>
        public override void onStationPointClicked(StationPoint sp)
        {
        }

        // Save loaded and modified Data
        public override void SaveData(TextWriter tw)
        {
            // The Type value XQI is a fixed string and is separate from the functionItemId BJ_XQI
            // set in init.
            tw.WriteLine("<WIZZARD Type=\"XQI\">");

            ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }


        public override bool LoadData(string xml)
        {
            // Returns false without loading the page when treeNode is null.
            if (treeNode == null) return false;


            // Load Page
            ucStart.LoadData(xml);

            // Runs only after the xml has been loaded, and passes FILESYSTEM_PLC as the read
            // source.
            ucStart.SendDummyDJ(eReadSource.FILESYSTEM_PLC);
            
            return true;
        }


    }
}
