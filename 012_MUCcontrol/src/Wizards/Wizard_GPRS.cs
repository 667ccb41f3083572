/*
 * Shows a single page for viewing or changing the GPRS parameters of one MUC_Device. Both
 * constructors store the device and call init. init builds a UC_GPRS page, gives it a station
 * point and an info panel with German and English texts, and registers them with the process
 * monitor. Start reads the GPRS values from the device unless WizStart was cleared. SaveData and
 * LoadData pass persistence through to the page.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ProcessMonitor;
using System.Drawing;

using CommonData;

namespace MUCcontrol.Wizards
{
    public class Wizard_GPRS : Wizard
    {
        /// <summary>
        /// Device this wizard works on; init hands it to the UC_GPRS page, so both constructors
        /// assign it before calling init.
        /// </summary>
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart;

        private ProcessMonitor.StationPoint sPoint_Start;
        private MUCcontrol.UsCtrlInfo ucStart_Info;

        /// <summary>
        /// Defaults to true, so the one-argument constructor lets Start read from the device; the
        /// two-argument constructor can turn that read off.
        /// </summary>
        private bool WizStart = true;


        public Wizard_GPRS(MUC_Device muc)
        {
            MUC_ref = muc;
            init();
        }


        public Wizard_GPRS(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }


        public override void Start()
        {
            // When WizStart is false, Start leaves the page as init built it; the cast holds
            // because init always creates a UC_GPRS.
            if (WizStart)
            {
                ((UC_GPRS)ucStart).GPRS_read();
            }
        }


        private void init()
        {
            functionItemId = "GPRS";
            ucStart = new UC_GPRS("ucGPRSchange", MUC_ref);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
            AddPage(ucStart);

            sPoint_Start = new StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "GPRS verwalten", "GPRS Parameter einsehen oder ändern");
            sPoint_Start.addStationPointInfo("EN", "Management", "GPRS management", "Look or change GPRS parameters");

            ucStart.setStationPointRef(sPoint_Start);


            ucStart_Info = new MUCcontrol.UsCtrlInfo();
            ucStart_Info.addInfo("DE", "GPRS\n" + "" +  "\n", "GPRS Parameter können hier " +
                    "eingesehen oder geändert werden.", Color.Black);
            // The appended warning is shown in dark red under an "Attention" caption after the
            // normal description.
            ucStart_Info.appendInfo("DE", "" + "\n" + "\n" + "Eine Übernahme der Parameter kann " + 
                    "die GSM/GPRS-Verbindung trennen!", "Attention", Color.DarkRed);
            ucStart_Info.addInfo("EN", "GPRS\n" + "" + "\n", "GPRS parameters can be looked or " +
                    "changed here.", Color.Blue);
            ucStart_Info.appendInfo("EN", "" + "\n" + "\n" + "Setting the parameters can " + 
                    "terminate the GSM/GPRS connection!", "Attention", Color.DarkRed);
            ucStart_Info.switchToLanguage();


            ucStart.setUCtrlInfoRef(ucStart_Info);


            // The single station point goes into the base stationPoints field before the process
            // monitor builds its display from that same array.
            StationPoint[] sPoints = { sPoint_Start};
            stationPoints = sPoints;

            userCtrlProcessMonitor.buildStationPoints(stationPoints);


            CurrentPage = ucStart;
            CurrentPage.focusStationPoint(false);
        }


        /// <summary>
        /// Clicks on the single station point are ignored.
        /// </summary>
        public override void onStationPointClicked(StationPoint sp)
        {
        }

        public override void SaveData(TextWriter tw)
        {
            // Tag for beginning
            string strWizardTag = "<WIZZARD Type=\"GPRS\">";

            tw.WriteLine(strWizardTag);

            ucStart.SaveData(tw);

            // Tag for ending
            tw.WriteLine("</WIZZARD>");
        }


        /// <summary>
        /// Returns false without loading anything when no tree node is attached; otherwise the page
        /// parses the XML, then SendDummyDJ runs with a manual read source, and true is returned
        /// whatever the page did.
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
