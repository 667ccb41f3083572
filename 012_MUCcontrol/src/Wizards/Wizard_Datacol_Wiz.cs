/*
 * Drives a three-page wizard for choosing a meter, setting its rights and creating or changing its
 * data collectors, with all device traffic sent to the GUI as batched wizard jobs. Reading runs in
 * two rounds. SendFirstRequest bundles requests from all three pages; once all three have
 * reported, ActionOnFirstStepComplete sends a second round for the rights and collector pages
 * only, and when both report step 2, Next is enabled. Apply on the collector page sends one write
 * job for all three pages. onWizardSwitchMsg splits every returned job back into per-page
 * messages. The counters and per-page flags are shared by every phase, so each phase resets them
 * before it sends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CommonData;
using System.IO;
using System.Xml;
using MUCcontrol_DeviceHandler;



namespace MUCcontrol.Wizards
{
    /// <summary>
    /// Der Wizard für Sammler
    /// Page1 --> Auswahl des Zählers
    /// Page2 --> Setzen der Rechte
    /// Page3 --> Anlegen/Ändern von Datensammlern
    /// </summary>
    public class Wizard_Datacol_Wiz : Wizard
    {
        private MUC_Device MUC_ref;
        private UCtrlPage ucDevices;
        private UCtrlPage ucRights;
        private UCtrlPage ucMirror;
        private ProcessMonitor.StationPoint sPoint_Devices;
        private ProcessMonitor.StationPoint sPoint_Rights;
        private ProcessMonitor.StationPoint sPoint_Mirror;
        private UsCtrlInfo ucDevices_Info;
        private UsCtrlInfo ucRights_Info;
        private UsCtrlInfo ucMirror_Info;
        /// <summary>
        /// Number of distinct pages the current phase waits for: 3 in the first read round and in
        /// the write, 2 in the second read round.
        /// </summary>
        private int CountOfPagesTorespond;
        /// <summary>
        /// Pages counted as done in the current phase; every completion handler compares it with
        /// CountOfPagesTorespond.
        /// </summary>
        private int PagesComplete;
        /// <summary>
        /// These per-page flags make sure a page is counted at most once per phase, even if its
        /// completion callback fires again.
        /// </summary>
        private bool DevicesComplete;
        private bool RightsComplete;
        private bool MirrorComplete;
        /// <summary>
        /// When false, Start sends no request and leaves StateMachine unset.
        /// </summary>
        private bool WizStart = true;

        public Wizard_Datacol_Wiz(MUC_Device muc)
        {
            MUC_ref = muc;
            this.init();
        }
        public Wizard_Datacol_Wiz(MUC_Device muc, bool start)
        {
            MUC_ref = muc;
            WizStart = start;
            this.init();
        }

        public override void Start()
        {

            if (WizStart)
            {
                // The first read round is sent before the state machine object is created.
                this.SendFirstRequest();
                StateMachine = new MyStateMachine();
            }
        }
        /// <summary>
        /// Senden aller notwendigen Requests zum initialisieren
        /// </summary>
        private void SendFirstRequest()
        {
            // Phase one waits for all three pages, and all flags are cleared so each page can be
            // counted once.
            CountOfPagesTorespond = 3;
            PagesComplete = 0;
            DevicesComplete = false;
            RightsComplete = false;
            MirrorComplete = false;

            Msg msg = new Msg(eCommandID.eWizReq);
            // userCtrlPage stays null so the reply is handled by onWizardSwitchMsg, which routes
            // it by each MsgJob's PageReference.
            msg.userCtrlPage = null;
            DeviceJob devJob = new DeviceJob("ZRD-WizR", "R", null);
            devJob.RootMsgReference = msg;
            devJob.WizardReference = this;

            // Devices with all Servers
            ((UC_EDLMeterList)ucDevices).WriteButtonEnableVisible(true, false);
            ((UC_EDLMeterList)ucDevices).setSearchList();
            MsgJob mJdevices = ((UC_EDLMeterList)ucDevices).getReqMj();
            // PageReference is the key onWizardSwitchMsg uses to hand the reply back to this page.
            mJdevices.PageReference = (UC_EDLMeterList)ucDevices;

            PrettyPrintXML(mJdevices.XSmlReqDoc, Encoding.Unicode);
            devJob.addMsgJob(mJdevices);

            // Rights
            ((UC_Rights)ucRights).WriteButtonEnableVisible(true, false);
            ((UC_Rights)ucRights).setSearchList(1);
            MsgJob mJrights = ((UC_Rights)ucRights).getReqMj(1);
            mJrights.PageReference = (UC_Rights)ucRights;

            PrettyPrintXML(mJrights.XSmlReqDoc, Encoding.Unicode);
            devJob.addMsgJob(mJrights);

            // Mirror
            ((UC_Datacol)ucMirror).WriteButtonEnableVisible(true, false);
            ((UC_Datacol)ucMirror).InputEnable(false);
            ((UC_Datacol)ucMirror).setSearchList(1);
            // The collector page may contribute several jobs for step 1. Each one is tagged with
            // the same page, so all their replies return to it.
            List<MsgJob> lMj = ((UC_Datacol)ucMirror).getReqMjList(1);

            foreach (MsgJob mJm in lMj)
            {

                mJm.PageReference = (UC_Datacol)ucMirror;

                PrettyPrintXML(mJm.XSmlReqDoc, Encoding.Unicode);
                devJob.addMsgJob(mJm);
            }

            msg.deviceJob = devJob;
            msg.wizard = this;
            // All jobs from the three pages travel in this one DeviceJob.
            this.SendMsgToGui(msg);
        }

        private void init()
        {

            functionItemId = "COLLECTORWIZARD"; 
            
            // All three pages get the full panel size, stay enabled and are tied to this wizard
            // and the shared process monitor.
            this.ucDevices = new UC_EDLMeterList("uc_MeterList", MUC_ref,true);
            this.ucDevices.PanelSize = UCtrlPage.ePanelSize.PANELSIZE_100;
            this.ucDevices.Enabled = true;
            // every page is a step the user works in: the main window's Forward/Back keep it enabled
            this.ucDevices.IsInProgress = true;
            // The Tag strings are what NextPageEvent and PrevPageEvent switch on, so they must
            // match the case labels there.
            this.ucDevices.Tag = "Devices";
            this.ucDevices.setWizardRef(this);
            this.ucDevices.setProcessMonitorRef(this.userCtrlProcessMonitor);
            this.AddPage(ucDevices);
            ((UC_EDLMeterList)ucDevices).OnReadComplete += new UC_EDLMeterList.OnReadComplete_Delegate(OnReadComplete_Devices);
            ((UC_EDLMeterList)ucDevices).OnWriteComplete += new UC_EDLMeterList.OnWriteComplete_Delegate(OnWriteComplete_DevList);

            this.sPoint_Devices = new ProcessMonitor.StationPoint();
            this.sPoint_Devices.addStationPointInfo("DE", "Zähler", "Zähler", "Zähler Auswählen.");
            this.sPoint_Devices.addStationPointInfo("EN", "Meters", "Meters", "select meter.");
            ucDevices.setStationPointRef(this.sPoint_Devices);

            this.ucDevices_Info = new UsCtrlInfo();
            this.ucDevices_Info.addInfo("DE", "Zähler\n\n", "Selektieren Sie einen Zähler. Im folgenden können Sie die Rechte und Datensammler festlegen. Am Ende werden alle Daten geschrieben und der Zähler falls notwendig aktiviert", System.Drawing.Color.Black);
            this.ucDevices_Info.addInfo("EN", "Meters\n\n", "Meters may be activated/deactivated here.", System.Drawing.Color.Blue);
            this.ucDevices_Info.switchToLanguage();
            this.ucDevices.setUCtrlInfoRef(this.ucDevices_Info);

            this.ucRights = new UC_Rights("uc_Rights", MUC_ref,true);
            this.ucRights.PanelSize = UCtrlPage.ePanelSize.PANELSIZE_100;
            this.ucRights.Enabled = true;
            this.ucRights.IsInProgress = true;
            this.ucRights.Tag = "Rights";
            this.ucRights.setWizardRef((Wizard)this);
            this.ucRights.setProcessMonitorRef(this.userCtrlProcessMonitor);
            this.AddPage(ucRights);
            ((UC_Rights)ucRights).OnReadComplete += new UC_Rights.OnReadComplete_Delegate(OnReadComplete_Rights);
            ((UC_Rights)ucRights).OnWriteComplete += new UC_Rights.OnWriteComplete_Delegate(OnWriteComplete_Rights);

            this.sPoint_Rights = new ProcessMonitor.StationPoint();
            this.sPoint_Rights.addStationPointInfo("DE", "Rechte", "Rechte", "Rechte der Zähler setzen.");
            this.sPoint_Rights.addStationPointInfo("EN", "Rights", "Rights", "Set rights for meters.");
            ucRights.setStationPointRef(this.sPoint_Rights);

            this.ucRights_Info = new UsCtrlInfo();
            this.ucRights_Info.addInfo("DE", "Rechte\n\n", "Setzen Sie die Rechte für den Zähler.", System.Drawing.Color.Black);
            this.ucRights_Info.addInfo("EN", "Rights\n\n", "set rights for the meter.", System.Drawing.Color.Blue);
            this.ucRights_Info.switchToLanguage();
            this.ucRights.setUCtrlInfoRef(this.ucRights_Info);

            this.ucMirror = new UC_Datacol("uc_Datacol", MUC_ref, true);
            this.ucMirror.PanelSize = UCtrlPage.ePanelSize.PANELSIZE_100;
            this.ucMirror.Enabled = true;
            this.ucMirror.IsInProgress = true;
            this.ucMirror.Tag = "Collectors";
            this.ucMirror.setWizardRef(this);
            this.ucMirror.setProcessMonitorRef(this.userCtrlProcessMonitor);
            this.AddPage(ucMirror);
            ((UC_Datacol)ucMirror).OnReadComplete += new UC_Datacol.OnReadComplete_Delegate(OnReadComplete_Mirror);
            ((UC_Datacol)ucMirror).OnWriteComplete += new UC_Datacol.OnWriteComplete_Delegate(OnWriteComplete_Mirror);

            this.sPoint_Mirror = new ProcessMonitor.StationPoint();
            this.sPoint_Mirror.addStationPointInfo("DE", "Datenspiegel", "Datenspiegel", "Anlegen/Ändern von Sammlern.");
            this.sPoint_Mirror.addStationPointInfo("EN", "DataMirrors", "DataMirrors", "Create/change data collectors.");
            ucMirror.setStationPointRef(this.sPoint_Mirror);

            this.ucMirror_Info = new UsCtrlInfo();
            this.ucMirror_Info.addInfo("DE", "Datensammler\n\n", "Anlegen/Ändern von Sammlern", System.Drawing.Color.Black);
            this.ucMirror_Info.addInfo("EN", "Data collectors\n\n", "Create/change data collectors.", System.Drawing.Color.Blue);
            this.ucMirror_Info.switchToLanguage();
            this.ucMirror.setUCtrlInfoRef(this.ucMirror_Info);

            // The next-page chain Devices, Rights, Mirror drives navigation and is also the path
            // SaveData walks.
            this.ucDevices.addNextPage(ucRights);
            this.ucRights.addNextPage(ucMirror);

            // Station points are listed in page order for the process monitor.
            this.stationPoints = new ProcessMonitor.StationPoint[] {sPoint_Devices ,sPoint_Rights, sPoint_Mirror };

            this.userCtrlProcessMonitor.buildStationPoints(this.stationPoints);

            this.CurrentPage = ucDevices;
            this.CurrentPage.focusStationPoint(false);

            // Back and Next start disabled. Next is first enabled by ActionOnLastStepComplete when
            // the second read round finishes, or after LoadData.
            this.PrevButtonEnable = false;
            this.PrevButtonVisible = true;

            this.NextButtonEnable = false;
            this.NextButtonVisible = true;
        }
        /// <summary>
        /// Counts the collector page's write reply once. When the third distinct page has reported,
        /// the wizard returns to the meter list.
        /// </summary>
        private void OnWriteComplete_Mirror()
        {
            if (!MirrorComplete)
            {
                MirrorComplete = true;
                PagesComplete += 1;
            }
            if (PagesComplete >= CountOfPagesTorespond)
            {
                ActionOnAllWriteComplete();
            }
        }

        private void OnWriteComplete_Rights()
        {
            if (!RightsComplete)
            {
                RightsComplete = true;
                PagesComplete += 1;
            }
            if (PagesComplete >= CountOfPagesTorespond)
            {
                ActionOnAllWriteComplete();
            }
        }

        private void OnWriteComplete_DevList()
        {
            if (!DevicesComplete)
            {
                DevicesComplete = true;
                PagesComplete += 1;
            }
            if (PagesComplete >= CountOfPagesTorespond)
            {
                ActionOnAllWriteComplete();
            }
        }

        /// <summary>
        /// Runs after all three write replies: the view goes back to the first page.
        /// </summary>
        private void ActionOnAllWriteComplete()
        {
            this.CurrentPage = ucDevices;
            this.CurrentPage.focusStationPoint(true);
        }

        /// <summary>
        /// The meter list is counted whatever step it reports, but it only ever calls
        /// ActionOnFirstStepComplete, so it can start the second round but never finish it.
        /// </summary>
        private void OnReadComplete_Devices(int step)
        {
            if (!DevicesComplete)
            {
                DevicesComplete = true;
                PagesComplete += 1;
            }

            if (PagesComplete >= CountOfPagesTorespond)
            {


                ActionOnFirstStepComplete();

            }
        }
        /// <summary>
        /// Step 1 counts toward the first read round and step 2 toward the second; any other step
        /// returns without counting. Example: Devices, Rights and Mirror report step 1, so
        /// PagesComplete reaches 3 and the second round starts with a target of 2. Rights and
        /// Mirror then report step 2, PagesComplete reaches 2, and Next is enabled.
        /// </summary>
        private void OnReadComplete_Rights(int step)
        {
            switch (step)
            {
                default:
                    return;
                case 1:// first step done
                    if (!RightsComplete)
                    {
                        RightsComplete = true;
                        PagesComplete += 1;
                    }
                    if (PagesComplete >= CountOfPagesTorespond)
                    {
                        ActionOnFirstStepComplete();
                    }
                    break;

                case 2:// second step done
                    if (!RightsComplete)
                    {
                        RightsComplete = true;
                        PagesComplete += 1;
                    }
                    if (PagesComplete >= CountOfPagesTorespond)
                    {
                        ActionOnLastStepComplete();
                    }
                    break;
            }


        }

        /// <summary>
        /// Mirrors the rights handler: step 1 feeds the first round and step 2 the second.
        /// RightsComplete and MirrorComplete are cleared between rounds, so each page counts once
        /// per round.
        /// </summary>
        private void OnReadComplete_Mirror(int step)
        {
            switch (step)
            {
                default:
                    return;
                case 1:// first step done
                    if (!MirrorComplete)
                    {
                        MirrorComplete = true;
                        PagesComplete += 1;
                    }
                    if (PagesComplete >= CountOfPagesTorespond)
                    {
                        ActionOnFirstStepComplete();
                    }
                    break;

                case 2:// second step done
                    if (!MirrorComplete)
                    {
                        MirrorComplete = true;
                        PagesComplete += 1;
                    }
                    if (PagesComplete >= CountOfPagesTorespond)
                    {
                        ActionOnLastStepComplete();
                    }
                    break;
            }



        }

        /// <summary>
        /// Starts the second read round for the rights and collector pages. DevicesComplete is left
        /// set because the meter list sends nothing in this round.
        /// </summary>
        private void ActionOnFirstStepComplete()
        {
            // second request
            CountOfPagesTorespond = 2;
            PagesComplete = 0;
            RightsComplete = false;
            MirrorComplete = false;


            Msg msg = new Msg(eCommandID.eWizReq);
            msg.userCtrlPage = null;
            DeviceJob devJob = new DeviceJob("ZRD-WizR2", "R2", null);
            devJob.RootMsgReference = msg;
            devJob.WizardReference = this;

            // Rights 
            ((UC_Rights)ucRights).setSearchList(2);
            MsgJob mJrights = ((UC_Rights)ucRights).getReqMj(2);
            mJrights.PageReference = (UC_Rights)ucRights;
            devJob.addMsgJob(mJrights);

            // Mirror
            ((UC_Datacol)ucMirror).setSearchList(2);
            // The collector page may again return several jobs; all of them are routed back to it.
            List<MsgJob> lMj = ((UC_Datacol)ucMirror).getReqMjList(2);

            foreach (MsgJob mJm in lMj)
            {

                mJm.PageReference = (UC_Datacol)ucMirror;
                devJob.addMsgJob(mJm);
            }



            msg.deviceJob = devJob;
            msg.wizard = this;
            this.SendMsgToGui(msg);
        }
        /// <summary>
        /// Sets Next to the Forward label and enables it, then pushes the button state to the GUI.
        /// </summary>
        private void ActionOnLastStepComplete()
        {
            setButtonText(false);
            this.NextButtonEnable = true;
            this.NextButtonVisible = true;
            this.DoGUIChangeEvent();
        }


        public override void onStationPointClicked(ProcessMonitor.StationPoint sp)
        {
        }

        /// <summary>
        /// Runs when the user moves forward from a page, and the page's Tag selects the work. A Tag
        /// that is not a string does nothing.
        /// </summary>
        public override void NextPageEvent(UCtrlPage CurrentPage, UCtrlPage nextPage)
        {
            if (CurrentPage.Tag is string)
            {


                switch (CurrentPage.Tag as string)
                {
                    case "Devices":
                        // The meter chosen on the first page becomes the server filter for both
                        // later pages.
                        string _id = ((UC_EDLMeterList)CurrentPage).getSelectedServerId();
                        ((UC_Rights)ucRights).setServerIdFilter(_id);
                        ((UC_Rights)ucRights).setToCurrentUser();


                        ((UC_Datacol)ucMirror).setServerIdFilter(_id);
                        ((UC_Datacol)ucMirror).setFilteredServerId();

                        setButtonText(false);
                        PrevButtonEnable = true;
                        PrevButtonVisible = true;
                        NextButtonEnable = true;
                        NextButtonVisible = true;
                        this.DoGUIChangeEvent();
                        break;
                    case "Rights":
                        // The filter is read again from the meter list, so the collector page
                        // follows the meter chosen on the first page.
                        string _rid = ((UC_EDLMeterList)ucDevices).getSelectedServerId();
                        ((UC_Datacol)ucMirror).setServerIdFilter(_rid);
                        ((UC_Datacol)ucMirror).setFilteredServerId();
                        PrevButtonEnable = true;
                        PrevButtonVisible = true;
                        // On the last page the Next button turns into Apply.
                        setButtonText(true);
                        NextButtonEnable = true;
                        NextButtonVisible = true;
                        this.DoGUIChangeEvent();
                        break;
                    case "Collectors":
                        {
                            // Write phase: the counters are reset to wait for all three pages
                            // again, this time through the OnWriteComplete handlers.
                            this.CountOfPagesTorespond = 3;
                            this.PagesComplete = 0;
                            this.DevicesComplete = false;
                            this.RightsComplete = false;
                            this.MirrorComplete = false;

                            Msg msg = new Msg(eCommandID.eWizReq);
                            msg.userCtrlPage = null;
                            DeviceJob devJob = new DeviceJob("ZRD-WizW(all)", "W(all)", null);
                            devJob.RootMsgReference = msg;
                            // Unlike the read jobs, this write job is marked to wait for a
                            // reconnect if the connection is lost.
                            devJob.behaviorOnConnectionLost = CommonResources.eBehaviorOnConnectionLost.Wait_For_Reconnect;
                            devJob.WizardReference = this;

                            MsgJob mJdevices = ((UC_EDLMeterList)ucDevices).getWriteReqMj();
                            ((UC_EDLMeterList)ucDevices).setWriteSearchList();
                            mJdevices.PageReference = (UC_EDLMeterList)ucDevices;
                            devJob.addMsgJob(mJdevices);

                            MsgJob mJrights = ((UC_Rights)ucRights).getWriteReqMj();
                            ((UC_Rights)ucRights).setWriteSearchList();
                            mJrights.PageReference = ((UC_Rights)ucRights);
                            devJob.addMsgJob(mJrights);

                            ((UC_Datacol)ucMirror).setWriteSearchList();
                            ((UC_Datacol)ucMirror).resetTIDList();
                            // Every write job from the collector page is tagged with that page and
                            // added to the same DeviceJob.
                            List<MsgJob> lMj = ((UC_Datacol)ucMirror).getWriteReqMjobs();
                            foreach (MsgJob mJmirrors in lMj)
                            {
                                mJmirrors.PageReference = (UC_Datacol)ucMirror;
                                devJob.addMsgJob(mJmirrors);
                            }


                            msg.deviceJob = devJob;
                            msg.wizard = this;

                            this.SendMsgToGui(msg);
                        }




                        break;

                }



            }
        }


        /// <summary>
        /// Runs when the user moves back from a page. Leaving Devices needs no change.
        /// </summary>
        public override void PrevPageEvent(UCtrlPage CurrentPage, UCtrlPage prevPage)
        {
            switch (CurrentPage.Tag as string)
            {
                case "Devices":
                    break;
                case "Rights":
                    // Going back from Rights lands on the first page, so Back is disabled there.
                    setButtonText(false);
                    PrevButtonEnable = false;
                    PrevButtonVisible = true;
                    NextButtonEnable = true;
                    NextButtonVisible = true;
                    this.DoGUIChangeEvent();
                    break;
                // Going back from the collectors removes the server filter; it is set again the
                // next time Devices or Rights moves forward.
                case "Collectors":
                    ((UC_Datacol)ucMirror).removeServerIdFilter();
                    setButtonText(false);
                    PrevButtonEnable = true;
                    PrevButtonVisible = true;
                    NextButtonEnable = true;
                    NextButtonVisible = true;
                    this.DoGUIChangeEvent();
                    break;
            }
        }

        /// <summary>
        /// Sets both button labels. Any language other than DE falls back to the English texts.
        /// </summary>
        private void setButtonText(bool nextButtonIsApply)
        {
            switch (Wizard.CurrentLanguageID)
            {
                case "DE":
                    this.PrevButtonText = "<-- Zurück";
                    if (!nextButtonIsApply)
                    {
                        this.NextButtonText = "Vor -->";
                    }
                    else
                    {
                        this.NextButtonText = "Übernehmen";
                    }
                    break;
                case "EN":
                default:
                    this.PrevButtonText = "<-- Back";
                    if (!nextButtonIsApply)
                    {
                        this.NextButtonText = "Forward -->";
                    }
                    else
                    {
                        this.NextButtonText = "Apply";
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles only messages with no page attached, which are the replies to the jobs this
        /// wizard builds. Each handled MsgJob is wrapped in its own single-job DeviceJob and
        /// message with the same command ID, then passed to the page it references. A job whose
        /// PageReference is none of the three pages is skipped.
        /// </summary>
        public override void onWizardSwitchMsg(Msg msg)
        {
            if (msg.userCtrlPage == null)
            {
                DeviceJob mDJ = (DeviceJob)msg.deviceJob; // das enthält die Liste der MsgJobs
                // The seek position is reset before the loop, so iteration over handled jobs
                // starts at the beginning.
                mDJ.resetSeeking_NextHandledIMsgJob();
                MsgJob mJ;
                while ((mJ = mDJ.getNextHandledMsgJob()) != null)
                {
                    if (mJ.PageReference == ucDevices)
                    {
                        Msg subMsg = new Msg(msg.CommandID);
                        DeviceJob sub_mDJ = new DeviceJob("", null, ucDevices);
                        sub_mDJ.WizardReference = this;
                        sub_mDJ.addMsgJob(mJ);
                        subMsg.deviceJob = sub_mDJ;
                        ucDevices.onWizardToUCtrlPage(subMsg);
                    }
                    else if (mJ.PageReference == ucRights)
                    {
                        Msg subMsg = new Msg(msg.CommandID);
                        DeviceJob sub_mDJ = new DeviceJob("", null, ucRights);
                        sub_mDJ.WizardReference = this;
                        sub_mDJ.addMsgJob(mJ);
                        subMsg.deviceJob = sub_mDJ;
                        ucRights.onWizardToUCtrlPage(subMsg);
                    }
                    else if (mJ.PageReference == ucMirror)
                    {
                        Msg subMsg = new Msg(msg.CommandID);
                        DeviceJob sub_mDJ = new DeviceJob("", null, ucMirror);
                        sub_mDJ.WizardReference = this;
                        sub_mDJ.addMsgJob(mJ);
                        subMsg.deviceJob = sub_mDJ;
                        ucMirror.onWizardToUCtrlPage(subMsg);
                    }
                }
            }
        }


        /// <summary>
        /// Re-runs the whole first read round, including resetting the counters and flags.
        /// StateMachine is not recreated here.
        /// </summary>
        public override void refresh()
        {
            this.SendFirstRequest();

        }

        /// <summary>
        /// Packs the button state into one message: bData1/bData3/sData1 for Back (enabled,
        /// visible, text) and bData2/bData4/sData2 for Next.
        /// </summary>
        public override void DoGUIChangeEvent()
        {
            Msg msg = new Msg(eCommandID.eWizButtonActivation);

            msg.bData1 = this.PrevButtonEnable;
            msg.bData3 = this.PrevButtonVisible;
            msg.sData1 = this.PrevButtonText;
            msg.bData2 = this.NextButtonEnable;
            msg.bData4 = this.NextButtonVisible;
            msg.sData2 = this.NextButtonText;

            this.SendMsgToGui(msg);

        }

        #region SequencTools
        public override void SaveData(TextWriter tw)
        {
            // Starts at the meter list and follows the next-page chain built in init until it
            // ends, so each page writes its data inside one WIZZARD element.
            UCtrlPage _cPage = ucDevices;
            tw.WriteLine("<WIZZARD Type=\"Meter_Collector\">");
            while (_cPage != null)
            {
                _cPage.SaveData(tw);
                _cPage = _cPage.getNextPage(true);
            }
            tw.WriteLine("</WIZZARD>");
        }

        public override bool LoadData(string xml)
        {


            // Without a tree node, nothing is parsed and false is returned.
            if (this.treeNode == null)
            {
                return false;
            }
            XmlDocument xDoc = new XmlDocument();

            xDoc.LoadXml(xml);
            // Each PANEL element is dispatched by the value of its first attribute, and unknown
            // values are ignored.
            XmlNodeList xNList = xDoc.GetElementsByTagName("PANEL");
            foreach (XmlNode node in xNList)
            {
                string type = node.Attributes[0].Value.ToString();
                string xdata = node.OuterXml;

                switch (type)
                {
                    case "Mirror":
                        ucMirror.LoadData(xdata);
                        // Of the three pages, only the collector page is sent a dummy job after
                        // loading.
                        ucMirror.SendDummyDJ(eReadSource.eRead_From_Wiz);
                        break;
                    case "Rights":
                        ucRights.LoadData(xdata);
                        break;
                    case "DeviceList":
                        ucDevices.LoadData(xdata);
                        break;
                }

            }


            // Loaded data is treated as a finished read, so Next is enabled without any device
            // round.
            this.ActionOnLastStepComplete();
            return true;
        }

        #endregion

        #region Sequenc_FSM
        /// <summary>
        /// Created in Start when WizStart is set. Its Process does nothing.
        /// </summary>
        private class MyStateMachine : Wizard_FSM
        {
            public override void Process()
            {
            }
        }
        #endregion
    }
}
