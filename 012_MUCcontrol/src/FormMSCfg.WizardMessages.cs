/*
 * Keeps the form's texts in two or more languages, and carries messages from the wizard and the
 * controller onto the UI thread, where they are handled by command id. OnWizardToGUI and
 * OnCtrlToGUI wrap the incoming message. They call the matching dispatcher directly, or through
 * Invoke from another thread, and then set the message's eventHandle so a waiting sender can go
 * on. The wizard dispatcher keeps deviceJobs, keyed by job Id, in step with the job grid. A new
 * job for the same page or wizard takes over the old job's grid row, and the old job is
 * unsubscribed and removed. The job is then stamped with the device credentials and posted to
 * MUCCtrl.Address. For CMD_MCC_MGUI_SetDevice, the device type and firmware choose the function
 * tree, DE and EN status texts are stored with addLanguageItem, and switchToLanguage applies them.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using CommonData;
using MUCcontrol_DeviceHandler;
using MUCcontrol.Remoting.MsgNodeHandler;
using MUC_Cfg_ResponseParser;
using DeviceJob = MUCcontrol_DeviceHandler.DeviceJob;
using MsgJob = MUCcontrol_DeviceHandler.MsgJob;

namespace MUCcontrol
{
    public partial class FormMSCfg : Form
    {
        /* SMARTY: Referenzfunktion
         * 
         * Referenziert alle wichtigen Komponenten auf
         * Konfigurationsparameter und setzt die
         * Sprache global.
         */

        private void delRefONSetGlobalLanguage(System.Globalization.CultureInfo cultureInfo)
        {
            // A new, empty list is handed to the refresh on every call.
            ArrayList alExceptions = new ArrayList();

            // The UI culture is set on the calling thread before the refresh, so resource lookups
            // made during the refresh on this thread use the new culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
            CommonResources.refreshComponentLanguages(this, topLevelControls, alExceptions);
        }

        /// <summary>
        /// Language collections are created on first use. The first item for an unknown language id
        /// creates the collection and registers it under that id, and later items for the same id
        /// go into the existing collection.
        /// </summary>
        private void addLanguageItem(String lanId, Object guiObj, String guiObjId, String text, Object color)
        {
            LanguageCollection languageCollection = null;

            // The lookup comes first, so Add only runs for a language id that is not registered
            // yet.
            if (!(LanguageCollectionList.TryGetValue(lanId, out languageCollection)))
            {
                languageCollection = new LanguageCollection();
                languageCollection.addLanguageItem(guiObjId, guiObj, text, color);
                LanguageCollectionList.Add(lanId, languageCollection);
            }
            else
            {
                languageCollection.addLanguageItem(guiObjId, guiObj, text, color);
            }
        }

        /// <summary>
        /// Returns null when no collection exists for the language id; otherwise it returns
        /// whatever the collection holds for the GUI object id.
        /// </summary>
        private LanguageItem getLanguageItem(String lanId, String guiObjId)
        {
            LanguageCollection languageCollection = null;
            LanguageItem languageItem = null;

            if (LanguageCollectionList.TryGetValue(lanId, out languageCollection))
            {
                languageItem = languageCollection.getLanguageItem(guiObjId);
            }

            return (languageItem);
        }

        /// <summary>
        /// Stores the language id, refreshes each device job's grid entry, then copies the stored
        /// text for this id onto the form title, two column headers and labelStatus. A control with
        /// no stored item keeps its current text. Example: after SetDevice has stored DE and EN
        /// status texts, switchToLanguage("EN") sets labelStatus to the English text, such as "PLC
        /// device reached by TCP/IP".
        /// </summary>
        public void switchToLanguage(String lanId)
        {
            LanguageItem languageItem = null;
           
            // Set before the grid rows are refreshed, so updateDataGridView runs after the new id
            // is stored.
            CurrentLanguageID = lanId;

            // update dataGridView
            foreach (DeviceJob deviceJob in deviceJobs.Values) {
                updateDataGridView(deviceJob);
            }

            // The form's own Name is the key for its title text.
            languageItem = getLanguageItem(lanId, this.Name);
            if (languageItem != null)
            {
                this.Text = languageItem.text;
            }

            languageItem = getLanguageItem(lanId, dgvProgressCol.Name);
            if (languageItem != null)
            {
                dgvProgressCol.HeaderText = languageItem.text;
            }
            languageItem = getLanguageItem(lanId, dgvTimeoutCol.Name);
            if (languageItem != null)
            {
                dgvTimeoutCol.HeaderText = languageItem.text;
            }
            languageItem = getLanguageItem(lanId, labelStatus.Name);
            if (languageItem != null)
            {
                labelStatus.Text = languageItem.text;
            }
        }

        /* SMARTY: WizardToGUI
         * 
         * eliminiert die Threading-Probleme (misslungende oder mehrfache Aufrufe)
         * über die üblichen Dialogwege zwischen Dialogfenster und dem Controller
         */
        private void OnWizardToGUI(CommonData.Msg ucMsg)
        {
            // Any exception in wrapping or dispatching is swallowed, including one thrown by
            // Invoke when the form's handle cannot be used. Execution then still reaches the
            // eventHandle step below.
            try
            {
                MethodeArgumentObj_WizardToGUI methodeArgumentObj_WizardToGUI = new MethodeArgumentObj_WizardToGUI();
                methodeArgumentObj_WizardToGUI.ucMsg = ucMsg;

                // InvokeRequired is true when the caller runs on a thread other than the one that
                // created the form's handle. Invoke then blocks the caller until the dispatcher
                // has finished on the UI thread.
                if (InvokeRequired)
                {
                    InvokerDelegate_WizardToGUI WizardToGUI_Dispatcher =
                        new InvokerDelegate_WizardToGUI(OnWizardToGUI_MsgDispatcher);
                    Invoke(WizardToGUI_Dispatcher, new object[] { methodeArgumentObj_WizardToGUI });
                }
                else
                {
                    OnWizardToGUI_MsgDispatcher(methodeArgumentObj_WizardToGUI);
                }
            }
            catch
            {
            }

            // Runs after the dispatch whether or not it threw, so a thread waiting on the handle
            // is released in both cases.
            if (ucMsg != null)
            {
                if (ucMsg.eventHandle != null)
                {
                    ucMsg.eventHandle.Set();
                }
            }
        }

        /// <summary>
        /// Accepts either the wrapper built by OnWizardToGUI or a bare Msg, which is how the
        /// AddDeviceJob_DSL case feeds its new message back in. With any other argument ucMsg stays
        /// null, and nothing is dispatched or signalled.
        /// </summary>
        private void OnWizardToGUI_MsgDispatcher(Object obj)
        {
            CommonData.Msg ucMsg = null;

            if (obj is MethodeArgumentObj_WizardToGUI)
            {
                MethodeArgumentObj_WizardToGUI methodeArgumentObj_WizardToGUI = (MethodeArgumentObj_WizardToGUI)obj;
                ucMsg = methodeArgumentObj_WizardToGUI.ucMsg;
            }
            else if (obj is CommonData.Msg)
            {
                ucMsg = (CommonData.Msg)obj;
            }

            try
            {
                if (ucMsg != null)
                {
                    switch (ucMsg.CommandID)
                    {
                        // ARC messages are forwarded unchanged.
                        case eCommandID.CMD_ARC_CMD_InsertARCMsg:
                            {
                                MsgCtrl.PostMsg(ucMsg, MUCCtrl.Address);
                            }
                            break;
                        // These three commands hand over a grid row. Each job in deviceJobs with
                        // the same non-null PageReference gives its GridReference and GridId to
                        // the new job, is unsubscribed, and is removed. If several match, the last
                        // one processed wins. Unlike the AddDeviceJob branch, this branch does not
                        // add the new job to deviceJobs.
                        case eCommandID.CMD_MCC_MGUI_InsertDeviceJob:
                        case eCommandID.CMD_MCC_MGUI_ShowWizard:
                        case eCommandID.CMD_MCC_MGUI_InsertDeviceJob_DSL:
                            {
                                // A direct cast: a deviceJob of another type throws, the outer
                                // catch skips the rest, and nothing is posted.
                                DeviceJob currentDeviceJob = (DeviceJob)ucMsg.deviceJob;
                                if (currentDeviceJob != null)
                                {
                                    // Iterating a copy lets entries be removed from deviceJobs
                                    // inside the loop.
                                    foreach (DeviceJob referencedDeviceJob in new List<DeviceJob>(deviceJobs.Values))
                                    {
                                        if (referencedDeviceJob.PageReference != null && referencedDeviceJob.PageReference == currentDeviceJob.PageReference)
                                        {
                                            DeviceJob currentFocusedDeviceJob;
                                            // Looks the job up by Id again, so only an entry still
                                            // present in the dictionary is detached.
                                            if (deviceJobs.TryGetValue(referencedDeviceJob.Id, out currentFocusedDeviceJob))
                                            {
                                                currentDeviceJob.GridReference = currentFocusedDeviceJob.GridReference;
                                                currentDeviceJob.GridId = currentFocusedDeviceJob.GridId;
                                                currentFocusedDeviceJob.GridReference = null;
                                                // Unsubscribing stops the replaced job's updates
                                                // from reaching the grid through OnDeviceJobToGUI.
                                                currentFocusedDeviceJob.delOnDeviceJobToGUI -= new DeviceJob.OnDeviceJobToGUIDelegate(OnDeviceJobToGUI);
                                                deviceJobs.Remove(currentFocusedDeviceJob.Id);
                                            }
                                        }
                                    }

                                    currentDeviceJob.serverId = MUC.ServerID;
                                    currentDeviceJob.username = MUC.Username;
                                    currentDeviceJob.password = MUC.Password;
                                    // Removing before adding leaves exactly one subscription, even
                                    // if this job was already subscribed. Delegates compare equal
                                    // by target and method, so a job dispatched twice is not
                                    // called twice.
                                    currentDeviceJob.delOnDeviceJobToGUI -= new DeviceJob.OnDeviceJobToGUIDelegate(OnDeviceJobToGUI);
                                    currentDeviceJob.delOnDeviceJobToGUI += new DeviceJob.OnDeviceJobToGUIDelegate(OnDeviceJobToGUI);
                                    insertDataGrids(currentDeviceJob, true);

                                    // sData and IP are overwritten with the gate name and server
                                    // IP before posting, so whatever sData the message carried is
                                    // lost.
                                    ucMsg.sData = CommonResources.iptMaster_Gatename;
                                    ucMsg.IP = CommonResources.tcpServerIP;
                                    MsgCtrl.PostMsg(ucMsg, MUCCtrl.Address);
                                }
                            }
                            break;
                        // ARC device jobs get no local grid handling; they are only stamped with
                        // gate name and IP and forwarded.
                        case eCommandID.CMD_MCC_MGUI_InsertDeviceJob_ARC:
                            {
                                ucMsg.sData = CommonResources.iptMaster_Gatename;
                                ucMsg.IP = CommonResources.tcpServerIP;
                                MsgCtrl.PostMsg(ucMsg, MUCCtrl.Address);
                            }
                            break;
                        // These three commands share one path: link the wizard, take over rows,
                        // register the job, subscribe it, show it, post it. The 'as' cast makes a
                        // deviceJob of another type come out null, and then nothing is posted.
                        // Exceptions stop at the inner catch.
                        case eCommandID.CMD_MCC_MGUI_AddDeviceJob:
                        // a file upload's job: the update handler checks the file / sends it
                        case eCommandID.hwCmdIncomming:
                        case eCommandID.hwMsgReqSilenceTimer:
                            {
                                try
                                {
                                    DeviceJob currentDeviceJob = ucMsg.deviceJob as DeviceJob;
                                    if (currentDeviceJob != null)
                                    {
                                        // A wizard from the message is used only when the job has
                                        // none yet, and its functionItemId is copied along with
                                        // it.
                                        if (currentDeviceJob.WizardReference == null)
                                        {
                                            Wizard currentWizard = ucMsg.wizard as Wizard;
                                            if (currentWizard != null)
                                            {
                                                currentDeviceJob.WizardReference = currentWizard;
                                                currentDeviceJob.WizzardFunctionItemId = currentWizard.functionItemId;
                                            }
                                        }
                                        
                                        // Multi-part jobs skip the takeover, so other jobs for the
                                        // same page or wizard stay in deviceJobs.
                                        if (!currentDeviceJob.IsMultiPart)
                                        {
                                            foreach (DeviceJob referencedDeviceJob in new List<DeviceJob>(deviceJobs.Values))
                                            {
                                                // A match is a different job object with the same
                                                // non-null page or the same non-null wizard.
                                                // Example: job A for wizard W holds grid row 5; new
                                                // job B for W receives row 5 and its GridId, and A
                                                // is removed.
                                                if (referencedDeviceJob != currentDeviceJob &&
                                                    ((referencedDeviceJob.PageReference != null && referencedDeviceJob.PageReference == currentDeviceJob.PageReference) ||
                                                    (referencedDeviceJob.WizardReference != null && referencedDeviceJob.WizardReference == currentDeviceJob.WizardReference)))
                                                {
                                                    DeviceJob currentFocusedDeviceJob;
                                                    if (deviceJobs.TryGetValue(referencedDeviceJob.Id, out currentFocusedDeviceJob))
                                                    {
                                                        currentDeviceJob.GridReference = currentFocusedDeviceJob.GridReference;
                                                        currentDeviceJob.GridId = currentFocusedDeviceJob.GridId;
                                                        currentFocusedDeviceJob.GridReference = null;
                                                        currentFocusedDeviceJob.delOnDeviceJobToGUI -= new DeviceJob.OnDeviceJobToGUIDelegate(OnDeviceJobToGUI);
                                                        deviceJobs.Remove(currentFocusedDeviceJob.Id);
                                                    }
                                                }
                                            }
                                        }
                                        DeviceJob currentFocusedDeviceJob2;
                                        // Catches a different object registered under the same Id,
                                        // such as a re-created job. It hands over its row and is
                                        // replaced; if the same object is found, it is left alone.
                                        if (deviceJobs.TryGetValue(currentDeviceJob.Id, out currentFocusedDeviceJob2) && currentFocusedDeviceJob2 != currentDeviceJob)
                                        {
                                            currentDeviceJob.GridReference = currentFocusedDeviceJob2.GridReference;
                                            currentDeviceJob.GridId = currentFocusedDeviceJob2.GridId;
                                            currentFocusedDeviceJob2.GridReference = null;
                                            currentFocusedDeviceJob2.delOnDeviceJobToGUI -= new DeviceJob.OnDeviceJobToGUIDelegate(OnDeviceJobToGUI);
                                            deviceJobs.Remove(currentDeviceJob.Id);
                                        }

                                        // The guard means a job object that is already registered
                                        // is not added a second time.
                                        if (!deviceJobs.ContainsKey(currentDeviceJob.Id)) {
                                            deviceJobs.Add(currentDeviceJob.Id, currentDeviceJob);
                                        }

                                        // Falls back to the page's wizard when neither the message
                                        // nor the job supplied one. A PageReference that is not a
                                        // UCtrlPage throws here, and the inner catch drops the
                                        // message without posting.
                                        if (currentDeviceJob.PageReference != null && currentDeviceJob.WizardReference == null)
                                        {
                                            Wizard currentWizard = ((UCtrlPage)currentDeviceJob.PageReference).getWizardRef();
                                            if (currentWizard != null)
                                            {
                                                currentDeviceJob.WizardReference = currentWizard;
                                            }
                                        }

                                        currentDeviceJob.serverId = MUC.ServerID;
                                        currentDeviceJob.username = MUC.Username;
                                        currentDeviceJob.password = MUC.Password;
                                        currentDeviceJob.delOnDeviceJobToGUI -= new DeviceJob.OnDeviceJobToGUIDelegate(OnDeviceJobToGUI);
                                        currentDeviceJob.delOnDeviceJobToGUI += new DeviceJob.OnDeviceJobToGUIDelegate(OnDeviceJobToGUI);
                                        insertDataGrids(currentDeviceJob, true);

                                        ucMsg.sData = CommonResources.iptMaster_Gatename;
                                        ucMsg.IP = CommonResources.tcpServerIP;
                                        // the controller takes a device job under the device handler's name
                                        if (ucMsg.CommandID == eCommandID.CMD_MCC_MGUI_AddDeviceJob)
                                            ucMsg.CommandID = eCommandID.CMD_MSGS_IN_READ_SML_REQ;
                                        // For AddDeviceJob the command id has already been
                                        // rewritten just above; the two hardware commands are
                                        // posted under their own ids.
                                        MsgCtrl.PostMsg(ucMsg, MUCCtrl.Address);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            break;
                        // Removes the job from the local bookkeeping with RemoveDeviceJob(…,
                        // true), then forwards the message. A deviceJob of another type throws in
                        // the cast, so nothing is removed or posted.
                        case eCommandID.CMD_MCC_MGUI_RemoveDeviceJob:
                            {
                                DeviceJob currentDeviceJob = (DeviceJob)ucMsg.deviceJob;
                                RemoveDeviceJob(currentDeviceJob, true);
                                MsgCtrl.PostMsg(ucMsg, MUCCtrl.Address);
                            }
                            break;
                        // Builds a new AddDeviceJob message that copies the page, source and
                        // sData. It attaches a DeviceJob whose Id is the page id followed by
                        // sData, holding one MsgJob, and runs it through this dispatcher. Example:
                        // pageID "P1" and sData "X" give job Id "P1X". The original DSL message
                        // itself is not posted.
                        case eCommandID.CMD_MCC_MGUI_AddDeviceJob_DSL:
                            {
                                CommonData.Msg additionalMsg = new CommonData.Msg(eCommandID.CMD_MCC_MGUI_AddDeviceJob);
                                additionalMsg.userCtrlPage = ucMsg.userCtrlPage;
                                additionalMsg.source = ucMsg.source;
                                additionalMsg.sData = ucMsg.sData;
                                String sDataAddition = additionalMsg.sData;
                                // A null or non-UCtrlPage userCtrlPage throws here, and the outer
                                // catch ends the case.
                                String pageId = ((UCtrlPage)additionalMsg.userCtrlPage).pageID;
                                DeviceJob additionalJob = new DeviceJob(pageId + sDataAddition, sDataAddition, additionalMsg.userCtrlPage);
                                additionalJob.RootMsgReference = additionalMsg;
                                MsgJob additionalMsgJob = new MsgJob(CommonData.CommonResources.GenerateId(6), additionalMsg.userCtrlPage, null);
                                additionalMsgJob.ReadSource = additionalMsg.source;
                                additionalJob.addMsgJob(additionalMsgJob);
                                additionalMsg.deviceJob = additionalJob;

                                // A direct, synchronous call on the current thread, without
                                // Invoke; the AddDeviceJob branch rewrites and posts the new
                                // message.
                                OnWizardToGUI_MsgDispatcher(additionalMsg);
                            }
                            break;
                        // Shows the server id and username, shows a placeholder instead of the
                        // password, and maps the last connection variant to display text. A
                        // variant not listed leaves verbindungsart null, and the text then omits
                        // the connection part. Example: "LAN" gives "PLC Gerät per TCP/IP
                        // erreicht"; null gives "PLC Gerät erreicht".
                        case eCommandID.CMD_MCC_MGUI_SetDevice:
                            Color labelStatusColor = Color.Black;
                            labelServerId.Text = MUC.ServerID;
                            labelUsername.Text = MUC.Username;
                            labelPassword.Text = PLACEHOLDER_PASSWORD;
                            String verbindungsart = null;
                            switch (CommonResources.LastConnectionVariant)
                            {
                                case "IPT":
                                    verbindungsart = "IPT";
                                    break;
                                case "LAN":
                                    verbindungsart = "TCP/IP";
                                    break;
                                case "MODEM":
                                    verbindungsart = "Modem";
                                    break;
                                case "Offline":
                                    verbindungsart = "Offline";
                                    break;
                            }
                            bool configurationStarted = false;
                            
                            // Each recognised device type rebuilds the function list and hides the
                            // current tree. It makes the chosen tree both CurrentActiveTree and
                            // StandardTree, registers its menu top node with the plugin handler,
                            // shows it, expands nodes 0 and 1, and checks licences. The old tree
                            // must be hidden before CurrentActiveTree is reassigned, or it would
                            // stay visible.
                            switch (MUC.DeviceType)
                            {
                                case eDeviceType.ORIGA_DC_DEVICE:
                                    CreateStdListOfFunctions();

                                    CurrentActiveTree.Visible = false;
                                    // A negative CompareVersion result against "2.200" selects
                                    // treeView_DC; any other result selects treeView_DC_DSL with
                                    // the GPRS/DSL texts.
                                    if (CommonResources.CompareVersion(MUC.CurrentFirmware, "2.200") < 0)
                                    {
                                        addLanguageItem("DE", labelStatus, labelStatus.Name, "DC GPRS Gerät" + (verbindungsart != null ? (" per " + verbindungsart + " ") : " ") + "erreicht", labelStatusColor);
                                        addLanguageItem("EN", labelStatus, labelStatus.Name, "DC GPRS device reached" + (verbindungsart != null ? (" by " + verbindungsart) : ""), labelStatusColor);

                                        CurrentActiveTree = treeView_DC;
                                        StandardTree = treeView_DC;
                                        pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);
                                        CurrentActiveTree.Visible = true;
                                        CurrentActiveTree.ExpandNode(0);
                                        CurrentActiveTree.ExpandNode(1);
                                        CurrentActiveTree.checkNodesLic();
                                    }
                                    else
                                    {
                                        addLanguageItem("DE", labelStatus, labelStatus.Name, "DC GPRS/DSL Gerät" + (verbindungsart != null ? (" per " + verbindungsart + " ") : " ") + "erreicht", labelStatusColor);
                                        addLanguageItem("EN", labelStatus, labelStatus.Name, "DC GPRS/DSL dev. reached" + (verbindungsart != null ? (" by " + verbindungsart) : ""), labelStatusColor);

                                        CurrentActiveTree = treeView_DC_DSL;
                                        StandardTree = treeView_DC_DSL;
                                        pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);
                                        CurrentActiveTree.Visible = true;
                                        CurrentActiveTree.ExpandNode(0);
                                        CurrentActiveTree.ExpandNode(1);
                                        CurrentActiveTree.checkNodesLic();
                                    }

                                    configurationStarted = true;
                                    // Applies the status texts just stored to labelStatus and the
                                    // other translated controls.
                                    switchToLanguage(CurrentLanguageID);
                                    break;
                                case eDeviceType.ORIGA_GPRS_DEVICE:
                                case eDeviceType.ORIGA_DSL_ETHERNET_GPRS:
                                    CreateStdListOfFunctions();

                                    CurrentActiveTree.Visible = false;
                                    // Same firmware split as the DC branch: a negative result
                                    // selects treeView_GPRS, otherwise treeView_GPRS_DSL.
                                    if (CommonResources.CompareVersion(MUC.CurrentFirmware, "2.200") < 0)
                                    {
                                        addLanguageItem("DE", labelStatus, labelStatus.Name, "GPRS Gerät" + (verbindungsart !=null ? (" per " + verbindungsart + " ") : " ") + "erreicht", labelStatusColor);
                                        addLanguageItem("EN", labelStatus, labelStatus.Name, "GPRS device reached" + (verbindungsart != null ? (" by " + verbindungsart) : ""), labelStatusColor);

                                        CurrentActiveTree = treeView_GPRS;
                                        StandardTree = treeView_GPRS;
                                        pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);
                                        CurrentActiveTree.Visible = true;
                                        CurrentActiveTree.ExpandNode(0);
                                        CurrentActiveTree.ExpandNode(1);
                                        CurrentActiveTree.checkNodesLic();
                                    }
                                    else
                                    {
                                        addLanguageItem("DE", labelStatus, labelStatus.Name, "DSL Gerät" + (verbindungsart != null ? (" per " + verbindungsart + " ") : " ") + "erreicht", labelStatusColor);
                                        addLanguageItem("EN", labelStatus, labelStatus.Name, "DSL device reached" + (verbindungsart != null ? (" by " + verbindungsart) : ""), labelStatusColor);

                                        CurrentActiveTree = treeView_GPRS_DSL;
                                        StandardTree = treeView_GPRS_DSL;
                                        pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);
                                        CurrentActiveTree.Visible = true;
                                        CurrentActiveTree.ExpandNode(0);
                                        CurrentActiveTree.ExpandNode(1);
                                        CurrentActiveTree.checkNodesLic();
                                    }

                                    configurationStarted = true;
                                    switchToLanguage(CurrentLanguageID);
                                    break;
                                // LAN/DSL devices have a single tree, with no firmware split.
                                case eDeviceType.ORIGA_DSL_ETHERNET:
                                    CreateStdListOfFunctions();

                                    addLanguageItem("DE", labelStatus, labelStatus.Name, "LAN/DSL Gerät" + (verbindungsart != null ? (" per " + verbindungsart + " ") : " ") + "erreicht", labelStatusColor);
                                    addLanguageItem("EN", labelStatus, labelStatus.Name, "LAN/DSL device reached" + (verbindungsart != null ? (" by " + verbindungsart) : ""), labelStatusColor);

                                    CurrentActiveTree.Visible = false;

                                    CurrentActiveTree = treeView_DSL;
                                    StandardTree = treeView_DSL;
                                    pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);
                                    CurrentActiveTree.Visible = true;
                                    CurrentActiveTree.ExpandNode(0);
                                    CurrentActiveTree.ExpandNode(1);
                                    CurrentActiveTree.checkNodesLic();

                                    configurationStarted = true;
                                    switchToLanguage(CurrentLanguageID);
                                    break;
                                // Both PLC variants share treeView_PLC and the same status text.
                                case eDeviceType.ORIGA_PLC_ETHERNET:
                                case eDeviceType.ORIGA_PLC_POTS:
                                    CreateStdListOfFunctions();

                                    addLanguageItem("DE", labelStatus, labelStatus.Name, "PLC Gerät" + (verbindungsart != null ? (" per " + verbindungsart + " ") : " ") + "erreicht", labelStatusColor);
                                    addLanguageItem("EN", labelStatus, labelStatus.Name, "PLC device reached" + (verbindungsart != null ? (" by " + verbindungsart) : ""), labelStatusColor);

                                    CurrentActiveTree.Visible = false;

                                    CurrentActiveTree = treeView_PLC;
                                    StandardTree = treeView_PLC;
                                    pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);
                                    CurrentActiveTree.Visible = true;
                                    CurrentActiveTree.ExpandNode(0);
                                    CurrentActiveTree.ExpandNode(1);
                                    CurrentActiveTree.checkNodesLic();

                                    configurationStarted = true;
                                    switchToLanguage(CurrentLanguageID);
                                    break;
                                // Unknown types keep the tree that is already active, without
                                // hiding it first. configurationStarted stays false, so no
                                // connected notice is sent.
                                case eDeviceType.UNKNOWN_DEVICE:
                                default:
                                    CreateStdListOfFunctions();
                                    
                                    pluginHandler.AddMenuTopNode(CurrentActiveTree.getMenuTopNode(true), CurrentActiveTree, ListOfFunctions);
                                    CurrentActiveTree.Visible = true;
                                    CurrentActiveTree.ExpandNode(0);
                                    CurrentActiveTree.ExpandNode(1);
                                    CurrentActiveTree.checkNodesLic();

                                    addLanguageItem("DE", labelStatus, labelStatus.Name, "Gerät unbekannt", labelStatusColor);
                                    addLanguageItem("EN", labelStatus, labelStatus.Name, "Device unknown", labelStatusColor);

                                    switchToLanguage(CurrentLanguageID);
                                    break;
                            }
                            
                            // Runs for every device type once the tree is in place.
                            cancelDJAll(false);

                            CurrentActiveTree.BringToFront();
                            CurrentActiveTree.Refresh();
                            Refresh();

                            // Only a recognised device sends OWCmd_Connected, carrying MUC, to the
                            // ARC controller, and notifies Verbindung when one is set.
                            if (configurationStarted)
                            {
                                ARCMsg connectedMsg = new ARCMsg(eARCCommandID.OWCmd_Connected);
                                connectedMsg.obj = MUC;

                                SendARCMsgToARCCtrl(connectedMsg);
                                if (Verbindung != null)
                                {
                                    Verbindung.OnDevConnnected(MUC);
                                }
                            }
                            break;
                        // The four flags and two strings set the enabled state, visibility and
                        // caption of the back and next buttons, in that order.
                        case eCommandID.CMD_MCC_MGUI_NavigationChange:
                            {
                                buttonGoBack.Enabled = ucMsg.bData1;
                                buttonGoNext.Enabled = ucMsg.bData2;
                                buttonGoBack.Visible = ucMsg.bData3;
                                buttonGoNext.Visible = ucMsg.bData4;
                                buttonGoBack.Text = ucMsg.sData1;
                                buttonGoNext.Text = ucMsg.sData2;
                            }
                            break;
                        // Disconnects by the current connection type, and only while
                        // CommonResources.Device_Connected is true; any other connection type does
                        // nothing.
                        case eCommandID.CMD_MCC_MCtrl_CloseTCP:
                            {
                                switch (ConnectionType)
                                {
                                    case eConnectionSource.LAN: 
                                        if (CommonResources.Device_Connected) {
                                            DisconnectFromTCP();
                                        }
                                        break;
                                    case eConnectionSource.IPT: 
                                        if (CommonResources.Device_Connected) {
                                            DisconnectFromIPT();
                                        }
                                        break;
                                    case eConnectionSource.MODEM: 
                                        if (CommonResources.Device_Connected) {
                                            disconnectFromMODEM(CommonResources.modemComPort);
                                        }
                                        break;
                                }
                            }
                            break;
                        // The wizard comes from ucMsg.obj. A failed cast or any error in
                        // showWizard is swallowed.
                        case eCommandID.CMD_MCC_MGUI_OpenNearestWizard:
                            {
                                try
                                {
                                    Wizard wz = (Wizard)ucMsg.obj;
                                    showWizard(wz, true);
                                }
                                catch
                                { }
                                break;
                            }
                        // Errors from the cast or from changeAdjustingPanel are swallowed here, so
                        // they never reach the outer catch.
                        case eCommandID.CMD_MCC_MGUI_ChangeAjustingPanel:
                            {
                                try
                                {
                                    UCtrlPage cUCtrlPage = (UCtrlPage)ucMsg.userCtrlPage;
                                    if (cUCtrlPage != null)
                                    {
                                        changeAdjustingPanel(cUCtrlPage);
                                    }
                                }
                                catch
                                {
                                }
                                break;
                            }
                        // Refreshes only when the message's page is the page currently shown.
                        case eCommandID.CMD_MCC_MGUI_RefreshDialog:
                            {
                                UCtrlPage refreshUCtrlPage = (UCtrlPage)ucMsg.userCtrlPage;
                                if (refreshUCtrlPage != null && CurrentUCtrlPage == refreshUCtrlPage)
                                {
                                    SetRefreshOnUCtrlStatus(refreshUCtrlPage.Status, refreshUCtrlPage);                                
                                }
                                break;
                            }
                        // The next-step wizard is read from ucMsg.wizard, and a null wizard leaves
                        // the case.
                        case eCommandID.CMD_MCC_MGUI_ChangeWizardToNext:
                            {
                                Wizard wizard = (Wizard)ucMsg.wizard;
                                if (wizard == null)
                                {
                                    break;
                                }
                                changeToNext(wizard);
                                break;
                            }
                        // Unlike the next-step case, the wizard is read from ucMsg.obj.
                        case eCommandID.CMD_MCC_MGUI_ChangeWizardToPrev:
                            {
                                Wizard wizard = (Wizard)ucMsg.obj;
                                if (wizard == null)
                                {
                                    break;
                                }
                                changeToPrev(wizard);
                                break;
                            }
                    }
                }
            }
            catch
            {
            }
            // Runs after the switch even when it threw, so the sender is released in every case
            // where ucMsg is set.
            try
            {
                if (ucMsg != null)
                {
                    if (ucMsg.eventHandle != null)
                    {
                        ucMsg.eventHandle.Set();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Selects the wizard's process monitor, raises its GUI change event, and shows its focused
        /// page, or its current page when none is focused; a null wizard clears the monitor and the
        /// page. When refreshDatagrid is true, it then scrolls the job grid to the first job tied
        /// to the page now shown and selects that row. Any exception ends the method silently.
        /// </summary>
        private void showWizard(Wizard wz, Boolean refreshDatagrid)
        {
            try
            {
                UCtrlPage wizardPage;
                if (wz != null)
                {
                    changeProcessMonitor(wz.userCtrlProcessMonitor);
                    wz.DoGUIChangeEvent();
                    if (wz.CurrentFocusedPage != null)
                    {
                        wizardPage = wz.CurrentFocusedPage;
                    }
                    else
                    {
                        wizardPage = wz.getCurrentPage();
                    }
                }
                else
                {
                    changeProcessMonitor(null);
                    wizardPage = null;
                }
                // CurrentWizard is set before changeAdjustingPanel, and the job search below
                // compares against CurrentUCtrlPage as it stands after that call.
                CurrentWizard = wz;
                changeAdjustingPanel(wizardPage);

                if (refreshDatagrid)
                {
                    foreach (DeviceJob job in deviceJobs.Values)
                    {
                        Boolean jobFound = false;
                        if (job.PageReference != null && job.PageReference == CurrentUCtrlPage)
                        {
                            jobFound = true;
                        }
                        else if (job.PageReference == null && job.WizardReference == CurrentUCtrlPage.getWizardRef())
                        {
                            jobFound = true;
                        }

                        if (jobFound)
                        {
                            // Each matching job is bound to the wizard just shown, including jobs
                            // checked before the row is found.
                            job.WizardReference = wz;
                            DataGridViewRow row = (DataGridViewRow)job.GridReference;
                            // The first cell must still hold the job's GridId, so a row that now
                            // holds another entry is skipped. Example: GridId 7 with cell value
                            // "7" matches.
                            if (row != null && Convert.ToInt32(row.Cells[0].Value) == job.GridId)
                            {
                                dataGridViewJobs.FirstDisplayedScrollingRowIndex = row.Index;
                                row.Selected = true;
                                dataGridViewJobs.Refresh();
                                // Stops at the first job with a valid row; later jobs are left
                                // unchanged.
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same marshalling pattern as OnWizardToGUI, with the controller's state context carried
        /// alongside the message. Invoke blocks until the UI thread is done, errors are swallowed,
        /// and the handle is set afterwards.
        /// </summary>
        private void OnCtrlToGUI(CommonData.Msg msg, MUCCfgController.CtrlStateContext context)
        {
            try
            {
                MethodeArgumentObj_CtrlToGUI methodeArgumentObj_CtrlToGUI = new MethodeArgumentObj_CtrlToGUI();
                methodeArgumentObj_CtrlToGUI.context = context;
                methodeArgumentObj_CtrlToGUI.msg = msg;

                if (InvokeRequired)
                {
                    InvokerDelegate_CtrlToGUI CtrlToGUI_Dispatcher =
                        new InvokerDelegate_CtrlToGUI(OnCtrlToGUI_MsgDispatcher);
                    Invoke(CtrlToGUI_Dispatcher, new object[] { methodeArgumentObj_CtrlToGUI });
                }
                else
                {
                    OnCtrlToGUI_MsgDispatcher(methodeArgumentObj_CtrlToGUI);
                }
            }
            catch
            {
            }

            if (msg != null)
            {
                if (msg.eventHandle != null)
                {
                    msg.eventHandle.Set();
                }
            }
        }
    }
}
