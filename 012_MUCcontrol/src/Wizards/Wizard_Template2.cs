/*
 * Runs a three-page template flow that sets up meters: a start page, a meter-selection page and a
 * working page that does the parameterising. init sets the button texts, chains the pages in that
 * order, gives each a Tag string that the page-event handlers switch on, and routes the start
 * buttons of the first two pages to Wizard_OnStartButton. That handler advances the flow, moving
 * the IsInProgress mark to the active page. Button states reach the GUI through DoGUIChangeEvent.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CommonData;

using MUCcontrol.Wizards;				// Import UI_Wizard-Wrapper
using ProcessMonitor;

namespace MUCcontrol.Wizards
{
    /******************************************************************************/

    public class Wizard_Template2 : Wizard
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucTemplate_Start;
        private UCtrlPage ucTemplate_MeterSelection;
        private UCtrlPage ucTemplate_Working;
        private StationPoint sPoint_Template_Start;
        private StationPoint sPoint_Template_MeterSelection;
        private StationPoint sPoint_Template_Working;
        private UsCtrlInfo ucTemplate_Start_Info;
        private UsCtrlInfo ucTemplate_MeterSelection_Info;
        private UsCtrlInfo ucTemplate_Working_Info;
        /// <summary>
        /// True by default; false from the second constructor means Start creates no state machine
        /// and sends no dummy job.
        /// </summary>
        private bool WizStart = true;

        /******************************************************************************/
        /// <summary>
        /// Constructor for lokal GUI-Wizard. No 'SendDummyMsg wird erzeugt'.
        /// </summary>
        /******************************************************************************/
        public Wizard_Template2(MUC_Device muc)
        {
            MUC_ref = muc;
            // Both buttons visible but disabled at first, because the flow advances through the
            // start page's own button; set before init.
            PrevButtonEnable = false;
            PrevButtonVisible = true;
            NextButtonEnable = false;
            NextButtonVisible = true;
            init();
        }

        public Wizard_Template2(MUC_Device muc, Boolean start)
        {
            MUC_ref = muc;
            PrevButtonEnable = false;
            PrevButtonVisible = true;
            NextButtonEnable = false;
            NextButtonVisible = true;
            WizStart = start;
            init();
        }

        // Startfunktion vom UCtrlPage
        public override void Start()
        {
            if (WizStart)
            {
                // A new MyStateMachine is assigned on each enabled Start, followed by the start
                // page's dummy job marked as File_Transfer.
                StateMachine = new MyStateMachine();
                (ucTemplate_Start as UC_Template_Start).SendDummyDJ(eReadSource.File_Transfer);
            }
        }

        /// <summary>
        /// Shared by the start-button handler and refresh, so both send the same device read on the
        /// selection page.
        /// </summary>
        private void SendFirstRequest()
        {
            (ucTemplate_MeterSelection as UC_Template2_MeterSelection).DEVICE_read();
        }

        private void init()
        {
            // Runs first so PrevButtonText and NextButtonText hold the current language's texts
            // before any configuration report is sent.
            this.onSwitchToLanguage(Wizard.CurrentLanguageID);

            functionItemId = "METERTEMPLATE";

            ucTemplate_Start = new UC_Template_Start("uc_Template2_Start", MUC_ref);
            ucTemplate_Start.PanelSize = UCtrlPage.ePanelSize.SMALL;
            ucTemplate_Start.Enabled = true;
            // Each page gets a Tag string; "Template_Start", "Template_MeterSelection" and
            // "Template_Working" must match the case labels in NextPageEvent and PrevPageEvent, or
            // those handlers fall to default and change nothing.
            ucTemplate_Start.Tag = "Template_Start";
            ucTemplate_Start.setWizardRef(this);
            ucTemplate_Start.setProcessMonitorRef(userCtrlProcessMonitor);
            // Only the start page begins marked in progress; the other two start false.
            ucTemplate_Start.IsInProgress = true;
            // After adding the page, its start button is routed to Wizard_OnStartButton, which
            // tells pages apart by reference.
            this.AddPage(ucTemplate_Start);
            (ucTemplate_Start as UC_Template_Start).OnStartButton += new UC_Template_Start.OnStartButton_Delegate(Wizard_OnStartButton);
            //------------------------------------
            sPoint_Template_Start = new StationPoint();
            sPoint_Template_Start.addStationPointInfo("DE", "Template-Start", "Template-Start", "Template starten.");
            sPoint_Template_Start.addStationPointInfo("EN", "Template start", "Template start", "Start template.");
            ucTemplate_Start.setStationPointRef(sPoint_Template_Start);
            //------------------------------------
            ucTemplate_Start_Info = new MUCcontrol.UsCtrlInfo();
            ucTemplate_Start_Info.addInfo("DE", "Template\n\n",
              "Template zum automatischen Einrichten von Zählern.", System.Drawing.Color.Black);
            ucTemplate_Start_Info.addInfo("EN", "Template\n\n",
              "Template to automatically set up meters.", System.Drawing.Color.Blue);
            ucTemplate_Start_Info.switchToLanguage();
            ucTemplate_Start.setUCtrlInfoRef(ucTemplate_Start_Info);

            // -------------------------------------------------

            ucTemplate_MeterSelection = new UC_Template2_MeterSelection("uc_Template_MeterSelection", MUC_ref, true);
            ucTemplate_MeterSelection.PanelSize = UCtrlPage.ePanelSize.SMALL;
            ucTemplate_MeterSelection.Enabled = true;
            ucTemplate_MeterSelection.Tag = "Template_MeterSelection";
            ucTemplate_MeterSelection.setWizardRef(this);
            ucTemplate_MeterSelection.setProcessMonitorRef(userCtrlProcessMonitor);
            (ucTemplate_MeterSelection as UC_Template2_MeterSelection).DeviceJobId = "uc_Template_Working";
            // DeviceJobId, set just above, holds the working page's name string
            // "uc_Template_Working".
            ucTemplate_MeterSelection.IsInProgress = false;
            // The selection page's start button uses the same handler, which then starts the
            // working page.
            this.AddPage(ucTemplate_MeterSelection);
            (ucTemplate_MeterSelection as UC_Template2_MeterSelection).OnStartButton += new UC_Template2_MeterSelection.OnStartButton_Delegate(Wizard_OnStartButton);
            //------------------------------------
            sPoint_Template_MeterSelection = new StationPoint();
            sPoint_Template_MeterSelection.addStationPointInfo("DE", "Messgeräte-Auswahl", "Messgeräte-Auswahl", "Zähler auswählen.");
            sPoint_Template_MeterSelection.addStationPointInfo("EN", "Meter selection", "Meter selection", "Select meters.");
            ucTemplate_MeterSelection.setStationPointRef(sPoint_Template_MeterSelection);
            //------------------------------------
            ucTemplate_MeterSelection_Info = new MUCcontrol.UsCtrlInfo();
            ucTemplate_MeterSelection_Info.addInfo("DE", "Auswahl\n\n",
              "Bitte Zähler auswählen.", System.Drawing.Color.Black);
            ucTemplate_MeterSelection_Info.addInfo("EN", "Selection\n\n",
              "Please select meters.", System.Drawing.Color.Blue);
            ucTemplate_MeterSelection_Info.switchToLanguage();
            ucTemplate_MeterSelection.setUCtrlInfoRef(ucTemplate_MeterSelection_Info);

            // -------------------------------------------------

            ucTemplate_Working = new UC_Template2_Working("uc_Template_Working", MUC_ref, true);
            ucTemplate_Working.PanelSize = UCtrlPage.ePanelSize.SMALL;
            ucTemplate_Working.Enabled = true;
            ucTemplate_Working.Tag = "Template_Working";
            ucTemplate_Working.setWizardRef(this);
            ucTemplate_Working.setProcessMonitorRef(userCtrlProcessMonitor);
            ucTemplate_Working.IsInProgress = false;
            // The working page has no start-button subscription; the handler starts it directly.
            this.AddPage(ucTemplate_Working);
            //------------------------------------
            sPoint_Template_Working = new StationPoint();
            sPoint_Template_Working.addStationPointInfo("DE", "Parametrierung gestartet", "Parametrierung gestartet", "Template-Parametrierung.");
            sPoint_Template_Working.addStationPointInfo("EN", "Parameterising started", "Parameterising started", "Template parameterising.");
            ucTemplate_Working.setStationPointRef(sPoint_Template_Working);
            //------------------------------------
            ucTemplate_Working_Info = new MUCcontrol.UsCtrlInfo();
            ucTemplate_Working_Info.addInfo("DE", "Parametrierung\n\n",
              "Template-Parametrierung", System.Drawing.Color.Black);
            ucTemplate_Working_Info.addInfo("EN", "Parameterising\n\n",
              "Template parameterising.", System.Drawing.Color.Blue);
            ucTemplate_Working_Info.switchToLanguage();
            ucTemplate_Working.setUCtrlInfoRef(ucTemplate_Working_Info);

            // -------------------------------------------------

            ucTemplate_Start.addNextPage(ucTemplate_MeterSelection);
            // Chain start → selection → working; SaveData walks these links in the same order.
            ucTemplate_MeterSelection.addNextPage(ucTemplate_Working);
            //------------------------------------
            StationPoint[] sp = { sPoint_Template_Start, sPoint_Template_MeterSelection, sPoint_Template_Working };
            stationPoints = sp;
            // Three station points in the same order as the chained pages.
            userCtrlProcessMonitor.buildStationPoints(stationPoints);

            this.CurrentPage = ucTemplate_Start;
            this.CurrentPage.focusStationPoint(false);

        }

        /// <summary>
        /// From the start page, this enables both buttons, reports them, sends the device read for
        /// selection, moves the in-progress mark to selection and asks the GUI for the next page.
        /// From the selection page, it starts the working page.
        /// </summary>
        private void Wizard_OnStartButton(UCtrlPage ucp)
        {
            // Pages are compared by reference; a call from any other page does nothing.
            if (ucp == ucTemplate_Start)
            {
                PrevButtonEnable = true;
                PrevButtonVisible = true;
                NextButtonEnable = true;
                NextButtonVisible = true;
                DoGUIChangeEvent();
                // The device read is sent after the button report and before the in-progress flags
                // move.
                SendFirstRequest();

                // Exactly one page is left marked in progress: here the selection page.
                ucTemplate_Start.IsInProgress = false;
                ucTemplate_MeterSelection.IsInProgress = true;
                ucTemplate_Working.IsInProgress = false;

                // Event an den Plugin-Viewer senden
                Msg Msg = new Msg(eCommandID.MSG_CMD_WIZARD_NEXTPAGE);
                // The next-page request goes to the GUI only after the flags are updated, carrying
                // this wizard in its wizard field.
                Msg.wizard = this;
                this.SendMsgToGui(Msg);

            }
            else if (ucp == ucTemplate_MeterSelection)
            {
                (ucTemplate_Working as UC_Template2_Working).SelectedDevices = (ucTemplate_MeterSelection as UC_Template2_MeterSelection).SelectedDevices;
                (ucTemplate_Working as UC_Template2_Working).SourceDirPath = (ucTemplate_MeterSelection as UC_Template2_MeterSelection).SourceFilePath;
                (ucTemplate_Working as UC_Template2_Working).Start();

                // Only after the working page has received the selected devices and source file
                // path and been started is it marked as the page in progress.
                ucTemplate_Start.IsInProgress = false;
                ucTemplate_MeterSelection.IsInProgress = false;
                ucTemplate_Working.IsInProgress = true;

                // Event an den Plugin-Viewer senden
                Msg Msg = new Msg(eCommandID.MSG_CMD_WIZARD_NEXTPAGE);
                Msg.wizard = this;
                this.SendMsgToGui(Msg);

            }
        }

        /// <summary>
        /// "EN" shares its branch with default, so any id other than "DE", including unknown ones,
        /// gets the English texts.
        /// </summary>
        public override void onSwitchToLanguage(String lanId)
        {
            switch (lanId)
            {
                case "EN":
                default:
                    PrevButtonText = "<-- Back";
                    NextButtonText = "Forward -->";
                    break;
                case "DE":
                    PrevButtonText = "<-- Zurück";
                    NextButtonText = "Vor -->";
                    break;

            }
        }

        /******************************************************************************/
        /// <summary>
        /// Overwrites the call-back function of the base class
        /// </summary>
        /// <param name="sp">Clicked Station Point</param>
        /******************************************************************************/
        public override void onStationPointClicked(StationPoint sp)
        {
        }

        /******************************************************************************/
        /// <summary>
        /// Handles the switch to the next page.
        /// </summary> 
        /******************************************************************************/
        public override void NextPageEvent(UCtrlPage CurrentPage, UCtrlPage nextPage)
        {
            // A page whose Tag is null matches no case and falls to default, leaving the buttons
            // unchanged.
            switch ((string)CurrentPage.Tag)
            {
                case "Template_Start":
                    // Leaving the start page forwards: both buttons enabled and reported.
                    PrevButtonEnable = true;
                    PrevButtonVisible = true;
                    NextButtonEnable = true;
                    NextButtonVisible = true;
                    DoGUIChangeEvent();
                    break;
                case "Template_MeterSelection":
                    // While the working page is marked in progress Back is disabled, otherwise
                    // enabled; Next is disabled either way because the working page is last.
                    if (ucTemplate_Working.IsInProgress)
                    {
                        PrevButtonEnable = false;
                    }
                    else
                    {
                        PrevButtonEnable = true;
                    }
                    PrevButtonVisible = true;
                    NextButtonEnable = false;
                    NextButtonVisible = true;
                    DoGUIChangeEvent();
                    break;
                // Leaving the working page forwards changes nothing, as it is the last page.
                case "Template_Working":
                    break;
                default:
                    break;
            }
        }

        /******************************************************************************/
        /// <summary>
        /// Handles the switch to the previous page.
        /// </summary>
        /******************************************************************************/
        public override void PrevPageEvent(UCtrlPage CurrentPage, UCtrlPage prevPage)
        {
            switch ((string)CurrentPage.Tag)
            {
                case "Template_Start":
                    break;
                case "Template_MeterSelection":
                    // Going back to the start page: Back disabled, Next enabled, matching the
                    // first page.
                    PrevButtonEnable = false;
                    PrevButtonVisible = true;
                    NextButtonEnable = true;
                    NextButtonVisible = true;
                    DoGUIChangeEvent();
                    break;
                case "Template_Working":
                    // Going back from the working page re-enables both buttons and focuses the
                    // selection station point. It marks selection as in progress again and reloads
                    // device status from file before reporting.
                    PrevButtonEnable = true;
                    PrevButtonVisible = true;
                    NextButtonEnable = true;
                    NextButtonVisible = true;
                    CurrentPage = ucTemplate_MeterSelection;
                    CurrentPage.focusStationPoint(true);
                    ucTemplate_Start.IsInProgress = false;
                    ucTemplate_MeterSelection.IsInProgress = true;
                    ucTemplate_Working.IsInProgress = false;
                    (ucTemplate_MeterSelection as UC_Template2_MeterSelection).setDeviceStatusFromFile();
                    DoGUIChangeEvent();
                    break;
                default:
                    break;
            }
        }

        /******************************************************************************/
        /// <summary>
        /// New Wizard from GUI
        /// </summary> 
        /// <param name="msg">Message</param>
        /******************************************************************************/
        public override void onWizardSwitchMsg(Msg msg)
        {
        }

        /******************************************************************************/
        /// <summary>
        /// Control data refresh
        /// </summary>
        /******************************************************************************/
        public override void refresh()
        {
            // A refresh repeats the same device read the start button triggers on the selection
            // page.
            SendFirstRequest();
        }

        /// <summary>
        /// Send a configuration report to the GUI
        /// </summary>
        public override void DoGUIChangeEvent()
        {
            Msg report = new Msg(eCommandID.MSG_CMD_WIZARD_CONFIGURATION_REPORT);
            // Same field mapping as the firmware wizard: bData1/bData3/sData1 for Back,
            // bData2/bData4/sData2 for Next.
            report.bData1 = PrevButtonEnable;
            report.bData3 = PrevButtonVisible;
            report.sData1 = PrevButtonText;
            report.bData2 = NextButtonEnable;
            report.bData4 = NextButtonVisible;
            report.sData2 = NextButtonText;

            SendMsgToGui(report);
        }

        /******************************************************************************/
        /// <summary>
        /// Saves the wizard data.
        /// </summary>
        /// <param name="tw">Writer the data is written to</param>
        /******************************************************************************/
        public override void SaveData(TextWriter tw)
        {
            // Starts at the first page and follows getNextPage(true) until null, so each chained
            // page writes its own data inside the wrapper.
            UCtrlPage ucTempPanel = ucTemplate_Start;
            tw.WriteLine("<WIZZARD Type=\"Template\">");
            while (ucTempPanel != null)
            {
                ucTempPanel.SaveData(tw);
                ucTempPanel = ucTempPanel.getNextPage(true);
            }
            tw.WriteLine("</WIZZARD>");
        }

        /******************************************************************************/
        /// <summary>
        /// Loads the wizard data.
        /// </summary>
        /// <param name="xml">Xml text holding the data</param>
        /// <returns>Gibt true wenn die Informationen geladen werden konnten.</returns>
        /******************************************************************************/
        public override bool LoadData(string xml)
        {
            // Only the tree node is checked; the xml text is never read, so true here does not
            // mean any data was loaded.
            if (treeNode == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Private state machine subclass, assigned to StateMachine in Start; its Process override
        /// is empty.
        /// </summary>
        private class MyStateMachine : Wizard_FSM
        {
            /// <summary>
            /// Process 'StateProcess'.
            /// </summary>
            public override void Process()
            {
            }
        }

    }
}
