/*
 * Runs a three-step template setup for meters: a start page, a meter selection page and a working
 * page. init links them in that order with addNextPage and gives each a station point. The
 * Prev/Next flags start disabled and are rewritten on every transition, then pushed to the GUI by
 * DoGUIChangeEvent. The IsInProgress flags mark which page is active. The start button on the
 * first page enables navigation and has the selection page read devices. The start button on the
 * selection page hands the chosen devices and source path to the working page and starts it.
 * Stepping back from the working page reactivates selection and reloads device status from file.
 */
using System;
using System.Windows.Forms;

using System.IO;


using CommonData;
using System.Drawing;

using MUC_Cfg_ResponseParser;

using System.Runtime.CompilerServices;
namespace MUCcontrol.Wizards
{
    public class Wizard_Template : Wizard
    {
        MUC_Device MUC_ref;

        UCtrlPage ucTemplate_Start;
        UCtrlPage ucTemplate_MeterSelection;
        UCtrlPage ucTemplate_Working;

        ProcessMonitor.StationPoint sPoint_Template_Start;
        ProcessMonitor.StationPoint sPoint_Template_MeterSelection;
        ProcessMonitor.StationPoint sPoint_Template_Working;

        UsCtrlInfo ucTemplate_Start_Info;
        UsCtrlInfo ucTemplate_MeterSelection_Info;
        UsCtrlInfo ucTemplate_Working_Info;

        /// <summary>
        /// Defaults to true. When it is false, Start neither installs the state machine nor calls
        /// SendDummyDJ.
        /// </summary>
        bool WizStart = true;

        #region construktor and init functions
        /// <summary>
        /// Both buttons start visible but disabled. init then sets their captions through
        /// onSwitchToLanguage.
        /// </summary>
        public Wizard_Template(MUC_Device muc)
        {
            MUC_ref = muc;
            this.PrevButtonEnable = false;
            this.PrevButtonVisible = true;
            this.NextButtonEnable = false;
            this.NextButtonVisible = true;
            init();
        }

        public Wizard_Template(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            this.PrevButtonEnable = false;
            this.PrevButtonVisible = true;
            this.NextButtonEnable = false;
            this.NextButtonVisible = true;
            WizStart = start;
            init();
        }

        public override void Start()
        {
            if (WizStart)
            {
                // A new MyStateMachine is installed on every Start where WizStart is set.
                StateMachine = new MyStateMachine();

                ucTemplate_Start.SendDummyDJ(eReadSource.Downstream);
            }
        }

        /// <summary>
        /// Device reading always goes through the selection page. It runs when the start page's
        /// button fires and whenever refresh is called.
        /// </summary>
        private void SendFirstRequest()
        {
            ((UC_Template2_MeterSelection)ucTemplate_MeterSelection).DEVICE_read();
        }


