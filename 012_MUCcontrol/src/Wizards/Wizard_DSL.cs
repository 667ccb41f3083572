/*
 * Sets up a one-page wizard around a UC_DSL page for viewing or changing DSL parameters, with one
 * station point and help text in German and English. Start reads the page's user interface data
 * only when the wizard was built with start set to true, which is the default. SaveData and
 * LoadData pass the page's data straight through. On save, that data is wrapped in a WIZZARD
 * element of type DSL.
 */
using System;
using System.Windows.Forms;
using CommonData;
using System.IO;

namespace MUCcontrol.Wizards
{
    public class Wizard_DSL : Wizard 
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart;
        private ProcessMonitor.StationPoint sPoint_Start;
        private UsCtrlInfo ucStart_Info;
        /// <summary>
        /// When false, Start does nothing, so the page is not read when the wizard opens.
        /// </summary>
        private bool WizStart = true;

        public Wizard_DSL(MUC_Device muc)
        {
            MUC_ref = muc;
            this.init();
        }
        /// <summary>
        /// Same setup as the single-argument constructor, except that start decides whether Start
        /// reads the page.
        /// </summary>
        public Wizard_DSL(MUC_Device muc,bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            this.init();
        }

        public override void Start()
        {
            if (WizStart)
            {
                ((UC_DSL)ucStart).USER_IF_read();
            }
        }
        private void init()
        {
            
            functionItemId = "DSL";
            
            // The page is wired to this wizard and to the shared process monitor before it is
            // added, and it receives its station point and info below.
            this.ucStart = new UC_DSL("ucDC_DSL", MUC_ref);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(this.userCtrlProcessMonitor);
            this.AddPage(ucStart);
            
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "Verwalten", "DSL verwalten", "DSL Parameter einsehen oder ändern");
            this.sPoint_Start.addStationPointInfo("EN", "Management", "DSL management", "Look or change DSL parameters");
            ucStart.setStationPointRef(this.sPoint_Start);
            
            this.ucStart_Info = new UsCtrlInfo();
            this.ucStart_Info.addInfo("DE", "DSL\n\n", "DSL Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "DSL\n\n", "DSL parameters can be looked or changed here.", System.Drawing.Color.Blue);
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);

            // The only station point is handed to the process monitor, which builds its display
            // from this array.
            this.stationPoints = new ProcessMonitor.StationPoint[] { sPoint_Start };

            this.userCtrlProcessMonitor.buildStationPoints(this.stationPoints);

            this.CurrentPage = ucStart;
            this.CurrentPage.focusStationPoint(false);
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<WIZZARD Type=\"DSL\">");
            this.ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");

        }

        /// <summary>
        /// Returns false and loads nothing when the wizard has no tree node.
        /// </summary>
        public override bool LoadData(string xml)
        {
            if (this.treeNode == null)
            {
                return false;
            }

            this.ucStart.LoadData(xml);
            // After the XML is loaded, the page receives a dummy job marked as read from the
            // wizard.
            this.ucStart.SendDummyDJ(eReadSource.eRead_From_Wiz);
            return true;
        }
    }

}
