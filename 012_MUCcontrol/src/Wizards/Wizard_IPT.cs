/*
 * Shows a single page for viewing or changing the IPT parameters of one MUC_Device. The
 * constructors store the device and call init. init builds a UC_IPT page with a German/English
 * station point and info panel and registers them with the process monitor. Start builds an IPT
 * request document from the device's credentials and passes it, with its transaction list, to the
 * page. SaveData and LoadData pass persistence through to the page.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ProcessMonitor;
using System.Drawing;

using CommonData;
using MUC_Cfg_ResponseParser;
using System.Xml;

namespace MUCcontrol.Wizards
{
    public class Wizard_IPT : Wizard
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucStart;

        private ProcessMonitor.StationPoint sPoint_Start;

        private MUCcontrol.UsCtrlInfo ucStart_Info;


        /// <summary>
        /// Set to true unless the two-argument constructor passes false, in which case Start sends
        /// no request.
        /// </summary>
        private bool WizStart = true;
        public Wizard_IPT(MUC_Device muc)
        {
            MUC_ref = muc;
            init();
        }


        public Wizard_IPT(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }


        public override void Start()
        {
            if (WizStart)
            {
                RequestGenerator report = new RequestGenerator();
                TID_List tid;

                // Build_IPT_Request uses the device's ServerID, Username and Password and also
                // returns a TID_List through the out parameter; both are passed to the page
                // together.
                XmlDocument doc = report.Build_IPT_Request(MUC_ref.ServerID,MUC_ref.Username, MUC_ref.Password, out tid);

                ((UC_IPT)ucStart).SendRequest(doc, tid, eReadSource.Timer);
            }
        }




        /// <summary>
        /// Unlike the GSM and GPRS wizards, the info panel here has only the description, with no
        /// appended attention text.
        /// </summary>
        private void init()
        {
            functionItemId = "IPT";
            ucStart = new UC_IPT("ucIPTchange", MUC_ref);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);
            AddPage(ucStart);

            sPoint_Start = new StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "IPT verwalten", "IPT Parameter einsehen oder ändern");
            sPoint_Start.addStationPointInfo("EN", "Management", "IPT management", "Look or change IPT parameters");

            ucStart.setStationPointRef(sPoint_Start);


            ucStart_Info = new MUCcontrol.UsCtrlInfo();
            ucStart_Info.addInfo("DE", "IPT\n" + "" +  "\n", "IPT Parameter können hier " +
                "eingesehen oder geändert werden.", Color.Black);
            ucStart_Info.addInfo("EN", "IPT\n" + "" + "\n", "IPT parameters can be looked or " +
                "changed here.", Color.Blue);
            ucStart_Info.switchToLanguage();


            ucStart.setUCtrlInfoRef(ucStart_Info);


            StationPoint[] sPoints = { sPoint_Start};
            stationPoints = sPoints;

            // The monitor builds its station display from the one-element array just assigned.
            userCtrlProcessMonitor.buildStationPoints(stationPoints);


            CurrentPage = ucStart;
            CurrentPage.focusStationPoint(false);
        }


        public override void onStationPointClicked(StationPoint sp)
        {

        }

        /// <summary>
        /// The page's output is written between a WIZZARD opening tag with Type "IPT" and its
        /// closing tag.
        /// </summary>
        public override void SaveData(TextWriter tw)
        {
            // Tag for beginning
            string strWizardTag = "<WIZZARD Type=\"IPT\">";

            tw.WriteLine(strWizardTag);

            ucStart.SaveData(tw);

            // Tag for ending
            tw.WriteLine("</WIZZARD>");
        }


        /// <summary>
        /// A missing tree node makes the method return false before the page is touched; otherwise
        /// the XML is loaded, SendDummyDJ runs with a manual source, and true is returned.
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