        private void init()
        {
            // Captions come from Wizard.CurrentLanguageID. "DE" gives German, and any other value
            // gives English.
            this.onSwitchToLanguage(Wizard.CurrentLanguageID);
            this.functionItemId = "METERTEMPLATE";

            //uc Template Start
            ucTemplate_Start = new UC_Template_Start("uc_Template_Start", MUC_ref);
            ucTemplate_Start.Enabled = true;
            ucTemplate_Start.Tag = "Template_Start";
            ucTemplate_Start.setWizardRef(this);
            ucTemplate_Start.setProcessMonitorRef(this.userCtrlProcessMonitor);
            // Only the start page begins in progress. Wizard_OnStartButton and PrevPageEvent move
            // this flag so that exactly one page holds it.
            ucTemplate_Start.IsInProgress = true;
            AddPage(ucTemplate_Start);
            ((UC_Template_Start)ucTemplate_Start).OnStartButton += new UC_Template_Start.OnStartButton_Delegate(Wizard_OnStartButton);

            sPoint_Template_Start = new ProcessMonitor.StationPoint();
            sPoint_Template_Start.addStationPointInfo("DE", "Template-Start", "Template-Start", "Template starten.");
            sPoint_Template_Start.addStationPointInfo("EN", "Template start", "Template start", "Start template.");
            ucTemplate_Start.setStationPointRef(sPoint_Template_Start);

            ucTemplate_Start_Info = new UsCtrlInfo();
            ucTemplate_Start_Info.addInfo("DE", "Template\n\n", "Template zum automatischen Einrichten von Zählern.", Color.Black);
            ucTemplate_Start_Info.addInfo("EN", "Template\n\n", "Template to automatically set up meters.", Color.Blue);
            ucTemplate_Start_Info.switchToLanguage();
            ucTemplate_Start.setUCtrlInfoRef(ucTemplate_Start_Info);

            //uc Template MeterSelection
            ucTemplate_MeterSelection = new UC_Template2_MeterSelection("uc_Template_MeterSelection", MUC_ref, true);
            // The selection page is given the working page's name, "uc_Template_Working", as its
            // DeviceJobId.
            ucTemplate_MeterSelection.Enabled = true;
            ucTemplate_MeterSelection.Tag = "Template_MeterSelection";
            ucTemplate_MeterSelection.setWizardRef(this);
            ucTemplate_MeterSelection.setProcessMonitorRef(this.userCtrlProcessMonitor);
            ((UC_Template2_MeterSelection)ucTemplate_MeterSelection).DeviceJobId = "uc_Template_Working";
            ucTemplate_MeterSelection.IsInProgress = false;
            AddPage(ucTemplate_MeterSelection);
            ((UC_Template2_MeterSelection)ucTemplate_MeterSelection).OnStartButton += new UC_Template2_MeterSelection.OnStartButton_Delegate(Wizard_OnStartButton);

            sPoint_Template_MeterSelection = new ProcessMonitor.StationPoint();
            sPoint_Template_MeterSelection.addStationPointInfo("DE", "Messgeräte-Auswahl", "Messgeräte-Auswahl", "Zähler auswählen.");
            sPoint_Template_MeterSelection.addStationPointInfo("EN", "Meter selection", "Meter selection", "Select meters.");
            ucTemplate_MeterSelection.setStationPointRef(sPoint_Template_MeterSelection);

            ucTemplate_MeterSelection_Info = new UsCtrlInfo();
            ucTemplate_MeterSelection_Info.addInfo("DE", "Auswahl\n\n", "Bitte Zähler auswählen.", Color.Black);
            ucTemplate_MeterSelection_Info.addInfo("EN", "Selection\n\n", "Please select meters.", Color.Blue);
            ucTemplate_MeterSelection_Info.switchToLanguage();
            ucTemplate_MeterSelection.setUCtrlInfoRef(ucTemplate_MeterSelection_Info);

            //uc Template Working
            ucTemplate_Working = new UC_Template_Working("uc_Template_Working", MUC_ref, true);
            ucTemplate_Working.Enabled = true;
            ucTemplate_Working.Tag = "Template_Working";
            ucTemplate_Working.setWizardRef(this);
            ucTemplate_Working.setProcessMonitorRef(this.userCtrlProcessMonitor);
            ucTemplate_Working.IsInProgress = false;
            AddPage(ucTemplate_Working);

            sPoint_Template_Working = new ProcessMonitor.StationPoint();
            sPoint_Template_Working.addStationPointInfo("DE", "Parametrierung gestartet", "Parametrierung gestartet", "Template-Parametrierung.");
            sPoint_Template_Working.addStationPointInfo("EN", "Parameterising started", "Parameterising started", "Template parameterising.");
            ucTemplate_Working.setStationPointRef(sPoint_Template_Working);

            ucTemplate_Working_Info = new UsCtrlInfo();
            ucTemplate_Working_Info.addInfo("DE", "Parametrierung\n\n", "Template-Parametrierung", Color.Black);
            ucTemplate_Working_Info.addInfo("EN", "Parameterising\n\n", "Template parameterising.", Color.Blue);
            ucTemplate_Working_Info.switchToLanguage();
            ucTemplate_Working.setUCtrlInfoRef(ucTemplate_Working_Info);

            // This chain is what SaveData walks with getNextPage. A page that is not linked here
            // is not written.
            ucTemplate_Start.addNextPage(ucTemplate_MeterSelection);
            ucTemplate_MeterSelection.addNextPage(ucTemplate_Working);


            // The array order matches the page chain: start, selection, working.
            stationPoints = new ProcessMonitor.StationPoint[] { sPoint_Template_Start, sPoint_Template_MeterSelection, sPoint_Template_Working };
            userCtrlProcessMonitor.buildStationPoints(stationPoints);
            CurrentPage = ucTemplate_Start;
            CurrentPage.focusStationPoint(false);
        }

