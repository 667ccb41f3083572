/*
 * Turns the form's connect and disconnect actions into command messages posted through MsgCtrl to
 * MUCCtrl.Address, and keeps the form's controls in step with the link state. Private
 * connectTo/disconnectFrom helpers check their arguments and post one Msg each; the public
 * ConnectTo methods first set ConnectionType and show a "connecting" status text before calling
 * them. SetConnectionStatusOnConnect and SetConnectionStatusOnDisconnect flip the shared
 * CommonResources.Device_Connected flag, swap the connect and disconnect menu items and icons, and
 * tell UCtrlPage the new state. On disconnect, each device job is canceled or left waiting,
 * depending on its own setting. The remaining handlers switch the visible tree view, paint panel
 * borders and open dialogs.
 */
using System;
using System.Xml;
using System.IO.Ports;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Security.Cryptography;
using System.Windows.Forms;

using CommonData;

using MUCcontrol.Remoting.MsgNodeHandler;

using dntlic;
using MUCCfgController;
using MUC_Cfg_ResponseParser;
using MUCcontrol_DeviceHandler;

using System.Runtime.InteropServices; // On UDP Broadcast

namespace MUCcontrol
{
	/// <summary>
	/// Ctrl main form.
	/// </summary>
	public partial class FormMSCfg : Form
    {
        #region Switch GUI to mode

        /// <summary>
        /// Disabling a container in WinForms blocks input to every child control, so no node in any
        /// tree inside panelTreeView can be selected until EnableTreeViewSelection runs.
        /// </summary>
        public void DisableTreeViewSelection()
        {
            panelTreeView.Enabled = false;
        }

        /// <summary>
        /// Re-enables input to panelTreeView and, through it, to all of its child tree views.
        /// </summary>
        public void EnableTreeViewSelection()
        {
            panelTreeView.Enabled = true;
        }

        /// <summary>
        /// Enters offline mode without posting any connect command. It sets ConnectionType, makes
        /// ConnectWizard the current wizard, shows its monitor and page, builds a device-info
        /// request from the stored MUC credentials and hands that request to the connect page. It
        /// then records the offline status.
        /// </summary>
        public void ConnectToOffline()
        {
            // Any exception ends the method silently, so the steps after the failing one are
            // skipped.
            try
            {
                // ConnectionType is set first, so the calls below already see OFFLINE.
                ConnectionType = CommonData.eConnectionSource.OFFLINE;

                // The existing wizard and its state are reused unless it is missing or reports
                // itself invalid; only then is a fresh one built.
                if (ConnectWizard == null ||
                    !ConnectWizard.IsValid)
                    ConnectWizard = new MUCcontrol.Wizards.ConnectWizard();

                CurrentWizard = ConnectWizard;
                // CurrentWizard must be assigned before DoGUIChangeEvent fires, so the event is
                // raised for the connect wizard.
                CurrentWizard.DoGUIChangeEvent();

                // The process monitor and adjusting panel are switched to the wizard's own
                // controls before the request is sent.
                changeProcessMonitor(ConnectWizard.userCtrlProcessMonitor);
                changeAdjustingPanel(ConnectWizard.CurrentPage);

                // Build_DeviceInfo_Request returns the request document and fills tidList as an
                // out value. Both go to the current page's SendRequest, which casts the page to
                // UC_Connect. If the page is of another type, the cast throws and the catch ends
                // the method before the status is set.
                RequestGenerator reqGen = new RequestGenerator();
                CommonData.TID_List tidList;
                XmlDocument req = reqGen.Build_DeviceInfo_Request(MUC.ServerID, MUC.Username, MUC.Password, out tidList);
                ((UC_Connect)ConnectWizard.CurrentPage).SendRequest(req, MUC, LicenseLevel, tidList);

                // The OFFLINE branch of SetConnectionStatusOnConnect leaves Device_Connected and
                // the connection icons unchanged. It only sets the type and adjusts the tree
                // selection before the common refresh steps run.
                this.SetConnectionStatusOnConnect(CommonData.eConnectionSource.OFFLINE);

                // Runs only when a tree is active, after the offline state has been recorded
                // above.
                if (CurrentActiveTree != null)
                    CurrentActiveTree.checkNodesLic();
            }
            catch { ; }
        }

        /// <summary>
        /// Posts a Cmd_ConnectToIPTMaster message only when the IP, gate name and password are
        /// non-empty and the port is above zero. Any failed check sends nothing and reports
        /// nothing; for example, port 0 or an empty password leaves the call without effect.
        /// </summary>
        private void connectToIPTMaster(string iptMasterIP, int iptMasterPort,
                                     int timeoutIPTConnection,
                                     string iptGateName,
                                     string iptGatePassword)
        {
            try
            {
                // Every check runs even after one fails. The flag only gates the single post at
                // the end.
                bool allParamsOk = true;
                if(iptMasterIP == null || iptMasterIP.Length == 0)
                    allParamsOk = false;

                if(iptMasterPort <= 0)
                    allParamsOk = false;

                if(iptGateName == null || iptGateName.Length == 0)
                    allParamsOk = false;

                if(iptGatePassword == null || iptGatePassword.Length == 0)
                    allParamsOk = false;

                if(allParamsOk)
                {
                    Msg msg = new Msg(eCommandID.Cmd_ConnectToIPTMaster);
                    // SourceAddr carries this form's Address as the sender of the message.
                    msg.SourceAddr = Address;
                    msg.IP = iptMasterIP;
                    msg.Port = iptMasterPort;
                    // The gate name travels in sData and the password in sData1. The receiver
                    // reads them by these slots.
                    msg.sData = iptGateName;
                    msg.sData1 = iptGatePassword;
                    MsgCtrl.PostMsg(msg, MUCCtrl.Address);
                }
            }
            catch { ; }
        }

