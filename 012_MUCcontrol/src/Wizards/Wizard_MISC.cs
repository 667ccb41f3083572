/*
 * Builds a one-page wizard for viewing or changing miscellaneous parameters of a MUC_Device. The
 * constructor stores the device and runs init. init creates the UC_Misc page, wires it to this
 * wizard and the process monitor, attaches a German/English station point and info text, and makes
 * the page current. Start builds a misc read request from the device type, server ID and
 * credentials and hands it to the page. SaveData and LoadData route the page's content through a
 * WIZZARD element with Type Misc.
 */
using System;
using System.Windows.Forms;
using ProcessMonitor;

using CommonData;
using MUCcontrol;
using MUCcontrol.Wizards;

//For XML
using System.Xml;
using System.IO;

namespace MUCcontrol.Wizards
{
    public class Wizard_Misc : Wizard
    {
        MUC_Device MUC_ref;

        UCtrlPage ucStart;

        StationPoint sPoint_Start;

        UsCtrlInfo ucStart_Info;

        /// <summary>
        /// Defaults to true; passing start set to false to the second constructor stops Start from
        /// sending the request.
        /// </summary>
        private bool WizStart = true;

        public Wizard_Misc(MUC_Device muc)
        {
            MUC_ref = muc;

            init();
        }

        public Wizard_Misc(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }

        public override void Start()
        {
            if (WizStart)
            {
                RequestGenerator rg = new RequestGenerator();
                TID_List tid_list;
                // Unlike the 1107 request, this one also takes DeviceType. tid_list comes back
                // from the generator and goes to the page together with the request, and the cast
                // holds because init assigns a UC_Misc.
                System.Xml.XmlDocument request = rg.Build_Misc_Request(MUC_ref.DeviceType, MUC_ref.ServerID, MUC_ref.Username, MUC_ref.Password, out tid_list);
                ((UC_Misc)ucStart).SendRequest(request, tid_list, eReadSource.MUCTEMPLATESET);
            }
        }

        private void init()
        {
            // A fixed identifier, independent of the Misc Type written by SaveData.
            functionItemId = "MISCELLENOUS";
            //Create UserControl
            ucStart = new UC_Misc("ucMisc", MUC_ref);
            ucStart.Enabled = true;

            //Connect "child"-UserControl to this Wizard
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(userCtrlProcessMonitor);

            //Add "child"-UserControl to Wizard-structure
            AddPage(ucStart);


            // -----
            sPoint_Start = new StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "Sonstiges verwalten", "Sonstige Parameter einsehen oder ändern");
            sPoint_Start.addStationPointInfo("EN", "Management", "Misc management", "Look or change miscellaneous parameters");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new MUCcontrol.UsCtrlInfo();
            ucStart_Info.addInfo("DE", "Sonstiges verwalten\n\n", "Sonstige Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
            ucStart_Info.addInfo("EN", "Miscellaneous\n\n", "Miscellaneous parameters can be looked or changed here.", System.Drawing.Color.Blue);

            ucStart_Info.switchToLanguage();
            ucStart.setUCtrlInfoRef(ucStart_Info);
            // -----

            // build Build StationPoints
            StationPoint[] sp = {sPoint_Start};
            stationPoints = sp;
            userCtrlProcessMonitor.buildStationPoints(stationPoints);

            //Define Current Page:
            CurrentPage = ucStart;

            // Set focus on page and stationpoint
            CurrentPage.focusStationPoint(false);
        }

        /// <summary>
        /// The override is empty, so a click on the station point changes nothing here.
        /// </summary>
        public override void onStationPointClicked(StationPoint sp)
        {
        }

        // Save loaded and modified Data
        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<WIZZARD Type=\"Misc\">");

            ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }

        public override bool LoadData(string xml)
        {
            // With no treeNode, the method returns false and the page stays unloaded.
            if (treeNode == null) return false;

            ucStart.LoadData(xml);

            // After the xml is loaded, FILESYSTEM_PLC is passed as the read source, whereas Start
            // uses MUCTEMPLATESET.
            ucStart.SendDummyDJ(eReadSource.FILESYSTEM_PLC);

            return true;
        }
    }
}
