/*
 * Lists devices through a UC_EDLMeterList page and can hand a single EDL meter over to a second
 * wizard. init builds the page, its station point and its German and English info texts, then
 * makes the page current. Start asks the page for DEVICE_read unless the wizard was constructed
 * with start false. The three show methods share one Wizard_EDLMeter that is created on first use.
 * Each call points it at a server id, loads the status, settings or security page type into it,
 * and copies this wizard's tree view, node, collection id, list item and item list into it. It
 * then sends the meter wizard to the GUI with COMMAND_SWITCH_TO_EDLMETER. SaveData and LoadData
 * handle only the list page.
 */
using System;
using System.Windows.Forms;

using System.IO;


using CommonData;
using System.Drawing;

using MUC_Cfg_ResponseParser;


namespace MUCcontrol.Wizards
{
    public class Wizard_EDLMeterList : Wizard
    {
        MUC_Device MUC_ref;

        UCtrlPage ucStart;

        ProcessMonitor.StationPoint sPoint_Start;

        UsCtrlInfo ucStart_Info;

        /// <summary>
        /// Stays null until a show method runs. After that the same instance is reused, and each
        /// call only retargets it to another meter.
        /// </summary>
        Wizard_EDLMeter wizard_EDLMeter;

        bool WizStart = true;

        #region construktor and init functions
        public Wizard_EDLMeterList(MUC_Device muc)
        {
            MUC_ref = muc;
            init();
        }

        public Wizard_EDLMeterList(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            init();
        }

        public override void Start()
        {
            // The cast holds because init always creates a UC_EDLMeterList for ucStart.
            if (WizStart)
            {
                ((UC_EDLMeterList)ucStart).DEVICE_read();
            }
        }


        private void init()
        {
            this.functionItemId = "METERLISTEDL";

            ucStart = new UC_EDLMeterList("uc_EDLMeterList", MUC_ref, false);
            ucStart.Enabled = true;
            ucStart.setWizardRef(this);
            ucStart.setProcessMonitorRef(this.userCtrlProcessMonitor);
            AddPage(ucStart);

            sPoint_Start = new ProcessMonitor.StationPoint();
            sPoint_Start.addStationPointInfo("DE", "Verwalten", "Zähler einrichten", "Eigenschaften einsehen oder ändern");
            sPoint_Start.addStationPointInfo("EN", "Management", "Meter management", "Look or change properties");
            ucStart.setStationPointRef(sPoint_Start);

            ucStart_Info = new UsCtrlInfo();
            ucStart_Info.addInfo("DE", "Zähler einrichten\n\n", "Gerät auswählen, um EDL-Zähler einzurichten.", Color.Black);
            ucStart_Info.addInfo("EN", "Meter management\n\n", "Select a device to setup the EDL-meter.", Color.Blue);
            ucStart_Info.switchToLanguage();
            ucStart.setUCtrlInfoRef(ucStart_Info);

            stationPoints = new ProcessMonitor.StationPoint[] { sPoint_Start };
            userCtrlProcessMonitor.buildStationPoints(stationPoints);
            CurrentPage = ucStart;
            CurrentPage.focusStationPoint(false);
        }


        public void showEDL2140MeterStatus(string serverId)
        {
            // The serverId passed to the constructor matters only on first creation. The
            // assignment that follows keeps the id current on every later call.
            if (this.wizard_EDLMeter == null)
            {
                this.wizard_EDLMeter = new Wizard_EDLMeter(this.MUC_ref, serverId, true);
            }

            this.wizard_EDLMeter.serverIdOfMeter = serverId;
            this.wizard_EDLMeter.InitPage(typeof(UC_EDLMeter_Status));
            // References are copied again on each call, so the meter wizard picks up this wizard's
            // tree node and list item as they are at call time.
            this.wizard_EDLMeter.setReferences(this.uCtrlTreeView, this.treeNode, this.functionCollectionId, this.listViewItem, this.itemList);

            // The meter wizard itself travels in msg.obj, so the GUI gets the already prepared
            // instance.
            Msg msg = new Msg(eCommandID.COMMAND_SWITCH_TO_EDLMETER);
            msg.obj = this.wizard_EDLMeter;
            SendMsgToGui(msg);
        }


        /// <summary>
        /// Follows the same sequence as showEDL2140MeterStatus and differs only in loading
        /// UC_EDLMeter_Settings.
        /// </summary>
        public void showEDL2140MeterSettings(string serverId)
        {
            if (this.wizard_EDLMeter == null)
            {
                this.wizard_EDLMeter = new Wizard_EDLMeter(this.MUC_ref, serverId, true);
            }
            this.wizard_EDLMeter.serverIdOfMeter = serverId;
            this.wizard_EDLMeter.InitPage(typeof(UC_EDLMeter_Settings));
            this.wizard_EDLMeter.setReferences(this.uCtrlTreeView, this.treeNode, this.functionCollectionId, this.listViewItem, this.itemList);

            Msg msg = new Msg(eCommandID.COMMAND_SWITCH_TO_EDLMETER);
            msg.obj = this.wizard_EDLMeter;
            SendMsgToGui(msg);
        }


        /// <summary>
        /// Follows the same sequence again, with UC_EDLMeter_Security as the page type.
        /// </summary>
        public void showEDL2140MeterSecurity(string serverId)
        {
            if (this.wizard_EDLMeter == null)
            {
                this.wizard_EDLMeter = new Wizard_EDLMeter(this.MUC_ref, serverId, true);
            }
            
            this.wizard_EDLMeter.serverIdOfMeter = serverId;
            this.wizard_EDLMeter.InitPage(typeof(UC_EDLMeter_Security));
            this.wizard_EDLMeter.setReferences(this.uCtrlTreeView, this.treeNode, this.functionCollectionId, this.listViewItem, this.itemList);

            Msg msg = new Msg(eCommandID.COMMAND_SWITCH_TO_EDLMETER);
            msg.obj = this.wizard_EDLMeter;
            SendMsgToGui(msg);
        }
        #endregion

        #region public methods

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }


        public override void SaveData(TextWriter tw)
        {
            // The Type written here is DeviceListMeter, not the functionItemId METERLISTEDL.
            tw.WriteLine("<WIZZARD Type=\"DeviceListMeter\">");
            ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }

        public override Boolean LoadData(String xml)
        {
            // Without a tree node the method returns false and leaves the page untouched.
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
