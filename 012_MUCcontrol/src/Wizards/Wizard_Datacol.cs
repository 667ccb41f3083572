/*
 * Wraps one UC_Datacol page in a wizard with a single station point, registered under the function
 * id "COLLECTOR". The constructors store the device and an optional control id, then init builds
 * the page, its German and English station-point and info texts, and the process-monitor display.
 * Start asks the page for a device read when WizStart is set. A read-complete event from the page
 * with step 1 makes the wizard start the page's second read. LoadData passes XML to the same page,
 * and SaveData writes the page's output inside a WIZZARD element of type "Mirror".
 */
namespace MUCcontrol.Wizards
{
    using CommonData;
    using MUCcontrol;
    using ProcessMonitor;
    using System;
    using System.IO;

    public class Wizard_Datacol : Wizard
    {
        private MUC_Device MUC_ref;
        private ProcessMonitor.StationPoint sPoint_Start;
        private MUCcontrol.UCtrlPage ucStart;
        private MUCcontrol.UsCtrlInfo ucStart_Info;
        /// <summary>
        /// When this stays null, init names the page "uc_Datacol" instead.
        /// </summary>
        private string uCtrlID = null;
        /// <summary>
        /// True unless the constructor taking a flag is used, so only that constructor can stop
        /// Start from reading.
        /// </summary>
        private bool WizStart = true;

        public Wizard_Datacol(MUC_Device muc, string uCtrlID)
        {
            // Must be assigned before init runs, because init chooses the page id from it.
            this.uCtrlID = uCtrlID;
            this.MUC_ref = muc;
            this.init();
        }

        public Wizard_Datacol(MUC_Device muc)
        {
            this.MUC_ref = muc;
            this.init();
        }

        public Wizard_Datacol(MUC_Device muc, bool start)
        {
            this.MUC_ref = muc;
            this.WizStart = start;
            this.init();
        }

        public override bool LoadData(string xml)
        {
            // Without a tree node the XML is not applied at all and the caller gets false.
            if (base.treeNode == null)
            {
                return false;
            }
            this.ucStart.LoadData(xml);
            // SendDummyDJ is called with RS_FILE only after the page has taken the XML.
            this.ucStart.SendDummyDJ(eReadSource.RS_FILE);
            return true;
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<WIZZARD Type=\"Mirror\">");
            this.ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }

        public override void Start()
        {
            // With WizStart false, Start does nothing and no read is started.
            if (this.WizStart)
            {
                ((UC_Datacol) this.ucStart).DATACOL_read();
            }
        }

        private void init()
        {
            base.functionItemId = "COLLECTOR";
            if (this.uCtrlID != null)
            {
                // The third argument false is passed to the page the same way in both branches;
                // only the id differs.
                this.ucStart = new UC_Datacol(this.uCtrlID, this.MUC_ref, false);
            }
            else
            {
                this.ucStart = new UC_Datacol("uc_Datacol", this.MUC_ref, false);
            }
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(base.userCtrlProcessMonitor);
            // The page is added first and its OnReadComplete event is hooked right after, so a
            // finished read step reaches wizard_Datacol_OnReadComplete.
            base.AddPage(this.ucStart);
            ((UC_Datacol) this.ucStart).OnReadComplete += new UC_Datacol.OnReadComplete_Delegate(this.wizard_Datacol_OnReadComplete);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "Verwalten", "Datenspiegel verwalten", "Datenspiegel und Sammler ändern.");
            this.sPoint_Start.addStationPointInfo("EN", "Management", "Datamirror management", "Manage Datamirrors and Collectors.");
            this.ucStart.setStationPointRef(this.sPoint_Start);
            this.ucStart_Info = new MUCcontrol.UsCtrlInfo();
            this.ucStart_Info.addInfo("DE", "Datenspiegel verwalten\n\n", "Datenspiegel und Sammler ändern.", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "Datamirror change\n\n", "Manage Datamirrors and Collectors.", System.Drawing.Color.Blue);
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            // The single station point is stored in stationPoints, and that same one-element array
            // is then handed to buildStationPoints on the process monitor.
            ProcessMonitor.StationPoint[] pointArray1 = new ProcessMonitor.StationPoint[] { this.sPoint_Start };
            base.stationPoints = pointArray1;
            base.userCtrlProcessMonitor.buildStationPoints(base.stationPoints);
            base.CurrentPage = this.ucStart;
            base.CurrentPage.focusStationPoint(false);
        }

        private void wizard_Datacol_OnReadComplete(int step)
        {
            int num = step;
            // Only step 1 leads to DATACOL_read2; any other step value returns without starting
            // another read.
            if (num != 1)
            {
                return;
            }
            ((UC_Datacol) this.ucStart).DATACOL_read2();
        }
    }
}