        /// <summary>
        /// Posts Cmd_DisconnectIPT for the named gate. A null or empty name sends nothing.
        /// </summary>
        private void disconnectFromIPTMaster(string iptGateName)
        {
            try
            {
                bool allParamsOk = true;
                if(iptGateName == null || iptGateName.Length == 0)
                    allParamsOk = false;

                if(allParamsOk)
                {
                    Msg msg = new Msg(eCommandID.Cmd_DisconnectIPT);
                    msg.SourceAddr = Address;
                    msg.sData = iptGateName;
                    MsgCtrl.PostMsg(msg, MUCCtrl.Address);
                }
            }
            catch { ; }
        }

        /// <summary>
        /// Posts Cmd_ConnectToIPTClient only when all three strings are non-empty. The message
        /// carries the master gate in sData, the client name in sData1 and the call id in sData2.
        /// </summary>
        private void connectToIPTClient(string iptMasterGateName,
                                     string iPTClientName,
                                     String iPTClientCallId)
        {
            try
            {
                bool allParamsOk = true;
                if(iptMasterGateName == null || iptMasterGateName.Length == 0)
                    allParamsOk = false;

                if(iPTClientName == null || iPTClientName.Length == 0)
                    allParamsOk = false;

                if(iPTClientCallId == null || iPTClientCallId.Length == 0)
                    allParamsOk = false;

                if(allParamsOk)
                {
                    Msg msg = new Msg(eCommandID.Cmd_ConnectToIPTClient);
                    msg.SourceAddr = Address;
                    msg.sData = iptMasterGateName;
                    msg.sData1 = iPTClientName;
                    msg.sData2 = iPTClientCallId;
                    MsgCtrl.PostMsg(msg, MUCCtrl.Address);
                }
            }
            catch { ; }
        }

        /// <summary>
        /// Mirror of connectToIPTClient. It posts Cmd_DisconnectFromIPTClient with the same
        /// three-slot layout and the same non-empty checks.
        /// </summary>
        private void disconnectFromIPTClient(   string iptGateName,
                                                string iPTClientName,
                                                string iPTClientCallId)
        {
            try
            {
                bool allParamsOk = true;
                if(iptGateName == null || iptGateName.Length == 0)
                    allParamsOk = false;

                if(iPTClientName == null || iPTClientName.Length == 0)
                    allParamsOk = false;

                if(iPTClientCallId == null || iPTClientCallId.Length == 0)
                    allParamsOk = false;

                if(allParamsOk)
                {
                    Msg msg = new Msg(eCommandID.Cmd_DisconnectFromIPTClient);
                    msg.SourceAddr = Address;
                    msg.sData = iptGateName;
                    msg.sData1 = iPTClientName;
                    msg.sData2 = iPTClientCallId;
                    MsgCtrl.PostMsg(msg, MUCCtrl.Address);
                }
            }
            catch { ; }
        }

        /// <summary>
        /// Posts Cmd_ConnectToLan with the address in IP and Port and the SSL choice in bData. It
        /// needs a non-empty IP and a port above zero.
        /// </summary>
        private void connectToLANServer(string lanServerIP, int lanServerPort, bool useSSL)
        {
            try
            {
                bool allParamsOk = true;
                if(lanServerIP == null || lanServerIP.Length == 0)
                    allParamsOk = false;

                if(lanServerPort <= 0)
                    allParamsOk = false;

                if(allParamsOk)
                {
                    Msg msg = new Msg(eCommandID.Cmd_ConnectToLan);
                    msg.SourceAddr = Address;
                    msg.IP = lanServerIP;
                    msg.Port = lanServerPort;
                    msg.bData = useSSL;
                    MsgCtrl.PostMsg(msg, MUCCtrl.Address);
                }
            }
            catch { ; }
        }

        /// <summary>
        /// Only the IP is checked here; the port is passed through as given, even when it is zero
        /// or negative.
        /// </summary>
        private void disconnectFromTCPServer(string lanServerIP, int lanServerPort)
        {
            try
            {
                bool allParamsOk = true;
                if(lanServerIP == null || lanServerIP.Length == 0)
                    allParamsOk = false;

                if(allParamsOk)
                {
                    Msg msg = new Msg(eCommandID.Cmd_DisconnectTCP);
                    msg.SourceAddr = Address;
                    msg.IP = lanServerIP;
                    msg.Port = lanServerPort;
                    MsgCtrl.PostMsg(msg, MUCCtrl.Address);
                }
            }
            catch { ; }
        }

        /// <summary>
        /// Posts Cmd_ConnectToSerialModem when the COM port and dial number are non-empty and the
        /// baud rate and data bits are positive, for example 9600 and 8. Parity, stop bits and flow
        /// control are not checked.
        /// </summary>
        private void connectToMODEM(string comPort, int baudRate, int dataBits,
                                    System.IO.Ports.Parity parity,
                                    System.IO.Ports.StopBits stopbits,
                                    System.IO.Ports.Handshake flowcontrol,
                                    string dialNumber)
        {
            try
            {
                bool allParamsOk = true;
                if(comPort == null || comPort.Length == 0)
                    allParamsOk = false;

                if(baudRate <= 0)
                    allParamsOk = false;

                if(dataBits <= 0)
                    allParamsOk = false;

                if(dialNumber == null || dialNumber.Length == 0)
                    allParamsOk = false;

                if(allParamsOk)
                {
                    Msg msg = new Msg(eCommandID.Cmd_ConnectToSerialModem);
                    msg.SourceAddr = Address;
                    msg.sData = comPort;
                    msg.sData1 = dialNumber;
                    // The three serial enums are sent as their names through Convert.ToString. For
                    // example, Parity.None becomes "None" and StopBits.One becomes "One", not
                    // their numeric values.
                    msg.sData2 = System.Convert.ToString(parity);
                    msg.sData3 = System.Convert.ToString(stopbits);
                    msg.sData4 = System.Convert.ToString(flowcontrol);
                    // Numeric settings use the integer slots: baud rate in iData and data bits in
                    // iData1.
                    msg.iData = baudRate;
                    msg.iData1 = dataBits;
                    MsgCtrl.PostMsg(msg, MUCCtrl.Address);
                }
            }
            catch { ; }
        }

