/*
 * Single-page wizard for viewing or changing rights and for adding or deleting users on a
 * MUC_Device. It builds one UC_Rights page with German and English texts and makes it current.
 * Reading happens in two stages: Start calls RIGHTS_read, and when the page raises OnReadComplete
 * with step 1, the wizard answers with RIGHTS_read2. SaveData writes the page inside a WIZZARD
 * element of type Rights, and LoadData restores it from XML.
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
    public class Wizard_Rights : Wizard
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart = null;
        private ProcessMonitor.StationPoint sPoint_Start = null;
        private UsCtrlInfo ucStart_Info = null;
        private bool WizStart = true;

        public Wizard_Rights(MUC_Device muc)
        {
            // Assigned before init, because init passes MUC_ref into the UC_Rights constructor.
            this.MUC_ref = muc;
            init();
        }

        public Wizard_Rights(MUC_Device muc, bool start)
        {
            this.MUC_ref = muc;
            this.WizStart = start;
            init();
        }
        public override void Start()
        {
            if (WizStart == true)
            {
                ((UC_Rights)ucStart).RIGHTS_read();
            }
        }

        private void init()
        {
            functionItemId = "RIGHTS";

            ucStart = new UC_Rights("ucRightsRead", this.MUC_ref, false);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
            AddPage(ucStart);
            ((UC_Rights)ucStart).OnReadComplete += new MUCcontrol.UC_Rights.OnReadComplete_Delegate(Wizard_Rights_OnReadComplete);

            sPoint_Start = new ProcessMonitor.StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "Rechte verwalten", "Rechte können hier eingesehen oder geändert werden");
            sPoint_Start.addStationPointInfo("EN", "Management", "Rights management", "Rights can be looked or changed here");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new UsCtrlInfo();
            ucStart_Info.addInfo("DE", "Rechte\n\n", "Rechte können hier eingesehen oder geändert werden. Es können Benutzer angelegt oder gelöscht werden", Color.Black);
            ucStart_Info.addInfo("EN", "Rights\n\n", "Rights can be looked or changed here. It is possible to add or delete users", Color.Blue);
            ucStart_Info.switchToLanguage();
            ucStart.setUCtrlInfoRef(ucStart_Info);

            stationPoints = new ProcessMonitor.StationPoint[] { sPoint_Start };
            userCtrlProcessMonitor.buildStationPoints(stationPoints);

            CurrentPage = ucStart;
            CurrentPage.focusStationPoint(false);
        }

        /// <summary>
        /// Handler for the page's OnReadComplete, subscribed in init. Step 1 chains the second read
        /// stage, and any other step value is ignored, so the chain stops there.
        /// </summary>
        void Wizard_Rights_OnReadComplete(int step)
        {
            switch (step)
            {
                case 1:
                    ((UC_Rights)ucStart).RIGHTS_read2();
                    break;
                default:
                    break;
            }
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
            //do nothing
        }

        public override void SaveData(System.IO.TextWriter tw)
        {
            // The page writes its content between these fixed opening and closing lines, with Type
            // set to Rights.
            tw.WriteLine("<WIZZARD Type=\"Rights\">");
            ucStart.SaveData(tw);

            tw.WriteLine("</WIZZARD>");
        }
        public override bool LoadData(string xml)
        {
            // With no tree node, the method returns false before the page sees the XML. Otherwise
            // loading comes before SendDummyDJ is called with the XML source.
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
