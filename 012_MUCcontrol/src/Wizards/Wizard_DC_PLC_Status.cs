/*
 * Shows the PLC network status of a MUC_Device as a one-page wizard built around a
 * UC_DC_PLC_Status control. Both constructors store the device and call init. init creates the
 * page, gives it a station point and an info panel with German and English texts, registers that
 * single point with the process monitor and makes the page current. Start reads the PLC state
 * through the page unless the wizard was built with start false. SaveData wraps the page's output
 * in a WIZZARD element, and LoadData passes XML to the page only when a tree node is attached.
 */
using System;
using System.Windows.Forms;

using System.IO;


using CommonData;
using System.Drawing;

using MUC_Cfg_ResponseParser;


namespace MUCcontrol.Wizards
{
    public class Wizard_DC_PLC_Status : Wizard
    {
        MUC_Device MUC_ref;

        UCtrlPage ucStart;
        
        ProcessMonitor.StationPoint sPoint_Start;

        UsCtrlInfo ucStart_Info;

        /// <summary>
        /// Defaults to true. Only the two-argument constructor can clear it, and then Start skips
        /// the initial PLC read.
        /// </summary>
        bool WizStart = true;

        #region construktor and init functions
        public Wizard_DC_PLC_Status(MUC_Device muc)
        {
            MUC_ref = muc;
            init();
        }

        public Wizard_DC_PLC_Status(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }

        public override void Start()
        {
            // The cast is valid because init always assigns a UC_DC_PLC_Status to ucStart.
            if (WizStart)
            {
                ((UC_DC_PLC_Status)ucStart).PLC_read();
            }
        }


        private void init()
        {
            // This id is the same "PLC" that Wizard_PLC uses, so only the WIZZARD Type attribute
            // written by SaveData tells the two apart.
            this.functionItemId = "PLC";

            ucStart = new UC_DC_PLC_Status("uc_DC_PLC_Status", MUC_ref);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(this.userCtrlProcessMonitor);
            AddPage(ucStart);

            sPoint_Start = new ProcessMonitor.StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "PLC Netzwerk Status", "PLC Netzwerk Status einsehen");
            sPoint_Start.addStationPointInfo("EN", "Management", "PLC network status", "Look PLC network status");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new UsCtrlInfo();
            ucStart_Info.addInfo("DE", "PLC\n\n", "PLC Netzwerk Status können hier eingesehen werden.", Color.Black);
            ucStart_Info.addInfo("EN", "PLC\n\n", "PLC network status can be looked here.", Color.Blue);
            ucStart_Info.switchToLanguage();
            ucStart.setUCtrlInfoRef(ucStart_Info);


            // This wizard has a single station point, so the process monitor shows one step.
            stationPoints = new ProcessMonitor.StationPoint[] { sPoint_Start };
            userCtrlProcessMonitor.buildStationPoints(stationPoints);
            CurrentPage = ucStart;
            CurrentPage.focusStationPoint(false);
        }


        #endregion

        #region public methods

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<WIZZARD Type=\"PLC-Network-Status\">");
            ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }

        public override Boolean LoadData(String xml)
        {
            // Without a tree node the load is refused with false and the page never sees the XML.
            // On success, SendDummyDJ with Upstream follows the page load.
            if (this.treeNode == null)
            {
                return false;
            }
            ucStart.LoadData(xml);
            ucStart.SendDummyDJ(eReadSource.Upstream);
            return true;
        }
        #endregion
    }
}
