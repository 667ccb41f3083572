/*
 * Checks a job's connection settings and copies them into the shared CommonData.CommonResources
 * values and the formMSCfg configuration before any connect attempt. On Cmd_GotNextJob it requires
 * server ID, user name and password. It then reads the job's ComPar as the IPT, LAN or MODEM
 * parameter type named by HEADER_ID, validating required fields and filling a ConnectionParameters
 * object. Valid settings move the context to CtrlStateConnectToMUC with Cmd_SettingsOK and the
 * job. Invalid settings mark the job ErrorByInit and return to CtrlStateJobsCreated with
 * Cmd_NotOkGoToNextJob, and a Cmd_Timeout while here aborts the job the same way.
 */
using CommonData;

using MUCcontrol.Remoting.MsgNodeHandler;

namespace MUCcontrol.Remoting
{
    public class CtrlStateSetConnectPars : CtrlState
    {
        /// <summary>
        /// Replaced on every Cmd_GotNextJob and read by Cmd_Timeout. It is null when the last
        /// Cmd_GotNextJob carried no Job.
        /// </summary>
        private Job job;

        /// <summary>
        /// Returns true for Cmd_GotNextJob, Cmd_Timeout and Cmd_Ping, and false for any other
        /// command.
        /// </summary>
        public override bool Process(ARCCtrlStateContext context, ARCMsg msg)
        {
            bool retVal = true;

            switch (msg.CommandID)
            {
                case eARCCommandID.Cmd_GotNextJob:
                    // A short 5000 watchdog covers the settings step itself; it is re-armed below
                    // once the outcome is known.
                    context.watchdog.EnableWatchdog(5000);
                    {
                        bool settingsOK = true;

                        // Cleared first so a message without a Job cannot reuse the job of an
                        // earlier call. In that case settingsOK turns false in the outer else.
                        job = null;
                        if ((msg.obj != null) && (msg.obj is Job))
                        {
                            job = (Job)msg.obj;
                            job.Status = Job.eStatus.SettingConnectParameters;
                            job.synchCurrentTimePointStatus();
                            // Only serverId must be non-empty; username and password just have to
                            // be non-null, so empty credentials pass this check.
                            if ((job.serverId != null) && (job.username != null) && (job.password != null) && (job.serverId.Length > 0))
                            {
                                // The credentials reach formMSCfg before the transport fields are
                                // checked, so they are applied even when the job is later
                                // rejected.
                                context.formMSCfg.SetMUC_Properties(job.serverId, job.username, job.password);
                                ConnectionParameters connPar = new ConnectionParameters();
                                // A HEADER_ID other than IPT, LAN or MODEM matches no case and
                                // leaves settingsOK true. Such a job then reaches
                                // CtrlStateConnectToMUC, whose own header switch fails it with
                                // ErrorByInit.
                                switch (job.ComPar.HEADER_ID)
                                {
                                    case "IPT":
                                        {
                                            // The cast requires ComPar to really be a ComParIPT
                                            // when the header says IPT; any other runtime type
                                            // throws InvalidCastException here. The same holds for
                                            // ComParLAN and ComParModem below.
                                            FileHandler.ComParIPT comPar = (FileHandler.ComParIPT)job.ComPar;

                                            // IPT values go into the ipt-prefixed CommonResources
                                            // fields, while the LAN and MODEM branches fill their
                                            // own tcp and modem fields, so one transport does not
                                            // overwrite another's settings.
                                            CommonData.CommonResources.iptServerId = job.serverId;
                                            CommonData.CommonResources.iptUser_Name = job.username;
                                            CommonData.CommonResources.iptUser_Password = job.password;
                                            // Each required field below only clears settingsOK on
                                            // failure and processing goes on, so fields that pass
                                            // are still written to CommonResources when the job is
                                            // rejected. IPT needs ip, callingid, gatename,
                                            // password and a positive port.
                                            if ((comPar.ip != null) && (comPar.ip.Length > 0))
                                            {
                                                CommonData.CommonResources.iptMaster_IP = comPar.ip;
                                            }
                                            else
                                            {
                                                settingsOK = false;
                                            }
                                            if ((comPar.callingid != null) && (comPar.callingid.Length > 0))
                                            {
                                                // callingid is the only job value that is also put
                                                // into connPar; the other IPT values are passed on
                                                // through CommonResources alone.
                                                connPar.IPT_CallingID = comPar.callingid;
                                                CommonData.CommonResources.iptClient_CallId = comPar.callingid;
                                            }
                                            else
                                            {
                                                settingsOK = false;
                                            }
                                            if ((comPar.gatename != null) && (comPar.gatename.Length > 0))
                                            {
                                                CommonData.CommonResources.iptMaster_Gatename = comPar.gatename;
                                            }
                                            else
                                            {
                                                settingsOK = false;
                                            }
                                            if ((comPar.password != null) && (comPar.password.Length > 0))
                                            {
                                                CommonData.CommonResources.iptMaster_Password = comPar.password;
                                            }
                                            else
                                            {
                                                settingsOK = false;
                                            }
                                            if (comPar.port > 0)
                                            {
                                                CommonData.CommonResources.iptMaster_Port = comPar.port;
                                            }
                                            else
                                            {
                                                settingsOK = false;
                                            }
                                            // Timeout is optional in every branch: zero or a
                                            // negative value leaves Timeout_All at its previous
                                            // value.
                                            if (comPar.timeout > 0)
                                            {
                                                CommonData.CommonResources.Timeout_All = comPar.timeout;
                                            }
                                            // The IPT type is fixed to CS, and
                                            // SetConnectionProperties runs whether or not the
                                            // fields above passed.
                                            connPar.IPT_Type = eIptType.CS;
                                            context.formMSCfg.SetConnectionProperties(connPar);
                                        }
                                        break;
                                    case "LAN":
                                        {
                                            FileHandler.ComParLAN comPar = (FileHandler.ComParLAN)job.ComPar;

                                            CommonData.CommonResources.tcpServerId = job.serverId;
                                            CommonData.CommonResources.tcpUser_Name = job.username;
                                            CommonData.CommonResources.tcpUser_Password = job.password;
                                            // For LAN only ip is required.
                                            if ((comPar.ip != null) && (comPar.ip.Length > 0))
                                            {
                                                connPar.TCP_Address = comPar.ip;
                                                CommonData.CommonResources.tcpServerIP = comPar.ip;
                                            }
                                            else
                                            {
                                                settingsOK = false;
                                            }
                                            if (comPar.timeout > 0)
                                            {
                                                CommonData.CommonResources.Timeout_All = comPar.timeout;
                                            }
                                            // The port comes from the current
                                            // CommonResources.tcpServerPort rather than from the
                                            // job, and SSL is always off for this connection.
                                            connPar.TCP_Port = CommonData.CommonResources.tcpServerPort;
                                            connPar.TCP_SSL = false;
                                            context.formMSCfg.SetConnectionProperties(connPar);
                                        }
                                        break;
                                    case "MODEM":
                                        {
                                            FileHandler.ComParModem comPar = (FileHandler.ComParModem)job.ComPar;

                                            CommonData.CommonResources.modemServerId = job.serverId;
                                            CommonData.CommonResources.modemUser_Name = job.username;
                                            CommonData.CommonResources.modemUser_Password = job.password;
                                            if (comPar.timeout > 0)
                                            {
                                                CommonData.CommonResources.Timeout_All = comPar.timeout;
                                            }
                                            // The call number is the only required modem field. A
                                            // null prefix counts as empty, so prefix "0" with
                                            // number "12345" dials "012345", and a null prefix
                                            // dials "12345".
                                            if ((comPar.modem_callnumber != null) && (comPar.modem_callnumber.Length > 0))
                                            {
                                                string tmp = (comPar.modem_callnumber_prefix == null) ? "" : comPar.modem_callnumber_prefix;
                                                CommonData.CommonResources.modemDialingnumber = tmp + comPar.modem_callnumber;
                                            }
                                            else
                                            {
                                                settingsOK = false;
                                            }
                                            // Each optional modem field follows one pattern: a
                                            // value from the job goes into connPar and is stored
                                            // in CommonResources, otherwise connPar takes the
                                            // stored value. A setting given by one job therefore
                                            // stays in effect for later modem jobs that leave it
                                            // unset.
                                            if (comPar.modem_baudrate > 0)
                                            {
                                                connPar.Modem_Baudrate = comPar.modem_baudrate;
                                                CommonData.CommonResources.modemBaudrate = comPar.modem_baudrate;
                                            }
                                            else
                                            {
                                                connPar.Modem_Baudrate = CommonData.CommonResources.modemBaudrate;
                                            }
                                            if (comPar.modem_databits > 0)
                                            {
                                                connPar.Modem_Databits = comPar.modem_databits;
                                                CommonData.CommonResources.modemDatabits = comPar.modem_databits;
                                            }
                                            else
                                            {
                                                connPar.Modem_Databits = CommonData.CommonResources.modemDatabits;
                                            }
                                            if ((comPar.modem_comport != null) && (comPar.modem_comport.Length > 0))
                                            {
                                                connPar.Modem_ComPort = comPar.modem_comport;
                                                CommonData.CommonResources.modemComPort = comPar.modem_comport;
                                            }
                                            else
                                            {
                                                connPar.Modem_ComPort = CommonData.CommonResources.modemComPort;
                                            }
                                            // A non-empty init string also sets modemInit to true,
                                            // and nothing in this class sets it back to false.
                                            // Without an init string, both the string and the
                                            // use-init flag come from the stored values, so an
                                            // earlier job's init string keeps being used.
                                            if ((comPar.modem_initstring != null) && (comPar.modem_initstring.Length > 0))
                                            {
                                                connPar.Modem_InitString = comPar.modem_initstring;
                                                CommonData.CommonResources.modemInitString = comPar.modem_initstring;
                                                connPar.Modem_use_init = true;
                                                CommonData.CommonResources.modemInit = true;
                                            } 
                                            else
                                            {
                                                connPar.Modem_InitString = CommonData.CommonResources.modemInitString;
                                                connPar.Modem_use_init = CommonData.CommonResources.modemInit;
                                            }
                                            if ((comPar.modem_parity != null) && (comPar.modem_parity.Length > 0))
                                            {
                                                connPar.Modem_Parity = comPar.modem_parity;
                                                CommonData.CommonResources.modemParity = comPar.modem_parity;
                                            }
                                            else
                                            {
                                                connPar.Modem_Parity = CommonData.CommonResources.modemParity;
                                            }
                                            if ((comPar.modem_stopbits != null) && (comPar.modem_stopbits.Length > 0))
                                            {
                                                connPar.Modem_Stopbits = comPar.modem_stopbits;
                                                CommonData.CommonResources.modemStopbits = comPar.modem_stopbits;
                                            }
                                            else
                                            {
                                                connPar.Modem_Stopbits = CommonData.CommonResources.modemStopbits;
                                            }
                                            if ((comPar.modem_flowcontrol != null) && (comPar.modem_flowcontrol.Length > 0))
                                            {
                                                connPar.Modem_Flowcontrol = comPar.modem_flowcontrol;
                                                CommonData.CommonResources.modemFlowcontrol = comPar.modem_flowcontrol;
                                            }
                                            else
                                            {
                                                connPar.Modem_Flowcontrol = CommonData.CommonResources.modemFlowcontrol;
                                            }
                                            context.formMSCfg.SetConnectionProperties(connPar);
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                settingsOK = false;
                            }
                        }
                        else
                        {
                            settingsOK = false;
                        }
                        // job is non-null whenever settingsOK is still true, because every path
                        // without a job sets it false. The watchdog is re-armed with the job
                        // timeout times 1000, e.g. 30 gives 30000, to cover the connect.
                        if (settingsOK)
                        {
                            context.watchdog.EnableWatchdog(job.ComPar.timeout*1000);
                            // --- Create basic SML parser ---
                            if (job != null)
                            {
                                job.Status = Job.eStatus.Connecting;
                                job.synchCurrentTimePointStatus();
                            }
                            // The shared flag is raised on every accepted job and is not cleared
                            // anywhere in this class.
                            CommonData.CommonResources.RENEW_SML_PARSER = true;
                            // Status Connecting is set here and again by CtrlStateConnectToMUC
                            // when it sends the connect command. Cmd_SettingsOK carries the job in
                            // obj because that state reads the job from the message.
                            context.CurrentState = new CtrlStateConnectToMUC();
                            ARCMsg m = new ARCMsg(eARCCommandID.Cmd_SettingsOK);
                            m.obj = job;
                            context.Process(m);
                        }
                        else
                        {
                            // Rejected settings arm a 15000 watchdog for the switch to the next
                            // job.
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
                    }
                    break;
                case eARCCommandID.Cmd_Timeout:
                    context.watchdog.EnableWatchdog(15000);
                    if (job != null)
                    {
                        // A Finished job keeps its status; any other status becomes
                        // AbortedByTimeout before the next job is requested.
                        if (job.Status != Job.eStatus.Finished)
                        {
                            job.Status = Job.eStatus.AbortedByTimeout;
                            job.synchCurrentTimePointStatus();
                        }
                    }
                    // --- Job not OK go to next job ---
                    context.CurrentState = new CtrlStateJobsCreated();
                    // Cmd_NotOkGoToNextJob carries no job, so CtrlStateJobsCreated receives only
                    // the command.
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
