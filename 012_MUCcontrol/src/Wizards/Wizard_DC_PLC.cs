/*
 * Single-page wizard for viewing or changing PLC network parameters on a MUC_Device. Construction
 * builds one UC_DC_PLC page, wires it to the wizard and the process monitor, and gives it German
 * and English station-point and info texts. Start triggers the page's PLC read unless that read
 * was disabled at construction. SaveData wraps the page's output in a WIZZARD element, and
 * LoadData feeds saved XML back into the page.
 */
using System;
using System.Windows.Forms;
using System.IO;

using System.Drawing;

using CommonData;
using ProcessMonitor;
using MUCcontrol.Remoting;

namespace MUCcontrol.Wizards
{
    public class Wizard_DC_PLC : Wizard
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart = null;
        private ProcessMonitor.StationPoint sPoint_Start = null;
        private UsCtrlInfo ucStart_Info = null;
        /// <summary>
        /// Defaults to true; only the two-argument constructor can turn off the read in Start.
        /// </summary>
        private bool WizStart = true;

        public Wizard_DC_PLC(MUC_Device muc)
        {
            // Must be set before init, because init passes MUC_ref into the page constructor.
            this.MUC_ref = muc;
            init();
        }

        public Wizard_DC_PLC(MUC_Device muc, bool start)
        {
            this.MUC_ref = muc;
            this.WizStart = start;
            init();
        }
        public override void Start()
        {
            if (WizStart == true)
            {
                ((UC_DC_PLC)ucStart).PLC_read();
            }
        }

        private void init()
        {
            functionItemId = "PLCDC";

            ucStart = new UC_DC_PLC("ucDC_PLC", this.MUC_ref);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
            AddPage(ucStart);

            sPoint_Start = new ProcessMonitor.StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "PLC-Netzwerk verwalten", "PLC-Netzwerk Parameter einsehen oder ändern");
            sPoint_Start.addStationPointInfo("EN", "Management", "PLC network management", "Look or change PLC network parameters");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new UsCtrlInfo();
            ucStart_Info.addInfo("DE", "PLC\n\n", "PLC-Netzwerk Parameter können hier eingesehen oder geändert werden.", Color.Black);
            ucStart_Info.addInfo("EN", "PLC\n\n", "PLC network parameters can be looked or changed here.", Color.Blue);
            ucStart_Info.switchToLanguage();
            ucStart.setUCtrlInfoRef(ucStart_Info);

            // The array holds only the station point that was given to the page above.
            stationPoints = new ProcessMonitor.StationPoint[] { sPoint_Start };
            userCtrlProcessMonitor.buildStationPoints(stationPoints);

            CurrentPage = ucStart;
            CurrentPage.focusStationPoint(false);
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
            //do nothing
        }

        public override void SaveData(System.IO.TextWriter tw)
        {
            tw.WriteLine("<WIZZARD Type=\"PLCNetwork\">");
            ucStart.SaveData(tw);

            tw.WriteLine("</WIZZARD>");
        }
        public override bool LoadData(string xml)
        {
            // Without a tree node, nothing is loaded and false is returned. Otherwise the page
            // parses the XML before SendDummyDJ is called with the XML source.
            if (this.treeNode == null)
            {
                return false;
            }
            ucStart.LoadData(xml);
            ucStart.SendDummyDJ(eReadSource.fromXML);
            return true;
        }
    }
}