        /// <summary>
        /// Posts Cmd_DisconnectSerialModem for the given COM port. A null or empty port sends
        /// nothing.
        /// </summary>
        private void disconnectFromMODEM(string comPort)
        {
            try
            {
                bool allParamsOk = true;
                if(comPort == null || comPort.Length == 0)
                    allParamsOk = false;

                if(allParamsOk)
                {
                    Msg msg = new Msg(eCommandID.Cmd_DisconnectSerialModem);
                    msg.SourceAddr = Address;
                    msg.sData = comPort;
                    MsgCtrl.PostMsg(msg, MUCCtrl.Address);
                }
            }
            catch { ; }
        }

        /// <summary>
        /// The old ServerID is copied to LastDetectedServerID before it is overwritten. Reversing
        /// these two lines would store the new id in both fields.
        /// </summary>
        public void SetMUC_Properties(string sid, string usr, string pwd)
        {
            MUC.LastDetectedServerID = MUC.ServerID;
            MUC.ServerID = sid;
            MUC.Username = usr;
            MUC.Password = pwd;
        }

        /// <summary>
        /// ConnectToLAN reads MUC.ConParam.TCP_SSL, so this must be called before it for the SSL
        /// choice to apply.
        /// </summary>
        public void SetConnectionProperties(ConnectionParameters param)
        {
            MUC.ConParam = param;
        }

        /// <summary>
        /// Updates the form after a connection of the given type. For IPT, LAN and MODEM, the state
        /// changes only while Device_Connected is still false. Repeated calls skip that part but
        /// still run the common steps after the switch. OFFLINE only records the type and adjusts
        /// the tree selection.
        /// </summary>
        public void SetConnectionStatusOnConnect(CommonData.eConnectionSource Type)
        {
            try
            {
                switch (Type)
                {
                    case(CommonData.eConnectionSource.IPT):
                    {
                        // This guard makes the first call the only one that sets the flag, records
                        // the type and swaps the menu items and icons.
                        if(CommonData.CommonResources.Device_Connected == false)
                        {
                            CommonData.CommonResources.Device_Connected = true;

                            this.ConnectionType = CommonData.eConnectionSource.IPT;

                            // The connect menu item is hidden and toolStripMenuItem12, whose click
                            // handler disconnects, is shown.
                            this.verbindungToolStripMenuItem.Visible = false;
                            this.toolStripMenuItem12.Visible = true;

                            this.pictureBoxConnected.Visible = true;
                            this.pictureBoxDisconnected.Visible = false;

                            // When the current wizard cannot put focus on its tree list view, the
                            // tree selection is cleared instead.
                            if (CurrentWizard != null &&
                                !CurrentWizard.focusTreeListView())
                                this.clearTreeviewSelection();
                        }
                        break;
                    }
                    case(CommonData.eConnectionSource.LAN):
                    {
                        if(CommonData.CommonResources.Device_Connected == false)
                        {
                            CommonData.CommonResources.Device_Connected = true;

                            this.ConnectionType = CommonData.eConnectionSource.LAN;

                            this.verbindungToolStripMenuItem.Visible = false;
                            this.toolStripMenuItem12.Visible = true;

                            this.pictureBoxConnected.Visible = true;
                            this.pictureBoxDisconnected.Visible = false;

                            if (CurrentWizard != null &&
                                !CurrentWizard.focusTreeListView())
                                this.clearTreeviewSelection();
                        }
                        break;
                    }
                    case(CommonData.eConnectionSource.MODEM):
                    {
                        if(CommonData.CommonResources.Device_Connected == false)
                        {
                            CommonData.CommonResources.Device_Connected = true;

                            this.ConnectionType = CommonData.eConnectionSource.MODEM;

                            this.verbindungToolStripMenuItem.Visible = false;
                            this.toolStripMenuItem12.Visible = true;

                            this.pictureBoxConnected.Visible = true;
                            this.pictureBoxDisconnected.Visible = false;

                            if (CurrentWizard != null &&
                                !CurrentWizard.focusTreeListView())
                                this.clearTreeviewSelection();
                        }
                        break;
                    }
                    // No guard on Device_Connected here. Offline mode neither sets the flag nor
                    // swaps the connection icons.
                    case(CommonData.eConnectionSource.OFFLINE):
                    {
                        this.ConnectionType = CommonData.eConnectionSource.OFFLINE;

                        if (CurrentWizard != null &&
                            !CurrentWizard.focusTreeListView())
                            this.clearTreeviewSelection();

                        break;
                    }
                }

                // Runs for every type and on every call, including repeated calls that skipped the
                // branch above.
                this.cancelDJAll(false);

                // Passes the field, not the parameter. Suppose a LAN link is up and the method is
                // called with MODEM: the guarded branch is skipped, so LAN is still reported.
                UCtrlPage.OnConnectionStatusChanged(ConnectionType);

                // Refresh forces an immediate repaint of all six toolbar icons, both visible and
                // hidden, so the new state shows without waiting for the next paint cycle.
                pictureBoxRefreshEnabled.Refresh();
                pictureBoxRefreshDisabled.Refresh();
                pictureBoxConnected.Refresh();
                pictureBoxDisconnected.Refresh();
                pictureBoxCancelEnabled.Refresh();
                pictureBoxCancelDisabled.Refresh();
            }
            catch { ; }
        }

