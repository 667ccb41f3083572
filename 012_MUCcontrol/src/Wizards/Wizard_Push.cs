/*
 * Shows and edits push parameters through one UC_Push page under the function id "PUSH". Start
 * begins with Push_read when WizStart is true, and the page's OnReadComplete event drives the next
 * reads: step 1 leads to Push_read2 and step 2 to Push_read3. LoadData hands XML to the page and
 * then calls SendDummyDJ with RS_FILE. SaveData wraps the page's output in a WIZZARD element whose
 * type depends on the device type.
 */
namespace MUCcontrol.Wizards
{
    using CommonData;
    using MUCcontrol;
    using ProcessMonitor;
    using System;
    using System.IO;

    public class Wizard_Push : Wizard
    {
        private MUC_Device MUC_ref;
        private ProcessMonitor.StationPoint sPoint_Start;
        private MUCcontrol.UCtrlPage ucStart;
        private MUCcontrol.UsCtrlInfo ucStart_Info;
        /// <summary>
        /// True unless the flag constructor sets it false, which leaves Start without effect.
        /// </summary>
        private bool WizStart = true;

        public Wizard_Push(MUC_Device muc)
        {
            this.MUC_ref = muc;
            this.init();
        }

        public Wizard_Push(MUC_Device muc, bool start)
        {
            this.MUC_ref = muc;
            this.WizStart = start;
            this.init();
        }

        public override bool LoadData(string xml)
        {
            if (base.treeNode == null)
            {
                // Returns false without loading when no tree node is set.
                return false;
            }
            this.ucStart.LoadData(xml);
            this.ucStart.SendDummyDJ(eReadSource.RS_FILE);
            return true;
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public override void SaveData(TextWriter tw)
        {
            // Example: a device of type eDeviceType_MUC_300_DC saves as <WIZZARD Type="DcPush">,
            // while any other type saves as "Push"; the page's XML sits inside the element either
            // way.
            if (this.MUC_ref.DeviceType == eDeviceType.eDeviceType_MUC_300_DC)
            {
                tw.WriteLine("<WIZZARD Type=\"DcPush\">");
            }
            else
            {
                tw.WriteLine("<WIZZARD Type=\"Push\">");
            }
            this.ucStart.SaveData(tw);
            tw.WriteLine("</WIZZARD>");
        }

        public override void Start()
        {
            if (this.WizStart)
            {
                ((UC_Push) this.ucStart).Push_read();
            }
        }

        private void init()
        {
            base.functionItemId = "PUSH";
            // The same page id "ucDcPush" is used whatever the device type.
            this.ucStart = new UC_Push("ucDcPush", this.MUC_ref);
            this.ucStart.Enabled = true;
            this.ucStart.setWizardRef(this);
            this.ucStart.setProcessMonitorRef(base.userCtrlProcessMonitor);
            // The page is added before its OnReadComplete event is hooked to
            // Wizard_Push_OnReadComplete.
            base.AddPage(this.ucStart);
            ((UC_Push) this.ucStart).OnReadComplete += new UC_Push.OnReadComplete_Delegate(this.Wizard_Push_OnReadComplete);
            this.sPoint_Start = new ProcessMonitor.StationPoint();
            this.sPoint_Start.addStationPointInfo("DE", "Verwalten", "Push verwalten", "Push Parameter einsehen oder ändern");
            this.sPoint_Start.addStationPointInfo("EN", "Management", "Push management", "Look or change Push parameters");
            this.ucStart.setStationPointRef(this.sPoint_Start);
            this.ucStart_Info = new MUCcontrol.UsCtrlInfo();
            // German text black, English blue; switchToLanguage runs after both.
            this.ucStart_Info.addInfo("DE", "Push\n\n", "Push Parameter können hier eingesehen oder geändert werden.", System.Drawing.Color.Black);
            this.ucStart_Info.addInfo("EN", "Push\n\n", "Push parameters can be looked and changed here.", System.Drawing.Color.Blue);
            this.ucStart_Info.switchToLanguage();
            this.ucStart.setUCtrlInfoRef(this.ucStart_Info);
            ProcessMonitor.StationPoint[] pointArray1 = new ProcessMonitor.StationPoint[] { this.sPoint_Start };
            // buildStationPoints receives the same one-element array.
            base.stationPoints = pointArray1;
            base.userCtrlProcessMonitor.buildStationPoints(base.stationPoints);
            base.CurrentPage = this.ucStart;
            base.CurrentPage.focusStationPoint(false);
        }

        private void Wizard_Push_OnReadComplete(int step)
        {
            int num = step;
            // Step 1 starts Push_read2 and step 2 starts Push_read3; any other step value matches
            // no case and nothing further is read.
            switch (num)
            {
                case 1:
                    ((UC_Push) this.ucStart).Push_read2();
                    return;

                case 2:
                    ((UC_Push) this.ucStart).Push_read3();
                    return;
            }
        }
    }
}
