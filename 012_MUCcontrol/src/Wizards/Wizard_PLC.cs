/*
 * Views and changes PLC parameters of a MUC_Device through a single UC_PLC page. The constructors
 * store the device and call init. init wires the page, a station point and an info panel with
 * German and English texts into the process monitor and makes the page current. Start reads the
 * parameters with PLC_read unless the wizard was constructed with start false. SaveData writes the
 * page inside a WIZZARD element of type PLC, and LoadData restores it only when a tree node is
 * attached.
 */
using System;
using System.Windows.Forms;

using System.IO;


using CommonData;
using System.Drawing;

using MUC_Cfg_ResponseParser;


namespace MUCcontrol.Wizards
{
    public class Wizard_PLC : Wizard
    {
        MUC_Device MUC_ref;

        UCtrlPage ucStart;

        ProcessMonitor.StationPoint sPoint_Start;

        UsCtrlInfo ucStart_Info;

        /// <summary>
        /// Set to false only through the two-argument constructor, which makes Start a no-op.
        /// </summary>
        bool WizStart = true;

        #region construktor and init functions
        public Wizard_PLC(MUC_Device muc)
        {
            MUC_ref = muc;
            init();
        }

        public Wizard_PLC(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }

        public override void Start()
        {
            if (WizStart)
            {
                ((UC_PLC)ucStart).PLC_read();
            }
        }


        private void init()
        {
            // Wizard_DC_PLC_Status uses the same id; the two are told apart by the WIZZARD Type
            // attribute.
            this.functionItemId = "PLC";

            ucStart = new UC_PLC("uc_PLC", MUC_ref);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(this.userCtrlProcessMonitor);
            AddPage(ucStart);

            sPoint_Start = new ProcessMonitor.StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "PLC verwalten", "PLC Parameter einsehen oder ändern");
            sPoint_Start.addStationPointInfo("EN", "Management", "PLC management", "Look or change PLC parameters");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new UsCtrlInfo();
            ucStart_Info.addInfo("DE", "PLC\n\n", "PLC Parameter können hier eingesehen oder geändert werden.", Color.Black);
            ucStart_Info.addInfo("EN", "PLC\n\n", "PLC parameters can be looked or changed here.", Color.Blue);
            ucStart_Info.switchToLanguage();
            ucStart.setUCtrlInfoRef(ucStart_Info);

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
            tw.WriteLine("<WIZZARD Type=\"PLC\">");
            ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }

        public override Boolean LoadData(String xml)
        {
            // LoadData returns false here and true otherwise, whatever the page does with the XML.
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
