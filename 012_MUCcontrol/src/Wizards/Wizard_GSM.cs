/*
 * Shows a single page for viewing or changing the GSM parameters of one MUC_Device. Each
 * constructor stores the device and runs init. init creates a UC_GSM page, attaches a station
 * point and a German/English info panel, and hands the station points to the process monitor.
 * Start asks the page for a GSM read tagged with the Timer source unless WizStart is false.
 * SaveData writes the page's data inside a WIZZARD element of type GSM. LoadData feeds saved XML
 * back to the page.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ProcessMonitor;
using System.Drawing;

using CommonData;

namespace MUCcontrol.Wizards
{
    public class Wizard_GSM : Wizard
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart;

        private ProcessMonitor.StationPoint sPoint_Start;

        private MUCcontrol.UsCtrlInfo ucStart_Info;


        /// <summary>
        /// True by default; only the two-argument constructor can clear it, which stops Start from
        /// reading the device.
        /// </summary>
        private bool WizStart = true;
        public Wizard_GSM(MUC_Device muc)
        {
            MUC_ref = muc;
            // init reads MUC_ref when building the page, so the device is stored first.
            init();
        }


        public Wizard_GSM(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }


        public override void Start()
        {
            // Only runs the read when WizStart is set; the cast works because init always assigns
            // a UC_GSM to ucStart.
            if (WizStart)
            {
                ((UC_GSM)ucStart).GSM_read(eReadSource.Timer);
            }
        }


        private void init()
        {
            functionItemId = "GSM";
            ucStart = new UC_GSM("ucGSMchange", MUC_ref);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
            AddPage(ucStart);


            sPoint_Start = new StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "GSM verwalten", "GSM Parameter einsehen oder ändern");
            sPoint_Start.addStationPointInfo("EN", "Management", "GSM management", "Look or change GSM parameters");

            ucStart.setStationPointRef(sPoint_Start);


            ucStart_Info = new MUCcontrol.UsCtrlInfo();
            ucStart_Info.addInfo("DE", "GSM\n" + "" + "\n", "GSM Parameter können hier eingesehen " +
                    "oder geändert werden.", Color.Black);
            // Adds a dark red "Attention" note after the description.
            ucStart_Info.appendInfo("DE", "" + "\n" + "\n" + "Eine Übernahme der Parameter kann die " +
                    "GSM/GPRS-Verbindung trennen!", "Attention", Color.DarkRed);
            ucStart_Info.addInfo("EN", "GSM\n" + "" + "\n", "GSM parameters can be looked or " +
                    "changed here.", Color.Blue);
            ucStart_Info.appendInfo("EN", "" + "\n" + "\n" + "Setting the parameters can terminate " +
                    "the GSM/GPRS connection!", "Attention", Color.DarkRed);
            ucStart_Info.switchToLanguage();


            ucStart.setUCtrlInfoRef(ucStart_Info);


            StationPoint[] sPoints = { sPoint_Start};
            stationPoints = sPoints;

            // Built after stationPoints is assigned, since the process monitor takes that array.
            userCtrlProcessMonitor.buildStationPoints(stationPoints);


            CurrentPage = ucStart;
            // The page becomes current with its station point focused using false as the argument.
            CurrentPage.focusStationPoint(false);
        }


        public override void onStationPointClicked(StationPoint sp)
        {
        }

        /// <summary>
        /// Writes three parts in order: the opening tag line, whatever the page writes, then the
        /// closing tag line.
        /// </summary>
        public override void SaveData(TextWriter tw)
        {
            // Tag for beginning
            string strWizardTag = "<WIZZARD Type=\"GSM\">";

            tw.WriteLine(strWizardTag);

            ucStart.SaveData(tw);

            // Tag for ending
            tw.WriteLine("</WIZZARD>");
        }


        public override bool LoadData(string xml)
        {
            // Without a tree node the method stops and returns false; otherwise the page loads the
            // XML and sends SendDummyDJ with a manual source.
            if (this.treeNode == null) return false;

            ucStart.LoadData(xml);
            ucStart.SendDummyDJ(eReadSource.Manual);

            return true;
        }
    }
}
