/*
 * Chooses the next action of a connected job and drives the job to its end. On Cmd_Connected or
 * Cmd_PanelJobDone it takes the first Ready action in job.actions.Values, arms the watchdog with
 * that action's timeout, and hands job and action to CtrlStateDoPanelJob via Cmd_GotNextPannelJob.
 * When no Ready action is left, the job is marked finished and handed to CtrlStateDisconnect. The
 * job and chosen action are held in fields so that Cmd_NotConnected and Cmd_Timeout can mark them.
 */
using System;

using MUCcontrol.Remoting.MsgNodeHandler;

namespace MUCcontrol.Remoting
{
    public class CtrlStateSelectNextPanelJob : CtrlState
    {
        private Job job;
        /// <summary>
        /// Last action picked from job.actions. Cmd_Timeout reads it again to mark it
        /// AbortedByTimeout unless it already Finished.
        /// </summary>
        private Job.Action current_action;

        public override bool Process(ARCCtrlStateContext context, ARCMsg msg)
        {
            bool retVal = true;

            switch (msg.CommandID)
            {
                case eARCCommandID.Cmd_PanelJobDone:
                case eARCCommandID.Cmd_Connected:
                    {
                        bool found_action = false;

                        if ((msg.obj != null) && (msg.obj is Job))
                        {
                            job = (Job)msg.obj;
                            // Cleared before the scan so that, when no action is Ready,
                            // job.current_action is left null instead of pointing at the
                            // previously chosen one.
                            job.current_action = null;
                            // Stops at the first Ready action, so only one action is selected per
                            // message, in the enumeration order of job.actions.Values.
                            foreach (Job.Action act in job.actions.Values)
                            {
                                if (act.Status == Job.eStatus.Ready)
                                {
                                    found_action = true;
                                    current_action = act;
                                    job.current_action = act;
                                    break;
                                }
                            }
                            if (!found_action)
                            {
                                // Finished is set first and then overwritten with Disconnecting
                                // below, so both statuses pass through
                                // synchCurrentTimePointStatus.
                                job.Status = Job.eStatus.Finished;
                                job.synchCurrentTimePointStatus();
                            }
                        }
                        // Also false when msg.obj is not a Job. The else branch then disconnects
                        // using whatever job the field still holds from an earlier message.
                        if (found_action)
                        {
                            // The action timeout is scaled by 1000, e.g. a timeout of 60 arms the
                            // watchdog with 60000.
                            context.watchdog.EnableWatchdog(current_action.timeout * 1000);
                            if (job != null)
                            {
                                job.Status = Job.eStatus.Working;
                                job.synchCurrentTimePointStatus();
                            }
                            context.CurrentState = new CtrlStateDoPanelJob();
                            ARCMsg m = new ARCMsg(eARCCommandID.Cmd_GotNextPannelJob);
                            m.obj = job;
                            m.obj1 = current_action;
                            context.Process(m);
                        }
                        else
                        {
                            context.watchdog.EnableWatchdog(15000);
                            if (job != null)
                            {
                                // endTime is taken once no Ready action remains, just before the
                                // disconnect starts.
                                job.endTime = DateTime.Now;
                                job.Status = Job.eStatus.Disconnecting;
                                job.synchCurrentTimePointStatus();
                            }
                            context.CurrentState = new CtrlStateDisconnect();
                            ARCMsg m = new ARCMsg(eARCCommandID.Cmd_Disconnect);
                            m.obj = job;
                            context.Process(m);
                        }
                        break;
                    }
                case eARCCommandID.Cmd_NotConnected:
                    {
                        context.watchdog.EnableWatchdog(15000);
                        if (job != null)
                        {
                            job.Status = Job.eStatus.AbortedByNoConnection;
                            job.synchCurrentTimePointStatus();
                        }
                        context.CurrentState = new CtrlStateJobsCreated();
                        ARCMsg m = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                        context.Process(m);
                        break;
                    }
                case eARCCommandID.Cmd_Timeout:
                    {
                        context.watchdog.EnableWatchdog(15000);
                        if (job != null)
                        {
                            // Unlike the action below, the job becomes AbortedByTimeout even if
                            // its status was already Finished.
                            job.Status = Job.eStatus.AbortedByTimeout;
                            job.synchCurrentTimePointStatus();
                        }
                        if (current_action != null) 
                        {
                            if (current_action.Status != Job.eStatus.Finished)
                            {
                                current_action.Status = Job.eStatus.AbortedByTimeout;
                            }
                        }
                        context.CurrentState = new CtrlStateDisconnect();
                        // Cmd_Disconnect is sent without a job in obj, so CtrlStateDisconnect will
                        // not restore Prev_Status for this job when its disconnect completes.
                        ARCMsg m = new ARCMsg(eARCCommandID.Cmd_Disconnect);
                        context.Process(m);
                        break;
                    }
                case eARCCommandID.Cmd_Ping:
                    break;

                default:
                    retVal = false;
                    break;
            }
            return retVal;
        }
    }
}
