/*
 * Runs the connect step of a job. On Cmd_SettingsOK it picks the OW connect command from the job's
 * ComPar.HEADER_ID and sends it, then waits for Cmd_Connected, Cmd_NotConnected or Cmd_Timeout. A
 * successful connection moves the context to CtrlStateSelectNextPanelJob and forwards the job. A
 * rejected header, a failed connection or a timeout marks the job, returns to CtrlStateJobsCreated
 * and issues Cmd_NotOkGoToNextJob. The job from Cmd_SettingsOK is kept in a field so this same
 * instance can update it when the later replies arrive.
 */
using CommonData;

using MUCcontrol.Remoting.MsgNodeHandler;

namespace MUCcontrol.Remoting
{
    public class CtrlStateConnectToMUC : CtrlState
    {
        /// <summary>
        /// Set only by Cmd_SettingsOK and null in a fresh instance, so the Cmd_Connected,
        /// Cmd_NotConnected and Cmd_Timeout cases check for null before touching it.
        /// </summary>
        private Job job;

        /// <summary>
        /// Returns true for every command it handles, including the no-op Cmd_Ping, and false for
        /// any other command ID.
        /// </summary>
        public override bool Process(ARCCtrlStateContext context, ARCMsg msg)
        {
            bool retVal = true;

            switch (msg.CommandID)
            {
                case eARCCommandID.Cmd_SettingsOK:
                    {
                        bool connOK = false;
                        ARCMsg send_msg = null;

                        // Only the three headers below produce a connect command. A missing obj,
                        // an obj that is not a Job, or any other HEADER_ID leaves connOK false,
                        // and the job is then failed with ErrorByInit.
                        if ((msg.obj != null) && (msg.obj is Job))
                        {
                            job = (Job)msg.obj;
                            switch (job.ComPar.HEADER_ID)
                            {
                                case "IPT":
                                    send_msg = new ARCMsg(eARCCommandID.OWCmd_ConnectToIPT);
                                    connOK = true;
                                    break;
                                case "LAN":
                                    send_msg = new ARCMsg(eARCCommandID.OWCmd_ConnectToLAN);
                                    connOK = true;
                                    break;
                                case "MODEM":
                                    send_msg = new ARCMsg(eARCCommandID.OWCmd_ConnectToMODEM);
                                    connOK = true;
                                    break;
                            }
                        }
                        if (!connOK)
                        {
                            // Arms a 15000 watchdog for the hand-off to the next job. CurrentState
                            // is replaced before Cmd_NotOkGoToNextJob is handed to
                            // context.Process.
                            context.watchdog.EnableWatchdog(15000);
                            // --- Job not OK go to next job ---
                            if (job != null)
                            {
                                job.Status = Job.eStatus.ErrorByInit;
                                job.synchCurrentTimePointStatus();
                            }
                            context.CurrentState = new CtrlStateJobsCreated();
                            ARCMsg m = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                            context.Process(m);
                        }
                        else
                        {
                            if (job != null)
                            {
                                job.Status = Job.eStatus.Connecting;
                                job.synchCurrentTimePointStatus();
                            }
                            context.SendARCMsgToOW(send_msg);
                            // The job timeout is scaled by 1000 while waiting for the connection
                            // reply, e.g. a timeout of 20 arms the watchdog with 20000.
                            context.watchdog.EnableWatchdog(job.ComPar.timeout * 1000);
                        }
                    }
                    break;
                case eARCCommandID.Cmd_Connected:
                    {
                        // The connect watchdog is reset and currentConnectRetries goes back to 0
                        // once the connection is reported.
                        context.watchdog.ResetWatchdog();
                        if (job != null)
                        {
                            job.Status = Job.eStatus.Working;
                            job.synchCurrentTimePointStatus();
                            job.currentConnectRetries = 0;
                        }
                        context.CurrentState = new CtrlStateSelectNextPanelJob();
                        // Blocks the calling thread for one second before forwarding
                        // Cmd_Connected, which carries the job in obj for the next state.
                        System.Threading.Thread.Sleep(1000);
                        ARCMsg m = new ARCMsg(eARCCommandID.Cmd_Connected);
                        m.obj = job;
                        context.Process(m);
                    }
                    break;
                case eARCCommandID.Cmd_NotConnected:
                    context.watchdog.EnableWatchdog(15000);
                    if (job != null)
                    {
                        job.Status = Job.eStatus.AbortedByNoConnection;
                        job.synchCurrentTimePointStatus();
                    }
                    context.CurrentState = new CtrlStateJobsCreated();
                    ARCMsg m2 = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                    context.Process(m2);
                    break;
                case eARCCommandID.Cmd_Timeout:
                    context.watchdog.EnableWatchdog(15000);
                    if (job != null)
                    {
                        // A job already Finished keeps that status; any other status becomes
                        // AbortedByTimeout.
                        if (job.Status != Job.eStatus.Finished)
                        {
                            job.Status = Job.eStatus.AbortedByTimeout;
                            job.synchCurrentTimePointStatus();
                        }
                    }
                    context.CurrentState = new CtrlStateJobsCreated();
                    ARCMsg m3 = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                    context.Process(m3);
                    break;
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