        /// <summary>
        /// Both the start page and the selection page raise this event. Exactly one page is left
        /// marked in progress, and the GUI is then told to move this wizard on to its next page.
        /// </summary>
        private void Wizard_OnStartButton(UCtrlPage ucp)
        {
            // If ucp is neither of these two pages, the handler does nothing.
            if (ucp == ucTemplate_Start)
            {
                // The buttons are enabled and sent to the GUI before the device read starts on the
                // selection page.
                this.PrevButtonEnable = true;
                this.PrevButtonVisible = true;
                this.NextButtonEnable = true;
                this.NextButtonVisible = true;
                DoGUIChangeEvent();

                SendFirstRequest();

                // Selection becomes the only page in progress.
                ucTemplate_Start.IsInProgress = false;
                ucTemplate_MeterSelection.IsInProgress = true;
                ucTemplate_Working.IsInProgress = false;
                Msg msg = new Msg(eCommandID.COMMAND_REMOVE_MOUSE_OVER_WIZARD);
                msg.wizard = this;
                SendMsgToGui(msg);
            }
            else if (ucp == ucTemplate_MeterSelection)
            {
                ((UC_Template_Working)ucTemplate_Working).SelectedDevices = ((UC_Template2_MeterSelection)ucTemplate_MeterSelection).SelectedDevices;
                ((UC_Template_Working)ucTemplate_Working).SourceDirPath = ((UC_Template2_MeterSelection)ucTemplate_MeterSelection).SourceFilePath;
                ((UC_Template_Working)ucTemplate_Working).Start();

                // By this point the working page already holds SelectedDevices and SourceDirPath
                // from the selection page and has been started.
                ucTemplate_Start.IsInProgress = false;
                ucTemplate_MeterSelection.IsInProgress = false;
                ucTemplate_Working.IsInProgress = true;
                Msg msg = new Msg(eCommandID.COMMAND_REMOVE_MOUSE_OVER_WIZARD);
                msg.wizard = this;
                SendMsgToGui(msg);
            }
        }

        #endregion

        #region public methods

        public override void onSwitchToLanguage(string lanId)
        {
            // A switch on a null string falls to default, so null also yields the English
            // captions.
            switch (lanId)
            {
                case "DE":
                    this.PrevButtonText = "<-- Zurück";
                    this.NextButtonText = "Vor -->";
                    break;
                case "EN":
                default:
                    this.PrevButtonText = "<-- Back";
                    this.NextButtonText = "Forward -->";
                    break;
            }
        }

        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        public override void NextPageEvent(UCtrlPage CurrentPage, UCtrlPage nextPage)
        {
            // The cases match the Tag strings assigned in init. A Tag that is null or changed
            // lands in default and leaves the buttons as they are.
            switch ((String)CurrentPage.Tag)
            {
                case "Template_Start":
                    // Leaving the start page enables both buttons.
                    this.PrevButtonEnable = true;
                    this.PrevButtonVisible = true;
                    this.NextButtonEnable = true;
                    this.NextButtonVisible = true;
                    DoGUIChangeEvent();
                    break;
                case "Template_MeterSelection":
                    // Back is disabled on the selection page while the working page is in
                    // progress.
                    if (ucTemplate_Working.IsInProgress)
                        this.PrevButtonEnable = false;
                    else this.PrevButtonEnable = true;
                    this.PrevButtonVisible = true;
                    // Next stays disabled on the selection page. The path to the working page
                    // shown here is the selection page's start event.
                    this.NextButtonEnable = false;
                    this.NextButtonVisible = true;
                    DoGUIChangeEvent();
                    break;
                case "Template_Working":
                    break;
                default: break;
            }
        }

