/*
 * Manages the list of devices through one UC_EDLMeterList page under the function id "METERLIST".
 * init builds the page, a German and English station point and an info text explaining activating,
 * deactivating and deleting devices. Start calls DEVICE_read on the page when WizStart is true.
 * LoadData and SaveData move XML in and out of the page, with saving wrapped in a WIZZARD element
 * of type "DeviceList". showEDL2140Meter opens a separate Wizard_EDLMeter by sending it to the GUI
 * in a message.
 */
namespace MUCcontrol.Wizards
{
    using CommonData;
    using MUCcontrol;
    using ProcessMonitor;
    using System;
    using System.IO;

    public class Wizard_MeterList : Wizard
    {
        private MUC_Device MUC_ref;
        private ProcessMonitor.StationPoint sPoint_Start;
        private MUCcontrol.UCtrlPage ucStart;
        private MUCcontrol.UsCtrlInfo ucStart_Info;
        /// <summary>
        /// Holds the wizard built by the latest showEDL2140Meter call; each call replaces it.
        /// </summary>
        private Wizard_EDLMeter wizard_EDLMeter_Status;
        /// <summary>
        /// Defaults to true; only the flag constructor can make Start skip the device read.
        /// </summary>
        private bool WizStart = true;

        public Wizard_MeterList(MUC_Device muc)
        {
            this.MUC_ref = muc;
            this.init();
        }

        public Wizard_MeterList(MUC_Device muc, bool start)
        {
            this.MUC_ref = muc;
            this.WizStart = start;
            this.init();
        }

        public override bool LoadData(string xml)
        {
            if (base.treeNode == null)
            {
                // Without a tree node nothing is loaded and false is returned.
                return false;
            }
            this.ucStart.LoadData(xml);
            // SendDummyDJ with RS_FILE follows only once the page holds the loaded XML.
            this.ucStart.SendDummyDJ(eReadSource.RS_FILE);
            return true;
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public void showEDL2140Meter(string serverId)
        {
            // The message carries eOpenWizzardFromWizard, and its obj is filled in below with the
            // new wizard.
            CommonData.Msg obj = new CommonData.Msg(eCommandID.eOpenWizzardFromWizard);
            // A new Wizard_EDLMeter is built on each call, sharing this wizard's device reference.
            this.wizard_EDLMeter_Status = new Wizard_EDLMeter(this.MUC_ref, true);
            // The new wizard gets this wizard's tree view, tree node, function collection id, list
            // view item and item list from the base class fields.
            this.wizard_EDLMeter_Status.setReferences(base.uCtrlTreeView, base.treeNode, base.functionCollectionId, base.listViewItem, base.itemList);
            obj.obj = this.wizard_EDLMeter_Status;
            // The GUI receives the new wizard inside the message; this method does not display it
            // itself.
            base.SendMsgToGui(obj);
        }

        public override void SaveData(TextWriter tw)
        {
            tw.WriteLine("<WIZZARD Type=\"DeviceList\">");
            this.ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }

        public override void Start()
        {
            if (this.WizStart)
            {
                ((UC_EDLMeterList) this.ucStart).DEVICE_read();
            }
        }

        private void init()
        {
            base.functionItemId = "METERLIST";
            // The page is created with the device set by the constructor before init.
            this.ucStart = new UC_EDLMeterList("ucDC_DeviceList", this.MUC_ref, false);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(base.userCtrlProcessMonitor);
            base.AddPage(this.ucStart);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "Verwalten", "Geräteliste verwalten", "Eigenschaften einsehen oder ändern");
            this.sPoint_Start.addStationPointInfo("EN", "Management", "Devicelist management", "Look or change properties");
            this.ucStart.setStationPointRef(this.sPoint_Start);
            this.ucStart_Info = new MUCcontrol.UsCtrlInfo();
            // The German text is black and the English one blue; both describe what deactivating
            // and deleting do.
            this.ucStart_Info.addInfo("DE", "Geräteliste\n\n", "Geräte anzeigen, aktivieren, deaktivieren oder löschen.\n\ndeaktivieren:\nAufzeichnung wird beendet\n\nlöschen:\naktivierte Geräte: Aufzeichnung wird beendet, Sammler werden gelöscht, Pushaufträge werden gelöscht.", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "Devicelist\n\n", "Show, activate, deactivate or delete devices.\n\ndeactivate:\nRecording is stopped\n\ndelete:\nactivated devices: Recording is stopped, collectors are deleted, Pushjobs are deleted.", System.Drawing.Color.Blue);
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            ProcessMonitor.StationPoint[] pointArray1 = new ProcessMonitor.StationPoint[] { this.sPoint_Start };
            base.stationPoints = pointArray1;
            // buildStationPoints gets the one-element array just stored in stationPoints.
            base.userCtrlProcessMonitor.buildStationPoints(base.stationPoints);
            base.CurrentPage = this.ucStart;
            base.CurrentPage.focusStationPoint(false);
        }
    }
}
