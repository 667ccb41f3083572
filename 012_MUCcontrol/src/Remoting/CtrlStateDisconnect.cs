/*
 * Sends the OW disconnect command for a job and reacts to the outcome. Cmd_NotConnected restores
 * the job's Prev_Status and asks for Cmd_ProcessNextJobs, while Cmd_Timeout moves on with
 * Cmd_NotOkGoToNextJob; both return the context to CtrlStateJobsCreated.
 */
using MUCcontrol.Remoting.MsgNodeHandler;

namespace MUCcontrol.Remoting
{
    public class CtrlStateDisconnect : CtrlState
    {
        private Job job;

        public override bool Process(ARCCtrlStateContext context, ARCMsg msg)
        {
            bool retVal = true;

            switch (msg.CommandID)
            {
                case eARCCommandID.Cmd_Disconnect:
                    context.watchdog.EnableWatchdog(15000);
                    // The job is kept only when Cmd_Disconnect carries one. Otherwise job stays
                    // null, and a later Cmd_NotConnected leaves every status untouched.
                    if ((msg.obj != null) && (msg.obj is Job))
                    {
                        job = (Job)msg.obj;
                    }
                    ARCMsg send_msg = new ARCMsg(eARCCommandID.OWCmd_Disconnect);
                    context.SendARCMsgToOW(send_msg);
                    break;
                case eARCCommandID.Cmd_NotConnected:
                    context.watchdog.EnableWatchdog(15000);
                    if (job != null)
                    {
                        // When the disconnect completes, the job goes back to whatever status
                        // Prev_Status holds rather than to a fixed status.
                        job.Status = job.Prev_Status;
                        job.synchCurrentTimePointStatus();
                    }
                    context.CurrentState = new CtrlStateJobsCreated();
                    ARCMsg m = new ARCMsg(eARCCommandID.Cmd_ProcessNextJobs);
                    context.Process(m);
                    break;
                case eARCCommandID.Cmd_Timeout:
                    context.watchdog.EnableWatchdog(15000);
                    context.CurrentState = new CtrlStateJobsCreated();
                    ARCMsg m2 = new ARCMsg(eARCCommandID.Cmd_NotOkGoToNextJob);
                    context.Process(m2);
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