        public override void PrevPageEvent(UCtrlPage CurrentPage, UCtrlPage prevPage)
        {
            switch ((String)CurrentPage.Tag)
            {
                case "Template_Start":
                    break;
                case "Template_MeterSelection":
                    // Returning to the start page leaves only Next enabled.
                    this.PrevButtonEnable = false;
                    this.PrevButtonVisible = true;
                    this.NextButtonEnable = true;
                    this.NextButtonVisible = true;
                    DoGUIChangeEvent();
                    break;
                case "Template_Working":
                    // Leaving the working page re-enables both buttons and hands progress back to
                    // the selection page.
                    this.PrevButtonEnable = true;
                    this.PrevButtonVisible = true;
                    this.NextButtonEnable = true;
                    this.NextButtonVisible = true;

                    // The assignment targets the CurrentPage parameter. The focus call that
                    // follows acts on the selection page's station point.
                    CurrentPage = ucTemplate_MeterSelection;
                    CurrentPage.focusStationPoint(true);
                    ucTemplate_Start.IsInProgress = false;
                    ucTemplate_MeterSelection.IsInProgress = true;
                    ucTemplate_Working.IsInProgress = false;
                    ((UC_Template2_MeterSelection)ucTemplate_MeterSelection).setDeviceStatusFromFile();

                    DoGUIChangeEvent();
                    break;
                default: break;
            }
        }

        public override void onWizardSwitchMsg(Msg msg)
        {
        }


        #endregion

        /// <summary>
        /// Re-reads devices on the selection page, whichever page is current.
        /// </summary>
        public override void refresh()
        {
            SendFirstRequest();

        }

        public override void DoGUIChangeEvent()
        {
            // Prev uses bData1, bData3 and sData1 for enable, visible and text. Next uses bData2,
            // bData4 and sData2 in the same order.
            Msg m = new Msg(eCommandID.COMMAND_SWITCH_NAVIGATION_BUTTONS);
            m.bData1 = this.PrevButtonEnable;
            m.bData3 = this.PrevButtonVisible;
            m.sData1 = this.PrevButtonText;
            m.bData2 = this.NextButtonEnable;
            m.bData4 = this.NextButtonVisible;
            m.sData2 = this.NextButtonText;
            SendMsgToGui(m);
        }

        public override void SaveData(TextWriter tw)
        {
            // The walk starts at the first page and follows getNextPage(true) until it gets null.
            // With the chain from init it writes start, selection and working, in that order.
            UCtrlPage ucp = ucTemplate_Start;
            tw.WriteLine("<WIZZARD Type=\"Template\">");
            while (ucp != null)
            {
                ucp.SaveData(tw);
                ucp = ucp.getNextPage(true);
            }
            tw.WriteLine("</WIZZARD>");
        }

        public override Boolean LoadData(String xml)
        {
            // The result depends only on whether a tree node is attached, and no page is given the
            // XML.
            if (this.treeNode == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Start assigns an instance of this class to StateMachine. Its Process override has an
        /// empty body.
        /// </summary>
        private class MyStateMachine : Wizard_FSM
        {
            public override void Process()
            {

            }
        }
    }
}
