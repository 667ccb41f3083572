/*
 * Runs one panel action of a job through a wizard page, as one state of the controller's state
 * machine. On Cmd_GotNextPannelJob, Process asks the OW side to show the wizard that matches the
 * action id. On Cmd_PanelPrepared it subscribes to the focused page and sends that page the
 * action's command. The page reports back through OnARCCmdsToARCCtrl_Involker with itself and a
 * result string; the handler then either retries through CtrlStateJobsCreated or finishes through
 * CtrlStateSelectNextPanelJob, while Cmd_Timeout and Cmd_NotConnected abort instead. The context,
 * job, action and connectionLost fields are shared by Process, the page callback and the timer
 * handler, so Process must have stored the context before either callback runs.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;
using Microsoft.VisualBasic.PowerPacks;




using MUCcontrol.Remoting.MsgNodeHandler;
using MUCcontrol.Wizards;


namespace MUCcontrol.Remoting
{
    /// <summary>
    /// Every transition out of this state shown here assigns a newly built state object to
    /// context.CurrentState, so the fields of this instance only describe the action in progress
    /// and nothing in them is handed to the next state except the job passed in a message.
    /// </summary>
    public class CtrlStateDoPanelJob : CtrlState
    {
        /// <summary>
        /// Job that owns current_action. It is taken from msg.obj on Cmd_GotNextPannelJob and sent
        /// on as the obj of Cmd_PanelJobDone, and its status is overwritten when a timeout or a
        /// lost connection aborts the action.
        /// </summary>
        private Job job = null;

        /// <summary>
        /// Stored on every Process call. The page callback and the timer handler have no context
        /// argument and read this field, so they rely on Process having run at least once before
        /// they fire.
        /// </summary>
        private ARCCtrlStateContext context = null;
        /// <summary>
        /// Action being run. Its status goes from Working to Finished, Impracticable, or an error
        /// or abort status, and its retry limits, disconnect counters and readSent/writeSent flags
        /// are read and written here.
        /// </summary>
        private Job.Action current_action = null;
        /// <summary>
        /// Wizard from the last Cmd_PanelPrepared. It is cleared at the start of each such message,
        /// so a message without a Wizard in obj leaves it null.
        /// </summary>
        private Wizard current_wizard = null;
        /// <summary>
        /// Page this state subscribed its result handler to, kept so that Cmd_Timeout can detach
        /// the handler when no result has arrived yet.
        /// </summary>
        private UCtrlPage current_uCtrlPage = null;

        /// <summary>
        /// No SynchronizingObject is set, so Elapsed is raised on a thread-pool thread and its
        /// handler can run at the same time as Process or the page callback.
        /// </summary>
        private System.Timers.Timer ForceDisconnectTimer = null;

        /// <summary>
        /// Set by the first Cmd_NotConnected and never cleared in this class. While it is set, a
        /// page result still updates the statuses but makes no state change, which leaves the next
        /// Cmd_NotConnected to move the machine on.
        /// </summary>
        private bool connectionLost = false;

        /// <summary>
        /// The timer is created disabled with only the handler attached; it counts only after
        /// ForceDisconnectTimer_Start enables it.
        /// </summary>
        public CtrlStateDoPanelJob()
        {
            ForceDisconnectTimer = new System.Timers.Timer();
            ForceDisconnectTimer.Elapsed += new System.Timers.ElapsedEventHandler(ForceDisconnectTimer_Elapsed);
        }

        /// <summary>
        /// Removes the Elapsed handler when this object is finalized; the finalizer runs on the
        /// runtime's finalizer thread, not the thread that used the state.
        /// </summary>
        ~CtrlStateDoPanelJob()
        {
            ForceDisconnectTimer.Elapsed -= ForceDisconnectTimer_Elapsed;
        }

        /// <summary>
        /// Disabling, setting Interval and enabling again restarts the countdown from zero, so a
        /// call while the timer is already running pushes the next Elapsed a full interval out.
        /// Interval is in milliseconds, as for any System.Timers.Timer, so 30000 fires after 30
        /// seconds.
        /// </summary>
        private void ForceDisconnectTimer_Start(int interval)
        {
            ForceDisconnectTimer.Enabled = false;
            ForceDisconnectTimer.Interval = interval;
            ForceDisconnectTimer.Enabled = true;
        }

        /// <summary>
        /// Disabling also drops a countdown in progress; a later start begins again from zero.
        /// </summary>
        private void ForceDisconnectTimer_Stop()
        {
            ForceDisconnectTimer.Enabled = false;
        }

        /// <summary>
        /// Fires at most once per start. It sends an OWCmd_ShowWizard with no sData set to the OW
        /// side and then disables the timer, and a failed send is ignored so the stop still runs.
        /// </summary>
        void ForceDisconnectTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Built with the command id only, unlike the request in Cmd_GotNextPannelJob,
                // which also sets sData and bData.
                ARCMsg msg = new ARCMsg(eARCCommandID.OWCmd_ShowWizard);
                context.SendARCMsgToOW(msg);
            }
            catch { }

            ForceDisconnectTimer_Stop();
        }

        /// <summary>
        /// Result callback from the wizard pages: cmds[0] is the page that raised it and cmds[1]
        /// its result string. Each page branch detaches this handler first, so one subscription
        /// yields at most one handled result, then sorts the result into finished, retry or final
        /// failure. Any exception inside, for example from a null current_action, is caught and
        /// dropped, and whatever was changed before it stays changed.
        /// </summary>
        public void OnARCCmdsToARCCtrl_Involker(params object[] cmds)
        {
            try
            {
                // Every callback restarts the watchdog count, even one with too few arguments that
                // does nothing else.
                context.watchdog.ResetWatchdog();

                // Fewer than two entries, or a first entry of no known page type, ends the call
                // after the watchdog reset.
                if ((cmds != null) && (cmds.Length >= 2))
                {
                    if (cmds[0] is UC_Misc)
                    {
                        // Once a result arrives the watchdog gets the fixed 15000, replacing the
                        // value derived from the action's timeout when the wizard was requested.
                        context.watchdog.EnableWatchdog(15000);

                        UC_Misc ucCtrlMisc = (UC_Misc)cmds[0];
                        // Detaching here makes the handler one-shot: a second result from the same
                        // page does not reach this state unless Cmd_PanelPrepared subscribes it
                        // again.
                        ucCtrlMisc.onUCtrlPageToARCCtrlDelegate -= OnARCCmdsToARCCtrl_Involker;

                        if (cmds[1] is string)
                        {
                            bool taskOK = false;
                            // Only "OK" counts as success. "Timeout", "Error" and any other
                            // string, including an unknown one, fall through to the failure path
                            // below.
                            switch ((string)cmds[1])
                            {
                                case "OK":
                                    taskOK = true;
                                    break;
                                case "Timeout":
                                    // Timeout sets ErrorByProcessing at once, so even when a retry
                                    // follows, the action keeps this status instead of Working.
                                    current_action.Status = Job.eStatus.ErrorByProcessing;
                                    taskOK = false;
                                    break;
                                case "Error":
                                    taskOK = false;
                                    break;
                                default:
                                    break;
                            }

                            bool retry = false;

                            if (taskOK)
                            {
                                current_action.Status = Job.eStatus.Finished;
                            }
                            else
                            {
                                // Retry rule shared by every page branch: maxRetries must be
                                // positive and greater than currentRetries. With maxRetries 3,
                                // currentRetries 1 gives a retry and currentRetries 3 gives
                                // ErrorByProcessing; maxRetries 0 never retries. currentRetries is
                                // not changed anywhere in this class.
                                if ((current_action.maxRetries > 0) && (current_action.maxRetries > current_action.currentRetries))
                                {
                                    retry = true;
                                }
                                else
                                {
                                    current_action.Status = Job.eStatus.ErrorByProcessing;
                                }
                            }

                            // After a lost connection no transition is made from here. The
                            // statuses set above stay, and the repeated Cmd_NotConnected handled
                            // in Process moves the machine on.
                            if (!connectionLost)
                            {
                                if (retry)
                                {
                                    // The state is switched before Process is called, so
                                    // CtrlStateJobsCreated, not this state, handles
                                    // Cmd_NotOkGoToNextJob; the force-disconnect timer is not
                                    // stopped on the retry path.
                                    context.CurrentState = new CtrlStateJobsCreated();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                                    context.Process(msg);
                                }
                                else
                                {
                                    // Final outcome: the timer is stopped so a bare show-wizard
                                    // command is not sent after the action has ended.
                                    ForceDisconnectTimer_Stop();

                                    // Switching first makes CtrlStateSelectNextPanelJob handle
                                    // Cmd_PanelJobDone; this state returns false for that command.
                                    context.CurrentState = new CtrlStateSelectNextPanelJob();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                                    msg.obj = job;
                                    context.Process(msg);
                                }
                            }
                        }
                    }

                    // Firmware management results add "Impracticable", which ends the action with
                    // Impracticable status and never uses the retry rule, unlike "Error".
                    if (cmds[0] is UC_FW_Management)
                    {
                        context.watchdog.EnableWatchdog(15000);

                        UC_FW_Management ucCtrlFW_Management = (UC_FW_Management)cmds[0];
                        ucCtrlFW_Management.onUCtrlPageToARCCtrlDelegate -= OnARCCmdsToARCCtrl_Involker;

                        if (cmds[1] is string)
                        {
                            bool taskOK = false;
                            // Kept apart from taskOK because an impracticable result is a failure
                            // that must skip the retry check.
                            bool taskImpracticable = false;

                            switch ((string)cmds[1])
                            {
                                case "OK":
                                    taskOK = true;
                                    break;
                                case "Timeout":
                                    current_action.Status = Job.eStatus.ErrorByProcessing;
                                    taskOK = false;
                                    break;
                                case "Error":
                                    taskOK = false;
                                    break;
                                case "Impracticable":
                                    taskOK = false;
                                    taskImpracticable = true;
                                    break;
                                default:
                                    break;
                            }

                            bool retry = false;
                            if (taskOK)
                            {
                                current_action.Status = Job.eStatus.Finished;
                            }
                            else
                            {
                                // Impracticable is checked before the retry rule, so retries that
                                // remain are not used for it.
                                if (taskImpracticable)
                                {
                                    current_action.Status = Job.eStatus.Impracticable;
                                }
                                else
                                {
                                    if ((current_action.maxRetries > 0) && (current_action.maxRetries > current_action.currentRetries))
                                    {
                                        retry = true;
                                    }
                                    else
                                    {
                                        current_action.Status = Job.eStatus.ErrorByProcessing;
                                    }
                                }
                            }

                            if (!connectionLost)
                            {
                                if (retry)
                                {
                                    context.CurrentState = new CtrlStateJobsCreated();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                                    context.Process(msg);
                                }
                                else
                                {
                                    ForceDisconnectTimer_Stop();

                                    context.CurrentState = new CtrlStateSelectNextPanelJob();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                                    msg.obj = job;
                                    context.Process(msg);
                                }
                            }
                        }
                    }

                    // Firmware upload sets the status inside the switch: OK gives Finished,
                    // Timeout and Error give ErrorByProcessing, and Error_CheckFile gives
                    // ErrorByFileParsing. When no retry is left, that status is kept as it is
                    // instead of being set again after the switch, and an unrecognised string
                    // leaves the status unchanged.
                    if (cmds[0] is UC_FW_Upload)
                    {
                        context.watchdog.EnableWatchdog(15000);

                        UC_FW_Upload ucCtrlFW_Upload = (UC_FW_Upload)cmds[0];
                        ucCtrlFW_Upload.onUCtrlPageToARCCtrlDelegate -= OnARCCmdsToARCCtrl_Involker;

                        if (cmds[1] is string)
                        {
                            bool taskOK = false;

                            switch ((string)cmds[1])
                            {
                                case "OK":
                                    taskOK = true;
                                    current_action.Status = Job.eStatus.Finished;
                                    break;
                                case "Timeout":
                                    current_action.Status = Job.eStatus.ErrorByProcessing;
                                    taskOK = false;
                                    break;
                                case "Error":
                                    current_action.Status = Job.eStatus.ErrorByProcessing;
                                    taskOK = false;
                                    break;
                                case "Error_CheckFile":
                                    taskOK = false;
                                    current_action.Status = Job.eStatus.ErrorByFileParsing;
                                    break;
                                default:
                                    break;
                            }

                            // Retries are considered only on failure, so an Error_CheckFile result
                            // is retried too while retries remain.
                            bool retry = false;
                            if (!taskOK)
                            {
                                if ((current_action.maxRetries > 0) && (current_action.maxRetries > current_action.currentRetries))
                                {
                                    retry = true;
                                }
                            }

                            if (!connectionLost)
                            {
                                if (retry)
                                {
                                    context.CurrentState = new CtrlStateJobsCreated();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                                    context.Process(msg);
                                }
                                else
                                {
                                    ForceDisconnectTimer_Stop();

                                    context.CurrentState = new CtrlStateSelectNextPanelJob();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                                    msg.obj = job;
                                    context.Process(msg);
                                }
                            }
                        }
                    }

                    // Topology results use the same retry rule as the other pages.
                    if (cmds[0] is UC_DC_PLC_Topo)
                    {
                        context.watchdog.EnableWatchdog(15000);

                        UC_DC_PLC_Topo ucCtrlPLC_Topo = (UC_DC_PLC_Topo)cmds[0];
                        ucCtrlPLC_Topo.onUCtrlPageToARCCtrlDelegate -= OnARCCmdsToARCCtrl_Involker;

                        if (cmds[1] is string)
                        {
                            bool taskOK = false;

                            switch ((string)cmds[1])
                            {
                                case "OK":
                                    taskOK = true;
                                    break;

                                // "EMPTY" counts as success: "Empty" goes into AdditionalInfo and
                                // the action is then marked Finished like an OK result.
                                case "EMPTY":
                                    taskOK = true;
                                    current_action.AdditionalInfo = "Empty";
                                    break;

                                case "Error":
                                    taskOK = false;
                                    break;
                                default:
                                    break;
                            }

                            bool retry = false;
                            if (taskOK)
                            {
                                current_action.Status = Job.eStatus.Finished;
                            }
                            else
                            {
                                if ((current_action.maxRetries > 0) && (current_action.maxRetries > current_action.currentRetries))
                                {
                                    retry = true;
                                }
                                else
                                {
                                    current_action.Status = Job.eStatus.ErrorByProcessing;
                                }
                            }

                            if (!connectionLost)
                            {
                                if (retry)
                                {
                                    context.CurrentState = new CtrlStateJobsCreated();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                                    context.Process(msg);
                                }
                                else
                                {
                                    ForceDisconnectTimer_Stop();

                                    context.CurrentState = new CtrlStateSelectNextPanelJob();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                                    msg.obj = job;
                                    context.Process(msg);
                                }
                            }
                        }
                    }

                    // Meter list results follow the plain pattern: only "OK" finishes the action,
                    // and every other string goes through the retry rule.
                    if (cmds[0] is UC_EDLMeterList)
                    {
                        context.watchdog.EnableWatchdog(15000);

                        UC_EDLMeterList ucCtrlMeterList = (UC_EDLMeterList)cmds[0];
                        ucCtrlMeterList.onUCtrlPageToARCCtrlDelegate -= OnARCCmdsToARCCtrl_Involker;

                        if (cmds[1] is string)
                        {
                            bool taskOK = false;

                            switch ((string)cmds[1])
                            {
                                case "OK":
                                    taskOK = true;
                                    break;

                                case "Error":
                                    taskOK = false;
                                    break;
                                default:
                                    break;
                            }

                            bool retry = false;
                            if (taskOK)
                            {
                                current_action.Status = Job.eStatus.Finished;
                            }
                            else
                            {
                                if ((current_action.maxRetries > 0) && (current_action.maxRetries > current_action.currentRetries))
                                {
                                    retry = true;
                                }
                                else
                                {
                                    current_action.Status = Job.eStatus.ErrorByProcessing;
                                }
                            }

                            if (!connectionLost)
                            {
                                if (retry)
                                {
                                    context.CurrentState = new CtrlStateJobsCreated();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                                    context.Process(msg);
                                }
                                else
                                {
                                    ForceDisconnectTimer_Stop();

                                    context.CurrentState = new CtrlStateSelectNextPanelJob();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                                    msg.obj = job;
                                    context.Process(msg);
                                }
                            }
                        }
                    }

                    // Snapshot results use the same OK-or-retry handling as the meter list.
                    if (cmds[0] is UC_Snapshot)
                    {
                        context.watchdog.EnableWatchdog(15000);

                        UC_Snapshot ucCtrlSnapshot = (UC_Snapshot)cmds[0];
                        ucCtrlSnapshot.onUCtrlPageToARCCtrlDelegate -= OnARCCmdsToARCCtrl_Involker;

                        if (cmds[1] is string)
                        {
                            bool taskOK = false;

                            switch ((string)cmds[1])
                            {
                                case "OK":
                                    taskOK = true;
                                    break;

                                case "Error":
                                    taskOK = false;
                                    break;
                                default:
                                    break;
                            }

                            bool retry = false;
                            if (taskOK)
                            {
                                current_action.Status = Job.eStatus.Finished;
                            }
                            else
                            {
                                if ((current_action.maxRetries > 0) && (current_action.maxRetries > current_action.currentRetries))
                                {
                                    retry = true;
                                }
                                else
                                {
                                    current_action.Status = Job.eStatus.ErrorByProcessing;
                                }
                            }

                            if (!connectionLost)
                            {
                                if (retry)
                                {
                                    context.CurrentState = new CtrlStateJobsCreated();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                                    context.Process(msg);
                                }
                                else
                                {
                                    ForceDisconnectTimer_Stop();

                                    context.CurrentState = new CtrlStateSelectNextPanelJob();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                                    msg.obj = job;
                                    context.Process(msg);
                                }
                            }
                        }
                    }


                    // Logbook results use the same OK-or-retry handling as the meter list.
                    if (cmds[0] is UC_Log)
                    {
                        context.watchdog.EnableWatchdog(15000);

                        UC_Log ucCtrlLog = (UC_Log)cmds[0];
                        ucCtrlLog.onUCtrlPageToARCCtrlDelegate -= OnARCCmdsToARCCtrl_Involker;

                        if (cmds[1] is string)
                        {
                            bool taskOK = false;

                            switch ((string)cmds[1])
                            {
                                case "OK":
                                    taskOK = true;
                                    break;

                                case "Error":
                                    taskOK = false;
                                    break;
                                default:
                                    break;
                            }

                            bool retry = false;
                            if (taskOK)
                            {
                                current_action.Status = Job.eStatus.Finished;
                            }
                            else
                            {
                                if ((current_action.maxRetries > 0) && (current_action.maxRetries > current_action.currentRetries))
                                {
                                    retry = true;
                                }
                                else
                                {
                                    current_action.Status = Job.eStatus.ErrorByProcessing;
                                }
                            }

                            if (!connectionLost)
                            {
                                if (retry)
                                {
                                    context.CurrentState = new CtrlStateJobsCreated();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                                    context.Process(msg);
                                }
                                else
                                {
                                    ForceDisconnectTimer_Stop();

                                    context.CurrentState = new CtrlStateSelectNextPanelJob();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                                    msg.obj = job;
                                    context.Process(msg);
                                }
                            }
                        }
                    }

                    // GPRS results use the same OK-or-retry handling as the meter list.
                    if (cmds[0] is UC_GPRS)
                    {
                        context.watchdog.EnableWatchdog(15000);

                        UC_GPRS ucCtrlGPRS = (UC_GPRS)cmds[0];
                        ucCtrlGPRS.onUCtrlPageToARCCtrlDelegate -= OnARCCmdsToARCCtrl_Involker;

                        if (cmds[1] is string)
                        {
                            bool taskOK = false;

                            switch ((string)cmds[1])
                            {
                                case "OK":
                                    taskOK = true;
                                    break;

                                case "Error":
                                    taskOK = false;
                                    break;
                                default:
                                    break;
                            }

                            bool retry = false;
                            if (taskOK)
                            {
                                current_action.Status = Job.eStatus.Finished;
                            }
                            else
                            {
                                if ((current_action.maxRetries > 0) && (current_action.maxRetries > current_action.currentRetries))
                                {
                                    retry = true;
                                }
                                else
                                {
                                    current_action.Status = Job.eStatus.ErrorByProcessing;
                                }
                            }

                            if (!connectionLost)
                            {
                                if (retry)
                                {
                                    context.CurrentState = new CtrlStateJobsCreated();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                                    context.Process(msg);
                                }
                                else
                                {
                                    ForceDisconnectTimer_Stop();

                                    context.CurrentState = new CtrlStateSelectNextPanelJob();

                                    ARCMsg msg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                                    msg.obj = job;
                                    context.Process(msg);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Handles the commands this state reacts to and returns false only for Cmd_PanelJobDone
        /// and unknown commands, so the caller can tell that they were not consumed here. Unlike
        /// the page callback, this method does not catch exceptions.
        /// </summary>
        public override bool Process(ARCCtrlStateContext context, ARCMsg msg)
        {
            bool processed = true;

            // Kept for OnARCCmdsToARCCtrl_Involker and ForceDisconnectTimer_Elapsed, which receive
            // no context of their own.
            this.context = context;

            switch (msg.CommandID)
            {
                // Ping is accepted and returns true without touching the watchdog, the timer or
                // any status.
                case eARCCommandID.Cmd_Ping:
                     break;

                // A timeout aborts the running action and the whole job, then hands control to the
                // disconnect state.
                case eARCCommandID.Cmd_Timeout:
                     context.watchdog.EnableWatchdog(15000);

                     // A Finished action keeps its status; any other status, including Working,
                     // becomes AbortedByTimeout.
                     if (current_action != null)
                     {
                         if (current_action.Status != Job.eStatus.Finished)
                         {
                             current_action.Status = Job.eStatus.AbortedByTimeout;
                         }
                     }

                     // The job is marked aborted even when its current action had already
                     // finished.
                     if (job != null)
                     {
                         job.Status = Job.eStatus.AbortedByTimeout;
                         job.synchCurrentTimePointStatus();
                     }

                     // Detaching the handler keeps a late page result from running the retry or
                     // done transitions after the disconnect has begun.
                     if (current_uCtrlPage != null)
                     {
                         current_uCtrlPage.onUCtrlPageToARCCtrlDelegate -= OnARCCmdsToARCCtrl_Involker;
                     }

                     // Same switch-then-process order as elsewhere, so CtrlStateDisconnect
                     // receives Cmd_Disconnect.
                     context.CurrentState = new CtrlStateDisconnect();

                     {
                        ARCMsg msgTmp = new ARCMsg(eARCCommandID.Cmd_Disconnect);
                        context.Process(msgTmp);
                     }

                     break;

                // Starts an action. The sendMsgToOW flag decides between requesting a wizard and
                // ending the action at once with ErrorByInit.
                case eARCCommandID.Cmd_GotNextPannelJob:  
                     {
                         bool sendMsgToOW = false;
                         string strID = null;
                         bool nolog = false;

                         // Both objects must have the right types. If either check fails, job and
                         // current_action keep their earlier values, the id is not looked at, and
                         // the action is treated as one that has no wizard.
                         if ((msg.obj != null) && (msg.obj is Job) && 
                             (msg.obj1 != null) && (msg.obj1 is Job.Action))
                         {
                             job = (Job)msg.obj;

                             current_action = (Job.Action)msg.obj1;
                             // The action is marked Working before its id is checked, so an
                             // unknown id moves it from Working straight to ErrorByInit.
                             current_action.Status = Job.eStatus.Working;

                             // Maps the action id to the wizard id sent to the OW side. Several
                             // ids share a wizard: FW_LIST, FW_ACTIVATING and FW_KERNELUPDATE all
                             // open FWMANAGEMENT and are told apart later, on Cmd_PanelPrepared,
                             // by the same id.
                             switch (current_action.id)
                             {
                                 case "DEVICELIST":
                                     strID = "METERLIST";
                                     sendMsgToOW = true;
                                     break;

                                 case "LOGBOOK":
                                     strID = "LOGBOOK";
                                     sendMsgToOW = true;
                                     break;

                                 case "SNAPSHOT":
                                     strID = "SNAPSHOT";
                                     sendMsgToOW = true;
                                     break;

                                 case "TOPOLOGY":
                                     strID = "PLCTOPOLOGY";
                                     sendMsgToOW = true;
                                     break;

                                 case "FW_UPLOAD":
                                     strID = "FWUPLOAD";
                                     sendMsgToOW = true;
                                     break;

                                 case "FW_ACTIVATING":
                                     strID = "FWMANAGEMENT";
                                     sendMsgToOW = true;
                                     break;

                                 case "FW_LIST":
                                     strID = "FWMANAGEMENT";
                                     sendMsgToOW = true;
                                     break;

                                 case "FW_KERNELUPDATE":
                                     strID = "FWMANAGEMENT";
                                     sendMsgToOW = true;
                                     break;

                                 case "GSM_GPRS":
                                     strID = "GPRS";
                                     sendMsgToOW = true;
                                     break;

                                 case "MISC":
                                     strID = "MISCELLENOUS";
                                     sendMsgToOW = true;
                                     break;

                                 // An unknown id leaves sendMsgToOW false and ends the action with
                                 // ErrorByInit below.
                                 default:
                                     break;
                             }
                         }

                         if (sendMsgToOW)
                         {
                             // The watchdog runs for the action's own timeout scaled by 1000, so a
                             // timeout of 60 gives 60000, in place of the fixed 15000 used once a
                             // result arrives.
                             context.watchdog.EnableWatchdog(current_action.timeout * 1000);

                             // A negative disconnect turns the forced resend off for this action;
                             // zero or above is used as the timer interval.
                             if (current_action.disconnect >= 0)
                             {
                                 // With disconnectOnTimes at zero or above, the timer starts only
                                 // on every disconnectOnTimes-th run of the action. With 3 the
                                 // counter goes 1 and 2 without a start, then 3 starts the timer
                                 // and resets it to 0. With 0 the first increment already reaches
                                 // the limit, so the timer starts every time.
                                 if (current_action.disconnectOnTimes >= 0)
                                 {
                                     current_action.currentDisconnectOnTimes++;
                                     if (current_action.currentDisconnectOnTimes >= current_action.disconnectOnTimes)
                                     {
                                         current_action.currentDisconnectOnTimes = 0;
                                         ForceDisconnectTimer_Start(current_action.disconnect);
                                     }
                                 }
                                 else
                                 {
                                     // A negative disconnectOnTimes means the timer starts on
                                     // every run of the action.
                                     ForceDisconnectTimer_Start(current_action.disconnect);
                                 }
                             }

                             // The work on the page waits for Cmd_PanelPrepared, which carries the
                             // shown wizard back to this state.
                             ARCMsg myMsg = new ARCMsg(eARCCommandID.OWCmd_ShowWizard);
                             myMsg.sData = strID;
                             // nolog is never set to true in this method, so the request always
                             // carries bData false.
                             myMsg.bData = nolog;
                             context.SendARCMsgToOW(myMsg);
                         }
                         else
                         {
                             // The action ends without a wizard: the watchdog is reset and any
                             // running timer is stopped before the job is passed on.
                             context.watchdog.ResetWatchdog();
                             ForceDisconnectTimer_Stop();

                             if (current_action != null)
                             {
                                 current_action.Status = Job.eStatus.ErrorByInit;
                             }
                             // The state is switched first so Cmd_PanelJobDone is handled by the
                             // selecting state; the job goes with it, as after an action that ran.
                             context.CurrentState = new CtrlStateSelectNextPanelJob();

                             ARCMsg myMsg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                             myMsg.obj = job;
                             context.Process(myMsg);
                         }
                     }
                     break;


                // Answer to the show-wizard request: bData says whether the wizard came up and obj
                // carries it. Each wizard branch checks that the focused page has the expected
                // type, subscribes the result handler to it, keeps it for Cmd_Timeout, sends it
                // the action's command and sets readSent or writeSent.
                case eARCCommandID.Cmd_PanelPrepared:
                     {
                         bool prepared = msg.bData;

                         // Cleared first so that a message without a Wizard leaves nothing from an
                         // earlier message; in that case no page is subscribed and no command is
                         // sent.
                         current_wizard = null;

                         if (prepared)
                         {
                             // The watchdog is only reset here, not enabled again with a new
                             // value.
                             context.watchdog.ResetWatchdog();

                             if ((msg.obj != null) && (msg.obj is Wizard))
                             {
                                 current_wizard = (Wizard)msg.obj;
                             }

                             if (current_wizard != null)
                             {
                                 if (current_wizard is Wizard_Misc)
                                 {
                                     Wizard_Misc myWizardMisc = (Wizard_Misc)current_wizard;
                                     if ((myWizardMisc.CurrentFocusedPage != null) && (myWizardMisc.CurrentFocusedPage is UC_Misc))
                                     {
                                         UC_Misc ucCtrlMisc = (UC_Misc)myWizardMisc.CurrentFocusedPage;
                                         current_uCtrlPage = ucCtrlMisc;
                                         // The handler is attached before the command is sent, so
                                         // a result the page raises during sendARCCmdsToUsCtrl
                                         // already reaches this state.
                                         ucCtrlMisc.onUCtrlPageToARCCtrlDelegate += OnARCCmdsToARCCtrl_Involker;
                                         // The Misc page receives the action's log_period_record
                                         // and wan_if_reboot values, and this counts as a write.
                                         ucCtrlMisc.sendARCCmdsToUsCtrl("SETPARS", 
                                                                        current_action.log_period_record,
                                                                        current_action.wan_if_reboot);
                                         current_action.writeSent = true;
                                     }
                                 }

                                 if (current_wizard is Wizard_FW_Management)
                                 {
                                     Wizard_FW_Management myWizardFW_Management = (Wizard_FW_Management)current_wizard;

                                     if ((myWizardFW_Management.CurrentFocusedPage != null) && 
                                         (myWizardFW_Management.CurrentFocusedPage is UC_FW_Management))
                                     {
                                         UC_FW_Management ucCtrlFW_Management = (UC_FW_Management)myWizardFW_Management.CurrentFocusedPage;
                                         current_uCtrlPage = ucCtrlFW_Management;
                                         ucCtrlFW_Management.onUCtrlPageToARCCtrlDelegate += OnARCCmdsToARCCtrl_Involker;

                                         // The action id picks the command for the shared firmware
                                         // management page. An id with no case here leaves the
                                         // page subscribed without sending it anything.
                                         switch (current_action.id)
                                         {  
                                             case "FW_LIST":
                                                 {
                                                     bool directoryExist;
                                                     CommonData.FileSystem.CreatDirPathIfNotExists(current_action.directorypath, out directoryExist);
                                                     // context.startTime must hold a value here, because
                                                     // .Value on an empty nullable throws
                                                     // InvalidOperationException, and Process does not
                                                     // catch it.
                                                     ucCtrlFW_Management.sendARCCmdsToUsCtrl("READ_FWLIST", current_action.directorypath, context.startTime.Value);
                                                     current_action.readSent = true; 
                                                     break;
                                                 }
                                             case "FW_ACTIVATING":
                                                 // Activation and kernel update pass the same four
                                                 // action fields and differ only in the command name
                                                 // given to the page.
                                                 ucCtrlFW_Management.sendARCCmdsToUsCtrl("FW_ACTIVATING", 
                                                                                         current_action.fw_name,
                                                                                         current_action.fw_index,
                                                                                         current_action.fw_action,
                                                                                         current_action.fw_activation_time);

                                                 current_action.writeSent = true; 
                                                 break;

                                             case "FW_KERNELUPDATE":
                                                 ucCtrlFW_Management.sendARCCmdsToUsCtrl("FW_KERNELUPDATE",
                                                                                         current_action.fw_name,
                                                                                         current_action.fw_index,
                                                                                         current_action.fw_action,
                                                                                         current_action.fw_activation_time);

                                                 current_action.writeSent = true; 
                                                 break;
                                             default:
                                                 break;
                                         }
                                     }
                                 }

                                 // The upload file depends on the device type of context.MUC_ref.
                                 // Both GPRS device types share fw_filepath_gprs and both PLC
                                 // types share fw_filepath_plc. A null MUC_ref, any other device
                                 // type, or a null or empty path leaves firmwarepath null.
                                 if (current_wizard is Wizard_FW_Upload)
                                 {
                                     Wizard_FW_Upload myWizardFW_Upload = (Wizard_FW_Upload)current_wizard;
                                     if ((myWizardFW_Upload.CurrentFocusedPage != null) &&
                                         (myWizardFW_Upload.CurrentFocusedPage is UC_FW_Upload))
                                     {
                                         string firmwarepath = null;

                                         if (context.MUC_ref != null)
                                         {
                                             switch (context.MUC_ref.DeviceType)
                                             {
                                                 case CommonData.eDeviceType.ORIGA_DC_DEVICE:
                                                     if ((current_action.fw_filepath_dc != null) && (current_action.fw_filepath_dc.Length > 0))
                                                     {
                                                         firmwarepath = current_action.fw_filepath_dc;
                                                     }
                                                     break;
                                                 case CommonData.eDeviceType.ORIGA_GPRS_DEVICE:
                                                 case CommonData.eDeviceType.ORIGA_DSL_ETHERNET_GPRS:
                                                     if ((current_action.fw_filepath_gprs != null) && (current_action.fw_filepath_gprs.Length > 0))
                                                     {
                                                         firmwarepath = current_action.fw_filepath_gprs;
                                                     }
                                                     break;
                                                 case CommonData.eDeviceType.ORIGA_DSL_ETHERNET:
                                                     if ((current_action.fw_filepath_dsl != null) && (current_action.fw_filepath_dsl.Length > 0))
                                                     {
                                                         firmwarepath = current_action.fw_filepath_dsl;
                                                     }
                                                     break;
                                                 case CommonData.eDeviceType.ORIGA_PLC_ETHERNET:
                                                 case CommonData.eDeviceType.ORIGA_PLC_POTS:
                                                     if ((current_action.fw_filepath_plc != null) && (current_action.fw_filepath_plc.Length > 0))
                                                     {
                                                         firmwarepath = current_action.fw_filepath_plc;
                                                     }
                                                     break;
                                                 default:
                                                     break;
                                             }
                                         }

                                         // The page is subscribed and told to upload only when a
                                         // file path was found.
                                         if (firmwarepath != null)
                                         {  
                                             UC_FW_Upload ucCtrlFW_Upload = (UC_FW_Upload)myWizardFW_Upload.CurrentFocusedPage;
                                             current_uCtrlPage = ucCtrlFW_Upload;
                                             ucCtrlFW_Upload.onUCtrlPageToARCCtrlDelegate += OnARCCmdsToARCCtrl_Involker;
                                             ucCtrlFW_Upload.sendARCCmdsToUsCtrl("UPLOAD_FIRMWARE", firmwarepath);
                                             current_action.writeSent = true;
                                         }
                                         else
                                         {
                                             // There is no file for this device, so the action
                                             // ends with ErrorByInit and the job goes to the
                                             // next-action state without using the retry rule.
                                             context.watchdog.ResetWatchdog();
                                             ForceDisconnectTimer_Stop();

                                             current_action.Status = Job.eStatus.ErrorByInit;
                                             context.CurrentState = new CtrlStateSelectNextPanelJob();

                                             ARCMsg myMsg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                                             myMsg.obj = job;
                                             context.Process(myMsg);
                                         }
                                     }
                                 }

                                 // Topology, meter list, snapshot and log pages all get
                                 // current_action.directorypath, after CreatDirPathIfNotExists has
                                 // been called with the same path.
                                 if (current_wizard is Wizard_PLC_Topo)
                                 {
                                     Wizard_PLC_Topo myWizardPLCTopo = (Wizard_PLC_Topo)current_wizard;
                                     if ((myWizardPLCTopo.CurrentFocusedPage != null) &&
                                         (myWizardPLCTopo.CurrentFocusedPage is UC_DC_PLC_Topo))
                                     {
                                         UC_DC_PLC_Topo ucCtrlPLC_Topo = (UC_DC_PLC_Topo)myWizardPLCTopo.CurrentFocusedPage;
                                         current_uCtrlPage = ucCtrlPLC_Topo;
                                         ucCtrlPLC_Topo.onUCtrlPageToARCCtrlDelegate += OnARCCmdsToARCCtrl_Involker;

                                         bool directoryExist;
                                         CommonData.FileSystem.CreatDirPathIfNotExists(current_action.directorypath, out directoryExist);
                                         ucCtrlPLC_Topo.sendARCCmdsToUsCtrl("READ_PLCTOPO", current_action.directorypath);
                                         current_action.readSent = true;
                                     }
                                 }

                                 // The meter list page is sent READ_DEVLIST, matching the
                                 // METERLIST wizard requested for DEVICELIST actions.
                                 if (current_wizard is Wizard_MeterList)
                                 {
                                     Wizard_MeterList myWizardMeterList = (Wizard_MeterList)current_wizard;
                                     if ((myWizardMeterList.CurrentFocusedPage != null) && 
                                         (myWizardMeterList.CurrentFocusedPage is UC_EDLMeterList))
                                     {
                                         UC_EDLMeterList ucCtrlMeterList = (UC_EDLMeterList)myWizardMeterList.CurrentFocusedPage;
                                         current_uCtrlPage = ucCtrlMeterList;
                                         ucCtrlMeterList.onUCtrlPageToARCCtrlDelegate += OnARCCmdsToARCCtrl_Involker;

                                         bool directoryExist;
                                         CommonData.FileSystem.CreatDirPathIfNotExists(current_action.directorypath, out directoryExist);
                                         ucCtrlMeterList.sendARCCmdsToUsCtrl("READ_DEVLIST", current_action.directorypath);
                                         current_action.readSent = true;
                                     }
                                 }

                                 // Snapshot pages are reached from SNAPSHOT actions.
                                 if (current_wizard is Wizard_Snapshot)
                                 {
                                     Wizard_Snapshot myWizardSnapshot = (Wizard_Snapshot)current_wizard;
                                     if ((myWizardSnapshot.CurrentFocusedPage != null) && 
                                         (myWizardSnapshot.CurrentFocusedPage is UC_Snapshot))
                                     {
                                         UC_Snapshot ucCtrlSnapshot = (UC_Snapshot)myWizardSnapshot.CurrentFocusedPage;
                                         current_uCtrlPage = ucCtrlSnapshot;
                                         ucCtrlSnapshot.onUCtrlPageToARCCtrlDelegate += OnARCCmdsToARCCtrl_Involker;

                                         bool directoryExist;
                                         CommonData.FileSystem.CreatDirPathIfNotExists(current_action.directorypath, out directoryExist);
                                         // The snapshot command both creates and reads, so
                                         // readSent and writeSent are both set below.
                                         ucCtrlSnapshot.sendARCCmdsToUsCtrl("SNAPSHOT_CREATE_AND_READ", current_action.directorypath);
                                         current_action.readSent = true;
                                         current_action.writeSent = true;
                                     }
                                 }

                                 // The logbook read takes a period chosen from the action's
                                 // timeoption string.
                                 if (current_wizard is Wizard_Log)
                                 {
                                     Wizard_Log myWizardLog = (Wizard_Log)current_wizard;
                                     if ((myWizardLog.CurrentFocusedPage != null) && (myWizardLog.CurrentFocusedPage is UC_Log))
                                     {
                                         UC_Log ucCtrlLog = (UC_Log)myWizardLog.CurrentFocusedPage;
                                         current_uCtrlPage = ucCtrlLog;
                                         ucCtrlLog.onUCtrlPageToARCCtrlDelegate += OnARCCmdsToARCCtrl_Involker;

                                         // DAY is the fallback: an unrecognised or null timeoption
                                         // falls to the default case and keeps it.
                                         CommonData.eTimeOption time = CommonData.eTimeOption.DAY;

                                         switch (current_action.timeoption)
                                         {
                                             case "HOUR":
                                                 time = CommonData.eTimeOption.HOUR;
                                                 break;

                                             case "DAY":
                                                 time = CommonData.eTimeOption.DAY;
                                                 break;

                                             case "WEEK":
                                                 time = CommonData.eTimeOption.WEEK;
                                                 break;

                                             case "MONTH":
                                                 time = CommonData.eTimeOption.MONTH;
                                                 break;

                                             default:
                                                 break;
                                         }

                                         bool directoryExist;
                                         CommonData.FileSystem.CreatDirPathIfNotExists(current_action.directorypath, out directoryExist);
                                         ucCtrlLog.sendARCCmdsToUsCtrl("READ_LOGBOOK", current_action.directorypath, time);
                                         // Like the snapshot, the logbook read sets both readSent
                                         // and writeSent.
                                         current_action.readSent = true;
                                         current_action.writeSent = true;
                                     }
                                 }

                                 // GPRS pages are reached from GSM_GPRS actions.
                                 if (current_wizard is Wizard_GPRS)
                                 {
                                     Wizard_GPRS myWizardGPRS = (Wizard_GPRS)current_wizard;
                                     if ((myWizardGPRS.CurrentFocusedPage != null) && (myWizardGPRS.CurrentFocusedPage is UC_GPRS))
                                     {
                                         UC_GPRS ucCtrlGPRS = (UC_GPRS)myWizardGPRS.CurrentFocusedPage;
                                         current_uCtrlPage = ucCtrlGPRS;
                                         ucCtrlGPRS.onUCtrlPageToARCCtrlDelegate += OnARCCmdsToARCCtrl_Involker;

                                         // Only GSM_GPRS sends a command. Like FW_LIST, it needs
                                         // context.startTime to hold a value.
                                         switch (current_action.id)
                                         {
                                             case "GSM_GPRS":
                                                 bool directoryExist;
                                                 CommonData.FileSystem.CreatDirPathIfNotExists(current_action.directorypath, out directoryExist);
                                                 ucCtrlGPRS.sendARCCmdsToUsCtrl("READ_GPRS", current_action.directorypath, context.startTime.Value);
                                                 current_action.readSent = true; 
                                                 break;
                                             default:
                                                 break;
                                         }
                                     }
                                 }
                             }
                         }
                         else
                         {
                             // The wizard could not be prepared: the action ends with ErrorByInit
                             // without using the retry rule. This path expects current_action to
                             // have been set by an earlier Cmd_GotNextPannelJob.
                             context.watchdog.ResetWatchdog();
                             ForceDisconnectTimer_Stop();

                             current_action.Status = Job.eStatus.ErrorByInit;
                             context.CurrentState = new CtrlStateSelectNextPanelJob();

                             ARCMsg myMsg = new ARCMsg(eARCCommandID.Cmd_PanelJobDone);
                             myMsg.obj = job;
                             context.Process(myMsg);
                         }

                         break;
                     }

                // A lost connection is handled in two passes through this state, with
                // connectionLost telling them apart.
                case eARCCommandID.Cmd_NotConnected: 

                     if (connectionLost == false)
                     {
                         // First pass: the flag stops page results from changing state, the job
                         // and the action are marked aborted, and the same message is handed back
                         // to the context with 5000 as its second argument. If it reaches this
                         // state again, it takes the else branch.
                         connectionLost = true;

                         if (job != null)
                         {
                             job.Status = Job.eStatus.AbortedByNoConnection;
                             job.synchCurrentTimePointStatus();
                         }

                         if (current_action != null)
                         {
                             current_action.Status = Job.eStatus.AbortedByNoConnectionWhileWaitingForAnswer;
                         }

                         context.Process(msg, 5000);
                     }
                     else
                     {
                         // Second pass: the watchdog gets 15000 and the machine moves to
                         // CtrlStateJobsCreated with Cmd_NotOkGoToNextJob, the same exit a retry
                         // uses, while the abort statuses from the first pass remain.
                         context.watchdog.EnableWatchdog(15000);

                         context.CurrentState = new CtrlStateJobsCreated();

                         ARCMsg myMsg = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                         context.Process(myMsg);
                     }

                     break;

                // Reported as unprocessed. The transitions above switch state before sending
                // Cmd_PanelJobDone so that the next state handles it instead.
                case eARCCommandID.Cmd_PanelJobDone:
                default:
                     processed = false;
                     break;
            }

            return processed; 
        }
    }
}
