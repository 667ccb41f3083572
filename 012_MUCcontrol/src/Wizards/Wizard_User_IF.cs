/*
 * Shows and edits the parameters of the end-customer user interface through one UC_DC_User_IF page
 * under the function id "INTERFACE". init builds the page, a German and English station point, and
 * an info text. For each language the info text gets a dark red warning appended after the base
 * text. Start calls USER_IF_read on the page when WizStart is true. LoadData passes XML to the
 * page and calls SendDummyDJ with RS_FILE, and SaveData wraps the page's output in a WIZZARD
 * element of type "UserIF".
 */
namespace MUCcontrol.Wizards
{
    using CommonData;
    using MUCcontrol;
    using ProcessMonitor;
    using System;
    using System.IO;

    public class Wizard_User_IF : Wizard
    {
        private MUC_Device MUC_ref;
        private ProcessMonitor.StationPoint sPoint_Start;
        private MUCcontrol.UCtrlPage ucStart;
        private MUCcontrol.UsCtrlInfo ucStart_Info;
        /// <summary>
        /// Defaults to true; only the flag constructor can stop Start from reading.
        /// </summary>
        private bool WizStart = true;

        public Wizard_User_IF(MUC_Device muc)
        {
            this.MUC_ref = muc;
            this.init();
        }

        public Wizard_User_IF(MUC_Device muc, bool start)
        {
            this.MUC_ref = muc;
            this.WizStart = start;
            this.init();
        }

        public override bool LoadData(string xml)
        {
            if (base.treeNode == null)
            {
                // Without a tree node no XML is applied and false is returned.
                return false;
            }
            this.ucStart.LoadData(xml);
            // SendDummyDJ uses RS_FILE and follows the page's LoadData call.
            this.ucStart.SendDummyDJ(eReadSource.RS_FILE);
            return true;
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<WIZZARD Type=\"UserIF\">");
            this.ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }

        public override void Start()
        {
            if (this.WizStart)
            {
                ((UC_DC_User_IF) this.ucStart).USER_IF_read();
            }
        }

        private void init()
        {
            base.functionItemId = "INTERFACE";
            // The page takes the device reference set before init.
            this.ucStart = new UC_DC_User_IF("ucDC_User_IF", this.MUC_ref);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(base.userCtrlProcessMonitor);
            base.AddPage(this.ucStart);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "Verwalten", "Schnittstelle verwalten", "Schnittstelle Parameter einsehen oder ändern.");
            this.sPoint_Start.addStationPointInfo("EN", "Management", "Userinterface management", "Look or change userinterface parameters.");
            this.ucStart.setStationPointRef(this.sPoint_Start);
            this.ucStart_Info = new MUCcontrol.UsCtrlInfo();
            this.ucStart_Info.addInfo("DE", "Schnittstelle\n\n", "Parameter der Endkundenschnittstelle können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
            // appendInfo follows addInfo for the same language, so the warning that applying
            // parameters can drop the connection comes after the base text, in dark red under the
            // label "Attention".
            this.ucStart_Info.appendInfo("DE", "\n\nEine Übernahme der Parameter kann die aktuelle Verbindung trennen!", "Attention", System.Drawing.Color.DarkRed);
            this.ucStart_Info.addInfo("EN", "Userinterface\n\n", "Userinterface parameters can be looked or changed here.", System.Drawing.Color.Blue);
            this.ucStart_Info.appendInfo("EN", "\n\nSetting the parameters can terminate the current connection!", "Attention", System.Drawing.Color.DarkRed);
            // Called only after both languages have their base text and warning in place.
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            ProcessMonitor.StationPoint[] pointArray1 = new ProcessMonitor.StationPoint[] { this.sPoint_Start };
            // The one-element array is stored and then passed to buildStationPoints.
            base.stationPoints = pointArray1;
            base.userCtrlProcessMonitor.buildStationPoints(base.stationPoints);
            base.CurrentPage = this.ucStart;
            base.CurrentPage.focusStationPoint(false);
        }
    }
}