        /// <summary>
        /// Overload for callers with no message; setDisconnected then receives null.
        /// </summary>
        public void SetConnectionStatusOnDisconnect()
        {
            SetConnectionStatusOnDisconnect(null);
        }
        /// <summary>
        /// Resets the form after the link drops or is closed. It posts the matching disconnect
        /// command, restores the connect controls, shows a terminated status in German and English,
        /// and reopens the connect wizard. It then settles the open device jobs and reports OFFLINE
        /// to UCtrlPage.
        /// </summary>
        public void SetConnectionStatusOnDisconnect(CommonData.Msg msg)
        {
            try
            {
                Color Col = Color.Black;

                // Maps the stored variant to a display label. For example, "LAN" becomes "TCP/IP",
                // so the English status reads "TCP/IP connection terminated". Any other value
                // leaves the label null, which concatenates as empty and gives " connection
                // terminated".
                string ConnectionMethod = null;
                switch(CommonData.CommonResources.LastConnectionVariant)
                {
                    case("IPT"):
                    {
                        ConnectionMethod = "IPT";
                        break;
                    }
                    case("LAN"):
                    {
                        ConnectionMethod = "TCP/IP";
                        break;
                    }
                    case("MODEM"):
                    {
                        ConnectionMethod = "Modem";
                        break;
                    }
                    case("Offline"):
                    {
                        ConnectionMethod = "Offline";
                        break;
                    }
                }

                // The branch follows ConnectionType, not LastConnectionVariant, so the action
                // taken and the label shown come from two separate values.
                switch(ConnectionType)
                {
                    case(CommonData.eConnectionSource.IPT):
                    {
                        // The IPT disconnect command is posted whether or not the device counted
                        // as connected. Only the form update depends on the flag.
                        if(CommonData.CommonResources.Device_Connected == true)
                        {
                            CommonData.CommonResources.Device_Connected = false;
                            this.verbindungToolStripMenuItem.Visible = true;
                            this.toolStripMenuItem12.Visible = false;

                            this.pictureBoxConnected.Visible = false;
                            this.pictureBoxDisconnected.Visible = true;

                            disconnectFromIPTMaster(CommonData.CommonResources.iptMaster_Gatename);

                            this.labelServerId.Text = MUC.ServerID;
                            this.labelUsername.Text = MUC.Username;
                            // The password label shows the fixed placeholder constant, never the
                            // stored MUC.Password.
                            this.labelPassword.Text = FormMSCfg.PLACEHOLDER_PASSWORD;
                            // Both language texts are registered first. switchToLanguage below
                            // then applies the one for the current language, so it must come after
                            // these calls.
                            this.addLanguageItem("DE", this.labelStatus, this.labelStatus.Name, ConnectionMethod + " Verbindung beendet", Col);
                            this.addLanguageItem("EN", this.labelStatus, this.labelStatus.Name, ConnectionMethod + " connection terminated", Col);

                            if (!CurrentWizard.focusTreeListView())
                                this.clearTreeviewSelection();

                            this.switchToLanguage(FormMSCfg.CurrentLanguageID);

                        }
                        else
                            disconnectFromIPTMaster(CommonData.CommonResources.iptMaster_Gatename);

                        break;
                    }
                    // Unlike IPT and MODEM, the TCP disconnect command is posted only while the
                    // device counts as connected.
                    case(CommonData.eConnectionSource.LAN):
                    {
                        if(CommonData.CommonResources.Device_Connected == true)
                        {
                            CommonData.CommonResources.Device_Connected = false;
                            this.verbindungToolStripMenuItem.Visible = true;
                            this.toolStripMenuItem12.Visible = false;

                            this.pictureBoxConnected.Visible = false;
                            this.pictureBoxDisconnected.Visible = true;

                            disconnectFromTCPServer(CommonData.CommonResources.tcpServerIP,
                                                    CommonData.CommonResources.tcpServerPort);

                            this.labelServerId.Text = MUC.ServerID;
                            this.labelUsername.Text = MUC.Username;
                            this.labelPassword.Text = FormMSCfg.PLACEHOLDER_PASSWORD;
                            this.addLanguageItem("DE", this.labelStatus, this.labelStatus.Name, ConnectionMethod + " Verbindung beendet", Col);
                            this.addLanguageItem("EN", this.labelStatus, this.labelStatus.Name, ConnectionMethod + " connection terminated", Col);

                            if (!CurrentWizard.focusTreeListView())
                                this.clearTreeviewSelection();

                            this.switchToLanguage(FormMSCfg.CurrentLanguageID);
                        }

                        // NotConnected is sent to the ARC controller on every LAN call, even when
                        // the device was already marked disconnected.
                        Remoting.MsgNodeHandler.ARCMsg arcmsg = new Remoting.MsgNodeHandler.ARCMsg(Remoting.MsgNodeHandler.eARCCommandID.OWCmd_NotConnected);
                        this.SendARCMsgToARCCtrl(arcmsg);

                        break;
                    }
                    // Same pattern as IPT: the modem disconnect is posted in both branches, and
                    // the form updates only when the flag was set. The ARC NotConnected message
                    // follows in every case.
                    case(CommonData.eConnectionSource.MODEM):
                    {
                        if(CommonData.CommonResources.Device_Connected == true)
                        {
                            CommonData.CommonResources.Device_Connected = false;
                            this.verbindungToolStripMenuItem.Visible = true;
                            this.toolStripMenuItem12.Visible = false;

                            this.pictureBoxConnected.Visible = false;
                            this.pictureBoxDisconnected.Visible = true;

                            disconnectFromMODEM(CommonData.CommonResources.modemComPort);

                            this.labelServerId.Text = MUC.ServerID;
                            this.labelUsername.Text = MUC.Username;
                            this.labelPassword.Text = FormMSCfg.PLACEHOLDER_PASSWORD;
                            this.addLanguageItem("DE", this.labelStatus, this.labelStatus.Name, ConnectionMethod + " Verbindung beendet", Col);
                            this.addLanguageItem("EN", this.labelStatus, this.labelStatus.Name, ConnectionMethod + " connection terminated", Col);

                            if (!CurrentWizard.focusTreeListView())
                                this.clearTreeviewSelection();

                            this.switchToLanguage(FormMSCfg.CurrentLanguageID);
                        }
                        else
                            disconnectFromMODEM(CommonData.CommonResources.modemComPort);

                        Remoting.MsgNodeHandler.ARCMsg arcmsg = new Remoting.MsgNodeHandler.ARCMsg(Remoting.MsgNodeHandler.eARCCommandID.OWCmd_NotConnected);
                        this.SendARCMsgToARCCtrl(arcmsg);

                        break;
                    }
                    // Offline has no link to close, so only the tree selection and the language
                    // texts are refreshed.
                    case(CommonData.eConnectionSource.OFFLINE):
                    {
                        if (CurrentWizard.focusTreeListView() == false)
                        {
                            this.clearTreeviewSelection();
                            this.switchToLanguage(FormMSCfg.CurrentLanguageID);
                        }

                        break;
                    }
                }

                // Stops the connect icon blinking for every connection type.
                this.disableConnectIconBlinkingTimer();

                // As in ConnectToOffline, a missing or invalid wizard is rebuilt before it is
                // shown again.
                if (ConnectWizard == null ||
                    !ConnectWizard.IsValid)
                    ConnectWizard = new MUCcontrol.Wizards.ConnectWizard();

                // The wizard is reopened only when its current page is the connect page.
                // setDisconnected receives the message, which may be null, before the wizard is
                // shown.
                if (ConnectWizard != null &&
                    ConnectWizard.CurrentPage != null &&
                    ConnectWizard.CurrentPage is UC_Connect)
                {
                    ((UC_Connect)ConnectWizard.CurrentPage).setDisconnected(true, msg);
                    this.clearTreeviewSelection();
                    this.showWizard(ConnectWizard, true);
                }

                // Loops over a copy of the job values, so the loop stays valid even if deviceJobs
                // changes while job statuses are set.
                foreach (DeviceJob devicejob in new List<DeviceJob>(deviceJobs.Values))
                {
                    // Jobs set to Cancel or Fail have their response timer stopped and reset and
                    // are marked Canceled. Waiting jobs keep their timer and status.
                    switch (devicejob.behaviorOnConnectionLost)
                    {
                        case CommonData.CommonResources.eBehaviorOnConnectionLost.Cancel:
                            {
                                devicejob.disableResponseTimer();
                                devicejob.resetResponseTimer();
                                devicejob.setStatus(DeviceStatusId.Canceled);
                                break;
                            }
                        case CommonData.CommonResources.eBehaviorOnConnectionLost.Fail:
                            {
                                devicejob.disableResponseTimer();
                                devicejob.resetResponseTimer();
                                devicejob.setStatus(DeviceStatusId.Canceled);
                                break;
                            }
                        case CommonData.CommonResources.eBehaviorOnConnectionLost.Waiting:
                            {
                                break;
                            }
                    }
                }

                // UCtrlPage is always told OFFLINE here. The ConnectionType field itself is left
                // unchanged.
                UCtrlPage.OnConnectionStatusChanged(CommonData.eConnectionSource.OFFLINE);
            }
            catch { ; }
        }

