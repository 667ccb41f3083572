/*
 * Builds a wizard for viewing or changing KNX-radio parameters, with a main UC_BJ_BSQI page and a
 * UC_BJ_BSQI_AllocationTable page. init creates both pages, links each to the other, and gives
 * them the same info object. Only the main page gets a station point and the process monitor.
 * Start asks the main page to read. SaveData and LoadData go through the main page alone.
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
    public class Wizard_BJ_BSQI : Wizard
    {
        MUC_Device MUC_ref;

        UCtrlPage ucStart;
        /// <summary>
        /// The second page is added to the wizard but is not listed among the station points.
        /// </summary>
        UCtrlPage ucBJ_BSQI_AllocationTable;

        StationPoint sPoint_Start;

        UsCtrlInfo ucStart_Info;

        private bool WizStart = true;

        public Wizard_BJ_BSQI(MUC_Device muc)
        {
            MUC_ref = muc;

            init();
        }

        public Wizard_BJ_BSQI(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }

        public override void Start()
        {
            // With WizStart true, the main page performs its own read; the cast relies on init
            // having created a UC_BJ_BSQI.
            if (WizStart)
            {
                ((UC_BJ_BSQI)ucStart).BSQI_read();
            }
        }

        private void init()
        {
            functionItemId = "BJ_BSQI";
            //Create UserControl
            ucStart = new UC_BJ_BSQI("ucBJ_BSQI", MUC_ref);
            ucStart.Enabled = true;

            //Connect "child"-UserControl to this Wizard
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);

            //Add "child"-UserControl to Wizard-structure
            AddPage(ucStart);


            // -----
            sPoint_Start = new StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "KNX-Funk verwalten", "IP KNX-Funk Parameter einsehen oder ändern");
            sPoint_Start.addStationPointInfo("EN", "Management", "KNX-radio management", "Look or change KNX-radio parameters");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new MUCcontrol.UsCtrlInfo();
            ucStart_Info.addInfo("DE", "KNX-Funk\n\n", "KNX-Funk Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
            ucStart_Info.addInfo("EN", "KNX-radio\n\n", "KNX-radio parameters can be looked or changed here.", System.Drawing.Color.Blue);

            ucStart_Info.switchToLanguage();
            ucStart.setUCtrlInfoRef(ucStart_Info);
            // -----
            // -----
            //Create UserControl
            ucBJ_BSQI_AllocationTable = new UC_BJ_BSQI_AllocationTable("ucBJ_BSQI_AllocationTable", MUC_ref);
            // The table page is created after the main page, so both exist before the two
            // setUCReference calls further down link them to each other.
            ucBJ_BSQI_AllocationTable.Enabled = true;

            //Connect "child"-UserControl to this Wizard
            ucBJ_BSQI_AllocationTable.setWizardRef(this);
            // The table page gets a null process monitor reference, unlike the main page.
            ucBJ_BSQI_AllocationTable.setProcessMonitorRef(null);

            //Add "child"-UserControl to Wizard-structure
            AddPage(ucBJ_BSQI_AllocationTable);

            // -----

            ucBJ_BSQI_AllocationTable.setUCtrlInfoRef(ucStart_Info);


            ((UC_BJ_BSQI)ucStart).setUCReference((UC_BJ_BSQI_AllocationTable)ucBJ_BSQI_AllocationTable);
            ((UC_BJ_BSQI_AllocationTable)ucBJ_BSQI_AllocationTable).setUCReference((UC_BJ_BSQI)ucStart);


            // build Build StationPoints
            StationPoint[] sp = { sPoint_Start};
            // Only sPoint_Start is listed, because the table page has no station point of its own.
            stationPoints = sp;
            userCtrlProcessMonitor.buildStationPoints(stationPoints);

            //Define Current Page:
            CurrentPage = ucStart;

            // Set focus on page and stationpoint
            CurrentPage.focusStationPoint(false);
        }

        /// <summary>
        /// The override is empty, so clicking the station point causes nothing here.
        /// </summary>
        public override void onStationPointClicked(StationPoint sp)
        {
        }

        // Save loaded and modified Data
        public override void SaveData(TextWriter tw)
        {
            // Only ucStart writes inside the wrapper; this class makes no SaveData call on the
            // table page.
            tw.WriteLine("<WIZZARD Type=\"BSQI\">");

            ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }


        public override bool LoadData(string xml)
        {
            // Returns false when there is no treeNode, leaving both pages untouched.
            if (treeNode == null) return false;


            // Load Page
            ucStart.LoadData(xml);

            // After the xml is loaded into the main page, FILESYSTEM_PLC is passed as the read
            // source.
            ucStart.SendDummyDJ(eReadSource.FILESYSTEM_PLC);

            return true;
        }
    }
}
