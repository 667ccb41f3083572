/*
 * Shows a single page that reads the global status word of one MUC_Device. The constructors store
 * the device and call init. init creates a UC_Status page and a station point whose German and
 * English descriptions are empty strings, attaches an info panel, and registers the station point
 * with the process monitor. Start triggers STATUS_read unless WizStart is false. Saving and
 * loading go through the page inside a WIZZARD element of type Status.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ProcessMonitor;
using System.Drawing;

using CommonData;

namespace MUCcontrol.Wizards
{
    public class Wizard_Status : Wizard
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart;

        private ProcessMonitor.StationPoint sPoint_Start;

        private MUCcontrol.UsCtrlInfo ucStart_Info;


        /// <summary>
        /// True by default, so Start reads the status; the two-argument constructor can set it
        /// false to skip the read.
        /// </summary>
        private bool WizStart = true;
        public Wizard_Status(MUC_Device muc)
        {
            MUC_ref = muc;
            init();
        }


        public Wizard_Status(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }


        public override void Start()
        {
            // The cast is sound because init always stores a UC_Status in ucStart.
            if (WizStart)
            {
                ((UC_Status)ucStart).STATUS_read();
            }
		}


        private void init()
        {
            functionItemId = "STATUS";
            ucStart = new UC_Status("ucStatusRead", MUC_ref);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
            AddPage(ucStart);

            sPoint_Start = new StationPoint();
            // The final argument is empty for both languages, so this station point carries no
            // extra description.
            sPoint_Start.addStationPointInfo("DE", "Lesen", "Status Lesen", "");
            sPoint_Start.addStationPointInfo("EN", "Read", "Status Read", "");

            ucStart.setStationPointRef(sPoint_Start);


            ucStart_Info = new MUCcontrol.UsCtrlInfo();
            ucStart_Info.addInfo("DE", "Status Lesen\n" + "" +  "\n", "Lesen des Globalen Statuswort.", Color.Black);
            ucStart_Info.addInfo("EN", "Status Read\n" + "" + "\n", "Reading the global Statusword.", Color.Blue);
            ucStart_Info.switchToLanguage();


            ucStart.setUCtrlInfoRef(ucStart_Info);


            StationPoint[] sPoints = { sPoint_Start};
            stationPoints = sPoints;

            // Needs stationPoints assigned first, since the monitor builds its station display
            // from that array.
            userCtrlProcessMonitor.buildStationPoints(stationPoints);


            CurrentPage = ucStart;
            CurrentPage.focusStationPoint(false);
        }


        public override void onStationPointClicked(StationPoint sp)
        {
        }

        /// <summary>
        /// Writes the opening tag, then the page's own data, then the closing tag, each on its own
        /// line.
        /// </summary>
        public override void SaveData(TextWriter tw)
        {
            // Tag for beginning
            string strWizardTag = "<WIZZARD Type=\"Status\">";

            tw.WriteLine(strWizardTag);

            ucStart.SaveData(tw);

            // Tag for ending
            tw.WriteLine("</WIZZARD>");
        }


        /// <summary>
        /// Returns false with nothing loaded when treeNode is null; otherwise the page loads the
        /// XML, SendDummyDJ is sent with a manual source, and true is returned.
        /// </summary>
        public override bool LoadData(string xml)
        {
            if (this.treeNode == null) return false;

            ucStart.LoadData(xml);
            ucStart.SendDummyDJ(eReadSource.Manual);

            return true;
        }
    }
}