        /// <summary>
        /// Starts an IPT connection. It records the type, shows the credentials and a "connecting"
        /// text, then posts the connect with the timeout from CommonResources. The disconnect paths
        /// use CommonResources.iptMaster_Gatename instead of the gate name passed here. A later
        /// disconnect therefore reaches this gate only if that shared value names it.
        /// </summary>
        public void ConnectToIPT(string iptMaster_IP, int iptMaster_Port, string iptMaster_Gatename, string iptMaster_Password)
        {
            this.ConnectionType = CommonData.eConnectionSource.IPT;

            this.labelServerId.Text = MUC.ServerID;
            this.labelUsername.Text = MUC.Username;
            this.labelPassword.Text = FormMSCfg.PLACEHOLDER_PASSWORD;
            // Null as the colour argument, while the disconnect texts pass Color.Black.
            this.addLanguageItem("DE", this.labelStatus, this.labelStatus.Name, "Verbinde...", null);
            this.addLanguageItem("EN", this.labelStatus, this.labelStatus.Name, "Connecting...", null);
            this.switchToLanguage(FormMSCfg.CurrentLanguageID);

            connectToIPTMaster(iptMaster_IP, iptMaster_Port,
                CommonData.CommonResources.iptMaster_Timeout,
                iptMaster_Gatename, iptMaster_Password);
        }

