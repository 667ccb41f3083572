/*
 * Routes messages from the controller to the form's GUI and keeps the job grid, dataGridViewJobs,
 * in step with the DeviceJob objects held in deviceJobs. OnCtrlToGUI_MsgDispatcher switches on the
 * command id and, per case, refreshes a job's grid row, hands the message to the wizard stored in
 * msg.wizard, changes the connection status, or forwards the message to the GUI_CONNECT address,
 * then releases the sender's event handle. Rows and jobs point at each other through the row's Tag
 * and the job's GridReference: insertDataGrids creates that link, RemoveDeviceJob and the cancel
 * methods break it, and the grid timer handler refreshes the counters of linked rows until no job
 * is still running. The cancel methods tear down a job's wizard panels and then post
 * Cmd_UC_Api_Cancel to the controller. Several entry points that can be called from other threads
 * marshal themselves onto the UI thread with Invoke before touching controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using System.Xml;
using System.Threading;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using MUCcontrol_DeviceHandler;
using MUCcontrol.Remoting.MsgNodeHandler;
using dntlic;


namespace MUCcontrol
{
    public partial class FormMSCfg : Form
    {
        //--------------------------------------------------------
        // Messagedispatcher setup
        #region MessageDispatcher Setup

        /// <summary>
        /// Dispatcher for incomming messages from Controller.
        /// Received message from Controller (MsgCtrl) leads to change of GUI components.
        /// </summary>
        /// <param name="obj">Packed MethodeArgumentObj_CtrlToGUI holding the message.</param>
        /// 
        private void OnCtrlToGUI_MsgDispatcher(Object obj)
        {
            // Unpack arguments
            MethodeArgumentObj_CtrlToGUI methodeArgumentObj_CtrlToGUI = (MethodeArgumentObj_CtrlToGUI)obj;
            // msg is read before the try blocks so the closing event-handle release can reach it;
            // a null argument or one of another type throws here, before either try, so no handler
            // runs and the handle is not set.
            CommonData.Msg msg = methodeArgumentObj_CtrlToGUI.msg;
            try
            {

                // Several cases wrap their work in an empty catch and the outer catch covers the
                // rest, so an exception anywhere ends the message's handling quietly; in cases
                // without their own try it also skips any PostMsg that follows the failing step.
                // Commands with no case land in default and only have their event handle released.
                switch (msg.CommandID)
                {
                    case CommonData.eCommandID.Cmd_Unknown:
                        break;

                    // Connection state is only relayed to the wizard that sent the request; no
                    // grid row is touched and the message is not forwarded.
                    case CommonData.eCommandID.Cmd_Is_Connected:
                        try
                        {
                            // The wizard travels in the message as an object; if it is not a
                            // Wizard the cast throws, the inner catch swallows it and the message
                            // is dropped for this case.
                            Wizard wz = (Wizard)msg.wizard;
                            if (wz != null)
                            {
                                wz.onWizardToUCtrlPage(msg);
                            }
                        }
                        catch { }
                        break;

                    // A new request starts the grid timer before the row is refreshed, so the
                    // elapsed-time and counter columns keep ticking while the job runs;
                    // OnUpdateDataGridView switches the timer off again once no job is still
                    // active.
                    case CommonData.eCommandID.Cmd_Send_Xml_Request:
                        try
                        {
                            this.enableDataGridViewTimer();
                            Wizard wz = (Wizard)msg.wizard;
                            if (msg.deviceJob != null)
                            {
                                DeviceJob dj = (DeviceJob)msg.deviceJob;
                                // The grid row is refreshed before the wizard is called; only the
                                // abort case below reverses that order.
                                this.updateDataGridView(dj);
                            }
                            if (wz != null)
                            {
                                wz.onWizardToUCtrlPage(msg);
                            }
                        }
                        catch { }
                        break;

                    // Immediate requests are not shown in the grid here; the message goes
                    // unchanged to the GUI_CONNECT address.
                    case CommonData.eCommandID.Cmd_Send_Xml_Request_Im:
                        MsgCtrl.PostMsg(msg, "GUI_CONNECT");
                        break;

                    // Responses share the request's sequence without restarting the grid timer:
                    // refresh the job's row if the message carries a job, then relay the message
                    // to its wizard.
                    case CommonData.eCommandID.Cmd_Send_Xml_Response:
                    // the device handler hands a job back under the name of the data it got
                    case CommonData.eCommandID.CMD_MSGS_IN_SET_SML_REQ:
                    case CommonData.eCommandID.CMD_MSGS_IN_READ_SML_REQ:
                    // and the update handler's reports on a file upload
                    case CommonData.eCommandID.hwMsgFileSQReady:
                    case CommonData.eCommandID.hwMsgsmlFileReadFailure:
                    case CommonData.eCommandID.hwMsgFileSQAvailable:
                    case CommonData.eCommandID.hwMsgRefreshIMageInProgress:
                    case CommonData.eCommandID.hwMsgUploadCompleted:
                    case CommonData.eCommandID.hwMsgUploadAbortedFiveResp:
                        try
                        {
                            Wizard wz = (Wizard)msg.wizard;
                            if (msg.deviceJob != null)
                            {
                                DeviceJob dj = (DeviceJob)msg.deviceJob;
                                this.updateDataGridView(dj);
                            }
                            if (wz != null)
                            {
                                wz.onWizardToUCtrlPage(msg);
                            }
                        }
                        catch { }
                        break;

                    // Configuration results and the end of a request are handled like responses:
                    // grid row first, then the wizard, each step skipped when its reference is
                    // null.
                    case CommonData.eCommandID.Cmd_Config_Result:
                    case CommonData.eCommandID.Cmd_Config_Tcpip_Bt_Result:
                    case CommonData.eCommandID.Cmd_Config_Gsm_Result:
                    case CommonData.eCommandID.Cmd_Config_Gprs_Result:
                    case CommonData.eCommandID.Cmd_Config_Dsl_Result:
                    case CommonData.eCommandID.Cmd_Config_Plc_Result:
                    case CommonData.eCommandID.Cmd_Config_Ipt_Result:
                    case CommonData.eCommandID.Cmd_Send_Xml_End:
                        try
                        {
                            Wizard wz = (Wizard)msg.wizard;
                            if (msg.deviceJob != null)
                            {
                                DeviceJob dj = (DeviceJob)msg.deviceJob;
                                this.updateDataGridView(dj);
                            }
                            if (wz != null)
                            {
                                wz.onWizardToUCtrlPage(msg);
                            }
                        }
                        catch { }
                        break;

                    // On abort the wizard is told first, then the grid row is updated.
                    case CommonData.eCommandID.Cmd_Send_Xml_Abort:
                        try
                        {
                            Wizard wz = (Wizard)msg.wizard;
                            if (wz != null)
                            {
                                wz.onWizardToUCtrlPage(msg);
                            }
                            if (msg.deviceJob != null)
                            {
                                DeviceJob dj = (DeviceJob)msg.deviceJob;
                                this.updateDataGridView(dj);
                            }
                        }
                        catch { }
                        break;

                    // The device info menu message concerns only the wizard; there is no job row
                    // to refresh.
                    case CommonData.eCommandID.Cmd_Device_Info_Menu:
                        try
                        {
                            Wizard wz = (Wizard)msg.wizard;
                            if (wz != null)
                            {
                                wz.onWizardToUCtrlPage(msg);
                            }
                        }
                        catch { }
                        break;
                    // UC events cause no GUI change, though their event handle is still released
                    // after the switch.
                    case CommonData.eCommandID.Cmd_UC_Event:
                        // Do Nothing
                        break;

                    // bData carries the success flag. A successful IPT connect marks the
                    // connection as IPT, a failed one resets the status, and in both cases the
                    // message is forwarded to GUI_CONNECT.
                    case CommonData.eCommandID.Cmd_IPT_Connect:
                    case CommonData.eCommandID.Rsp_ConnectToIPTMaster:
                        bool successful = msg.bData;
                        if (successful)
                        {
                            SetConnectionStatusOnConnect(CommonData.eConnectionSource.IPT);
                        }
                        else
                        {
                            SetConnectionStatusOnDisconnect();
                        }
                        MsgCtrl.PostMsg(msg, "GUI_CONNECT");
                        break;


                    // A failed IPT connection starts the connect icon blinking at the on-interval
                    // and disconnects from the gate named in CommonResources; unlike most
                    // connection cases, nothing is forwarded to GUI_CONNECT.
                    case CommonData.eCommandID.Cmd_IPT_Connection_Failed:

                        enableConnectIconBlinkingTimer(ConnectIconBlinkingOnTimerInterval);

                        disconnectFromIPTMaster(CommonData.CommonResources.iptMaster_Gatename);

                        break;

                    // Both device-loss commands reset the connection status, send
                    // OWCmd_NotConnected to the ARC controller and forward the original message to
                    // GUI_CONNECT, in that order.
                    case CommonData.eCommandID.Cmd_Device_Disconnected:
                    case CommonData.eCommandID.CONNECTION_LOST:
                        bool isIpConnectionOnly = msg.bData;
                        bool isGsmConnectionOnly = msg.bData1;
                        // A GSM-only disconnect passes the message on, so the disconnect handling
                        // can use its details.
                        if (isGsmConnectionOnly)
                        {
                            SetConnectionStatusOnDisconnect(msg);
                        }
                        else
                            SetConnectionStatusOnDisconnect();
                        // --

                        ARCMsg arCMsg = new ARCMsg(eARCCommandID.OWCmd_NotConnected);
                        SendARCMsgToARCCtrl(arCMsg);

                        MsgCtrl.PostMsg(msg, "GUI_CONNECT");

                        break;

                    // The GSM dial-in client configuration result needs no local handling and is
                    // only forwarded.
                    case CommonData.eCommandID.Cmd_GSM_Config_Dclient_Result:

                        MsgCtrl.PostMsg(msg, "GUI_CONNECT");
                        break;

                    // Dial-in and the three connect responses share one path: on success the
                    // connect wizard is shown and a device info request is sent through its
                    // current page; on failure the message is only forwarded.
                    case CommonData.eCommandID.Cmd_GSM_Connect_Dialin:
                    // the controller's answers to a connect: the link stands, the device is identified
                    case CommonData.eCommandID.Rsp_ConnectToLan:
                    case CommonData.eCommandID.Rsp_ConnectToSerialModem:
                    case CommonData.eCommandID.Rsp_ConnectToIPTClient:
                        // success is declared here, but because it lives in the switch block's
                        // scope it is reused by the GPRS and PLC cases below, which assign it
                        // before reading; moving this declaration into a nested block would break
                        // those cases.
                        bool success = msg.bData;
                        if (success)
                        {
                            // A missing or invalid connect wizard is rebuilt before it is shown
                            // and asked for device info.
                            if (this.ConnectWizard == null || !this.ConnectWizard.IsValid)
                                this.ConnectWizard = new MUCcontrol.Wizards.ConnectWizard();
                            // Here the connection source comes from the form's ConnectionType,
                            // while the other connect cases pass a fixed source.
                            SetConnectionStatusOnConnect(ConnectionType);
                            // The wizard is made current, its process monitor swapped in and its
                            // GUI change event raised before it is shown.
                            CurrentWizard = this.ConnectWizard;
                            changeProcessMonitor(this.ConnectWizard.userCtrlProcessMonitor);
                            CurrentWizard.DoGUIChangeEvent();
                            showWizard(this.CurrentWizard, true);

                            // The device info request is built from the MUC's server id, username
                            // and password; the builder also returns a tid list through its out
                            // parameter, which is passed on together with the request.
                            RequestGenerator rg2 = new RequestGenerator();
                            CommonData.TID_List tidList2 = null;
                            XmlDocument request2 = rg2.Build_DeviceInfo_Request(this.MUC.ServerID, this.MUC.Username, this.MUC.Password, out tidList2);
                            // The connect wizard's current page must be a UC_Connect; otherwise
                            // the cast throws, the outer catch ends the case and the PostMsg below
                            // is skipped.
                            UC_Connect ucConn2 = (UC_Connect)this.ConnectWizard.CurrentPage;
                            ucConn2.SendRequest(request2, this.MUC, LicenseLevel, tidList2);
                        }
                        MsgCtrl.PostMsg(msg, "GUI_CONNECT");
                        break;

                    // A failed GSM connection resets the status and forwards the original message.
                    case CommonData.eCommandID.Cmd_GSM_Connection_Failed:
                        SetConnectionStatusOnDisconnect();
                        MsgCtrl.PostMsg(msg, "GUI_CONNECT");
                        break;

                    // A GSM disconnect is reported to the connection view as a connection failure.
                    case CommonData.eCommandID.Cmd_GSM_Disconnect:
                        // The disconnect message itself goes to the status update, while
                        // GUI_CONNECT receives a fresh Cmd_GSM_Connection_Failed message carrying
                        // only this form's address as source.
                        SetConnectionStatusOnDisconnect(msg);
                        CommonData.Msg msg2 = new CommonData.Msg(CommonData.eCommandID.Cmd_GSM_Connection_Failed);
                        msg2.SourceAddr = this.Address;
                        MsgCtrl.PostMsg(msg2, "GUI_CONNECT");
                        break;

                    // GPRS dial-in follows the connect path above with the MODEM source and uses
                    // ConnectWizard as it stands.
                    case CommonData.eCommandID.Cmd_GPRS_Connect_Dialin:
                        success = msg.bData;
                        if (success)
                        {
                            SetConnectionStatusOnConnect(CommonData.eConnectionSource.MODEM);
                            CurrentWizard = this.ConnectWizard;
                            changeProcessMonitor(this.ConnectWizard.userCtrlProcessMonitor);
                            CurrentWizard.DoGUIChangeEvent();
                            showWizard(this.CurrentWizard, true);

                            RequestGenerator rg2 = new RequestGenerator();
                            CommonData.TID_List tidList2 = null;
                            XmlDocument request2 = rg2.Build_DeviceInfo_Request(this.MUC.ServerID, this.MUC.Username, this.MUC.Password, out tidList2);
                            // Waits for the modem's configured first-message delay before sending
                            // the device info request over GPRS.
                            Thread.Sleep(CommonData.CommonResources.modemFirstSmlDelay);
                            UC_Connect ucConn2 = (UC_Connect)this.ConnectWizard.CurrentPage;
                            ucConn2.SendRequest(request2, this.MUC, LicenseLevel, tidList2);
                        }
                        MsgCtrl.PostMsg(msg, "GUI_CONNECT");
                        break;

                    // A failed GPRS connection resets the status and forwards the original
                    // message.
                    case CommonData.eCommandID.Cmd_GPRS_Connection_Failed:
                        SetConnectionStatusOnDisconnect();
                        MsgCtrl.PostMsg(msg, "GUI_CONNECT");
                        break;

                    // A GPRS disconnect is reported to the connection view as a connection
                    // failure.
                    case CommonData.eCommandID.Cmd_GPRS_Disconnect:
                        // As with GSM, the disconnect message feeds the status update and
                        // GUI_CONNECT gets a new Cmd_GPRS_Connection_Failed message with only the
                        // source address set.
                        SetConnectionStatusOnDisconnect(msg);

                        CommonData.Msg msg3 = new CommonData.Msg(CommonData.eCommandID.Cmd_GPRS_Connection_Failed);
                        msg3.SourceAddr = this.Address;
                        MsgCtrl.PostMsg(msg3, "GUI_CONNECT");
                        break;

                    // A completed PLC connect is recorded with the IPT source and then takes the
                    // same show-wizard and device-info path as the LAN connect.
                    case CommonData.eCommandID.Cmd_Plc_Connect_End:
                        success = msg.bData;
                        if (success)
                        {
                            SetConnectionStatusOnConnect(CommonData.eConnectionSource.IPT);
                            if (this.ConnectWizard == null || !this.ConnectWizard.IsValid)
                                this.ConnectWizard = new MUCcontrol.Wizards.ConnectWizard();
                            CurrentWizard = this.ConnectWizard;
                            changeProcessMonitor(this.ConnectWizard.userCtrlProcessMonitor);
                            CurrentWizard.DoGUIChangeEvent();
                            showWizard(this.CurrentWizard, true);

                            RequestGenerator rg2 = new RequestGenerator();
                            CommonData.TID_List tidList2 = null;
                            XmlDocument request2 = rg2.Build_DeviceInfo_Request(this.MUC.ServerID, this.MUC.Username, this.MUC.Password, out tidList2);
                            UC_Connect ucConn2 = (UC_Connect)this.ConnectWizard.CurrentPage;
                            ucConn2.SendRequest(request2, this.MUC, LicenseLevel, tidList2);
                        }
                        MsgCtrl.PostMsg(msg, "GUI_CONNECT");
                        break;

                    default:
                        break;

                }
            }
            catch
            {
            }
            // The waiting sender is released after every message, even when a handler threw,
            // because the dispatch switch above swallows all exceptions; skipping this would leave
            // a caller blocked on the event handle.
            try
            {
                // Only messages that carry an event handle are signalled.
                if (msg.eventHandle != null)
                    msg.eventHandle.Set();
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Switches the view to the job of the first selected grid row. The job's page, or failing
        /// that its wizard's focused page, is resolved; that page's wizard becomes
        /// CurrentJobReferedWizard with its process monitor, and the adjusting panel follows the
        /// chosen page. Any exception is swallowed, leaving the view as far as it got.
        /// </summary>
        private void DataGridViewRowToWizardPage(DataGridView dataGridView)
        {
            try
            {
                // With no selected row, the tree selection is cleared instead.
                if (dataGridView.SelectedRows.Count > 0)
                {
                    DataGridViewRow dgvr_selected = dataGridView.SelectedRows[0];

                    // The job is found by comparing each registered job's GridReference with the
                    // selected row, so a row whose job has left deviceJobs selects nothing.
                    foreach (DeviceJob dj in deviceJobs.Values)
                    {
                        DataGridViewRow dgvr = (DataGridViewRow)dj.GridReference;
                        if (dgvr != null && dgvr == dgvr_selected)
                        {
                            bool isPageDataAvailable = false;
                            UCtrlPage ucp = (UCtrlPage)dj.PageReference;
                            // A disposed or missing page falls back to the wizard's focused page.
                            if (ucp != null && !ucp.IsDisposed)
                            {
                                isPageDataAvailable = true;
                            }
                            else
                            {
                                if (dj.WizardReference != null)
                                {
                                    ucp = ((Wizard)dj.WizardReference).CurrentFocusedPage;
                                    if (ucp != null && !ucp.IsDisposed)
                                    {
                                        isPageDataAvailable = true;
                                    }
                                }
                            }

                            // If neither page is usable the loop moves on, and with no other match
                            // the view stays unchanged.
                            if (isPageDataAvailable)
                            {
                                // The wizard is recorded as CurrentJobReferedWizard, a field
                                // separate from CurrentWizard.
                                Wizard wz = ucp.getWizardRef();
                                if (wz != null)
                                {
                                    CurrentJobReferedWizard = wz;
                                    changeProcessMonitor(wz.userCtrlProcessMonitor);
                                    wz.DoGUIChangeEvent();

                                    // A wizard's own focused page takes precedence over the page
                                    // found through the job.
                                    if (wz.CurrentFocusedPage != null)
                                    {
                                        ucp = wz.CurrentFocusedPage;
                                    }
                                    else
                                    {
                                        // Wizard instance must have CurrentFocusedPage beeing assigned
                                        ucp.focusStationPoint(false, false);
                                        wz.CurrentFocusedPage = ucp;
                                        wz.CurrentPage = ucp;
                                    }

                                    // If the wizard cannot focus its entry in the tree list, the
                                    // tree selection is cleared so no other entry stays
                                    // highlighted.
                                    if (!wz.focusTreeListView())
                                    {
                                        clearTreeviewSelection();
                                    }
                                }
                                else
                                {
                                    // A page without a wizard clears the process monitor and
                                    // passes null on, so the adjusting panel is changed to
                                    // nothing.
                                    changeProcessMonitor(null);
                                    ucp = null;
                                }

                                changeAdjustingPanel(ucp);                           
                                // Only the first matching job is used.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    clearTreeviewSelection();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds a grid row for a job, or refreshes the row it already has, then removes rows of
        /// unregistered jobs and, if the job belongs to the shown wizard, scrolls to and selects
        /// the row. The grid timer is started at the end in every case, even after an exception, so
        /// the row's columns begin updating.
        /// </summary>
        public void insertDataGrids(DeviceJob deviceJob, bool doSelectDataGrid)
        {
            DataGridViewRow dgvr = null;
            DataGridViewRowCollection rows = this.dataGridViewJobs.Rows;
            try
            {
                dgvr = (DataGridViewRow)deviceJob.GridReference;

                // A row is created both when the job has none yet and when its old row has already
                // been taken out of the grid.
                if (dgvr == null || !rows.Contains(dgvr))
                {
                    // With two or more rows, or one row that is not the connect wizard's,
                    // gridCount carries on from its last value, so ids keep rising while rows
                    // remain.
                    if (rows.Count == 0)
                    {
                        gridCount = 0;
                    }
                    else if (rows.Count == 1)
                    {
                        DeviceJob dj = rows[0].Tag as DeviceJob;
                        if (dj != null && dj.WizardReference == ConnectWizard)
                        {
                            gridCount = 1;
                        }
                    }

                    // Grid ids restart at 0 when the grid is empty, and at 1 when the only
                    // remaining row belongs to the connect wizard, so that row keeps id 0 and new
                    // jobs number upward from it. Example: with only the connect job present, the
                    // next job gets id 1 and gridCount becomes 2.
                    deviceJob.GridId = gridCount++;
                    string title = getTreeviewPageId(deviceJob);

                    // The eight values fill the first eight columns in order: id, state text,
                    // title, start time, time since start, request count, response count and
                    // progress. OnUpdateDataGridView writes columns 4 to 8 by index, so the column
                    // order must stay in step with it.
                    int index = rows.Add(
                        new object[] {
                            deviceJob.GridId.ToString(),
                            CommonData.Languages.noticeDeviceJobState(deviceJob.current_status),
                            title, 
                            deviceJob.getStartTime(),
                            deviceJob.getStartSince(), 
                            deviceJob.getXSMLReqMsgCount(),
                            deviceJob.getXSMLRspMsgCount(), 
                            deviceJob.getProgressValue().ToString()
                        }
                    );

                    // The row and the job point at each other: Tag lets the cleanup below find a
                    // row's job, and GridReference lets the update and selection code find a job's
                    // row.
                    dgvr = rows[index];
                    dgvr.Tag = deviceJob;

                    deviceJob.GridReference = dgvr;
                }
                else
                {
                    // For an existing row only the Tag is refreshed and the row updated; no new id
                    // is taken from gridCount.
                    dgvr.Tag = deviceJob;

                    int statusRequestCount = deviceJob.getXSMLReqMsgCount();

                    this.updateDataGridView(deviceJob);                    
                }

                // Rows whose job is no longer registered in deviceJobs are dropped here, except
                // the connect wizard's row and the row just inserted; i is stepped back after each
                // removal so the row that slid into the freed index is still checked.
                for (int i = 0; i < rows.Count; i++)
                {
                    // Rows whose Tag is not a DeviceJob are left alone.
                    DeviceJob dj = rows[i].Tag as DeviceJob;
                    if (dj != null && dj.WizardReference != ConnectWizard &&
                          deviceJob != dj &&
                            !this.deviceJobs.ContainsValue(dj)
                      )
                    {
                        rows.Remove(rows[i]);
                        i--;
                    }
                }

                // When selection is not requested, an existing single selected row takes over, so
                // the scroll and select below keep the user's choice instead of jumping to the new
                // job.
                if (!doSelectDataGrid)
                {
                    if (dataGridViewJobs.SelectedRows != null && dataGridViewJobs.SelectedRows.Count == 1)
                        dgvr = dataGridViewJobs.SelectedRows[0];
                }

                // The grid only scrolls to and selects the row when the job belongs to the wizard
                // currently shown.
                if (dgvr != null && deviceJob.WizardReference == CurrentWizard)
                {
                    // The row is scrolled to the top of the visible area before it is selected and
                    // the grid repainted.
                    this.dataGridViewJobs.FirstDisplayedScrollingRowIndex = dgvr.Index;
                    dgvr.Selected = true;
                    this.dataGridViewJobs.Refresh();  
                }
            }
            catch
            {
            }
            // --
            enableDataGridViewTimer();
        }
        /// <summary>
        /// Called when a tree list item is selected, possibly from another thread; it re-enters
        /// itself on the UI thread through a synchronous Invoke and then clears the grid selection.
        /// </summary>
        private void OnTreeListviewItemSelected()
        {
            if (this.InvokeRequired)
            {
                InvokerDelegate_SelectedItemChanged invoker = OnTreeListviewItemSelected;
                
                this.Invoke(invoker);
            }
            else
            {
                this.dataGridViewJobs.ClearSelection();
            }
        }

        /// <summary>
        /// Receives callbacks from a DeviceJob. A call from another thread is re-run on the UI
        /// thread through Invoke, which waits until it finishes; command ids other than update,
        /// clear and response timeout are ignored, and any exception is swallowed.
        /// </summary>
        public void OnDeviceJobToGUI(DeviceJob deviceJob, DeviceJob.eCommandID cmd)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    InvokerDelegate_DeviceJobToGUI invoker = OnDeviceJobToGUI;
                    object[] invokerParams = { deviceJob, cmd };
                    this.Invoke(invoker, invokerParams);
                }
                else
                {
                    switch (cmd)
                    {
                        case DeviceJob.eCommandID.Cmd_Update:
                            this.updateDataGridView(deviceJob);
                            break;

                        case DeviceJob.eCommandID.Cmd_Clear:
                            // Clearing a job removes its row and lets the view move to the newly
                            // selected row.
                            this.RemoveDeviceJob(deviceJob, true);
                            break;

                        // A response timeout is reported to the job's page, if any, and separately
                        // to the wizard carried by the job's root message, so both can be notified
                        // for one timeout.
                        case DeviceJob.eCommandID.Cmd_ResponseTimeout:
                            if (deviceJob.PageReference != null)
                            {
                                ((UCtrlPage)deviceJob.PageReference).onTimeoutOccored(deviceJob);
                            }

                            if (deviceJob.RootMsgReference != null)
                            {
                                Wizard wz = ((CommonData.Msg)deviceJob.RootMsgReference).wizard as Wizard;
                                if (wz != null)
                                {
                                    wz.onTimeoutOccored(deviceJob);
                                }
                            }

                            break;
                    } // END OF: switch (cmd)
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Takes a job's row out of the grid and selects a neighbouring row, marshalling onto the
        /// UI thread when needed. The job is first unsubscribed from OnDeviceJobToGUI so it stops
        /// calling back into the form. With rows left one of them is selected; with none, the tree
        /// and list view are cleared.
        /// </summary>
        public void RemoveDeviceJob(DeviceJob deviceJob, bool selectNextIfNecessary)
        {
            DataGridViewRow dataViewRow = null;
            DataGridViewRowCollection rows = this.dataGridViewJobs.Rows;
            try
            {
                if (this.InvokeRequired)
                {
                    Action<DeviceJob, bool> invoker = RemoveDeviceJob;
                    object[] invokerParams = { deviceJob, selectNextIfNecessary };
                    this.Invoke(invoker, invokerParams);
                }
                else
                {
                    // selectedIndex stays -1 when the job has no row in the grid, and then the
                    // first row is selected below.
                    int selectedIndex = -1;
                    // --
                    deviceJob.delOnDeviceJobToGUI -= new DeviceJob.OnDeviceJobToGUIDelegate(OnDeviceJobToGUI);
                    if (deviceJob.GridReference != null)
                    {
                        dataViewRow = (DataGridViewRow)deviceJob.GridReference;
                        // A row that is no longer in a grid has index -1, so it is neither removed
                        // again nor used as the selection anchor.
                        if (dataViewRow != null && dataViewRow.Index >= 0)
                        {
                            selectedIndex = dataViewRow.Index;
                            rows.Remove(dataViewRow);
                        }
                    }
                    // --
                    int selectIndex = -1;
                    // The row that slid into the removed row's index is selected next; if the
                    // removed row was last, the one before it is selected. Example: removing index
                    // 2 of 3 rows leaves 2 rows, so index 1 is selected.
                    if (selectedIndex >= 0)
                    {
                        if (selectedIndex == rows.Count)
                            selectIndex = selectedIndex - 1;
                        else
                            selectIndex = selectedIndex;
                        // --
                        if (selectedIndex < 0)
                            selectIndex = 0;
                    }

                    if (rows.Count > 0)
                    {
                        DataGridViewRow selRow;
                            
                        if (selectIndex >= 0)
                            selRow = rows[selectIndex];
                        else
                            selRow = rows[0];

                        // The old selection is cleared first so only the chosen row ends up
                        // selected.
                        this.dataGridViewJobs.ClearSelection();
                        selRow.Selected = true;

                        // Moving the wizard view to the newly selected row happens only when the
                        // caller asks for it and the job allows it; bulk cancels set
                        // showNextUCtrlAfterThisRemoved to false so the view does not jump for
                        // every removed job.
                        if (selectNextIfNecessary && deviceJob.showNextUCtrlAfterThisRemoved)
                        {
                            if (dataGridViewJobs.SelectedRows != null && dataGridViewJobs.SelectedRows.Count > 0)
                                DataGridViewRowToWizardPage(dataGridViewJobs);
                        }
                    }
                    else
                    {
                        // With no rows left, the tree and list selection are emptied so no stale
                        // page stays highlighted.
                        CurrentActiveTree.clearSelectedTreeview();
                        CurrentActiveTree.clearListviewItems();
                    }

                } // END OF: if (this.InvokeRequired)
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cancels one job, or, when given null, the job of the first selected grid row: its wizard
        /// panels are removed, Cmd_UC_Api_Cancel is posted to the controller, and then every grid
        /// row that no job in deviceJobs references is removed. If no row is selected,
        /// SelectedRows[0] throws, the catch leaves djToRemove null and only that row cleanup runs.
        /// </summary>
        private void cancelDJ(DeviceJob djToRemove)
        {
            try
            {
                if (djToRemove == null)
                {
                    DataGridViewRow viewToRemove = this.dataGridViewJobs.SelectedRows[0];


                    // The selected row's job is found by GridReference, not by the row's Tag.
                    foreach (DeviceJob dj in this.deviceJobs.Values)
                    {
                        DataGridViewRow view = (DataGridViewRow)dj.GridReference;
                        if (view != null && view == viewToRemove)
                        {
                            djToRemove = dj;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }

            // The connect wizard's job is never cancelled here; only the stale-row cleanup at the
            // end runs for it.
            if (djToRemove != null && djToRemove.WizardReference == ConnectWizard)
            {
                djToRemove = null;
            }

            if (djToRemove != null)
            {
                // --
                try
                {
                    UCtrlPage ucp = null;
                    Wizard wz = null;
                    try
                    {
                        if (djToRemove.PageReference != null)
                        {
                            ucp = (UCtrlPage)djToRemove.PageReference;
                            // The page's close-wizard flag is copied onto the job before the GUI
                            // parts go, so it travels with the job in the cancel message below.
                            djToRemove.DoAlsoCloseWizard = ucp.DoAlsoCloseWizard;
                            wz = ucp.getWizardRef();
                        }
                        else if (djToRemove.WizardReference != null)
                        {
                            wz = (Wizard)djToRemove.WizardReference;
                        }
                    }
                    catch
                    {
                    }
                    // If no wizard is found, no GUI part is removed, but the cancel message is
                    // still posted.
                    if (wz != null)
                    {
                        // The whole wizard, with its process monitor and all its pages' panels, is
                        // removed when there is no page or the page asks to close the wizard too;
                        // otherwise only that page's panels go.
                        if (ucp == null || (ucp != null && ucp.DoAlsoCloseWizard))
                        {
                            removeProcessMonitor(wz.userCtrlProcessMonitor);
                            
                            // Every page of the wizard loses its info panel and adjusting panel
                            // before the wizard itself is removed from the tree views.
                            foreach (UCtrlPage aUCP in wz.uCtrlPages.Values)
                            {
                                removeInfoPanel(aUCP.getUCtrlInfoRef());
                                removeAdjustingPanel(aUCP);
                            }

                            this.removeWizard(wz);
                        }
                        else if (ucp != null)
                        {
                            removeInfoPanel(ucp);
                            removeAdjustingPanel(ucp);
                        }
                    }
                }
                catch
                {
                }
                // --
                try
                {
                    // The cancel request is posted to the controller after the GUI parts are
                    // removed, so the job stops in the device handler as well.
                    if (djToRemove != null)
                    {
                        // The message carries the job object itself, addressed to the controller's
                        // address with this form as source.
                        CommonData.Msg m = new CommonData.Msg(CommonData.eCommandID.Cmd_UC_Api_Cancel);
                        m.SourceAddr = this.Address;
                        m.deviceJob = djToRemove;
                        MsgCtrl.PostMsg(m, MUCCtrl.Address);
                    }
                }
                catch
                {
                }
            }
            // --
            try
            {
                // Rows are collected first and removed afterwards because removing from the row
                // collection while enumerating it would break the enumeration.
                List<DataGridViewRow> viewsToRemove = new List<DataGridViewRow>();

                // A row is kept only while some job in deviceJobs has it as GridReference; whether
                // the cancelled job's own row goes here depends on whether that job is still
                // registered at this point.
                foreach (DataGridViewRow view in this.dataGridViewJobs.Rows)
                {
                    bool isInUse = false;
                    foreach (DeviceJob dj in this.deviceJobs.Values)
                    {
                        if (object.ReferenceEquals(dj.GridReference, view))
                        {
                            isInUse = true;
                            break;
                        }
                    }
                    if (!isInUse)
                        viewsToRemove.Add(view);
                }

                foreach (DataGridViewRow viewToRemove in viewsToRemove)
                {
                    this.dataGridViewJobs.Rows.Remove(viewToRemove);
                }
            }
            catch { }
            // --


        }

        /// <summary>
        /// Cancels every job that no longer fits the current device or function set, keeping the
        /// connect wizard's job, then shows the connect wizard again if anything was cleared and
        /// one of the remaining jobs refers to it. The tree selection is cleared at the end in all
        /// cases.
        /// </summary>
        private void cancelDJAll(bool forceClearing)
        {
            bool cleared = false;
            // The job values are copied because cancelDJ can lead to jobs leaving deviceJobs while
            // this loop runs.
            List<DeviceJob> djs_copy = new List<DeviceJob>(deviceJobs.Values);
            foreach (DeviceJob dj in djs_copy)
            {
                bool doClear = false;
                // A job is cleared when a device is connected and the job belongs to another
                // server id, when clearing after connect is enabled, or when clearing is forced.
                // Otherwise it is cleared only if its function is no longer enabled in the
                // wizard's item list.
                if (CommonData.CommonResources.Device_Connected && dj.serverId != MUC.ServerID)
                    doClear = true;
                else if (CommonData.CommonResources.Device_Connected && CommonData.CommonResources.clearDJsAfterConnected || forceClearing)
                    doClear = true;
                // --
                if (!doClear)
                {
                    // A job is also kept when its wizard has no list item, no item list or an
                    // empty function collection id; only a disabled answer from CheckEnabled
                    // clears it.
                    if (dj.WizardReference != null && ((Wizard)dj.WizardReference).listViewItem != null)
                    {
                        ItemList items = ((Wizard)dj.WizardReference).itemList;
                        if (items != null && ((Wizard)dj.WizardReference).functionCollectionId != null 
                          && ((Wizard)dj.WizardReference).functionCollectionId.Length > 0)
                        {
                            doClear = !items.CheckEnabled(((Wizard)dj.WizardReference).functionCollectionId, ((Wizard)dj.WizardReference).listViewItem.Name);
                        }
                    }
                }
                // --
                if (doClear && dj.WizardReference != ConnectWizard)
                {
                    dj.showNextUCtrlAfterThisRemoved = false;
                    cancelDJ(dj);
                    cleared = true;
                }
            }

            // --
            if (cleared && ConnectWizard != null)
            {
                try
                {
                    foreach (DeviceJob dj in deviceJobs.Values)
                    {
                        if (dj.WizardReference != null && dj.WizardReference is Wizard)
                        {
                            Wizard wz = (Wizard)dj.WizardReference;
                            if (wz == ConnectWizard)
                            {
                                showWizard(ConnectWizard, true);
                                if (ConnectWizard.focusTreeListView())
                                    break;
                                else
                                    clearTreeviewSelection();
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            clearTreeviewSelection();
        }


        /// <summary>
        /// Cancels the jobs that belong neither to the given job nor to its wizard, using the same
        /// clear rules as cancelDJAll, then shows the given job's wizard if anything was cleared. A
        /// null job does nothing.
        /// </summary>
        private void cancelDJOther(DeviceJob deviceJob, bool forceClearing)
        {
            bool cleared = false;
            if (deviceJob != null)
            {
                List<DeviceJob> djs_copy = new List<DeviceJob>(deviceJobs.Values);
                foreach (DeviceJob dj in djs_copy)
                {
                    bool doClear = false;
                    // Jobs of the given job, and any job sharing its wizard, are never cleared;
                    // the other rules match cancelDJAll.
                    if (!object.ReferenceEquals(dj, deviceJob) &&
                      !object.ReferenceEquals(dj.WizardReference, deviceJob.WizardReference))
                    {
                        // && binds tighter than ||, so forceClearing alone clears a job even when
                        // no device is connected, while clearDJsAfterConnected takes effect only
                        // while a device is connected.
                        if (CommonData.CommonResources.Device_Connected && dj.serverId != MUC.ServerID)
                            doClear = true;
                        else if (CommonData.CommonResources.Device_Connected && CommonData.CommonResources.clearDJsAfterConnected || forceClearing)
                            doClear = true;
                        // --
                        if (!doClear)
                        {
                            if (dj.WizardReference != null && ((Wizard)dj.WizardReference).listViewItem != null)
                            {
                                ItemList items = ((Wizard)dj.WizardReference).itemList;
                                if (items != null && ((Wizard)dj.WizardReference).functionCollectionId != null &&
                                  ((Wizard)dj.WizardReference).functionCollectionId.Length > 0)
                                {
                                    doClear = !items.CheckEnabled(((Wizard)dj.WizardReference).functionCollectionId, ((Wizard)dj.WizardReference).listViewItem.Name);
                                }
                            }
                        }
                        // --
                        if (doClear && dj.WizardReference != ConnectWizard)
                        {
                            dj.showNextUCtrlAfterThisRemoved = false;
                            cancelDJ(dj);
                            cleared = true;
                        }
                    }
                }

                // The wizard of the kept job is shown again so the view does not stay on a removed
                // wizard.
                if (cleared)
                {
                    Wizard wz = deviceJob.WizardReference as Wizard;
                    this.showWizard(wz, true);
                }

            }
        }

        /// <summary>
        /// Each tree view is tried in turn and the search stops at the first that reports it
        /// removed the wizard.
        /// </summary>
        private void removeWizard(Wizard wz)
        {
            // A null wizard does nothing; the PLC view is tried last, so its result is not
            // checked.
            if (wz != null)
            {
                if (this.treeView_Basic != null)
                    if (this.treeView_Basic.removeWizard(wz))
                        return;

                if (this.treeView_DC != null)
                    if (this.treeView_DC.removeWizard(wz)) 
                        return;

                if (this.treeView_DC_DSL != null)
                    if (this.treeView_DC_DSL.removeWizard(wz))
                        return;

                if (this.treeView_DSL != null)
                    if (this.treeView_DSL.removeWizard(wz))
                        return;

                if (this.treeView_GPRS != null)
                    if (this.treeView_GPRS.removeWizard(wz))
                        return;

                if (this.treeView_GPRS_DSL != null)
                    if (this.treeView_GPRS_DSL.removeWizard(wz))
                        return;

                if (this.treeView_PLC != null)
                    this.treeView_PLC.removeWizard(wz);
            }
        }

        /// <summary>
        /// Cancels a page: every registered job whose page is this page, shares its wizard or is
        /// already disposed, and every page-less job of the page's wizard, goes through cancelDJ.
        /// Only when no job matches is the wizard torn down here directly, after which the grid
        /// selection decides the view.
        /// </summary>
        private void cancelUCtrlPage(UCtrlPage ucp)
        {
            // Check if there exists connected DeviceJobs with tha UCtrlPage

            List<DeviceJob> l = new List<DeviceJob>();
            try
            {
                // A null page collects no jobs and reaches the teardown branch, where, unless the
                // connect wizard's current page is also null, the first call on it throws and is
                // swallowed.
                if (ucp != null)
                {
                    foreach (DeviceJob aDJ in deviceJobs.Values)
                    {
                        UCtrlPage ucp2 = (UCtrlPage)aDJ.PageReference;
                        if (ucp2 != null)
                        {
                            // Jobs are collected when their page is the given page, shares its
                            // wizard, or is already disposed; jobs without a page match through
                            // their wizard reference.
                            if (object.ReferenceEquals(ucp2, ucp) || ucp2.IsDisposed ||
                                object.ReferenceEquals(ucp2.wizard, ucp.wizard))
                            {
                                l.Add(aDJ);
                            }
                        }
                        else if (ucp2 == null && object.ReferenceEquals(aDJ.WizardReference, ucp.getWizardRef()))
                        {
                                l.Add(aDJ);
                        }
                    }
                }
            }
            catch
            {
            }
            // --
            if (l.Count > 0)
            {
                // Each cancelDJ call also runs the stale row cleanup, so the grid is swept once
                // per job.
                foreach (DeviceJob aDj in l)
                {
                    cancelDJ(aDj);
                }
            }
            // --
            else
            {
                // Without any linked jobs, the page's wizard is torn down directly, but not while
                // the page is the connect wizard's current page; the grid selection then picks the
                // wizard view to show.
                if (ConnectWizard != null && ConnectWizard.getCurrentPage() != ucp)
                {
                    // With ConnectWizard null nothing is torn down.
                    try
                    {
                        removeProcessMonitor(ucp.getWizardRef().userCtrlProcessMonitor);
                        removeInfoPanel(ucp.getUCtrlInfoRef());
                        removeAdjustingPanel(ucp);
                        removeWizard(ucp.getWizardRef());
                        DataGridViewRowToWizardPage(this.dataGridViewJobs);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a System.Timers.Timer thread. Invoke blocks that thread until the UI update is
        /// done; the argument object is created empty and the receiver only casts it. The
        /// collection counter below advances even when the update failed.
        /// </summary>
        private void DataGridViewTimerHandler(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // This handler runs on a timer thread, so the grid update is marshalled to the UI
                // thread; if no invoke is needed, no update happens here.
                if (this.InvokeRequired)
                {
                    InvokerDelegate_DataGridView invoker = OnUpdateDataGridView;
                    MethodeArgumentObj_DataGridView methodeArgumentObj_DataGridView = new MethodeArgumentObj_DataGridView();
                    object[] invokerParams = { methodeArgumentObj_DataGridView };
                    this.Invoke(invoker, invokerParams);
                }
            }
            catch
            {
            }
            // secondsCounter is raised on every timer event and reset at 30, so a collection runs
            // once per 30 events.
            if (++this.secondsCounter >= 30)
            {
                secondsCounter = 0;
                GC.Collect();  // Run garbage collection every 30 timer events
            }
        }

        /// <summary>
        /// Refreshes the live columns of every row that still belongs to a registered job and
        /// switches the grid timer off when no job needs it any longer. Cell indexes follow the
        /// column order set in insertDataGrids: 4 time since start, 5 requests, 6 responses, 7
        /// progress, 8 current timeout value.
        /// </summary>
        private void OnUpdateDataGridView(object obj)
        {
            try
            {
                MethodeArgumentObj_DataGridView methodeArgumentObj_DataGridView = (MethodeArgumentObj_DataGridView)obj;
                DataGridViewRowCollection rows = dataGridViewJobs.Rows;
                DataGridViewRow dgvr;
                bool do_disableTimer = true;
                foreach (DeviceJob dj in deviceJobs.Values)
                {
                    dgvr = (DataGridViewRow)dj.GridReference;
                    if (dgvr != null && rows.Contains(dgvr))
                    {
                        // The timer stays enabled while any job still has progress below 100
                        // without a timeout, or a response timeout between zero and its maximum;
                        // once none do, it is disabled.
                        if (dj.ProgressValue < 100 && !dj.TimeoutOccored)
                        {
                            do_disableTimer = false;
                            if (dj.MsgReqCount > 0)
                                dgvr.Cells[4].Value = dj.getStartSince();
                        }
                        // The counters are rewritten on every pass, finished jobs included, so
                        // their last values stay shown.
                        dgvr.Cells[5].Value = dj.MsgReqCount;
                        dgvr.Cells[6].Value = dj.MsgRspCount;
                        // Column 8 is not filled by insertDataGrids and gets its first value here.
                        dgvr.Cells[8].Value = dj.getCurrentTimeoutValue();

                        if(dj.ResponseTimeoutValue > 0 && dj.ResponseTimeoutValue < dj.ResponseTimeoutValue_Max)
                            do_disableTimer = false;

                        // A job that has sent and received nothing is shown as complete in the
                        // progress column; the serial load mode adds a suffix, and it is only
                        // written when the text differs.
                        if (dj.MsgReqCount == 0 && dj.MsgRspCount == 0)
                        {
                            DeviceJob.eDeliveryModes deliveryMode = dj.getDeliveryModes();

                            switch (deliveryMode)
                            {
                                case DeviceJob.eDeliveryModes.Import:
                                    String deviceProgress = "100:100:i";
                                    // A null value in column 7 throws on ToString; the catch then
                                    // ends the whole pass before the timer check, so the timer
                                    // stays on.
                                    if (dgvr.Cells[7].Value.ToString() != deviceProgress)
                                        dgvr.Cells[7].Value = deviceProgress;
                                    break;

                                default:
                                    dgvr.Cells[7].Value = "100:100";
                                    break;
                            }
                        }
                    }
                }

                if (do_disableTimer)
                    disableDataGridViewTimer();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the grid title for a job from the localized text keyed by the tree node and list
        /// item names of the job's page, or of its wizard if it has no page, in CurrentLanguageID.
        /// A page without a tree node or list item leaves the title null rather than falling back
        /// to the wizard.
        /// </summary>
        private String getTreeviewPageId(DeviceJob deviceJob)
        {
            String title = null;
            try
            {
                if (deviceJob.PageReference != null)
                {
                    UCtrlPage ucp = (UCtrlPage)deviceJob.PageReference;
                    TreeNode tn = ucp.treeNode;
                    ListViewItem lvi = ucp.listViewItem;
                    if (tn != null && lvi != null)
                    {
                        FunctionItem.LanguageItem langItem = ListOfFunctions.GetLanguageItem(CurrentLanguageID, tn.Name, lvi.Name);
                        if (langItem != null)
                        {
                            title = langItem.text;
                        }
                    }
                }
                else if (deviceJob.WizardReference != null)
                {
                    Wizard wizard = (Wizard)deviceJob.WizardReference;
                    TreeNode tn = wizard.treeNode;
                    ListViewItem lvi = wizard.listViewItem;
                    if (tn != null && lvi != null)
                    {
                        FunctionItem.LanguageItem langItem = ListOfFunctions.GetLanguageItem(CurrentLanguageID, tn.Name, lvi.Name);
                        if (langItem != null)
                        {
                            title = langItem.text;
                        }
                    }
                }
            }
            catch { }

            // When no localized title is found, the job id is used; a non-empty serial id is
            // appended in brackets, as in "id (serial)".
            if (title == null)
                title = deviceJob.Id;

            if (deviceJob.serialId != null && deviceJob.serialId.Length > 0)
                title = title + " (" + deviceJob.serialId + ")";
            
            return title;
        }
    }
}
