/*
 * Builds a one-page wizard for viewing or changing NTP parameters of a MUC_Device. The constructor
 * stores the device and runs init. init creates the UC_NTP_PLC page, connects it to this wizard
 * and the process monitor, attaches a German/English station point and info text, and makes the
 * page current. Start asks the page to read when WizStart is true. SaveData and LoadData wrap the
 * page's data in a WIZZARD element with Type NTP.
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
    public class Wizard_NTP_PLC : Wizard
    {
        MUC_Device MUC_ref;

        UCtrlPage ucStart;

        StationPoint sPoint_Start;

        UsCtrlInfo ucStart_Info;

        /// <summary>
        /// Defaults to true; only the two-argument constructor can turn off the read in Start.
        /// </summary>
        private bool WizStart = true;

        public Wizard_NTP_PLC(MUC_Device muc)
        {
            MUC_ref = muc;

            init();
        }
        public Wizard_NTP_PLC(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }
        public override void Start()
        {
            // The cast holds because init always assigns a UC_NTP_PLC to ucStart.
            if (WizStart)
            {
                ((UC_NTP_PLC)ucStart).NTP_read();
            }
        }

        private void init()
        {
            functionItemId = "NTP";
            //Create UserControl
            ucStart = new UC_NTP_PLC("uc_NTP_PLC", MUC_ref);
            ucStart.Enabled = true;

            //Connect "child"-UserControl to this Wizard
            ucStart.setWizardRef(this);
            // init uses userCtrlProcessMonitor here and when building station points, so the field
            // must be set before the constructor body runs.
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);

            //Add "child"-UserControl to Wizard-structure
            AddPage(ucStart);


            // -----
            sPoint_Start = new StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "NTP verwalten", "NTP Parameter einsehen oder ändern");
            sPoint_Start.addStationPointInfo("EN", "Management", "NTP management", "Look or change NTP parameters");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new MUCcontrol.UsCtrlInfo();
            ucStart_Info.addInfo("DE", "NTP\n\n", "NTP Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
            ucStart_Info.addInfo("EN", "NTP\n\n", "NTP parameters can be looked or changed here.", System.Drawing.Color.Blue);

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
        /// The override is empty, so clicking the station point triggers nothing from this class.
        /// </summary>
        public override void onStationPointClicked(StationPoint sp)
        {
        }

        // Save loaded and modified Data
        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<WIZZARD Type=\"NTP\">");

            ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }


        public override bool LoadData(string xml)
        {
            // Returns false before touching the page when treeNode is null.
            if (treeNode == null) return false;


            // Load Page
            ucStart.LoadData(xml);

            // Called after the xml has been loaded, passing FILESYSTEM_PLC as the read source.
            ucStart.SendDummyDJ(eReadSource.FILESYSTEM_PLC);
            
            return true;
        }


    }
}