        /// <summary>
        /// Cancels a pending IPT attempt by posting the ordinary gate disconnect for the shared
        /// gate name.
        /// </summary>
        public void StopAttemptConnectToIPT()
        {
            disconnectFromIPTMaster(CommonData.CommonResources.iptMaster_Gatename);
        }

        /// <summary>
        /// Starts a LAN connection to the endpoint stored in CommonResources. The SSL flag is read
        /// from MUC.ConParam, which SetConnectionProperties sets.
        /// </summary>
        public void ConnectToLAN()
        {
            this.ConnectionType = CommonData.eConnectionSource.LAN;

            this.labelServerId.Text = MUC.ServerID;
            this.labelUsername.Text = MUC.Username;
            this.labelPassword.Text = FormMSCfg.PLACEHOLDER_PASSWORD;
            this.addLanguageItem("DE", this.labelStatus, this.labelStatus.Name, "Verbinde...", null);
            this.addLanguageItem("EN", this.labelStatus, this.labelStatus.Name, "Connecting...", null);
            this.switchToLanguage(FormMSCfg.CurrentLanguageID);

            connectToLANServer(CommonData.CommonResources.tcpServerIP,
                               CommonData.CommonResources.tcpServerPort,
                               MUC.ConParam.TCP_SSL);
        }

        /// <summary>
        /// Cancels a pending LAN attempt with the same TCP disconnect the connected state uses.
        /// </summary>
        public void StopAttemptConnectToLAN()
        {
            disconnectFromTCPServer(CommonData.CommonResources.tcpServerIP, CommonData.CommonResources.tcpServerPort);
        }

        /// <summary>
        /// Starts a modem connection with the serial settings passed in. It records the type and
        /// shows the connecting text before posting.
        /// </summary>
        public void ConnectToMODEM(string comPort, int baudRate, int dataBits,
                                        System.IO.Ports.Parity parity,
                                        System.IO.Ports.StopBits stopbits,
                                        System.IO.Ports.Handshake flowcontrol,
                                        string dialNumber)
        {
            this.ConnectionType = CommonData.eConnectionSource.MODEM;

            this.labelServerId.Text = MUC.ServerID;
            this.labelUsername.Text = MUC.Username;
            this.labelPassword.Text = FormMSCfg.PLACEHOLDER_PASSWORD;
            this.addLanguageItem("DE", this.labelStatus, this.labelStatus.Name, "Verbinde...", null);
            this.addLanguageItem("EN", this.labelStatus, this.labelStatus.Name, "Connecting...", null);
            this.switchToLanguage(FormMSCfg.CurrentLanguageID);

            connectToMODEM(comPort, baudRate, dataBits, parity, stopbits, flowcontrol, dialNumber);
        }

        /// <summary>
        /// Uses the COM port given by the caller. DisonnectFromMODEM and the disconnect handlers
        /// use CommonResources.modemComPort instead.
        /// </summary>
        public void StopAttemptConnectToMODEM(string comPort)
        {
            disconnectFromMODEM(comPort);
        }

        public void DisonnectFromMODEM()
        {
            disconnectFromMODEM(CommonData.CommonResources.modemComPort);
        }

        public void DisconnectFromIPT()
        {
            disconnectFromIPTMaster(CommonData.CommonResources.iptMaster_Gatename);
        }

        public void DisconnectFromTCP()
        {
            disconnectFromTCPServer(CommonData.CommonResources.tcpServerIP, CommonData.CommonResources.tcpServerPort);
        }

        /// <summary>
        /// Asks the controller to prepare a UDP broadcast. No data is sent by this call.
        /// </summary>
        public void Broadcast_UDP_Init()
        {
            Msg msg = new Msg(eCommandID.CtrlCmd_UDP_Broadcast_Init);
            msg.SourceAddr = Address;
            MsgCtrl.PostMsg(msg, MUCCtrl.Address);
        }

        /// <summary>
        /// Converts the XML root element into a binary SML block stored in msg.dataBlock, then
        /// posts the message with the given delay. The NOID list produced by the conversion is
        /// discarded. There is no try block, so a null document or a conversion error reaches the
        /// caller.
        /// </summary>
        public void Broadcast_UDP_SendData(System.Xml.XmlDocument doc, int delay)
        {
            Msg msg = new Msg(eCommandID.CtrlCmd_UDP_Broadcast_SendData);
            msg.SourceAddr = Address;

            SMLInteropt.SML SMLXMLLib = new SMLInteropt.SML();
            ArrayList NOIDList = null;
            SMLXMLLib.XMLToSML(doc.DocumentElement, out msg.dataBlock, out NOIDList);

            MsgCtrl.PostMsg(msg, MUCCtrl.Address, delay);
        }

        /// <summary>
        /// Posts the stop command for the UDP broadcast started by Broadcast_UDP_Init.
        /// </summary>
        public void StopSML_Broadcast()
        {
            Msg msg = new Msg(eCommandID.CtrlCmd_UDP_Broadcast_Stop);
            msg.SourceAddr = Address;
            MsgCtrl.PostMsg(msg, MUCCtrl.Address);
        }

		/**
			Call IPTMaster gate to get to a client
		
			@param string iptMaster_Gatename is the name of this gate at the iptmaster
			@param string ServerID is the ipt serverid of the target
			@param string TargetCallingID is the calling id of the target
		*/
		public void IPTClientCall( string iptMaster_Gatename,
                                    string ServerID,
                                    string TargetCallingID)
		{
            // ServerID fills the client-name slot and TargetCallingID the call-id slot. If any of
            // the three is empty, nothing is posted.
            connectToIPTClient(iptMaster_Gatename, ServerID, TargetCallingID);
		}

		/**
			Change page by menu entry
		*/
		private void dCGPRSToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Hides the current tree before switching, so only the newly chosen tree stays
			// visible.
			CurrentActiveTree.Visible = false;
			
			CurrentActiveTree = treeView_DC;

			// The DC tree's menu nodes are added and expanded only while the tree reports itself
			// uninitialised. Later clicks just show it again.
			if(treeView_DC.Initialized == false)
			{
                pluginHandler.AddMenuTopNode(treeView_DC.getMenuTopNode(false), treeView_DC, ListOfFunctions);

                // expand all nodes
                treeView_DC.ExpandNodes();
			}
			
			treeView_DC.Visible = true;
			treeView_DC.BringToFront();
			treeView_DC.Refresh();
		}

		/**
			Change page by menu entry
		*/
		private void dCDSLToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Hides the current tree, then shows the DC DSL tree and expands its first two top
			// nodes on every click. No menu nodes are added here.
			CurrentActiveTree.Visible = false;
			
			CurrentActiveTree = treeView_DC_DSL;
			treeView_DC_DSL.Visible = true;
			treeView_DC_DSL.ExpandNode(0);
            treeView_DC_DSL.ExpandNode(1);
			treeView_DC_DSL.BringToFront();
			treeView_DC_DSL.Refresh();
		}
		/**
			Change page by menu entry
		*/
		private void gPRSToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same switch as above, for the GPRS tree.
			CurrentActiveTree.Visible = false;
			
			CurrentActiveTree = treeView_GPRS;
			treeView_GPRS.Visible = true;
			treeView_GPRS.ExpandNode(0);
            treeView_GPRS.ExpandNode(1);
			treeView_GPRS.BringToFront();
			treeView_GPRS.Refresh();
		}
		/**
			Change page by menu entry
		*/
		private void gPRSDSLToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same switch as above, for the GPRS DSL tree.
			CurrentActiveTree.Visible = false;
			
			CurrentActiveTree = treeView_GPRS_DSL;
			treeView_GPRS_DSL.Visible = true;
			treeView_GPRS_DSL.ExpandNode(0);
            treeView_GPRS_DSL.ExpandNode(1);
			treeView_GPRS_DSL.BringToFront();
			treeView_GPRS_DSL.Refresh();
		}
		/**
			Change page by menu entry
		*/
		private void lANDSLToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same switch as above, for the LAN DSL tree.
			CurrentActiveTree.Visible = false;
			
			CurrentActiveTree = treeView_DSL;
			treeView_DSL.Visible = true;
			treeView_DSL.ExpandNode(0);
            treeView_DSL.ExpandNode(1);
			treeView_DSL.BringToFront();
			treeView_DSL.Refresh();
		}
		/**
			Change page by menu entry
		*/
		private void pLCToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same switch as above, for the PLC tree.
			CurrentActiveTree.Visible = false;
			
			CurrentActiveTree = treeView_PLC;
			treeView_PLC.Visible = true;
			treeView_PLC.ExpandNode(0);
            treeView_PLC.ExpandNode(1);
			treeView_PLC.BringToFront();
			treeView_PLC.Refresh();
		}

		private void checkUpdatetoolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Opens the about box as a modal dialog; the handler returns when it is closed.
			AboutBox aboutBox_Check = new AboutBox();
			aboutBox_Check.ShowDialog();	
		}

        /// <summary>
        /// Switch to the basic tree view
        /// </summary>
        /// <param name="sender"> not used</param>
        /// <param name="e"> not used</param>
        private void basicToolStripMenuItem_Click(object sender, EventArgs e)
		{
            // Holding lockObj_treeviewMode keeps this switch from running alongside other code
            // that takes the same lock. Only StandardTree is hidden here; any other tree that was
            // current keeps its Visible flag and ends up behind the basic tree.
            lock (lockObj_treeviewMode)
            {
                PreviousActiveTree = StandardTree;
                PreviousActiveTree.Visible = false;

                CurrentActiveTree = treeView_Basic;

                // The menu is rebuilt when the device type has changed since the last build, or
                // when the tree was never initialised. For example, with Previous A and current B,
                // the menu is rebuilt and Previous becomes B. A later click with B on an
                // initialised tree skips the rebuild.
                if ((MUC.DeviceType != MUC.DeviceType_Previous) ||
                    !CurrentActiveTree.Initialized)
                {
                    MUC.DeviceType_Previous = MUC.DeviceType;
                    pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(false), CurrentActiveTree, ListOfFunctions);

                    // expand all nodes
                    CurrentActiveTree.ExpandNodes();
                }

                // remove possible selections
                CurrentActiveTree.clearListviewItems();
                CurrentActiveTree.clearSelectedListview();
                CurrentActiveTree.clearSelectedTreeview();

                // Expands again on every call, including right after a rebuild.
                CurrentActiveTree.ExpandNodes();

                CurrentActiveTree.Visible = true;
                CurrentActiveTree.BringToFront();
                CurrentActiveTree.Refresh();
            }
        }

        private void standardToolStripMenuItem_Click(object sender, EventArgs e)
		{
            // Uses the same lock as the basic switch. It hides whichever tree is current, then
            // makes StandardTree current with cleared list items and selections.
            lock (lockObj_treeviewMode)
            {
                CurrentActiveTree.Visible = false;

                CurrentActiveTree = StandardTree;

                // remove possible selections
                CurrentActiveTree.clearListviewItems();
                CurrentActiveTree.clearSelectedListview();
                CurrentActiveTree.clearSelectedTreeview();

                CurrentActiveTree.ExpandNodes();

                CurrentActiveTree.Visible = true;
                CurrentActiveTree.BringToFront();
                CurrentActiveTree.Refresh();
            }
        }

        /// <summary>
        /// The four paint handlers share one border routine and colour. Passing sender makes the
        /// border go on the control that raised the event.
        /// </summary>
        private void panelTreeView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.paintPanelBordercolor(PANEL_BORDER_COLOR, sender, e);
        }

        private void panelCtrlItems_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.paintPanelBordercolor(PANEL_BORDER_COLOR, sender, e);
        }

        private void panelStatus_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.paintPanelBordercolor(PANEL_BORDER_COLOR, sender, e);
        }

        private void dataGridViewJobs_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.paintPanelBordercolor(PANEL_BORDER_COLOR, sender, e);
        }

        /// <summary>
        /// Back, next and current-page navigation act on CurrentScreeningWizard. The current-wizard
        /// button acts on CurrentWizard.
        /// </summary>
        private void buttonGoBack_Click(object sender, System.EventArgs e)
        {
            changeToPrev(CurrentScreeningWizard);
        }

        private void buttonGoNext_Click(object sender, System.EventArgs e)
        {
            changeToNext(CurrentScreeningWizard);
        }

        private void buttonGoCurrentW_Click(object sender, System.EventArgs e)
        {    
            changeToCurrentWizard(CurrentWizard);
        }

        private void buttonGoCurrent_Click(object sender, System.EventArgs e)
        {    
            changeToCurrentPage(CurrentScreeningWizard);
        }

        /// <summary>
        /// Switches the global language to a fixed code; button1_Click_1 below does the same for
        /// English.
        /// </summary>
        private void buttonChangeLangid_Click(object sender, System.EventArgs e)
        {
		    CommonData.Languages.SwitchGlobalLanguage("DE");		 
        }

        private void button1_Click_1(object sender, System.EventArgs e)
        {
		    CommonData.Languages.SwitchGlobalLanguage("EN");
        }

		/// <summary>
		/// Shows the Verbindung window and posts GUIEvt_ConnectionOpened to the "GUI_CONNECT"
		/// address. If Verbindung is null, nothing happens.
		/// </summary>
		private void verbindungToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if(Verbindung != null)
			{
				this.Verbindung.Show();
				this.Verbindung.BringToFront();
				this.Verbindung.Refresh();

				CommonData.Msg msg = new CommonData.Msg(CommonData.eCommandID.GUIEvt_ConnectionOpened);
				msg.SourceAddr = this.Address;
                MsgCtrl.PostMsg(msg, "GUI_CONNECT");
			}
		}

		private void einstellungenToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Init receives 0 and this form. The dialog is modal with this form as owner, and
			// Verbindung is refreshed only when the dialog returns OK.
			Settings SettingsWindow = new Settings();
			SettingsWindow.Init(0, this);
			DialogResult res = SettingsWindow.ShowDialog(this);
			if(res == DialogResult.OK)
			{
				if(Verbindung != null)
					Verbindung.Refresh();
			}
		}

		private void schliessenToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void toolStripMenuItem12_Click(object sender, System.EventArgs e)
		{
            // This menu item is shown only after SetConnectionStatusOnConnect has marked a link as
            // up.
            disconnect();
		}

        /// <summary>
        /// Posts the disconnect command for the current ConnectionType; OFFLINE and any other value
        /// post nothing. The flag and the icons change in SetConnectionStatusOnDisconnect, not
        /// here.
        /// </summary>
        private void disconnect()
        {
            switch (ConnectionType)
            {
                case CommonData.eConnectionSource.IPT:
                {
                    disconnectFromIPTMaster(CommonData.CommonResources.iptMaster_Gatename);
                    break;
                }
                case CommonData.eConnectionSource.LAN:
                {
                    disconnectFromTCPServer(CommonData.CommonResources.tcpServerIP, CommonData.CommonResources.tcpServerPort);
                    break;
                }
                case CommonData.eConnectionSource.MODEM:
                {
                    disconnectFromMODEM(CommonData.CommonResources.modemComPort);
                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as disconnect, but guarded by Device_Connected, so a click does nothing
        /// while the device counts as disconnected.
        /// </summary>
        private void pictureBoxConnected_Click(object sender, System.EventArgs e)
        {
            if (CommonData.CommonResources.Device_Connected == true)
            {
                switch (ConnectionType)
                {
                    case CommonData.eConnectionSource.IPT:
                    {
                        disconnectFromIPTMaster(CommonData.CommonResources.iptMaster_Gatename);
                        break;
                    }
                    case CommonData.eConnectionSource.LAN:
                    {
                        disconnectFromTCPServer(CommonData.CommonResources.tcpServerIP, CommonData.CommonResources.tcpServerPort);
                        break;
                    }
                    case CommonData.eConnectionSource.MODEM:
                    {
                        disconnectFromMODEM(CommonData.CommonResources.modemComPort);
                        break;
                    }
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of the connect menu handler, but guarded by Device_Connected being false. It
        /// opens Verbindung and posts GUIEvt_ConnectionOpened only while no device counts as
        /// connected.
        /// </summary>
        private void pictureBoxDisconnected_Click(object sender, System.EventArgs e)
        {
            if (CommonData.CommonResources.Device_Connected == false)
            {
                if (this.Verbindung != null)
                {
                    this.Verbindung.Show();
                    this.Verbindung.BringToFront();
                    this.Verbindung.Refresh();

                    CommonData.Msg msg = new CommonData.Msg(CommonData.eCommandID.GUIEvt_ConnectionOpened);
                    msg.SourceAddr = this.Address;
                    MsgCtrl.PostMsg(msg, "GUI_CONNECT");
                }
            }
        }

        #endregion
    }
}
